/*
 * Extends Item with a decoration prefab and two placement flags, and takes the decoration type
 * from the prefab's DecorationMeta component. The three constructors differ only in how many of
 * the flags they set, and any flag left unset stays false.
 */
using UnityEngine;

public class DecorationItem : Item
{
    public DecorationType type;

    public GameObject decoration;

    public bool hasAction;

    public bool mustPlaceOnSoil;

    public DecorationItem(string name, string description, bool stackable, GameObject decoration)
    {
        // The base parameterless constructor runs first and sets name to "none". That name is
        // overwritten here, and the icon is then loaded under the given name.
        this.name = name;
        this.description = description;
        this.icon = Resources.Load<Sprite>("Sprites/Items/" + name);
        this.stackable = stackable;
        // Throws if decoration is null or has no DecorationMeta component, because GetComponent
        // then returns null.
        this.type = decoration.GetComponent<DecorationMeta>().decorationType;
        this.decoration = decoration;
    }

    public DecorationItem(string name, string description, bool stackable, GameObject decoration, bool hasAction)
    {
        this.name = name;
        this.description = description;
        this.icon = Resources.Load<Sprite>("Sprites/Items/" + name);
        this.stackable = stackable;
        this.type = decoration.GetComponent<DecorationMeta>().decorationType;
        this.decoration = decoration;
        this.hasAction = hasAction;
    }

    public DecorationItem(string name, string description, bool stackable, GameObject decoration, bool hasAction, bool mustPlaceOnSoil)
    {
        this.name = name;
        this.description = description;
        this.icon = Resources.Load<Sprite>("Sprites/Items/" + name);
        this.stackable = stackable;
        this.type = decoration.GetComponent<DecorationMeta>().decorationType;
        this.decoration = decoration;
        this.hasAction = hasAction;
        this.mustPlaceOnSoil = mustPlaceOnSoil;
    }
}

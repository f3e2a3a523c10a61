/*
 * Describes an item type by name, description, icon and stackability. Icons load from Resources at
 * Sprites/Items/ plus the name, so each sprite must share its item's name; the parameterless form
 * only sets the name to none.
 */
using UnityEngine;

public class Item
{
    public string name;
    public string description;
    public Sprite icon;
    public bool stackable;

    public Item(string name, string description, bool stackable)
    {
        this.name = name;
        this.description = description;
        this.icon = Resources.Load<Sprite>("Sprites/Items/" + name);
        this.stackable = stackable;
    }

    public Item(Item other)
    {
        this.name = other.name;
        this.description = other.description;
        this.icon = Resources.Load<Sprite>("Sprites/Items/" + name);
        this.stackable = other.stackable;
    }

    public Item()
    {
        name = "none";
    }
}

using UnityEngine;

/*
    This script is supposed to be used for any decoration that must keep track of its
    location for any reason.

    It generally needs to be subclassed.
 */

public class DecorationMeta : MonoBehaviour
{
    public Item item;
    public DecorationType decorationType;
    public GameManager gameManager;
    public WorldModifier worldModifier;
    /// <summary>
    /// Permanent decorations refuse removal in the base CanRemove.
    /// </summary>
    public bool permanent;
    /// <summary>
    /// gameManager and worldModifier are only set here, so subclasses that use them depend on this
    /// running first.
    /// </summary>
    public void OnCreated(GameManager gameManager, WorldModifier worldModifier)
    {
        this.gameManager=gameManager;
        this.worldModifier=worldModifier;
    }

    void Update()
    {
    }

    public virtual void DoAction()
    {
        Debug.Log("Hello world");
    }

    public virtual bool CanRemove()
    {
        if(permanent)
        {
            return false;
        }
        return true;
    }

    public virtual Item GetItemDrop()
    {
        return item;
    }
}

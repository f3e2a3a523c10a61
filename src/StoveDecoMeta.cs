/*
 * A stove decoration that cannot be removed; its action calls the game manager's OpenCooking.
 */
using UnityEngine;

public class StoveDecoMeta : DecorationMeta
{
    public override void DoAction()
    {
        if(gameManager != null)
        {
            gameManager.OpenCooking();
        }else{
            Debug.Log("Why is it null???");
        }
    }

    public override bool CanRemove()
    {
        return false;
    }
}

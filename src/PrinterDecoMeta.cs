/*
 * A printer decoration that cannot be removed; its action calls the game manager's OpenPrinting.
 */
using UnityEngine;

public class PrinterDecoMeta : DecorationMeta
{
    public override void DoAction()
    {
        if(gameManager != null)
        {
            gameManager.OpenPrinting();
        }else{
            Debug.Log("Why is it null???");
        }
    }

    public override bool CanRemove()
    {
        return false;
    }
}

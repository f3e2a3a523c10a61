/*
 * A plant decoration whose drop is the item named fruitItemName, looked up through the game
 * manager.
 */
using UnityEngine;

public class PlantDecoMeta : DecorationMeta
{
    public string fruitItemName;

    public override Item GetItemDrop()
    {
        return gameManager.GetItem(fruitItemName);
    }
}

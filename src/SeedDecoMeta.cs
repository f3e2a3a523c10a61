/*
 * Counts physics steps and, once past timeToAdult, has the world replace it with the plantItemName
 * item; removing it drops nothing.
 */
using UnityEngine;

public class SeedDecoMeta : DecorationMeta
{
    public int timeToAdult = 500;
    private int age = 0;
    public string plantItemName;

    void FixedUpdate()
    {
        age++;
        if(age > timeToAdult)
        {
            worldModifier.ReplaceDecoration(this.transform.position, gameManager.GetItem(plantItemName));
        }
    }
    
    public override Item GetItemDrop()
    {
        return null;
    }
}

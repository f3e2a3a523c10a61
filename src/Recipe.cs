/*
 * A crafting recipe stored as parallel lists: ingredients[i] needs ingredientCounts[i] of that
 * item, and outputs[j] yields outputCounts[j]. Names are resolved through itemList each time they
 * are used. CanCraft checks an inventory against every ingredient, and Craft spends the
 * ingredients and produces the outputs. The getters and strings describe the recipe for display.
 */
using System.Collections.Generic;
using UnityEngine;

public class Recipe : MonoBehaviour
{
    public ItemList itemList;
    public List<string> ingredients;
    public List<int> ingredientCounts;
    public List<string> outputs;
    public List<int> outputCounts;
    public bool isUnlocked = true;
    public bool isCooking;
    public int id;

    public void Unlock()
    {
        isUnlocked = true;
    }

    public bool CanCraft(Inventory inventory)
    {
        // Each pair of lists must be the same length; an empty ingredient list passes, so a recipe
        // with no ingredients is always craftable.
        for(int i = 0; i < ingredients.Count; i++)
        {
            if(inventory.FindCountOfItem(itemList.GetItem(ingredients[i])) < ingredientCounts[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Changes nothing when CanCraft refuses. Ingredients are removed before outputs are added.
    /// </summary>
    public void Craft(Inventory inventory)
    {
        if(!CanCraft(inventory))
        {
            return;
        }
        for(int i = 0; i< ingredients.Count; i++)
        {
            inventory.RemoveCountOfItem(itemList.GetItem(ingredients[i]), ingredientCounts[i]);
        }

        for(int j = 0; j < outputs.Count; j++)
        {
            // Each output is added as a new stack built from the item and its count.
            inventory.AddItemStack(new ItemStack(itemList.GetItem(outputs[j]), outputCounts[j]));
        }

    }

    public ItemStack GetIngredient(int i)
    {
        // Indices at or past the count give null.
        if(ingredients.Count > i)
        {
            return new ItemStack(itemList.GetItem(ingredients[i]), ingredientCounts[i]);
        }
        return null;
    }
    public ItemStack GetOutput(int i)
    {
        if(outputs.Count > i)
        {
            return new ItemStack(itemList.GetItem(outputs[i]), outputCounts[i]);
        }
        return null;
    }

    public string GetOutputString()
    {
        var ret = "";
        for(int i =0; i < outputs.Count; i++)
        {
            if(i == 0)
            {
                // Outputs are joined with commas on one line, e.g. "A x2, B x1".
                ret += itemList.GetItem(outputs[i]).name + " x" + outputCounts[i];
            }else{
                ret += ", " + itemList.GetItem(outputs[i]).name + " x" + outputCounts[i];
            }
        }
        return ret;
    }

    public string GetIngredientString()
    {
        var ret = "";
        for(int i =0; i < ingredients.Count; i++)
        {
            if(i == 0)
            {
                ret += itemList.GetItem(ingredients[i]).name + " x" + ingredientCounts[i];
            }else{
                // Ingredients go one per line, unlike outputs.
                ret += "\n" + itemList.GetItem(ingredients[i]).name + " x" + ingredientCounts[i];
            }
        }
        return ret;
    }
}

/*
 * Holds the recipes and unlocks them by id. Every recipe with a matching id is unlocked, and an
 * unknown id changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeList : MonoBehaviour
{
    public List<Recipe> recipes;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void UnlockRecipe(int id)
    {
        foreach(var recipe in recipes)
        {
            if(recipe.id == id)
            {
                recipe.Unlock();
            }
        }
    }
}

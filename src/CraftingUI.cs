/*
 * Builds one RecipeUI per unlocked recipe of the chosen kind when opened, and destroys them all on
 * close. While the panel is active, Update redraws every recipe's shadow whenever the inventory
 * raises its changeRecipe flag, then clears the flag. OnCreated must supply the inventory before
 * Update or Open runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CraftingUI : MonoBehaviour
{   
    public RecipeList recipeList;
    public InventoryUI inventoryUI;
    private Inventory inventory;
    public Transform recipes; //Holds all the UI items for recipes
    public GameObject recipePrefab;
    private List<RecipeUI> recipeUIs = new List<RecipeUI>(); //Holds all the RecipeUI scripts

    public void OnCreated(Inventory inventory){
        this.inventory = inventory;
    }

    private void Update(){
        // The flag is cleared only after every entry has been redrawn, so one change costs one
        // pass.
        if (inventory.changeRecipe){
            foreach (RecipeUI recipeUI in recipeUIs){
                recipeUI.RefreshShadow(inventory);
            }
            inventory.changeRecipe = false;
        }
    }
    public void Open(bool isCooking)
    {
    	gameObject.SetActive(true);
        foreach (Recipe recipe in recipeList.recipes){
            // Only recipes whose isCooking matches the request appear, so the cooking and printing
            // screens share one list.
            if (recipe.isUnlocked && recipe.isCooking == isCooking){
                GameObject newRecipe = Instantiate(recipePrefab, recipes);
                RecipeUI recipeUi = newRecipe.GetComponent<RecipeUI>();
                recipeUi.OnCreated(this, recipe);
                recipeUi.InitializeUI();
                recipeUIs.Add(recipeUi);
                recipeUi.RefreshShadow(inventory);

            }
        }
    }

    public void Close()
    {   
        foreach (RecipeUI recipeUI in recipeUIs){
            Destroy(recipeUI.gameObject);
        }
        // A fresh list drops the destroyed entries, so the next Open starts from none.
        recipeUIs = new List<RecipeUI>();
    	gameObject.SetActive(false);
    }

    public void CraftRecipe(Recipe recipe){
        recipe.Craft(inventory);
    }

    public void StartHover(Recipe recipe){
        inventoryUI.StartHover(recipe);
    }
    public void EndHover(){
        inventoryUI.EndHover();
    }


}

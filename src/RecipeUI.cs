/*
 * Displays one recipe as up to three ingredient icons and three output icons with counts, plus a
 * shadow overlay that shows when the recipe cannot be crafted from the inventory. CraftingUI
 * instantiates it and then calls OnCreated, InitializeUI and RefreshShadow in that order; the last
 * two read recipe, so OnCreated must come first. Click forwards a craft request, and pointer enter
 * and exit forward hover to CraftingUI, which shows or hides the recipe's tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class RecipeUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Set by OnCreated rather than the Inspector; every other method reads it.
    /// </summary>
    public Recipe recipe;
    public CraftingUI craftingUI;
    /// <summary>
    /// The six image and text pairs are filled by position: the ingredient images use
    /// GetIngredient(0) to GetIngredient(2), and the output images use GetOutput(0) to
    /// GetOutput(2).
    /// </summary>
    public Image ingredient1; //Image for first ingredient
    public TextMeshProUGUI countText1;
    public Image ingredient2; //Image for second ingredient
    public TextMeshProUGUI countText2;
    public Image ingredient3; //Image for third ingredient
    public TextMeshProUGUI countText3;
    public Image output1; //Image for first output
    public TextMeshProUGUI countText4;
    public Image output2; //Image for second output
    public TextMeshProUGUI countText5;
    public Image output3; //Image for third output
    public TextMeshProUGUI countText6;
    /// <summary>
    /// Covers the entry while the recipe cannot be crafted; only RefreshShadow toggles it.
    /// </summary>
    public Transform shadow;

    public void OnCreated(CraftingUI craftingUI, Recipe recipe)
    {
        this.craftingUI = craftingUI;
        this.recipe = recipe;
    }

    /// <summary>
    /// This entry does not refresh its own shadow here; CraftingUI.Update redraws every shadow once
    /// the inventory's changeRecipe flag is set.
    /// </summary>
    public void Click(){
        craftingUI.CraftRecipe(recipe);
    }

    public void RefreshShadow(Inventory inventory){
        // The shadow is visible exactly when CanCraft is false, so each call fully resets it
        // whatever its earlier state.
        if(recipe.CanCraft(inventory)){
            shadow.gameObject.SetActive(false);
        }
        else{
            shadow.gameObject.SetActive(true);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The null check skips pointer events that arrive before OnCreated has bound a CraftingUI.
        if (craftingUI != null)
        {
            craftingUI.StartHover(recipe);
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (craftingUI != null)
        {
            craftingUI.EndHover();
        }
    }

    public void InitializeUI(){
        // A null stack at an index means the recipe has nothing there, and the matching icon and
        // count are hidden.
        ItemStack ingredientStack1 = recipe.GetIngredient(0);
        ItemStack ingredientStack2 = recipe.GetIngredient(1);
        ItemStack ingredientStack3 = recipe.GetIngredient(2);
        ItemStack outputStack1 = recipe.GetOutput(0);
        ItemStack outputStack2 = recipe.GetOutput(1);
        ItemStack outputStack3 = recipe.GetOutput(2);

        // Each block sets enabled in both branches, so the result never depends on the prefab's
        // starting state.
        if (ingredientStack1 != null)
        {
            ingredient1.sprite = ingredientStack1.itemType.icon;
            ingredient1.enabled = true;
            int count = ingredientStack1.count;
            countText1.SetText(count.ToString());
            // A count of 1 hides the number, so a single item shows only its icon; a count of 3
            // shows the text 3.
            if (count == 1){
                countText1.enabled = false;
            }
            else{
                countText1.enabled = true;
            }
        }
        else{
            // Both icon and text are disabled here, so whatever sprite the image already holds is
            // never visible.
            countText1.enabled = false;
            ingredient1.enabled = false;
        }
        if (ingredientStack2 != null)
        {
            ingredient2.sprite = ingredientStack2.itemType.icon;
            ingredient2.enabled = true;
            int count = ingredientStack2.count;
            countText2.SetText(count.ToString());
            if (count == 1){
                countText2.enabled = false;
            }
            else{
                countText2.enabled = true;
            }
        }
        else{
            countText2.enabled = false;
            ingredient2.enabled = false;
        }
        if (ingredientStack3 != null)
        {
            ingredient3.sprite = ingredientStack3.itemType.icon;
            ingredient3.enabled = true;
            int count = ingredientStack3.count;
            countText3.SetText(count.ToString());
            if (count == 1){
                countText3.enabled = false;
            }
            else{
                countText3.enabled = true;
            }
        }
        else{
            countText3.enabled = false;
            ingredient3.enabled = false;
        }
        // Outputs follow the same rules as ingredients, with countText4 to countText6 belonging to
        // output1 to output3.
        if (outputStack1 != null)
        {
            output1.sprite = outputStack1.itemType.icon;
            output1.enabled = true;
            int count = outputStack1.count;
            countText4.SetText(count.ToString());
            if (count == 1){
                countText4.enabled = false;
            }
            else{
                countText4.enabled = true;
            }
        }
        else{
            countText4.enabled = false;
            output1.enabled = false;
        }
        if (outputStack2 != null)
        {
            output2.sprite = outputStack2.itemType.icon;
            output2.enabled = true;
            int count = outputStack2.count;
            countText5.SetText(count.ToString());
            if (count == 1){
                countText5.enabled = false;
            }
            else{
                countText5.enabled = true;
            }
        }
        else{
            countText5.enabled = false;
            output2.enabled = false;
        }
        if (outputStack3 != null)
        {
            output3.sprite = outputStack3.itemType.icon;
            output3.enabled = true;
            int count = outputStack3.count;
            countText6.SetText(count.ToString());
            if (count == 1){
                countText6.enabled = false;
            }
            else{
                countText6.enabled = true;
            }
        }
        else{
            countText6.enabled = false;
            output3.enabled = false;
        }
    }   
}

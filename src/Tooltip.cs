/*
 * Shows a header and description for an item stack or a recipe by filling two text fields and
 * activating its own GameObject; ToggleOff clears and hides it.
 */
using TMPro;
using UnityEngine;

public class Tooltip : MonoBehaviour
{
    public TextMeshProUGUI header;
    public TextMeshProUGUI description;

    public void ToggleOn(ItemStack itemStack)
    {
        header.SetText(itemStack.itemType.name);
        description.SetText(itemStack.itemType.description);
        gameObject.SetActive(true);
    }

    public void ToggleOn(Recipe recipe) {
        // For a recipe the header shows the output and the body the ingredients.
        header.SetText(recipe.GetOutputString());
        description.SetText(recipe.GetIngredientString());
        gameObject.SetActive(true);
    }

    public void ToggleOff()
    {
        header.SetText("");
        description.SetText("");
        gameObject.SetActive(false);
    }
}

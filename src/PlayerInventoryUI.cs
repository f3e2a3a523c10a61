/*
 * Shows and hides the player's inventory panel by flipping IsOpen and the GameObject's active
 * state together, then calling the matching InventoryUI open or close routine. The overload with a
 * flag opens the panel with cooking or printing recipes instead, and both overloads close through
 * the same OnClose.
 */
using UnityEngine;

public class PlayerInventoryUI : MonoBehaviour
{
    public InventoryUI inventoryUI;
    private GameManager gameManager;

    public bool IsOpen { get; set; }

    public void OnCreated(GameManager gm)
    {
        gameManager = gm;
        IsOpen = false;
        gameObject.SetActive(false);
        // OnCreated must run before the first Toggle, since it binds the inventory and slots that
        // OnOpen reads.
        inventoryUI.OnCreated();
        
    }

    public void Toggle()
    {
        IsOpen = !IsOpen;
        gameObject.SetActive(IsOpen);
        if (IsOpen)
        {
            inventoryUI.OnOpen();
        }
        else
        {
            inventoryUI.OnClose();
        }
    }

    public void Toggle(bool isCooking)
    {
        IsOpen = !IsOpen;
        gameObject.SetActive(IsOpen);
        if (IsOpen)
        {
            if (isCooking)
            {
                inventoryUI.OnOpenCooking();
            }
            else
            {
                inventoryUI.OnOpenPrinting();
            }

        }
        else
        {
            inventoryUI.OnClose();
        }
    }
}

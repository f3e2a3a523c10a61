/*
 * Mirrors the first slots of the player's inventory on the hotbar and highlights the slot at
 * player.currentHotbarSlot. OnUpdate redraws only while the inventory's change flag is set, then
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Tilemaps;

public class HotbarUI : MonoBehaviour
{
	private Inventory inventory;
	public PlayerController player;
    public Transform inventoryBackground;
	private SlotUI[] slots;

	public void OnCreated()
	{
		inventory = player.GetInventory();
		slots = inventoryBackground.GetComponentsInChildren<SlotUI>();

		for (int i = 0; i < slots.Length && i < inventory.size; i++)
		{
			slots[i].OnCreated(this, i);
			slots[i].SetContents(inventory.GetItemSlot(i));
		}
        slots[player.currentHotbarSlot].Select();
	}

	public void OnUpdate(){
		if (inventory != null && inventory.change){
			Refresh();
			inventory.change = false;
		}
	}

	public void Refresh(){
        for (int i = 0; i < slots.Length && i < inventory.size; i++)
		{
			slots[i].SetContents(inventory.GetItemSlot(i));
            // Every slot is deselected first so that only the current hotbar slot stays
            // highlighted.
            slots[i].DeSelect();
		}
        
        slots[player.currentHotbarSlot].Select();
    }

}

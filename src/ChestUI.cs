/*
 * Extends the inventory screen so one slot array covers two containers: the player's slots come
 * first and the chest's follow. Every handler maps a slot's index back to its owner by comparing
 * it with playerInventory.size, and subtracts that size for chest slots. OnCreated has to run
 * before OnOpen or any click, because it builds that array and binds both inventories.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Tilemaps;
using UnityEngine.InputSystem;

public class ChestUI : InventoryUI
{
	private Inventory chestInventory;
	public Transform chestSlots;
	public Transform playerSlots;

	public void OnCreated(Inventory inventory)
	{
		chestInventory = inventory;
		playerInventory = player.GetInventory();
		// Player slots are added before chest slots, so an index below playerInventory.size names
		// that same player slot.
		List<SlotUI> tempSlots = new List<SlotUI>();
		tempSlots.AddRange(playerSlots.GetComponentsInChildren<SlotUI>());
		tempSlots.AddRange(chestSlots.GetComponentsInChildren<SlotUI>());
		slots = tempSlots.ToArray();
		tooltip.ToggleOff();

		for (int i = 0; i < slots.Length; i++)
		{
			// Each slot is given its combined index, which is the value GetIndex returns to the
			// handlers below.
			slots[i].OnCreated(this, i);
		}
	}

	public override void OnOpen()
	{
		for (int i = 0; i < slots.Length && i < playerInventory.size; i++)
		{
			slots[i].SetContents(playerInventory.GetItemSlot(i));
		}
		for (int i = 0; i < slots.Length && i < chestInventory.size; i++)
		{
			// Chest contents are offset past the player slots, matching the index split that the
			// click handlers use.
			slots[i + playerInventory.size].SetContents(chestInventory.GetItemSlot(i));
		}

		carriedItemImage.enabled = IsCarrying();
	}

	public override void DepositItem(SlotUI slotUI)
	{
		if (GetCarriedItem() != null)
		{
			// Indices at or above playerInventory.size belong to the chest, e.g. with 20 player
			// slots, index 23 is chest slot 3.
			if (slotUI.GetIndex() >= playerInventory.size)
			{
				// Whatever AddItemToSlot returns becomes the new carried stack; a null result
				// empties the hand.
				ItemStack temp = chestInventory.AddItemToSlot(slotUI.GetIndex() - playerInventory.size, GetCarriedItem());
				SetCarriedItem(temp);
				slotUI.SetContents(chestInventory.GetItemSlot(slotUI.GetIndex() - playerInventory.size));
				StartHover(slotUI);
			}
			else
			{
				ItemStack temp = playerInventory.AddItemToSlot(slotUI.GetIndex(), GetCarriedItem());
				SetCarriedItem(temp);
				slotUI.SetContents(playerInventory.GetItemSlot(slotUI.GetIndex()));
				StartHover(slotUI);
			}
		}
	}

	public override void PickUpItem(SlotUI slotUI)
	{
		if (slotUI.GetIndex() >= playerInventory.size)
		{
			// The removed stack goes into the hand, and the slot is redrawn from the chest
			// inventory rather than cleared directly.
			ItemStack temp = chestInventory.RemoveItem(slotUI.GetIndex() - playerInventory.size);
			SetCarriedItem(temp);
			slotUI.SetContents(chestInventory.GetItemSlot(slotUI.GetIndex() - playerInventory.size));
			EndHover();
		}
		else
		{
			ItemStack temp = playerInventory.RemoveItem(slotUI.GetIndex());
			SetCarriedItem(temp);
			slotUI.SetContents(playerInventory.GetItemSlot(slotUI.GetIndex()));
			EndHover();
		}
	}

	public override void StartHover(SlotUI slotUI)
	{
		if (GetCarriedItem() == null)
		{
			if (slotUI.GetIndex() >= playerInventory.size && chestInventory.GetItemInSlot(slotUI.GetIndex() - playerInventory.size) != null)
			{
				tooltip.ToggleOn(chestInventory.GetItemInSlot(slotUI.GetIndex() - playerInventory.size));
			}
			else if (playerInventory.GetItemInSlot(slotUI.GetIndex()) != null)
			{
				tooltip.ToggleOn(playerInventory.GetItemInSlot(slotUI.GetIndex()));
			}
		}
	}

}

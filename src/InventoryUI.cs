/*
 * Drives the player inventory screen: slots show the inventory's item slots, and clicks move
 * stacks between a slot and one carried stack shown by carriedItemImage. PickUpItem puts a slot's
 * stack in the hand, DepositItem puts the hand into a slot and keeps whatever comes back, and the
 * hover calls show a tooltip for a slot or a recipe. OnCreated must run first; OnOpen and OnClose
 * bracket each showing, and the optional craftingUI opens alongside it for cooking or printing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Tilemaps;

public class InventoryUI : MonoBehaviour
{
	public Inventory playerInventory;
	public PlayerController player;
    public Transform inventoryBackground;
	public Image carriedItemImage;
	public Tooltip tooltip;
	public CraftingUI craftingUI;

	public SlotUI[] slots;

	private bool isCarryingItem = false;
	private ItemStack carriedItem;

	/// <summary>
	/// Must run before Update or any click, since it binds playerInventory and collects the slots.
	/// </summary>
	public void OnCreated()
	{
		playerInventory = player.GetInventory();
		slots = inventoryBackground.GetComponentsInChildren<SlotUI>();
		tooltip.ToggleOff();
		if (craftingUI != null)
		{
			craftingUI.OnCreated(player.GetInventory());
			craftingUI.gameObject.SetActive(false);
		}

		// This loop runs to playerInventory.size, not slots.Length, so the panel needs at least
		// that many SlotUI children.
		for (int i = 0; i < playerInventory.size; i++)
		{
			slots[i].OnCreated(this, i);
		}
	}

	private void Update()
	{
		// Redraws only while the inventory has changeInv set, then clears it so later frames do
		// nothing.
		if (playerInventory.changeInv)
		{
			for (int i = 0; i < slots.Length && i < playerInventory.size; i++)
			{
				slots[i].SetContents(playerInventory.GetItemSlot(i));
			}
			playerInventory.changeInv = false;
		}
	}

	public virtual void OnOpen()
	{
		for (int i = 0; i < slots.Length && i < playerInventory.size; i++)
		{
			slots[i].SetContents(playerInventory.GetItemSlot(i));
		}
		// The carried image shows again only if a stack was left in hand when the panel last
		// closed.
		carriedItemImage.enabled = isCarryingItem;

	}

	public void OnOpenPrinting()
	{
		OnOpen();
		if (craftingUI != null)
		{
			craftingUI.Open(false);
		}
	}

	public void OnOpenCooking()
	{
		OnOpen();
		if (craftingUI != null)
		{
			craftingUI.Open(true);
		}
	}


	public void OnClose()
	{
		// A stack still carried on close goes back into the inventory so it is not lost; what does not
		// fit stays in hand.
		if (isCarryingItem && playerInventory.AddItemStack(carriedItem))
		{
			SetCarriedItem(null);
		}
		tooltip.ToggleOff();

		if (craftingUI != null)
		{
			craftingUI.Close();
		}
	}

	public bool IsCarrying()
	{
		return isCarryingItem;
	}

	public ItemStack GetCarriedItem()
	{
		if (isCarryingItem)
		{
			return carriedItem;
		}
		return null;
	}

	/// <summary>
	/// Null empties the hand; any non-null stack counts as carried, whatever its count.
	/// </summary>
	public void SetCarriedItem(ItemStack itemStack)
	{
		if (itemStack != null)
		{
			carriedItem = itemStack;
			isCarryingItem = true;
			carriedItemImage.enabled = true;
			carriedItemImage.sprite = carriedItem.itemType.icon;
		}
		else
		{
			carriedItem = null;
			isCarryingItem = false;
			carriedItemImage.enabled = false;
			carriedItemImage.sprite = null;
		}
	}

	public virtual void DepositItem(SlotUI slotUI)
	{
		if (GetCarriedItem() != null)
		{
			ItemStack temp = playerInventory.AddItemToSlot(slotUI.GetIndex(), GetCarriedItem());
			SetCarriedItem(temp);
			slotUI.SetContents(playerInventory.GetItemSlot(slotUI.GetIndex()));
			StartHover(slotUI);
		}
	}

	public virtual void PickUpItem(SlotUI slotUI)
	{

		ItemStack temp = playerInventory.RemoveItem(slotUI.GetIndex());
		SetCarriedItem(temp);
		slotUI.SetContents(playerInventory.GetItemSlot(slotUI.GetIndex()));
		EndHover();
	}

	public virtual void StartHover(SlotUI slotUI)
	{
		// The tooltip stays hidden while a stack is carried.
		if (playerInventory.GetItemInSlot(slotUI.GetIndex()) != null && GetCarriedItem() == null)
		{
			tooltip.ToggleOn(playerInventory.GetItemInSlot(slotUI.GetIndex()));
		}
	}
	public void EndHover()
	{
		tooltip.ToggleOff();
	}

	public virtual void StartHover(Recipe recipe){
		tooltip.ToggleOn(recipe);
	}
}

/*
 * Holds a fixed array of item slots and moves item stacks in and out of them, merging stackable
 * items of the same Item object. Every mutating call goes through MarkChanged, which raises three
 * dirty flags for other code to read; nothing here clears them. Slot lookups compare Item
 * references, so two Item objects with the same name count as different items. The constructor
 * needs a scene object named ItemList.
 */
using UnityEngine;

public class Inventory
{
    public ItemList itemList { get; private set; }

    /// <summary>
    /// Bounds checks below compare against size, not itemSlots.Length.
    /// </summary>
    public int size;
    public ItemSlot[] itemSlots;

    /// <summary>
    /// Every mutating call sets this flag. PlayerController's hotbar handlers set only this one of
    /// the three.
    /// </summary>
    public bool change;
    public bool changeInv;
    public bool changeRecipe;

    public bool AddItem(string name)
    {
        ItemStack stack = new ItemStack(itemList.GetItem(name), 1);
        return AddItemStack(stack);
    }

    public bool AddItem(Item item)
    {
        ItemStack stack = new ItemStack(item, 1);
        return AddItemStack(stack);
    }

    public bool AddItemStack(ItemStack itemStack)
    {
        // The flags are raised before the outcome is known, so a failed add still marks the
        // inventory changed.
        MarkChanged();

        // First look for ItemSlots that contain the same item
        if (itemStack.itemType.stackable)
        {
            foreach (var itemSlot in itemSlots)
            {
                if (!itemSlot.isEmpty && itemStack.itemType == itemSlot.itemStack.itemType)
                {
                    // AddToStack returns the part that did not fit, and that remainder is carried
                    // on to the next matching slot.
                    int remainder = itemSlot.itemStack.AddToStack(itemStack.count);

                    // If there is no remainder we can return as the item stack has been dissolved
                    if (remainder == 0)
                    {
                        return true;
                    }

                    // Otherwise set the item stack to the remainder and continue searching
                    itemStack.count = remainder;
                }
            }
        }
        // Then look for empty ItemSlots
        foreach (var itemSlot in itemSlots)
        {
            // The whole remaining count goes into the first empty slot, and the passed ItemStack
            // object itself is stored there.
            if (itemSlot.isEmpty)
            {
                itemSlot.isEmpty = false;
                itemSlot.itemStack = itemStack;
                return true;
            }
        }

        // Reached when no empty slot is left; any part merged above stays merged.
        return false;
    }

    public int FindSlotOfItem(Item item)
    {
        foreach (var itemSlot in itemSlots)
        {
            if (!itemSlot.isEmpty && item == itemSlot.itemStack.itemType)
            {
                return itemSlot.slotId;
            }
        }

        return -1;
    }

    public int FindCountOfItem(Item item)
    {
        int count = 0;
        foreach (var itemSlot in itemSlots)
        {
            if (!itemSlot.isEmpty && item == itemSlot.itemStack.itemType)
            {
                count += itemSlot.itemStack.count;
            }
        }
        return count;
    }

    public ItemStack RemoveItem(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= size)
        {
            return null;
        }

        ItemSlot itemSlot = itemSlots[slotIndex];
        ItemStack stack = itemSlot.itemStack;

        itemSlot.itemStack = null;
        itemSlot.isEmpty = true;

        MarkChanged();

        return stack;
    }

    public bool RemoveCountOfItem(Item item, int count)
    {
        // Removes one unit per pass, each time from the first slot holding the item. With count 3
        // and slots holding 2 and then 5, two passes empty the first slot and the third takes one
        // from the second. On a shortage it returns false after the units it found are already
        // gone, and a count of zero or less returns true.
        for (int i = count; i > 0; --i){
            int slot = FindSlotOfItem(item);
            // if not found
            if (slot == -1){
                return false;
            }
            DecrementItem(slot);
        }
        MarkChanged();
        return true;
    }

    public ItemStack DecrementItem(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= size)
        {
            return null;
        }

        ItemSlot itemSlot = itemSlots[slotIndex];

        if (itemSlot.isEmpty)
        {
            return null;
        }

        MarkChanged();

        ItemStack stack = itemSlot.itemStack;

        // Taking the last unit returns the slot's own stack object. Otherwise the count drops by
        // one and a new one-item stack is returned.
        if (itemSlot.itemStack.count == 1)
        {
            itemSlot.itemStack = null;
            itemSlot.isEmpty = true;

            return stack;
        }

        itemSlot.itemStack.Decrement();

        return new ItemStack(stack.itemType, 1);
    }

    public ItemStack GetItemInSlot(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= size)
        {
            return null;
        }

        return itemSlots[slotIndex].itemStack;
    }

    public ItemSlot GetItemSlot(int slotIndex)
    {
        if (slotIndex < 0 || slotIndex >= size)
        {
            return null;
        }

        return itemSlots[slotIndex];
    }

    /// <summary>
    /// Returns what could not stay in the slot: null when the stack was fully placed, the remainder
    /// after a merge, the previous stack after a swap, or the input itself when the index is out of
    /// range.
    /// </summary>
    public ItemStack AddItemToSlot(int slotIndex, ItemStack itemStack)
    {
        if (slotIndex < 0 || slotIndex >= size)
        {
            return itemStack;
        }

        MarkChanged();

        ItemSlot itemSlot = itemSlots[slotIndex];

        if (itemSlot.isEmpty)
        {
            itemSlot.isEmpty = false;
            itemSlot.itemStack = itemStack;
            return null;
        }

        // Different items, or the same non-stackable item, fall through to a swap.
        if (itemSlot.itemStack.itemType == itemStack.itemType && itemStack.itemType.stackable)
        {
            int remainder = itemSlot.itemStack.AddToStack(itemStack.count);

            if (remainder == 0)
            {
                return null;
            }

            return new ItemStack(itemStack.itemType, remainder);
        }

        ItemStack temp = itemSlot.itemStack;
        itemSlot.itemStack = itemStack;
        return temp;
    }

    public void LogInventory()
    {
        string str = "";

        foreach (var itemSlot in itemSlots)
        {
            // Checks itemStack rather than isEmpty, and prints each slot as its name and count or
            // as <empty>.
            if (itemSlot.itemStack == null)
            {
                str += " <empty> : ";
            }
            else
            {
                str += itemSlot.itemStack.itemType.name + " " + itemSlot.itemStack.count + " : ";
            }
        }

        Debug.Log(str);
    }

    public Inventory(int size){
        this.size = size;
        itemSlots = new ItemSlot[size];
        for (int i = 0; i < size; i++){
            itemSlots[i] = new ItemSlot(i);
        }

        // GameObject.Find returns null when no object has this name, and GetComponent then throws.
        itemList = GameObject.Find("ItemList").GetComponent<ItemList>();
        change = false;
    }

    private void MarkChanged(){
        change = true;
        changeInv = true;
        changeRecipe = true;
    }
}

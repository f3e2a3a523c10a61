/*
 * Chest decoration whose contents live in one static Inventory shared by every chest. A string
 * staged through StageChestLoad before Start makes Start replace that inventory with a new 30-slot
 * one and fill it. Otherwise the first chest to start creates it and later chests reuse it. A
 * chest can be removed only while the shared inventory has no filled slot.
 */
using UnityEngine;

public class StorageDecoMeta : DecorationMeta
{
    private string loadString = "";
    /// <summary>
    /// One inventory is shared by every chest; only a chest staged to load replaces it.
    /// </summary>
    private static Inventory inventory;//Chests are shared, so might as well make it static

    public Inventory GetInventory()
    {
        return StorageDecoMeta.inventory;
    }

    public void StageChestLoad(string str)
    {
        Debug.Log("Staging Chest for load");
        this.loadString=str;
    }

    public void Start()
    {
        Debug.Log("Start() chest");
        if (StorageDecoMeta.inventory == null || loadString != "")
        {
            StorageDecoMeta.inventory = new Inventory(30);
        }
        if (loadString != "")
        {
            LoadChest(loadString);
        }
    }

    public void LoadChest(string loadString)
    {
        // Expects a prefix, "::", then "~"-separated "name,count" entries whose positions are slot
        // indices; blank entries leave their slot empty. For example "x::rock,3~~metal,1" puts 3
        // rock in slot 0 and 1 metal in slot 2.
        var stringAndItem = loadString.Split("::");
        var itemStacks = stringAndItem[1].Split("~");
        var newInventory = new Inventory(itemStacks.Length);
        
        for(int i = 0; i < itemStacks.Length; i++)
        {
            if(!string.IsNullOrWhiteSpace(itemStacks[i]))
            {
                var itemStackAndSlot = itemStacks[i].Split(",");
                var itemStack = new ItemStack(newInventory.itemList.GetItem(itemStackAndSlot[0]), int.Parse(itemStackAndSlot[1]));
                newInventory.AddItemToSlot(i, itemStack);
            }
        }
        CopyInventory(newInventory);
    }

    private void CopyInventory(Inventory inventory)
    {
        // Copies the first 30 slots, matching the size Start gives the shared inventory.
        for(int i = 0; i < 30; i++)
        {
            var item = inventory.GetItemInSlot(i);
            if(item != null)
            {
                StorageDecoMeta.inventory.AddItemToSlot(i, item);
            }
        }
    }

    public override void DoAction()
    {
        if(gameManager != null)
        {
            this.GetComponent<AudioSource>().Play();
            gameManager.OpenChest(StorageDecoMeta.inventory);
        }else{
            Debug.Log("Why is it null???");
        }
    }

    public override bool CanRemove()
    {
        var size = StorageDecoMeta.inventory.size;
        for(int i = 0; i < size; i++)
        {
            var item = StorageDecoMeta.inventory.GetItemSlot(i);
            if(item != null && !item.isEmpty)
            {
                return false;
            }
        }
        return true;
    }
}

/*
 * One inventory or hotbar slot on screen. It shows an item stack's icon and count, forwards clicks
 * to the owning inventory UI to pick up or drop a carried stack, and reports hover to it. Select
 * and DeSelect only swap the frame sprite. Which OnCreated overload ran decides whether
 * inventoryUI or hotbarUI is set.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class SlotUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ItemStack itemStack;
    private int slotIndex;

    public Image image;
    public TextMeshProUGUI countText;
    public Sprite selectedSprite;
    public Sprite unSelectedSprite;
    private InventoryUI inventoryUI;
    private HotbarUI hotbarUI;

    public void OnCreated(InventoryUI inventoryUI, int slotId)
    {
        this.inventoryUI = inventoryUI;
        this.slotIndex = slotId;
    }

    public void OnCreated(HotbarUI hotbar, int slotId)
    {
        this.hotbarUI = hotbar;
        this.slotIndex = slotId;
    }

    public int GetIndex()
    {
        return this.slotIndex;
    }

    public void SetContents(ItemSlot itemSlot)
    {
        // Empty slots clear the stored stack, so Click later treats this slot only as a drop
        // target.
        if(itemSlot.isEmpty)
        {
            itemStack = null;
            image.sprite = null;
            image.enabled = false;
            countText.enabled = false;
            return;
        }

        itemStack = itemSlot.itemStack;
        image.sprite = itemStack.itemType.icon;
        image.enabled = true;

        SetCount();
    }

    public void SetCount()
    {
        var newCount = itemStack.count;
        countText.SetText(newCount.ToString());
        // A single item shows no number; any other count, zero included, is shown.
        if(newCount == 1)
            countText.enabled = false;
        else
            countText.enabled = true;
    }

    public void Click()
    {
        // Clicking an empty slot while carrying nothing does nothing; a carried stack is offered
        // to both empty and filled slots.
        if(itemStack == null)
        {
            if(inventoryUI.IsCarrying()){
                inventoryUI.DepositItem(this);
            }
        }else{
            if(inventoryUI.IsCarrying()){
                inventoryUI.DepositItem(this);
            }else{
                inventoryUI.PickUpItem(this);
            }
        }
    }

    public void Select()
    {
        this.GetComponent<Image>().sprite = selectedSprite;
    }
    public void DeSelect()
    {
        this.GetComponent<Image>().sprite = unSelectedSprite;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if(inventoryUI != null)
        {
            this.inventoryUI.StartHover(this);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(inventoryUI != null)
        {
            this.inventoryUI.EndHover();
        }
    }
}

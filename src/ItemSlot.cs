/// <summary>
/// Holds one inventory position: its id, its stack and an emptiness flag.
/// </summary>
public class ItemSlot
{
    public ItemStack itemStack;
    public int slotId;
    public bool isEmpty = true;

    public ItemSlot(int slotId)
    {
        this.slotId = slotId;
    }
}

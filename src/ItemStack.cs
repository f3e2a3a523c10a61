/// <summary>
/// Pairs an item type with a count. AddToStack grows stackable stacks up to 99 and returns the
/// overflow, e.g. 95 plus 10 keeps 99 and returns 6; unstackable stacks return the whole amount.
/// </summary>
public class ItemStack
{

    public Item itemType;
    public int count;

    public ItemStack(Item itemType, int count)
    {
        this.itemType = itemType;
        this.count = count;

    }

    public int AddToStack(int numAdded)
    {
        if (itemType.stackable)
        {
            count += numAdded;
            if (count > 99)
            {
                int remainder = count - 99;
                count = 99;
                return remainder;
            }
            else
            {
                return 0;
            }
        }
        return numAdded;
    }

    public void Decrement()
    {
        count -= 1;
    }

}

/*
 * Tests the game's rules by calling its inventory, world and save methods directly once a game has
 * started, then checking the results against fixed expectations. Each test calls StartGame first,
 * since the item list, world and player are looked up by name in the loaded scene. Saved reads, as
 * an XML list of strings, a file the game wrote to this run's data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// The rules the jobs rest on: stacking, the world's layers, and the save formats.
/// </summary>
public class RuleTests : Play
{
    static Item Item(string name) => Get<ItemList>("ItemList").GetItem(name);

    /// <summary>
    /// Throws if the file is absent, so call it only after the matching save.
    /// </summary>
    static List<string> Saved(string file)
    {
        using var stream = File.OpenRead(Path.Combine(Application.persistentDataPath, file));
        return (List<string>)new XmlSerializer(typeof(List<string>)).Deserialize(stream);
    }

    [Test]
    public void StacksHoldNinetyNineAndTheRestSpillsOver()
    {
        StartGame();
        // 90 plus 20 is 110: the first slot fills to 99 and the other 11 land in the next slot.
        Inventory.AddItemStack(new ItemStack(Item("rock"), 90));
        Inventory.AddItemStack(new ItemStack(Item("rock"), 20));
        Assert.That((Inventory.GetItemInSlot(9).count, Inventory.GetItemInSlot(10).count), Is.EqualTo((99, 11)));
        // Slot 10 holds 11, so 11 plus 95 is 106; the slot keeps 99 and the 7 left over come back.
        Assert.That(Inventory.AddItemToSlot(10, new ItemStack(Item("rock"), 95)).count, Is.EqualTo(7));
        // A different item swaps places: the slot takes the wood and the rock stack is returned.
        var swapped = Inventory.AddItemToSlot(10, new ItemStack(Item("wood"), 1));
        Assert.That((swapped.itemType.name, swapped.count, Inventory.GetItemInSlot(10).itemType.name), Is.EqualTo(("rock", 99, "wood")));
        Assert.That(Inventory.AddItemToSlot(40, swapped), Is.SameAs(swapped));
        Assert.That(Inventory.RemoveCountOfItem(Item("wood_seeds"), 4), Is.False);
        Assert.That(Count("wood_seeds"), Is.Zero);
    }

    [Test]
    public void DecorationsLayerByTileAndType()
    {
        StartGame();
        var world = Get<WorldModifier>("World");
        Vector3 At(int x, int y) => world.GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(x, y));
        bool Place(int x, int y, string item) => world.PlaceDecoration(At(x, y), Item(item));

        // One tile takes three decorations; the fourth is refused.
        Assert.That(new[] { Place(30, 5, "carpet"), Place(30, 5, "table_round"), Place(30, 5, "lamp"), Place(30, 5, "candle") }, Is.EqualTo(new[] { true, true, true, false }));
        Assert.That((Cell(30, 5).decoration1.GetComponent<SpriteRenderer>().sortingOrder, Top(30, 5)), Is.EqualTo((-3, "lamp")));
        Assert.That(world.RemoveDecoration(At(30, 5)).name, Is.EqualTo("lamp"));
        // Removal goes from the top down, and the tile stops accepting a top layer once the table
        // is gone.
        Assert.That((Cell(30, 5).canPlaceOnTop, world.RemoveDecoration(At(30, 5)).name, Cell(30, 5).canPlaceOnTop), Is.EqualTo((true, "table_round", false)));
        Assert.That((Place(30, 5, "lamp"), Cell(30, 5).decoration2.name), Is.EqualTo((true, "lamp(Clone)")));

        int wall = Scenes.WallRow;
        // On the wall row the box is refused, and a candle is accepted on the shelf but not on the
        // painting.
        Assert.That(new[] { Place(30, wall, "box"), Place(30, wall, "small_painting_1"), Place(30, wall, "candle"), Place(31, wall, "wooden_shelf"), Place(31, wall, "candle") },
            Is.EqualTo(new[] { false, true, false, true, true }));
        Assert.That(Cell(31, wall).decoration3.name, Is.EqualTo("candle(Clone)"));
    }

    [Test]
    public void TheWorldIsSavedCellByCellWithAChestsSlots()
    {
        StartGame();
        StoreInChest(1, 2);
        Get<WorldModifier>("World").SaveWorld();
        var cells = Saved("World.xml");
        Assert.That(cells, Does.Contain("4|9|Floor|null|printer|null|False"));
        Assert.That(cells, Does.Contain("46|1|Floor|soil|null|null|False"));
        // The chest's slots follow "::", split by tildes; carrot_seeds,3 is the stack moved from
        // player slot 1 into chest slot 2.
        Assert.That(cells, Does.Contain("23|6|Floor|null|chest::~~carrot_seeds,3" + new string('~', 27) + "|null|False"));
    }

    [Test]
    public void ThePlayerIsSavedWithItsEmptySlotsInPlace()
    {
        StartGame();
        Inventory.RemoveItem(1);
        Player.SavePlayer();
        Assert.That(Saved("Player.xml").Take(4), Is.EqualTo(new[] { "Default", "3.65", "0.8", "40" }));
        // Slot 1, emptied above, stays as an empty entry between its neighbours.
        Assert.That(Saved("Player.xml")[4], Does.StartWith("blueberry_seeds,3||grape_seeds,3|"));
        // The fresh run loads the save, so the gap must survive the round trip.
        Restart();
        StartGame();
        Assert.That((Inventory.GetItemInSlot(0).count, Inventory.GetItemInSlot(1), Inventory.GetItemInSlot(2).itemType.name), Is.EqualTo((3, (ItemStack)null, "grape_seeds")));
    }
}

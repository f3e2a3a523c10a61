/*
 * Each test plays the game through the Play base class. It feeds text commands to Run (move, wait
 * N frames, key, click, rightclick, scroll, mouse, send, hover, leave), then reads the scene back
 * through helpers such as Top, Cell, Count, Get, Find and Slots. Point, Top and Cell take
 * whole-number map cells, while WalkTo and Position use world units. Within a test, each step
 * builds on the state the one before left behind, so the order of commands matters. The stub
 * Random's fixed seed makes a command list play out the same way on every run.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// One test for each job the game offers, played through the example's scenes and commands.
/// </summary>
public class JobTests : Play
{
    /// <summary>
    /// WalkTo targets beside the printer at cell (4, 9) and the stove at cell (50, 16), so that
    /// later clicks on those cells are within the player's reach.
    /// </summary>
    const float PrinterX = 1.9f, PrinterY = 1.52f, StoveX = 7.0f, StoveY = 2.3f;

    /// <summary>
    /// Writes the first 12 inventory slots as "name count", or "-" when empty, joined by "|", so
    /// one string comparison checks both the order and the counts of every slot.
    /// </summary>
    string Slots => string.Join("|", Enumerable.Range(0, 12).Select(i => Inventory.GetItemInSlot(i) is ItemStack s ? s.itemType.name + " " + s.count : "-"));

    [Test]
    public void PlayLoadsTheGameWithSeedPacketsAndTheDefaultDecorations()
    {
        Run("wait 1");
        Assert.That(Scene, Is.EqualTo("MainMenu"));
        StartGame();
        Assert.That(Scene, Is.EqualTo("GameEngine"));
        var seeds = new[] { "blueberry", "carrot", "grape", "lettuce", "pepper", "pumpkin", "radish", "tomato", "wood" };
        // Nine seed stacks of 3 each, in alphabetical order, fill slots 0 to 8, and the last three
        // of the twelve stay empty.
        Assert.That(Slots, Is.EqualTo(string.Join("|", seeds.Select(s => s + "_seeds 3")) + "|-|-|-"));
        // Top gives the name of the uppermost decoration in a cell, or null when there is none;
        // these five cells hold fixed pieces of the starting map.
        Assert.That((Top(4, 9), Top(50, 16), Top(5, 13), Top(14, 0), Top(63, 9)), Is.EqualTo(("printer", "stove", "unlocked_door", "red_bed", "soil")));
        // Gathers all three decoration layers of every virtual tile, so the counts cover the whole
        // map rather than one visible area.
        var placed = WorldModifier.virtualTileMap.Cast<VirtualTile>().SelectMany(t => new[] { t.decoration1, t.decoration2, t.decoration3 })
            .Where(d => d != null).Select(d => d.GetComponent<DecorationMeta>().item.name).ToList();
        Assert.That(placed.Count(n => n == "unlocked_door"), Is.EqualTo(12));
        Assert.That(placed.Count(n => n.EndsWith("_bed")), Is.EqualTo(6));
        Assert.That(placed.Count(n => n == "soil"), Is.EqualTo(41));
    }

    [Test]
    public void MoveCarriesThePlayerUntilAClosedDoorStopsItAndADiagonalSlides()
    {
        StartGame();
        // At 0.02 s a frame, 30 frames walk the player left for 0.6 s into a closed door, which
        // stops it between x 3.2 and 3.4; once it is blocked, the Speed parameter reads 0 and the
        // footstep sound is off.
        Run("move -1 0", "wait 30");
        Assert.That(Position.x, Is.InRange(3.2f, 3.4f));
        Assert.That(Get<Animator>("Player").GetFloat("Speed"), Is.EqualTo(0));
        Assert.That(Get<AudioSource>("Player").isPlaying, Is.False);
        // Moving up-left past the same door, the blocked sideways part doesn't stop the whole
        // move: the player slides on, ending left of x 3.0 and above y 1.2, with footsteps
        // playing.
        Run("move -1 1", "wait 30");
        Assert.That(Position.x, Is.LessThan(3.0f));
        Assert.That(Position.y, Is.GreaterThan(1.2f));
        Assert.That(Get<AudioSource>("Player").isPlaying, Is.True);
    }

    [Test]
    public void NumberKeysAndEveryOtherScrollPickTheHotbarSlot()
    {
        StartGame();
        // Indices of the ten hotbar images showing the selected sprite; exactly one index is
        // expected each time.
        int[] Selected() => Enumerable.Range(0, 10).Where(i => Get<Image>("Hotbar Slot " + i).sprite.name == "slot_selected").ToArray();
        // Number keys count from 1, so key 5 picks slot 4, and key 0 picks the tenth slot, 9.
        Run("key 5");
        Assert.That((Player.currentHotbarSlot, Selected()), Is.EqualTo((4, new[] { 4 })));
        Run("key 0");
        Assert.That(Player.currentHotbarSlot, Is.EqualTo(9));
        // Select is lazy, so these scrolls run only when the assertion below enumerates the
        // sequence, and only once; enumerating it twice would scroll twice as often.
        var slots = new[] { "down", "down", "down", "up", "up", "up", "up" }.Select(way =>
        {
            Run("scroll " + way);
            return Player.currentHotbarSlot;
        });
        // Only the 1st, 3rd, 5th and 7th scroll move the slot, whatever the direction: 9 to 0
        // (wrapping), then to 1, then back to 0, then wrapping to 9.
        Assert.That(slots, Is.EqualTo(new[] { 0, 0, 1, 1, 0, 0, 9 }));
        Assert.That(Selected(), Is.EqualTo(new[] { 9 }));
    }

    [Test]
    public void RightClickPlacesTheSelectedDecorationWithinReachAndSeedsOnlyOnSoil()
    {
        StartGame();
        Hold("box");
        // Neither this cell nor the far cell (40, 5) takes the box, so the box count stays at 1;
        // the cell (23, 6) below does.
        Point(22, 5);
        Run("rightclick");
        Point(40, 5);
        Run("rightclick");
        Assert.That((Top(22, 5), Top(40, 5), Count("box")), Is.EqualTo(((string)null, (string)null, 1)));
        Point(23, 6);
        Run("rightclick");
        Assert.That((Top(23, 6), Count("box")), Is.EqualTo(("box", 0)));
        // Key 1 selects slot 0, the blueberry seeds; on bare ground they don't plant, and their
        // count stays 3.
        Point(20, 6);
        Run("key 1", "rightclick");
        Assert.That((Top(20, 6), Count("blueberry_seeds")), Is.EqualTo(((string)null, 3)));
        // Holding soil changes the selected slot, so key 1 picks the seeds again after the soil is
        // laid. The soil clone then sits in layer 1 under the seeds, and one seed is used.
        Hold("soil");
        Run("rightclick", "key 1", "rightclick");
        Assert.That((Cell(20, 6).decoration1.name, Top(20, 6), Count("blueberry_seeds")), Is.EqualTo(("soil(Clone)", "blueberry_seeds", 2)));
    }

    [Test]
    public void LeftClickTakesTheTopDecorationButNotThePrinterOrStove()
    {
        StartGame();
        Hold("box");
        Point(23, 6);
        // A left click right after placing takes the box back into the inventory.
        Run("rightclick", "click");
        Assert.That((Top(23, 6), Count("box")), Is.EqualTo(((string)null, 1)));
        WalkTo(PrinterX, PrinterY);
        Point(4, 9);
        Run("click");
        WalkTo(StoveX, StoveY);
        Point(50, 16);
        Run("click");
        // Clicking the printer and the stove from within reach leaves both in place and adds
        // neither to the inventory.
        Assert.That((Top(4, 9), Top(50, 16), Count("printer"), Count("stove")), Is.EqualTo(("printer", "stove", 0, 0)));
    }

    [Test]
    public void ASeedGrowsIntoItsPlantWhosePickingGivesFruit()
    {
        StartGame();
        Hold("soil");
        Point(20, 6);
        // The seed is still a seed 499 frames after planting and a plant on the next frame, which
        // fixes growth at 500 frames, 10 seconds at 0.02 s a frame.
        Run("rightclick", "key 1", "rightclick", "wait 499");
        Assert.That(Top(20, 6), Is.EqualTo("blueberry_seeds"));
        Run("wait 1");
        Assert.That(Top(20, 6), Is.EqualTo("blueberry_plant"));
        // Picking the grown plant leaves the soil and gives one blueberry.
        Run("click");
        Assert.That((Top(20, 6), Count("blueberry")), Is.EqualTo(("soil", 1)));
        // A seed clicked before it grows is cleared without being given back: the count drops from
        // 2 to 1 on planting and stays at 1 after the click.
        Run("rightclick", "click");
        Assert.That((Top(20, 6), Count("blueberry_seeds")), Is.EqualTo(("soil", 1)));
        // A seed that comes of age under the player keeps growing until the player steps off.
        Run("rightclick");
        // Stands the player on the planted cell; the 520 frames that follow are more than the 500
        // that growth takes.
        WalkTo(3.28f, 1.04f);
        Run("wait 520");
        Assert.That(Top(20, 6), Is.EqualTo("blueberry_seeds"));
        // The position the game starts the player at, as the save test's expected position shows;
        // stepping off lets the plant appear at once.
        WalkTo(3.65f, 0.8f);
        Assert.That(Top(20, 6), Is.EqualTo("blueberry_plant"));
    }

    [Test]
    public void DoorsOpenAndShutAndALockedOneOnlyWithItsKey()
    {
        StartGame();
        Run("move -1 0", "wait 30");
        // The door the player stopped against in this cell sits in decoration layer 2; opening it
        // shows the open sprite and disables its collider.
        Point(19, 5);
        Run("rightclick");
        var door = Cell(19, 5).decoration2;
        Assert.That((door.GetComponent<SpriteRenderer>().sprite.name, door.GetComponent<BoxCollider2D>().enabled), Is.EqualTo(("unlocked_door_open", false)));
        // The move -1 0 from before is still held, so the player walks through the open door in
        // these 30 frames and then stops; the next right-click shuts it again.
        Run("wait 30", "move 0 0", "rightclick");
        Assert.That(Position.x, Is.LessThan(3.0f));
        Assert.That((door.GetComponent<SpriteRenderer>().sprite.name, door.GetComponent<BoxCollider2D>().enabled), Is.EqualTo(("unlocked_door_closed", true)));

        // The door item places a locked door. Right-clicks with whatever the slot then holds, and
        // then with blueberry seeds selected, leave it shut.
        Hold("door");
        Point(15, 6);
        Run("rightclick", "rightclick", "key 1", "rightclick");
        var locked = Cell(15, 6).decoration2.GetComponent<DoorDecoMeta>();
        Assert.That(locked.isOpen, Is.False);
        // Holding wood opens it, so wood is the key this door accepts.
        Hold("wood");
        Run("rightclick");
        Assert.That((locked.isOpen, locked.GetComponent<SpriteRenderer>().sprite.name), Is.EqualTo((true, "door_open")));
        AssertNoErrors();
    }

    [Test]
    public void TheInventoryScreenMovesMergesAndSwapsStacks()
    {
        StartGame();
        // Tab shows the inventory screen and switches the player's action map to Inventory.
        Run("key Tab");
        var screen = Get<InventoryUI>("Inventory");
        Assert.That((Find("Inventory").activeSelf, Get<PlayerInput>("Player").currentActionMap), Is.EqualTo((true, "Inventory")));
        // Slot 0 picks up the blueberry seeds; clicking slot 1 drops them there and picks up the
        // carrot seeds in exchange.
        Run("send \"Inventory Slot 0\" Click", "send \"Inventory Slot 1\" Click");
        Assert.That(screen.GetCarriedItem().itemType.name, Is.EqualTo("carrot_seeds"));
        // Carrots go into empty slot 9, and slot 1's blueberries are picked up. One blueberry is
        // given and lands in empty slot 0; clicking slot 0 merges the 3 carried onto it, making 4.
        Run("send \"Inventory Slot 9\" Click", "send \"Inventory Slot 1\" Click", "send GameManager GiveItem blueberry_seeds", "send \"Inventory Slot 0\" Click");
        Assert.That(Slots, Does.StartWith("blueberry_seeds 4|-|grape_seeds 3"));
        Assert.That((screen.GetCarriedItem(), Get<TextMeshProUGUI>("Inventory Slot 0/1").text), Is.EqualTo(((ItemStack)null, "4")));
        // Hovering an occupied slot shows a tooltip whose first child holds the item name.
        Run("hover \"Inventory Slot 9\"");
        Assert.That(Get<TextMeshProUGUI>("Tooltip/0").text, Is.EqualTo("carrot_seeds"));
        // After leaving, the carrot stack is picked up and Tab closes the screen while it is in
        // hand; the count of 3 shows that the carried stack isn't lost.
        Run("leave \"Inventory Slot 9\"", "send \"Inventory Slot 9\" Click", "key Tab");
        Assert.That(Find("Tooltip"), Is.Null);
        Assert.That((Find("Inventory"), Get<PlayerInput>("Player").currentActionMap, Count("carrot_seeds")), Is.EqualTo(((GameObject)null, "Player", 3)));
    }

    [Test]
    public void AChestKeepsAStackThatAllChestsShareAndCantBeTakenWhileFull()
    {
        StartGame();
        // After the stash, the click leaves the chest at (23, 6) in place because it holds the 3
        // seeds, and the player has none left.
        StoreInChest(0, 0);
        Run("click");
        var chest = Cell(23, 6).decoration2.GetComponent<StorageDecoMeta>();
        Assert.That((Top(23, 6), chest.GetInventory().GetItemInSlot(0).count, Count("blueberry_seeds")), Is.EqualTo(("chest", 3, 0)));
        // A second chest opened at (24, 7) shows blueberry seeds in its slot 0, so every chest
        // reads one shared inventory.
        Hold("chest");
        Point(24, 7);
        Run("rightclick", "rightclick");
        Assert.That(Get<Image>("Chest Slot 0/0").sprite.name, Is.EqualTo("blueberry_seeds"));
        // The stack goes back to player slot 0, which empties the shared inventory, so closing and
        // clicking now picks the second chest up.
        Run("send \"Chest Slot 0\" Click", "send \"Chest Player Slot 0\" Click", "key Tab", "click");
        Assert.That((Top(24, 7), Count("chest"), Count("blueberry_seeds")), Is.EqualTo(((string)null, 1, 3)));
        // A stack taken out while the player's inventory is full stays in hand when the chest closes.
        Point(23, 6);
        // Reopens the first chest and moves the 3 blueberry seeds from player slot 0 into chest
        // slot 0.
        Run("rightclick", "send \"Chest Player Slot 0\" Click", "send \"Chest Slot 0\" Click");
        // Gives one each of 31 items the player holds none of, skipping blueberry seeds; the test
        // counts on this to fill every inventory slot.
        foreach (var item in Get<ItemList>("ItemList").items.Where(i => Count(i.name) == 0 && i.name != "blueberry_seeds").Take(31)) Run("send GameManager GiveItem " + item.name);
        // With no room left, the stack taken from the chest stays in hand through closing and
        // reopening, and putting it back restores all 3.
        Run("send \"Chest Slot 0\" Click", "key Tab", "rightclick");
        Assert.That(Get<ChestUI>("Chest").carriedItemImage.enabled, Is.True);
        Run("send \"Chest Slot 0\" Click");
        Assert.That(chest.GetInventory().GetItemInSlot(0).count, Is.EqualTo(3));
        AssertNoErrors();
    }

    [Test]
    public void ThePrinterAndStoveCraftTheirRecipesWhenTheInventoryHoldsTheIngredients()
    {
        StartGame();
        // The RecipeUI on the i-th child of the Recipes list.
        RecipeUI Row(int i) => Get<RecipeUI>("Recipes/" + i);
        WalkTo(PrinterX, PrinterY);
        Point(4, 9);
        Run("rightclick");
        // The printer first lists two recipes; the chest row is shadowed while its ingredients are
        // missing, and clicking it changes no slot.
        Assert.That(Find("Recipes").transform.childCount, Is.EqualTo(2));
        Assert.That((Row(0).recipe.outputs[0], Row(0).shadow.gameObject.activeSelf), Is.EqualTo(("chest", true)));
        var before = Slots;
        Run("send Recipes/0 Click");
        Assert.That(Slots, Is.EqualTo(before));
        // Two wood meet the chest's "wood x2" cost, so the shadow hides and crafting uses both
        // pieces.
        Run("send GameManager GiveItem wood", "send GameManager GiveItem wood");
        Assert.That(Row(0).shadow.gameObject.activeSelf, Is.False);
        Run("hover Recipes/0");
        Assert.That((Get<TextMeshProUGUI>("Tooltip/0").text, Get<TextMeshProUGUI>("Tooltip/1").text), Is.EqualTo(("chest x1", "wood x2")));
        Run("send Recipes/0 Click");
        Assert.That((Count("chest"), Count("wood")), Is.EqualTo((1, 0)));
        // Unlocking recipe 2 adds a third printer row, seen after closing the screen and opening
        // it again.
        Run("send RecipeList UnlockRecipe 2", "key Tab", "rightclick");
        Assert.That(Find("Recipes").transform.childCount, Is.EqualTo(3));
        Run("key Tab");
        // The stove lists its own two recipes, both marked as cooking recipes.
        WalkTo(StoveX, StoveY);
        Point(50, 16);
        Run("rightclick");
        Assert.That(Enumerable.Range(0, 2).Select(i => Row(i).recipe.isCooking), Is.EqualTo(new[] { true, true }));
        Assert.That(Find("Recipes").transform.childCount, Is.EqualTo(2));
    }

    [Test]
    public void EscapeOpensAndClosesThePauseMenuSwitchingTheActionMap()
    {
        StartGame();
        Run("key Escape");
        Assert.That((Find("Pause Menu") != null, Get<PlayerInput>("Player").currentActionMap), Is.EqualTo((true, "UI")));
        // The names are matched after a newline and before a space, so each one only counts where
        // it starts a line of the Shown text.
        Assert.That(Shown(), Does.Contain("\nPause Menu ").And.Contain("\"Paused\""));
        Run("key Escape");
        Assert.That((Find("Pause Menu") != null, Get<PlayerInput>("Player").currentActionMap), Is.EqualTo((false, "Player")));
        Assert.That(Shown(), Does.Not.Contain("\nPause Menu ").And.Not.Contain("\nInventory ").And.Not.Contain("\nChest "));
    }

    [Test]
    public void AFishingTripSavesAndRestoresTheGameAndAddsTheCatch()
    {
        StartGame();
        StoreInChest(0, 0);
        // A second chest where the player will stand, so the load finds the player in its cell.
        Hold("chest");
        Point(22, 3);
        Run("rightclick", "move 0 -1", "wait 15", "move 0 0");
        var saved = Player.GetPositionVector();
        var before = Slots;
        // Key E saves the game to Player.xml and World.xml and loads the fishing scene.
        Run("key E");
        Assert.That(Scene, Is.EqualTo("FishingScene"));
        Assert.That(new[] { "Player.xml", "World.xml" }.Select(f => File.Exists(Path.Combine(Application.persistentDataPath, f))), Is.EqualTo(new[] { true, true }));
        // Two hooks go out of the top; the last one is aimed at an asteroid, and then the trip is over.
        void Fish()
        {
            // Points straight up and fires the first two hooks at once, leaving one.
            Run("mouse 0 5", "click", "click");
            // The 3000-frame cap ends the loop if the trip never finishes; otherwise it stops as
            // soon as the scene changes.
            for (int frame = 0; frame < 3000 && Scene == "FishingScene"; frame++)
            {
                // Predicts an asteroid's x after (y + 4) / 2 time units from its position and
                // velocity, and fires the last hook when that lands within 0.1 of x 0 and no hook
                // is in flight.
                bool aligned = GameObject.Find("HookLauncher").GetComponent<FishingHook>().getHooks() == 1 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()
                    .Where(go => go.name.Contains("Asteroid")).Any(a => Math.Abs(a.transform.position.x + a.GetComponent<Rigidbody2D>().velocity.x * (a.transform.position.y + 4) / 2) < 0.1f);
                Run(aligned && GameObject.Find("Hook(Clone)") == null ? "click" : "wait 1");
            }
            // One more frame, because a scene load only takes effect at the end of a frame.
            Run("wait 1");
        }
        Fish();
        Assert.That(Scene, Is.EqualTo("GameEngine"));
        // The single aimed hook gives exactly one catch, counted as a rock for an asteroid or as
        // metal for gold.
        Assert.That(FishingProjectile.asteroids + FishingProjectile.golds, Is.EqualTo(1));
        Assert.That((Count("rock"), Count("metal")), Is.EqualTo((FishingProjectile.asteroids, FishingProjectile.golds)));
        // Loading puts the player back where it was saved and leaves every other slot, and the
        // chest's 3 seeds, as they were.
        Assert.That(Player.GetPositionVector(), Is.EqualTo(saved));
        Assert.That(string.Join("|", Slots.Split('|').Select(s => s.StartsWith("rock") || s.StartsWith("metal") ? "-" : s)), Is.EqualTo(before));
        Assert.That((Top(23, 6), Cell(23, 6).decoration2.GetComponent<StorageDecoMeta>().GetInventory().GetItemInSlot(0).count), Is.EqualTo(("chest", 3)));
        // A second trip hands out only its own catch.
        Run("key E");
        Fish();
        Assert.That(Count("rock") + Count("metal"), Is.EqualTo(2));

        // Escape ends a trip early and still returns to the farm with the chest intact.
        Run("key E", "key Escape", "wait 1");
        Assert.That(Scene, Is.EqualTo("GameEngine"));
        Assert.That(Cell(23, 6).decoration2.GetComponent<StorageDecoMeta>().GetInventory().GetItemInSlot(0).count, Is.EqualTo(3));
        AssertNoErrors();
    }

    [Test]
    public void TheNpcTellsItsStoryDownTheChosenBranch()
    {
        StartGame();
        // 25 frames up bring the player close to the NPC, whose first child is then shown.
        Run("move 0 1", "wait 25", "move 0 0");
        Assert.That(Find("NPC/0").activeSelf, Is.True);
        Run("key E");
        string Line() => Get<TextMeshProUGUI>("Dialogue Text").text;
        Assert.That((Line(), Get<TextMeshProUGUI>("Speaker").text), Is.EqualTo(("Hello there, farmer!\n", "Ava")));
        Run("click");
        Assert.That((Line(), Get<TextMeshProUGUI>("Choice 0/0").text, Get<TextMeshProUGUI>("Choice 1/0").text, Find("Choice 2")),
            Is.EqualTo(("Do you like living out here?\n", "Yes, very much.", "Not yet.", (GameObject)null)));
        // The first click shows the two choices; choice 1, "Not yet.", leads down its own branch
        // and removes the buttons.
        Run("click", "send DialogueManager MakeChoice 1");
        Assert.That((Line(), Find("Choice 0")), Is.EqualTo(("Give it time. Plant a few seeds and see.\n", (GameObject)null)));
        Run("click");
        Assert.That(Line(), Is.EqualTo("Come back and talk any time.\n"));
        Run("click");
        // The panel closes at the end, while the speaker name stays in the manager's first text
        // child.
        Assert.That((Find("Dialogue Panel"), Get<DialogueManager>("DialogueManager").GetComponentInChildren<TextMeshProUGUI>().text), Is.EqualTo(((GameObject)null, "Ava")));
        // Talking again starts the story over from its first line.
        Run("key E");
        Assert.That(Line(), Is.EqualTo("Hello there, farmer!\n"));
        Run("click", "click", "send DialogueManager MakeChoice 0", "click", "click", "move 0 -1", "wait 25");
        // Taking the other branch to its end and walking down 25 frames hides the NPC's first
        // child again.
        Assert.That(Find("NPC/0").activeSelf, Is.False);
        // A tag with no ':' is passed over.
        Get<DialogueManager>("DialogueManager").EnterDialogue(new TextAsset("{\"inkVersion\":21,\"root\":[[\"^Hi! \",\"#\",\"^smile\",\"/#\",\"\\n\",[\"done\",{\"#n\":\"g-0\"}],null],\"done\",null],\"listDefs\":{}}"));
        Assert.That(Line(), Is.EqualTo("Hi!\n"));
    }

    [Test]
    public void TheMainMenuKeepsVolumesAndQuits()
    {
        // Both volume sliders start at 0.5 on the main menu.
        Assert.That((Get<Slider>("Music Slider").value, Get<Slider>("SFX Slider").value), Is.EqualTo((0.5f, 0.5f)));
        Run("send \"Music Slider\" SetVolume 0.3");
        Get<AudioUtils>("Music Slider").mixer.GetFloat("MusicVol", out float level);
        // The mixer takes 20 log10(v) - 10 decibels: for 0.3 that is about -10.46 - 10 = -20.46.
        Assert.That(level, Is.EqualTo(Math.Log10(0.3) * 20 - 10).Within(1e-4));
        // After a restart, the slider comes back at 0.3.
        Restart();
        Assert.That(Get<Slider>("Music Slider").value, Is.EqualTo(0.3f));
        // Run gives false once QuitGame has run, and again after Escape on a freshly restarted
        // menu.
        Assert.That(Run("send Quit QuitGame"), Is.False);
        Restart();
        Assert.That(Run("key Escape"), Is.False);
    }

    [Test]
    public void SaveDataThenLoadDataGivesBackTheNameAndPosition()
    {
        StartGame();
        // The saved position 3.65, 0.8 is where the game starts the player.
        SaveLoad.SaveData(Player);
        var data = SaveLoad.LoadData();
        Assert.That((data.PlayerName, data.Position), Is.EqualTo(("Default", new[] { 3.65f, 0.8f })));
        // LoadData gives null both for a Player.tears file that isn't valid JSON and for a missing
        // one.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Player.tears"), "{ not json");
        Assert.That(SaveLoad.LoadData(), Is.Null);
        File.Delete(Path.Combine(Application.persistentDataPath, "Player.tears"));
        Assert.That(SaveLoad.LoadData(), Is.Null);
    }

    [Test]
    public void GiveItemAndRemovePlayerItemAddAndTakeOne()
    {
        StartGame();
        // Two rocks given and one removed leave 1; removing one of the 3 wood seeds leaves 2.
        Run("send GameManager GiveItem rock", "send GameManager GiveItem rock", "send GameManager RemovePlayerItem rock", "send GameManager RemovePlayerItem wood_seeds");
        Assert.That((Count("rock"), Count("wood_seeds")), Is.EqualTo((1, 2)));
    }
}

/*
 * Builds each scene's objects in code and registers the three build functions with Engine under
 * the names LoadScene is given. The GameEngine scene turns the two tables into data. Each prefab
 * row becomes a decoration template stored in the matching ItemList field, and each recipe row
 * becomes a Recipe component under a RecipeList. One player, one PlayerInput and one ItemList are
 * handed to every screen and to GameManager: public fields directly, private ones by reflection
 * through Set. Engine holds back Awake while a build function runs, so all these references are in
 * place before any script wakes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using static DecorationType;

/// <summary>
/// The host's part of the scenes: each is built in code, as the engine would load it from its scene
/// file, and registered under its name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The y index of the one row of tiles that goes on the Walls tilemap; every other row of the
    /// world goes on Floor.
    /// </summary>
    public const int WallRow = 11;

    // One row per ItemList field: its DecorationMeta, its type, and the item it leads to (a seed's
    // plant, a plant's fruit, a locked door's key).
    static readonly (string field, Type meta, DecorationType type, string next)[] prefabs =
    {
        ("testdeco1", typeof(DecorationMeta), Floor, null),
        ("testdeco2", typeof(DecorationMeta), Floor, null),
        ("testdeco3", typeof(DecorationMeta), Floor, null),
        ("chest", typeof(StorageDecoMeta), Floor, null),
        ("printer", typeof(PrinterDecoMeta), Floor, null),
        ("stove", typeof(StoveDecoMeta), Floor, null),
        ("soil", typeof(DecorationMeta), Carpet, null),
        ("seed0", typeof(SeedDecoMeta), Floor, "plant0"),
        ("plant0", typeof(PlantDecoMeta), Floor, "fruit0"),
        ("blueberry_seeds", typeof(SeedDecoMeta), Floor, "blueberry_plant"),
        ("blueberry_plant", typeof(PlantDecoMeta), Floor, "blueberry"),
        ("grape_seeds", typeof(SeedDecoMeta), Floor, "grape_plant"),
        ("grape_plant", typeof(PlantDecoMeta), Floor, "grapes"),
        ("tomato_seeds", typeof(SeedDecoMeta), Floor, "tomato_plant"),
        ("tomato_plant", typeof(PlantDecoMeta), Floor, "tomato"),
        ("pepper_seeds", typeof(SeedDecoMeta), Floor, "pepper_plant"),
        ("pepper_plant", typeof(PlantDecoMeta), Floor, "pepper"),
        ("pumpkin_seeds", typeof(SeedDecoMeta), Floor, "pumpkin_plant"),
        ("pumpkin_plant", typeof(PlantDecoMeta), Floor, "pumpkin"),
        ("lettuce_seeds", typeof(SeedDecoMeta), Floor, "lettuce_plant"),
        ("lettuce_plant", typeof(PlantDecoMeta), Floor, "lettuce"),
        ("carrot_seeds", typeof(SeedDecoMeta), Floor, "carrot_plant"),
        ("carrot_plant", typeof(PlantDecoMeta), Floor, "carrot"),
        ("radish_seeds", typeof(SeedDecoMeta), Floor, "radish_plant"),
        ("radish_plant", typeof(PlantDecoMeta), Floor, "radish"),
        ("wood_seeds", typeof(SeedDecoMeta), Floor, "wood_plant"),
        ("wood_plant", typeof(PlantDecoMeta), Floor, "wood"),
        ("door", typeof(DoorDecoMeta), Floor, "wood"),
        ("unlocked_door", typeof(DoorDecoMeta), Floor, null),
        ("window", typeof(DecorationMeta), Wall, null),
        ("blue_bed", typeof(DecorationMeta), Floor, null),
        ("orange_bed", typeof(DecorationMeta), Floor, null),
        ("purple_bed", typeof(DecorationMeta), Floor, null),
        ("red_bed", typeof(DecorationMeta), Floor, null),
        ("book_stack", typeof(DecorationMeta), FloorSmall, null),
        ("box", typeof(DecorationMeta), Floor, null),
        ("candle", typeof(DecorationMeta), FloorSmall, null),
        ("grandfather_clock", typeof(DecorationMeta), Floor, null),
        ("potted_plant_1", typeof(DecorationMeta), FloorSmall, null),
        ("potted_plant_2", typeof(DecorationMeta), FloorSmall, null),
        ("potted_plant_3", typeof(DecorationMeta), FloorSmall, null),
        ("potted_plant_4", typeof(DecorationMeta), FloorSmall, null),
        ("potted_plant_5", typeof(DecorationMeta), FloorSmall, null),
        ("stool", typeof(DecorationMeta), Floor, null),
        ("table_round", typeof(DecorationMeta), Table, null),
        ("trash_can", typeof(DecorationMeta), Floor, null),
        ("jack_o_lantern", typeof(DecorationMeta), FloorSmall, null),
        ("basketball", typeof(DecorationMeta), FloorSmall, null),
        ("chess_game", typeof(DecorationMeta), FloorSmall, null),
        ("lamp", typeof(DecorationMeta), FloorSmall, null),
        ("metal_shelf", typeof(DecorationMeta), Shelf, null),
        ("radio", typeof(DecorationMeta), FloorSmall, null),
        ("round_table", typeof(DecorationMeta), Table, null),
        ("small_box", typeof(DecorationMeta), FloorSmall, null),
        ("soccerball", typeof(DecorationMeta), FloorSmall, null),
        ("square_table", typeof(DecorationMeta), Table, null),
        ("wall_clock", typeof(DecorationMeta), Wall, null),
        ("wooden_shelf", typeof(DecorationMeta), Shelf, null),
        ("large_painting_1", typeof(DecorationMeta), Wall, null),
        ("large_painting_2", typeof(DecorationMeta), Wall, null),
        ("large_painting_3", typeof(DecorationMeta), Wall, null),
        ("small_painting_1", typeof(DecorationMeta), Wall, null),
        ("small_painting_2", typeof(DecorationMeta), Wall, null),
        ("small_painting_3", typeof(DecorationMeta), Wall, null),
        ("small_painting_4", typeof(DecorationMeta), Wall, null),
        ("small_painting_5", typeof(DecorationMeta), Wall, null),
        ("small_painting_6", typeof(DecorationMeta), Wall, null),
        ("carpet", typeof(DecorationMeta), Carpet, null),
        ("tiles", typeof(DecorationMeta), Floor, null),
        ("singing_fish", typeof(DecorationMeta), FloorSmall, null),
    };

    // Outputs and ingredients as "name count" pairs; the locked one is unlocked by its id.
    static readonly (bool cooking, bool unlocked, string outputs, string ingredients)[] recipes =
    {
        (false, true, "chest 1", "wood 2"),
        (false, true, "book_stack 2", "wood 1"),
        (false, false, "lamp 1", "metal 1 rock 1"),
        (true, true, "jack_o_lantern 1", "pumpkin 1 candle 1"),
        (true, true, "blueberry_seeds 3", "blueberry 1"),
    };

    /// <summary>
    /// Must run before the first LoadScene, because LoadPending logs an error and keeps the current
    /// scene for a name it cannot find. Registering a name again replaces its build function.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GameEngine", GameEngine);
        Engine.RegisterScene("FishingScene", FishingScene);
    }

    static void MainMenu()
    {
        // Play and Quit are separate objects, each with its own MenuUtils.
        Make("Play").AddComponent<MenuUtils>();
        Make("Quit").AddComponent<MenuUtils>();
        // Both sliders share one mixer, and each AudioUtils gets the Slider on its own object.
        var mixer = new AudioMixer { name = "Mixer" };
        foreach (var name in new[] { "Music Slider", "SFX Slider" })
        {
            var slider = Make(name);
            var audio = slider.AddComponent<AudioUtils>();
            audio.mixer = mixer;
            audio.slider = slider.AddComponent<Slider>();
        }
        Make("Quit On Escape").AddComponent<QuitGameOnKeypress>();
    }

    static void GameEngine()
    {
        var itemList = Make("ItemList").AddComponent<ItemList>();
        // Each row's field name must be a public field of ItemList. Otherwise GetField returns
        // null, SetValue on null throws, and the build stops.
        foreach (var row in prefabs) typeof(ItemList).GetField(row.field).SetValue(itemList, Decoration(row));
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();

        var worldObject = Make("World");
        // A cell is 0.16 world units wide, the same size as a door's collider and a little larger
        // than the player's 0.12.
        worldObject.AddComponent<Grid>().cellSize = new Vector3(0.16f, 0.16f);
        var world = worldObject.AddComponent<WorldModifier>();
        world.itemList = itemList;
        var floor = Make("Floor", worldObject.transform).AddComponent<Tilemap>();
        var walls = Make("Walls", worldObject.transform).AddComponent<Tilemap>();
        var tile = new Tile { name = "tile" };
        for (int x = 0; x < WorldModifier.worldSizeX; x++)
        {
            // Every cell from (0,0) to (worldSizeX-1, worldSizeY-1) gets the same Tile object;
            // only the cells with y == 11 go on Walls.
            for (int y = 0; y < WorldModifier.worldSizeY; y++) (y == WallRow ? walls : floor).SetTile(new Vector3Int(x, y), tile);
        }

        var playerObject = Make("Player", tag: "Player");
        // Zero gravity keeps the top-down player from falling during the 2D physics step.
        playerObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        playerObject.AddComponent<BoxCollider2D>().size = new Vector2(0.12f, 0.12f);
        playerObject.AddComponent<SpriteRenderer>().sprite = Art("player");
        var footsteps = Sound(playerObject, "footsteps");
        var input = playerObject.AddComponent<PlayerInput>();
        input.actionMaps = ActionMaps();
        // Of the three maps that ActionMaps returns, Player is the one in force when the scene
        // starts.
        input.currentActionMap = "Player";
        var player = playerObject.AddComponent<PlayerController>();
        player.itemList = itemList;
        player.world = worldObject;
        player.animator = playerObject.AddComponent<Animator>();
        player.footsteps = footsteps;
        player.place_item = Sound(playerObject, "place_item");
        player.pickup_item = Sound(playerObject, "pickup_item");

        var pauseMenu = Make("Pause Menu");
        Text("Title", pauseMenu.transform).text = "Paused";
        var menu = pauseMenu.AddComponent<Menu>();
        // The pause menu is given the player's PlayerInput.
        menu.inputActions = input;

        var inventoryScreen = Make("Inventory");
        var playerInventory = inventoryScreen.AddComponent<PlayerInventoryUI>();
        // The chained assignment puts one InventoryUI into both the PlayerInventoryUI field and
        // the local variable used below.
        var inventoryUI = playerInventory.inventoryUI = inventoryScreen.AddComponent<InventoryUI>();
        inventoryUI.player = player;
        // The inventory gets 40 slots. The chest screen has its own 40 player slots and 30 chest
        // slots. The hotbar has 10, matching the digits 0 to 9 that are bound to Hotbar0 to
        // Hotbar9.
        inventoryUI.inventoryBackground = Slots(inventoryScreen.transform, "Inventory Slot", 40);
        inventoryUI.carriedItemImage = CarriedItem(inventoryScreen.transform);
        inventoryUI.tooltip = Tooltip(inventoryScreen.transform);
        var crafting = inventoryUI.craftingUI = Make("Crafting", inventoryScreen.transform).AddComponent<CraftingUI>();
        crafting.inventoryUI = inventoryUI;
        crafting.recipes = Make("Recipes", crafting.transform).transform;
        // The row template is kept out of the scene, unlike the Recipes object created just above.
        crafting.recipePrefab = RecipeRow();
        crafting.recipeList = RecipeList(itemList);

        var chestScreen = Make("Chest");
        var chestCanvas = chestScreen.AddComponent<ChestCanvasUI>();
        var chestUI = chestCanvas.chestUI = chestScreen.AddComponent<ChestUI>();
        // The chest canvas and the chest UI share the same player.
        chestCanvas.player = chestUI.player = player;
        chestUI.playerSlots = Slots(chestScreen.transform, "Chest Player Slot", 40);
        chestUI.chestSlots = Slots(chestScreen.transform, "Chest Slot", 30);
        chestUI.carriedItemImage = CarriedItem(chestScreen.transform);
        chestUI.tooltip = Tooltip(chestScreen.transform);

        var hotbar = Make("Hotbar").AddComponent<HotbarUI>();
        hotbar.player = player;
        hotbar.inventoryBackground = Slots(hotbar.transform, "Hotbar Slot", 10);

        var dialogue = Make("DialogueManager").AddComponent<DialogueManager>();
        var panel = Make("Dialogue Panel", dialogue.transform);
        // Set writes private fields by name. A name that DialogueManager lacks makes GetField
        // return null and the call throw.
        Set(dialogue, "dialoguePanel", panel);
        Set(dialogue, "displayNameText", Text("Speaker", panel.transform));
        Set(dialogue, "dialogueText", Text("Dialogue Text", panel.transform));
        // Three choice buttons, Choice 0 to Choice 2, each with a Choice Text child.
        Set(dialogue, "choices", Enumerable.Range(0, 3).Select(i => Choice(i, panel.transform)).ToArray());

        // The NPC carries two BoxCollider2D: a solid 0.14 one and the 0.4 trigger zone added by
        // Zone.
        var npc = Make("NPC", x: 3.65f, y: 1.4f, tag: "NPC");
        npc.AddComponent<SpriteRenderer>().sprite = Art("npc");
        npc.AddComponent<BoxCollider2D>().size = new Vector2(0.14f, 0.14f);
        Zone(npc, 0.4f);
        var talk = npc.AddComponent<DialogueTrigger>();
        Set(talk, "VisualCue", Cue(npc.transform));
        // npc.json is read from the program's folder each time this scene is built. If the file is
        // missing, ReadAllText throws and the build stops.
        Set(talk, "inkJSON", new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "npc.json"))));

        // The fishing spot sits at the NPC's x, 1.05 lower. It has only a 0.3 trigger zone and no
        // solid collider.
        var fishingSpot = Make("Fishing Spot", x: 3.65f, y: 0.35f);
        fishingSpot.AddComponent<SpriteRenderer>().sprite = Art("water");
        Zone(fishingSpot, 0.3f);
        Set(fishingSpot.AddComponent<FishingTrigger>(), "visualCue", Cue(fishingSpot.transform));

        var gameManager = Make("GameManager").AddComponent<GameManager>();
        // Public fields are set directly and private ones through Set.
        gameManager._player = player;
        gameManager._world = world;
        Set(gameManager, "_pauseMenu", menu);
        Set(gameManager, "_playerInventory", playerInventory);
        Set(gameManager, "_chestInventory", chestCanvas);
        Set(gameManager, "_hotbar", hotbar);
        Set(gameManager, "_itemList", itemList);
    }

    static void FishingScene()
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        // The launcher stands at y = -4 and fires copies of the Hook template.
        var launcher = Make("HookLauncher", y: -4);
        launcher.AddComponent<SpriteRenderer>().sprite = Art("launcher");
        var hook = launcher.AddComponent<FishingHook>();
        hook.fireSound = Sound(launcher, "fire");
        // Make puts Hook in the scene, and Engine.Prefab takes it out again before Body adds its
        // parts. The 0.1 by 0.3 body uses art named Hook.
        hook.prefabProjectile = Body(Engine.Prefab(Make("Hook")), new Vector2(0.1f, 0.3f));
        hook.prefabProjectile.AddComponent<FishingProjectile>();
        var generator = Make("FishingGenerator").AddComponent<FishingGenerator>();
        generator.prefabAsteroid = Asteroid("Asteroid");
        generator.prefabGoldAsteroid = Asteroid("Gold_Asteroid");
        generator.initAsteroids = 12;
    }

    /// <summary>
    /// The position is in world coordinates and is set before parenting; the tag defaults to
    /// Untagged.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y);
        if (parent != null) gameObject.transform.SetParent(parent);
        return gameObject;
    }

    // Serialized private fields, set as the scene file would.
    static void Set(object component, string field, object value)
        => component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);

    // The art is missing: a blank placeholder sprite.
    static Sprite Art(string name) => Resources.Load<Sprite>(name);

    /// <summary>
    /// Each call makes a new child object that holds its own text.
    /// </summary>
    static TextMeshProUGUI Text(string name, Transform parent) => Make(name, parent).AddComponent<TextMeshProUGUI>();

    static GameObject Choice(int index, Transform panel)
    {
        var button = Make("Choice " + index, panel);
        Text("Choice Text", button.transform);
        return button;
    }

    /// <summary>
    /// Each call adds another AudioSource, so one object can hold several: the player gets
    /// footsteps, place_item and pickup_item. The clip is empty and carries only its name.
    /// </summary>
    static AudioSource Sound(GameObject gameObject, string clip)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Zone(GameObject gameObject, float size)
    {
        // A square trigger collider with sides of length size, added alongside any solid collider
        // the object already has.
        var zone = gameObject.AddComponent<BoxCollider2D>();
        zone.isTrigger = true;
        zone.size = new Vector2(size, size);
    }

    static GameObject Cue(Transform parent)
    {
        // The cue is placed 0.2 above its parent, computed from the parent's world position.
        var cue = Make("Visual Cue", parent, parent.position.x, parent.position.y + 0.2f);
        cue.AddComponent<SpriteRenderer>().sprite = Art("cue");
        return cue;
    }

    static GameObject Body(GameObject gameObject, Vector2 size)
    {
        // Adds no gravity, a box collider of the given size, and art looked up by the object's own
        // name, so Gold_Asteroid uses Art("Gold_Asteroid").
        gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        gameObject.AddComponent<BoxCollider2D>().size = size;
        gameObject.AddComponent<SpriteRenderer>().sprite = Art(gameObject.name);
        return gameObject;
    }

    static GameObject Asteroid(string tag)
    {
        // The name doubles as the tag, so Gold_Asteroid is tagged Gold_Asteroid.
        var asteroid = Body(Engine.Prefab(Make(tag, tag: tag)), new Vector2(0.5f, 0.5f));
        asteroid.AddComponent<FishingAsteroids>();
        return asteroid;
    }

    static GameObject Decoration((string field, Type meta, DecorationType type, string next) row)
    {
        // A template named after the field, with art of the same name. AddComponent(row.meta) must
        // return a DecorationMeta, or the cast below throws.
        var prefab = Engine.Prefab(Make(row.field));
        var sprite = prefab.AddComponent<SpriteRenderer>();
        sprite.sprite = Art(row.field);
        var meta = (DecorationMeta)prefab.AddComponent(row.meta);
        meta.decorationType = row.type;
        // row.next is the plant for a seed, the fruit for a plant and the key for a door; other
        // metas ignore it.
        switch (meta)
        {
            case SeedDecoMeta seed:
                seed.plantItemName = row.next;
                break;
            case PlantDecoMeta plant:
                plant.fruitItemName = row.next;
                break;
            case StorageDecoMeta:
                // A storage decoration carries a chest_open sound on its template.
                Sound(prefab, "chest_open");
                break;
            case DoorDecoMeta door:
                // The door starts out showing its closed art, door_closed. It is locked exactly
                // when the row names a key, so door needs wood while unlocked_door has no key.
                sprite.sprite = door.closedSprite = Art(row.field + "_closed");
                door.openSprite = Art(row.field + "_open");
                door.isLocked = row.next != null;
                door.keyName = row.next;
                // The collider is one grid cell square.
                prefab.AddComponent<BoxCollider2D>().size = new Vector2(0.16f, 0.16f);
                break;
        }
        return prefab;
    }

    static Transform Slots(Transform parent, string name, int count)
    {
        // The names follow the slot name: "Inventory Slot" gives a container named Inventory Slots
        // with children Inventory Slot 0 to Inventory Slot 39.
        var grid = Make(name + "s", parent);
        for (int i = 0; i < count; i++)
        {
            var slot = Make(name + " " + i, grid.transform);
            slot.AddComponent<Image>().sprite = Art("slot");
            var slotUI = slot.AddComponent<SlotUI>();
            slotUI.selectedSprite = Art("slot_selected");
            slotUI.unSelectedSprite = Art("slot");
            // The Icon image and the Count text are children, while the slot's own Image shows the
            // slot art.
            slotUI.image = Make("Icon", slot.transform).AddComponent<Image>();
            slotUI.countText = Text("Count", slot.transform);
        }
        return grid.transform;
    }

    static Image CarriedItem(Transform parent)
    {
        var carried = Make("Carried Item", parent);
        // The returned Image sits on the same object as SelectedItem.
        carried.AddComponent<SelectedItem>().offset = 0.1f;
        return carried.AddComponent<Image>();
    }

    static Tooltip Tooltip(Transform parent)
    {
        var tooltip = Make("Tooltip", parent).AddComponent<Tooltip>();
        tooltip.header = Text("Header", tooltip.transform);
        tooltip.description = Text("Description", tooltip.transform);
        return tooltip;
    }

    static GameObject RecipeRow()
    {
        var row = Engine.Prefab(Make("Recipe"));
        var recipeUI = row.AddComponent<RecipeUI>();
        foreach (var field in new[] { "ingredient1", "ingredient2", "ingredient3", "output1", "output2", "output3" })
        {
            // Each field name must be a public RecipeUI field. A row shows three ingredient images
            // and three output images.
            typeof(RecipeUI).GetField(field).SetValue(recipeUI, Make(field, row.transform).AddComponent<Image>());
        }
        // countText1 to countText6, one for each image above.
        for (int i = 1; i <= 6; i++) typeof(RecipeUI).GetField("countText" + i).SetValue(recipeUI, Text("countText" + i, row.transform));
        recipeUI.shadow = Make("Shadow", row.transform).transform;
        recipeUI.shadow.gameObject.AddComponent<Image>().sprite = Art("shadow");
        return row;
    }

    static RecipeList RecipeList(ItemList itemList)
    {
        var list = Make("RecipeList").AddComponent<RecipeList>();
        list.recipes = new List<Recipe>();
        for (int i = 0; i < recipes.Length; i++)
        {
            var recipe = Make("Recipe " + i, list.transform).AddComponent<Recipe>();
            recipe.itemList = itemList;
            // The id is the row's index in recipes, so the locked lamp recipe has id 2.
            recipe.id = i;
            recipe.isCooking = recipes[i].cooking;
            recipe.isUnlocked = recipes[i].unlocked;
            (recipe.outputs, recipe.outputCounts) = Pairs(recipes[i].outputs);
            (recipe.ingredients, recipe.ingredientCounts) = Pairs(recipes[i].ingredients);
            list.recipes.Add(recipe);
        }
        return list;
    }

    static (List<string>, List<int>) Pairs(string text)
    {
        var words = text.Split(' ');
        // "metal 1 rock 1" gives the names metal and rock with counts 1 and 1. An odd trailing
        // word is dropped, and a non-numeric count throws FormatException.
        var pairs = Enumerable.Range(0, words.Length / 2);
        return (pairs.Select(i => words[2 * i]).ToList(), pairs.Select(i => int.Parse(words[2 * i + 1])).ToList());
    }

    // The game's input actions: a control sends the action that the current map binds to it.
    static Dictionary<string, Dictionary<string, string>> ActionMaps()
    {
        var player = new Dictionary<string, string>
        {
            ["move"] = "Move", ["click"] = "Fire", ["rightclick"] = "Interact", ["Tab"] = "Inventory",
            ["Escape"] = "Escape", ["scrollup"] = "ScrollUp", ["scrolldown"] = "ScrollDown",
        };
        // The digit words "0" to "9" map to Hotbar0 to Hotbar9; these are the words Host's key
        // command passes for digits.
        for (int i = 0; i < 10; i++) player[i.ToString()] = "Hotbar" + i;
        // The same control means different actions in different maps: Tab is Inventory in Player
        // and CloseInventory in Inventory, and Escape is Escape in Player and EscapeMenu in UI.
        return new Dictionary<string, Dictionary<string, string>>
        {
            ["Player"] = player,
            ["Inventory"] = new Dictionary<string, string> { ["Tab"] = "CloseInventory" },
            ["UI"] = new Dictionary<string, string> { ["Escape"] = "EscapeMenu" },
        };
    }
}

/*
 * Builds the game's item catalogue once, in Awake, and serves lookups by name. Each placeable item
 * is a DecorationItem tied to one prefab field set in the Inspector, while produce and raw
 * materials are plain Items with no prefab. The catalogue is a list searched in order, so GetItem
 * does a linear, case-sensitive match on the exact name strings written in BuildItemList, and
 * callers must use those strings, underscores and hyphens included.
 */
using System.Collections.Generic;
using UnityEngine;


public class ItemList : MonoBehaviour
{
	/// <summary>
	/// A prefab field reaches the catalogue only through the BuildItemList entry that passes it;
	/// the field's name is never read, so renaming a field means updating that entry too. A field
	/// left unassigned in the Inspector gives its item no prefab.
	/// </summary>
	public GameObject testdeco1;
	public GameObject testdeco2;
	public GameObject testdeco3;
	public GameObject chest;
	public GameObject printer;
	public GameObject stove;
	public GameObject soil;
	/// <summary>
	/// Crops come in pairs: each seeds prefab has a matching plant prefab, and both are registered
	/// as separate DecorationItems.
	/// </summary>
	public GameObject seed0;
	public GameObject plant0;
	public GameObject blueberry_seeds;
	public GameObject blueberry_plant;
	public GameObject grape_seeds;
	public GameObject grape_plant;
	public GameObject tomato_seeds;
	public GameObject tomato_plant;
	public GameObject pepper_seeds;
	public GameObject pepper_plant;
	public GameObject pumpkin_seeds;
	public GameObject pumpkin_plant;
	public GameObject lettuce_seeds;
	public GameObject lettuce_plant;
	public GameObject carrot_seeds;
	public GameObject carrot_plant;
	public GameObject radish_seeds;
	public GameObject radish_plant;
	public GameObject wood_seeds;
	public GameObject wood_plant;
	
	/// <summary>
	/// Building and furniture prefabs; several, such as the paintings and potted plants, are
	/// numbered variants that each get their own item name.
	/// </summary>
	public GameObject door;
	public GameObject unlocked_door; 
	public GameObject window;
	public GameObject blue_bed;
	public GameObject orange_bed;
	public GameObject purple_bed;
	public GameObject red_bed;
	public GameObject book_stack;
	public GameObject box;
	public GameObject candle;
	public GameObject grandfather_clock;
	public GameObject potted_plant_1;
	public GameObject potted_plant_2;
	public GameObject potted_plant_3;
	public GameObject potted_plant_4;
	public GameObject potted_plant_5;
	public GameObject stool;
	public GameObject table_round;
	public GameObject trash_can;
	public GameObject jack_o_lantern;
	public GameObject basketball;
	public GameObject chess_game;
	public GameObject lamp;
	public GameObject metal_shelf;
	public GameObject radio;
	public GameObject round_table;
	public GameObject small_box;
	public GameObject soccerball;
	public GameObject square_table;
	public GameObject wall_clock;
	public GameObject wooden_shelf;
	public GameObject large_painting_1;
	public GameObject large_painting_2;
	public GameObject large_painting_3;
	public GameObject small_painting_1;
	public GameObject small_painting_2;
	public GameObject small_painting_3;
	public GameObject small_painting_4;
	public GameObject small_painting_5;
	public GameObject small_painting_6;
	public GameObject carpet; 
	public GameObject tiles;
    public GameObject singing_fish;
    /// <summary>
    /// Placeholder description for every item without its own text; most of the catalogue uses it.
    /// </summary>
    private const string DEFAULT_DESCRIPTION = "----";

	/// <summary>
	/// Public so other components can read it, but BuildItemList replaces the whole list in Awake,
	/// so anything put here by the Inspector or this initializer is discarded.
	/// </summary>
	public List<Item> items = new List<Item>();

	/// <summary>
	/// Awake runs before any Start in the scene, so components can call GetItem from their own
	/// Start and find a full catalogue.
	/// </summary>
	void Awake()
	{
		BuildItemList();
	}

	/// <summary>
	/// Returns the first item whose name matches exactly, or null when none does, since List.Find
	/// yields the default value on a miss. With unique names the order of entries does not matter
	/// here, but a repeated name would leave every later entry with that name unreachable.
	/// </summary>
	public Item GetItem(string name)
	{
		return items.Find(item => item.name == name);
	}

	void BuildItemList()
	{
		// List for the items
		items = new List<Item>();
		// Every entry passes true as its third argument. The fifth argument is true only for
		// test-deco2, singing_fish, printer, stove, door, unlocked_door, window and chest; every
		// other decoration passes false or leaves it out.
		items.Add(new DecorationItem("test-deco1","place with right click", true, testdeco1));
		items.Add(new DecorationItem("test-deco2", "place with right click", true, testdeco2,true));
        // Only a few entries have their own description: the test items, book_stack, box,
        // jack_o_lantern and chest. All others show DEFAULT_DESCRIPTION.
        items.Add(new DecorationItem("book_stack",
            "A stack of old books", true, book_stack));
        items.Add(new DecorationItem("box",
            "An old shipping box", true, box));
        items.Add(new DecorationItem("candle",
            DEFAULT_DESCRIPTION, true, candle));
        items.Add(new DecorationItem("grandfather_clock",
            DEFAULT_DESCRIPTION, true, grandfather_clock));
        items.Add(new DecorationItem("potted_plant_1",
            DEFAULT_DESCRIPTION, true, potted_plant_1));
        items.Add(new DecorationItem("potted_plant_2",
            DEFAULT_DESCRIPTION, true, potted_plant_2));
        items.Add(new DecorationItem("potted_plant_3",
            DEFAULT_DESCRIPTION, true, potted_plant_3));
        items.Add(new DecorationItem("potted_plant_4",
            DEFAULT_DESCRIPTION, true, potted_plant_4));
        items.Add(new DecorationItem("potted_plant_5",
            DEFAULT_DESCRIPTION, true, potted_plant_5));
        items.Add(new DecorationItem("stool",
            DEFAULT_DESCRIPTION, true, stool));
        items.Add(new DecorationItem("table_round",
            DEFAULT_DESCRIPTION, true, table_round));
        items.Add(new DecorationItem("trash_can",
            DEFAULT_DESCRIPTION, true, trash_can));
        items.Add(new DecorationItem("jack_o_lantern",
            "It's terrifying", true, jack_o_lantern));
        items.Add(new DecorationItem("basketball",
            DEFAULT_DESCRIPTION, true, basketball));
        items.Add(new DecorationItem("chess_game",
            DEFAULT_DESCRIPTION, true, chess_game));
        items.Add(new DecorationItem("lamp",
            DEFAULT_DESCRIPTION, true, lamp));
        items.Add(new DecorationItem("metal_shelf",
            DEFAULT_DESCRIPTION, true, metal_shelf));
        items.Add(new DecorationItem("radio",
            DEFAULT_DESCRIPTION, true, radio));
        // round_table and table_round are separate items with separate prefabs; GetItem tells them
        // apart only by the exact string.
        items.Add(new DecorationItem("round_table",
            DEFAULT_DESCRIPTION, true, round_table));
        items.Add(new DecorationItem("small_box",
            DEFAULT_DESCRIPTION, true, small_box));
        items.Add(new DecorationItem("soccerball",
            DEFAULT_DESCRIPTION, true, soccerball));
        items.Add(new DecorationItem("square_table",
            DEFAULT_DESCRIPTION, true, square_table));
        items.Add(new DecorationItem("wall_clock",
            DEFAULT_DESCRIPTION, true, wall_clock));
        items.Add(new DecorationItem("wooden_shelf",
            DEFAULT_DESCRIPTION, true, wooden_shelf));
        items.Add(new DecorationItem("large_painting_1",
            DEFAULT_DESCRIPTION, true, large_painting_1));
        items.Add(new DecorationItem("large_painting_2",
            DEFAULT_DESCRIPTION, true, large_painting_2));
        items.Add(new DecorationItem("large_painting_3",
            DEFAULT_DESCRIPTION, true, large_painting_3));
        items.Add(new DecorationItem("small_painting_1",
            DEFAULT_DESCRIPTION, true, small_painting_1));
        items.Add(new DecorationItem("small_painting_2",
            DEFAULT_DESCRIPTION, true, small_painting_2));
        items.Add(new DecorationItem("small_painting_3",
            DEFAULT_DESCRIPTION, true, small_painting_3));
        items.Add(new DecorationItem("small_painting_4",
            DEFAULT_DESCRIPTION, true, small_painting_4));
        items.Add(new DecorationItem("small_painting_5",
            DEFAULT_DESCRIPTION, true, small_painting_5));
        items.Add(new DecorationItem("small_painting_6",
            DEFAULT_DESCRIPTION, true, small_painting_6));
        items.Add(new DecorationItem("carpet",
            DEFAULT_DESCRIPTION, true, carpet));
        items.Add(new DecorationItem("tiles",
            DEFAULT_DESCRIPTION, true, tiles));
        items.Add(new DecorationItem("singing_fish",
            DEFAULT_DESCRIPTION, true, singing_fish, true));
        // testitem reuses the testdeco3 prefab under a different name, so an item's name and its
        // prefab field's name need not match.
        items.Add(new DecorationItem("testitem","Hi", true, testdeco3));
		items.Add(new DecorationItem("printer", DEFAULT_DESCRIPTION, true, printer,true));
		items.Add(new DecorationItem("stove", DEFAULT_DESCRIPTION, true, stove,true));
		items.Add(new DecorationItem("soil", DEFAULT_DESCRIPTION, true, soil));
		items.Add(new DecorationItem("blue_bed", DEFAULT_DESCRIPTION, true, blue_bed));
		items.Add(new DecorationItem("orange_bed", DEFAULT_DESCRIPTION, true, orange_bed));
		items.Add(new DecorationItem("purple_bed", DEFAULT_DESCRIPTION, true, purple_bed));
		items.Add(new DecorationItem("red_bed", DEFAULT_DESCRIPTION, true, red_bed));
		items.Add(new DecorationItem("door", DEFAULT_DESCRIPTION, true, door,true));
		items.Add(new DecorationItem("unlocked_door", DEFAULT_DESCRIPTION, true, unlocked_door,true));
		items.Add(new DecorationItem("window", DEFAULT_DESCRIPTION, true, window,true));

        // These plain Items get no prefab argument; they cover produce named after the crops below
        // plus the materials wood, metal and rock.
        items.Add(new Item("fruit0",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("blueberry",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("grapes",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("tomato",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("pepper",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("pumpkin",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("lettuce",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("carrot",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("radish",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("wood",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("metal",DEFAULT_DESCRIPTION, true));
        items.Add(new Item("rock",DEFAULT_DESCRIPTION, true));
        items.Add(new DecorationItem("chest", "used to store items", true, chest, true));
        // Seed entries pass false and then true as their last two arguments; no other entry passes
        // a sixth argument, and the plant entries pass neither.
        items.Add(new DecorationItem("seed0",DEFAULT_DESCRIPTION, true, seed0,false,true));
		// Each plant is listed right after its seeds, but nothing in this class links the two
		// entries; they are independent items.
		items.Add(new DecorationItem("plant0",DEFAULT_DESCRIPTION, true, plant0));
		items.Add(new DecorationItem("blueberry_seeds",DEFAULT_DESCRIPTION, true, blueberry_seeds, false,true));
		items.Add(new DecorationItem("blueberry_plant",DEFAULT_DESCRIPTION, true, blueberry_plant));
		items.Add(new DecorationItem("grape_seeds",DEFAULT_DESCRIPTION, true, grape_seeds, false,true));
		items.Add(new DecorationItem("grape_plant",DEFAULT_DESCRIPTION, true, grape_plant));
		items.Add(new DecorationItem("tomato_seeds",DEFAULT_DESCRIPTION, true, tomato_seeds, false,true));
		items.Add(new DecorationItem("tomato_plant",DEFAULT_DESCRIPTION, true, tomato_plant));
		items.Add(new DecorationItem("pepper_seeds",DEFAULT_DESCRIPTION, true, pepper_seeds, false,true));
		items.Add(new DecorationItem("pepper_plant",DEFAULT_DESCRIPTION, true, pepper_plant));
		items.Add(new DecorationItem("pumpkin_seeds",DEFAULT_DESCRIPTION, true, pumpkin_seeds, false,true));
		items.Add(new DecorationItem("pumpkin_plant",DEFAULT_DESCRIPTION, true, pumpkin_plant));
		items.Add(new DecorationItem("lettuce_seeds",DEFAULT_DESCRIPTION, true, lettuce_seeds, false,true));
		items.Add(new DecorationItem("lettuce_plant",DEFAULT_DESCRIPTION, true, lettuce_plant));
		items.Add(new DecorationItem("carrot_seeds",DEFAULT_DESCRIPTION, true, carrot_seeds, false,true));
		items.Add(new DecorationItem("carrot_plant",DEFAULT_DESCRIPTION, true, carrot_plant));
		items.Add(new DecorationItem("radish_seeds",DEFAULT_DESCRIPTION, true, radish_seeds, false,true));
		items.Add(new DecorationItem("radish_plant",DEFAULT_DESCRIPTION, true, radish_plant));
		// wood_seeds and wood_plant follow the same seed-and-plant pattern as the food crops,
		// while wood itself is a plain Item registered above.
		items.Add(new DecorationItem("wood_seeds",DEFAULT_DESCRIPTION, true, wood_seeds, false,true));
		items.Add(new DecorationItem("wood_plant",DEFAULT_DESCRIPTION, true, wood_plant));
	}

}

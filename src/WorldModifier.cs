/*
 * Keeps a static 66 by 22 grid of VirtualTile records that track up to three stacked decoration
 * objects per cell over the scene's Grid. OnCreated builds the grid from the floor and wall
 * tilemaps, places fixed default decorations, then loads saved ones, so saved placements pass the
 * same slot rules as new ones. Placing, removing, replacing and interacting each convert a world
 * position to a cell, while VirtualTile.canPlace and updateTile decide which slot a decoration
 * type may use and fill. SaveWorld writes one pipe-separated string per decorated cell into an XML
 * list that LoadWorld reads back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Tilemaps;
using System.IO;

public class WorldModifier : MonoBehaviour
{
    /// <summary>
    /// Grid bounds in cells; OnCreated sizes the array from them, and every loop and the bounds
    /// check in PlaceDecoration use them.
    /// </summary>
    public static int worldSizeY = 22;
    public static int worldSizeX = 66;

    /// <summary>
    /// Indexed [x, y] by cell coordinates; being static it is shared by every WorldModifier and
    /// reallocated on each OnCreated.
    /// </summary>
    public static VirtualTile[,] virtualTileMap;

    private GameManager gameManager;
    public ItemList itemList;
    private Tilemap floorTilemap;
    private Tilemap wallTilemap;

    /// <summary>
    /// Records only cells with at least one decoration, as
    /// x|y|type|slot1|slot2|slot3|canPlaceOnTop, writing the text null for an empty slot. A storage
    /// decoration in slot 2 appends :: and its slots joined by ~, each filled slot as name,count.
    /// Example: cell (12,5) on floor with soil under a three-slot chest holding 3 soil in slot 0
    /// saves as 12|5|Floor|soil|chest::soil,3~~|null|False.
    /// </summary>
    public void SaveWorld()
    {
        Debug.Log("SaveWorld()");

        string path = Application.persistentDataPath + "/World.xml";

        List<string> saveList = new List<string>();

        for (int x = 0; x < worldSizeX; x++)
        {
            for (int y = 0; y < worldSizeY; y++)
            {
                bool hasDecoration = false;

                VirtualTile tile = virtualTileMap[x, y];

                string first = "null";
                string second = "null";
                string third = "null";

                if (tile.decoration1 != null)
                {
                    first = tile.decoration1.GetComponent<DecorationMeta>().item.name;
                    hasDecoration = true;
                }
                if (tile.decoration2 != null)
                {
                    second = tile.decoration2.GetComponent<DecorationMeta>().item.name;
                    // Only slot 2 is checked for storage; storage in other slots saves just its
                    // name.
                    if (tile.decoration2.GetComponent<StorageDecoMeta>())
                    {
                        Inventory chestInv = tile.decoration2.GetComponent<StorageDecoMeta>().GetInventory();

                        // Empty slots stay null and join as empty text, so slot positions survive
                        // in the joined string.
                        string[] items = new string[chestInv.size];

                        for (var i = 0; i < chestInv.size; i++)
                        {
                            ItemStack sItem = chestInv.GetItemInSlot(i);

                            if (sItem != null)
                            {
                                string itemText = sItem.itemType.name + "," + sItem.count;
                                items[i] = itemText;
                            }
                        }

                        string joined = string.Join("~", items);

                        second = second + "::" + joined;

                        Debug.Log("CHEST: " + second);
                    }
                    hasDecoration = true;
                }
                if (tile.decoration3 != null)
                {
                    third = tile.decoration3.GetComponent<DecorationMeta>().item.name;
                    hasDecoration = true;
                }


                if (hasDecoration)
                {
                    string[] saveData = new string[] { x.ToString(), y.ToString(), tile.type.ToString(), first, second, third, tile.canPlaceOnTop.ToString() };

                    string saveString = string.Join("|", saveData);

                    saveList.Add(saveString);
                }
            }
        }


        // FileMode.Create replaces any earlier save file.
        XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
        FileStream stream = new FileStream(path, FileMode.Create);

        serializer.Serialize(stream, saveList);
        stream.Close();
    }

    /// <summary>
    /// Replays each saved line onto the grid built by OnCreated: the tile type is restored when it
    /// parses, each named slot is placed again through PlaceDecoration, and canPlaceOnTop is copied
    /// last. Without a file nothing happens.
    /// </summary>
    public void LoadWorld()
    {
        Debug.Log("LoadWorld() " + Application.persistentDataPath);

        string path = Application.persistentDataPath + "/World.xml";
        if (File.Exists(path))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
            using FileStream stream = new FileStream(path, FileMode.Open);

            List<string> loadList = serializer.Deserialize(stream) as List<string>;

            foreach (string saveString in loadList)
            {
                // Empty slots are saved as the text null rather than nothing, so the seven fields
                // keep their positions after the split.
                string[] saveWords = saveString.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

                int x = int.Parse(saveWords[0]);
                int y = int.Parse(saveWords[1]);

                // The cell centre maps back to the same cell inside PlaceDecoration.
                Vector3 worldPos = GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(x, y));

                TileType chosen;
                // An unparsable type keeps the type OnCreated read from the tilemaps.
                if (System.Enum.TryParse(saveWords[2], out chosen))
                {
                    virtualTileMap[x, y].type = chosen;
                }

                // Slots are placed bottom first so a slot 3 item finds the piece beneath it. A
                // slot already filled by a default decoration, or a person in the cell, makes
                // placement refuse and the entry is skipped.
                if (saveWords[3] != "null")
                {
                    DecorationItem item = (DecorationItem)itemList.GetItem(saveWords[3]);

                    PlaceDecoration(worldPos, item);
                }

                if (saveWords[4] != "null")
                {
                    string itemName;
                    // The part before :: names the item; the contents after it are handled below.
                    if (saveWords[4].Contains("::"))
                    {
                        itemName = saveWords[4].Split("::")[0];
                    }
                    else
                    {
                        itemName = saveWords[4];
                    }

                    DecorationItem item = (DecorationItem)itemList.GetItem(itemName);

                    bool placed = PlaceDecoration(worldPos, item);

                    // Only an item named "chest" that was placed has its contents restored; the full
                    // "name::slots" text goes to StageChestLoad.
                    if (placed && itemName == "chest")
                    {
                        StorageDecoMeta chestMeta = virtualTileMap[x, y].decoration2.GetComponent<StorageDecoMeta>();
                        Debug.Log("YEP CHEST: " + saveWords[4]);
                        chestMeta.StageChestLoad(saveWords[4]);
                    }
                }

                if (saveWords[5] != "null")
                {
                    DecorationItem item = (DecorationItem)itemList.GetItem(saveWords[5]);

                    PlaceDecoration(worldPos, item);
                }

                // Copied after placement so it overrides what updateTile set meanwhile.
                virtualTileMap[x, y].canPlaceOnTop = bool.Parse(saveWords[6]);

            }

            stream.Close();
        }
    }

    /// <summary>
    /// Must run before any other member: it allocates virtualTileMap and stores the GameManager
    /// handed to every placed decoration. Child 0 is read as the floor tilemap, child 1 as the wall
    /// tilemap.
    /// </summary>
    public void OnCreated(GameManager gameManager)
    {
        this.gameManager = gameManager;
        print("Starting World");
        virtualTileMap = new VirtualTile[worldSizeX, worldSizeY];

        floorTilemap = gameObject.transform.GetChild(0).GetComponent<Tilemap>();
        wallTilemap = gameObject.transform.GetChild(1).GetComponent<Tilemap>();

        if (floorTilemap == null || wallTilemap == null)
        {
            print("Error - null tilemap");
        }

        for (int x = 0; x < worldSizeX; x++)
        {
            for (int y = 0; y < worldSizeY; y++)
            {
                // A cell with both floor and wall tiles counts as floor; with neither it is
                // Background, where canPlace refuses everything.
                if (floorTilemap.HasTile(new Vector3Int(x, y)))
                {
                    virtualTileMap[x, y] = new VirtualTile(TileType.Floor);
                }
                else if (wallTilemap.HasTile(new Vector3Int(x, y)))
                {
                    virtualTileMap[x, y] = new VirtualTile(TileType.Wall);
                }
                else
                {
                    virtualTileMap[x, y] = new VirtualTile(TileType.Background);
                }
            }
        }

        // Defaults go in before the save loads, so they claim their slots first.
        CreateDefaultDecorations();

        LoadWorld();
    }

    /// <summary>
    /// Places fixed decorations by cell through PlaceDecoration, so each obeys the slot rules and
    /// is skipped if a Player or NPC stands there.
    /// </summary>
    public void CreateDefaultDecorations()
    {
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(4, 9, 0)), itemList.GetItem("printer"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(50, 16, 0)), itemList.GetItem("stove"));

        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(5, 13, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(9, 9, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(13, 12, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(13, 5, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(19, 12, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(19, 5, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(25, 12, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(25, 5, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(42, 12, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(42, 3, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(48, 7, 0)), itemList.GetItem("unlocked_door"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(55, 3, 0)), itemList.GetItem("unlocked_door"));

        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(14, 0, 0)), itemList.GetItem("red_bed"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(20, 0, 0)), itemList.GetItem("blue_bed"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(26, 0, 0)), itemList.GetItem("purple_bed"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(14, 18, 0)), itemList.GetItem("blue_bed"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(20, 18, 0)), itemList.GetItem("orange_bed"));
        PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(26, 18, 0)), itemList.GetItem("orange_bed"));

        // Columns 46, 48, 50, 52 on rows 1 to 4: sixteen soil cells.
        for (int y = 1; y <= 4; y++)
        {
            for (int x = 46; x <= 52; x += 2)
            {
                PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(x, y, 0)), itemList.GetItem("soil"));
            }
        }

        // Columns 59 to 63 on odd rows 1 to 9: twenty-five soil cells.
        for (int x = 59; x <= 63; x += 1)
        {
            for (int y = 1; y <= 9; y += 2)
            {
                PlaceDecoration(GetComponent<Grid>().GetCellCenterWorld(new Vector3Int(x, y, 0)), itemList.GetItem("soil"));
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Only the cell's top decoration counts; returns true when it is a DecorationItem with
    /// hasAction and DoAction ran, so callers know the input was used.
    /// </summary>
    public bool TryInteract(Vector3 worldPosition)
    {
        Vector3Int cellPos = GetComponent<Grid>().WorldToCell(worldPosition);

        GameObject obj = virtualTileMap[cellPos[0], cellPos[1]].GetTopDecoration();
        if (obj != null)
        {
            Item item = obj.GetComponent<DecorationMeta>().item;
            if (item is DecorationItem decoItem && decoItem.hasAction)
            {
                obj.GetComponent<DecorationMeta>().DoAction();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Answers like PlaceDecoration without spawning, and without its bounds and people checks.
    /// </summary>
    public bool CanPlaceDecoration(Vector3 worldPosition, Item item)
    {
        Vector3Int cellPos = GetComponent<Grid>().WorldToCell(worldPosition);
        
        if (item is DecorationItem)
        {

            DecorationItem decoItem = (DecorationItem) item;
            VirtualTile cell = virtualTileMap[cellPos[0], cellPos[1]];

            // Refuses only when slot 1 holds something other than soil; an empty slot 1 passes
            // here.
            if (decoItem.mustPlaceOnSoil && (cell.decoration1 != null && cell.decoration1.GetComponent<DecorationMeta>().item.name != "soil"))
            {
                return false;
            }

            if (cell.canPlace(decoItem.type))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true only when an object was spawned and recorded. Checks run in order: cell inside
    /// the grid, item is a DecorationItem, soil requirement, canPlace, then no Player or NPC over
    /// the cell.
    /// </summary>
    public bool PlaceDecoration(Vector3 worldPosition, Item item)
    {
        Vector3Int cellPos = GetComponent<Grid>().WorldToCell(worldPosition);

        if (cellPos[0] < 0 || cellPos[0] >= worldSizeX || cellPos[1] < 0 || cellPos[1] >= worldSizeY)
        {
            return false;
        }
        VirtualTile cell = virtualTileMap[cellPos[0], cellPos[1]];

        if (item is DecorationItem)
        {          
            DecorationItem decoItem = (DecorationItem) item;

            if (decoItem.mustPlaceOnSoil)
            {
                // Slot 1 must hold an item named soil; an empty slot refuses too.
                if (cell.decoration1 == null || (cell.decoration1 != null && cell.decoration1.GetComponent<DecorationMeta>().item.name != "soil"))
                {
                    return false;
                }
            }

            if (cell.canPlace(decoItem.type))
            {
                Vector3 spawnLocation = GetComponent<Grid>().GetCellCenterWorld(cellPos);

                if (collidesWithPeople(spawnLocation, GetComponent<Grid>().cellSize / 2))
                {
                    return false;
                }

                GameObject decoInstance = Instantiate(decoItem.decoration, spawnLocation, Quaternion.identity);
                // updateTile reads item to choose the slot, so item must be set before it.
                decoInstance.GetComponent<DecorationMeta>().OnCreated(gameManager, this);
                decoInstance.GetComponent<DecorationMeta>().item = decoItem;
                cell.updateTile(decoInstance);
                return true;
            }

            return false;
        }
        return false;
    }

    /// <summary>
    /// OverlapBoxAll takes the box's full size, so the tested box is half a cell each way, centred
    /// on the cell, unrotated. Any collider tagged Player or NPC blocks.
    /// </summary>
    bool collidesWithPeople(Vector3 worldPosition, Vector3 extents)
    {
        Collider2D[] colliders = Physics2D.OverlapBoxAll(new Vector2(worldPosition[0], worldPosition[1]), new Vector2(extents[0], extents[1]), 0);

        foreach(Collider2D collider in colliders)
        {
            if(collider.tag == "Player" || collider.tag == "NPC")
            {
                Debug.Log("Collision Detected!");
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes only the top decoration, and only if its DecorationMeta allows; returns its drop, or
    /// null when the cell is empty or removal is refused. Destroy completes at frame end, while the
    /// slot clears at once.
    /// </summary>
    public Item RemoveDecoration(Vector3 worldPosition)
    {
        Vector3Int cellPos = GetComponent<Grid>().WorldToCell(worldPosition);

        VirtualTile cell = virtualTileMap[cellPos[0], cellPos[1]];

        if (cell.GetTopDecoration() != null && cell.GetTopDecoration().GetComponent<DecorationMeta>().CanRemove())
        {
            GameObject topDeco = cell.GetTopDecoration();
            Item itemDrop = topDeco.GetComponent<DecorationMeta>().GetItemDrop();
            Destroy(topDeco);
            cell.RemoveTopDecoration();

            return itemDrop;
        }

        return null;
    }

    /// <summary>
    /// A person in the cell stops the replace before anything is removed. Placement is tried even
    /// when nothing was removed, so a refused removal usually makes placement fail for lack of room.
    /// </summary>
    public bool ReplaceDecoration(Vector3 worldPosition, Item item)
    {
        // Snaps to the cell centre so this check matches the one PlaceDecoration makes.
        if (collidesWithPeople(GetComponent<Grid>().GetCellCenterWorld(GetComponent<Grid>().WorldToCell(worldPosition)), GetComponent<Grid>().cellSize / 2))
        {
            return false;
        }
        RemoveDecoration(worldPosition);
        return PlaceDecoration(worldPosition, item);
    }
}

/// <summary>
/// Set from the tilemaps and saved by name; only Floor and Wall accept decorations.
/// </summary>
public enum TileType { Floor, Wall, Background }


/// <summary>
/// One grid cell: slot 1 holds carpets, slot 2 the main floor, table, wall or shelf piece or a lone
/// small item, slot 3 a small item set on a table or shelf. canPlaceOnTop marks that slot 3 may
/// take a small item.
/// </summary>
[System.Serializable]
public class VirtualTile
{
    public TileType type;
    public GameObject decoration1; //Generally carpets
    public GameObject decoration2;
    public GameObject decoration3;

    public bool canPlaceOnTop;

    public VirtualTile()
    {

    }

    public VirtualTile(TileType type, GameObject decoration1 = null, GameObject decoration2 = null, GameObject decoration3 = null, bool canPlaceOnTop = false)
    {
        this.type = type;
        this.decoration1 = decoration1;
        this.decoration2 = decoration2;
        this.decoration3 = decoration3;
        this.canPlaceOnTop = canPlaceOnTop;
    }

    /// <summary>
    /// On a wall tile, Wall and Shelf need slot 2 free and FloorSmall needs canPlaceOnTop with slot
    /// 3 free. On a floor tile, Carpet needs slot 1 free, Floor, Table and FloorSmall need slot 2
    /// free, and FloorSmall may instead use a free slot 3 when canPlaceOnTop is set.
    /// </summary>
    public bool canPlace(DecorationType decoType)
    {
        switch (type)
        {
            case TileType.Wall:
                switch (decoType) {
                    case DecorationType.Wall: case DecorationType.Shelf:
                        if (decoration2 == null) return true;
                        break;
                    case DecorationType.FloorSmall:
                        if (canPlaceOnTop && decoration3 == null) return true;
                        break;
                }
                return false;
            case TileType.Floor:
                switch (decoType)
                {
                    case DecorationType.Carpet:
                        if (decoration1 == null) return true;
                        break;
                    case DecorationType.Floor: case DecorationType.Table: case DecorationType.FloorSmall:
                        if (decoration2 == null) return true;
                        break;
                }

                if (canPlaceOnTop && decoType == DecorationType.FloorSmall && decoration3 == null) return true;

                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// Puts the object in its type's slot with draw order -3, -2 or -1 for slots 1 to 3, so higher
    /// slots draw on top. Table and Shelf turn canPlaceOnTop on; Floor, Wall and FloorSmall turn it
    /// off.
    /// </summary>
    public void updateTile(GameObject obj)
    {
        switch (((DecorationItem)obj.GetComponent<DecorationMeta>().item).type)
        {
            case DecorationType.Floor:
                decoration2 = obj;
                canPlaceOnTop = false;
                decoration2.GetComponent<SpriteRenderer>().sortingOrder = -2;
                break;
            case DecorationType.Carpet:
                decoration1 = obj;
                decoration1.GetComponent<SpriteRenderer>().sortingOrder = -3;
                break;
            case DecorationType.FloorSmall:
                // Slot 3 when slot 2 already holds the piece beneath, otherwise slot 2.
                if (decoration2 != null)
                {
                    decoration3 = obj;
                    decoration3.GetComponent<SpriteRenderer>().sortingOrder = -1;
                }
                else
                {
                    decoration2 = obj;
                    decoration2.GetComponent<SpriteRenderer>().sortingOrder = -2;
                }
                canPlaceOnTop = false;
                break;
            case DecorationType.Table:
                decoration2 = obj;
                canPlaceOnTop = true;
                decoration2.GetComponent<SpriteRenderer>().sortingOrder = -2;
                break;
            case DecorationType.Wall:
                decoration2 = obj;
                canPlaceOnTop = false;
                decoration2.GetComponent<SpriteRenderer>().sortingOrder = -2;
                break;
            case DecorationType.Shelf:
                decoration2 = obj;
                canPlaceOnTop = true;
                decoration2.GetComponent<SpriteRenderer>().sortingOrder = -2;
                break;
        }
    }
        
    /// <summary>
    /// Returns the highest filled slot, or null when all are empty.
    /// </summary>
    public GameObject GetTopDecoration()
    {
        if (decoration3 != null)
        {
            return decoration3;
        }
        else if (decoration2 != null)
        {
            return decoration2;
        }
        else
        {
            return decoration1;
        }
    }

    /// <summary>
    /// Clears the slot GetTopDecoration returns. Clearing slot 3 turns canPlaceOnTop back on, as
    /// the piece below accepts small items again; clearing slot 2 turns it off. Only the reference
    /// is dropped; the caller destroys the object.
    /// </summary>
    public void RemoveTopDecoration()
    {
        if(decoration3 != null)
        {
            decoration3 = null;
            canPlaceOnTop = true;
            return;
        } else if(decoration2 != null)
        {
            decoration2 = null;
            canPlaceOnTop = false;
            return;
        } else
        {
            decoration1 = null;
            return;
        }
    }
}

/// <summary>
/// Carpet uses slot 1; Floor, Table, Wall and Shelf slot 2; FloorSmall slot 2 or 3.
/// </summary>
public enum DecorationType
{
    Carpet, Floor, FloorSmall, Table, Wall, Shelf
}

/*
 * Drives the player: physics movement that slides along walls, Input System message handlers for
 * placing, picking up, hotbar selection and menus, and saving the name, position and inventory to
 * Player.xml in persistent storage. GameManager must call OnCreated before anything else, because
 * it builds the inventory, fetches the Rigidbody2D and then loads the save. The body, position and
 * inventory are static, so every instance shares them and they outlive any one instance. Hotbar
 * handlers and inventory changes raise Inventory flags for other code to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.SceneManagement;

using UnityEngine.Tilemaps;

using UnityEngine.UI;



/**
 * this class use for the player behavior 
 */
public class PlayerController : MonoBehaviour
{
    public string playerName { get; set; } = "Default";
    public float moveSpeed = 1f;

    public ContactFilter2D movementFilter;

    public float collisionOffset = 0.05f;

    /// <summary>
    /// Reused buffer that Rigidbody2D.Cast fills on each TryMove.
    /// </summary>
    List<RaycastHit2D> castCollisions = new List<RaycastHit2D>();

    private Vector2 movementInput = new Vector2(0, 0);

    private static Rigidbody2D rb;

    /* position of player, we set initial position here, and we need to consider when saving and loading */
    private static Vector2 position {get; set;} = new Vector2(3.65f, 0.80f);

    /// <summary>
    /// The largest distance, in world units, from the body to the cursor point for OnFire and
    /// OnInteract.
    /// </summary>
    public float reach = 1.28f;

    public GameObject world;
    public Tile defaultTile;

    public ItemList itemList;
    public static Inventory inventory;
    public int currentHotbarSlot;
    /// <summary>
    /// Flipped by every scroll callback, so only every other callback moves the selection.
    /// </summary>
    bool cooldown;

    private GameManager gameManager;
    
    public Animator animator;
    public AudioSource footsteps;
    public AudioSource place_item;
    public AudioSource pickup_item;


    // save the player status
    public void SavePlayer(){
        Debug.Log("SavePlayer()");
        string path = Application.persistentDataPath + "/Player.xml";
        // Saved layout by index: 0 name, 1 x, 2 y, 3 slot count, 4 inventory string. LoadPlayer
        // reads the same indices.
        List < string > savedSettings = new List<string>();
        savedSettings.Add(playerName);
        savedSettings.Add(position.x.ToString());
        savedSettings.Add(position.y.ToString());
        savedSettings.Add(inventory.size.ToString());
        Debug.Log($"Saved Player Position: {position}" );

        XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
        FileStream stream = new FileStream(path, FileMode.Create);
        // Convert itemSlots array to a serializable format
        string[] serializedInventory = new string[inventory.size];
        for (int i = 0; i < inventory.size; i++) {
            ItemStack itemStack = inventory.GetItemInSlot(i);
            if (itemStack != null) {
                // Empty slots stay null, and string.Join writes null as nothing. So carrot_seeds
                // with 3 in slot 0, an empty slot 1 and one tomato_seeds in slot 2 become
                // carrot_seeds,3||tomato_seeds,1.
                string serializedSlot = $"{itemStack.itemType.name},{itemStack.count}";
                serializedInventory[i] = serializedSlot;
            }
        }
        // Concatenate serialized inventory data to the list of strings to be saved
        string concatenatedInventory = string.Join("|", serializedInventory);
        savedSettings.Add(concatenatedInventory);
    
        serializer.Serialize(stream, savedSettings);
        stream.Close();
    }
    // load the player status
    public void LoadPlayer()
    {
        Debug.Log("LoadPlayer()");
        // path of the save file
        string path = Application.persistentDataPath + "/Player.xml";
        // if the save file exists
        if (File.Exists(path)) {
            // read the save file
            XmlSerializer serializer = new XmlSerializer(typeof(List<string>));
            FileStream stream = new FileStream(path, FileMode.Open);
            List<string> loadedSettings = serializer.Deserialize(stream) as List<string>;
            // implement the save status
            playerName = loadedSettings[0];
            position = new Vector2(float.Parse(loadedSettings[1]), float.Parse(loadedSettings[2]));
            // rb must already be set; OnCreated sets it before calling this method.
            rb.position = position;
            Debug.Log($"Loaded Player Position: {position}" );
            // load the inventory status from save file
            inventory.size = int.Parse(loadedSettings[3]);
            string[] serializedInventory = loadedSettings[4].Split('|');
            // Segment i goes back into slot i, so empty segments keep their gaps. Items are looked
            // up by name in itemList.
            for (int i = 0; i < serializedInventory.Length; i++) {
                if (!string.IsNullOrWhiteSpace(serializedInventory[i])) {
                    string[] slotData = serializedInventory[i].Split(',');
                    ItemStack itemStack = new ItemStack(itemList.GetItem(slotData[0]), int.Parse(slotData[1]));
                    inventory.AddItemToSlot(i, itemStack);
                }
            }
            // close getting information from save file
            stream.Close();
        }
        else{
            Debug.Log("Init Inv");
            string[] initInventory = {
                "blueberry_seeds",
                "carrot_seeds",
                "grape_seeds",
                "lettuce_seeds",
                "pepper_seeds",
                "pumpkin_seeds",
                "radish_seeds",
                "tomato_seeds",
                "wood_seeds",
                "blueberry_seeds",
                "carrot_seeds",
                "grape_seeds",
                "lettuce_seeds",
                "pepper_seeds",
                "pumpkin_seeds",
                "radish_seeds",
                "tomato_seeds",
                "wood_seeds",
                "blueberry_seeds",
                "carrot_seeds",
                "grape_seeds",
                "lettuce_seeds",
                "pepper_seeds",
                "pumpkin_seeds",
                "radish_seeds",
                "tomato_seeds",
                "wood_seeds"
                };
            // Each name adds one item through AddItem, so repeated names merge into existing slots
            // when the item is stackable.
            foreach(var i in initInventory)
            {
                Debug.Log("adding "+i);
                inventory.AddItem(i);
            }
        }
    }

    public void OnCreated(GameManager gm)
    {
        gameManager = gm;
        // The inventory must exist before LoadPlayer fills it.
        InitializeInventory();
        // Throws when the object has no AudioSource or its clip is null, and rb is then never set.
        Debug.Log("THIS THING " + GetComponent<AudioSource>().clip.name);
        rb = GetComponent<Rigidbody2D>();
        // Restores the static position kept from earlier in the session; a save file then
        // overrides it.
        rb.position = position;
        LoadPlayer();
    }

    public void InitializeInventory()
    {
        inventory = new Inventory(40);
    }

    public Inventory GetInventory()
    {
        return inventory;
    }

    /// <summary>
    /// Null when the selected slot is empty or out of range.
    /// </summary>
    public Item GetSelectedItem()
    {
        return inventory.GetItemInSlot(currentHotbarSlot)?.itemType;
    }

    public void RemoveItemFromInventory(Item item)
    {
        // Removes one unit from the first slot holding this Item object.
        inventory.RemoveCountOfItem(item, 1);
    }

    public void ForceOpenInventory()
    {
        // Switches the action map only; unlike OnInventory, it does not call
        // gameManager.ToggleInventory.
        GetComponent<PlayerInput>().SwitchCurrentActionMap("Inventory");
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void OnUpdated()
    {
    }

    public float[] GetPositionVector() {
        // Returns a new array, which PlayerData uses to capture x and y.
        return new float[]{position.x, position.y};
    }

    
    // Update position of player according to input
    private void FixedUpdate() 
    {
        // Tries the full input first, then only its x part, then only its y part, so the player
        // slides along a wall. Moving (1,1) into a wall on the right fails twice and then moves by
        // (0,1).
        if (movementInput != Vector2.zero)
        {
            bool success = TryMove(movementInput);

            if (!success)
            {
                success = TryMove(new Vector2(movementInput.x, 0));
            }

            if (!success)
            {
                success = TryMove(new Vector2(0, movementInput.y));
            }

            if (!success)
            {
                // When a move succeeds, TryMove sets Speed instead.
                animator.SetFloat("Speed", 0);
            }
        }
        else
        {   
            // Speed is reset only when a PlayerInput component is present.
            if (GetComponent<PlayerInput>() != null){
                animator.SetFloat("Speed", 0);
            }
        }

        // Footsteps follow the animator's Speed: they play while it is nonzero and stop when it is
        // zero.
        if (footsteps != null && animator.GetFloat("Speed") != 0){
            if (!footsteps.isPlaying){
                footsteps.Play();
            }
        }
        else if (footsteps != null){
            if (footsteps.isPlaying){
                footsteps.Stop();
            }
        }
    }

    private bool TryMove(Vector2 direction)
    {
        // Casts ahead by one step plus collisionOffset, and any hit cancels the move. With
        // moveSpeed 1 and a 0.02 s physics step, it checks 0.07 units and moves 0.02.
        int count = rb.Cast(direction, movementFilter, castCollisions, moveSpeed * Time.fixedDeltaTime + collisionOffset);

        if (count == 0)
        {
            rb.MovePosition(rb.position + direction * moveSpeed * Time.fixedDeltaTime);
            position = rb.position;

            animator.SetFloat("Horizontal", direction.x);
            animator.SetFloat("Vertical", direction.y);
            // The squared length of the input, so both (1,0) and (0.6,0.8) give 1.
            animator.SetFloat("Speed", direction.sqrMagnitude);

            return true;
        }
        else{
            return false;
        }
    }
    

    private void OnMove(InputValue movementValue)
    {
        // The vector is kept and applied on every FixedUpdate until the next callback changes it.
        movementInput = movementValue.Get<Vector2>();
    }

    private void OnFire()
    {
        Vector3 mousePos = Input.mousePosition;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);

        // Cursor points farther than reach from the body are ignored.
        if (Vector2.Distance(new Vector2(worldPos.x, worldPos.y), rb.position) > reach){
            return;
        }

        Item item = world.GetComponent<WorldModifier>().RemoveDecoration(worldPos);

        // A returned item plays the pickup sound and is added as one unit.
        if (item != null){
            pickup_item.Play();
            inventory.AddItem(item);
        }
    }

    private void OnInteract()
    {
        ItemStack stack = inventory.GetItemInSlot(currentHotbarSlot);

        Vector3 mousePos = Input.mousePosition;
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);

        if (Vector2.Distance(new Vector2(worldPos.x, worldPos.y), rb.position) > reach){
            return;
        }

        bool placed = false;

        // Placing needs a selected stack, CanPlaceDecoration to accept the point and
        // PlaceDecoration to succeed. Only then is one unit taken from the selected slot.
        if (stack != null){
            Item item = stack.itemType;
            if (item != null){
                if (world.GetComponent<WorldModifier>().CanPlaceDecoration(worldPos, item)){
                    placed = world.GetComponent<WorldModifier>().PlaceDecoration(worldPos, item);
                    if (placed){
                        place_item.Play();
                        inventory.DecrementItem(currentHotbarSlot);
                    }
                }
            }
        }

        // An empty slot, a refused placement and a failed placement all fall back to TryInteract
        // at the same point.
        if (!placed){
            world.GetComponent<WorldModifier>().TryInteract(worldPos);
        }
    }

    private void OnInventory()
    {
        // The manager toggle and the action-map switch go together, and OnCloseInventory undoes
        // both.
        gameManager.ToggleInventory();
        GetComponent<PlayerInput>().SwitchCurrentActionMap("Inventory");
    }

    private void OnCloseInventory()
    {
        gameManager.ToggleInventory();
        GetComponent<PlayerInput>().SwitchCurrentActionMap("Player");
    }

    private void OnEscape()
    {
        // Opens the menu under the UI map. OnEscapeMenu toggles it back and restores the Player
        // map.
        gameManager.ToggleMenu();
        GetComponent<PlayerInput>().SwitchCurrentActionMap("UI");
    }

    private void OnEscapeMenu()
    {
        gameManager.ToggleMenu();
        GetComponent<PlayerInput>().SwitchCurrentActionMap("Player");
    }

    private void OnHotbar1()
    {
        // OnHotbar1 to OnHotbar9 select slots 0 to 8, and OnHotbar0 selects slot 9. Each raises
        // only change, not changeInv or changeRecipe.
        currentHotbarSlot = 0;
        inventory.change = true;
    }
    private void OnHotbar2()
    {
        currentHotbarSlot = 1;
        inventory.change = true;
    }
    private void OnHotbar3()
    {
        currentHotbarSlot = 2;
        inventory.change = true;
    }
    private void OnHotbar4()
    {
        currentHotbarSlot = 3;
        inventory.change = true;
    }
    private void OnHotbar5()
    {
        currentHotbarSlot = 4;
        inventory.change = true;
    }
    private void OnHotbar6()
    {
        currentHotbarSlot = 5;
        inventory.change = true;
    }
    private void OnHotbar7()
    {
        currentHotbarSlot = 6;
        inventory.change = true;
    }
    private void OnHotbar8()
    {
        currentHotbarSlot = 7;
        inventory.change = true;
    }
    private void OnHotbar9()
    {
        currentHotbarSlot = 8;
        inventory.change = true;
    }
    private void OnHotbar0()
    {
        currentHotbarSlot = 9;
        inventory.change = true;
    }

    private void OnScrollDown() {
        if (!cooldown){
            // Wraps over the ten hotbar slots, so slot 9 moves to 0.
            currentHotbarSlot = (currentHotbarSlot + 1) % 10;
            inventory.change = true;
            cooldown = true;
        }
        else{
            cooldown = false;
        }

    }

    private void OnScrollUp() {
        if (!cooldown){
            // Adding 10 keeps the value non-negative before the modulo, so slot 0 moves to 9.
            currentHotbarSlot = (currentHotbarSlot - 1 + 10) % 10;
            inventory.change = true;
            cooldown = true;
        }
        else{
            cooldown = false;
        }

    }

    
}

/*
 * Central object of the main scene. Start passes itself to the pause menu, player, world, player
 * inventory and chest UIs through their OnCreated, and Update drives the hotbar each frame. Its
 * methods give other scripts one place to reach items by name, the player's selected item, the
 * inventory and the menus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class GameManager : MonoBehaviour
{
    public static bool IsRunning = true;
    public static bool Paused = false;

    [Header("Player")]
    [SerializeField] public PlayerController _player;

    [Header("World")]
    [SerializeField] public WorldModifier _world;

    [Header("Menus")]
    [SerializeField] private Menu _pauseMenu;

    [Header("Menus")]
    [SerializeField] private PlayerInventoryUI _playerInventory;

    [Header("Menus")]
    [SerializeField] private ChestCanvasUI _chestInventory;

    [Header("HUD")]
    [SerializeField] private HotbarUI _hotbar;

    [Header("Item List")]
    [SerializeField] private ItemList _itemList;

    public PlayerController PlayerController { get { return _player; } }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Starting GameManager");
        _pauseMenu.OnCreated(this);
        _player.OnCreated(this);
        _world.OnCreated(this);
        _playerInventory.OnCreated(this);
        _chestInventory.OnCreated(this);
        _hotbar.OnCreated();
    }

    // Update is called once per frame
    void Update()
    {
        _hotbar.OnUpdate();
    }

    void OnApplicationQuit() {
    }

    //Pause Menu
    public void ToggleMenu()
    {
        _pauseMenu.Toggle();
    }

    public void GiveItem(string name)
    {
        _player.GetInventory().AddItem(name);
    }

    //Inventory
    public void ToggleInventory(){
        // With a chest open, the inventory key closes the chest instead of toggling the player
        // inventory.
        if(_chestInventory.IsOpen){
            _chestInventory.Close();
        }else{
            _playerInventory.Toggle();
        }
    }
    public void OpenChest(Inventory inventory){
        _chestInventory.Open(inventory);
    }
    public void OpenPrinting()
    {
        // OpenPrinting passes false and OpenCooking passes true to the same Toggle; both then
        // force the player's inventory open.
        _playerInventory.Toggle(false);
        _player.ForceOpenInventory();
    }

    public void OpenCooking()
    {
        _playerInventory.Toggle(true);
        _player.ForceOpenInventory();
    }

    public Item GetItem(string name)
    {
        return _itemList.GetItem(name);
    }

    public Item GetPlayerSelectedItem()
    {
        return _player.GetSelectedItem();
    }

    public void RemovePlayerItem(string name)
    {
        // Looks the item up by name in the item list, then removes it from the player's inventory.
        _player.RemoveItemFromInventory(GetItem(name));
    }
}

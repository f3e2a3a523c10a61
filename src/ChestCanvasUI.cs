/*
 * Shows and hides the chest panel: Open forces the player's inventory open, then binds chestUI to
 * the given chest and fills its slots; Close hides the panel and calls chestUI.OnClose.
 */
using UnityEngine;

public class ChestCanvasUI : MonoBehaviour
{
	public ChestUI chestUI;
	public PlayerController player;

	private GameManager gameManager;

	public bool IsOpen { get; set; }

	public void OnCreated(GameManager gm)
	{
		gameManager = gm;
		IsOpen = false;
		gameObject.SetActive(false);
	}

	public void Open(Inventory inventory)
	{
		IsOpen = true;
		gameObject.SetActive(IsOpen);
		player.ForceOpenInventory();
		chestUI.OnCreated(inventory);
		chestUI.OnOpen();
	}

	public void Close()
	{
		IsOpen = false;
		gameObject.SetActive(IsOpen);
		chestUI.OnClose();
	}
}

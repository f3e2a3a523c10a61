/*
 * Pause menu whose visibility follows IsOpen. OnCreated starts it hidden, and Toggle flips it,
 * switching input back to the Player action map when it closes.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Menu : MonoBehaviour
{
    private GameManager gameManager;
    public PlayerInput inputActions;
    public bool IsOpen { get; set; }

    public void OnCreated(GameManager gm)
    {
        Debug.Log("Menu Created");
        this.gameManager = gm;
        this.IsOpen = false;
        this.gameObject.SetActive(false);
    }

    public void OnUpdate()
    {

    }

    public void Toggle()
    {
        Debug.Log("Menu Toggled");
        this.IsOpen = !IsOpen;
        this.gameObject.SetActive(IsOpen);
        if(!IsOpen)
        {
            inputActions.SwitchCurrentActionMap("Player");
        }
    }
}

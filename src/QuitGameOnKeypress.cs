using UnityEngine;


/**
 * This class is for quitting the game
 */
public class QuitGameOnKeypress : MonoBehaviour
{
    public KeyCode key = KeyCode.Escape;
    private void Update()
    {
        // GetKeyDown is true only on the frame the key goes down. Application.Quit has no effect
        // in the Unity editor.
        if (Input.GetKeyDown(key))
        {
            Application.Quit();
        }
    }
}

/*
 * Button handlers that log, then either load a scene by name or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuUtils : MonoBehaviour
{
    public void LoadScene(string sceneName)
    {
        Debug.Log("Scene Loaded: " + sceneName);
        SceneManager.LoadScene(sceneName);
    }

    public void QuitGame()
    {
        Debug.Log("Quitting Game");
        Application.Quit();
    }
}

// Stand-in for the Unity packages and engine modules that the game's scripts use: scene loading,
// Tilemaps, the Input System's PlayerInput, uGUI (Image, Slider, pointer events), the audio mixer
// and TextMeshPro. Each holds what it is given; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => Engine.activeScene;

        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
    }

    public static class SceneManager
    {
        // The old scene's objects are dropped and the new scene is built at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene();
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile : Object
    {
    }

    public class Tilemap : Component
    {
        Dictionary<Vector3Int, Tile> tiles = new Dictionary<Vector3Int, Tile>();

        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);

        public void SetTile(Vector3Int position, Tile tile)
        {
            if (tile == null) tiles.Remove(position);
            else tiles[position] = tile;
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        object value;

        public InputValue(object value) => this.value = value;

        public T Get<T>() => value is T typed ? typed : default;
    }

    // Sends messages: a control sends the action that the current map binds to it as "On" + action.
    public class PlayerInput : MonoBehaviour
    {
        // Map name to control to action name, as the input actions asset would hold them.
        public Dictionary<string, Dictionary<string, string>> actionMaps = new Dictionary<string, Dictionary<string, string>>();
        public string currentActionMap;

        public void SwitchCurrentActionMap(string mapNameOrId) => currentActionMap = mapNameOrId;

        public bool Press(string control, object value = null)
        {
            if (!actionMaps.TryGetValue(currentActionMap ?? "", out var map) || !map.TryGetValue(control, out var action)) return false;
            Engine.Send(gameObject, "On" + action, new InputValue(value));
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}

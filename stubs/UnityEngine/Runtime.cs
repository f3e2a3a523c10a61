// Stand-in for the rest of the Unity engine's scripting API that the game's scripts call: logging,
// time, the data folder, assets, rendering and sound (which only record or print what they are
// given), the camera, the old Input class, PlayerPrefs, JsonUtility, attributes and Grid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        // One physics step a frame.
        public static float deltaTime => fixedDeltaTime;
    }

    public static class Application
    {
        public static bool quitRequested { get; private set; }

        // The folder comes from PERSISTENT_DATA_PATH, else a folder under the user's local data.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => quitRequested = true;
    }

    // The art is missing: every load gives a blank placeholder named after the path's last part.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path.Substring(path.LastIndexOf('/') + 1) };
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public class AudioClip : Object
    {
    }

    // Stands in for the speaker: Play prints the clip's name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("(sound) " + clip?.name);
        }

        public void Stop() => isPlaying = false;
    }

    // Screen units are world units.
    public class Camera : Behaviour
    {
        public static Camera main => Engine.ActiveObjects().Where(go => go.CompareTag("MainCamera"))
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum KeyCode
    {
        Tab = 9, Escape = 27,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        E = 101
    }

    // The host sets the mouse and presses keys and buttons; a press lasts one frame.
    public static class Input
    {
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void PressMouseButton(int button) => buttonsDown.Add(button);

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    // Kept as "key=value" lines in a file under persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, float> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, float> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(loadedFrom)
                    ? File.ReadAllLines(loadedFrom).Select(line => line.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
                    : new Dictionary<string, float>();
            }
            return values;
        }

        public static float GetFloat(string key, float defaultValue = 0) => Values().TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => Values()[key] = value;
        public static void Save() => File.WriteAllLines(FilePath, Values().Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
    }

    // Hands on to Newtonsoft.Json; FromJson runs no constructor and throws ArgumentException on
    // text it can't read.
    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json)
        {
            var obj = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            try
            {
                JsonConvert.PopulateObject(json, obj);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
            return obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Grid : Behaviour
    {
        public Vector3 cellSize = new Vector3(1, 1, 0);

        public Vector3Int WorldToCell(Vector3 position) => new Vector3Int(
            (int)Math.Floor((position.x - transform.position.x) / cellSize.x), (int)Math.Floor((position.y - transform.position.y) / cellSize.y));

        public Vector3 GetCellCenterWorld(Vector3Int cell)
            => transform.position + new Vector3((cell.x + 0.5f) * cellSize.x, (cell.y + 0.5f) * cellSize.y);
    }
}

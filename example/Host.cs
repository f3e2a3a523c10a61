/*
 * Drives the game from text lines. Start registers the scenes and loads MainMenu. Each Run call
 * splits a line into words, keeping quoted text as one word, and turns the first word into one or
 * more Engine frames. Input reaches the scripts in two ways that several commands combine: Input
 * state set before the frame, and a control name handed to the scene's PlayerInput during the
 * frame's input step, before FixedUpdate and Update. Find resolves the objects that hover, leave,
 * send and show act on, and Show prints them as an indented tree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of running the game: it starts in MainMenu and turns typed commands into the
/// frames, keys, clicks and button presses that the engine would give the scripts.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        // The load takes effect at the end of the first frame; the second runs the menu's Start.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command; false once the game should end.
    /// </summary>
    public static bool Run(string line)
    {
        // Quoted text stays whole, so `send NPC Say "hello there"` gives four words, with hello
        // there as the fourth. A command with too few words throws out of Run, since nothing here
        // catches the index error.
        var words = Words(line);
        // Blank lines and lines starting with # run no frame and keep the game going.
        if (words.Count == 0 || words[0].StartsWith("#")) return true;
        switch (words[0])
        {
            case "move":
                // The numbers parse with the invariant culture, so "move 0 -1" presses move with
                // (0, -1).
                Engine.Frame(() => Press("move", new Vector2(Number(words[1]), Number(words[2]))));
                break;
            case "wait":
                // Runs up to N plain frames and stops early once a quit is requested. "wait 0" or
                // a negative count runs none.
                for (int i = 0; i < int.Parse(words[1]) && !Application.quitRequested; i++) Engine.Frame();
                break;
            case "mouse":
                // The position is set before a plain frame, so scripts that read
                // Input.mousePosition in that frame's Update see it. z stays 0.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                Engine.Frame();
                break;
            case "click":
            case "rightclick":
                // "click" presses button 0 and "rightclick" presses button 1 in Input. The same
                // word is also sent through PlayerInput, and the Player map in Scenes.ActionMaps
                // binds it to Fire or Interact.
                Input.PressMouseButton(words[0] == "click" ? 0 : 1);
                Engine.Frame(() => Press(words[0]));
                break;
            case "key":
                // A single digit maps to a number-row key, so "key 3" gives KeyCode.Alpha0 + 3,
                // which is Alpha3. Any other word is parsed as a KeyCode name ignoring case, and
                // an unknown name throws.
                Input.PressKey(words[1].Length == 1 && char.IsDigit(words[1][0]) ? KeyCode.Alpha0 + (words[1][0] - '0') : Enum.Parse<KeyCode>(words[1], true));
                // The control name goes to PlayerInput exactly as typed, even though the KeyCode
                // parse above ignored case.
                Engine.Frame(() => Press(words[1]));
                break;
            case "scroll":
                // "scroll up" becomes the control "scrollup", which the Player map binds to
                // ScrollUp.
                Engine.Frame(() => Press("scroll" + words[1]));
                break;
            case "hover":
            case "leave":
            case "send":
                var target = Find(words[1]);
                // An unknown object prints a message and runs no frame.
                if (target == null)
                {
                    Console.WriteLine("No object " + words[1]);
                    break;
                }
                Engine.Frame(() =>
                {
                    // send passes an optional fourth word as the message argument, or null when
                    // there is none. Hover and leave call the handlers on this object only, each
                    // with a fresh PointerEventData, and not those on its children.
                    if (words[0] == "send") target.SendMessage(words[2], words.Count > 3 ? words[3] : null);
                    else if (words[0] == "hover") foreach (var handler in target.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(new PointerEventData());
                    else foreach (var handler in target.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(new PointerEventData());
                });
                break;
            case "show":
                // With a path, only that object is printed; without one, every active root of the
                // active scene is printed. A path that Find cannot resolve yields a null, which
                // the filter drops, so nothing prints.
                var shown = words.Count > 1 ? new[] { Find(words[1]) } : SceneManager.GetActiveScene().GetRootGameObjects().Where(go => go.activeSelf);
                foreach (var root in shown.Where(go => go != null)) Show(root, "");
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        // Every other command also ends the loop once the application has requested a quit during
        // its frames.
        return !Application.quitRequested;
    }

    /// <summary>
    /// An object by name, or by a path from a root object through child indices: "Recipes/0".
    /// </summary>
    public static GameObject Find(string path)
    {
        // For "Recipes/0", GameObject.Find gives Recipes, then its child at index 0. A missing
        // first name gives null, and so does a later part that is not a number or is past the last
        // child.
        var parts = path.Split('/');
        var found = GameObject.Find(parts[0]);
        foreach (var index in parts.Skip(1))
        {
            if (found == null || !int.TryParse(index, out int i) || i >= found.transform.childCount) return null;
            found = found.transform.GetChild(i).gameObject;
        }
        return found;
    }

    /// <summary>
    /// The first PlayerInput in the scene receives the control. MainMenu's build adds none, so
    /// there the call does nothing.
    /// </summary>
    static void Press(string control, object value = null)
        => (UnityEngine.Object.FindObjectOfType(typeof(PlayerInput)) as PlayerInput)?.Press(control, value);

    /// <summary>
    /// The invariant culture makes "1.5" parse the same under any system locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static List<string> Words(string line)
    {
        var words = new List<string>();
        // Splitting on quotes puts quoted text at odd indices. `send A B "x y"` gives "send A B ",
        // "x y" and "", which yields the words send, A, B and x y. An unclosed quote makes the
        // rest of the line one word, and "" yields an empty word.
        var parts = line.Trim().Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1) words.Add(parts[i]);
            else words.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }

    // Each active object with its position and what it draws.
    static void Show(GameObject gameObject, string indent)
    {
        // The cast to Vector2 drops z, so only x and y print.
        var line = indent + gameObject.name + " " + (Vector2)gameObject.transform.position;
        var sprite = gameObject.GetComponent<SpriteRenderer>();
        // A sprite renderer is listed even without a sprite, with nothing after the colon. An
        // image is listed only when enabled, showing none when it has no sprite. Text is listed
        // only when enabled and non-empty, and is trimmed.
        if (sprite != null) line += " sprite:" + sprite.sprite?.name;
        var image = gameObject.GetComponent<Image>();
        if (image != null && image.enabled) line += " image:" + (image.sprite?.name ?? "none");
        var text = gameObject.GetComponent<TextMeshProUGUI>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) line += " \"" + text.text.Trim() + "\"";
        var slider = gameObject.GetComponent<Slider>();
        if (slider != null) line += " value:" + slider.value.ToString(CultureInfo.InvariantCulture);
        Console.WriteLine(line);
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            var child = gameObject.transform.GetChild(i).gameObject;
            // Inactive children and everything under them are skipped. The object passed in still
            // prints when inactive, which show with a path allows.
            if (child.activeSelf) Show(child, indent + "  ");
        }
    }
}

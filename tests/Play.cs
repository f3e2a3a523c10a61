using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game afresh for each test, as a new run of the program with a data folder of its
/// own, and plays it through the example's commands.
/// </summary>
public abstract class Play
{
    static Dictionary<FieldInfo, object> initial;
    protected StringWriter log;
    TextWriter console;

    [SetUp]
    public void StartProgram()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
        console = Console.Out;
        log = new StringWriter();
        Console.SetOut(log);
        Restart();
    }

    [TearDown]
    public void EndProgram()
    {
        Console.SetOut(console);
        if (TestContext.CurrentContext.Result.FailCount > 0) Console.WriteLine(log);
        Directory.Delete(Application.persistentDataPath, true);
    }

    // A new run of the program: static fields as they start, then the main menu.
    protected void Restart()
    {
        initial ??= new[] { typeof(ItemList), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())
            .Where(t => !t.Name.StartsWith("<") && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in initial)
        {
            // The engine's collections start empty.
            field.SetValue(null, value == null || value is ValueType || value is string ? value : Activator.CreateInstance(value.GetType()));
        }
        Host.Start();
    }

    // Runs commands; false once the program has ended.
    protected bool Run(params string[] commands) => commands.All(Host.Run);

    protected void StartGame() => Run("send Play LoadScene GameEngine", "wait 1");

    protected string Scene => SceneManager.GetActiveScene().name;
    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();
    protected static Inventory Inventory => PlayerController.inventory;
    protected static PlayerController Player => Get<PlayerController>("Player");
    protected static Vector2 Position => Find("Player").transform.position;
    protected static int Count(string item) => Inventory.FindCountOfItem(Get<ItemList>("ItemList").GetItem(item));
    protected static VirtualTile Cell(int x, int y) => WorldModifier.virtualTileMap[x, y];
    protected static string Top(int x, int y) => Cell(x, y).GetTopDecoration()?.GetComponent<DecorationMeta>().item.name;

    // The mouse on a cell's center, the way a player points at it.
    protected void Point(int x, int y) => Run(FormattableString.Invariant($"mouse {(x + 0.5f) * 0.16f} {(y + 0.5f) * 0.16f}"));

    // Gives an item and selects the hotbar slot it lands in.
    protected void Hold(string item)
    {
        Run("send GameManager GiveItem " + item);
        Run("key " + (Inventory.FindSlotOfItem(Get<ItemList>("ItemList").GetItem(item)) + 1) % 10);
    }

    // Walks along each axis toward a point, as a player holding the keys would.
    protected void WalkTo(float x, float y)
    {
        for (int frame = 0; frame < 600 && (Math.Abs(Position.x - x) > 0.02f || Math.Abs(Position.y - y) > 0.02f); frame++)
        {
            Run(FormattableString.Invariant($"move {Step(x - Position.x)} {Step(y - Position.y)}"));
        }
        Run("move 0 0");
        Assert.That(Vector2.Distance(Position, new Vector2(x, y)), Is.LessThan(0.05f), "walked to " + x + ", " + y);
    }

    static int Step(float distance) => Math.Abs(distance) > 0.02f ? Math.Sign(distance) : 0;

    // Places a chest on cell 23, 6, opens it, moves a stack from the player's slot into the chest's
    // slot and closes it.
    protected void StoreInChest(int playerSlot, int chestSlot)
    {
        Hold("chest");
        Point(23, 6);
        Run("rightclick", "rightclick", $"send \"Chest Player Slot {playerSlot}\" Click", $"send \"Chest Slot {chestSlot}\" Click", "key Tab");
    }

    // What `show` prints of the whole scene.
    protected string Shown()
    {
        int start = log.ToString().Length;
        Run("show");
        return log.ToString().Substring(start);
    }

    protected void AssertNoErrors() => Assert.That(log.ToString(), Does.Not.Contain("Exception").And.Not.Contain("Error:"));
}

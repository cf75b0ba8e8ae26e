// The host's part, done in Unity by the editor's scenes and the engine: builds the Menu and Game
// scenes in code from the scripts, with blank placeholder sprites, and plays them in the terminal.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// LoadScene clears the scene list and then calls the entry registered here, so this must run
    /// before the first load.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Menu"] = () => Build(false);
        SceneManager.scenes["Game"] = () => Build(true);
    }

    static GameObject Sprite(string name, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>
    /// Engine.Frame pairs only objects that have a Collider, and sends OnTriggerEnter to their
    /// behaviours, T among them.
    /// </summary>
    static GameObject Thing<T>(string name, string tag) where T : Component, new()
    {
        var g = Sprite(name, tag);
        g.AddComponent<Collider>();
        g.AddComponent<T>();
        return g;
    }

    /// <summary>
    /// Host gives the walls and player no position; the tests find them laid out from the camera
    /// after the first frames. Only the game gets the GameOver sprite and the spawners.
    /// </summary>
    static void Build(bool game)
    {
        var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        camera.orthographicSize = 5;
        camera.aspect = 9 / 16f;
        var canvas = new GameObject("Canvas");
        canvas.transform.position = new Vector3(540, 960, 0);
        Sprite("Wall", "Wall");
        Sprite("Wall", "Wall");
        var player = Thing<Player>("Player", "Player");
        Sprite("Face").AddComponent<Sprites>().obj = player;
        // The game's text is tagged Score and the menu's HighScore, and the tests look them up by
        // these tags.
        var text = new GameObject("Text") { tag = game ? "Score" : "HighScore" };
        text.AddComponent<Text>();
        // Draw prints this name in brackets; GoToSceen is handed the other scene's name.
        var button = new GameObject(game ? "Menu" : "Start").AddComponent<Button>();
        var goTo = button.gameObject.AddComponent<GoToSceen>();
        goTo.MYButton = button;
        goTo.GoTo = game ? "Menu" : "Game";
        text.AddComponent<ScoreText>().MYButton = button;
        new GameObject("General").AddComponent<General>().Canvas = canvas;
        if (!game) return;
        Sprite("GameOver", "GameOver");
        foreach (var prefab in new[] { Thing<Coins>("Coin", "Coins"), Thing<Spikes>("Spike", "Spikes") })
        {
            // While inactive, the prefab is passed over by the finds and by Engine.Frame, but the
            // stub's Instantiate makes active copies of it.
            prefab.SetActive(false);
            var spawner = new GameObject("Spawner").AddComponent<Spawner>();
            spawner.Spawn = prefab;
            // Above the field, where a dropped copy waits for its Start.
            spawner.transform.position = new Vector3(0, camera.orthographicSize + 3, 0);
        }
    }

    // The field that the camera sees, 4 columns and 2 rows a unit, then the texts and the button.
    static string Draw()
    {
        var camera = Camera.main;
        // With size 5 and aspect 9/16, w is 2.8125, which gives 22 columns and 20 rows.
        float o = camera.orthographicSize, w = o * camera.aspect;
        int cols = (int)(w * 8);
        var screen = new StringBuilder();
        for (int row = 0; row < o * 4; row++, screen.Append('\n'))
            for (int col = 0; col < cols; col++)
            {
                // A zero-size box meets a sprite only where its centre lies strictly inside the
                // sprite's box; column 0 is at x -2.625 and row 0 at y 4.75.
                var cell = new Bounds(new Vector3((col + .5f - cols / 2f) / 4, o - (row + .5f) / 2, 0), new Vector3(0, 0, 0));
                // The last match in scene order wins, so the face covers the player and spawned
                // copies cover objects made earlier.
                var shown = Object.FindObjectsOfType<SpriteRenderer>().LastOrDefault(s => s.enabled && s.bounds.Intersects(cell));
                screen.Append(shown ? shown.gameObject.name[0] : '.');
            }
        foreach (var text in Object.FindObjectsOfType<Text>()) screen.AppendLine(text.text);
        foreach (var button in Object.FindObjectsOfType<Button>()) screen.AppendLine("[" + button.gameObject.name + "]");
        return screen.ToString();
    }

    public static void Main()
    {
        var terminal = Console.Out;
        // Script prints land in this buffer, and the last three non-empty lines are shown under
        // each frame.
        var printed = new StringWriter();
        Console.SetOut(printed);
        Register();
        SceneManager.LoadScene("Menu");
        var clock = Stopwatch.StartNew();
        // The condition is tested after the sleep, so the frame in which Q is read is still played
        // and drawn.
        for (var key = ConsoleKey.NoName; key != ConsoleKey.Q; Thread.Sleep(50))
        {
            key = Console.KeyAvailable ? Console.ReadKey(true).Key : ConsoleKey.NoName;
            if (key == ConsoleKey.Enter) Object.FindObjectsOfType<Button>().FirstOrDefault()?.onClick.Invoke();
            // deltaTime is the real time since the last restart, sleep and drawing included; keys
            // other than Space send an empty button name.
            Engine.Frame((float)clock.Elapsed.TotalSeconds, key == ConsoleKey.Spacebar ? "Fire1" : "");
            clock.Restart();
            var lines = printed.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).TakeLast(3);
            // The escape codes move the cursor home and clear the screen, so each frame overwrites
            // the last.
            terminal.Write("\x1b[H\x1b[J" + Draw() + string.Join("\n", lines) + "\nSpace: roll  Enter: button  Q: quit\n");
        }
        Application.Quit();
    }
}

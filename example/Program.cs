// The example host, the program's start: it plays the engine's part for the game's three scenes,
// running the frames that standard input asks for and printing a status line after each line.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers a builder for each scene name, loads the menu, then for each input line runs its
/// frames and prints one status line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Run(Console.In);
    }

    public static void Run(TextReader input)
    {
        Engine.buildSettings["MenuScene"] = () => new GameObject().AddComponent<MenuManager>();
        Engine.buildSettings["Instructions"] = Engine.buildSettings["MenuScene"];
        Engine.buildSettings["PlayScene"] = PlayScene;
        // Engine.Start clears the quit flag and the held keys, and Load empties the object list,
        // so calling Run again, as each test does, starts from a fresh menu.
        Engine.Start("MenuScene");
        string line;
        // Quit is checked before ReadLine, so the line after a quit is never read; the quit line
        // itself still gets its status line.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine(Status());
        }
    }

    // "play", "instructions" or "quit" clicks that menu button; any other line is "[keys] [frames]".
    static void Step(string line)
    {
        // In PlayScene no MenuManager exists, so Find gives null, the menu words do nothing there,
        // and one empty frame still runs.
        var menu = Engine.Find<MenuManager>();
        switch (line)
        {
            // After a click, the empty frame below lets a scene change queued by the click
            // (LoadScene only sets nextScene) take effect before the status line is printed.
            case "play":
                menu?.LoadPlayScene();
                break;
            case "instructions":
                menu?.InstructionsPage();
                break;
            case "quit":
                menu?.CloseGame();
                break;
            default:
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Worked cases: "d 100" gives keys "d" and 100 frames; "10" gives keys "" and 10
                // frames; "a" gives keys "a" and 1 frame, since TryParse fails; an empty line
                // gives keys "" and 1 frame. The keys stay held for all the frames, so GetKeyDown
                // is true on the first frame only.
                string keys = words.Length > 0 && !char.IsDigit(words[0][0]) ? words[0] : "";
                // "-5" starts with '-', so it becomes the keys, and TryParse gives -5, so the loop
                // runs no frames.
                int frames = words.Length > 0 && int.TryParse(words[^1], out int count) ? count : 1;
                for (int i = 0; i < frames; i++)
                {
                    Engine.Frame(keys);
                }
                return;
        }
        Engine.Frame("");
    }

    static string Status()
    {
        // The menu scenes have no PlayerCharacter, so their status is only the scene name.
        var player = Engine.Find<PlayerCharacter>();
        if (player == null)
        {
            return Engine.activeScene;
        }
        // This relies on PlayScene's objects: a sprite on the bike's renderer, one camerascript
        // and one Text, the first Text in object order being the one shown.
        return $"{Engine.activeScene} bike {player.transform.position} heading {player.transform.rotation.eulerAngles.z} health {player.GetHealth()}"
            + $" sprite {player.GetComponent<SpriteRenderer>().sprite.name} camera {Engine.Find<camerascript>().transform.position} label {Engine.Find<Text>().text}";
    }

    static void PlayScene()
    {
        var start = new GameObject().transform;
        // The same Sprite goes on the renderer and into healthBoi, so the status shows "healthy"
        // until the sprite is swapped.
        var healthy = new Sprite { name = "healthy" };
        var bike = Body(0, 0, null);
        // Only the bike has a Rigidbody2D, so the engine's contact check pairs it with kits and
        // the goal, and never pairs them with each other.
        bike.AddComponent<Rigidbody2D>();
        var renderer = bike.AddComponent<SpriteRenderer>();
        renderer.sprite = healthy;
        var player = bike.AddComponent<PlayerCharacter>();
        player.healthBoi = healthy;
        player.hurtBoi = new Sprite { name = "hurt" };
        var manager = new GameObject().AddComponent<SceneManager1>();
        // These fields are set by reflection before Load sends Start, so each script's Start
        // already sees them.
        Engine.Serialize(player, "maxBikeHealth", 5);
        Engine.Serialize(player, "moveSpeed", 0.05f);
        Engine.Serialize(player, "SM", manager);
        Engine.Serialize(player, "spriteBoi", renderer);
        manager.playerCharacter = player;
        manager.timerMax = 4;
        manager.difficultyModifier = 2;
        manager.displayText = new GameObject().AddComponent<WriteText>();
        manager.displayText.gameObject.AddComponent<Text>();
        Engine.Serialize(manager, "startPoint", start);
        var camera = new GameObject().AddComponent<camerascript>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.boi = bike;
        // The kits sit 1.5 to either side of x 0, beyond the contact range of 1, so riding
        // straight up misses them; the goal at y 40 is on the line.
        Body(1.5f, 10, "RepairKit");
        Body(-1.5f, 20, "RepairKit");
        Body(0, 40, "Goal");
    }

    /// <summary>
    /// Every body gets a collider; the bike's tag is null.
    /// </summary>
    static GameObject Body(float x, float y, string tag)
    {
        var body = new GameObject { tag = tag };
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<Collider2D>();
        return body;
    }
}

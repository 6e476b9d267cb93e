// Does the engine's part: builds the scene, runs frames from typed input and prints the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Load();
        // ReadLine gives null at end of input, and the empty property pattern matches only
        // non-null lines, so the loop runs until input closes.
        while (Console.ReadLine() is { } line)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Registers BuildScene as scene index 0 before any other member of Program runs, so Load can
    /// build the scene through SceneManager.
    /// </summary>
    static Program() => SceneManager.scenes = new Action[] { BuildScene };

    public static void Load() => SceneManager.LoadScene(0);

    public static void BuildScene()
    {
        var ghost = Body("Ghost", "Untagged", 0, 0);
        // The script's fields point at the ghost's own components, so a copy made by Instantiate
        // gets fields that point at the copy's components instead.
        var script = ghost.AddComponent<GhostScript>();
        script.speed = 1;
        script.GhostAnim = ghost.AddComponent<Animator>();
        script.war = ghost.AddComponent<AudioSource>();
        script.heaven = ghost.AddComponent<AudioSource>();
        script.yeey = ghost.AddComponent<AudioSource>();
        script.rip = new GameObject("RIP");
        // Prefabs stay out of the running scene.
        Engine.objects.Clear();
        var manager = new GameObject("GameManager").AddComponent<gameManagerScript>();
        manager.ghost = ghost;
        manager.textLives = new GameObject("Lives").AddComponent<Text>();
        manager.textSaves = new GameObject("Saves").AddComponent<Text>();
        manager.menu = new GameObject("Menu");
        (manager.pause = new GameObject("Pause")).SetActive(false);
        (manager.end = new GameObject("End")).SetActive(false);
        // The score text sits on End, so it is printed only while End is active.
        manager.score = manager.end.AddComponent<Text>();
        var camera = new GameObject("Camera").AddComponent<cameraScript>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.target = Body("Guide", "duty", 0, 0).transform;
        camera.target.gameObject.AddComponent<PlayerScript>();
        camera.speed = 1;
        foreach (var x in new[] { -5, 0, 5 })
        {
            // Three spirits at x -5, 0 and 5, with y 7, 12 and 17.
            Body("Spirit", "evil", x, 12 + x).AddComponent<EnemyScript>();
        }
        Body("Heaven", "heaven", 0, 22).GetComponent<Collider2D>().size = new Vector2(40, 2);
    }

    static GameObject Body(string name, string tag, float x, float y)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, y);
        // With drag 1 and 0.02 s frames, velocity is divided by 1.02 after each move.
        body.AddComponent<Rigidbody2D>().drag = 1;
        body.AddComponent<Collider2D>();
        return body;
    }

    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames;
        Input.axes.Clear();
        Input.pressed.Clear();
        try
        {
            // Each word after the frame count is either axis=value, which sets that axis, or a
            // KeyCode name, which is added to the pressed keys; for example "50 Horizontal=-1
            // Vertical=1".
            foreach (var word in words[1..])
            {
                if (word.Split('=') is [var axis, var value]) Input.axes[axis] = float.Parse(value);
                else Input.pressed.Add(Enum.Parse<KeyCode>(word));
            }
            frames = int.Parse(words[0]);
        }
        catch
        {
            // A blank line throws when words[1..] is taken on an empty array and gives no output;
            // any other unreadable word, axis value or frame count gives an error line.
            return words.Length == 0 ? "" : $"cannot read \"{line}\"\n";
        }
        // Pressed keys hold only for the first frame, while axes stay set for all frames of the
        // line.
        for (; frames > 0; frames--, Input.pressed.Clear())
        {
            Engine.Step(0.02f);
        }
        return "--\n" + string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o => $"{o.name} {o.transform.position}"
            + string.Concat(o.components.OfType<Text>().Select(t => $" \"{t.text}\" {t.color}")) + "\n"));
    }
}

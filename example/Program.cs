// The start: the engine's part, from typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Outlives scene loads: LoadScene clears Engine.objects, but this reference keeps the shark
    /// built on the first load, and that same object is the Respawn template on every later load.
    /// </summary>
    static GameObject shark;

    public static void Build(string name)
    {
        if (name == "Menu")
        {
            new GameObject("Menu").AddComponent<Buttons>();
            return;
        }
        // LayerMask.NameToLayer searches this array, so naming slot 8 makes a lookup of Ground
        // give 8, the layer the ground box is put on.
        LayerMask.layers[8] = "Ground";
        Box("Ground", "Untagged", 0, -1, 100, 1).layer = 8;
        var body = Box("Player", "Player", 0, 0, 1, 1.2f);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        var player = body.AddComponent<Player>();
        player.speed = 5;
        player.jumpForce = 300;
        // A child marker 0.6 below the body's centre, at the bottom edge of its 1.2-high box;
        // because it is parented, its position follows the player.
        player.checkGround = new GameObject("checkGround").transform;
        player.checkGround.parent = body.transform;
        player.checkGround.localPosition = new Vector3(0, -0.6f, 0);
        var buttons = new GameObject("Buttons").AddComponent<Buttons>();
        buttons.player = player;
        buttons.speed = player.speed;
        // Each name must be a public field of Player, since GetField gives null for any other
        // name; each field gets a new, empty object of its own.
        foreach (var field in new[] { "pauseImage", "buttonMenu", "buttonResume", "resetButton", "scoreFinal", "score" })
            typeof(Player).GetField(field).SetValue(player, new GameObject(field));
        player.score.AddComponent<Text>();
        player.score.AddComponent<ScoreCount>().textScore = player.scoreFinal.AddComponent<Text>();
        Box("Wave", "Wave", -6, 0, 2, 3).AddComponent<Wave>().forwardWave = 0.1f;
        Box("WallWave", "WallWave", -7.25f, 0, 1, 3);
        if (shark == null)
        {
            shark = Box("Shark", "Shark", 0, 0, 1, 1);
            shark.AddComponent<SharkAttack>();
            // Taken out of the object list so the template itself is never started, updated or
            // hit; Instantiate adds each clone back through the GameObject constructor.
            Engine.objects.Remove(shark);
        }
        var respawn = new GameObject("Respawn").AddComponent<Respawn>();
        respawn.transform.localPosition = new Vector3(6, 0, 0);
        respawn.Item = shark;
        respawn.minRange = 1;
        respawn.maxRange = 7;
        respawn.timeRespawn = 1;
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.localPosition = new Vector3(x, y, 0);
        o.AddComponent<Collider2D>().size = new Vector2(width, height);
        return o;
    }
}

public static class Program
{
    public static void Main()
    {
        // LoadScene calls builder, so it must be set before the first load.
        SceneManager.builder = Scenes.Build;
        SceneManager.LoadScene("Scene1");
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Step(line);
            Print();
        }
    }

    public static void Step(string line)
    {
        // Input is rebuilt from each line: a Horizontal=v word sets the axis, a bare integer sets
        // how many frames to run (the last one wins), and any other word without a dot is a held
        // button; so "Jump Horizontal=-1 10" holds Jump and walks left for 10 frames, or 0.2 s.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.axes["Horizontal"] = 0;
        Input.held.Clear();
        int frames = 1;
        foreach (var word in words)
        {
            if (word.StartsWith("Horizontal=")) Input.axes["Horizontal"] = float.Parse(word[11..]);
            else if (int.TryParse(word, out var n)) frames = n;
            else if (!word.Contains('.')) Input.held.Add(word);
        }
        // Type.Method words are sent once, before any frame runs, so a line ending in 0 runs only
        // the clicks.
        foreach (var click in words.Where(w => !w.Contains('=') && w.Contains('.')).Select(w => w.Split('.')))
        {
            // A UI button or mouse click: the first component of that type, active or not.
            var target = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == click[0]);
            if (target == null) Console.Error.WriteLine("No " + click[0] + " in the scene");
            else Engine.Send(target, click[1]);
        }
        // Each frame is 0.02 s before Time.timeScale scales it.
        for (int i = 0; i < frames; i++) Engine.Frame(0.02f);
    }

    static void Print()
    {
        Console.WriteLine($"{SceneManager.current} time {Time.time:0.00} timeScale {Time.timeScale}");
        // Only active objects are listed, each with its position, y angle, texts, animator
        // parameters, velocity and any disabled collider.
        foreach (var o in Engine.objects.Where(o => o.activeSelf))
        {
            var p = o.transform.position;
            Console.WriteLine($"  {o.name} ({p.x:0.00}, {p.y:0.00}) y {o.transform.eulerAngles.y}" + string.Concat(o.components.Select(c => c switch
            {
                Text text => $" text \"{text.text}\"",
                Animator anim => " " + string.Join(" ", anim.parameters),
                Rigidbody2D body => $" velocity ({body.velocity.x:0.00}, {body.velocity.y:0.00})",
                Collider2D { enabled: false } => " collider off",
                _ => ""
            })));
        }
    }
}

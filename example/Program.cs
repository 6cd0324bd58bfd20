/*
 * Runs the game without an engine: loads a level named on the command line, then turns each typed
 * command into simulated frames and prints the scene after it. Load picks a level index that
 * Application.LoadLevel passes back to Build, which creates every object of that level. Run either
 * taps, which is one frame with the button held and one released, or waits for a number of fixed
 * frames. After each command it prints the score, the time scale and the height of each active
 * object.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start, doing the host's part: builds the levels, runs frames and feeds the typed commands.
public static class Program
{
    /// <summary>
    /// Real seconds per simulated frame, so "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    const float Frame = 0.02f;

    public static void Main(string[] args)
    {
        Load(args.Length > 0 ? args[0] : "BoxOver");
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Load(string level)
    {
        // Numbers are parsed and printed with a dot whatever the machine's culture, so "tap 1.5 2"
        // and the "@0.00" output read the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Must be set before LoadLevel, which calls it straight away.
        Application.builder = Build;
        // "Auto" gives level 1; any other name gives level 0.
        Application.LoadLevel(level == "Auto" ? 1 : 0);
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 3 && w[0] == "tap" && float.TryParse(w[1], out var x) && float.TryParse(w[2], out var y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
            // The held frame makes GetMouseButtonDown true, since the button was up the frame
            // before. The released frame lets the next tap count as a new press; without it, a
            // second tap would see the button still held and register nothing.
            foreach (var held in new[] { true, false }) { Input.held = held; Time.Frame(Frame); }
        }
        else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out var s))
            for (int i = 0; i < Math.Round(s / Frame); i++) Time.Frame(Frame);
        else
        {
            Console.WriteLine("skipped: " + line);
            return;
        }
        // Lists active objects in the order they sit in GameObject.all, so clones made during play
        // come last.
        Console.WriteLine($"score {ScoreManager.score}, time scale {Time.timeScale:0.0#}:"
            + string.Concat(GameObject.all.Where(g => g.activeSelf).Select(g => $" {g.name}@{g.transform.position.y:0.00}")));
    }

    static void Build(int level)
    {
        bool auto = level == 1;
        // The interface objects are created first and hidden, so they appear at the head of the
        // status line only once the game activates them.
        var ui = new[] { "star1", "star2", "star3", "star4", "boox", "box", "GameOver" }.ToDictionary(n => n, n => new GameObject(n));
        foreach (var g in ui.Values) g.SetActive(false);
        // Kept out of the scene, so it is never updated and only serves as the original for
        // clones.
        var effect = new GameObject("effect", prefab: true);
        effect.AddComponent<Destroyyy>();
        var camera = new GameObject("camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<TouchInput>();

        var player = Body("player", new Vector3(1.5f, 0, 0), new Vector3(4, 0.2f, 1), auto ? "auto" : "hancur");
        player.AddComponent<PlayerMovement>().speed = 1;
        MonoBehaviour over = auto ? player.AddComponent<Auto>() : player.AddComponent<BoxOver>();
        // Each name is looked up as a public field on the chosen script; if a field is missing,
        // GetField gives null and this line throws.
        foreach (var (name, g) in ui) over.GetType().GetField(name).SetValue(over, g);
        for (int lane = 0; lane < 4; lane++)
            Body("note", new Vector3(lane, 2 + 2 * lane, 0), new Vector3(1, 1, 1), auto ? "Untagged" : "note").AddComponent<FixNote>().epek = effect;
        Body("tempo", new Vector3(1.5f, 10, 0), new Vector3(4, 0.2f, 1), "Tempo", sound: false);

        // The background stands behind the notes. A ray from the camera at z -10 reaches a note's
        // box at distance 9.5 and the background at 11, so a tap on a note hits the note, and any
        // other tap in its 40-unit height hits the background.
        var background = Body("background", new Vector3(1.5f, 5, 1), new Vector3(4, 40, 0), "pause");
        Add<BackGround>(background, b => { b.prefab = effect; b.Box = ui["box"]; b.GameOver = ui["GameOver"]; });
        Add<Lerp>(background, l => { l.pindah = background; l.jarak = 10; l.lerpTime = 20; });
        // Starts disabled, so only Lerp moves the background at first.
        Add<Balik>(background, b => { b.pindah = background; b.jarak = 2; b.lerpTime = 1; b.enabled = false; });
    }

    static GameObject Body(string name, Vector3 position, Vector3 size, string tag, bool sound = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.AddComponent<BoxCollider>().size = size;
        if (sound) g.AddComponent<AudioSource>();
        return g;
    }

    /// <summary>
    /// Adds the component and lets the caller set its fields in the same expression.
    /// </summary>
    static void Add<T>(GameObject g, Action<T> set) where T : Component, new() => set(g.AddComponent<T>());
}

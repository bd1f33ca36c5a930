// The host: it does the Unity engine's part for the game's scripts, which can't run in Unity here.
// It builds each scene in code as the scene file would, runs the frames in Unity's order, does the
// ball's physics, hands on taps and collisions, makes the scene changes of the game's clips and
// buttons, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One Host holds one scene at a time: Load replaces it, Frame advances it, and Command turns an
/// input line into frames, a button call or a scene change.
/// </summary>
public class Host
{
    /// <summary>
    /// Run turns seconds into whole frames of this length, rounded: Run(1.5f) is 90 frames and
    /// Run(0.15f) is 9.
    /// </summary>
    public const float FrameTime = 1f / 60;
    // The ball drops from y 96 onto the box's top, 300 canvas units under it.
    public const float BoxTop = -204;

    public static readonly string[] Scenes = { "LevelSelect", "LoadingScreen", "Level1", "Level2", "Level3", "Level4" };
    /// <summary>
    /// Entry level - 1 is what BuildLevel adds to the level object and to the ball, so a level
    /// outside 1 to 4 throws.
    /// </summary>
    static readonly Type[] levelScripts = { typeof(Level1Script), typeof(Level2Script), typeof(Level3Script), typeof(Level4Script) };
    static readonly Type[] ballScripts = { typeof(BallScript), typeof(Level2BallScript), typeof(Level3BallScript), typeof(Level4BallScript) };

    readonly TextWriter output;
    /// <summary>
    /// The objects are kept in creation order, and Frame and Show walk them in that order, so the
    /// level script's Start and Update run before the ball's.
    /// </summary>
    public readonly List<GameObject> scene = new List<GameObject>();
    public string sceneName;
    /// <summary>
    /// This is the scene's first-built script: Command sends button calls to it, and Frame reads
    /// the Animator on its object to spot a level load.
    /// </summary>
    public MonoBehaviour main;
    float sceneTime;
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    public Host(TextWriter output)
    {
        this.output = output;
        // Trace.Show is static, so the latest Host gets every trace line, each stamped with the
        // scene time at which it is written.
        Trace.Show = line => output.WriteLine($"{sceneTime:0.00}s {line}");
    }

    public GameObject Find(string name) => scene.First(gameObject => gameObject.name == name);

    public void Load(string name)
    {
        // Clearing started along with the scene lets Start run on the new scripts in the next
        // frame; the old scripts and their coroutines are simply dropped.
        scene.Clear();
        started.Clear();
        sceneName = name;
        sceneTime = 0;
        if (name == "LevelSelect")
        {
            BuildLevelSelect();
        }
        else if (name == "LoadingScreen")
        {
            BuildLoadingScreen();
        }
        else
        {
            // Any other name must end in a level number: "Level3" gives Substring(5) = "3" and so
            // BuildLevel(3).
            BuildLevel(int.Parse(name.Substring("Level".Length)));
        }
        output.WriteLine("scene " + name);
    }

    T Add<T>(string name) where T : Component
    {
        var gameObject = new GameObject(name);
        scene.Add(gameObject);
        return gameObject.AddComponent<T>();
    }

    // Fills a script's public fields, as the scene file does.
    static void Wire(object script, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            // GetField finds public fields only, and for a name the script lacks it returns null
            // so that SetValue throws; each name here must match a field.
            script.GetType().GetField(field).SetValue(script, value);
        }
    }

    static Sprite[] Sprites(string name, int first, int count) =>
        Enumerable.Range(first, count).Select(number => new Sprite(name + number)).ToArray();

    void BuildLevel(int level)
    {
        // Level 1's box has 4 faces and level 4's has 7, and the ball gets one colour sprite per
        // face, from Colour0 up to Colour(faces - 1).
        int faces = level + 3;
        // The level script's type depends on the level, so it is added by Type onto the object
        // that already holds the Animator later wired as anim.
        main = (MonoBehaviour)Add<Animator>("Level" + level).gameObject.AddComponent(levelScripts[level - 1]);
        var transition = main.gameObject.AddComponent<SceenTransitionScript>();
        var readySetGo = Add<Text>("ReadySetGoText");
        var scoreBoard = Add<Text>("ScoreBoardText");
        var box = Add<Image>("BoxImage");
        box.sprite = new Sprite("Polygon" + faces);
        var ballImage = Add<Image>("Ball");
        ballImage.transform.localPosition = new Vector3(0, 96, 0);
        var ballBody = ballImage.gameObject.AddComponent<Rigidbody2D>();
        var ball = ballImage.gameObject.AddComponent(ballScripts[level - 1]);
        Wire(main, ("anim", main.GetComponent<Animator>()), ("readySetGoText", readySetGo), ("ballImage", ballImage), ("boxImage", box),
            ("screenTransitionScript", transition), ("scoreBoardText", scoreBoard), ("ballScriptObject", ball));
        Wire(ball, ("ballBody", ballBody), ("ballColourSprite", Sprites("Colour", 0, faces)), ("ballImage", ballImage),
            ("level" + level + "ScriptObject", main), ("ballBounceAudio", Add<AudioSource>("BallBounceAudio")), ("alarmAudio", Add<AudioSource>("AlarmAudio")));
    }

    void BuildLevelSelect()
    {
        main = Add<LevelSelectScript>("LevelSelect");
        var polygons = Sprites("Polygon", 4, 4);
        for (int level = 1; level <= 4; level++)
        {
            Wire(main, ("Level" + level + "HsText", Add<Text>("Level" + level + "HsText")));
            Add<Image>("Level" + level + "Polygon").sprite = polygons[level - 1];
        }
        // Level 1's polygon has no lock; lock and polygon n belong to level n + 1.
        for (int n = 1; n <= 3; n++)
        {
            Add<Image>("Level" + (n + 1) + "Lock").sprite = new Sprite("Lock");
            Wire(main, ("lockImage" + n, Find("Level" + (n + 1) + "Lock").GetComponent<Image>()),
                ("polyImage" + n, Find("Level" + (n + 1) + "Polygon").GetComponent<Image>()));
        }
    }

    void BuildLoadingScreen()
    {
        main = Add<LoadingScreenSript>("LoadingScreen");
        var bar = Add<Image>("GreenLoadSlideImage");
        bar.transform.localScale = new Vector3(0, 1, 1);
        Wire(main, ("greenLoadSlideImage", bar), ("anim", main.gameObject.AddComponent<Animator>()), ("instructionText", Add<Text>("InstructionText")),
            ("polygonImage", Add<Image>("PolygonImage")), ("polygonSprite", Sprites("Polygon", 4, 4)));
    }

    // Unity calls these methods by name, private ones too.
    static void Send(MonoBehaviour script, string method, params object[] arguments) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, arguments);

    /// <summary>
    /// Only objects with activeSelf set count, and ToList takes a snapshot, so objects shown or
    /// hidden later in the frame don't change a list already taken.
    /// </summary>
    IEnumerable<T> Shown<T>() where T : class =>
        scene.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();

    // One frame in Unity's order: Start once, physics, Update, coroutines, LateUpdate, animations.
    public void Frame()
    {
        // Time.time moves on before any script runs, so a coroutine whose wait ends within this
        // frame resumes in it.
        Time.deltaTime = FrameTime;
        Time.time += FrameTime;
        sceneTime += FrameTime;
        // One list serves Start, Update, coroutines and LateUpdate, so a script hidden during
        // Update still gets its coroutines and LateUpdate this frame.
        var scripts = Shown<MonoBehaviour>();
        // HashSet.Add is true only the first time, so Start runs once per script per Load, in the
        // first frame its object is shown.
        foreach (var script in scripts.Where(script => started.Add(script)))
        {
            Send(script, "Start");
        }
        foreach (var body in Shown<Rigidbody2D>())
        {
            Physics(body);
        }
        foreach (var script in scripts)
        {
            Send(script, "Update");
        }
        foreach (var script in scripts)
        {
            script.ResumeCoroutines();
        }
        foreach (var script in scripts)
        {
            Send(script, "LateUpdate");
        }
        foreach (var animator in Shown<Animator>())
        {
            animator.normalizedTime += FrameTime;
        }
        // The loading screen's LoadLevelNAnimation loads level N.
        string state = main.GetComponent<Animator>()?.state ?? "";
        // state[9] is the character after the nine letters of LoadLevel: LoadLevel1Animation gives
        // '1' and so Level1. The load comes after every other step of the frame.
        if (sceneName == "LoadingScreen" && state.StartsWith("LoadLevel") && Scenes.Contains("Level" + state[9]))
        {
            Load("Level" + state[9]);
        }
    }

    // Gravity times gravityScale and the held force act on a 1 kg body; 100 canvas units a world
    // unit. The box's top stops a falling ball, and a landing on it is a collision.
    void Physics(Rigidbody2D body)
    {
        // The held force is taken and cleared before the kinematic check, so force added to a
        // kinematic body is dropped.
        var force = body.heldForce;
        body.heldForce = new Vector2(0, 0);
        if (body.isKinematic)
        {
            return;
        }
        // This is one Euler step: from rest, with gravityScale 1 and no force, velocity y becomes
        // -9.81 / 60, about -0.164, which moves the ball about -0.27 canvas units.
        var velocity = new Vector2(body.velocity.x + force.x * FrameTime, body.velocity.y + (force.y - 9.81f * body.gravityScale) * FrameTime);
        var from = body.transform.localPosition;
        var to = new Vector3(from.x + velocity.x * 100 * FrameTime, from.y + velocity.y * 100 * FrameTime, from.z);
        bool onBox = to.y <= BoxTop;
        if (onBox)
        {
            to.y = BoxTop;
            velocity.y = 0;
        }
        body.velocity = velocity;
        body.transform.localPosition = to;
        // Only a step that arrives from above counts, so a ball already resting at BoxTop sends no
        // collision; the Collision2D carries BoxImage, which only the level scenes build.
        if (onBox && from.y > BoxTop)
        {
            foreach (var script in body.gameObject.components.OfType<MonoBehaviour>())
            {
                Send(script, "OnCollisionEnter2D", new Collision2D(Find("BoxImage")));
            }
        }
    }

    public void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            Frame();
        }
    }

    // What the screen shows: every shown text and image.
    public void Show()
    {
        output.WriteLine($"-- {sceneName} at {sceneTime:0.00}s");
        foreach (var gameObject in scene.Where(gameObject => gameObject.activeSelf))
        {
            var text = gameObject.GetComponent<Text>();
            var image = gameObject.GetComponent<Image>();
            if (text == null && image == null)
            {
                continue;
            }
            string line = "   " + gameObject.name;
            line += text != null ? ": " + text.text.Replace("\n", "\n      ") : "";
            line += image?.sprite != null ? " sprite " + image.sprite.name : "";
            line += gameObject.GetComponent<Rigidbody2D>() != null ? $" y {gameObject.transform.localPosition.y:0}" : "";
            line += gameObject.name == "BoxImage" ? $" angle {gameObject.transform.eulerAngles.z:0.0}" : "";
            line += gameObject.name == "GreenLoadSlideImage" ? $" scale {gameObject.transform.localScale.x:0.000}" : "";
            output.WriteLine(line);
        }
    }

    // One command of standard input.
    public void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "wait 1.5" parse the same in every locale; a wait runs the
        // frames and then prints the screen.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Run(seconds);
            Show();
        }
        else if ((line == "left" || line == "right") && sceneName.StartsWith("Level") && sceneName != "LevelSelect")
        {
            Send(main, line == "left" ? "RotateLeftButton" : "RotateRightButton");
        }
        else if (words.Length == 2 && words[0] == "tap" && sceneName == "LevelSelect" && int.TryParse(words[1], out var level)
            && level >= 1 && level <= 4 && Find("Level" + level + "Polygon").activeSelf)
        {
            ((LevelSelectScript)main).SelectLevelButton(level);
            // This is reached only for a level from 1 to 4 whose polygon is shown; the choice goes
            // to the level select script before the loading screen replaces it.
            Load("LoadingScreen");
        }
        else if (words.Length > 0)
        {
            // Blank lines are ignored; any other line that matches nothing is reported and changes
            // nothing.
            output.WriteLine("no such command here: " + line);
        }
    }
}

// Plain stand-in of the Unity player, and the program's start: it builds the scene roots, runs
// frames, takes typed commands from standard input and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: scenes Loading and Main, the frame loop and the player's commands.
/// </summary>
public static class Program
{
    const int MaxLoadingFrames = 600;

    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        SceneManager.Register("Loading", () => new GameObject("LoadingPanel").AddComponent<LoadingPanel>());
        SceneManager.Register("Main", BuildMain);
        AndroidJavaObject.Called += (method, args) => Console.WriteLine("host <- " + method + " " + string.Join(" ", args));
        Handheld.Vibrated += () => Console.WriteLine("device: vibrate");

        SceneManager.LoadScene("Loading");
        for (int i = 0; i < MaxLoadingFrames && SceneManager.loadedScene != "Main" && !Application.isQuitting; i++)
        {
            // Frames run back to back here with no real-time wait, so the Loading scene gets at
            // most 600 frames before commands are read.
            PlayerLoop.RunFrame();
        }
        PlayerLoop.RunFrame();
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try
            {
                Run(line);
            }
            catch (FormatException e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        if (Application.isQuitting) Console.WriteLine("application quit");
    }

    /// <summary>
    /// The scene Main: only the roots that the scripts find by name, GameFacade last.
    /// </summary>
    static void BuildMain()
    {
        new GameObject("UICamera").AddComponent<Camera>();
        new GameObject("Canvas");
        GameObject audience = new GameObject("Audience");
        foreach (AudienceType type in new[] { AudienceType.Audience01, AudienceType.Audience02 })
        {
            GameObject go = new GameObject(type.ToString());
            go.SetActive(false);
            go.transform.SetParent(audience.transform);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Audience>().audienceType = type;
            go.SetActive(true);
        }
        GameObject ground = new GameObject("Ground");
        ground.AddComponent<BoxCollider2D>();
        ground.SetActive(false);
        ground.AddComponent<Trigger>().tiggerType = TiggerType.Ground;
        ground.SetActive(true);
        new GameObject("GameFacade").AddComponent<GameFacade>();
    }

    static void Run(string line)
    {
        string[] parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Application.isQuitting; i++) PlayerLoop.RunFrame();
                return;
            case "tap":
                Input.FeedMouseButton(0);
                break;
            case "key":
                Input.FeedKey(Enum.Parse<KeyCode>(arg));
                break;
            case "click":
                Click(arg);
                break;
            case "hit":
                Hit(arg);
                break;
            case "sdk":
                GameObject sdk = GameObject.Find("SDKTool(Instance)");
                if (sdk == null) Console.WriteLine("sdk: no SDKTool object");
                else sdk.SendMessage("SDKCallBack", arg);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + parts[0]);
                return;
        }
        // Unlike the Unity player, which runs frames on its own clock, time only moves here and in
        // wait, and each tap, key, click, hit or sdk command is followed by exactly one frame.
        PlayerLoop.RunFrame();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// The active objects whose name, or whose path's end, is the given one.
    /// </summary>
    static List<GameObject> Named(string name)
    {
        return ActiveObjects().Where(g => g.name == name || PathOf(g.transform).EndsWith("/" + name)).ToList();
    }

    static IEnumerable<GameObject> ActiveObjects()
    {
        return PlayerLoop.rootObjects.SelectMany(Tree).Where(g => g.activeInHierarchy);
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject)) yield return child;
        }
    }

    static void Click(string name)
    {
        List<Button> buttons = Named(name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0)
        {
            Console.WriteLine("click: no active button " + name);
            return;
        }
        if (buttons.Count > 1)
        {
            Console.WriteLine("click: " + name + " is ambiguous: " + string.Join(", ", buttons.Select(b => PathOf(b.transform))));
            return;
        }
        if (!buttons[0].enabled)
        {
            Console.WriteLine("click: " + name + " is disabled");
            return;
        }
        try
        {
            buttons[0].onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// The ball touches an object: trigger messages where its collider is a trigger, else
    /// collision messages, sent to both.
    /// </summary>
    static void Hit(string arg)
    {
        int space = arg.LastIndexOf(' ');
        string last = space < 0 ? "" : arg.Substring(space + 1);
        string phase = last == "enter" || last == "stay" || last == "exit" ? last : "enter";
        string name = phase == last ? arg.Substring(0, space) : arg;
        List<GameObject> targets = Named(name).Where(g => g.GetComponent<Collider2D>() != null).ToList();
        List<GameObject> balls = ActiveObjects().Where(g => g.GetComponent<Rigidbody2D>() != null).ToList();
        if (targets.Count != 1 || balls.Count != 1)
        {
            Console.WriteLine(targets.Count == 0 ? "hit: no active collider " + name
                : targets.Count > 1 ? "hit: " + name + " is ambiguous: " + string.Join(", ", targets.Select(g => PathOf(g.transform)))
                : "hit: no ball");
            return;
        }
        Collider2D target = targets[0].GetComponent<Collider2D>();
        Collider2D ball = balls[0].GetComponent<Collider2D>();
        string suffix = char.ToUpper(phase[0]) + phase.Substring(1) + "2D";
        // Only the target's isTrigger is checked. Unity sends trigger messages when either of the
        // two colliders is a trigger.
        if (target.isTrigger)
        {
            targets[0].SendMessage("OnTrigger" + suffix, ball);
            balls[0].SendMessage("OnTrigger" + suffix, target);
        }
        else
        {
            targets[0].SendMessage("OnCollision" + suffix, new Collision2D(ball));
            balls[0].SendMessage("OnCollision" + suffix, new Collision2D(target));
        }
    }

    /// <summary>
    /// Prints the screen: the UI under Canvas, the world objects, the music and the time scale.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("screen:");
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            for (int i = 0; i < canvas.transform.childCount; i++) ShowUI(canvas.transform.GetChild(i), 1);
        }
        Console.WriteLine("world:");
        foreach (GameObject go in ActiveObjects().Where(g => !PathOf(g.transform).StartsWith("Canvas")))
        {
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            if (renderer == null && go.GetComponent<Rigidbody2D>() == null) continue;
            Console.WriteLine("  " + PathOf(go.transform) + " pos=" + go.transform.position + " scale=" + go.transform.localScale
                + (renderer?.sprite != null ? " sprite=" + renderer.sprite.name : ""));
        }
        AudioSource music = ActiveObjects().Select(g => g.GetComponent<AudioSource>()).FirstOrDefault(a => a != null);
        if (music != null)
        {
            Console.WriteLine("music: " + (music.clip != null ? music.clip.name : "none") + (music.isPlaying ? " playing" : " stopped") + (music.mute ? " muted" : ""));
        }
        Console.WriteLine("timeScale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
    }

    static void ShowUI(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        string line = new string(' ', depth * 2) + t.name;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Button button = t.GetComponent<Button>();
        if (text != null) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
        if (image != null && image.sprite != null) line += " sprite=" + image.sprite.name;
        if (image != null && image.color.a < 1) line += " alpha=" + image.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        if (image != null && !(image.fillAmount >= 1)) line += " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (t.localScale.x != 1) line += " scale=" + t.localScale.x.ToString("0.00", CultureInfo.InvariantCulture);
        if (button != null && !button.enabled) line += " disabled";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) ShowUI(t.GetChild(i), depth + 1);
    }
}

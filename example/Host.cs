// The host: plays Unity's part for the game in src/. It builds scene 0 and scene 1 as the game's two scenes hold
// them, runs 60 frames a second and reads commands from standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// One simulated frame, about 0.0167 s; every step the host takes has this length.
    /// </summary>
    public const float FrameTime = 1f / 60;

    /// <summary>Registers both scenes and loads scene 0.</summary>
    public static void Boot()
    {
        Engine.scenes[0] = Scene0;
        Engine.scenes[1] = Scene1;
        SceneManager.LoadScene(0);
        Engine.Step(0);
    }

    public static void Scene0()
    {
        new GameObject("EnterGame").AddComponent<EnterGame>();
        new GameObject("ExitGame").AddComponent<ExitGame>();
        new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
    }

    public static void Scene1()
    {
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 12, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AutoScene>();
        new GameObject("StartGame").AddComponent<StartGame>();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("AdsManager").AddComponent<AdsManager>();

        var balls = new GameObject("BallManager");
        balls.AddComponent<BallManager>();
        for (int i = 0; i < 10; i++)
        {
            var ball = new GameObject("Ball" + (i + 1)) { tag = "Qiu" };
            ball.transform.SetParent(balls.transform);
            // Two rows of five: i % 5 picks the column and integer i / 5 the row. So Ball1 sits at
            // (-3, 0.3, -0.75), Ball5 at (3, 0.3, -0.75) and Ball8 (i = 7) at (0, 0.3, 0.75).
            ball.transform.localPosition = new Vector3(i % 5 * 1.5f - 3, 0.3f, i / 5 * 1.5f - 0.75f);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<QiuBall>();
        }

        // Yaw 90 turns the player's forward axis to +x and yaw 270 turns the enemy's to -x, so
        // they start three units either side of the centre, facing each other.
        var player = Arena("Player", new Vector3(-3, 0, 0), 90);
        player.AddComponent<PlayerController>();
        var enemy = Arena("Enemy", new Vector3(3, 0, 0), 270);
        enemy.AddComponent<EnemyController>();
        var park = new GameObject("TuoLuoPark").AddComponent<TuoLuoPark>();
        park.player = player;
        park.enemy = enemy;

        Arena("Wall1", new Vector3(-10, 0, 0), 0).tag = "Wall";
        Arena("Wall2", new Vector3(10, 0, 0), 0).tag = "Wall";
        Arena("Wall3", new Vector3(0, 0, -6), 0).tag = "Wall";
        Arena("Wall4", new Vector3(0, 0, 6), 0).tag = "Wall";
        Arena("Dong1", new Vector3(-9, 0, -5), 0).tag = "Dong";
        Arena("Dong2", new Vector3(9, 0, -5), 0).tag = "Dong";
        Arena("Dong3", new Vector3(-9, 0, 5), 0).tag = "Dong";
        Arena("Dong4", new Vector3(9, 0, 5), 0).tag = "Dong";
        Arena("CreateYuan", new Vector3(0, 0, 20), 0).AddComponent<CreateYuan>();
    }

    static GameObject Arena(string name, Vector3 position, float yaw)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return go;
    }

    public static void Wait(float seconds)
    {
        // The frame count is rounded, so 0.5 s gives 30 steps and 0.01 s gives one. Zero or
        // negative waits step nothing, and the loop stops early once Engine.quit is set.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Engine.quit; i--) Engine.Step(FrameTime);
    }

    /// <summary>The object at a path such as shop_list/2/btn_ads, in the top-most shown panel holding its first name.</summary>
    public static GObject Find(string path)
    {
        var names = path.Split('/');
        // Root children are searched from the last added, which is the top one, so a path present
        // in two panels resolves in the newest.
        for (int p = GRoot.inst.numChildren - 1; p >= 0; p--)
        {
            GObject obj = GRoot.inst.GetChildAt(p);
            foreach (var name in names)
            {
                var com = obj?.asCom;
                // A number picks a child by index and any other word picks one by name. Once a
                // step misses or lands on a non-component, obj stays null to the end. For
                // shop_list/2/btn_ads this takes the panel's shop_list, then its third child, then
                // btn_ads.
                obj = com == null ? null : int.TryParse(name, out int i) ? (i < com.numChildren ? com.GetChildAt(i) : null) : com.GetChild(name);
            }
            if (obj != null) return obj;
        }
        return null;
    }

    public static bool Click(string path)
    {
        var obj = Find(path);
        // Buttons go through FireClick, so a check button toggles and fires onChanged before
        // onClick; other objects get only onClick.
        if (obj is GButton button) button.FireClick();
        else obj?.onClick.Call();
        return obj != null;
    }

    /// <summary>A touch on the joystick area and mouse button 0 together: "touch", "move" or "release".</summary>
    public static void Touch(string kind, float x, float y)
    {
        // Set first, because listener calls copy the touch position into the event context that
        // the joystick reads.
        Stage.inst.touchPosition = new Vector2(x, y);
        // Mouse y is flipped because Unity's mouse origin is bottom-left: on a 1080-pixel screen,
        // y = 100 becomes 980. The button counts as held for touch and move, and as released for
        // release.
        Input.SetMouse(kind != "release", new Vector3(x, Screen.height - y, 0));
        var area = Find("joystick_touch");
        // Find ignores visibility, so a hidden joystick area is skipped here. Any kind other than
        // touch or move fires onTouchEnd.
        if (area != null && area.visible)
            (kind == "touch" ? area.onTouchBegin : kind == "move" ? area.onTouchMove : area.onTouchEnd).Call();
        Engine.Step(FrameTime);
    }

    /// <summary>Runs one command line; false when the host should stop.</summary>
    public static bool Command(string line)
    {
        // Text after # is dropped, so "wait 2  # pause" gives [wait, 2]. Blank and comment-only
        // lines return before anything is echoed.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        Console.WriteLine("> " + string.Join(" ", words));
        // The invariant culture makes 0.5 parse the same in every locale. A missing or non-numeric
        // argument throws, which ends the run.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "wait": Wait(Number(1)); break;
            case "click": if (!Click(words[1])) Console.WriteLine("not on screen: " + words[1]); break;
            // Key names ignore case, so "key space" gives KeyCode.Space. One frame then runs so
            // that the press is seen.
            case "key": Input.Press(Enum.Parse<KeyCode>(words[1], true)); Engine.Step(FrameTime); break;
            case "touch": case "move": Touch(words[0], Number(1), Number(2)); break;
            case "release": Touch("release", Stage.inst.touchPosition.x, Stage.inst.touchPosition.y); break;
            case "hit":
                if (!Engine.Collide(GameObject.Find(words[1]), GameObject.Find(words[2]))) Console.WriteLine("not both in the scene: " + words[1] + " " + words[2]);
                break;
            case "ui": for (int i = 0; i < GRoot.inst.numChildren; i++) Print(GRoot.inst.GetChildAt(i), ""); break;
            case "scene": Scene(); break;
            case "prefs": Console.WriteLine(PlayerPrefs.Dump()); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
        return !Engine.quit;
    }

    static void Print(GObject obj, string indent)
    {
        string line = indent + (string.IsNullOrEmpty(obj.name) ? obj.GetType().Name : obj.name);
        if (obj is GButton b) line += (string.IsNullOrEmpty(b.title) ? "" : $" title={b.title}") + (b.selected ? " selected" : "");
        else if (obj is GTextField || !string.IsNullOrEmpty(obj.text)) line += $" text={obj.text}";
        if (obj is GLoader l) line += $" url={l.url}";
        else if (!string.IsNullOrEmpty(obj.icon)) line += $" icon={obj.icon}";
        if (obj is GProgressBar bar) line += $" value={bar.value:0.#}";
        Console.WriteLine(line);
        var com = obj.asCom;
        // The object passed in always prints, but only visible children are descended into, so a
        // hidden child drops its whole subtree.
        for (int i = 0; com != null && i < com.numChildren; i++)
            if (com.GetChildAt(i).visible) Print(com.GetChildAt(i), indent + "  ");
    }

    static void Scene()
    {
        foreach (var o in Engine.Objects.Where(o => o.transform.parent is null)) Print(o.transform, "");
    }

    static void Print(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        var body = t.GetComponent<Rigidbody>();
        // y is the yaw in degrees. Velocity appears only for objects with a Rigidbody, since a
        // missing component converts to false.
        Console.WriteLine($"{indent}{t.name} position={t.position} y={t.rotation.eulerAngles.y:0.#}" + (body ? $" velocity={body.velocity}" : ""));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
    }

    public static void Main(string[] args)
    {
        // --screen takes the next argument as WIDTHxHEIGHT, so 1280x720 sets width 1280 and height
        // 720 before Boot builds the first scene.
        int s = Array.IndexOf(args, "--screen");
        if (s >= 0)
        {
            var size = args[s + 1].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null && Command(line)) { }
        // Only a quit by the game is reported; the quit command and the end of input exit without
        // this line.
        if (Engine.quit) Console.WriteLine("the game quit");
    }
}

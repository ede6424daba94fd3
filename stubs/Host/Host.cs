// Stand-in for the Unity player and for the game's scene files, which are not written: builds the
// objects of each scene by build index with the game's real classes, runs frames at 50 a game
// second and plays the commands typed on standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Start()
    {
        Engine.Builder = Build;
        Engine.Quitting = false;
        // Starts at build index 1, the menu scene, whereas the Unity player starts at build index
        // 0.
        Engine.Load(1);
        Engine.Frame();
    }

    static void Main()
    {
        Start();
        string line;
        // Frames run only when a command asks for them, so no time passes between commands or
        // during show. The Unity player runs its frames on its own.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is NullReferenceException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("cannot do '" + line + "' here: " + e.Message);
            }
        }
    }

    /// <summary>Vehicle tags of a level scene, in the order RCCCarCamera and Changetocanvas look them up.</summary>
    static string[] Vehicles(int index) => index switch
    {
        2 or 4 or 10 or 12 => new[] { "ADP", "jugger", "Bullet" },
        5 or 14 => new[] { "ADP", "jugger", "Bullet", "police", "rhino" },
        7 => new[] { "rhino", "police" },
        9 => new[] { "rhino", "Bullet", "jugger", "ADP" },
        _ => new[] { "Player" },
    };

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Build(int index)
    {
        Add<AdsManager>("AdsManager");
        if (index == 1)
        {
            Menu menu = Add<Menu>("Menu");
            menu.gameObject.AddComponent<AudioSource>();
            menu.audio = Clip("click");
            menu.canvas = Add<Canvas>("Canvas");
            menu.menu = new GameObject("menu");
            menu.levelselections = new GameObject("levelselections");
            menu.Exit = new GameObject("Exit");
            menu.help = new GameObject("help");
            menu.Lock = new GameObject("Lock");
            menu.load = new GameObject("load");
            return;
        }
        // Missing art is blank: the skin's styles, like the clips, hold no data.
        GUISkin skin = new GUISkin { customStyles = Enumerable.Range(0, 11).Select(i => new GUIStyle()).ToArray() };
        Slider health = Add<Slider>("health");
        health.value = 1;
        Gameplay gameplay = Add<Gameplay>("Gameplay");
        gameplay.gameObject.AddComponent<AudioSource>();
        gameplay.pause = new GameObject("pause");
        gameplay.clearlevel = new GameObject("clearlevel");
        gameplay.failedlevel = new GameObject("failedlevel");
        gameplay.slide = health;
        gameplay.sound = Clip("click");
        gameplay.soundoftimer = Clip("timer");
        gameplay.guiskin = skin;
        gameplay.Suspensesound = new GameObject("Suspensesound");
        Add<HpController>("parking spot").gameObject.AddComponent<Collider>();
        Add<Trigger2>("fail zone").gameObject.AddComponent<Collider>();
        new GameObject("Obstacle");
        RCC_CarControllerV3[] cars = Vehicles(index).Select((tag, i) =>
        {
            RCC_CarControllerV3 car = Add<RCC_CarControllerV3>(tag);
            car.gameObject.tag = tag;
            car.enabled = tag != "Player";
            car.transform.position = new Vector3(i * 5, 0, 0);
            car.gameObject.AddComponent<Rigidbody>();
            car.gameObject.AddComponent<Collider>();
            car.gameObject.AddComponent<Damage>().slide = health;
            return car;
        }).ToArray();
        RCCCarCamera chase = Add<RCCCarCamera>("Main Camera");
        chase.gameObject.AddComponent<Camera>();
        chase.playerCar = cars[0].transform;
        chase.gameObject.AddComponent<MirrorControl>().controller = cars[0];
        new GameObject("Rear Mirror");
        Typer typer = Add<Typer>("briefing");
        typer.text = typer.gameObject.AddComponent<Text>();
        typer.message = "Park each vehicle in the marked spot before the time runs out.";
        Changetocanvas intro = Add<Changetocanvas>("intro");
        intro.canvas = new GameObject("controls");
        intro.parking = new GameObject("parking");
        intro.type = typer;
        intro.guiskin = skin;
        Add<GSDSplineC>("GSDSplineC");
        Add<GSDSplineF>("GSDSplineF");
        Add<GSDSplineI>("GSDSplineI");
        Add<GSDSplineN>("GSDSplineN");
    }

    static Transform Driven() => Object.FindObjectOfType<RCCCarCamera>().playerCar;

    static void Frames(float seconds, Action beforeEach = null)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++)
        {
            beforeEach?.Invoke();
            Engine.Frame();
        }
    }

    /// <summary>Plays one command of README.md's table.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "tap":
                Engine.Tap = (Number(1), Number(2));
                Engine.Frame();
                break;
            case "wait":
                Frames(Number(1));
                break;
            case "drive":
                Driven().GetComponent<RCC_CarControllerV3>().askedSpeed = Number(1);
                Engine.Frame();
                break;
            case "park":
                // Sends OnTriggerStay to the spot before every frame of the command with no
                // overlap test, so the driven vehicle counts as inside wherever it is. In Unity,
                // physics sends it only while the colliders overlap.
                Frames(Number(1), () => Engine.Send(Object.FindObjectOfType<HpController>().gameObject, "OnTriggerStay", Driven().GetComponent<Collider>()));
                break;
            case "hit":
                Engine.Send(Driven().gameObject, "OnCollisionEnter", new Collision { gameObject = GameObject.Find("Obstacle") });
                Engine.Frame();
                break;
            case "enter":
                Engine.Send(Object.FindObjectOfType<Trigger2>().gameObject, "OnTriggerEnter", Driven().GetComponent<Collider>());
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                // Any other word calls the public method of that name on the first behaviour that
                // declares it, with the remaining words parsed as booleans. A Unity UI button
                // calls only the target it is wired to.
                Click(words[0], words.Skip(1).Select(bool.Parse).Cast<object>().ToArray());
                break;
        }
    }

    /// <summary>A UI button wired to the public method NAME of a behaviour in the scene.</summary>
    static void Click(string name, object[] arguments)
    {
        MonoBehaviour target = Engine.Behaviours.FirstOrDefault(b => b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
        if (target == null)
        {
            Console.WriteLine("no button '" + name + "' in this scene");
            return;
        }
        Engine.Send(target, name, arguments);
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene + ", time scale " + Time.timeScale);
        Console.WriteLine("objects: " + string.Join(", ", Engine.Active.Where(o => o.transform.hideFlags != HideFlags.HideInHierarchy).Select(o => o.name)));
        Text text = Object.FindObjectOfType<Text>();
        if (text)
            Console.WriteLine("text: " + text.text);
        Engine.Drawn.ForEach(drawn => Console.WriteLine("gui: " + drawn));
        Slider health = Object.FindObjectOfType<Slider>();
        if (health)
            Console.WriteLine("health: " + health.value.ToString("0.##", CultureInfo.InvariantCulture));
        RCCCarCamera chase = Object.FindObjectOfType<RCCCarCamera>();
        if (chase)
            Console.WriteLine(FormattableString.Invariant($"camera: following {chase.playerCar.gameObject.name}, field of view {chase.GetComponent<Camera>().fieldOfView:0.#}, yaw {chase.transform.eulerAngles.y:0}"));
    }
}

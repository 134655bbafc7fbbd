// The host's part, which Unity plays in the game: Scene builds the one gameplay scene that the
// scripts expect, wired as the editor would, and plays a level as a player would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds every object with Make under a named parent, so Path gives each one a slash-joined name
/// such as "Crane/sack/sack_0". Act turns one command-line word into a trigger, a button press, a
/// reset or a slider value. Play runs frames, and Changes reports what differs from the last
/// report.
/// </summary>
public class Scene
{
    /// <summary>
    /// Each of these words makes a trigger zone with that tag at the player's position. The one
    /// exception is "Item" while the crane is the player, which uses the first active sack instead.
    /// </summary>
    public static readonly string[] Tags = { "Item", "park", "late", "cem", "last", "cons", "water" };
    /// <summary>
    /// Used only in the usage message. "SLIDER=VALUE" is a pattern, not a word: the last branch of
    /// Act matches it.
    /// </summary>
    public static readonly string[] Actions = Tags.Concat(new[] { "exit", "pick", "drop", "reset", "SLIDER=VALUE" }).ToArray();
    /// <summary>
    /// Keyed by the names in the constructor's slider loop, which are also the only names accepted
    /// left of "=" in Act.
    /// </summary>
    readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();
    /// <summary>
    /// Last reported state for each object path, so Changes lists only differences from it.
    /// </summary>
    readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    readonly List<GameObject> vehicles = new List<GameObject>();
    GameObject Truck_r1, player;
    /// <summary>
    /// The collider of the last zone action, which "exit" sends again. It stays null until a zone
    /// action has run.
    /// </summary>
    Collider zone;
    /// <summary>
    /// Counter that gives each new zone its own name, and so its own path in Changes.
    /// </summary>
    int zones;
    public PickDrop crane;
    public Resetter resetter;

    /// <summary>
    /// Wires every script's fields, then takes a baseline with Changes before the first Play.
    /// Because of that, the start report lists only what the scripts changed during those frames.
    /// </summary>
    public Scene(int level)
    {
        // Runs before anything is made, dropping objects, coroutines and the clock left from an
        // earlier Scene.
        PlayerLoop.Clear();
        Make("GameManager").AddComponent<GameManager>().CurrentLevel = level;
        Fader fader = Make("Fader").AddComponent<Fader>();
        fader.overlay = fader.gameObject.AddComponent<CanvasGroup>();
        GameObject cam = Make("Camera");
        cam.AddComponent<RCC_Camera>();

        GameObject canvas = Make("Canvas");
        CanvasPanel panel = canvas.AddComponent<CanvasPanel>();
        panel.slide = Group("slide", canvas);
        Button pick = Make("Pick", canvas).AddComponent<Button>();
        Button drop = Make("Drop", canvas).AddComponent<Button>();
        // Both crane buttons start off, so "pick" and "drop" do nothing until something makes them
        // interactable.
        pick.interactable = drop.interactable = false;
        foreach(string name in new[] { "arm_sliding", "s", "s_1", "s_2", "s_3" })
        {
            sliders[name] = Make(name, canvas).AddComponent<Slider>();
            // Every slider starts at 0.5.
            sliders[name].value = 0.5f;
        }

        Cra_Truck levels = Make("Cra_Truck").AddComponent<Cra_Truck>();
        // The only vehicle built active here, so it is also the fallback player.
        Truck_r1 = Vehicle("Truck_r1", true);
        OverGames overGames = Truck_r1.AddComponent<OverGames>();
        overGames.Truck_r1 = Truck_r1;
        overGames.Truck_r2 = Vehicle("Truck_r2");

        levels.Crane = Vehicle("Crane");
        crane = levels.Crane.AddComponent<PickDrop>();
        crane.btn_pic = pick;
        crane.btn_drop = drop;
        // Placed 10 units along x from the crane.
        crane.part = Make("part", levels.Crane, new Vector3(10, 0, 0));
        Group("part", crane.part);
        crane.Crane = levels.Crane;
        crane.Crane_2 = Vehicle("Crane_2");
        crane.sack = Make("sack", levels.Crane);
        // Each of the three sacks gets the Item tag, a collider, a minimap item and a marker
        // child.
        foreach(GameObject sack in Group("sack", crane.sack))
        {
            sack.tag = "Item";
            sack.AddComponent<Collider>();
            sack.AddComponent<bl_MiniMapItem>();
            Make("marker", sack);
        }
        // Resetter sits on the arm_sliding slider's own object.
        resetter = sliders["arm_sliding"].gameObject.AddComponent<Resetter>();
        resetter.arm_sliding = sliders["arm_sliding"];
        resetter.s = sliders["s"];
        resetter.s_1 = sliders["s_1"];
        resetter.s_2 = sliders["s_2"];
        resetter.s_3 = sliders["s_3"];
        resetter.Truck = Make("Truck", levels.Crane);
        Group("leg", resetter.Truck);
        resetter.Crane = levels.Crane;
        resetter.based = Make("based", levels.Crane);
        resetter.rotater = Make("rotater", levels.Crane);
        resetter.arm = Make("arm", levels.Crane);
        resetter.pil = Make("pil", levels.Crane, new Vector3(0, 2, 0));
        resetter.to = Make("to", levels.Crane, new Vector3(0, 4, 0)).transform;
        resetter.from = Make("from", levels.Crane).transform;
        resetter.hook = Make("hook", levels.Crane, new Vector3(0, 5, 0));
        resetter.too = Make("too", levels.Crane, new Vector3(0, 10, 0)).transform;
        resetter.frooom = Make("frooom", levels.Crane, new Vector3(0, 1, 0)).transform;

        // Both delivery trucks share the panel's first slide child, "Canvas/slide/slide_0".
        levels.Truck = Delivery("Truck", cam, panel.slide[0]);
        levels.Truck_2 = Delivery("Truck_2", cam, panel.slide[0]);

        levels.Cement_emiter = Vehicle("Cement_emiter");
        PathMaker path = levels.Cement_emiter.AddComponent<PathMaker>();
        path.sand = Make("sand", levels.Cement_emiter);
        Group("sand", path.sand);
        path.sand_orignal = Make("sand_orignal");
        path.milling = levels.Cement_emiter;
        path.milling_new = Vehicle("Cement_emiter_wreck");
        path.cube = Make("cube");
        path.cube.AddComponent<Rigidbody>();
        path.dummy = Make("dummy", levels.Cement_emiter, new Vector3(0, 2, 2)).transform;
        path.cam = cam;

        levels.Buldozer = Vehicle("Buldozer");
        RollerCoster roller = levels.Buldozer.AddComponent<RollerCoster>();
        roller.tiles = Make("tiles", levels.Buldozer);
        Group("tile", roller.tiles);
        roller.roller = levels.Buldozer;
        roller.roller_2 = Vehicle("Buldozer_wreck");

        levels.Maker = Vehicle("Maker");
        Roadmaker road = levels.Maker.AddComponent<Roadmaker>();
        road.Road = Make("Road", levels.Maker);
        // Road pieces, and the Maker's sand pieces below, start inactive.
        Group("Road", road.Road, false);
        road.sand = Make("sand", levels.Maker);
        Group("sand", road.sand, false);
        road.roller_1 = levels.Maker;
        road.rooler_2 = Vehicle("Maker_wreck");

        // List order matters: Act takes the first active vehicle in it as the player. Truck_r1 and
        // the wrecks are not in the list.
        vehicles.AddRange(new[] { levels.Crane, levels.Truck, levels.Cement_emiter, levels.Truck_2, levels.Buldozer, levels.Maker });
        Changes();
        Play();
    }

    /// <summary>
    /// Builds an inactive delivery truck and its wreck, named like "Truck_wreck". The truck gets
    /// three "place" children 20 units along x, three sacks under sack_2, and an inactive cement
    /// child. Truck, Truck_1 and Truck_final all hold this same object.
    /// </summary>
    GameObject Delivery(string name, GameObject cam, GameObject slide)
    {
        GameObject truck = Vehicle(name);
        CollisionDetection delivery = truck.AddComponent<CollisionDetection>();
        delivery.sacks = Make("sacks", truck, new Vector3(20, 0, 0));
        Group("place", delivery.sacks);
        delivery.sack_2 = Make("sack_2", truck, new Vector3(0, 1, 0));
        Group("sack", delivery.sack_2);
        delivery.cam = cam;
        delivery.slide = slide;
        delivery.Truck = delivery.Truck_1 = delivery.Truck_final = truck;
        delivery.Trcuk_new = Vehicle(name + "_wreck");
        delivery.cement = Make("cement", truck, default, false);
        return truck;
    }

    /// <summary>
    /// Inactive unless asked otherwise. Every vehicle carries a car controller and a Rigidbody,
    /// whose states State reports.
    /// </summary>
    static GameObject Vehicle(string name, bool active = false)
    {
        GameObject vehicle = Make(name, null, default, active);
        vehicle.AddComponent<RCC_CarControllerV3>();
        vehicle.AddComponent<Rigidbody>();
        return vehicle;
    }

    /// <summary>
    /// The position is set after parenting, so `at` is relative to the parent, or the world
    /// position when there is none. Activation is applied last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 at = default, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = at;
        gameObject.SetActive(active);
        return gameObject;
    }

    // Three children, two units apart in a row.
    static GameObject[] Group(string name, GameObject parent, bool active = true)
    {
        // For example, Group("sack", p) gives sack_0, sack_1 and sack_2 at local x 0, 2 and 4.
        return Enumerable.Range(0, 3).Select(i => Make(name + "_" + i, parent, new Vector3(2 * i, 0, 0), active)).ToArray();
    }

    // The player drives the vehicle that Cra_Truck turned on, else Truck_r1.
    public void Act(string action)
    {
        // Chosen once, at the first call: ??= keeps this player even if the scripts switch
        // vehicles later.
        player ??= vehicles.FirstOrDefault(v => v.activeSelf) ?? Truck_r1;
        // Used only by the slider branch. "s=1=2" splits into three parts and ends in the error.
        string[] setting = action.Split('=');
        if(Tags.Contains(action))
        {
            // For the crane, an Item zone is the next sack to pick.
            Transform sacks = crane.sack.transform;
            // With no active sack left, this gives null and the code falls back to a new Item zone
            // at the player.
            GameObject sack = action == "Item" && player == crane.gameObject
                ? Enumerable.Range(0, sacks.childCount).Select(i => sacks.GetChild(i).gameObject).FirstOrDefault(g => g.activeSelf) : null;
            // Zone makes a new object each time, so each zone action adds a line to the next
            // report.
            zone = (sack ?? Zone(action)).GetComponent<Collider>();
            // Stands in for the physics trigger: the player's scripts get OnTriggerEnter with this
            // collider.
            player.SendMessage("OnTriggerEnter", zone);
        }
        else if(action == "exit")
        {
            // Pairs with the latest zone action only, since each zone action replaces the stored
            // collider.
            player.SendMessage("OnTriggerExit", zone);
        }
        // A button acts only when interactable.
        else if(action == "pick")
        {
            if(crane.btn_pic.interactable)
            {
                crane.Pick();
            }
        }
        else if(action == "drop")
        {
            if(crane.btn_drop.interactable)
            {
                crane.Drop();
            }
        }
        else if(action == "reset")
        {
            resetter.Reset();
        }
        else if(setting.Length == 2 && sliders.ContainsKey(setting[0]) && float.TryParse(setting[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
        {
            sliders[setting[0]].value = value;
        }
        else
        {
            // Main catches this, prints the usage and stops with exit code 2. Later actions do not
            // run.
            throw new ArgumentException("unknown action: " + action);
        }
    }

    /// <summary>
    /// The first water zone, for example, is "water_zone_1", placed where the player stands now.
    /// Like the sacks, it carries a Collider and a bl_MiniMapItem.
    /// </summary>
    GameObject Zone(string tag)
    {
        GameObject zone = Make(tag + "_zone_" + ++zones, null, player.transform.position);
        zone.tag = tag;
        zone.AddComponent<Collider>();
        zone.AddComponent<bl_MiniMapItem>();
        return zone;
    }

    // About 5 s of frames: long enough for the scripts' coroutines to end.
    public void Play(float seconds = 5)
    {
        // With the 0.02 s frame, the default 5 s plays 250 frames.
        PlayerLoop.Run(seconds);
    }

    public GameObject Find(string path)
    {
        // Includes inactive objects. First throws InvalidOperationException when no path matches.
        return Object.FindObjectsOfType<GameObject>(true).First(g => Path(g) == path);
    }

    // Each object whose state changed since the last call, with its new state.
    public List<string> Changes()
    {
        // Each state lists on or off, the tag when not Untagged, the world position and rotation,
        // then each component's text in component order. Empty parts are dropped.
        List<string> lines = new List<string>();
        foreach(GameObject g in Object.FindObjectsOfType<GameObject>(true))
        {
            string path = Path(g);
            string state = string.Join(", ", new[] { g.activeSelf ? "on" : "off", g.CompareTag("Untagged") ? "" : "tag " + g.tag, "at " + g.transform.position, "rotation " + g.transform.rotation.eulerAngles }
                .Concat(g.GetComponents<Component>().Select(State)).Where(s => s != ""));
            // Objects not seen before are always listed. Objects that have gone leave no line.
            if(!shown.TryGetValue(path, out string last) || last != state)
            {
                lines.Add(path + ": " + state);
            }
            // Stored whether or not it was listed, so an unchanged object stays quiet next time.
            shown[path] = state;
        }
        return lines;
    }

    /// <summary>
    /// Only these component types add text. Camera distance, overlay alpha, slider value and button
    /// state always appear. The others appear only when they differ from their default-looking
    /// state.
    /// </summary>
    static string State(Component component) => component switch
    {
        Collider zone => zone.enabled ? "" : "collider off",
        Rigidbody body => body.isKinematic ? "kinematic" : "",
        RCC_CarControllerV3 car => car.canControl ? "" : "no control",
        RCC_Camera cam => "distance " + cam.TPSDistance,
        bl_MiniMapItem item => item.hidden ? "icon hidden" : "",
        CanvasGroup overlay => "alpha " + overlay.alpha.ToString("F2", CultureInfo.InvariantCulture),
        Slider slider => "value " + slider.value.ToString(CultureInfo.InvariantCulture),
        Button button => button.interactable ? "interactable" : "not interactable",
        _ => ""
    };

    /// <summary>
    /// Recursive: a root object gives just its name, and a child of Crane/sack gives
    /// "Crane/sack/sack_0".
    /// </summary>
    static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
}

public static class Program
{
    /// <summary>
    /// The first argument is the level, and each later one is an action. Each action runs, then 5 s
    /// of frames play, then a report prints. Returns 0, or 2 for a bad level or an unknown action.
    /// </summary>
    public static int Main(string[] args)
    {
        // Any non-integer level gives the usage message. The number itself is not range-checked
        // here.
        if(args.Length == 0 || !int.TryParse(args[0], out int level))
        {
            return Usage("usage: dotnet run --project example -- LEVEL ACTION...");
        }
        Console.WriteLine("== start");
        Scene scene = new Scene(level);
        Report(scene);
        foreach(string action in args.Skip(1))
        {
            Console.WriteLine("== " + action);
            try
            {
                scene.Act(action);
            }
            catch(ArgumentException e)
            {
                return Usage(e.Message);
            }
            scene.Play();
            Report(scene);
        }
        return 0;
    }

    static void Report(Scene scene)
    {
        // Reads the GameManager instance that the Scene constructor created.
        Console.WriteLine("tasks done: " + GameManager.Instance.tasksDone + ", level lost: " + (GameManager.Instance.levelLost ? "yes" : "no"));
        foreach(string line in scene.Changes())
        {
            Console.WriteLine("  " + line);
        }
    }

    /// <summary>
    /// Writes both lines to standard error and returns the exit code 2.
    /// </summary>
    static int Usage(string message)
    {
        Console.Error.WriteLine(message);
        Console.Error.WriteLine("actions: " + string.Join(", ", Scene.Actions));
        return 2;
    }
}

// The engine editor's part: the scenes and prefabs, built in code with just the objects and inspector
// values that the scripts look up. Art is blank: plain textures, default materials, silent clips.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are the parking levels that Program accepts by name. Each needs an entry in
    /// parking_starts, because parking reads that entry without a check.
    /// </summary>
    public static readonly string[] parking_scenes = { "unitycar222", "secondScene", "third" };

    /// <summary>
    /// Each name becomes a car prefab. Names missing from stats, such as bus, iveco and van3, all
    /// take the default row.
    /// </summary>
    static readonly string[] car_names = { "hummer", "porshe", "camry", "golf2", "bus", "civic", "ford", "iveco", "Nissan R34_2", "vw", "Z4",
        "gs", "m5", "e63", "rav4", "ford2", "rover", "old_car", "X5", "van3", "corvette", "G" };

    // max_speed (spcification adds 60 at start), steering, price, horse power; other cars get the last row.
    static readonly Dictionary<string, int[]> stats = new Dictionary<string, int[]>
    {
        ["camry"] = new[] { 130, 50, 5000, 180 }, ["golf2"] = new[] { 135, 55, 6000, 150 }, ["civic"] = new[] { 140, 60, 3000, 200 },
        ["Nissan R34_2"] = new[] { 160, 65, 8000, 280 }, ["Z4"] = new[] { 165, 70, 10000, 300 }, ["gs"] = new[] { 170, 60, 12000, 310 },
        ["m5"] = new[] { 180, 65, 15000, 400 }, ["e63"] = new[] { 185, 65, 18000, 450 }, ["rover"] = new[] { 150, 45, 9000, 300 },
        ["X5"] = new[] { 160, 50, 14000, 350 }, ["corvette"] = new[] { 195, 70, 22000, 480 }, ["G"] = new[] { 175, 55, 25000, 420 },
        [""] = new[] { 110, 40, 5000, 150 },
    };

    // Each car model shares one paint material, as a prefab shares its material asset.
    static readonly Dictionary<string, Material> paint = new Dictionary<string, Material>();

    /// <summary>
    /// Each level's start position and its heading in degrees about y; parking derives the bay and
    /// every other object from these two values.
    /// </summary>
    static readonly Dictionary<string, (Vector3 start, float yaw)> parking_starts = new Dictionary<string, (Vector3, float)>
    {
        ["unitycar222"] = (new Vector3(135.84f, 0.76f, 73.499f), 256.3f),
        ["secondScene"] = (new Vector3(140.943f, 1.464f, 109.8126f), 180f),
        ["third"] = (new Vector3(704.84f, 87.39036f, 927.9099f), 320.3f),
    };

    /// <summary>A fresh engine with every scene and prefab registered and the preferences read from prefs_path.</summary>
    public static void Setup(string prefs_path)
    {
        // The game's assembly is passed so that Reset puts the static fields of its scripts, such
        // as those of ApplicationModel, back to their starting values on every Setup.
        EngineHost.Reset(prefs_path, typeof(game_controller).Assembly);
        // A new Setup makes new paint materials instead of reusing those of an earlier Setup.
        paint.Clear();
        EngineHost.RegisterScene("traffic", traffic);
        // The foreach variable is fresh in each pass, so each lambda builds its own level rather
        // than the last one.
        foreach (string scene in parking_scenes) EngineHost.RegisterScene(scene, () => parking(scene));
        foreach (string name in car_names) EngineHost.RegisterPrefab(name, () => car(name));
        // The road parts part1 to part10 and these traffic model names load as empty objects that
        // carry only their name.
        foreach (string name in Enumerable.Range(1, 10).Select(i => "part" + i).Concat(new[] { "SUV", "Taxi", "Saloon", "CopCar", "Coupe", "Pickup_Truck" }))
            EngineHost.RegisterPrefab(name, () => new GameObject(name));
        // Resources.Load of skidmarks gives an object with the Skidmarks component, which both
        // kinds of scene read.
        EngineHost.RegisterPrefab("skidmarks", () => new GameObject("skidmarks").AddComponent<Skidmarks>().gameObject);
        EngineHost.RegisterPrefab("Mini Cooper", mini_cooper);
        // A registered asset comes back from Resources.Load as this one instance; having no
        // factory, it is never rebuilt.
        EngineHost.RegisterAsset("Fonts/comic", new Font());
    }

    /// <summary>
    /// This runs once for the loaded prefab, again for each Instantiate of it, and directly for the
    /// player's car in a parking level.
    /// </summary>
    static GameObject car(string name)
    {
        // An unknown name takes the row under the empty key: car("bus") gets max_speed 110,
        // steering 40, price 5000 and maxPower 150.
        int[] s = stats.TryGetValue(name, out int[] found) ? found : stats[""];
        var car = new GameObject(name);
        car.AddComponent<Rigidbody>();
        car.AddComponent<CarDynamics>();
        car.AddComponent<Drivetrain>().maxPower = s[3];
        car.AddComponent<Axles>();
        car.AddComponent<SoundController>();
        var spec = car.AddComponent<spcification>();
        spec.max_speed = s[0];
        spec.steering = s[1];
        spec.price = s[2];
        // Only the camry starts as bought.
        spec.isBought = name == "camry";
        // The first car of a model makes its material and stores it, and every later one, prefab
        // or clone, gets that same instance. A colour set on it therefore shows on every car of
        // that model.
        spec.car_mat = paint.TryGetValue(name, out Material m) ? m : paint[name] = new Material();
        // Both fields hold one and the same clip.
        spec.engineThrottle = spec.no_engineThrottle = new AudioClip();
        car.AddComponent<MobileCarController>();
        car.AddComponent<MouseCarController>();
        car.AddComponent<AxisCarController>();
        // Body length is 10 for bus and iveco, 5.5 for vw, rav4 and van3, and 4.4 for the rest;
        // the collider is 2 wide and 1.4 high.
        float length = name == "bus" || name == "iveco" ? 10f : name == "vw" || name == "rav4" || name == "van3" ? 5.5f : 4.4f;
        child(car, "Collider").AddComponent<BoxCollider>().size = new Vector3(2f, 1.4f, length);
        // The body renders with the shared paint, so a colour set on spec.car_mat shows on this
        // car.
        child(car, "body").AddComponent<Renderer>().material = spec.car_mat;
        child(car, "driver_view").tag = "Fixed_Camera_Driver_View";
        return car;
    }

    static GameObject mini_cooper()
    {
        // Mini Cooper is not in stats, so it gets the default row and a paint of its own, plus a
        // dashboard and four Wheel children under Wheels.
        GameObject mini = car("Mini Cooper");
        child(mini, "DashBoard");
        GameObject wheels = child(mini, "Wheels");
        foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRR", "WheelRL" }) child(wheels, wheel).AddComponent<Wheel>();
        return mini;
    }

    /// <summary>The traffic game: everything hangs off the main camera's scripts.</summary>
    static void traffic()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<FlareLayer>();
        var game = camera.AddComponent<game_controller>();
        var traffic = camera.AddComponent<traffic_car>();
        var settings = camera.AddComponent<show_settings>();
        camera.AddComponent<CarCameras>();
        camera.AddComponent<appodeal_show>();

        // The road: parts 500 apart, the trigger that moves them on, the destroyers across all four lanes.
        game.allParts = Enumerable.Range(1, 7).Select(i => place(new GameObject("part" + i), new Vector3(0f, 0f, (i - 2) * 500f))).ToArray();
        // The seven parts stand at z -500, 0, 500 and so on up to 2500. parts2 holds the first two
        // (-500 and 0), and parts1 holds the five from 500 on.
        game.parts2 = game.allParts.Take(2).ToArray();
        game.parts1 = game.allParts.Skip(2).ToArray();
        // part8 to part10 are made but not placed here.
        game.parts3 = Enumerable.Range(8, 3).Select(i => new GameObject("part" + i)).ToArray();
        // The next_part trigger is 40 wide, 20 high and 1 deep; the two destroyers are 30 wide and
        // are placed at the origin here.
        game.triger = box("next_part", new Vector3(0f, 1f, 0f), new Vector3(40f, 20f, 1f), true);
        game.destroyer = box("destroyer", Vector3.zero, new Vector3(30f, 10f, 2f), true);
        game.destroyer2 = box("destroyer2", Vector3.zero, new Vector3(30f, 10f, 2f), true);

        // The touch HUD: GUIS stands at x 5.5, so the local x values that the run gives its buttons fall on the screen.
        game.GUIS = place(new GameObject("GUIS"), new Vector3(5.5f, 0f, 0f));
        // With GUIS at x 5.5 and its scale left alone, the local x values put gas at 0.88, brake
        // at 0.7, left at 0.08 and right at 0.29.
        game.gas = touch_button(game.GUIS, "throtle_button", -4.62f, 0.12f, 0.08f, 0.18f);
        game.brake = touch_button(game.GUIS, "brake", -4.8f, 0.12f, 0.08f, 0.18f);
        game.left = touch_button(game.GUIS, "left_gui", -5.42f, 0.12f, 0.1f, 0.18f);
        game.right = touch_button(game.GUIS, "right_gui", -5.21f, 0.12f, 0.1f, 0.18f);
        game.horn_texture = touch_button(game.GUIS, "horn", -4.62f, 0.45f, 0.08f, 0.14f);
        game.slow_down = touch_button(game.GUIS, "slow_down", -5.42f, 0.45f, 0.08f, 0.14f);
        // These fields point to the same objects as gas, left and right, not to copies.
        game.throtle_button = game.gas.gameObject;
        game.left_gui = game.left.gameObject;
        game.right_gui = game.right.gameObject;
        // fading has no parent and covers the whole screen, centre 0.5, size 1 by 1; it starts
        // fully clear.
        game.fading = touch_button(null, "fading", 0.5f, 0.5f, 1f, 1f);
        game.fading.color = Color.clear;

        // Each word becomes a child button: next calls input_button("next"), and previous calls it
        // with "previous".
        game.next_prev = menu("next_prev", game, "next", "previous");
        game.pause_button = menu("pause_button", game, "pause");
        // HideMenu deactivates the menu's children, so the pause button starts hidden.
        game.pause_button.GetComponent<CircularMenu>().HideMenu(false);
        // menu_button and result_button get no buttons of their own.
        game.menu_button = menu("menu_button", game);
        game.result_button = menu("result_button", game);
        game.toFollow = new GameObject("toFollow");
        game.sun = new GameObject("sun");
        game.light_car = new GameObject("light_car");
        game.light_car.AddComponent<Light>().enabled = false;
        game.text_3d = new GameObject("text_3d");
        game.horn_parent = new GameObject("horn_parent");
        // Resources.Load builds the skidmarks prefab on first use and returns that same object
        // afterwards, until the next Setup.
        game.skidmarks = ((GameObject)Resources.Load("skidmarks")).GetComponent<Skidmarks>();
        game.horn_sound_clip = new AudioClip();
        game.overtake_sound_clip = new AudioClip();
        game.textures_diff_color = Enumerable.Range(0, 7).Select(i => new Texture()).ToArray();

        traffic.number_off_all_car = 24;
        traffic.car_to_show_length = 12;
        traffic.number_of_road_car = 4;
        traffic.d1 = new GameObject("d1");
        traffic.d2 = new GameObject("d2");
        traffic.d3 = new GameObject("d3");
        traffic.d4 = new GameObject("d4");
        traffic.target1 = new GameObject("target1").transform;
        traffic.mc = new GameObject("mc").transform;
        traffic.colors = new[] { Color.white, Color.black, Color.red, Color.blue, Color.gray, Color.yellow, Color.green };
        traffic.Truck_mat = new Material();

        settings.style = new GUISkin();
        settings.road_mat = new Material();
        settings.road_mat_desert = new Material();
        settings.width = 150;
        settings.height = 130;
        settings.vSbarValue = 135;
        // Once the fields above are set, any public Texture field that is still null on the three
        // scripts gets a blank texture.
        foreach (Component c in new Component[] { game, traffic, settings }) blank_textures(c);

        // Scenery: two trains that start again at their end marker, and a group whose objects hide during a run.
        var (train, start, end) = rail("train", -20f);
        // Each train is given the marker it starts from and the trigger it ends at.
        var mover = train.AddComponent<moveTrain>();
        mover.init_place = start;
        mover.end = end;
        (train, start, end) = rail("desert_train", 20f);
        var desert_mover = train.AddComponent<move_train_desert_part>();
        desert_mover.init_place = start;
        desert_mover.end = end;
        // setfalse sits on the billboards group, which has one child row.
        child(new GameObject("billboards").AddComponent<setfalse>().gameObject, "billboard_row");
    }

    /// <summary>A parking level: the player's car at the start pose that its level gives it, a bay that it reaches by
    /// reversing, a parked car either side, and a zone ahead that puts the car back.</summary>
    static void parking(string scene)
    {
        // A scene missing from parking_starts throws KeyNotFoundException here.
        var (start, yaw) = parking_starts[scene];
        Quaternion turn = Quaternion.Euler(0f, yaw, 0f);
        // For secondScene, with yaw 180, ahead is (0, 0, -1), so the bay lies 9 behind the start,
        // at z 118.8126.
        Vector3 ahead = turn * Vector3.forward, right = turn * Vector3.right, bay = start - ahead * 9f;
        // The player's car is named player, which is not in stats, so it gets the default row and
        // a paint of its own, and it is not bought.
        GameObject player = place(car("player"), start);
        player.transform.rotation = turn;
        player.GetComponent<Drivetrain>().autoReverse = true;
        player.GetComponent<CarDynamics>().SetController("axis");
        player.AddComponent<for_trailer>();
        var level = player.AddComponent<newcolide2>();
        level.firtly = new GameObject("firtly");
        // The target stands 20 ahead of the bay, which is 11 ahead of the start.
        level.target = place(new GameObject("target"), bay + ahead * 20f).transform;
        level.target_2 = new GameObject("target_2").transform;
        level.text = new GameObject("text");
        level.text2 = new GameObject("text2");
        level.checker = new GameObject("checker");
        level.Col_detecter = new GameObject("Col_detecter");
        level.second_camera_change = new GameObject("second_camera_change");
        // What the level's other objects switch on later starts switched off.
        foreach (GameObject o in new[] { level.checker, level.Col_detecter, level.second_camera_change }) o.SetActive(false);
        // Seven small buttons run along the top at y 0.9, with x from 0.2 to 0.8 in steps of 0.1,
        // each 0.05 square.
        GUITexture[] changes = Enumerable.Range(0, 7).Select(i => touch_button(null, "change" + i, 0.1f * i + 0.2f, 0.9f, 0.05f, 0.05f)).ToArray();
        (level.change, level.change1, level.change2, level.change3, level.change4, level.change5, level.change6) =
            (changes[0], changes[1], changes[2], changes[3], changes[4], changes[5], changes[6]);
        level.engineThrottle = level.engineNoThrottle = new AudioClip();
        level.replay = new Texture2D();
        level.skidmarks = ((GameObject)Resources.Load("skidmarks")).GetComponent<Skidmarks>();
        new GameObject("indicator").AddComponent<Light>();

        // Cube1 and Cube2 at the bay's far end, Cube3 and Cube4 at its mouth; Cube2 and Cube3 on the right.
        for (int i = 1; i <= 4; i++)
            box("Cube" + i, bay + right * (i == 2 || i == 3 ? 0.6f : -0.6f) + ahead * (i <= 2 ? -1.6f : 1.6f), new Vector3(0.4f, 2f, 0.4f), true);
        // Two solid boxes the size of a 4.4-long car stand 7 to the right and 7 to the left of the
        // bay, turned like the player's car.
        box("parked_right", bay + right * 7f, new Vector3(2f, 1.4f, 4.4f), false).transform.rotation = turn;
        box("parked_left", bay - right * 7f, new Vector3(2f, 1.4f, 4.4f), false).transform.rotation = turn;
        // The zone that puts the car back is a trigger 25 ahead of the start, 12 wide.
        box("restrict", start + ahead * 25f, new Vector3(12f, 6f, 2f), true).transform.rotation = turn;
        // Only the third level gets the Scania Trailer, a bare object with a Rigidbody.
        if (scene == "third") new GameObject("Scania Trailer").AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Returns the same object so that calls can be chained.
    /// </summary>
    static GameObject place(GameObject o, Vector3 position)
    {
        o.transform.position = position;
        return o;
    }

    /// <summary>
    /// Makes a named object under parent; its position is left unset.
    /// </summary>
    static GameObject child(GameObject parent, string name)
    {
        var o = new GameObject(name);
        o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>
    /// A bare object whose BoxCollider gives it its size; with trigger set it is a zone rather than
    /// a solid.
    /// </summary>
    static GameObject box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        var box = place(new GameObject(name), position).AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box.gameObject;
    }

    static GUITexture touch_button(GameObject parent, string name, float x, float y, float width, float height)
    {
        // A null parent, tested through Object's bool conversion, gives a top-level object, so its
        // localPosition is then its world position.
        var o = parent ? child(parent, name) : new GameObject(name);
        o.transform.localPosition = new Vector3(x, y, 0f);
        // Width and height are carried in the scale, and the texture is blank.
        o.transform.localScale = new Vector3(width, height, 1f);
        var texture = o.AddComponent<GUITexture>();
        texture.texture = new Texture2D();
        return texture;
    }

    /// <summary>A menu whose buttons call input_button with their word, as the scene wired them.</summary>
    static GameObject menu(string name, game_controller game, params string[] words)
    {
        var o = new GameObject(name);
        o.AddComponent<CircularMenu>();
        // Each pass has its own word, so each listener calls input_button with the word of its own
        // button.
        foreach (string word in words) child(o, word).AddComponent<Button>().onClick.AddListener(() => game.input_button(word));
        return o;
    }

    /// <summary>A train that runs along the road's direction (its local -y) and the markers it starts at and ends at.</summary>
    static (GameObject train, GameObject start, GameObject end) rail(string name, float x)
    {
        // The start marker sits at z -400, the end trigger at z 400 and the train at z -300, all 2
        // up at the given x.
        GameObject start = place(new GameObject(name + "_start"), new Vector3(x, 2f, -400f));
        GameObject end = box(name + "_end", new Vector3(x, 2f, 400f), new Vector3(10f, 10f, 2f), true);
        GameObject train = box(name, new Vector3(x, 2f, -300f), new Vector3(3f, 20f, 3f), false);
        train.transform.eulerAngles = new Vector3(-90f, 0f, 0f);
        // A kinematic body, so the train moves by its script and not by forces.
        train.AddComponent<Rigidbody>().isKinematic = true;
        return (train, start, end);
    }

    static void blank_textures(Component c)
    {
        // GetFields with no flags lists the public fields; only those of a Texture type that are
        // still null get filled.
        foreach (FieldInfo f in c.GetType().GetFields())
            if (typeof(Texture).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null) f.SetValue(c, new Texture2D());
    }
}

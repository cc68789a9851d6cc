// The host's stand-in for the game's scene files, which are not written: for each build index a
// builder creates in code the objects that the scripts of that scene hold in fields or look up,
// with the names, tags, layers and children that the code uses. Prefabs wait under an inactive holder.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders take no arguments: each creates its objects in the current scene and fills the public
/// fields of the game's scripts directly, so a field not set here keeps its default.
/// </summary>
public static class Scenes
{
    /// <summary>The layer of the parking boxes, the only one in the sensors' mask.</summary>
    const int ParkLayer = 8;

    public static void Register()
    {
        // Build index 0 is the one Host.Start loads first.
        Player.AddScene(0, "main menu", MainMenu);
        Player.AddScene(1, "garage", Garage);
        Player.AddScene(2, "open area", OpenArea);
    }

    /// <summary>
    /// The parent is set before the active flag. Because the parent setter keeps the world
    /// position, a child made here sits at the world origin until Place sets its local position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Returns the new component, not its object; callers reach the object through gameObject.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Sets the position relative to the parent and returns the object, so calls can be nested.
    /// </summary>
    static GameObject Place(GameObject target, float x, float y, float z)
    {
        target.transform.localPosition = new Vector3(x, y, z);
        return target;
    }

    static GameObject Tagged(GameObject target, string tag)
    {
        target.tag = tag;
        return target;
    }

    /// <summary>
    /// The collider keeps its default center of zero, so the box is centered on the object.
    /// </summary>
    static void Box(GameObject target, float x, float y, float z) => target.AddComponent<BoxCollider>().size = new Vector3(x, y, z);

    static void MainMenu()
    {
        var canvas = Make("Canvas");
        var menu = canvas.AddComponent<menu_pannl_manager>();
        var levelButton = canvas.AddComponent<level_btn>();
        // Both menu scripts share one AudioSource and one clip.
        menu.sound = levelButton.sound = canvas.AddComponent<AudioSource>();
        menu.buttonClick = levelButton.button_Click = new AudioClip("button click");
        menu.startMen_panl = Make("start menu", canvas);
        menu.LockImage = Make("LockImage", menu.startMen_panl);
        // The settings and level list panels start hidden, and so do level pages 2 and 3.
        menu.setting_panl = Make("settings", canvas, false);
        menu.soundtogglecheck = Make<Toggle>("sound toggle", menu.setting_panl);
        menu.musictogglecheck = Make<Toggle>("music toggle", menu.setting_panl);
        menu.volumeScroll = Make<Slider>("volume slider", menu.setting_panl);
        menu.bgMusic = Make("music");
        menu.levels_pannl = Make("level list", canvas, false);
        var pages = new[] { Make("page 1", menu.levels_pannl), Make("page 2", menu.levels_pannl, false), Make("page 3", menu.levels_pannl, false) };
        menu.levels_pannl_1 = pages[0];
        menu.levels_pannl_2 = pages[1];
        menu.levels_pannl_3 = pages[2];
        for (int n = 1; n <= 35; n++)
        {
            // (n - 1) / 12 puts 12 buttons on each page: levels 1 to 12 on page 1, 13 to 24 on
            // page 2, and 25 to 35, eleven of them, on page 3. Each button is tagged levels and
            // holds an Image child and a hidden Text child showing its number.
            var button = Tagged(Make("Level " + n, pages[(n - 1) / 12]), "levels");
            button.AddComponent<Button>();
            Make("Image", button);
            Make<Text>("Text", button, false).text = "" + n;
        }
    }

    /// <summary>A car: body box, Rigidbody and a parking sensor at each corner.</summary>
    static GameObject Car(string name, GameObject holder)
    {
        // Only the car body gets a collider, a 2 by 1 by 4 box, and the Rigidbody sits on the car
        // itself; the sensors have no collider.
        var car = Make(name, holder);
        car.AddComponent<Rigidbody>();
        Box(car, 2, 1, 4);
        car.AddComponent<collision_dead>();
        foreach (var (x, z) in new[] { (-0.8f, -1.8f), (0.8f, -1.8f), (-0.8f, 1.8f), (0.8f, 1.8f) })
        {
            // Sensors sit 0.8 to each side and 1.8 forward or back, inside the body box, whose
            // half sizes are 1 and 2. The mask 1 << 8 is 256, the bit of ParkLayer alone.
            Place(Make("sensor", car), x, 0, z).AddComponent<parking>().mask = 1 << ParkLayer;
        }
        return car;
    }

    /// <summary>GameManager's controls, panels and markers, and the background sound it finds by tag.</summary>
    static void Controls(GameManager manager, GameObject canvas)
    {
        manager.game_play_obj = Make("game play", canvas);
        manager.health_bar = Make<Image>("health bar", canvas).gameObject;
        manager.Gear = Make("gear", canvas, false);
        // The gear stick starts at value 1, under a gear panel that starts hidden.
        manager.gear = Make<Scrollbar>("gear stick", manager.Gear);
        manager.gear.value = 1;
        manager.BREAK_ACCELRTR = Make("brake accelerator", canvas);
        manager.pause_btn = Make("pause button", canvas);
        manager.steering = Make("steering", canvas);
        manager.pausePanl = Make("pause panel", canvas, false);
        manager.timeout_panl = Make("timeout panel", canvas, false);
        manager.Dead_panl = Make("dead panel", canvas, false);
        // The yellow marker starts shown and the green one hidden, both at the scene root.
        manager.newYellow = Make("yellow marker");
        manager.newGreen = Make("green marker", null, false);
        // No field points at this sound object; it is found only by its bgsound tag.
        Tagged(Make("background sound"), "bgsound").AddComponent<AudioSource>();
    }

    /// <summary>The texts and stars of the clear panel.</summary>
    static void Summary(calculateScore score, GameObject panel)
    {
        score.mission = Make<Text>("mission", panel);
        score.your_time = Make<Text>("your time", panel);
        score.bestTime = Make<Text>("best time", panel);
        score.total_time = Make<Text>("total time", panel);
        // The score text object carries both CountScoreToUser and a Text.
        score.scoreTextUser = Make<CountScoreToUser>("score text", panel);
        score.scoreTextUser.gameObject.AddComponent<Text>();
        // All three stars start hidden.
        score.star1 = Make("star 1", panel, false);
        score.star2 = Make("star 2", panel, false);
        score.star3 = Make("star 3", panel, false);
    }

    static void Garage()
    {
        // The holder is inactive, so prefab cars under it are left out of finds and physics.
        // Instantiate copies the source's own active flag, which is true, and places the clone at
        // the root, so clones are active.
        var prefabs = Make("prefabs", null, false);
        var cars = new[] { Car("player car", prefabs), Car("player car 2", prefabs) };
        // Only the two player cars get health; the parked car prefab is a bare object.
        foreach (var car in cars) car.AddComponent<health>();

        var levels = Make<level_manager>("level_manager");
        levels.gameObject.AddComponent<RCCResetScene>();
        levels.sound = levels.gameObject.AddComponent<AudioSource>();
        levels.button_Click = new AudioClip("button click");
        levels.LevelsOnEachFloor = 5;
        levels.cars = new[] { Make("parked car", prefabs) };
        levels.dummyCam = Make("dummy camera", null, false);
        levels.dummyCaRSET = Make("parked cars").transform;
        // Seven floors: these two arrays and places are all sized 7 and filled by the floor index.
        levels.prk_allLevels = new GameObject[7];
        levels.allDummyCars = new Transform[7];
        var places = new Transform[7];
        for (int floor = 0; floor < 7; floor++)
        {
            // Each floor sits 10 units above the last, so floor 3 is at y 30.
            float y = floor * 10;
            levels.prk_allLevels[floor] = Make("floor " + floor);
            for (int l = 0; l < 2; l++)
            {
                // Each floor has two layouts, both hidden; layout 0 puts its park spot at x 10 and
                // layout 1 at x -10.
                var layout = Make("layout " + l, levels.prk_allLevels[floor], false);
                float x = l == 0 ? 10 : -10;
                Place(Make("yellow park circle", layout), x, y, 5);
                Place(Make("green park circle", layout), x, y, 5);
                // The yellow circle, the green circle and the parkpoint share one spot. The
                // parkpoint alone is on ParkLayer, the only layer in the sensors' mask, and has a
                // thin 3 by 0.2 by 5 box.
                var point = Place(Tagged(Make("parkpoint", layout), "parkpoint"), x, y, 5);
                point.layer = ParkLayer;
                Box(point, 3, 0.2f, 5);
                // The wall, tagged wall, is a 20 by 2 by 1 box one unit above the floor at z 15.
                Box(Place(Tagged(Make("wall", layout), "wall"), 0, y + 1, 15), 20, 2, 1);
            }
            var slots = Make("slots " + floor);
            // Each floor has six slots at x -15, -9, -3, 3, 9 and 15, all at z -15.
            for (int s = 0; s < 6; s++) Place(Make("slot " + s, slots), 6 * s - 15, y, -15);
            levels.allDummyCars[floor] = slots.transform;
            // The car place is half a unit above the floor.
            places[floor] = Place(Make("place " + floor), 0, y + 0.5f, 0).transform;
        }
        // There is one barrier tagged openDead, at floor 0 height only.
        Box(Place(Tagged(Make("barrier"), "openDead"), -20, 0.5f, 0), 1, 1, 1);

        var canvas = Make("Canvas");
        // The manager and the timer start inactive, while the score and the spawner are active.
        var manager = Make<GameManager>("manager", null, false);
        Controls(manager, canvas);
        manager.level_clearPanl = Make("level clear panel", canvas, false);
        Make("clear buttons", canvas).AddComponent<button>();

        var clock = Make<timer>("timer", null, false);
        clock.levelManager = levels;
        clock.countDownText = Make<Text>("countdown", canvas);
        clock.min = Make<Text>("min", canvas);
        clock.sec = Make<Text>("sec", canvas);
        clock.BtryIndicator = Make<Image>("battery", canvas);
        // The battery's Animator and AudioSource start disabled.
        clock.BtryIndicator.gameObject.AddComponent<Animator>().enabled = false;
        clock.BtryIndicator.gameObject.AddComponent<AudioSource>().enabled = false;
        manager.timer_script = clock;

        var score = Make<calculateScore>("score");
        score.timer_script = clock;
        // The score gets the timer both as a script and as an object, but the manager only as an
        // object.
        score.timer = clock.gameObject;
        score.manager = manager.gameObject;
        score.gear = manager.Gear;
        score.step1_pannl = Make("step 1", canvas);
        score.step2_pannel = Make("step 2", canvas, false);
        score.step3_pannl = Make("step 3", canvas, false);
        score.step4_pannl = Make("step 4", canvas, false);
        score.SoundOn = Make<Image>("sound on", canvas);
        score.SoundOff = Make<Image>("sound off", canvas);
        Summary(score, manager.level_clearPanl);

        // The spawner gets the two player car prefabs, the seven places and the shared health bar,
        // timer, score and gear stick; level_manager reaches it through PlayerCarInst.
        var spawner = Make<car_instantiation>("car_instantiation");
        levels.PlayerCarInst = spawner;
        spawner.levelManager = levels;
        spawner.CAR = cars;
        spawner.dummy_places = places;
        spawner.HEALTH = manager.health_bar;
        spawner.TIMER_SCRIPT = clock;
        spawner.SCORE_SCRIPT = score;
        spawner.gear = manager.gear;
    }

    static void OpenArea()
    {
        var prefabs = Make("prefabs", null, false);

        var selector = Make<SceneSelector>("SceneSelector");
        selector.sound = selector.gameObject.AddComponent<AudioSource>();
        selector.button_click = new AudioClip("button click");
        var browser = Make("browser", selector.gameObject);
        selector.LevelName = Make<Text>("LevelName", browser);
        selector.SoundOn = Make<Image>("sound on", browser);
        selector.SoundOff = Make<Image>("sound off", browser);
        var main = Make("main panel", selector.gameObject);
        var buttons = Make("buttons", main);
        selector.NextButton = Make("Next", buttons);
        selector.PlayButton = Make("Play", buttons);
        selector.PreviousButton = Make("Previous", buttons);

        var stages = Make("stages");
        for (int n = 0; n < 50; n++)
        {
            // Fifty hidden stages, each with a carIP spot 10 units back and a parking point 10
            // units ahead.
            var stage = Make("stage " + n, stages, false);
            Place(Make("carIP", stage), 0, 0.5f, -10);
            // x cycles through -12, -6, 0, 6 and 12 with n % 5, and the turn cycles through 0, 45,
            // 90 and 135 degrees with n % 4; stage 7 gets x 0 and 135 degrees. Unlike the garage's
            // parkpoint, this point has no tag.
            var point = Place(Make("parking point", stage), 6 * (n % 5) - 12, 0, 10);
            point.transform.localRotation = Quaternion.Euler(0, 45 * (n % 4), 0);
            point.layer = ParkLayer;
            Box(point, 3, 0.2f, 5);
        }
        selector.allStages = stages.transform;

        // The controllers group starts inactive, so its GameManager, openLevelManager and
        // calculateScore are left out of finds until it is shown.
        var controllers = Make("GameControllers", null, false);
        var manager = Make<GameManager>("GameManager", controllers);
        var levels = Make<openLevelManager>("openLevelManager", controllers);
        var score = Make<calculateScore>("calculateScore", controllers);
        selector.GameControllers = controllers;
        selector.manager = levels;
        levels.getStage = stages;
        levels.cars = new[] { Car("open car", prefabs) };
        levels.sound = levels.gameObject.AddComponent<AudioSource>();
        // The level manager shares the selector's clip object.
        levels.button_click = selector.button_click;

        // The play canvas starts hidden and gets the same controls as the garage, so
        // manager.newYellow also becomes selector.myYllow.
        selector.GamePlayCanvas = Make("play canvas", null, false);
        Controls(manager, selector.GamePlayCanvas);
        selector.myYllow = manager.newYellow;
        // Here the clear panel hangs under the main panel, not under the play canvas.
        manager.level_clearPanl = Make("level clear panl", main, false);
        // The score shares the selector's sound images.
        score.SoundOn = selector.SoundOn;
        score.SoundOff = selector.SoundOff;
        Summary(score, manager.level_clearPanl);

        // The 200 by 1 by 200 box centered at y -0.5 has its top at y 0. The MeshCollider has no
        // shape in the physics code, so the box is what rays and contacts meet.
        selector.ground = Place(Make("ground"), 0, -0.5f, 0);
        selector.ground.AddComponent<MeshCollider>();
        Box(selector.ground, 200, 1, 200);
    }
}

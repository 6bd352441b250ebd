// The game's one scene, built in code: Unity's scene files are assets and are not written here.
// Art and sound are blank placeholders: a sprite is a size, a clip a name and a length.
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.Audio;
using OBTAVEL.IAP;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using B = ButtonController.Button;

public static class Scene
{
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
    static int layer;

    /// <summary>Starts the application over with a new scene; the first frame opens the menu.</summary>
    public static void Build(int seed)
    {
        // Everything that follows, including the random seeding and the clip cache, is set up
        // after this reset, so a second Build starts from an emptied loop rather than adding to
        // the old scene.
        EngineLoop.Reset();
        // Any random choice the game makes afterwards comes from this seed, so the same --seed
        // value gives the same sequence of draws from one run to the next.
        Random.InitState(seed);
        clips.Clear();
        // The settings object is replaced before any Clip call, because Clip adds each new clip to
        // the current settings' audio_library; cleared clips and fresh settings keep the cache and
        // the library matching.
        OBTAVELSettings.settings = new OBTAVELSettings();
        OBTAVELSettings.settings.click_btn_sound = Clip("click", 0.2f);
        // These voice clips are not assigned to any field here; they are kept only in the cache
        // and in the settings' audio library.
        foreach (var voice in new[] { "hp-18", "hp-19", "hp-20", "hp-21", "hp-22", "hp-23", "hp-24", "hp-25", "hp-26", "hp-27", "hp-28" })
            Clip(voice, 2.4f);

        // With orthographicSize 4, Player.OnScreen treats the view as y from -4 to 4 around the
        // camera, and x within 4 × aspect, so about ±7.1 at 16:9. Coordinates such as -6.5 or 6.3
        // used below fall inside that width.
        Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>().orthographicSize = 4;
        var gameObject = Obj("GameManager", null);
        var manager = gameObject.AddComponent<GameManager>();
        gameObject.AddComponent<InputManager>();
        var prefabs = Obj("Prefabs", null).transform;
        // The Prefabs holder is switched off, so the hazard and effect templates hung under it are
        // neither shown nor run while they wait to be copied.
        prefabs.gameObject.SetActive(false);

        // There is one Layout for each GameManager.Scenes value. LayoutTransition picks a layout
        // with Array.Find by scene, so the order here does not matter. The banner shows only in
        // Menu, Garage and ChoiceApparatus.
        manager.layouts = new[]
        {
            Layout(GameManager.Scenes.Menu, BuildMenu(), true, AdPosition.TOP_CENTER),
            Layout(GameManager.Scenes.Garage, BuildGarage(), true, AdPosition.BOTTOM_CENTER),
            Layout(GameManager.Scenes.Road, BuildRoad(prefabs), false, AdPosition.BOTTOM_CENTER),
            Layout(GameManager.Scenes.Fire, BuildFire(prefabs), false, AdPosition.BOTTOM_CENTER),
            Layout(GameManager.Scenes.ChoiceApparatus, Root<ChoiceApparatus>("ChoiceApparatus"), true, AdPosition.BOTTOM_CENTER),
            Layout(GameManager.Scenes.Forest, Root<ForestLocation>("Forest"), false, AdPosition.BOTTOM_CENTER),
        };
    }

    static GameManager.Layout Layout(GameManager.Scenes scene, BaseController controller, bool banner, AdPosition position)
    {
        return new GameManager.Layout { scene = scene, controller = controller, bannerVisible = banner, bannerPosition = position };
    }

    /// <summary>
    /// Builds a parentless root and points the controller's self at it. GameManager shows and hides
    /// a whole layout by calling SetActive on self.
    /// </summary>
    static T Root<T>(string name) where T : BaseController, new()
    {
        var root = Obj(name, null);
        var controller = root.AddComponent<T>();
        controller.self = root;
        return controller;
    }

    static BaseController BuildMenu()
    {
        var menu = Root<MenuController>("Menu");
        var t = menu.transform;
        Button("Play", t, 0, -0.5f, B.Play, 2, 2);
        Button("EscButton", t, -6.5f, 3.4f, B.EscButton);
        Button("Rate", t, 6.3f, 3.3f, B.rate);
        Button("Purchase", t, 4.8f, 3.3f, B.Purchase);
        // B.OtherGame1 + i steps through the enum values that follow OtherGame1. This puts six
        // buttons at x = -5, -3, -1, 1, 3, 5 along y = -3.
        for (int i = 0; i < 6; i++)
            Button("OtherGame" + (i + 1), t, -5 + 2 * i, -3, B.OtherGame1 + i);

        // At z -5 the dialogue sits nearer the camera than the menu buttons at z 0. Its own
        // buttons at local z -1 end up at -6. InputManager asks the smallest z first, so a touch
        // reaches the dialogue buttons, then the backdrop, and only then anything underneath.
        menu.exitDialogue = Obj("ExitDialogue", t, 0, 0, -5);
        Backdrop(menu.exitDialogue.transform);
        Button("ExitSubmit", menu.exitDialogue.transform, -1.5f, 0, B.ExitSubmit, z: -1);
        Button("ExitCancel", menu.exitDialogue.transform, 1.5f, 0, B.ExitCancel, z: -1);
        menu.exitDialogue.SetActive(false);

        var canvas = Obj("Canvas", t);
        canvas.AddComponent<RectTransform>();
        canvas.AddComponent<Canvas>();
        Control<OpenURL>("OpenURL", canvas.transform);
        Control<PurchaseButton>("PurchaseButton", canvas.transform);
        Control<RestorePurchaseButton>("RestorePurchaseButton", canvas.transform);
        Control<AudioToggle>("SoundToggle", canvas.transform).ToggleType = AudioToggle.Toggles.Sounds;
        Control<AudioToggle>("VibroToggle", canvas.transform).ToggleType = AudioToggle.Toggles.Vibro;
        Control<AudioToggle>("MusicToggle", canvas.transform).ToggleType = AudioToggle.Toggles.Music;
        // Anchors at x 0 for both min and max, with y running 0 to 1, pin the aligner to the
        // canvas's left edge and stretch it over the full height.
        var aligner = Obj("AlignerPanel", canvas.transform).AddComponent<RectTransform>();
        aligner.anchorMin = new Vector2(0, 0);
        aligner.anchorMax = new Vector2(0, 1);
        aligner.gameObject.AddComponent<RectTransformAligner>();
        var banner = Obj("BannerPanel", canvas.transform);
        banner.AddComponent<BoxCollider2D>();
        banner.AddComponent<BannerPannelCollider>();
        banner.AddComponent<ButtonLocker>();
        return menu;
    }

    static BaseController BuildGarage()
    {
        var garage = Root<Garage>("Garage");
        var t = garage.transform;
        garage.animationDog = Source(garage.gameObject, "dog", 5);
        garage.music = Source(garage.gameObject, "garage-music", 30);
        garage.alarm = Source(garage.gameObject, "alarm", 2);
        garage.animationController = Obj("Animations", t).AddComponent<AnimationControllerGarage>();
        garage.animationController.alarmAnimation = Obj("AlarmLamp", t, -5, 3).AddComponent<SkeletonAnimation>();
        garage.animationController.carAndDogAnimation = Obj("CarAndDog", t, -3, -2).AddComponent<SkeletonAnimation>();
        garage.btnMenu = Button("Menu", t, -6.5f, 3.4f, B.Menu).gameObject;

        var map = Obj("MapController", t).AddComponent<MapController>();
        map.focus = Clip("focus", 0.5f);
        // The map is built 16×9 and scaled by 0.3, so it covers 4.8×2.7 on screen. Its fire points
        // are children, so their offsets shrink by the same factor: (-5, 2) lands 1.5 left of and
        // 0.6 above the map's centre.
        map.mapObject = Button("Map", t, 0.69f, 2.32f, B.mapClick, 16, 9).transform;
        map.mapObject.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        map.colliderMap = map.mapObject.GetComponent<BoxCollider2D>();
        var points = new[] { new Vector2(-5, 2), new Vector2(4, -2), new Vector2(2, 3), new Vector2(-3, -2.5f) };
        map.firePoints = new FirePoint[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            // Fire points use Buttons rather than Button because they need a round collider
            // instead of a box. The radius of 0.8 matches the 1.6 sprite. Each point starts
            // hidden.
            var point = Obj("FirePoint" + (i + 1), map.mapObject, points[i].x, points[i].y, -1);
            Art(point, 1.6f, 1.6f);
            point.AddComponent<CircleCollider2D>().radius = 0.8f;
            map.firePoints[i] = point.AddComponent<FirePoint>();
            Buttons(point, B.firePoint, false);
            point.SetActive(false);
        }
        map.pointer = Art(Obj("Pointer", t, -6.9f, -3.8f, -2), 1, 1).transform;
        map.btnBack = Button("BackToGarage", t, 6.3f, -3.3f, B.backToGarage).gameObject;
        map.mapFonAlarm = Art(Obj("AlarmBackdrop", t, 0, 0, 1), 16, 8).gameObject;
        return garage;
    }

    static BaseController BuildRoad(Transform prefabs)
    {
        // Every object Obj creates from here until layer is set back to 0 gets layer 8. That
        // covers the road root, the segments, the car, the interface, the timers, the panels and
        // the pump.
        layer = 8;
        var road = Root<RoadLocation>("Road");
        var t = road.transform;
        road.gameObject.AddComponent<RoadController>();
        road.statRoadSpeed = road.speedRoad = 4;
        road.maxRoadSpeed = 8;
        // Four lanes, 0.8 apart, running from y 0 down to y -2.4. The car starts at y -0.8, which
        // is the second entry of linesRoadCar_y.
        road.linesRoadObstacles_y = new[] { 0, -0.8f, -1.6f, -2.4f };
        road.linesRoadCar_y = new[] { 0, -0.8f, -1.6f, -2.4f };
        road.roadSegments = new RoadSegment[2];
        for (int i = 0; i < 2; i++)
            road.roadSegments[i] = Art(Obj("Segment" + (i + 1), t, 0, 0, 1), 16, 4).gameObject.AddComponent<RoadSegment>();
        // This finds the camera made at the start of Build. That is why Build creates the camera
        // before any layout is built.
        road._camera = Camera.main;
        road.music = Source(road.gameObject, "road-music", 30);
        road.engine = Source(road.gameObject, "engine", 3);
        road.fanfar = Source(road.gameObject, "fanfare", 2);
        road.fanfar_not = Source(road.gameObject, "fanfare-not", 2);
        road.crash_SFX = Clip("crash", 0.5f);
        road.crash2_SFX = Clip("crash2", 0.5f);
        road.clips = new[] { Clip("barrier-hit", 0.5f), Clip("hole-hit", 0.5f), Clip("water", 0.5f), Clip("splash", 0.5f), Clip("boost", 0.5f) };

        var car = Art(Obj("Car", t, -1.67f, -0.8f, 0), 3, 1.2f);
        road.car = car.gameObject.AddComponent<CarController>();
        road.car.componentSR = new[] { car };
        road.car.target = Obj("Target", car.transform, 2.5f, 0).transform;
        road.carTransform = car.transform;
        road._animator_car = car.gameObject.AddComponent<CarAnimationsController>();
        road._animator_car.obCar = car.transform;
        var carAnimator = car.gameObject.AddComponent<Animator>();
        // Both pump events go on the same crash clip with the same arguments.
        carAnimator.AddEvent("ob_Crash", 3, 1, "DeactivePump");
        carAnimator.AddEvent("ob_Crash", 3, 1, "HidePump");

        // The lane and pause buttons are grouped under one object, so the pause panel can be
        // handed that single interfaceBtn.
        road.interfaceBtn = Obj("Interface", t, 0, 0, 0);
        var ui = road.interfaceBtn.transform;
        Button("CarUp", ui, -6.2f, 0.8f, B.carUp);
        Button("CarDown", ui, -6.2f, -2.2f, B.carDown);
        Button("Pause", ui, 6.3f, 2.3f, B.Pause);
        road.alarm = Button("Alarm", ui, 6.3f, 1, B.alarm).gameObject.AddComponent<AlarmBtnController>();
        road.alarm.siren = Clip("siren", 2);
        road.timer = NewTimer(Obj("TimerAnchor", t, -6.8f, 3.4f).transform, 60, "GameOver");
        road.timerObTr = road.timer.transform;
        road.IndWater = Obj("Gauge", Obj("GaugeAnchor", t, -2, 3.4f).transform).AddComponent<IndecatorWater>();
        road.IndWater.notch = Obj("Notch", road.IndWater.transform).AddComponent<Image>();
        road.IndObTr = road.IndWater.transform;
        road.btnNextLocation = Button("NextLocation", t, 4.5f, 1.5f, B.nextLocation).gameObject;
        // Panel y 7 puts the table's 16×8 backdrop over y 3 to 11. Since the view's top edge is 4,
        // one unit of it overlaps the view. Compare the pause and finish panels at y 8.
        road.tableTimeIsOver = Panel("TimeOverTable", t, 7).transform;
        Button("Restart", road.tableTimeIsOver, -1.5f, -1, B.Restart, z: -1);
        Button("Menu", road.tableTimeIsOver, 1.5f, -1, B.menuTable, z: -1);
        road.tablePause = Pause(t, road.interfaceBtn, B.Resume);
        Button("Restart", road.tablePause.transform, 2, 0, B.Restart, z: -1);

        var pump = Art(Obj("Pump", t, 1.6f, -0.4f, -1), 1, 1).gameObject;
        Box(pump, 1, 1);
        pump.AddComponent<Pump>().pump_SFX = Clip("pump", 0.3f);
        var pumpAnimator = pump.AddComponent<Animator>();
        pumpAnimator.AddEvent("num_anim", 1, 0.3f, "PlusCountPump");
        pumpAnimator.AddEvent("num_anim", 1, 0.3f, "PlaySound");
        road.pump = pump;

        // Resetting the layer keeps the hazard and effect templates, everything in BuildFire, and
        // the next Build's camera on layer 0.
        layer = 0;
        road.obstaclePrefabs = new[]
        {
            Hazard(prefabs, "Barrier", Obstacle.roadFacilities.barriers, false),
            Hazard(prefabs, "Hole", Obstacle.roadFacilities.hole, true),
            Hazard(prefabs, "Puddle", Obstacle.roadFacilities.pitpuddle, true),
            Hazard(prefabs, "Accelerator", Obstacle.roadFacilities.accelerator, true),
        };
        road.facilitationObjectPrefabs = new[] { Hazard(prefabs, "Bucket", Obstacle.roadFacilities.bucket, false) };
        road.FX = new[] { Art(Obj("CrashFX", prefabs), 1, 1).gameObject, Art(Obj("SplashFX", prefabs), 1, 1).gameObject, Art(Obj("WaterFX", prefabs), 1, 1).gameObject };
        return road;
    }

    /// <summary>
    /// The obstacle's sprite and box are both 0.8×0.5, so its visible area and collider match. It
    /// hangs under the inactive Prefabs holder as a template.
    /// </summary>
    static GameObject Hazard(Transform prefabs, string name, Obstacle.roadFacilities type, bool horizontal)
    {
        var go = Obj(name, prefabs);
        var obstacle = go.AddComponent<Obstacle>();
        obstacle.type = type;
        obstacle.horisontal = horizontal;
        obstacle.componentSR = Art(go, 0.8f, 0.5f);
        Box(go, 0.8f, 0.5f);
        return go;
    }

    static BaseController BuildFire(Transform prefabs)
    {
        var fire = Root<FireLocation>("Fire");
        var t = fire.transform;
        fire.music = Source(fire.gameObject, "fire-music", 30);
        fire.fire = Source(fire.gameObject, "fire", 3);
        fire.ladder = Source(fire.gameObject, "ladder", 1);
        fire.engine = Source(fire.gameObject, "engine", 3);
        // The clip cache returns the same "siren" clip that the road's alarm button uses, and the
        // "engine" source above shares the road's engine clip too.
        fire.alarm = Clip("siren", 2);
        fire.din = Clip("din", 0.3f);
        fire.prefabFxExellent = Art(Obj("ExcellentFX", prefabs), 1, 1).gameObject;
        // Its sixteen entries line up with the window numbers 0 to 15 given to the two houses'
        // eight windows each.
        fire.windowParameters = new[] { 3, 3, 3, 3, 3, 3, 2, 2, 2, 2, 2, 2, 1, 1, 0, 0 };
        fire.nameSkinPersonage = new[] { "girl", "boy", "granny", "grandpa", "cat", "dog", "baby", "uncle" };
        fire.colors = new[] { new Color32(220, 80, 60, 255), new Color32(90, 140, 220, 255), new Color32(240, 200, 90, 255) };

        var car = Art(Obj("FireCar", t, 4.5f, -2.5f, -1), 4, 2);
        fire.car = car.gameObject.AddComponent<FireCar>();
        car.gameObject.AddComponent<Animator>().AddEvent("arrival", 0, 3, "animetionEnd");
        fire.car.ladder = fire.ladder;
        // All three ladders start at this base's origin, and spriteLader is the renderer of the
        // first one.
        fire.car.ladderPos_y = Obj("LadderBase", car.transform, -1, 0.5f).transform;
        fire.car.ladders = new Transform[3];
        for (int i = 0; i < 3; i++)
            fire.car.ladders[i] = Art(Obj("Ladder" + i, fire.car.ladderPos_y), 2, 0.3f).transform;
        fire.car.spriteLader = fire.car.ladders[0].GetComponent<SpriteRenderer>();
        fire.carMaket = Art(Obj("CarMaket", t, 4.5f, -2.5f), 4, 2).gameObject;

        fire.houses = new House[2];
        for (int h = 0; h < 2; h++)
        {
            // The houses stand at x -4.5 and 0.5, at z 1, behind the windows built on them.
            var house = Obj("House" + (h + 1), t, -4.5f + 5 * h, 0.8f, 1);
            fire.houses[h] = house.AddComponent<House>();
            fire.houses[h].spriteR = Art(house, 4, 6);
            fire.houses[h].windows = new Window[8];
            for (int w = 0; w < 8; w++)
                fire.houses[h].windows[w] = NewWindow(house.transform, h * 8 + w, w % 2 == 0 ? -1 : 1, 1.8f - 1.2f * (w / 2));
        }

        var hose = Art(Obj("Hose", t, 8, -1, -5), 3, 1.5f).gameObject;
        Box(hose, 3, 1.5f);
        fire.hose = hose.AddComponent<Hose>();
        fire.hose.hoseTransform = hose.transform;
        fire.hose.pointWater = Obj("Nozzle", hose.transform).transform;
        fire.hose.waterFX = new[] { Obj("Water", hose.transform).AddComponent<ParticleSystem>() };
        fire.hose.water = Source(hose, "water-spray", 2);

        // The fire's pause button and its resume button both use B.EscButton.
        fire.btnPause = Button("Pause", t, 6.3f, 3.3f, B.EscButton).gameObject;
        fire.tablePause = Pause(t, fire.btnPause, B.EscButton);
        fire.timer = NewTimer(Obj("TimerAnchor", t, -6.8f, 3.4f).transform, 120, "CallFinish");

        var table = Panel("FinishTable", t, 8);
        fire.tableFinish = table.AddComponent<TableFinish>();
        fire.tableFinish.tableTransform = table.transform;
        fire.tableFinish.countF_ob = Obj("FireCount", table.transform, -1.5f, 1, -1).transform;
        fire.tableFinish.countFire = fire.tableFinish.countF_ob.gameObject.AddComponent<Text>();
        fire.tableFinish.countP_ob = Obj("RescueCount", table.transform, 1.5f, 1, -1).transform;
        fire.tableFinish.countPersone = fire.tableFinish.countP_ob.gameObject.AddComponent<Text>();
        fire.tableFinish.medals = new Transform[3];
        for (int i = 0; i < 3; i++)
            fire.tableFinish.medals[i] = Art(Obj("Medal" + (i + 1), table.transform, -2 + 2 * i, -0.5f, -1), 1, 1).transform;
        fire.tableFinish.spine = Obj("Celebration", table.transform, 0, 2, -1);
        fire.tableFinish.spine.AddComponent<SkeletonAnimation>();
        fire.tableFinish.btn = Button("Menu", table.transform, 0, -2.5f, B.menuTable, z: -1).gameObject;
        fire.tableFinish.fanfar = Source(table, "fanfare", 2);
        fire.tableFinish.fanfarNot = Source(table, "fanfare-not", 2);
        fire.tableFinish.din = fire.din;
        return fire;
    }

    static Window NewWindow(Transform house, int number, float x, float y)
    {
        // number is zero-based, while the object name is one-based. At local z -0.5 the window
        // ends up at world z 0.5, ahead of its house's sprite at 1.
        var go = Button("Window" + (number + 1), house, x, y, B.window, z: -0.5f).gameObject;
        var window = go.AddComponent<Window>();
        window.number = number;
        window.smoke = Art(Obj("Smoke", go.transform), 1, 1).gameObject;
        window.personage = Obj("Resident", go.transform).AddComponent<SkeletonAnimation>();
        var flames = Obj("Flames", go.transform);
        window.fire = new Window.Fire
        {
            fireGameObject = flames,
            fire = flames.AddComponent<ParticleSystem>(),
            smoke = Obj("FlameSmoke", flames.transform).AddComponent<ParticleSystem>(),
            blik = Obj("Glow", flames.transform).AddComponent<ParticleSystem>(),
            fireSizeDefault = 1.14f,
            sizeSmokeDefault = 1.46f,
        };
        return window;
    }

    /// <summary>A panel parked above the view: its backdrop blocks what lies below while it shows.</summary>
    static GameObject Panel(string name, Transform parent, float y)
    {
        // With the view's top edge at y 4, a panel at y 8 has its 8-high backdrop spanning 4 to
        // 12. The only contact is at the edge, and Part counts a zero overlap as off screen unless
        // the extent is zero.
        var panel = Obj(name, parent, 0, y, -5);
        Backdrop(panel.transform);
        return panel;
    }

    static void Backdrop(Transform parent)
    {
        // Being 8 high, the backdrop covers the view's full height, and its box catches touches
        // across the whole 16×8 area.
        var backdrop = Art(Obj("Backdrop", parent), 16, 8).gameObject;
        Box(backdrop, 16, 8);
        backdrop.AddComponent<ButtonLocker>();
    }

    static PauseModule Pause(Transform parent, GameObject interfaceBtn, B resume)
    {
        var panel = Panel("PausePanel", parent, 8);
        var pause = panel.AddComponent<PauseModule>();
        pause.interfaceBtn = interfaceBtn;
        Button("Resume", panel.transform, 0, 1.5f, resume, z: -1);
        Button("Menu", panel.transform, -2, 0, B.menuTable, z: -1);
        // Only the sounds button is a radio button, so it gets four sprites instead of two.
        pause.btnSounds = Button("Sounds", panel.transform, -1, -1.5f, B.Sounds, z: -1, radio: true);
        pause.btnMusic = Button("Music", panel.transform, 1, -1.5f, B.Music, z: -1);
        return pause;
    }

    static Timer NewTimer(Transform anchor, float seconds, string message)
    {
        // The timer sits 0.33 to the right of its anchor and shows its count through the Text it
        // carries.
        var timer = Obj("Timer", anchor, 0.33f, 0).AddComponent<Timer>();
        timer.seconds = seconds;
        timer.message = message;
        timer.text = timer.gameObject.AddComponent<Text>();
        return timer;
    }

    /// <summary>
    /// Canvas controls get a RectTransform and a click sound before T is added. The new T is
    /// returned so the caller can set its properties, such as ToggleType.
    /// </summary>
    static T Control<T>(string name, Transform canvas) where T : Component, new()
    {
        var go = Obj(name, canvas);
        go.AddComponent<RectTransform>();
        go.AddComponent<ButtonClickSound>();
        return go.AddComponent<T>();
    }

    static ButtonController Button(string name, Transform parent, float x, float y, B type, float w = 1, float h = 1, float z = 0, bool radio = false)
    {
        // Sprite and box share w×h, so the tappable area is exactly what is drawn. The default z
        // of 0 puts the button level with its parent.
        var go = Obj(name, parent, x, y, z);
        Art(go, w, h);
        Box(go, w, h);
        return Buttons(go, type, radio);
    }

    static ButtonController Buttons(GameObject go, B type, bool radio)
    {
        var button = go.AddComponent<ButtonController>();
        button.type = type;
        button.radio = radio;
        // Every button gets the cached "click" clip that Build registered, so the 0.2 length given
        // here has no effect.
        button.click_sound = Clip("click", 0.2f);
        // The sprite count is 4 for radio buttons and 2 otherwise. Each one is a blank 1×1 sprite.
        button.sprites = new Sprite[radio ? 4 : 2];
        for (int i = 0; i < button.sprites.Length; i++)
            button.sprites[i] = new Sprite(1, 1);
        return button;
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        // The object gets whatever value the static layer holds at the moment it is created, which
        // is how BuildRoad's layer switch takes effect.
        var go = new GameObject(name) { layer = layer };
        go.transform.parent = parent;
        // The position is set after parenting, so x, y and z are offsets from the parent. A null
        // parent leaves the object at the root.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static SpriteRenderer Art(GameObject go, float w, float h)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        // Player.OnScreen measures this sprite's size times the object's lossyScale to decide
        // which part of the object is on screen.
        renderer.sprite = new Sprite(w, h);
        return renderer;
    }

    static void Box(GameObject go, float w, float h)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
    }

    static AudioClip Clip(string name, float length)
    {
        // The first call for a name fixes that clip's length, and later calls get the same
        // instance back. For example, "engine" is asked for by both Road and Fire but is created
        // only once.
        if (!clips.TryGetValue(name, out var clip))
        {
            clips[name] = clip = new AudioClip(name, length);
            // A clip is added to the settings library only when it is first created, so each name
            // appears there once per Build.
            OBTAVELSettings.settings.audio_library.Add(clip);
        }
        return clip;
    }

    static AudioSource Source(GameObject go, string clip, float length)
    {
        var source = go.AddComponent<AudioSource>();
        // The source's clip comes from the shared cache, so two sources that name the same clip
        // share one AudioClip.
        source.clip = Clip(clip, length);
        return source;
    }
}

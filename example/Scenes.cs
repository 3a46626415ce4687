// The scenes that the Unity editor would hold: each builder creates a scene's objects with the
// scripts of src/, places them and wires their fields. Art is left blank.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Scene name under which Register adds the SwivelGun builder.
    /// </summary>
    public const string Game = "05_SwivelGun_LogRideEdition";

    /// <summary>
    /// Host.Start calls this after Engine.Reset, which empties the scene table, so the scenes must
    /// be registered again after every reset; registering a name twice keeps only the last builder.
    /// Each builder runs inside Engine.Load once the previous scene's root objects that are not
    /// kept are gone, so everything made here belongs to the newly loaded scene.
    /// </summary>
    public static void Register()
    {
        // The splash scenes chain through their nextscene fields: 01_Splash names 02_Splash, and
        // 02_Splash names 04_Calibrate.
        Engine.AddScene("01_Splash", () =>
        {
            var splash = Make("Splash").AddComponent<splashscreen>();
            // The logo is a root object of its own, not a child of Splash, so the script reaches
            // it only through guiObject.
            splash.guiObject = Make("Logo").AddComponent<GUITexture>();
            splash.nextscene = "02_Splash";
        });
        Engine.AddScene("02_Splash", () =>
        {
            var splash = Make("Splash").AddComponent<splashscreen1>();
            splash.guiObject = Make("Studio").AddComponent<GUITexture>();
            splash.nextscene = "04_Calibrate";
        });
        Engine.AddScene("04_Calibrate", Calibrate);
        Engine.AddScene(Game, SwivelGun);
    }

    static void Calibrate()
    {
        var carrier = Make("LevelCarrier").AddComponent<LevelCarrier>();
        var rotator = Make("Rotator");
        var camera = Make("Camera", rotator);
        // ControlManager sits on the rotator, but both look plugins sit on its camera child.
        // MouseLook starts disabled, and Engine calls Update only on enabled scripts, so
        // OpenDiveSensor alone turns the camera until something enables mouse look.
        var control = rotator.AddComponent<ControlManager>();
        control.DurovisPlugin = camera.AddComponent<OpenDiveSensor>();
        control.MouseLookPlugin = camera.AddComponent<MouseLook>();
        control.MouseLookPlugin.enabled = false;
        var calibration = Make("Calibration").AddComponent<Calibration>();
        // Calibration is given the same carrier, head-tracking plugin and rotator as the control
        // manager and the selection script, so all of them act on one rig.
        calibration.levelCarrierObject = carrier;
        calibration.OpenDiveSensorScript = control.DurovisPlugin;
        calibration.rotatorObject = rotator;
        var selections = Make("Selections");
        selections.AddComponent<AudioSource>();
        var select = selections.AddComponent<VRselectionsCalibrate>();
        select.Crosshair = Make("Crosshair");
        select.Crosshair.AddComponent<GUITexture>();
        select.cameraRig = camera.transform;
        // The timer module is a root object 100 units below the origin; the timer bar is made with
        // no position, so it sits at the module's local origin.
        select.timerModule = Make("TimerModule", null, new Vector3(0, -100, 0));
        select.timerBar = Make("TimerBar", select.timerModule);
        select.timerBar.AddComponent<Renderer>();
        select.holdTime = 2;
        select.levelCarrierScript = carrier;
        select.OpenDiveSensorScript = control.DurovisPlugin;
        // Unlike the game scene's buttons, the calibration buttons and the null area are roots
        // placed around the origin rather than around a raised eye.
        Button("Button_Screen", -30, "interactiveTap", null, Vector3.zero);
        Button("Button_Magnetic", 30, "interactiveTap", null, Vector3.zero);
        NullArea(null, Vector3.zero);
        Make("NavListener").AddComponent<CalibrateNavListener>();
    }

    static void SwivelGun()
    {
        // Every system script sits on one _GameSystem object, so a SendMessage to that object
        // reaches all of them, and HomeNavListener is handed the main system directly.
        var system = Make("_GameSystem");
        system.AddComponent<AudioSource>();
        var main = system.AddComponent<SwivelGunVR_MainSys>();
        var menu = system.AddComponent<VRselections>();
        system.AddComponent<HomeNavListener>().mainSystem = main;
        system.AddComponent<FPS>();

        // Eye height of one unit, shared by HomePosition, the menu buttons and the null area.
        var eye = new Vector3(0, 1, 0);
        main.homePosition = Make("HomePosition", null, eye).transform;
        main.VRplayer = Make("VRplayer");
        main.VRrotationObject = Make("VRrotation", main.VRplayer);
        var rig = Make("CameraRig", main.VRrotationObject);
        // The rig carries both look plugins, the magnet sensor and its listener. The sensor sends
        // onCardboardTrigger to its own object, so MagnetListener on the same rig receives it.
        main.OpenDiveSensorScript = rig.AddComponent<OpenDiveSensor>();
        main.mouseLookScript = rig.AddComponent<MouseLook>();
        main.magListenerPlugin = rig.AddComponent<MagnetSensor>();
        main.magListenerScript = rig.AddComponent<MagnetListener>();
        main.VRcameras = Make("CardboardCameras", rig);
        main.RIFTcameras = Make("RiftCameras", rig);
        menu.cameraRig = rig.transform;

        // The cannon is a child of VRplayer, 0.3 units below it, so it moves with the player.
        var cannon = Make("Cannon", main.VRplayer, new Vector3(0, -.3f, 0));
        cannon.AddComponent<TapRecognizer>();
        // One SwivelCannonControl is handed to both the main system and the magnet listener.
        // TapRecognizer on the same cannon object sends OnTap to the scripts on that object, which
        // include this one, so taps, the magnet and the main system all drive the same gun.
        var gun = main.swivelCannonControlScript = main.magListenerScript.recieverScript = cannon.AddComponent<SwivelCannonControl>();
        gun.cannon = cannon;
        // The target is a root eight units ahead at eye height, and the selection menu holds the
        // same transform.
        gun.target = menu.cannonTarget = Make("CannonTarget", null, new Vector3(0, 1, 8)).transform;
        // Vector3.forward is taken in the cannon's local frame, so the fire point stays one unit
        // in front of the cannon however it turns.
        gun.cannonFirePoint = Make("FirePoint", cannon, Vector3.forward).transform;
        gun.canFire = true;
        gun.cannonPower = 60;
        gun.reloadTime = 1;
        // The projectile is built as a full object and then taken out of the scene by MakePrefab.
        // The gun stores its Rigidbody, so instantiating that gives back the Rigidbody of a fresh
        // copy, while the template itself never gets Awake, Start or Update.
        var ball = Make("Projectile", null, Vector3.zero, "CannonProjectile");
        Box(ball, .5f, .5f, .5f);
        ball.AddComponent<TimedObjectDestructor>();
        gun.projectile = ball.AddComponent<Rigidbody>();
        Engine.MakePrefab(ball);

        main.navigationRig = Make("NavigationRig");
        // Menu buttons sit at yaw -30, 30 and 60 around the eye. All are children of the
        // navigation rig, so deactivating or moving the rig takes them along.
        Button("RideButton", -30, "VRbuttons", main.navigationRig, eye);
        Button("AboutButton", 30, "VRbuttons", main.navigationRig, eye);
        Button("HelpButton", 60, "VRbuttons", main.navigationRig, eye);
        NullArea(main.navigationRig, eye);
        menu.shipsWheel = Make("ShipsWheel", main.navigationRig, new Vector3(0, 0, 3));

        // BestScore and Score are children of their panels, so deactivating a panel also hides its
        // number.
        main.startUI = Panel("StartUI", "Look at Ride, About or Help", null).gameObject;
        main.scoreToBeatDisplay = Panel("BestScore", "", main.startUI);
        main.gameUI = Panel("GameUI", "Score", null).gameObject;
        main.scoreDisplay = Panel("Score", "", main.gameUI);
        main.helpUI = Panel("HelpUI", "Look to aim; tap, space or the magnet fires", null).gameObject;
        main.aboutUI = Panel("AboutUI", "A log ride with a swivel cannon", null).gameObject;
        // Only StartUI starts active. Host.Report lists only TextMeshes on active objects, so the
        // first report shows StartUI and its BestScore child.
        foreach (var panel in new[] { main.gameUI, main.helpUI, main.aboutUI })
            panel.SetActive(false);
        main.MainLogo = Make("Logo").AddComponent<GUITexture>();
        main.crosshair = Make("Crosshair").AddComponent<GUITexture>();

        // The kinematic boat starts at (20, 0, 0). Its ride clip runs from there to (20, 0, 60),
        // the line on which the SplashPad trigger at z 20 and the EndRide trigger at z 58 lie.
        var boat = Make("Boat", null, new Vector3(20, 0, 0));
        Box(boat, 2, 1, 4);
        boat.AddComponent<Rigidbody>().isKinematic = true;
        main.coasterAnimation = boat.AddComponent<Animation>();
        main.coasterAnimation.AddClip("idle", 0, new Vector3(20, 0, 0));
        main.coasterAnimation.AddClip("ride", 30, new Vector3(20, 0, 0), new Vector3(20, 0, 60));
        var splash = boat.AddComponent<SplashSystem>();
        splash.MainSystem = system;
        splash.frontSplashPartcile = Make("SplashParticles", boat);
        splash.frontSplashPartcile.SetActive(false);
        boat.AddComponent<AudioSource>();
        boat.AddComponent<CoasterAudioDynamics>();
        main.ridePosition = Make("RidePosition", boat, new Vector3(0, 1, 0)).transform;
        // The ride position is one unit above the boat and turned -133 degrees about Y relative to
        // it, so it moves and turns with the boat.
        main.ridePosition.localRotation = Quaternion.Euler(0, -133, 0);
        Box(Make("SplashPad", null, new Vector3(20, 0, 20), "SplashPad"), 4, 2, 2, true);
        Box(Make("EndRide", null, new Vector3(20, 0, 58), "EndRide"), 4, 2, 2, true);

        // Each of the two slots, at x 0 and x -12, gets three objects. The first is a solid 3 by
        // 0.5 by 3 platform centred at y -0.25, so its top is at y 0. The second is a 3-unit
        // trigger score zone centred at y 1. The third is a 2-unit barrel centred at y 1, so its
        // base rests on the platform top; the barrels have gravity turned off.
        var set = main.PlatformsSet_00 = Make("PlatformsSet_00");
        foreach (var x in new[] { 0f, -12f })
        {
            Box(Make("Platform", set, new Vector3(x, -.25f, 0)), 3, .5f, 3);
            var zone = Make("ScoreZone", set, new Vector3(x, 1, 0));
            Box(zone, 3, 3, 3, true);
            zone.AddComponent<ScoreDetector>();
            var barrel = Make("Barrel", set, new Vector3(x, 1, 0), "Barrel", 8);
            Box(barrel, 2, 2, 2);
            barrel.AddComponent<Rigidbody>().useGravity = false;
        }
        // MakePrefab takes the whole set, children included, out of the scene as a template;
        // PlatformSpawn at (26, 0, 6) is stored on the main system.
        Engine.MakePrefab(set);
        main.platformSpawn = Make("PlatformSpawn", null, new Vector3(26, 0, 6)).transform;
        // The barrel counter is a trigger spanning x 35 to 45, y -5 to 5 and z -10 to 50 around
        // (40, 0, 20).
        main.barrelCounter = Make("BarrelCounter", null, new Vector3(40, 0, 20));
        Box(main.barrelCounter, 10, 10, 60, true);
        main.barrelCounter.AddComponent<BarrelCounterControl>().gameSystem = system;
        // Land is 2 units thick and centred at y -2, so its top is at y -1, level with the water.
        // It shares layer 8 with the buttons and barrels.
        var land = Make("Land", null, new Vector3(0, -2, 30), "Untagged", 8);
        Box(land, 200, 2, 200);
        land.AddComponent<LandCollider>();
        var water = Make("Water", null, new Vector3(0, -1, 30));
        water.AddComponent<Renderer>();
        var uv = water.AddComponent<AnimatedUV>();
        // The chained assignment sets u first and then canScroll, both to true.
        uv.canScroll = uv.u = true;
    }

    /// <summary>
    /// The GameObject constructor registers the object in the running scene. Setting the parent
    /// keeps the new object's world pose, which is still the origin, so the position set afterwards
    /// is local to the parent; a null parent makes a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default, string tag = "Untagged", int layer = 0)
    {
        var obj = new GameObject(name) { tag = tag, layer = layer };
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = position;
        return obj;
    }

    static void Box(GameObject obj, float x, float y, float z, bool trigger = false)
    {
        var box = obj.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
    }

    static TextMesh Panel(string name, string text, GameObject parent)
    {
        var mesh = Make(name, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    // A gaze button on layer 8, five units from the eye at a yaw in degrees, with its icon.
    static void Button(string name, float yaw, string tag, GameObject parent, Vector3 eye)
    {
        // Rotating (0, 0, 5) about Y by yaw puts the button on a five-unit circle around the eye.
        // Yaw 30 gives eye + (2.5, 0, 4.33), and yaw -30 gives eye + (-2.5, 0, 4.33).
        var button = Make(name, parent, eye + Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, 5), tag, 8);
        Box(button, 1, 1, 1);
        var tap = button.AddComponent<VRtap>();
        tap.iconDisplay = Make("Icon", button);
        // One new Texture2D becomes both the icon renderer's texture and iconDefault; the active
        // and selected icons are separate blank textures.
        tap.iconDefault = tap.iconDisplay.AddComponent<Renderer>().material.mainTexture = new Texture2D();
        tap.iconActive = new Texture2D();
        tap.iconSelected = new Texture2D();
    }

    /// <summary>
    /// A wall 40 wide, 20 high and 0.2 thick, eight units ahead of the eye on layer 8, so it stands
    /// behind buttons placed five units out and covers the view around them.
    /// </summary>
    static void NullArea(GameObject parent, Vector3 eye) =>
        Box(Make("NullArea", parent, eye + new Vector3(0, 0, 8), "VRnullbuttons", 8), 40, 20, .2f);
}

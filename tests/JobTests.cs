using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;
using static UnityEngine.RuntimePlatform;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's scenes afresh (Host.Start resets the engine stand-in) and plays
// them with the host's commands.
public class JobTests
{
    static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Command(command);
    }

    static T One<T>() where T : Component => FindObjectsOfType<T>().First();

    static Rigidbody[] Projectiles() => FindObjectsOfType<Rigidbody>().Where(r => r.tag == "CannonProjectile").ToArray();

    static int Count(string tag) => FindObjectsOfType<Collider>().Count(c => c.tag == tag);

    static SwivelGunVR_MainSys Game(RuntimePlatform platform = Android)
    {
        Host.Start(platform, Scenes.Game);
        Run("wait 1.2");
        return One<SwivelGunVR_MainSys>();
    }

    static void Calibrated(string input)
    {
        Host.Start(Android, "04_Calibrate");
        Run("wait 0.1");
        One<Calibration>().LoadNextLevel(input);
        Run("wait 0.1");
    }

    static float Wheel() => Mathf.DeltaAngle(0, One<VRselections>().shipsWheel.transform.localRotation.eulerAngles.z);

    [Theory]
    [InlineData("01_Splash", 0, .5f, "02_Splash")]
    [InlineData("02_Splash", 1, 1, "04_Calibrate")]
    public void SplashFadesThenLoadsTheNextScene(string scene, float first, float peak, string next)
    {
        Host.Start(Android, scene);
        var texture = One<GUITexture>();
        var alphas = new List<float>();
        for (var frame = 0; frame < 200 && Application.loadedLevelName == scene; frame++)
        {
            Run("wait 0.02");
            alphas.Add(texture.color.a);
        }
        Assert.Equal(next, Application.loadedLevelName);
        Assert.Equal(new[] { first, peak, 0 }, new[] { alphas[0], alphas.Max(), alphas.Last() });
    }

    [Theory]
    [InlineData("Button_Screen", -30, "screen")]
    [InlineData("Button_Magnetic", 30, "magnet")]
    public void GazingAtAnInputButtonChoosesTheInputAndLoadsTheGame(string button, int yaw, string input)
    {
        Host.Start(Android, "04_Calibrate");
        Run($"look {yaw} 0", "wait 1");
        var select = One<VRselectionsCalibrate>();
        var tap = GameObject.Find(button).GetComponent<VRtap>();
        var icon = tap.iconDisplay.renderer.material;
        Assert.Same(tap.iconActive, icon.mainTexture);
        Assert.Null(GameObject.Find("Crosshair"));
        Assert.InRange(select.timerBar.renderer.material.GetFloat("_Cutoff"), .4f, .6f);
        Run("wait 1.1");
        Assert.Same(tap.iconSelected, icon.mainTexture);
        Assert.True(select.audio.isPlaying && !select.OpenDiveSensorScript.enabled);
        Run("wait 2");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.Equal(input, GameObject.Find("LevelCarrier").GetComponent<LevelCarrier>().gameInputType);
    }

    [Fact]
    public void GazeOnANullButtonCancelsTheSelection()
    {
        Host.Start(Android, "04_Calibrate");
        Run("look -30 0", "wait 1", "look 0 0", "wait 3");
        var select = One<VRselectionsCalibrate>();
        var tap = GameObject.Find("Button_Screen").GetComponent<VRtap>();
        Assert.Same(tap.iconDefault, tap.iconDisplay.renderer.material.mainTexture);
        Assert.NotNull(GameObject.Find("Crosshair"));
        Assert.Equal(-100, select.timerModule.transform.position.y);
        Assert.InRange(select.timerBar.renderer.material.GetFloat("_Cutoff"), .4f, .6f);
        Assert.Null(select.levelCarrierScript.gameInputType);

        var main = Game();
        Run("look -30 0", "wait 1", "look 15 0", "wait 3");
        Assert.False(main.isRunning);
        Assert.False(GameObject.Find("RideButton").GetComponent<VRtap>().showHighlight);
        Assert.Equal(0, Wheel(), .5);
    }

    [Fact]
    public void CalibrationTurnsTheSensorOnAndRecentresAfterFiveSeconds()
    {
        Host.Start(WindowsEditor, "04_Calibrate");
        Run("wait 0.1");
        var calibration = One<Calibration>();
        Assert.True(calibration.OpenDiveSensorScript.enabled);
        calibration.rotatorObject.transform.rotation = Quaternion.Euler(0, 50, 0);
        Run("wait 4.8");
        Assert.Equal(50, calibration.rotatorObject.transform.rotation.eulerAngles.y, .01);
        Run("wait 0.2");
        Assert.Equal(Quaternion.identity, calibration.rotatorObject.transform.rotation);
    }

    [Theory]
    [InlineData("magnet", "magnet")]
    [InlineData("screen", "screen")]
    [InlineData("other", null)]
    public void LoadNextLevelSetsTheInputAndLoadsTheGame(string input, string expected)
    {
        Calibrated(input);
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.Equal(expected, GameObject.Find("LevelCarrier").GetComponent<LevelCarrier>().gameInputType);
    }

    [Fact]
    public void GameStartSetsUpThePhoneRigTheMenuAndTheBarrels()
    {
        Host.Start(Android, Scenes.Game);
        PlayerPrefs.SetInt("Score", 7);
        Run("wait 0.5");
        var main = One<SwivelGunVR_MainSys>();
        Assert.True(main.VRcameras.activeSelf);
        Assert.False(main.RIFTcameras.activeSelf || main.mouseLookScript.enabled || main.OpenDiveSensorScript.enabled);
        Assert.Equal("screen", main.inputType);
        Assert.False(main.magListenerPlugin.enabled || main.magListenerScript.enabled);
        Assert.Equal("7", main.scoreToBeatDisplay.text);
        Assert.Equal(0, Count("Barrel"));
        Run("wait 0.7");
        Assert.True(main.OpenDiveSensorScript.enabled && main.startUI.activeSelf && main.navigationRig.activeSelf);
        Assert.Equal(2, Count("Barrel"));
        Assert.Same(main.homePosition, main.VRplayer.transform.parent);
        Run("wait 1.5");
        Assert.Equal(.5f, main.MainLogo.color.a);
        Run("wait 3");
        Assert.Equal(0, main.MainLogo.color.a);
        Assert.Equal(.5f, main.crosshair.color.a);
    }

    [Theory]
    [InlineData(WindowsPlayer, false, true, false)]
    [InlineData(OSXEditor, true, false, true)]
    public void GameStartUsesTheRiftOnADesktopAndTheMouseInTheEditor(RuntimePlatform platform, bool mouse, bool dive, bool cardboard)
    {
        var main = Game(platform);
        Assert.Equal(mouse, main.mouseLookScript.enabled);
        Assert.Equal(dive, main.OpenDiveSensorScript.enabled);
        Assert.Equal(cardboard, main.VRcameras.activeSelf);
        Assert.True(main.RIFTcameras.activeSelf);
    }

    [Theory]
    [InlineData("RideButton", -30, -90, "GameUI")]
    [InlineData("AboutButton", 30, -180, "AboutUI")]
    [InlineData("HelpButton", 60, 90, "HelpUI")]
    public void MenuButtonsTurnTheWheelThenStartTheRideOrShowAboutOrHelp(string button, int yaw, float wheel, string panel)
    {
        Game();
        Run($"look {yaw} 0", "wait 1.5");
        Assert.Equal(wheel / 2, Wheel(), 2.0);
        Assert.True((One<VRselections>().cannonTarget.position - GameObject.Find(button).transform.position).magnitude < 1);
        Assert.NotNull(GameObject.Find("StartUI"));
        Run("wait 0.6");
        Assert.Equal(panel, Assert.Single(new[] { "StartUI", "GameUI", "HelpUI", "AboutUI" }, name => GameObject.Find(name) != null));
    }

    [Fact]
    public void StartingTheRideCarriesThePlayerWithTheBoat()
    {
        var main = Game();
        Run("key space");
        Assert.True(main.isRunning && main.gameUI.activeSelf && main.swivelCannonControlScript.isCannonReady);
        Assert.False(main.startUI.activeSelf || main.navigationRig.activeSelf);
        Assert.Equal("0", main.scoreDisplay.text);
        Assert.Same(main.ridePosition, main.VRplayer.transform.parent);
        var z = main.VRplayer.transform.position.z;
        Run("wait 1");
        Assert.Equal(z + 2, main.VRplayer.transform.position.z, .01);
    }

    [Theory]
    [InlineData("key space")]
    [InlineData("tap")]
    [InlineData("magnet")]
    public void FiringShootsOneProjectilePerReload(string fire)
    {
        Calibrated("magnet");
        Run("wait 1.2", "key space", "look 45 0", "wait 0.1");
        var gun = One<SwivelCannonControl>();
        var aim = gun.target.position - gun.cannon.transform.position;
        Assert.True((aim / aim.magnitude - gun.cannon.transform.forward).magnitude < .001f);
        Run(fire);
        var shot = Assert.Single(Projectiles());
        Assert.True((shot.velocity - gun.cannonFirePoint.forward * gun.cannonPower).magnitude < .001f);
        Assert.True((shot.transform.position - gun.cannonFirePoint.position).magnitude < .001f);
        Run(fire);
        Assert.Single(Projectiles());
        Run("wait 1", fire);
        Assert.Contains(Projectiles(), p => p.velocity.magnitude > gun.cannonPower - .01f);
    }

    [Fact]
    public void NoShotOutsideARide()
    {
        Game();
        Run("tap");
        Assert.Empty(Projectiles());
    }

    [Fact]
    public void KnockingABarrelOffItsPlatformScoresOnce()
    {
        var main = Game();
        Run("key space", "look 45 0", "wait 0.1", "key space", "wait 0.3");
        Assert.Equal("1", main.scoreDisplay.text);
        Assert.True(main.audio.isPlaying);
        var barrel = FindObjectsOfType<Rigidbody>().Single(r => r.tag == "BarrelDead");
        Run("wait 0.5");
        Assert.Null(barrel.GetComponent<Collider>());
        Assert.Equal(1, main.score);
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void ABarrelInTheCounterZoneScoresOnlyDuringARide(bool ride, int score)
    {
        var main = Game();
        if (ride)
            Run("key space");
        foreach (var zone in FindObjectsOfType<ScoreDetector>())
            zone.gameObject.SetActive(false);
        var barrel = FindObjectsOfType<Collider>().First(c => c.tag == "Barrel");
        barrel.transform.position = main.barrelCounter.transform.position;
        Run("wait 0.1");
        Assert.Equal(score, main.score);
        Assert.Null(barrel.gameObject.GetComponent<Collider>());
    }

    [Fact]
    public void TheBoatOnASplashPadShowsTheSplashForFiveSeconds()
    {
        Game();
        Run("key space", "wait 9");
        var particles = One<SplashSystem>().frontSplashPartcile;
        Assert.True(particles.activeSelf);
        Run("wait 5");
        Assert.False(particles.activeSelf);
    }

    [Theory]
    [InlineData(0, "1 - High Score!", 1)]
    [InlineData(1, "1 - Try again.", 1)]
    public void EndingTheRideShowsTheResultThenSetsUpAgain(int best, string result, int saved)
    {
        var main = Game();
        PlayerPrefs.SetInt("Score", best);
        Run("key space");
        main.gameObject.SendMessage("AddToScore");
        Run("wait 28");
        Assert.Equal(result, main.scoreDisplay.text);
        Assert.Equal(saved, PlayerPrefs.GetInt("Score"));
        Assert.False(main.isRunning);
        Run("wait 7.2");
        Assert.True(main.startUI.activeSelf);
        Assert.Equal(2, Count("Barrel"));
        Assert.Equal(saved.ToString(), main.scoreToBeatDisplay.text);
    }

    [Fact]
    public void HoldingThePhoneUprightLeavesTheScene()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Calibrated("screen");
        var carrier = GameObject.Find("LevelCarrier");
        Run("wait 1.2", "key space", "upright", "flat");
        Assert.Equal(Scenes.Game, Application.loadedLevelName);
        Assert.True(carrier);
        Assert.False(One<SwivelGunVR_MainSys>().isRunning);
        Run("wait 1.2", "upright", "flat");
        Assert.Equal("04_Calibrate", Application.loadedLevelName);
        Assert.False(carrier);
        Run("upright");
        Assert.True(Engine.quit);
        Assert.Equal(3, log.ToString().Split("vibrate").Length - 1);
    }

    [Theory]
    [InlineData(WindowsEditor, "mouse 20 0")]
    [InlineData(Android, "look 20 0")]
    public void ControlManagerTurnsTheViewByMouseInTheEditorAndBySensorOnADevice(RuntimePlatform platform, string turn)
    {
        Host.Start(platform, "04_Calibrate");
        Run(turn);
        var control = One<ControlManager>();
        Assert.Equal(Application.isEditor, control.MouseLookPlugin.enabled);
        Assert.Equal(20, control.MouseLookPlugin.transform.localRotation.eulerAngles.y, .01);
    }

    [Theory]
    [InlineData(FPS.option.PerSecond, "fps: 32")]
    [InlineData(FPS.option.PerFrame, "fps: 16")]
    public void FpsShowsTheLastSecondsCountOrTheLastFramesEstimate(FPS.option option, string label)
    {
        Host.Start(Android, Scenes.Game);
        One<FPS>().PerSecond = option;
        for (var frame = 0; frame < 80; frame++)
            Engine.Step(1 / 32f);
        for (var frame = 0; frame < 4; frame++)
            Engine.Step(1 / 16f);
        var (position, text) = Assert.Single(GUI.labels);
        Assert.Equal(label, text);
        Assert.Equal(Screen.width - 100, position.x);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void AnimatedUvScrollsAlongTheChosenAxes(bool u, bool v)
    {
        Host.Start(Android, Scenes.Game);
        var uv = One<AnimatedUV>();
        (uv.u, uv.v) = (u, v);
        var material = uv.renderer.material;
        material.SetTextureOffset("_MainTex", new Vector2(.3f, .3f));
        Run("wait 1.5");
        var scrolled = Time.time * .5f % 1;
        float Expected(bool axis, bool other) => axis ? scrolled : other ? 0 : .3f;
        Assert.Equal(Expected(u, v), material.GetTextureOffset("_MainTex").x, .0001);
        Assert.Equal(Expected(v, u), material.GetTextureOffset("_MainTex").y, .0001);
    }

    [Fact]
    public void BoatSoundPitchFollowsItsSpeedAndIsClampedAtRest()
    {
        Game();
        var audio = One<CoasterAudioDynamics>().audio;
        Assert.Equal(.1f, audio.pitch);
        Run("key space", "wait 1");
        Assert.Equal(.2, audio.pitch, .001);
    }

    [Fact]
    public void AProjectileTouchingLandIsRemoved()
    {
        Game();
        Run("key space", "look 0 -60", "wait 0.1", "key space");
        Assert.Single(Projectiles());
        Run("wait 0.1");
        Assert.Empty(Projectiles());
    }

    [Fact]
    public void TimedObjectDestructorRemovesItsObjectAfterASecondDetachingChildren()
    {
        var gun = Game().swivelCannonControlScript;
        var ball = (Rigidbody)Instantiate(gun.projectile, new Vector3(0, 50, 0), Quaternion.identity);
        var child = new GameObject("Child");
        child.transform.parent = ball.transform;
        ball.GetComponent<TimedObjectDestructor>().detachChildren = true;
        Run("wait 0.9");
        Assert.True(ball);
        Run("wait 0.2");
        Assert.False(ball);
        Assert.True(child);
        Assert.Null(child.transform.parent);
    }
}

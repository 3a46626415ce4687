/*
 * Runs the round loop of a VR cannon ride. Start picks the camera rig and input listeners by
 * platform and by an input type read from a LevelCarrier object, then starts SetUpGame. SetUpGame
 * parks the player at the home position with the start menu showing. StartRide moves the player
 * onto the ride, resets the score and plays the ride animation. AddToScore adds points only while
 * isRunning is true. EndRide checks the score against the stored high score and reruns SetUpGame
 * after six seconds. The space key starts a ride when idle and fires the cannon while one runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SwivelGunVR_MainSys : MonoBehaviour
{
    public Transform platformSpawn;
    public GameObject PlatformsSet_00;
    public GameObject currentBarrelSet;
    public SwivelCannonControl swivelCannonControlScript;
    public string inputType;
    public MagnetListener magListenerScript;
    public MagnetSensor magListenerPlugin;
    public OpenDiveSensor OpenDiveSensorScript;
    public MouseLook mouseLookScript;
    public GameObject VRplayer;
    public GameObject VRcameras;
    public GameObject RIFTcameras;
    public GameObject VRrotationObject;
    public Transform homePosition;
    public Transform ridePosition;
    public Animation coasterAnimation;
    public GameObject barrelCounter;
    public int score;
    public TextMesh scoreDisplay;
    public TextMesh scoreToBeatDisplay;
    public GameObject startUI;
    public GameObject gameUI;
    public GameObject helpUI;
    public GameObject aboutUI;
    public GUITexture crosshair;
    public GUITexture MainLogo;
    public float fadeTime = 1f;
    public bool isRunning;
    public GameObject navigationRig;

    public virtual void Start()
    {
        // In the editor, mouse look stands in for head tracking. In builds, desktop players get
        // the RIFT cameras and Android or iPhone get the VR cameras. On mobile the dive sensor
        // stays off until SetUpGame turns it back on after its one-second wait.
        if (!Application.isEditor)
        {
            mouseLookScript.enabled = false;
            if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                VRcameras.SetActive(false);
                RIFTcameras.SetActive(true);
            }
            else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                VRcameras.SetActive(true);
                OpenDiveSensorScript.enabled = false;
                RIFTcameras.SetActive(false);
            }
        }
        else
        {
            OpenDiveSensorScript.enabled = false;
            mouseLookScript.enabled = true;
        }
        // With no LevelCarrier object in the scene, input falls back to "screen". Only the exact
        // string "magnet" enables both magnet components.
        GameObject levelCarrier = GameObject.Find("LevelCarrier");
        if (levelCarrier != null)
        {
            LevelCarrier levelCarrierScript = (LevelCarrier) levelCarrier.GetComponent(typeof(LevelCarrier));
            inputType = levelCarrierScript.gameInputType;
        }
        else inputType = "screen";
        if (inputType == "magnet")
        {
            magListenerPlugin.enabled = true;
            magListenerScript.enabled = true;
        }
        else
        {
            magListenerScript.enabled = false;
            magListenerPlugin.enabled = false;
        }
        StartCoroutine_Auto(SetUpGame());
    }

    public virtual IEnumerator SetUpGame()
    {
        isRunning = false;
        // The old barrel set is removed before a new one is spawned, so repeated rounds don't
        // stack sets.
        if (currentBarrelSet != null) Destroy(currentBarrelSet);
        // PlayerPrefs.GetInt returns 0 when the "Score" key has never been saved, so the first run
        // shows 0 as the score to beat.
        scoreToBeatDisplay.text = PlayerPrefs.GetInt("Score").ToString();
        yield return new WaitForSeconds(1);
        if (!Application.isEditor) OpenDiveSensorScript.enabled = true;
        navigationRig.SetActive(true);
        currentBarrelSet = (GameObject) Instantiate(PlatformsSet_00, platformSpawn.transform.position, platformSpawn.transform.rotation);
        // The cannon stays locked until StartRide sets this flag back to true.
        swivelCannonControlScript.isCannonReady = false;
        StartCoroutine_Auto(RunLogoFade());
        VRplayer.transform.position = homePosition.position;
        VRplayer.transform.rotation = homePosition.rotation;
        // The rotation object's local rotation is reset to zero here, while StartRide sets it to a
        // 133-degree yaw for the ride.
        Vector3 newRotation = Vector3.zero;
        var localRotation = VRrotationObject.transform.localRotation;
        localRotation.eulerAngles = newRotation;
        VRrotationObject.transform.localRotation = localRotation;
        // Parenting keeps the player attached to homePosition if that transform moves.
        VRplayer.transform.parent = homePosition.transform;
        coasterAnimation.Play("idle");
        startUI.SetActive(true);
        gameUI.SetActive(false);
        helpUI.SetActive(false);
        aboutUI.SetActive(false);
    }

    public virtual void StartRide()
    {
        isRunning = true;
        swivelCannonControlScript.isCannonReady = true;
        navigationRig.SetActive(false);
        startUI.SetActive(false);
        gameUI.SetActive(true);
        helpUI.SetActive(false);
        aboutUI.SetActive(false);
        // The crosshair fades out as the ride begins. It fades back in through RunLogoFade during
        // the next setup.
        StartCoroutine_Auto(FadeGUITexture(crosshair, fadeTime, Fade.Out));
        score = 0;
        scoreDisplay.text = score.ToString();
        VRplayer.transform.position = ridePosition.position;
        VRplayer.transform.rotation = ridePosition.rotation;
        Vector3 newRotation = new Vector3(0, 133, 0);
        var localRotation = VRrotationObject.transform.localRotation;
        localRotation.eulerAngles = newRotation;
        VRrotationObject.transform.localRotation = localRotation;
        // Parenting to ridePosition makes the player follow it wherever it goes while the "ride"
        // animation plays.
        VRplayer.transform.parent = ridePosition.transform;
        coasterAnimation.Play("ride");
    }

    public virtual IEnumerator EndRide()
    {
        // Only a strictly higher score replaces the saved one. A tie shows "Try again." Clearing
        // isRunning stops AddToScore from counting during the six-second pause before the reset.
        int savedScore = PlayerPrefs.GetInt("Score");
        if (score > savedScore)
        {
            scoreDisplay.text = score + " - High Score!";
            PlayerPrefs.SetInt("Score", score);
        }
        else scoreDisplay.text = score + " - Try again.";
        isRunning = false;
        yield return new WaitForSeconds(6);
        StartCoroutine_Auto(SetUpGame());
    }

    public virtual void ShowHelp()
    {
        startUI.SetActive(false);
        gameUI.SetActive(false);
        helpUI.SetActive(true);
        aboutUI.SetActive(false);
    }

    public virtual void ShowAbout()
    {
        startUI.SetActive(false);
        gameUI.SetActive(false);
        helpUI.SetActive(false);
        aboutUI.SetActive(true);
    }

    public virtual void Update()
    {
        // GetKeyUp is true only on the frame the key is released, so holding space fires once.
        if (Input.GetKeyUp("space"))
        {
            if (!isRunning) StartRide();
            else swivelCannonControlScript.FireTheCannon(0);
        }
    }

    public virtual void AddToScore()
    {
        if (isRunning)
        {
            score += 1;
            audio.Play();
            scoreDisplay.text = score.ToString();
        }
    }

    /// <summary>
    /// First hides the logo and the crosshair. Each yielded StartCoroutine waits for its fade to
    /// finish, so the order is: 0.5 s pause, logo fades in, 1 s hold, logo fades out, crosshair
    /// fades in.
    /// </summary>
    public virtual IEnumerator RunLogoFade()
    {
        var logoColor = MainLogo.color;
        logoColor.a = 0;
        MainLogo.color = logoColor;
        var crosshairColor = crosshair.color;
        crosshairColor.a = 0;
        crosshair.color = crosshairColor;
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine_Auto(FadeGUITexture(MainLogo, fadeTime, Fade.In));
        yield return new WaitForSeconds(1);
        yield return StartCoroutine_Auto(FadeGUITexture(MainLogo, fadeTime, Fade.Out));
        yield return StartCoroutine_Auto(FadeGUITexture(crosshair, fadeTime, Fade.In));
    }

    /// <summary>
    /// i rises by deltaTime/timer each frame, so a fade lasts about timer seconds. With timer 1 at
    /// 60 fps, i grows by about 0.0167 per frame. Mathf.Lerp clamps i past 1, so the last frame
    /// lands exactly on the end value. The 0.5 factor caps the alpha at 0.5.
    /// </summary>
    public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
    {
        float start = fadeType != Fade.In ? 1f : 0;
        float end = fadeType != Fade.In ? 0 : 1f;
        float i = 0;
        var step = 1f / timer;
        while (i < 1f)
        {
            i += step * Time.deltaTime;
            var color = guiObject.color;
            color.a = Mathf.Lerp(start, end, i) * 0.5f;
            guiObject.color = color;
            yield return null;
        }
    }
}

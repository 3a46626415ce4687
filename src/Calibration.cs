/*
 * Turns on the head-tracking sensor, then resets the rotator to identity five seconds after start.
 * LoadNextLevel records the chosen input mode on the persistent carrier and loads the ride scene.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class Calibration : MonoBehaviour
{
    public LevelCarrier levelCarrierObject;
    public OpenDiveSensor OpenDiveSensorScript;
    public GameObject rotatorObject;
    public virtual void Start()
    {
        OpenDiveSensorScript.enabled = true;
        // The five-second delay lets the sensor settle before recentring.
        Invoke("ReCenterCamera", 5);
    }

    public virtual void LoadNextLevel(object input)
    {
        // Inputs other than "magnet" or "screen" leave gameInputType unchanged but still load the
        // scene.
        if (object.Equals(input, "magnet"))
            levelCarrierObject.gameInputType = "magnet";
        else if (object.Equals(input, "screen"))
            levelCarrierObject.gameInputType = "screen";
        Application.LoadLevel("05_SwivelGun_LogRideEdition");
    }

    public virtual void ReCenterCamera()
    {
        rotatorObject.transform.rotation = Quaternion.identity;
    }
}

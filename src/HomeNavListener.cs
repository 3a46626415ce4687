/*
 * Turning the device to portrait vibrates it and leaves the ride.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class HomeNavListener : MonoBehaviour
{
    public SwivelGunVR_MainSys mainSystem;
    public GameObject levelCarrierObject;
    public virtual void Start()
    {
        levelCarrierObject = GameObject.Find("LevelCarrier");
    }

    public virtual void Update()
    {
        if (Application.isEditor == false && Input.deviceOrientation == DeviceOrientation.Portrait)
        {
            Handheld.Vibrate();
            // If the ride is not running, the carrier is destroyed so the calibration scene can
            // make a fresh one; otherwise the ride scene reloads.
            if (mainSystem.isRunning == false)
            {
                if (levelCarrierObject != null)
                    UnityEngine.Object.Destroy(levelCarrierObject);
                Application.LoadLevel("04_Calibrate");
            }
            else
                Application.LoadLevel("05_SwivelGun_LogRideEdition");
        }
    }
}

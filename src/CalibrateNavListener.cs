/*
 * On a device, turning it to portrait vibrates it and quits the app; in the editor nothing
 * happens.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class CalibrateNavListener : MonoBehaviour
{
    public virtual void Update()
    {
        if (Application.isEditor == false && Input.deviceOrientation == DeviceOrientation.Portrait)
            QuitGame();
    }

    public virtual void QuitGame()
    {
        Handheld.Vibrate();
        Application.Quit();
    }
}

/*
 * Picks one look controller at start: mouse look in the editor and the head-tracking sensor on a
 * device, turning the other off so they never both drive the camera.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class ControlManager : MonoBehaviour
{
    public OpenDiveSensor DurovisPlugin;
    public MouseLook MouseLookPlugin;
    public virtual void Start()
    {
        if (Application.isEditor)
        {
            DurovisPlugin.enabled = false;
            MouseLookPlugin.enabled = true;
        }
        else
        {
            DurovisPlugin.enabled = true;
            MouseLookPlugin.enabled = false;
        }
    }

    public virtual void Update()
    {
    }
}

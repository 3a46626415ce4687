/*
 * A magnet trigger fires the cannon; Start turns on the compass input.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class MagnetListener : MagnetSensor.OnCardboardTriggerListener
{
    public SwivelCannonControl recieverScript;
    public MagnetListener()
    {
    }

    public override void Start()
    {
        Input.compass.enabled = true;
    }

    public override void onCardboardTrigger()
    {
        // The argument is ignored, and the cannon's ready and reload checks still apply.
        recieverScript.FireTheCannon(0);
        Debug.Log("Fire");
    }
}

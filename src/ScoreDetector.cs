/*
 * Finds "_GameSystem" at start and scores a barrel when it leaves the trigger.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class ScoreDetector : MonoBehaviour
{
    public GameObject MainSystem;
    public virtual void Start()
    {
        MainSystem = GameObject.Find("_GameSystem");
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "Barrel")
        {
            MainSystem.SendMessage("AddToScore");
            // The retag stops the same barrel from scoring twice.
            other.tag = "BarrelDead";
        }
    }
}

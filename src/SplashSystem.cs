/*
 * Reacts to ride triggers: a splash pad shows the front splash object for five seconds, and
 * "EndRide" tells the main system to end the ride.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class SplashSystem : MonoBehaviour
{
    public GameObject frontSplashPartcile;
    public GameObject MainSystem;
    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "SplashPad")
            StartCoroutine_Auto(BigSplash());
        else if (other.tag == "EndRide")
            MainSystem.SendMessage("EndRide");
    }

    public virtual IEnumerator BigSplash()
    {
        print("Big Splash");
        frontSplashPartcile.SetActive(true);
        // Each pad entry starts its own coroutine, so an earlier one can hide a splash started
        // later.
        yield return new WaitForSeconds(5);
        frontSplashPartcile.SetActive(false);
    }
}

/*
 * When a collider tagged "Barrel" enters this trigger, it tells the game system to add a point and
 * destroys that Collider component; for "BarrelDead" it only destroys it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class BarrelCounterControl : MonoBehaviour
{
    public GameObject gameSystem;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Barrel")
        {
            gameSystem.SendMessage("AddToScore");
            UnityEngine.Object.Destroy(other);
        }

        if (other.tag == "BarrelDead")
            UnityEngine.Object.Destroy(other);
    }
}

/*
 * Keeps the cannon aimed at the target each frame and fires a projectile on a tap or an outside
 * call, with a reload delay.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class SwivelCannonControl : MonoBehaviour
{
    public Transform target;
    public float damping = 6;
    public bool smooth = true;
    public GameObject cannon;
    public Transform cannonFirePoint;
    public bool isCannonReady;
    public Rigidbody projectile;
    public float cannonPower;
    public float reloadTime;
    public bool canFire;
    public virtual void LateUpdate()
    {
        // LateUpdate aims after other updates have moved the target this frame.
        if (target)
            cannon.transform.LookAt(target);
    }

    public virtual void OnTap(TapGesture e)
    {
        FireTheCannon("na");
    }

    public virtual void FireTheCannon(object inputnull)
    {
        // Firing needs both isCannonReady and canFire; canFire is cleared at once, so further
        // calls are ignored until FireResetTimer sets it again after reloadTime seconds.
        if (isCannonReady && canFire)
        {
            canFire = false;
            StartCoroutine_Auto(FireResetTimer());
            var newObject = (Rigidbody)UnityEngine.Object.Instantiate(projectile, cannonFirePoint.transform.position, cannonFirePoint.transform.rotation);
            // The projectile moves along the fire point's forward axis at cannonPower units per
            // second.
            newObject.velocity = cannonFirePoint.transform.TransformDirection(Vector3.forward * cannonPower);
        }
    }

    public virtual IEnumerator FireResetTimer()
    {
        yield return new WaitForSeconds(reloadTime);
        canFire = true;
    }
}

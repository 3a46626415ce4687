/*
 * Destroys any object tagged "CannonProjectile" that is still touching this collider.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class LandCollider : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "CannonProjectile")
            UnityEngine.Object.Destroy(collision.gameObject);
    }
}

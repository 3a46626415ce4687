/*
 * Sets audio pitch from rigidbody speed, clamped to .1 to 4.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class CoasterAudioDynamics : MonoBehaviour
{
    public float audioClipSpeed = 10;
    public virtual void Update()
    {
        // At speed 20 and audioClipSpeed 10, the pitch is 2.
        var pitch = this.rigidbody.velocity.magnitude / audioClipSpeed;
        this.audio.pitch = Mathf.Clamp(pitch, .1f, 4);
    }
}

/*
 * Scrolls the renderer's main texture over time along U, V or both while canScroll is set; with
 * neither axis flag set, nothing moves.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class AnimatedUV : MonoBehaviour
{
    public bool canScroll;
    public float scrollSpeed = .5f;
    public bool u;
    public bool v;
    public virtual void Update()
    {
        // The offset wraps into 0 to 1: at time 3.4 and speed .5, 1.7 % 1 gives 0.7.
        var offset = Time.time * scrollSpeed % 1;
        if (canScroll)
        {
            if (u && v)
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
            else if (u)
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
            else if (v)
                this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
        }
    }
}

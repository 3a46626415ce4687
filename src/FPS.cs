/*
 * Counts frames and draws the rate in the top-right corner.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class FPS : MonoBehaviour
{
    public option PerSecond = option.PerSecond;
    int fps;
    int fpsCount;
    float sec;
    public float duration = .1f;
    float lastTime;
    public virtual void Update()
    {
        if (PerSecond == option.PerSecond)
        {
            sec += Time.deltaTime;
            // PerSecond mode counts frames and publishes the total once a second of deltaTime has
            // built up, then starts again.
            if (sec >= 1)
            {
                sec = 0;
                fps = fpsCount;
                fpsCount = 0;
            }

            fpsCount++;
        }
        else if (lastTime >= duration)
        {
            fpsCount = 0;
            sec = 0;
            // PerFrame mode, every duration seconds, adds the current deltaTime until it reaches
            // 1, so a deltaTime of 0.02 gives about 50.
            while (sec < 1)
            {
                sec += Time.deltaTime;
                fpsCount++;
            }

            fps = fpsCount;
            lastTime = 0;
        }
        else
        {
            lastTime += Time.deltaTime;
        }
    }

    public virtual void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 100, 10, 100f, 100f), "fps: " + fps);
    }

    [Serializable]
    public enum option
    {
        PerSecond,
        PerFrame
    }
}

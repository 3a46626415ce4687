/*
 * Sets the texture to invisible, waits, fades it in, pauses, fades it out, pauses again, then
 * loads nextscene. Each step waits for the one before it, because every yield waits on its
 * coroutine.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class splashscreen : MonoBehaviour
{
    public GUITexture guiObject;
    public float fadeTime = 1;
    public string nextscene = "demoscene";
    public virtual IEnumerator Start()
    {
        Color startColor = guiObject.color;
        startColor.a = 0;
        guiObject.color = startColor;
        yield return new WaitForSeconds(0.5f);
        // Yielding the started coroutine holds Start until the fade is done.
        yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.In));
        yield return new WaitForSeconds(0.25f);
        yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.Out));
        yield return new WaitForSeconds(0.25f);
        Application.LoadLevel(nextscene);
    }

    public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
    {
        var start = fadeType == Fade.In ? 0f : 1f;
        var end = fadeType == Fade.In ? 1f : 0f;
        var i = 0f;
        // The step is the fraction of the fade per second, so with fadeTime 1 at 60 frames per
        // second i grows by about 0.017 a frame and reaches 1 in about 60 frames.
        var step = 1 / timer;
        while (i < 1f)
        {
            i += step * Time.deltaTime;
            var color = guiObject.color;
            // Lerp clamps any overshoot past 1, and the factor .5 keeps alpha between 0 and 0.5.
            color.a = Mathf.Lerp(start, end, i) * .5f;
            guiObject.color = color;
            yield return null;
        }
    }
}

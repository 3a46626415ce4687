/*
 * Shows the texture at full alpha, waits one second, fades it out, then loads nextscene after a
 * short pause.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
[Serializable]
public class splashscreen1 : MonoBehaviour
{
    public GUITexture guiObject;
    public float fadeTime = 1;
    public string nextscene = "demoscene";
    public virtual IEnumerator Start()
    {
        Color startColor = guiObject.color;
        // The alpha starts at 1, but the fade's first frame drops it to about 0.5, because the
        // fade scales alpha by .5.
        startColor.a = 1;
        guiObject.color = startColor;
        yield return new WaitForSeconds(1);
        yield return StartCoroutine_Auto(FadeGUITexture(guiObject, fadeTime, Fade.Out));
        yield return new WaitForSeconds(0.25f);
        Application.LoadLevel(nextscene);
    }

    public virtual IEnumerator FadeGUITexture(GUITexture guiObject, float timer, Fade fadeType)
    {
        var start = fadeType == Fade.In ? 0f : 1f;
        var end = fadeType == Fade.In ? 1f : 0f;
        var i = 0f;
        var step = 1 / timer;
        while (i < 1f)
        {
            // A fadeTime of 0 makes the step infinite, so the loop ends after a single frame.
            i += step * Time.deltaTime;
            var color = guiObject.color;
            // For Fade.Out, alpha falls from 0.5 to 0 as i goes from 0 to 1.
            color.a = Mathf.Lerp(start, end, i) * .5f;
            guiObject.color = color;
            yield return null;
        }
    }
}

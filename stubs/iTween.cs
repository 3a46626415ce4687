// Stand-in for the iTween library: RotateTo (keys z, time, islocal) turns the object's local z angle
// the shorter way, ValueTo (keys from, to, time, onupdate) sends the value to the object's onupdate
// method each frame; both linear over time. A new tween of one kind replaces the one running, and
// Stop (target, type) ends that kind's tweens on the object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind, onupdate;
    float from, to, time, elapsed;

    public static void RotateTo(GameObject target, Hashtable args)
    {
        var tween = Begin(target, "rotate", args);
        tween.from = target.transform.localRotation.eulerAngles.z;
        tween.to = tween.from + Mathf.DeltaAngle(tween.from, Convert.ToSingle(args["z"]));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var tween = Begin(target, "value", args);
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.onupdate = (string)args["onupdate"];
    }

    public static void Stop(GameObject target, string type)
    {
        foreach (var tween in target.components.OfType<iTween>().Where(t => t.kind == type).ToList())
        {
            tween.kind = null;
            tween.enabled = false;
            Destroy(tween);
        }
    }

    static iTween Begin(GameObject target, string kind, Hashtable args)
    {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind) ?? target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = Convert.ToSingle(args["time"]);
        tween.elapsed = 0;
        return tween;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        var value = Mathf.Lerp(from, to, elapsed / time);
        if (kind == "value")
            gameObject.SendMessage(onupdate, value);
        else
        {
            var angles = transform.localRotation.eulerAngles;
            transform.localRotation = Quaternion.Euler(angles.x, angles.y, value);
        }
        if (elapsed >= time)
        {
            kind = null;
            Destroy(this);
        }
    }
}

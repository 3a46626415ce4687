// Stand-in for the Unity player's frame loop, which the host drives: messages by name, coroutines,
// Invoke, deferred Destroy and scene loading. Engine itself is not Unity API; the host registers
// its scenes here and plays frames with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    const BindingFlags Instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    internal static List<GameObject> objects;
    internal static List<Object> destroyQueue;
    internal static List<Coroutine> coroutines;
    internal static List<(MonoBehaviour script, string method, float time)> invokes;
    static Dictionary<string, Action> scenes;
    internal static string pendingLevel;
    static int frame;
    public static bool quit;

    static Engine() => Reset();

    // Fresh state: no objects or scenes, time 0, no input, empty PlayerPrefs, an Android player.
    public static void Reset()
    {
        objects = new();
        destroyQueue = new();
        coroutines = new();
        invokes = new();
        scenes = new();
        pendingLevel = Application.loadedLevelName = null;
        frame = 0;
        quit = false;
        Time.time = Time.deltaTime = 0;
        Input.keyUp = null;
        Input.mouseX = Input.mouseY = 0;
        Input.deviceOrientation = DeviceOrientation.Unknown;
        Input.compass = new Compass();
        Input.gyro = new Gyroscope();
        Application.platform = RuntimePlatform.Android;
        Application.isEditor = false;
        PlayerPrefs.ints.Clear();
        GUI.labels.Clear();
        Physics.contacts.Clear();
    }

    public static void AddScene(string name, Action build) => scenes[name] = build;

    // Takes an object and its children out of the scene, to be copied by Instantiate.
    public static void MakePrefab(GameObject prefab)
    {
        objects.Remove(prefab);
        foreach (var child in prefab.transform.children)
            MakePrefab(child.gameObject);
    }

    public static void Step(float deltaTime)
    {
        frame++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Awake runs on the next Step after a script is added, not at AddComponent or scene load
        // as in Unity, so fields a builder wires right after creating a script are already set
        // when Awake runs.
        Each("Awake", s => !s.awoken && (s.awoken = true));
        Each("Start", s => s.awoken && !s.started && s.enabled && (s.started = true));
        Physics.Step(deltaTime);
        Each("Update", s => s.started && s.enabled);
        foreach (var c in coroutines.ToList())
        {
            if (!coroutines.Contains(c))
                continue;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                coroutines.Remove(c);
            else if (c.wait is WaitForSeconds ? Time.time >= c.until - 1e-4f : c.wait is Coroutine inner ? inner.done : c.frame < frame)
                Advance(c);
        }
        foreach (var call in invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
        {
            invokes.Remove(call);
            if (call.script)
                Call(call.script, call.method, null);
        }
        Each("LateUpdate", s => s.started && s.enabled);
        GUI.labels.Clear();
        Each("OnGUI", s => s.started && s.enabled);
        foreach (var obj in destroyQueue.ToList())
            Kill(obj);
        destroyQueue.Clear();
        Input.keyUp = null;
        Input.mouseX = Input.mouseY = 0;
        if (pendingLevel != null)
            Load();
    }

    static void Load()
    {
        var name = pendingLevel;
        pendingLevel = null;
        foreach (var root in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
            Kill(root);
        GUI.labels.Clear();
        if (!scenes.TryGetValue(name, out var build))
        {
            Debug.Log("scene not found: " + name);
            return;
        }
        Application.loadedLevelName = name;
        build();
        Debug.Log("scene loaded: " + name);
    }

    static void Kill(Object obj)
    {
        if (obj is Component component)
        {
            component.destroyed = true;
            component.gameObject.components.Remove(component);
            return;
        }
        var gameObject = (GameObject)obj;
        foreach (var child in gameObject.transform.children.ToList())
            Kill(child.gameObject);
        gameObject.transform.parent?.children.Remove(gameObject.transform);
        gameObject.destroyed = true;
        objects.Remove(gameObject);
        foreach (var c in gameObject.components)
            c.destroyed = true;
    }

    internal static IEnumerable<T> All<T>() where T : Component =>
        objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    static void Each(string message, Func<MonoBehaviour, bool> when)
    {
        foreach (var script in All<MonoBehaviour>())
            if (script.gameObject.activeInHierarchy && when(script))
                Send(script, message);
    }

    // Calls the method by name; one that returns IEnumerator runs as a coroutine.
    internal static void Send(MonoBehaviour script, string method, object value = null)
    {
        if (Call(script, method, value) is IEnumerator routine)
            Run(script, routine, null);
    }

    internal static object Call(MonoBehaviour script, string method, object value)
    {
        var key = (script.GetType(), method);
        if (!methods.TryGetValue(key, out var info))
            methods[key] = info = key.Item1.GetMethods(Instance).FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
        if (info == null)
            return null;
        var args = info.GetParameters().Length == 0 ? null : new[] { value };
        return info.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
    {
        var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
        coroutines.Add(coroutine);
        Advance(coroutine);
        return coroutine;
    }

    static void Advance(Coroutine c)
    {
        if (!c.routine.MoveNext())
        {
            coroutines.Remove(c);
            c.done = true;
            foreach (var waiting in coroutines.Where(w => w.wait == c).ToList())
                Advance(waiting);
            return;
        }
        c.wait = c.routine.Current;
        c.frame = frame;
        if (c.wait is WaitForSeconds wait)
            c.until = Time.time + wait.seconds;
    }

    internal static GameObject Copy(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
        copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        foreach (var component in original.components.Where(c => !(c is Transform)))
        {
            // MemberwiseClone makes a shallow copy. Fields that refer to objects inside the copied
            // hierarchy still point to the original's objects, whereas Unity's Instantiate points
            // them at the copies.
            var clone = (Component)component.Clone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour script)
                script.awoken = script.started = false;
            copy.components.Add(clone);
        }
        foreach (var child in original.transform.children)
            Copy(child.gameObject, copy.transform);
        return copy;
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal string name;
    internal object wait;
    internal float until;
    internal int frame;
    internal bool done;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Stand-in for the Unity engine's object model: objects, game objects, components and the
// transform hierarchy, with only the members that the scripts, the other stand-ins and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    // A destroyed object compares equal to null, as in Unity.
    public static implicit operator bool(Object obj) => !IsNull(obj);

    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

    internal Object Clone() => (Object)MemberwiseClone();

    public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

    public static void DestroyObject(Object obj) => Destroy(obj);

    /// <summary>
    /// Only a GameObject is accepted here, and passing a component throws InvalidCastException;
    /// Unity applies the call to the component's object.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

    public static T[] FindObjectsOfType<T>() where T : Component => Engine.All<T>().ToArray();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var component = original as Component;
        var copy = Engine.Copy(component ? component.gameObject : (GameObject)original, null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return component ? copy.GetComponent(component.GetType()) : copy;
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public int layer;
    internal bool keep;
    internal readonly List<Component> components = new();
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; internal set; } = true;

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public Renderer renderer => GetComponent<Renderer>();

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

    public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

    // Reaches every script on the object, enabled or not, as in Unity.
    public void SendMessage(string methodName, object value = null)
    {
        // A method that no script on the object has is skipped silently here, whereas Unity's
        // SendMessage logs an error by default when nothing receives it.
        foreach (var script in components.OfType<MonoBehaviour>().ToList())
            Engine.Send(script, methodName, value);
    }

    public void SendMessageUpwards(string methodName, object value = null)
    {
        SendMessage(methodName, value);
        transform.parent?.gameObject.SendMessageUpwards(methodName, value);
    }

    /// <summary>
    /// Matches the name alone. Unity also accepts a path with slashes, which this stub treats as a
    /// plain name.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public string tag
    {
        get => gameObject.tag;
        set => gameObject.tag = value;
    }

    public Rigidbody rigidbody => GetComponent<Rigidbody>();

    public AudioSource audio => GetComponent<AudioSource>();

    public Renderer renderer => GetComponent<Renderer>();

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessageUpwards(methodName, value);
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.Run(this, routine, null);

    public Coroutine StartCoroutine(string methodName, object value) => Engine.Run(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);

    public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.name == methodName);

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    Transform parentTransform;
    internal readonly List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    // Keeps the world pose when the parent changes.
    public Transform parent
    {
        get => parentTransform;
        set
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void DetachChildren()
    {
        foreach (var child in children.ToList())
            child.parent = null;
    }
}

// Stand-in for Unity's device, screen and asset classes: the input the host sets for each frame,
// time, the player's platform, logging, GUI labels, PlayerPrefs in memory, and the components that
// hold what would be drawn or heard (no renderer, audio or asset loading).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Time
{
    public static float time, deltaTime;
}

public enum DeviceOrientation
{
    Unknown,
    Portrait,
    LandscapeLeft
}

public class Compass
{
    public bool enabled;
    public Vector3 rawVector;
}

public class Gyroscope
{
    public Quaternion attitude = Quaternion.identity;
}

// The host sets these before a frame; Engine.Step clears the key and mouse movement after it.
public static class Input
{
    public static string keyUp;
    public static float mouseX, mouseY;
    public static DeviceOrientation deviceOrientation;
    public static Compass compass;
    public static Gyroscope gyro;

    public static bool GetKeyUp(string name) => keyUp == name;

    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
}

public enum RuntimePlatform
{
    OSXEditor,
    OSXPlayer,
    WindowsPlayer,
    WindowsEditor,
    IPhonePlayer,
    Android
}

public static class Application
{
    public static bool isEditor;
    public static RuntimePlatform platform;
    public static string loadedLevelName;

    public static void LoadLevel(string name) => Engine.pendingLevel = name;

    public static void Quit()
    {
        Debug.Log("quit");
        Engine.quit = true;
    }
}

public static class Handheld
{
    public static void Vibrate() => Debug.Log("vibrate");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    public static void DrawLine(Vector3 start, Vector3 end)
    {
    }
}

public static class GUI
{
    // The labels drawn in the last frame.
    public static readonly List<(Rect position, string text)> labels = new();

    public static void Label(Rect position, string text) => labels.Add((position, text));
}

public static class Screen
{
    public static int width = 1280;
}

public static class PlayerPrefs
{
    internal static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

    public static void SetInt(string key, int value) => ints[key] = value;
}

public class TextMesh : Component
{
    public string text;
}

public class GUITexture : Behaviour
{
    public Color color = new Color(.5f, .5f, .5f, .5f);
}

public class AudioSource : Behaviour
{
    public float pitch = 1;
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public class Texture2D : Object
{
}

public class Material : Object
{
    readonly Dictionary<string, Vector2> offsets = new();
    readonly Dictionary<string, float> floats = new();
    public Texture2D mainTexture;

    public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;

    public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var offset) ? offset : new Vector2(0, 0);

    public void SetFloat(string name, float value) => floats[name] = value;

    public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
}

public class Renderer : Component
{
    Material shared;

    public Material material => shared ??= new Material();
}

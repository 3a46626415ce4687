// The host's part that the Unity player would play: it starts at 01_Splash and plays frames at 50
// a second from the device input typed on standard input, one command a line. The optional first
// argument names the platform (a RuntimePlatform name; Android when none).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Host.Start(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0], true) : RuntimePlatform.Android, "01_Splash");
for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
{
    Host.Command(line);
    Console.WriteLine(Host.Report());
}

public static class Host
{
    public const float FrameTime = 0.02f;

    public static void Start(RuntimePlatform platform, string scene)
    {
        Engine.Reset();
        Scenes.Register();
        Application.platform = platform;
        Application.isEditor = platform.ToString().EndsWith("Editor");
        Application.LoadLevel(scene);
        Engine.Step(FrameTime);
    }

    // Each command but wait plays one frame.
    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "wait":
                for (var left = Number(1); left > 1e-3f && !Engine.quit; left -= FrameTime)
                    Engine.Step(FrameTime);
                return;
            case "look":
                Input.gyro.attitude = Quaternion.Euler(-Number(2), Number(1), 0);
                break;
            case "mouse":
                (Input.mouseX, Input.mouseY) = (Number(1), Number(2));
                break;
            case "key":
                Input.keyUp = words[1];
                break;
            case "tap":
                Input.keyUp = "mouse 0";
                break;
            case "magnet":
                Input.compass.rawVector = new Vector3(0, 0, 500);
                Engine.Step(FrameTime);
                Input.compass.rawVector = Vector3.zero;
                return;
            case "upright":
                Input.deviceOrientation = DeviceOrientation.Portrait;
                break;
            case "flat":
                Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Step(FrameTime);
    }

    // What the screen shows: the active TextMeshes, the GUI labels and the visible GUITextures.
    public static string Report() => $"[{Time.time:0.00}s {Application.loadedLevelName}] " + string.Join(" | ",
        UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(t => $"{t.gameObject.name}: {t.text}")
            .Concat(GUI.labels.Select(l => l.text))
            .Concat(UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(g => g.enabled).Select(g => $"{g.gameObject.name} alpha {g.color.a:0.00}")));
}

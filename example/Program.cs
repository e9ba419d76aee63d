/*
 * Drives the game from text commands on standard input. Main loads a scene through Start, then
 * hands each line to Run. Run sets the input for one frame and steps the engine once, or steps it
 * many times for wait. Engine.Scenes and Engine.BuildScene are set before any load, since the
 * engine looks scene names up in the first and builds scenes through the second. Show reads the
 * engine's objects and GUI state back out as text, so a script of commands can check what the
 * player would see.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host: starts a scene, then runs one frame for each input command, and prints the screen on
/// `show`.
/// </summary>
public static class Host
{
    /// <summary>
    /// Matches the 0.02 seconds the engine adds each frame at time scale 1, so wait can turn
    /// seconds into a frame count.
    /// </summary>
    private const float FrameSeconds = 0.02f;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "splash");
        string line;
        // The loop ends at end of input or once Engine.quit is set.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    /// <summary>Loads the scene with the device at rest and runs its first frame.</summary>
    public static void Start(string scene)
    {
        Engine.Scenes = Scenes.Names;
        Engine.BuildScene = Scenes.Build;
        Engine.quit = false;
        Time.timeScale = 1f;
        Input.axes.Clear();
        Input.joystickNames = new string[0];
        Application.LoadLevel(scene);
        // This first Frame runs the new scene, calling Start on each running behaviour before its
        // first Update.
        Engine.Frame();
    }

    /// <summary>Runs one command; returns what it prints.</summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps spaces in the argument, so "type hello world"
        // gives rest "hello world".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "key":
                if (!Enum.TryParse(rest, out KeyCode key))
                    return "unknown key: " + rest + "\n";
                Input.keysPressed.Add(key);
                break;
            case "button":
                Input.buttonsPressed.Add(rest);
                break;
            case "axis":
                string[] axis = rest.Split(' ');
                Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                break;
            case "type":
                // A typed backslash followed by b becomes a backspace character, so a command can
                // erase text.
                Input.inputString = rest.Replace("\\b", "\b");
                break;
            case "click":
                GUITexture target = GameObject.Find(rest)?.guiTexture;
                if (target == null)
                    return "no GUITexture named " + rest + "\n";
                Rect area = target.GetScreenRect();
                // Aims the mouse at the centre of the texture's screen rect; a 160 by 60 button
                // inset at (100, 500), with its transform at the origin, is clicked at (180, 530).
                Input.mousePosition = new Vector3(area.x + area.width / 2, area.y + area.height / 2, 0);
                Input.leftMouseDown = true;
                break;
            case "touch":
                string[] touch = rest.Split(' ');
                Input.touches = new[] { new Touch { position = new Vector2(float.Parse(touch[0], CultureInfo.InvariantCulture), float.Parse(touch[1], CultureInfo.InvariantCulture)), phase = Enum.Parse<TouchPhase>(touch[2]) } };
                break;
            case "wait":
                // Rounds seconds to frames, so wait 1 runs 50 frames and wait 0.1 runs 5, stopping
                // early if the game quits.
                for (int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameSeconds); frames > 0 && !Engine.quit; frames--)
                    Engine.Frame();
                return "";
            case "joysticks":
                // Sets the connected controllers without running a frame; an empty argument means
                // no controllers.
                Input.joystickNames = rest.Length == 0 ? new string[0] : rest.Split(',');
                return "";
            case "show":
                return Show();
            case "":
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
        // Every input command falls through to here, so one frame sees the input it set, and the
        // end of that frame ends any one-frame input.
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// The screen as text: the scene, the texts and textures shown, the last frame's GUI controls,
    /// the objects by name and where each ball is.
    /// </summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + Scenes.Names[Application.loadedLevel] + "\n");
        // Only active objects count, so inactive prefabs are neither listed nor counted.
        var live = Engine.Objects.Where(o => o.active).ToList();
        foreach (GameObject o in live)
        {
            if (o.guiText is GUIText label && label.enabled)
                text.Append($"text {o.name}: \"{label.text}\"\n");
            if (o.guiTexture is GUITexture image && image.enabled && image.color.a > 0)
                text.Append($"texture {o.name} {image.color} {(image.texture ? image.texture.name : "none")}\n");
        }
        foreach (var control in GUI.controls)
            text.Append($"control \"{control.Value}\"{(control.Key != null && control.Key == GUI.focusedControl ? " (focused)" : "")}\n");
        // Repeated names are counted, so three active objects named Candy print as "Candy x3".
        text.Append("objects: " + string.Join(", ", live.GroupBy(o => o.name).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)) + "\n");
        // Each object that has a keymanager counts as a player ball.
        foreach (GameObject o in live.Where(o => o.GetComponent<keymanager>() != null))
            text.Append($"ball {o.name} at {o.transform.position}\n");
        return text.ToString();
    }
}

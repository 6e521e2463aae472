// The Unity player's part: typed commands that point the mouse, press keys and buttons, run frames
// and print the scene.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Steamworks;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Fixed step for every frame the player runs; Frames turns seconds into a count of these
    /// steps.
    /// </summary>
    public const float frameTime = 1f / 60f;

    public static void Frames(float seconds)
    {
        // Example: 0.5 s gives 30 - 0.001, which rounds up to 30 frames. The small subtraction
        // keeps float error such as 30.0000x from rounding up to 31. A zero or negative time still
        // runs one frame.
        int count = Math.Max(1, (int)Math.Ceiling(seconds / frameTime - 0.001));
        // Stops early once the game has asked to quit, so a long wait does not keep stepping a
        // finished engine.
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(frameTime);
    }

    /// <summary>Runs one command and the frames it takes; false once the player should stop.</summary>
    public static bool Run(string line)
    {
        // Splitting at the first space only keeps the rest whole, so "hold mouse NAME" and object
        // names that contain spaces reach the argument unchanged.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // A blank line runs no frame.
            case "":
                return true;
            case "click":
            case "rclick":
                // pointAt has already printed why; the line is dropped without running a frame.
                if (!pointAt(arg)) return true;
                // Index 0 is the left button and 1 is the right one. The press is only flagged
                // here and is seen during the frame run at the end of Run.
                Input.mousePressed[words[0] == "click" ? 0 : 1] = true;
                break;
            case "key":
                // Enum.Parse throws for a name that is not a KeyCode, and nothing here catches it.
                Input.pressed.Add(Enum.Parse<KeyCode>(arg));
                break;
            case "hold":
                if (arg.StartsWith("mouse "))
                {
                    if (!pointAt(arg.Substring(6))) return true;
                    Input.mouseHeld[0] = true;
                    // The touch list is replaced by one touch at the pointer, so code reading
                    // touches and code reading the mouse see the same point.
                    Input.touches.Clear();
                    Input.touches.Add(new Touch { position = Input.mousePosition });
                    break;
                }
                Input.held.Add(Enum.Parse<KeyCode>(arg));
                // Also counted as pressed, so the first frame sees the key going down. release
                // removes it only from held.
                Input.pressed.Add(Enum.Parse<KeyCode>(arg));
                break;
            case "release":
                if (arg == "mouse")
                {
                    Input.mouseHeld[0] = false;
                    Input.touches.Clear();
                }
                else Input.held.Remove(Enum.Parse<KeyCode>(arg));
                break;
            case "axis":
                string[] axis = arg.Split(' ');
                // Form is "axis NAME VALUE". Invariant culture makes "0.5" parse the same on every
                // system locale.
                Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                break;
            case "gui":
                GUILayout.pressed = arg;
                break;
            case "wait":
                // Returns directly, so wait adds no extra frame: "wait 0.5" runs exactly 30.
                Frames(float.Parse(arg, CultureInfo.InvariantCulture));
                return !Engine.quit;
            case "show":
                Console.Write(Show());
                return true;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        // Every command that breaks out of the switch gets exactly one frame here.
        Engine.Frame(frameTime);
        return !Engine.quit;
    }

    /// <summary>NAME, or NAME@K for the K-th object of that name.</summary>
    public static GameObject Find(string name)
    {
        int k = 1;
        int at = name.LastIndexOf('@');
        // "Box@2" becomes name "Box" with k = 2. Requiring at > 0 keeps a leading @ as part of the
        // name.
        if (at > 0 && int.TryParse(name.Substring(at + 1), out k)) name = name.Substring(0, at);
        Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name).ToArray();
        // K counts from 1 in the order FindObjectsOfType returns; K beyond the matches gives null.
        return k >= 1 && k <= all.Length ? all[k - 1].gameObject : null;
    }

    static bool pointAt(string name)
    {
        GameObject g = Find(name);
        if (g == null)
        {
            Console.WriteLine("no object named " + name);
            return false;
        }
        // Needs Camera.main, that is an object tagged MainCamera, to turn the world position into
        // screen coordinates.
        Input.mousePosition = Camera.main.WorldToScreenPoint(g.transform.position);
        return true;
    }

    static string label(Component c)
    {
        Transform[] same = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == c.name).ToArray();
        // Inverse of Find: a name shared by several objects gets its 1-based position in the same
        // search order. This matches Find as long as both calls see the objects in the same order.
        return same.Length > 1 ? c.name + "@" + (Array.IndexOf(same, c.transform) + 1) : c.name;
    }

    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("scene " + Util.loadedLevel() + " " + Util.loadedLevelName());
        Camera cam = Camera.main;
        if (cam) s.AppendLine("camera at " + cam.transform.position + " size " + cam.orthographicSize);
        foreach (Character c in UnityEngine.Object.FindObjectsOfType<Character>())
        {
            Navigator_New n = c.GetComponent<Navigator_New>();
            ConvertPosition p = c.GetComponent<ConvertPosition>();
            // Assumes each Character also carries ConvertPosition and Navigator_New; the cell is
            // read from their A_ and B_ fields.
            s.Append("character " + label(c) + ": " + c.getColor() + " cell (" + p.A_ + "," + p.B_ + ") direction " + n.direction);
            s.Append(" animation \"" + c.GetComponentInChildren<Animator>().state + "\"");
            if (n.isSelected()) s.Append(" selected");
            if (n.states.Count > 0) s.Append(" busy " + string.Join(",", n.states));
            s.AppendLine();
        }
        foreach (Bridge b in UnityEngine.Object.FindObjectsOfType<Bridge>()) s.AppendLine((b.isWall ? "wall " : "bridge ") + b.name + ": " + b.getColor());
        foreach (Boat b in UnityEngine.Object.FindObjectsOfType<Boat>()) s.AppendLine("boat " + b.name + ": docked at " + (b.currentField ? b.currentField.name : "-"));
        foreach (RemoteBridge r in UnityEngine.Object.FindObjectsOfType<RemoteBridge>()) s.AppendLine("remote bridge " + r.name + ": " + (r.currentlyActive ? "connected" : "disconnected"));
        foreach (RemoteButton r in UnityEngine.Object.FindObjectsOfType<RemoteButton>()) s.AppendLine("remote button " + r.name + ": " + (r.filled ? "filled" : "empty"));
        foreach (Torch t in UnityEngine.Object.FindObjectsOfType<Torch>()) s.AppendLine("exit " + t.name + ": " + (t.filled ? "filled" : "empty"));
        foreach (Sauger t in UnityEngine.Object.FindObjectsOfType<Sauger>()) s.AppendLine("sucker " + t.name + ": " + t.getColor());
        TitleCard card = UnityEngine.Object.FindObjectOfType<TitleCard>();
        if (card) s.AppendLine("title card: " + (card.enableNavigation ? "continued" : "up") + " \"" + card.textMeshController.titleCardMesh.text + "\"");
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        if (menu) s.AppendLine("menu open: " + string.Join(", ", menu.GetComponentsInChildren<Collider2D>().Select(c => c.name)));
        if (UnityEngine.Object.FindObjectOfType<ExitCredits_Button>()) s.AppendLine("credits open");
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text))) s.AppendLine("text " + label(t) + ": " + t.text);
        // Only sources that are playing and have a clip are listed. Volume and time use invariant
        // formatting with at most two decimals.
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.clip))
        {
            AudioLowPassFilter low = a.GetComponent<AudioLowPassFilter>();
            s.AppendLine("sound: " + a.clip.name + " volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture) + " at " + a.time.ToString("0.##", CultureInfo.InvariantCulture) + " s" + (low ? " low-pass " + low.cutoffFrequency : ""));
        }
        foreach (string g in GUILayout.shown) s.AppendLine("gui: " + g);
        s.AppendLine("steam achievements: " + string.Join(", ", SteamUserStats.achieved) + "; stats: " + string.Join(", ", SteamUserStats.stats.Select(p => p.Key + "=" + p.Value)));
        return s.ToString();
    }
}

/*
 * Runs the game with a console for its screen and touch. Boot points Application's folders at the
 * executable's StreamingAssets and at the profiles' folder, hooks Scenes.Build into Engine,
 * registers the prefabs, loads the first scene and runs 40 frames. Each typed line then goes
 * through Run, which turns it into touches queued on Engine, direct button clicks, input-field
 * text or plain frame steps. Every queued touch runs one frame. The lookups and Show read the
 * scene through Engine.Walk, which yields each object with its depth.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace LoveMath.Player
{
    /// Does the host's part: Application paths, the scenes' objects, the frame loop, typed lines to touches and clicks.
    public static class Host
    {
        /// <summary>
        /// Becomes true once Engine.QuitRequested is set, as the quit command does; the frame loops
        /// and Program's read loop stop on it.
        /// </summary>
        public static bool Quit { get { return Engine.QuitRequested; } }

        /// The profiles' folder: `--data DIR`, else LOVEMATH_DATA, else ./PlayerData.
        public static string DataFolder(string[] args)
        {
            // The folder must follow --data. With --data as the last argument the option is
            // ignored, and the environment variable is used, then PlayerData under the current
            // directory.
            int i = Array.IndexOf(args, "--data");
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            return Environment.GetEnvironmentVariable("LOVEMATH_DATA") ?? Path.Combine(Environment.CurrentDirectory, "PlayerData");
        }

        public static void Boot(string dataFolder)
        {
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            // The data folder is made absolute here, so a relative one is taken from the current
            // directory at boot.
            Application.persistentDataPath = Path.GetFullPath(dataFolder);
            // The builder and the prefabs are set up before the first LoadScene, because building
            // a game scene loads the ImgComBox1 prefab from Resources.
            Engine.SceneBuilder = Scenes.Build;
            Engine.SceneLoaded = name => Console.WriteLine("scene: " + name);
            Scenes.RegisterPrefabs();
            Engine.LoadScene(Scenes.First);
            // Forty frames let the first scene run before any command is read.
            Frames(40);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !Quit; i++) Engine.Frame();
        }

        /// <summary>
        /// The invariant culture makes a point the decimal mark whatever the system locale. Text
        /// that does not parse throws FormatException, which Run turns into its bad command reply.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// One typed command; returns what it prints.
        public static string Run(string line)
        {
            // A null separator list splits on any whitespace, and empty entries are dropped, so
            // repeated spaces do not shift the arguments.
            string[] p = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) return null;
            try
            {
                switch (p[0])
                {
                    case "show": return Show();
                    case "tap":
                        // The button under the point is found before any touch is sent, so the hit
                        // follows the layout as it stands. Its click runs after the Began frame
                        // and before the Ended one.
                        Button hit = ButtonAt(new Vector2(F(p[1]), F(p[2])));
                        Touch(0, TouchPhase.Began, new Vector2(F(p[1]), F(p[2])), Vector2.zero);
                        if (hit != null) hit.onClick.Invoke();
                        Touch(0, TouchPhase.Ended, new Vector2(F(p[1]), F(p[2])), Vector2.zero);
                        Frames(2);
                        return null;
                    case "drag":
                        Drag(new Vector2(F(p[1]), F(p[2])), new Vector2(F(p[3]), F(p[4])));
                        return null;
                    case "press":
                        // The object name is tried first. Otherwise every word after press is
                        // joined by single spaces and matched against button labels, so press Play
                        // again finds a button labelled Play again.
                        Button b = Find<Button>(p[1]) ?? Labelled(string.Join(" ", p, 1, p.Length - 1));
                        if (b == null) return "no button " + p[1];
                        b.onClick.Invoke();
                        Frames(2);
                        return null;
                    case "type":
                        InputField f = Find<InputField>(p[1]);
                        if (f == null) return "no input field " + p[1];
                        // The text is the rest of the line joined by single spaces; with no text
                        // given, the field is emptied.
                        f.text = p.Length > 2 ? string.Join(" ", p, 2, p.Length - 2) : "";
                        Frames(1);
                        return null;
                    case "back":
                        Engine.BackKey = true;
                        Frames(2);
                        return null;
                    case "wait":
                        // Seconds become frames, rounded up: if Time.deltaTime were 0.02, wait
                        // 0.05 gives 2.5, so 3 frames.
                        Frames((int)Math.Ceiling(F(p[1]) / Time.deltaTime));
                        return null;
                    case "quit":
                        Engine.QuitRequested = true;
                        return null;
                    default:
                        return "commands: show, tap X Y, drag X1 Y1 X2 Y2, press NAME, type NAME TEXT, back, wait SECONDS, quit";
                }
            }
            catch (Exception ex) when (ex is IndexOutOfRangeException || ex is FormatException)
            {
                // Only a missing argument or a number that does not parse reaches this reply; any
                // other exception goes on to the caller.
                return "bad command: " + line;
            }
        }

        static void Touch(int finger, TouchPhase phase, Vector2 pos, Vector2 delta)
        {
            // Each touch is queued and one frame is run at once, so every phase is seen in a frame
            // of its own.
            Engine.Touches.Add(new UnityEngine.Touch { fingerId = finger, phase = phase, position = pos, deltaPosition = delta });
            Engine.Frame();
        }

        /// A finger put down at a, moved to b in steps, and lifted.
        public static void Drag(Vector2 a, Vector2 b)
        {
            // A drag from (0,0) to (100,0) sends Began at (0,0), then Moved at 10, 20 and so on up
            // to 100, each with a delta of (10,0), then Ended at (100,0). That is twelve frames
            // for the touches and two more after.
            const int steps = 10;
            Touch(0, TouchPhase.Began, a, Vector2.zero);
            Vector2 last = a;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = Vector2.Lerp(a, b, i / (float)steps);
                Touch(0, TouchPhase.Moved, p, p - last);
                last = p;
            }
            Touch(0, TouchPhase.Ended, b, Vector2.zero);
            Frames(2);
        }

        /// The active component of that type on the object of that name.
        public static T Find<T>(string name) where T : Component
        {
            // The first object in walk order with that name and that component is returned.
            foreach (var (go, _) in Engine.Walk())
                if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
            return null;
        }

        /// The active button with that label text.
        static Button Labelled(string text)
        {
            foreach (var (go, _) in Engine.Walk())
            {
                Button b = go.GetComponent<Button>();
                // The label is the first Text in the button's object or its children; objects
                // without a Button are passed over.
                Text t = b == null ? null : go.GetComponentInChildren<Text>();
                if (t != null && t.text == text) return b;
            }
            return null;
        }

        /// The topmost active button under a screen point, as the event system finds it.
        static Button ButtonAt(Vector2 p)
        {
            Button found = null;
            foreach (var (go, _) in Engine.Walk())
            {
                Button b = go.GetComponent<Button>();
                if (b == null || !(go.transform is RectTransform rt)) continue;
                Vector2 c = Engine.ScreenPoint(rt);
                Vector3 s = rt.lossyScale;
                // A button is hit when the point lies within half its scaled size of its screen
                // point on both axes: a 160-by-80 button at scale 0.5 takes 40 pixels on either
                // side and 20 above and below. Later hits replace earlier ones, so the last in
                // walk order is taken as the topmost.
                if (System.Math.Abs(p.x - c.x) <= rt.sizeDelta.x * s.x / 2 && System.Math.Abs(p.y - c.y) <= rt.sizeDelta.y * s.y / 2) found = b;
            }
            return found;
        }

        /// What is on screen: each active object, its screen position and size, its text, sprite or value.
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Engine.CurrentScene);
            foreach (var (go, depth) in Engine.Walk())
            {
                // Two spaces of indent per level of depth.
                sb.Append(new string(' ', depth * 2)).Append(go.name);
                // Root objects such as the canvas get no position or size.
                if (go.transform is RectTransform rt && go.transform.parent != null)
                {
                    Vector2 at = Engine.ScreenPoint(rt);
                    Vector3 s = rt.lossyScale;
                    sb.AppendFormat(CultureInfo.InvariantCulture, " @({0:F0},{1:F0}) {2:F0}x{3:F0}", at.x, at.y, rt.sizeDelta.x * s.x, rt.sizeDelta.y * s.y);
                }
                foreach (Component c in go.GetComponents())
                {
                    // Each component adds at most one note, chosen by the first type that matches;
                    // a disabled Image shows as hidden.
                    if (c is Text t) sb.Append(" text=\"").Append(t.text).Append('"');
                    else if (c is InputField f) sb.Append(" input=\"").Append(f.text).Append('"');
                    else if (c is Image i && i.enabled) sb.Append(" sprite=").Append(i.sprite == null ? "-" : i.sprite.name).Append(i.material == null ? "" : " material=" + i.material.name);
                    else if (c is Image) sb.Append(" (image hidden)");
                    else if (c is Button) sb.Append(" [button]");
                    else if (c is AudioSource a) sb.AppendFormat(" audio={0} {1}{2}", a.clip == null ? "-" : a.clip.name, a.isPlaying ? "playing" : "stopped", a.mute ? " muted" : "");
                }
                sb.AppendLine();
            }
            // Labels drawn through the GUI are listed after the objects.
            foreach (string label in Engine.GuiLabels) sb.AppendLine("label: " + label);
            // The last line break is trimmed, so the caller prints no blank line.
            return sb.ToString().TrimEnd();
        }
    }
}

// Stand-in for Unity: Application, Screen, Time, SystemInfo, Debug, JsonUtility, ColorUtility, Cursor, Camera,
// AudioSource (the loop calls OnAudioFilterRead; the output is dropped: there is no sound device).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Application
    {
        public static string companyName { get { return Player.companyName; } }
        public static string productName { get { return Player.productName; } }
        public static int targetFrameRate { get; set; } = -1;

        // Unity's Linux default (~/.config/unity3d/<company>/<product>), or UNITY_PERSISTENT_DATA_PATH; created if missing.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p))
                {
                    string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                    if (string.IsNullOrEmpty(config)) config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                    p = Path.Combine(config, "unity3d", companyName, productName);
                }
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Unity opens the URL in the system's default handler, such as a browser; this stub only
        /// prints it to standard output.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); Console.Out.Flush(); }
        public static void Quit() { Player.RequestQuit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1600 by 900 in this stub, whereas Unity reports the real size of the player
        /// window or screen.
        /// </summary>
        public static int width { get { return 1600; } }
        public static int height { get { return 900; } }
        public static float dpi { get { return 96f; } }
    }

    public static class Time
    {
        internal static float s_Time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return (float)Math.Floor(s_Time / fixedDeltaTime) * fixedDeltaTime; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always names Linux and 64 bit, whatever the host is, whereas Unity describes the system
        /// it actually runs on.
        /// </summary>
        public static string operatingSystem { get { return "Linux " + Environment.OSVersion.Version + " 64bit"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + (message == null ? "Null" : message.ToString())); }
    }

    public static class JsonUtility
    {
        // Writes the public number and string fields of a [Serializable] object (the scripts' report holds
        // nothing else); fields of other types are left out.
        public static string ToJson(object obj)
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                // Unity's JsonUtility also writes bool fields, as true or false, and nested
                // serializable objects; this stub drops both.
                bool text = t == typeof(string), number = t.IsPrimitive && t != typeof(bool) && t != typeof(char);
                if (!text && !number) continue;
                if (sb.Length > 1) sb.Append(',');
                sb.Append('"').Append(f.Name).Append("\":");
                if (text) WriteString(sb, (string)f.GetValue(obj) ?? string.Empty);
                else sb.Append(Convert.ToString(f.GetValue(obj), CultureInfo.InvariantCulture));
            }
            return sb.Append('}').ToString();
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default: if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c); break;
                }
            }
            sb.Append('"');
        }
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, string> Named = new Dictionary<string, string>
        {
            {"red","FF0000FF"},{"cyan","00FFFFFF"},{"blue","0000FFFF"},{"darkblue","0000A0FF"},{"lightblue","ADD8E6FF"},
            {"purple","800080FF"},{"yellow","FFFF00FF"},{"lime","00FF00FF"},{"fuchsia","FF00FFFF"},{"white","FFFFFFFF"},
            {"silver","C0C0C0FF"},{"grey","808080FF"},{"gray","808080FF"},{"black","000000FF"},{"orange","FFA500FF"},
            {"brown","A52A2AFF"},{"maroon","800000FF"},{"green","008000FF"},{"olive","808000FF"},{"navy","000080FF"},
            {"teal","008080FF"},{"aqua","00FFFFFF"},{"magenta","FF00FFFF"},
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 0);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string hex;
            if (htmlString[0] == '#') hex = htmlString.Substring(1);
            else if (!Named.TryGetValue(htmlString.ToLowerInvariant(), out hex)) return false;
            foreach (char c in hex) if (!Uri.IsHexDigit(c)) return false;
            if (hex.Length == 3 || hex.Length == 4)
            {
                StringBuilder sb = new StringBuilder();
                foreach (char c in hex) sb.Append(c).Append(c);
                hex = sb.ToString();
            }
            if (hex.Length == 6) hex += "FF";
            if (hex.Length != 8) return false;
            byte[] b = new byte[4];
            for (int i = 0; i < 4; i++) b[i] = byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            color = new Color32(b[0], b[1], b[2], b[3]);
            return true;
        }
        public static string ToHtmlStringRGB(Color color) { Color32 c = color; return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2"); }
        public static string ToHtmlStringRGBA(Color color) { Color32 c = color; return ToHtmlStringRGB(color) + c.a.ToString("X2"); }
    }

    public static class Cursor
    {
        // No pointer is drawn here.
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get { Rect r = rect; return r.height * Screen.height == 0 ? 1f : r.width * Screen.width / (r.height * Screen.height); } }

        // The scene's first enabled camera; if the scene has none, one is made, as a scene always holds a main camera.
        public static Camera main
        {
            get
            {
                // Unity's Camera.main also requires the MainCamera tag and gives null when no such
                // camera exists; this stub ignores tags and never gives null.
                foreach (GameObject go in Engine.AllActiveObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return new GameObject("Main Camera").AddComponent<Camera>();
            }
        }
    }

    // Play() starts an audio thread that calls OnAudioFilterRead(float[] data, int channels) on the behaviours of
    // this GameObject every 1024 stereo frames at 44.1 kHz; the filled buffer is dropped.
    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] Thread m_Thread;

        public void Play()
        {
            if (m_Thread != null) return;
            m_Thread = new Thread(AudioThread) { IsBackground = true, Name = "Audio" };
            m_Thread.Start();
        }

        void AudioThread()
        {
            float[] data = new float[2048];
            object[] args = { data, 2 };
            int errors = 0;
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            long period = 1024L * 1000 / 44100, next = 0;
            while (!m_Destroyed && !m_GameObject.m_Destroyed)
            {
                next += period;
                long wait = next - sw.ElapsedMilliseconds;
                if (wait > 0) Thread.Sleep((int)wait);
                if (!m_Enabled || !m_GameObject.activeInHierarchy) continue;
                Array.Clear(data, 0, data.Length);
                foreach (Component c in m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || !mb.m_Enabled) continue;
                    MethodInfo mi = Engine.Message(mb.GetType(), "OnAudioFilterRead");
                    if (mi == null) continue;
                    try { mi.Invoke(mb, args); }
                    catch (Exception e)
                    {
                        // Reported like a script error; after 10 the thread stays quiet.
                        if (errors++ < 10) Engine.Report(e);
                    }
                }
            }
        }
    }
}

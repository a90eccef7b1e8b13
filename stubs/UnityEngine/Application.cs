// Stand-in for Unity: Application, Screen, Time, SystemInfo, Debug, JsonUtility, ColorUtility, Cursor, Camera,
// AudioSource/AudioSettings (the loop calls OnAudioFilterRead; the output is dropped: there is no sound device).
using System;
using System.Collections;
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
        public static string version { get { return Player.version; } }
        public static string unityVersion { get { return "stand-in"; } }
        public static string identifier { get { return "com." + companyName + "." + productName; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, productName + "_Data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string temporaryCachePath { get { string p = Path.Combine(Path.GetTempPath(), companyName, productName); Directory.CreateDirectory(p); return p; } }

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

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); Console.Out.Flush(); }
        public static void Quit() { Player.RequestQuit(0); }
        public static void Quit(int exitCode) { Player.RequestQuit(exitCode); }
    }

    public static class Screen
    {
        internal static int s_Width = 1600, s_Height = 900;
        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static float dpi { get { return 96f; } }
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { s_Width = width; s_Height = height; fullScreen = fullscreen; }
    }

    public static class Time
    {
        internal static float s_Time, s_DeltaTime;
        internal static int s_FrameCount;
        public static float time { get { return s_Time; } }
        public static float unscaledTime { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_DeltaTime; } }
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return (float)Math.Floor(s_Time / fixedDeltaTime) * fixedDeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Player.clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return s_Time; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get; set; } = 1f;
    }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return "Linux " + Environment.OSVersion.Version + " 64bit"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName.GetHashCode().ToString("x8"); } }
        public static int systemMemorySize { get { return 8192; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class Debug
    {
        static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }
        public static void Log(object message) { Write("[Log] ", message); }
        public static void Log(object message, Object context) { Write("[Log] ", message); }
        public static void LogFormat(string format, params object[] args) { Write("[Log] ", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("[Warning] ", message); }
        public static void LogWarning(object message, Object context) { Write("[Warning] ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("[Warning] ", string.Format(format, args)); }
        public static void LogError(object message) { Write("[Error] ", message); }
        public static void LogError(object message, Object context) { Write("[Error] ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("[Error] ", string.Format(format, args)); }
        public static void LogException(Exception exception) { Write("[Exception] ", exception); }
        public static void Assert(bool condition) { if (!condition) Write("[Assert] ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("[Assert] ", message); }
    }

    public static class JsonUtility
    {
        // Writes the public fields (and [SerializeField] private ones) of a [Serializable] object.
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            WriteObject(sb, obj);
            return sb.ToString();
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) yield return f;
        }

        static void WriteObject(StringBuilder sb, object obj)
        {
            sb.Append('{');
            bool first = true;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (!Serializable(f.FieldType)) continue;
                if (!first) sb.Append(',');
                first = false;
                sb.Append('"').Append(f.Name).Append("\":");
                WriteValue(sb, f.GetValue(obj), f.FieldType);
            }
            sb.Append('}');
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && t != typeof(decimal) && t != typeof(DateTime);
        }

        static void WriteValue(StringBuilder sb, object v, Type t)
        {
            if (t == typeof(string)) { if (v == null) sb.Append("\"\""); else WriteString(sb, (string)v); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t == typeof(char)) { sb.Append((int)(char)v); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t)) { sb.Append("{\"instanceID\":").Append(v == null ? 0 : ((Object)v).GetInstanceID()).Append('}'); return; }
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                bool first = true;
                if (v != null) foreach (object e in (IEnumerable)v) { if (!first) sb.Append(','); first = false; WriteValue(sb, e, et); }
                sb.Append(']');
                return;
            }
            WriteObject(sb, v ?? Activator.CreateInstance(t));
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
        public static bool visible { get; set; } = true;
        internal static Texture2D current;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public sealed class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float aspect { get { Rect r = rect; return r.height * Screen.height == 0 ? 1f : r.width * Screen.width / (r.height * Screen.height); } }
        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }

        // The scene's first enabled camera; if the scene has none, one is made, as a scene always holds a main camera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllActiveObjects())
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return new GameObject("Main Camera").AddComponent<Camera>();
            }
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get { return 0; } }
    }

    public static class AudioSettings
    {
        public static int outputSampleRate { get { return 44100; } }
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = 1024; numBuffers = 4; }
        public static double dspTime { get { return Player.clock.Elapsed.TotalSeconds; } }
    }

    // Play() starts an audio thread that calls OnAudioFilterRead(float[] data, int channels) on the behaviours of
    // this GameObject every 1024 stereo frames at 44.1 kHz; the filled buffer is dropped.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        [NonSerialized] volatile bool m_Playing;
        [NonSerialized] Thread m_Thread;
        public bool isPlaying { get { return m_Playing; } }

        public void Play()
        {
            m_Playing = true;
            if (m_Thread != null) return;
            m_Thread = new Thread(AudioThread) { IsBackground = true, Name = "Audio" };
            m_Thread.Start();
        }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }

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
                if (!m_Playing || !m_Enabled || !m_GameObject.activeInHierarchy) continue;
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

    public sealed class AudioListener : Behaviour { }
}

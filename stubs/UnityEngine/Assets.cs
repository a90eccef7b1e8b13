// Stand-in for Unity: assets (Sprite, Texture2D, Font) and Resources.Load, which reads the files copied
// beside the program under Resources/: the first file named <path>.<any extension>. A PNG gives a
// Texture2D or Sprite of the PNG's size (from its IHDR header), a font file a Font.
// No pixels are decoded: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        // Reads the size from a PNG (IHDR) or JPEG (SOF) header; false when the bytes are neither.
        public bool LoadImage(byte[] data) { return LoadImage(data, false); }
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            int w, h;
            if (!ImageSize(data, out w, out h)) return false;
            m_Width = w; m_Height = h;
            return true;
        }

        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null) return false;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte m = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public sealed class Sprite : Object
    {
        internal Rect m_Rect;
        public Rect rect { get { return m_Rect; } }

        /// <summary>
        /// The pivot is ignored, whereas a Unity sprite keeps it in its pivot property.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Rect = rect;
            s.name = texture != null ? texture.name : string.Empty;
            return s;
        }
    }

    public sealed class Font : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] FontExtensions = { ".ttf", ".otf", ".fnt", ".fontsettings" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + "|" + path;
            Object o;
            lock (cache)
            {
                if (cache.TryGetValue(key, out o)) return o;
                o = Read(path, systemTypeInstance);
                if (o != null) cache[key] = o;
            }
            return o;
        }

        static Object Read(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            List<string> files = new List<string>(Directory.GetFiles(dir, stem + ".*"));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Path.GetFileNameWithoutExtension(file) != stem || file.EndsWith(".meta")) continue;
                Object o = FromFile(file, type);
                if (o != null) { o.name = stem; return o; }
            }
            return null;
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (Array.IndexOf(ImageExtensions, ext) >= 0)
            {
                Texture2D tex = new Texture2D(0, 0);
                if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
                tex.name = Path.GetFileNameWithoutExtension(file);
                if (type == typeof(Sprite)) return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                return type.IsAssignableFrom(typeof(Texture2D)) ? tex : null;
            }
            if (Array.IndexOf(FontExtensions, ext) >= 0) return type.IsAssignableFrom(typeof(Font)) ? new Font() : null;
            return null;
        }
    }
}

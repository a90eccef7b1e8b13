// Stand-in for a user at Unity's player window: the text console. One command a line; lines starting
// with # and blank lines are ignored. Commands print nothing except what is said here.
//   frames N            run N frames
//   wait MS             run frames for MS milliseconds
//   until TEXT [SECS]   run frames until a visible element's text or name contains TEXT (default 15 s; a
//                       last word that is a number is SECS); prints "until: found TEXT" or "until: timeout TEXT"
//   screen              "== screen ==", one line per visible element (active, with a Graphic or Selectable,
//                       of non-zero size, not clipped away) in draw order, "== end ==":
//                       name [x,y,w,h] text="…" color=#RRGGBBAA (as drawn: a Selectable's colour tint
//                       multiplies its target graphic's colour), plus caption="…" value=N (Dropdown),
//                       input="…" (InputField), on=true|false (Toggle), sprite="…" (an Image's overrideSprite,
//                       e.g. a checkbox's check-on/check-off). Pixels, origin bottom-left; in names
//                       and texts \ " newline are written \\ \" \n.
//   move TARGET         put the pointer on TARGET (one frame)
//   click TARGET        left button down on TARGET for one frame, up the next
//   rclick TARGET       the same with the right button
//   drag FROM TO        down at FROM, moves over 5 frames, up at TO
//   scroll DELTA        one frame of wheel: Input.mouseScrollDelta.y = DELTA notches (positive = up),
//                       OnGUI's ScrollWheel Event.delta.y = -3*DELTA; then one more frame
//   key K1[+K2…]        hold KeyCodes (e.g. LeftControl+Q) for one frame (GetKeyDown), release the next
//                       (GetKeyUp); Return/Backspace/printable keys also reach a focused InputField
//   hold K1[+K2…]       press KeyCodes and keep them held (e.g. LeftControl for a Ctrl+click); one frame
//   release K1[+K2…]    release held KeyCodes; one frame
//   type TEXT           each character: its key down and Input.inputString for one frame (a focused
//                       InputField appends it), key up the next
//   pick DROPDOWN OPTION set the dropdown's value to the option whose text is OPTION (or #N for index N),
//                       firing onValueChanged only if it changes; then one frame
//   quit                end the player
// TARGET is x,y (screen pixels, origin bottom-left, as `screen` prints and Input.mousePosition reads) or a
// name/text: the topmost visible element whose GameObject name equals it, else whose Text equals it, else
// whose text contains it ("console: no target TEXT" if none). Arguments may be "quoted"; where two
// arguments are unquoted, every split of the words is tried.
// Other stand-ins add commands with ConsoleCommands.Register(name, handler(rest of line)).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class ConsoleCommands
    {
        static readonly Dictionary<string, Action<string>> commands = new Dictionary<string, Action<string>>();

        public static void Register(string name, Action<string> handler) { commands[name] = handler; }

        static ConsoleCommands()
        {
            Register("frames", a => { int n = int.Parse(a.Trim()); for (int i = 0; i < n; i++) Player.Frame(); });
            Register("wait", a => RunFor(double.Parse(a.Trim(), CultureInfo.InvariantCulture) / 1000.0, null));
            Register("until", Until);
            Register("screen", a => { Console.Out.Write(Player.ScreenText()); Console.Out.Flush(); });
            Register("move", a => { Vector2 p; if (Point(a, out p)) { Input.s_MousePosition = p; Player.Frame(); } });
            Register("click", a => Click(a, 0));
            Register("rclick", a => Click(a, 1));
            Register("drag", Drag);
            Register("scroll", a =>
            {
                Input.s_Scroll = new Vector2(0, float.Parse(a.Trim(), CultureInfo.InvariantCulture));
                Player.Frame();
                Player.Frame();
            });
            Register("key", Key);
            Register("hold", a => Hold(a, true));
            Register("release", a => Hold(a, false));
            Register("type", a => { foreach (char c in a) TypeChar(c); });
            Register("pick", Pick);
            Register("quit", a => Player.RequestQuit());
        }

        internal static void Execute(string line)
        {
            line = line.TrimStart().TrimEnd('\r', '\n');
            if (line.Trim().Length == 0 || line.StartsWith("#")) return;
            int sp = line.IndexOf(' ');
            string name = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? string.Empty : line.Substring(sp + 1);
            Action<string> h;
            if (!commands.TryGetValue(name, out h)) { Say("console: unknown command " + name); return; }
            try { h(rest); }
            catch (Exception e) { Engine.Report(e); }
        }

        static void Say(string s) { Console.Out.WriteLine(s); Console.Out.Flush(); }

        static void RunFor(double seconds, Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < seconds)
            {
                if (done != null && done()) return;
                Player.Frame();
            }
        }

        static void Until(string a)
        {
            string text = a.Trim();
            double secs = 15;
            int sp = text.LastIndexOf(' ');
            double s;
            if (sp > 0 && double.TryParse(text.Substring(sp + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out s)) { secs = s; text = text.Substring(0, sp).Trim(); }
            text = Unquote(text);
            Func<bool> found = () =>
            {
                foreach (Drawn d in UIInput.Visible())
                {
                    Text t = d.go.GetComponent<Text>();
                    if (d.go.name.Contains(text) || (t != null && t.text.Contains(text))) return true;
                }
                return false;
            };
            RunFor(secs, found);
            Say(found() ? "until: found " + text : "until: timeout " + text);
        }

        static void Click(string a, int button)
        {
            Vector2 p;
            if (!Point(a, out p)) return;
            Input.s_MousePosition = p;
            Input.MousePress(button);
            Player.Frame();
            Input.MouseRelease(button);
            Player.Frame();
        }

        static void Drag(string a)
        {
            List<string> w = Words(a);
            Vector2 from = new Vector2(), to = new Vector2();
            bool ok = false;
            for (int i = 1; i < w.Count && !ok; i++)
                ok = Resolve(string.Join(" ", w.GetRange(0, i)), out from) && Resolve(string.Join(" ", w.GetRange(i, w.Count - i)), out to);
            if (!ok) { Say("console: no target " + a.Trim()); return; }
            Input.s_MousePosition = from;
            Input.MousePress(0);
            Player.Frame();
            for (int i = 1; i <= 5; i++)
            {
                Input.s_MousePosition = new Vector2(from.x + (to.x - from.x) * i / 5f, from.y + (to.y - from.y) * i / 5f);
                Player.Frame();
            }
            Input.MouseRelease(0);
            Player.Frame();
        }

        // The KeyCodes named K1+K2…; null (said) when a name is none.
        static List<KeyCode> Keys(string a)
        {
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string k in a.Trim().Split('+'))
            {
                KeyCode kc;
                if (!Enum.TryParse(k.Trim(), true, out kc)) { Say("console: no key " + k.Trim()); return null; }
                keys.Add(kc);
            }
            return keys;
        }

        static void Key(string a)
        {
            List<KeyCode> keys = Keys(a);
            if (keys == null) return;
            bool modified = keys.Exists(k => k == KeyCode.LeftControl || k == KeyCode.RightControl || k == KeyCode.LeftCommand || k == KeyCode.RightCommand || k == KeyCode.LeftAlt || k == KeyCode.RightAlt);
            StringBuilder typed = new StringBuilder();
            bool shift = keys.Contains(KeyCode.LeftShift) || keys.Contains(KeyCode.RightShift);
            foreach (KeyCode k in keys)
            {
                Input.Press(k);
                if (modified) continue;
                if (k == KeyCode.Return || k == KeyCode.KeypadEnter) typed.Append('\n');
                else if (k == KeyCode.Backspace) typed.Append('\b');
                else if (k >= KeyCode.A && k <= KeyCode.Z) typed.Append(shift ? char.ToUpperInvariant((char)k) : (char)k);
                else if ((int)k >= 32 && (int)k < 127 && k != KeyCode.Delete) typed.Append((char)k);
            }
            Input.s_InputString = typed.ToString();
            Player.Frame();
            foreach (KeyCode k in keys) Input.Release(k);
            Player.Frame();
        }

        static void Hold(string a, bool press)
        {
            List<KeyCode> keys = Keys(a);
            if (keys == null) return;
            foreach (KeyCode k in keys)
            {
                if (press) Input.Press(k); else Input.Release(k);
            }
            Player.Frame();
        }

        static void TypeChar(char c)
        {
            KeyCode k = KeyCode.None;
            if (c >= 'a' && c <= 'z') k = (KeyCode)c;
            else if (c >= 'A' && c <= 'Z') k = (KeyCode)char.ToLowerInvariant(c);
            else if (c >= ' ' && c < 'a') k = (KeyCode)c;
            if (k != KeyCode.None) Input.Press(k);
            Input.s_InputString = c.ToString();
            Player.Frame();
            if (k != KeyCode.None) Input.Release(k);
            Player.Frame();
        }

        static void Pick(string a)
        {
            List<string> w = Words(a);
            for (int i = 1; i < w.Count; i++)
            {
                Dropdown d = FindDropdown(string.Join(" ", w.GetRange(0, i)));
                if (d == null) continue;
                string option = string.Join(" ", w.GetRange(i, w.Count - i));
                int index = -1;
                if (option.StartsWith("#")) int.TryParse(option.Substring(1), out index);
                else index = d.options.FindIndex(o => o.text == option);
                if (index < 0 || index >= d.options.Count) continue;
                d.value = index;
                Player.Frame();
                return;
            }
            Say("console: no target " + a.Trim());
        }

        static Dropdown FindDropdown(string target)
        {
            List<Drawn> list = UIInput.Visible().FindAll(x => x.go.GetComponent<Dropdown>() != null);
            Drawn d;
            if (!Find(list, target, out d, x => { Text t = x.go.GetComponent<Dropdown>().captionText; return t != null ? t.text : string.Empty; })) return null;
            return d.go.GetComponent<Dropdown>();
        }

        static List<string> Words(string a)
        {
            List<string> w = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in a)
            {
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (c == ' ' && !quoted) { if (cur.Length > 0 || any) w.Add(cur.ToString()); cur.Clear(); any = false; continue; }
                cur.Append(c);
            }
            if (cur.Length > 0 || any) w.Add(cur.ToString());
            return w;
        }

        static string Unquote(string s)
        {
            s = s.Trim();
            return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
        }

        static bool Point(string a, out Vector2 p)
        {
            if (Resolve(Unquote(a), out p)) return true;
            Say("console: no target " + Unquote(a));
            return false;
        }

        // x,y or the centre of the visible part of the element named (or labelled) target.
        static bool Resolve(string target, out Vector2 p)
        {
            p = new Vector2();
            string[] xy = target.Split(',');
            float x, y;
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                p = new Vector2(x, y);
                return true;
            }
            Drawn d;
            if (!Find(UIInput.Visible(), target, out d, TextOf)) return false;
            p = d.visible.center;
            return true;
        }

        static string TextOf(Drawn d) { Text t = d.go.GetComponent<Text>(); return t != null ? t.text : null; }

        static bool Find(List<Drawn> list, string target, out Drawn found, Func<Drawn, string> text)
        {
            for (int pass = 0; pass < 3; pass++)
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    string t = text(list[i]);
                    if ((pass == 0 && list[i].go.name == target) || (pass == 1 && t == target) || (pass == 2 && t != null && t.Contains(target)))
                    {
                        found = list[i];
                        return true;
                    }
                }
            found = new Drawn();
            return false;
        }

        internal static string Describe(Drawn d)
        {
            GameObject go = d.go;
            StringBuilder sb = new StringBuilder();
            sb.Append(Escape(go.name)).Append(" [").Append(Px(d.rect.x)).Append(',').Append(Px(d.rect.y)).Append(',').Append(Px(d.rect.width)).Append(',').Append(Px(d.rect.height)).Append(']');
            sb.Append(" text=").Append(Quote(TextOf(d) ?? string.Empty));
            Graphic g = go.GetComponent<Graphic>();
            Selectable s = go.GetComponent<Selectable>();
            if (g == null && s != null) g = s.targetGraphic;
            sb.Append(" color=#").Append(g != null ? ColorUtility.ToHtmlStringRGBA(AsDrawn(g)) : "00000000");
            Dropdown dd = go.GetComponent<Dropdown>();
            if (dd != null) sb.Append(" caption=").Append(Quote(dd.captionText != null ? dd.captionText.text : string.Empty)).Append(" value=").Append(dd.value);
            InputField f = go.GetComponent<InputField>();
            if (f != null) sb.Append(" input=").Append(Quote(f.text));
            Image im = g as Image;
            if (im != null && im.m_OverrideSprite != null) sb.Append(" sprite=").Append(Quote(im.m_OverrideSprite.name));
            Toggle tg = go.GetComponent<Toggle>();
            if (tg != null) sb.Append(" on=").Append(tg.isOn ? "true" : "false");
            return sb.ToString();
        }

        // A Graphic's colour as drawn: a Selectable's ColorTint (on its object or its parent) multiplies it.
        static Color AsDrawn(Graphic g)
        {
            Color c = g.color;
            foreach (Selectable s in g.GetComponents<Selectable>()) if (s.targetGraphic == g) return c * s.Tint();
            Transform p = g.transform.parent;
            if (p != null) foreach (Selectable s in p.GetComponents<Selectable>()) if (s.targetGraphic == g) return c * s.Tint();
            return c;
        }

        static string Px(float v) { return ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture); }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Quote(string s) { return "\"" + Escape(s) + "\""; }
    }
}

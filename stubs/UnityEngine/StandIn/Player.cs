// Stand-in for Unity's player: the host builds the scene (GameObjects, components), then calls
// Player.Run(args). The loop runs frames paced by Application.targetFrameRate (real time, 60 when unset):
// UI input, Start for new scripts, Update, coroutines, OnGUI (Event.current), destruction.
// Commands (StandIn/ConsoleCommands.cs) come from the script file named by args[0], else stdin, and run
// between frames. At the end of input the player quits unless the args hold --stay.
// An exception thrown by a script or a UI callback is printed to stderr and the loop goes on.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static class Player
    {
        // Unity's player settings; persistentDataPath is built from the first two.
        internal const string companyName = "DefaultCompany";
        internal static readonly string productName = Assembly.GetEntryAssembly() != null ? Assembly.GetEntryAssembly().GetName().Name : "Player";

        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        static volatile bool quitRequested;
        static double nextFrame;
        static readonly BlockingCollection<string> lines = new BlockingCollection<string>();

        public static void Run(string[] args)
        {
            bool stay = false;
            string script = null;
            foreach (string a in args)
            {
                if (a == "--stay") stay = true;
                else if (script == null && !a.StartsWith("--")) script = a;
            }
            if (script != null)
            {
                foreach (string l in File.ReadAllLines(script)) lines.Add(l);
                lines.CompleteAdding();
            }
            else
            {
                Thread reader = new Thread(() =>
                {
                    string l;
                    while ((l = Console.In.ReadLine()) != null) lines.Add(l);
                    lines.CompleteAdding();
                }) { IsBackground = true, Name = "Console" };
                reader.Start();
            }

            Frame();
            while (true)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    ConsoleCommands.Execute(line);
                    if (quitRequested) Exit();
                }
                else if (lines.IsCompleted && !stay) Exit();
                else Frame();
            }
        }

        // One frame of the player loop.
        internal static void Frame()
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
            double now = clock.Elapsed.TotalSeconds;
            if (nextFrame > now) Thread.Sleep(TimeSpan.FromSeconds(nextFrame - now));
            now = clock.Elapsed.TotalSeconds;
            nextFrame = Math.Max(nextFrame + 1.0 / fps, now);
            Time.s_Time = (float)now;

            UIInput.Process();
            MonoBehaviour[] scripts = Engine.scripts.ToArray();
            foreach (MonoBehaviour s in scripts)
                if (!s.m_Started && Runs(s)) { s.m_Started = true; Engine.Send(s, "Start"); }
            foreach (MonoBehaviour s in scripts) if (s.m_Started && Runs(s)) Engine.Send(s, "Update");
            Coroutines.Resume();

            List<Event> events = new List<Event>();
            Vector2 scroll = Input.mouseScrollDelta;
            // Unity's wheel event: 3 lines per notch, positive when scrolling down (mouseScrollDelta is positive up).
            if (scroll.x != 0 || scroll.y != 0) events.Add(new Event { type = EventType.ScrollWheel, delta = new Vector2(-3 * scroll.x, -3 * scroll.y) });
            events.Add(new Event { type = EventType.Repaint });
            foreach (Event e in events)
            {
                Event.s_Current = e;
                foreach (MonoBehaviour s in scripts)
                    if (s.m_Started && Runs(s)) Engine.Send(s, "OnGUI");
            }
            Event.s_Current = null;

            Engine.EndOfFrame();
            Input.EndFrame();
            if (quitRequested) Exit();
        }

        static bool Runs(MonoBehaviour s) { return !s.m_Destroyed && s.isActiveAndEnabled; }

        internal static void RequestQuit() { quitRequested = true; }

        // Ends the loop and the process, whatever threads the scripts left running: the scene is torn down
        // (OnDisable, OnDestroy), as Unity does on quitting.
        internal static void Exit()
        {
            foreach (Transform root in Engine.roots.ToArray()) Engine.DestroyNow(root.m_GameObject);
            Console.Out.Flush();
            Console.Error.Flush();
            Environment.Exit(0);
        }

        // What the console's `screen` command prints: one line per visible element, in draw order.
        public static string ScreenText()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("== screen ==\n");
            foreach (Drawn d in UIInput.Visible()) sb.Append(ConsoleCommands.Describe(d)).Append('\n');
            sb.Append("== end ==\n");
            return sb.ToString();
        }
    }
}

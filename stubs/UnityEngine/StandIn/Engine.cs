// Stand-in for Unity's native side: the scene's objects, script messages found by reflection,
// activation, deferred destruction, coroutines and Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class Engine
    {
        internal static List<Transform> roots = new List<Transform>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static List<Object> pending = new List<Object>();
        static Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly string[] LoopMessages = { "Start", "Update", "OnGUI" };

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("[Exception] " + e);
        }

        internal static MethodInfo Message(Type type, string name)
        {
            Dictionary<string, MethodInfo> d;
            lock (messages)
            {
                if (!messages.TryGetValue(type, out d)) messages[type] = d = new Dictionary<string, MethodInfo>();
                MethodInfo mi;
                if (d.TryGetValue(name, out mi)) return mi;
                // A method that takes parameters is matched only for OnAudioFilterRead; Unity also
                // finds messages that take arguments, such as OnApplicationFocus(bool), so Send
                // with arguments finds nothing for those here.
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && (m.GetParameters().Length == 0 || name == "OnAudioFilterRead")) { mi = m; break; }
                d[name] = mi;
                return mi;
            }
        }

        internal static bool Send(Component b, string name, params object[] args)
        {
            MethodInfo mi = Message(b.GetType(), name);
            if (mi == null) return false;
            // A message declared to return IEnumerator, such as a coroutine Start, is only invoked
            // here and its enumerator is dropped, so its body never runs; Unity starts such a
            // Start as a coroutine.
            try { mi.Invoke(b, args.Length == 0 ? null : args); }
            catch (Exception e) { Report(e); }
            return true;
        }

        internal static void ComponentAddedQuiet(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
                foreach (string m in LoopMessages)
                    if (Message(mb.GetType(), m) != null) { scripts.Add(mb); break; }
        }

        internal static void ComponentAdded(Component c)
        {
            ComponentAddedQuiet(c);
            Behaviour b = c as Behaviour;
            if (b != null && c.m_GameObject.activeInHierarchy) EnableBehaviour(b);
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            if (!b.m_Awoken) { b.m_Awoken = true; Send(b, "Awake"); }
            if (b.m_Enabled && !b.m_EnableCalled && !b.m_Destroyed) { b.m_EnableCalled = true; Send(b, "OnEnable"); }
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (!b.m_EnableCalled) return;
            b.m_EnableCalled = false;
            Send(b, "OnDisable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                Behaviour b = c as Behaviour;
                if (b != null && !b.m_Destroyed) EnableBehaviour(b);
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf && go.activeInHierarchy) Activate(ch.m_GameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b == null) continue;
                DisableBehaviour(b);
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb != null) Coroutines.Stop(mb);
            }
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_ActiveSelf) Deactivate(ch.m_GameObject);
        }

        internal static IEnumerable<GameObject> AllActiveObjects()
        {
            foreach (Transform r in roots.ToArray())
                foreach (GameObject go in ActiveTree(r)) yield return go;
        }
        static IEnumerable<GameObject> ActiveTree(Transform t)
        {
            if (!t.m_GameObject.m_ActiveSelf) yield break;
            yield return t.m_GameObject;
            foreach (Transform c in t.m_Children.ToArray())
                foreach (GameObject go in ActiveTree(c)) yield return go;
        }

        internal static void ScheduleDestroy(Object o)
        {
            if ((object)o == null || o.m_Destroyed || o.m_PendingDestroy) return;
            o.m_PendingDestroy = true;
            pending.Add(o);
        }

        // Runs at the end of every frame.
        internal static void EndOfFrame()
        {
            while (pending.Count > 0)
            {
                Object[] batch = pending.ToArray();
                pending.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            scripts.RemoveAll(s => s.m_Destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.m_Destroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.m_Transform.SiblingList().Remove(go.m_Transform);
                DestroyTree(go);
                return;
            }
            Component c = o as Component;
            // Destroying a Transform destroys its whole GameObject in this stub; Unity refuses to
            // destroy a Transform component, logs an error and leaves the object in place.
            if (c is Transform) { DestroyNow(c.m_GameObject); return; }
            if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    DisableBehaviour(b);
                    if (b is MonoBehaviour) Coroutines.Stop((MonoBehaviour)b);
                    if (b.m_Awoken) Send(b, "OnDestroy");
                }
                c.m_GameObject.m_Components.Remove(c);
            }
            o.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform ch in go.m_Transform.m_Children.ToArray()) DestroyTree(ch.m_GameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy");
                if (c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c);
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }
    }

    internal static class Coroutines
    {
        static List<Coroutine> all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            Step(c);
            if (!c.done) all.Add(c);
            return c;
        }

        // Runs the routine to its next yield. The scripts yield only a WWW, which it then waits for;
        // anything else resumes on the next frame.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            c.done = !more;
            c.waiting = more ? c.routine.Current as CustomYieldInstruction : null;
        }

        // Runs once a frame, after Update.
        internal static void Resume()
        {
            foreach (Coroutine c in all.ToArray())
            {
                if (c.done) continue;
                if (c.owner == null) { c.done = true; continue; }
                if (c.waiting == null || !c.waiting.keepWaiting) Step(c);
            }
            all.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour owner)
        {
            foreach (Coroutine c in all)
                if (c.owner == owner) c.done = true;
        }
    }

    // Object.Instantiate of a GameObject under a parent (the scripts instantiate prefabs only): a deep copy of
    // the hierarchy with its components. Serialized state is copied as Unity copies it: fields not marked
    // [NonSerialized]; references to objects inside the copied hierarchy point to their copies; lists, arrays,
    // [Serializable] classes and UnityEvents (with their listeners) are copied; references to outside objects
    // and other classes are shared.
    internal static class Cloner
    {
        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(original, map);
            root.m_Name = original.m_Name + "(Clone)";
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
            Engine.roots.Add(root.m_Transform);
            root.m_Transform.SetParent(parent, false);
            foreach (object o in map.Values) if (o is Component) Engine.ComponentAddedQuiet((Component)o);
            if (root.activeInHierarchy) Engine.Activate(root);
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(true);
            go.m_Name = src.m_Name;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
                if (c is Transform) go.m_Transform = (Transform)nc;
            }
            foreach (Transform ch in src.m_Transform.m_Children)
            {
                if (ch.m_GameObject.m_Destroyed) continue;
                GameObject cc = CloneTree(ch.m_GameObject, map);
                cc.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            // Every instance field not marked [NonSerialized] is copied, private ones included;
            // Unity copies only public or [SerializeField] fields of types it can serialize, and
            // the clone's other fields keep what its constructor set rather than sharing the
            // original's values.
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            Type t = v.GetType();
            if (v is Object || t.IsValueType || v is string || v is Delegate || depth > 10) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                // A multidimensional array is given a shallow clone; Unity does not serialize such
                // arrays, so in Unity the clone's field keeps whatever its constructor assigned.
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (v is IList && t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly)
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}

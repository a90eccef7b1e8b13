// Stand-in for Unity: Object, GameObject, Component, Behaviour, MonoBehaviour and coroutines.
// Destroy is deferred to the end of the frame; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal bool m_PendingDestroy;
        internal string m_Name;

        public string name
        {
            get { Component c = this as Component; if (c != null && (object)c.m_GameObject != null) return c.m_GameObject.m_Name; return m_Name ?? string.Empty; }
            set { Component c = this as Component; if (c != null && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null && (object)b == null) return true;
            if ((object)a == null) return b.m_Destroyed;
            if ((object)b == null) return a.m_Destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj); }

        // The scripts instantiate GameObjects only.
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)(Object)Cloner.Instantiate(original as GameObject, parent); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllActiveObjects())
                foreach (Component c in go.m_Components)
                    if (c is T) return (T)(object)c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_Components = new List<Component>();
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal Transform m_Transform;

        public GameObject(string name)
        {
            m_Name = name;
            Transform t = new Transform();
            Attach(t);
            m_Transform = t;
            Engine.roots.Add(t);
        }
        internal GameObject(bool bare) { }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                if (now) Engine.Activate(this); else Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            if (type == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(Canvas))
            {
                if (!(m_Transform is RectTransform)) ReplaceTransform();
                if (type == typeof(RectTransform)) return m_Transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        void ReplaceTransform()
        {
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_AnchoredPosition = new Vector2(old.m_LocalPosition.x, old.m_LocalPosition.y);
            rt.m_Z = old.m_LocalPosition.z;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            rt.m_Children = old.m_Children;
            foreach (Transform ch in rt.m_Children) ch.m_Parent = rt;
            List<Transform> siblings = old.m_Parent != null ? old.m_Parent.m_Children : Engine.roots;
            int i = siblings.IndexOf(old);
            if (i >= 0) siblings[i] = rt;
            m_Components[m_Components.IndexOf(old)] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T) return (T)(object)c;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components) if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }
        // Active objects are searched first, as in Unity; if none holds a T, an inactive one is returned.
        // The scripts rely on this to reach the Toggle inside a dropdown's hidden template.
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        /// <summary>
        /// In Unity, a call with includeInactive false gives null when the only matches sit on
        /// inactive objects; this stub falls back to them instead.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (T t in Walk<T>(m_Transform, includeInactive)) return t;
            if (!includeInactive) foreach (T t in Walk<T>(m_Transform, true)) return t;
            return default(T);
        }

        static IEnumerable<T> Walk<T>(Transform t, bool includeInactive)
        {
            if (!includeInactive && !t.m_GameObject.activeInHierarchy) yield break;
            foreach (Component c in t.m_GameObject.m_Components) if (c is T) yield return (T)(object)c;
            foreach (Transform ch in t.m_Children.ToArray())
                foreach (T x in Walk<T>(ch, includeInactive)) yield return x;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.m_Transform; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_EnableCalled;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy)
                {
                    if (value) Engine.EnableBehaviour(this); else Engine.DisableBehaviour(this);
                }
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_EnableCalled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal CustomYieldInstruction waiting;
        internal bool done;
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }
}

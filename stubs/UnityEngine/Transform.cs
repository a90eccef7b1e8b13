// Stand-in for Unity: Transform and RectTransform in screen pixels (a Screen Space Overlay canvas:
// world position = screen pixels, origin bottom-left), plus RectTransformUtility and Canvas.
// A root GameObject that carries a Canvas covers the screen; every RectTransform below it is laid out
// from its parent's rect with anchors, pivot, anchoredPosition and sizeDelta, as Unity does.
// Rotation is not modelled (the scripts never rotate).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_Parent;
        [NonSerialized] internal List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Vector3 m_LocalScale = new Vector3(1, 1, 1);

        internal Transform() { }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while ((object)t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list in this stub.
        /// Unity throws a UnityException ("Transform child out of bounds").
        /// </summary>
        public Transform GetChild(int index) { return m_Children[index]; }

        public virtual Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                for (Transform t = m_Parent; (object)t != null; t = t.m_Parent) s = new Vector3(s.x * t.m_LocalScale.x, s.y * t.m_LocalScale.y, s.z * t.m_LocalScale.z);
                return s;
            }
        }
        public Vector3 position
        {
            get { return (object)m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, o = position;
            return new Vector3(o.x + p.x * s.x, o.y + p.y * s.y, o.z + p.z * s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, o = position;
            return new Vector3(Div(p.x - o.x, s.x), Div(p.y - o.y, s.y), Div(p.z - o.z, s.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == (object)m_Parent) return;
            Vector3 wp = position, ws = lossyScale;
            bool was = m_GameObject.activeInHierarchy;
            SiblingList().Remove(this);
            m_Parent = p;
            SiblingList().Add(this);
            if (worldPositionStays)
            {
                Vector3 ps = (object)p == null ? new Vector3(1, 1, 1) : p.lossyScale;
                m_LocalScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
                position = wp;
            }
            bool now = m_GameObject.activeInHierarchy;
            if (was != now) { if (now) Engine.Activate(m_GameObject); else Engine.Deactivate(m_GameObject); }
        }

        internal List<Transform> SiblingList() { return (object)m_Parent == null ? Engine.roots : m_Parent.m_Children; }
        public int GetSiblingIndex() { return SiblingList().IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            List<Transform> l = SiblingList();
            l.Remove(this);
            l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
        }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        internal Vector2 m_AnchoredPosition;
        internal Vector2 m_SizeDelta = new Vector2(100, 100);
        internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        internal float m_Z;

        internal RectTransform() { }

        // A root object with a Canvas is driven by the canvas: screen size, pivot at its share of the screen.
        bool IsCanvasRoot { get { return (object)m_Parent == null && m_GameObject != null && m_GameObject.GetComponent<Canvas>() != null; } }

        Rect ParentRect()
        {
            RectTransform p = m_Parent as RectTransform;
            return (object)p != null ? p.rect : new Rect(0, 0, 0, 0);
        }
        Vector2 AnchorReference(Rect pr)
        {
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
        }
        // The rect and local position given the parent's rect (zero when the parent is no RectTransform).
        internal Rect RectIn(Rect pr)
        {
            Vector2 s = IsCanvasRoot ? new Vector2(Screen.width, Screen.height)
                : new Vector2((m_AnchorMax.x - m_AnchorMin.x) * pr.width + m_SizeDelta.x, (m_AnchorMax.y - m_AnchorMin.y) * pr.height + m_SizeDelta.y);
            return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
        }
        internal Vector3 LocalPositionIn(Rect pr)
        {
            if (IsCanvasRoot) return new Vector3(m_Pivot.x * Screen.width, m_Pivot.y * Screen.height, 0);
            Vector2 a = AnchorReference(pr);
            return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, m_Z);
        }

        public Rect rect { get { return RectIn(ParentRect()); } }

        public override Vector3 localPosition
        {
            get { return LocalPositionIn(ParentRect()); }
            set
            {
                Vector2 a = AnchorReference(ParentRect());
                m_AnchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
                m_Z = value.z;
            }
        }
        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect();
            if (axis == Axis.Horizontal) m_SizeDelta.x = size - (m_AnchorMax.x - m_AnchorMin.x) * pr.width;
            else m_SizeDelta.y = size - (m_AnchorMax.y - m_AnchorMin.y) * pr.height;
        }

        // The rect in screen pixels (origin bottom-left).
        internal Rect ScreenRect()
        {
            Rect r = rect;
            Vector3 a = TransformPoint(new Vector3(r.xMin, r.yMin, 0)), b = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Rect r = rect.ScreenRect();
            return screenPoint.x >= r.xMin && screenPoint.x <= r.xMax && screenPoint.y >= r.yMin && screenPoint.y <= r.yMax;
        }
    }

    // Marks a root of the UI. Roots are drawn in sortingOrder, then in creation order.
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }
}

// Stand-in for Unity's EventSystem and input module: draw order, pointer raycasts and the pointer, scroll,
// selection and typing events that reach the UI. Runs once a frame before the scripts' Update.
// Draw order: depth first in sibling order from the root objects (a later sibling is drawn on top), then
// sorted (stably) by the sortingOrder of the nearest Canvas that is a root or has overrideSorting. A ScrollRect's
// viewport clips what lies below it. The topmost enabled Graphic with raycastTarget under the pointer is hit; its
// event goes to the nearest object up the hierarchy that handles it.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    internal struct Drawn
    {
        public GameObject go;
        public Rect rect;     // screen rect
        public Rect visible;  // the part not clipped away
        public int order;     // canvas sorting order
    }

    internal static class UIInput
    {
        internal static GameObject selected;
        static GameObject hovered;
        static PointerEventData[] pointers = new PointerEventData[3];

        // Every active UI object with an enabled Graphic or Selectable, of non-zero size and not wholly clipped, in draw order.
        internal static List<Drawn> Visible()
        {
            List<Drawn> list = new List<Drawn>();
            foreach (Transform r in Engine.roots.ToArray()) Walk(r, new Vector3(0, 0, 0), new Vector3(1, 1, 1), new Rect(), false, new Rect(), 0, list);
            return new List<Drawn>(System.Linq.Enumerable.OrderBy(list, d => d.order));
        }

        // Geometry is carried down the walk: the parent's world position, scale and local rect.
        static void Walk(Transform t, Vector3 parentPos, Vector3 parentScale, Rect parentRect, bool clipped, Rect clip, int order, List<Drawn> list)
        {
            GameObject go = t.m_GameObject;
            if (!go.m_ActiveSelf || go.m_Destroyed) return;
            Canvas canvas = go.GetComponent<Canvas>();
            if (canvas != null && ((object)t.m_Parent == null || canvas.overrideSorting)) order = canvas.sortingOrder;
            RectTransform rt = t as RectTransform;
            Vector3 lp = (object)rt != null ? rt.LocalPositionIn(parentRect) : t.m_LocalPosition;
            Vector3 pos = new Vector3(parentPos.x + parentScale.x * lp.x, parentPos.y + parentScale.y * lp.y, parentPos.z + parentScale.z * lp.z);
            Vector3 scale = new Vector3(parentScale.x * t.m_LocalScale.x, parentScale.y * t.m_LocalScale.y, parentScale.z * t.m_LocalScale.z);
            Rect local = (object)rt != null ? rt.RectIn(parentRect) : new Rect();
            if ((object)rt != null)
            {
                float x0 = pos.x + scale.x * local.xMin, x1 = pos.x + scale.x * local.xMax, y0 = pos.y + scale.y * local.yMin, y1 = pos.y + scale.y * local.yMax;
                Rect r = new Rect(Math.Min(x0, x1), Math.Min(y0, y1), Math.Abs(x1 - x0), Math.Abs(y1 - y0));
                Rect vis = clipped ? Intersect(r, clip) : r;
                if (vis.width > 0 && vis.height > 0 && Drawable(go))
                    list.Add(new Drawn { go = go, rect = r, visible = vis, order = order });
                if (Clips(go)) { clip = clipped ? Intersect(clip, r) : r; clipped = true; }
            }
            foreach (Transform c in t.m_Children.ToArray()) Walk(c, pos, scale, local, clipped, clip, order, list);
        }

        static bool Drawable(GameObject go)
        {
            foreach (Component c in go.m_Components)
                if ((c is Graphic || c is Selectable) && ((Behaviour)c).m_Enabled) return true;
            return false;
        }

        static bool Clips(GameObject go)
        {
            ScrollRect sr = go.GetComponent<ScrollRect>();
            if (sr != null && (sr.viewport == null || (object)sr.viewport == go.m_Transform)) return true;
            Transform p = go.m_Transform.m_Parent;
            sr = (object)p != null ? p.m_GameObject.GetComponent<ScrollRect>() : null;
            return sr != null && (object)sr.viewport == go.m_Transform;
        }

        static Rect Intersect(Rect a, Rect b)
        {
            float x0 = Math.Max(a.xMin, b.xMin), y0 = Math.Max(a.yMin, b.yMin);
            float x1 = Math.Min(a.xMax, b.xMax), y1 = Math.Min(a.yMax, b.yMax);
            return new Rect(x0, y0, Math.Max(0, x1 - x0), Math.Max(0, y1 - y0));
        }

        internal static bool Contains(Rect r, Vector2 p) { return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax; }

        internal static GameObject Raycast(Vector2 p)
        {
            List<Drawn> list = Visible();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                Graphic g = list[i].go.GetComponent<Graphic>();
                if (g != null && g.m_Enabled && g.m_RaycastTarget && Contains(list[i].visible, p)) return list[i].go;
            }
            return null;
        }

        // The nearest object from go upwards with an active, enabled component implementing T.
        internal static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go != null && !go.m_Destroyed ? go.m_Transform : null; (object)t != null; t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components)
                    if (c is T && ((Behaviour)c).isActiveAndEnabled) return t.m_GameObject;
            return null;
        }

        internal static bool Execute<T>(GameObject go, Action<T> f)
        {
            if (go == null) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is T) || !((Behaviour)c).isActiveAndEnabled) continue;
                any = true;
                try { f((T)(object)c); }
                catch (Exception e) { Engine.Report(e); }
            }
            return any;
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> f)
        {
            GameObject h = Handler<T>(go);
            if (h != null) Execute(h, f);
            return h;
        }

        internal static void Select(GameObject go)
        {
            if ((object)go == (object)selected) return;
            GameObject old = selected;
            selected = go;
            BaseEventData e = new BaseEventData();
            if (old != null) Execute<IDeselectHandler>(old, h => h.OnDeselect(e));
            if (go != null) Execute<ISelectHandler>(go, h => h.OnSelect(e));
        }

        static List<GameObject> Chain(GameObject go)
        {
            List<GameObject> l = new List<GameObject>();
            for (Transform t = go != null && !go.m_Destroyed ? go.m_Transform : null; (object)t != null; t = t.m_Parent) l.Add(t.m_GameObject);
            return l;
        }

        internal static void Process()
        {
            Vector2 pos = Input.mousePosition;
            GameObject hit = Raycast(pos);

            if ((object)hit != (object)hovered)
            {
                List<GameObject> oldChain = Chain(hovered), newChain = Chain(hit);
                PointerEventData e = new PointerEventData();
                foreach (GameObject g in oldChain) if (!newChain.Contains(g)) Execute<IPointerExitHandler>(g, h => h.OnPointerExit(e));
                foreach (GameObject g in newChain) if (!oldChain.Contains(g)) Execute<IPointerEnterHandler>(g, h => h.OnPointerEnter(e));
                hovered = hit;
            }

            // No drag or drop events (begin drag, drag, end drag, drop) are sent in this stub.
            // Unity's input module sends them.
            for (int b = 0; b < 3; b++)
            {
                PointerEventData e = pointers[b];
                if (Input.mouseDown[b])
                {
                    e = pointers[b] = new PointerEventData { button = (PointerEventData.InputButton)b };
                    // Only a left-button press clears a selection that is not under the pointer
                    // here. Unity's StandaloneInputModule does this on a press of any button.
                    if (b == 0 && Handler<ISelectHandler>(hit) != selected) Select(null);
                    GameObject press = ExecuteHierarchy<IPointerDownHandler>(hit, h => h.OnPointerDown(e));
                    if (press == null) press = Handler<IPointerClickHandler>(hit);
                    e.pointerPress = press;
                }
                if (e != null && Input.mouseUp[b])
                {
                    if (e.pointerPress != null) Execute<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
                    GameObject click = Handler<IPointerClickHandler>(hit);
                    if (e.pointerPress != null && (object)click == (object)e.pointerPress)
                        Execute<IPointerClickHandler>(click, h => h.OnPointerClick(e));
                    pointers[b] = null;
                }
            }

            Vector2 scroll = Input.mouseScrollDelta;
            if ((scroll.x != 0 || scroll.y != 0) && hit != null)
            {
                PointerEventData e = new PointerEventData { scrollDelta = scroll };
                ExecuteHierarchy<IScrollHandler>(hit, h => h.OnScroll(e));
            }

            if (selected != null && Input.inputString.Length > 0)
            {
                InputField f = selected.GetComponent<InputField>();
                if (f != null && f.isFocused)
                {
                    try { f.ProcessInput(Input.inputString); }
                    catch (Exception ex) { Engine.Report(ex); }
                }
            }
        }
    }
}

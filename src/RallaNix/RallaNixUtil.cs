using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// Layout fractions of one UI element: x, y, width and height, each a fraction of the width the
    /// caller lays out against. y is measured down from the top. A class, so SetRect changes it in
    /// place.
    /// </summary>
    public class NorsanexRect
    {
        public float x;
        public float y;
        public float width;
        public float height;
    }

    /// <summary>
    /// Builds the UI objects of every panel and places them. New objects sit at their parent's
    /// bottom-left with pivot and anchors (0,0) and are drawn above their earlier siblings.
    /// </summary>
    public static class RallaNixUtil
    {
        public static Image CreateImage(GameObject parent, string name, Color color)
        {
            Image image = NewChild(parent, name).AddComponent<Image>();
            image.color = color;
            return image;
        }

        /// <summary>
        /// The sprite may be null (a missing resource); the image then draws as a plain white fill.
        /// </summary>
        public static Image CreateImage(GameObject parent, string name, Sprite sprite)
        {
            Image image = NewChild(parent, name).AddComponent<Image>();
            image.sprite = sprite;
            image.color = Color.white;
            return image;
        }

        /// <summary>
        /// Instantiates the prefab under parent; the caller adds its own label.
        /// </summary>
        public static Button CreateButton(GameObject parent, string name, GameObject prefab)
        {
            return Instantiate(parent, name, prefab).GetComponent<Button>();
        }

        /// <summary>
        /// Dark upper-left text named after its content; callers set size and alignment.
        /// </summary>
        public static Text CreateText(GameObject parent, string text, Font font)
        {
            Text label = NewChild(parent, text).AddComponent<Text>();
            label.font = font;
            label.text = text;
            label.color = new Color(0.1f, 0.1f, 0.1f);
            label.alignment = TextAnchor.UpperLeft;
            return label;
        }

        public static void SetRect(NorsanexRect rect, float x, float y, float width, float height)
        {
            rect.x = x;
            rect.y = y;
            rect.width = width;
            rect.height = height;
        }

        /// <summary>
        /// Sizes and places rt from its rect, every value a fraction of width. height is the height
        /// of the area the rect's y counts down from (0 counts down from the parent's origin). The
        /// pivot stays as the caller set it.
        /// </summary>
        public static void SetRectTransform(RectTransform rt, NorsanexRect rect, float width, float height = 0, float z = 0)
        {
            rt.sizeDelta = new Vector2(rect.width * width, rect.height * width);
            rt.localPosition = new Vector3(rect.x * width, height - rect.y * width, z);
        }

        /// <summary>
        /// Places the image's bottom-left corner at (x, y) from its parent's bottom-left, size w by h,
        /// in pixels.
        /// </summary>
        public static void SetTransform(Image image, float x, float y, float w, float h)
        {
            RectTransform rt = image.rectTransform;
            Place(rt);
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(w, h);
        }

        /// <summary>
        /// A horizontal line rect.width * width long and thickness pixels high, its bottom at
        /// rect.y * width + offset from the parent's origin.
        /// </summary>
        public static void SetLineTransform(RectTransform rt, NorsanexRect rect, float width, float thickness, float offset)
        {
            rt.sizeDelta = new Vector2(rect.width * width, thickness);
            rt.localPosition = new Vector3(rect.x * width, rect.y * width + offset, 0);
        }

        /// <summary>
        /// An instance of prefab named name under parent, placed like a new child.
        /// </summary>
        public static GameObject Instantiate(GameObject parent, string name, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab, parent.transform);
            go.name = name;
            Place(go.GetComponent<RectTransform>());
            return go;
        }

        private static GameObject NewChild(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            RectTransform rt = go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            Place(rt);
            rt.sizeDelta = new Vector2(0, 0);
            return go;
        }

        private static void Place(RectTransform rt)
        {
            rt.pivot = new Vector2(0, 0);
            rt.anchorMin = new Vector2(0, 0);
            rt.anchorMax = new Vector2(0, 0);
            rt.anchoredPosition = new Vector2(0, 0);
        }
    }
}

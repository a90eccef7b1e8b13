using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// A text element; font_scale times the layout width gives its font size.
    /// </summary>
    public class NorsanexText
    {
        public Text text;
        public NorsanexRect rect = new NorsanexRect();
        public float font_scale;

        public NorsanexText(GameObject parent, string text, Font font, float font_scale)
        {
            this.text = RallaNixUtil.CreateText(parent, text, font);
            this.font_scale = font_scale;
        }
    }
}

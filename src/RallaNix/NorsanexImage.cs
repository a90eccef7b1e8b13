using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// An image, a plain colour fill or a sprite.
    /// </summary>
    public class NorsanexImage
    {
        public Image image;
        public NorsanexRect rect = new NorsanexRect();

        public NorsanexImage(GameObject parent, string name, Color color)
        {
            image = RallaNixUtil.CreateImage(parent, name, color);
        }

        public NorsanexImage(GameObject parent, string name, Sprite sprite)
        {
            image = RallaNixUtil.CreateImage(parent, name, sprite);
        }
    }
}

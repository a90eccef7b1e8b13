/*
 * Holds a label and an image for one pane; Destroy removes only the label's game object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace RallaNix
{
    public class RallaNixPopupPane
    {
        private NorsanexText overlay_text;
        private NorsanexButton overlay_button;
        private NorsanexImage overlay_image;

        public RallaNixPopupPane()
        {
        }

        /// <summary>
        /// SetText must have been called first. Unity destroys the object at the end of the frame,
        /// and the image is left in place.
        /// </summary>
        public void Destroy()
        {
            Object.Destroy(overlay_text.text.gameObject);
        }

        public void SetText(NorsanexText txt)
        {
            overlay_text = txt;
        }

        public NorsanexText GetText()
        {
            return overlay_text;
        }

        public void SetButton(NorsanexText txt)
        {
            overlay_text = txt;
        }

        public NorsanexText GetButton()
        {
            return overlay_text;
        }

        public void SetImage(NorsanexImage img)
        {
            overlay_image = img;
        }

        public NorsanexImage GetImage()
        {
            return overlay_image;
        }
    }
}

/*
 * Holds the interface handles for an overlay: one text, one image, and lists of map labels,
 * buttons and images. The lists start empty and the getters return them by reference, so callers
 * add to them directly. Destroy removes the overlay text and every map button and image, but not
 * the overlay image.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Norsanex;

namespace RallaNix
{
	public class RallaNixOverlayPane
	{
		NorsanexText overlay_text = null;
		NorsanexImage overlay_image = null;
		List<NorsanexText> map_texts = new List<NorsanexText> ();
		List<NorsanexButton> map_buttons = new List<NorsanexButton> ();
		List<NorsanexImage> map_images = new List<NorsanexImage> ();

		public RallaNixOverlayPane ()
		{
		}

		/// <summary>
		/// SetText must have been called first; empty lists just skip their loops.
		/// </summary>
		public void Destroy()
		{
			UnityEngine.Object.Destroy (overlay_text.text.gameObject);

			// The map labels in map_texts are not destroyed here.
			for (int i = 0; i < map_buttons.Count; i++) {
				UnityEngine.Object.Destroy (map_buttons [i].button.gameObject);
			}

			for (int i = 0; i < map_images.Count; i++) {
				UnityEngine.Object.Destroy (map_images [i].image.gameObject);
			}
		}

		public void SetText(NorsanexText txt)
		{
			overlay_text = txt;
		}

		public NorsanexText GetText()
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

		public List<NorsanexText> GetMapTexts()
		{
			return map_texts;
		}

		/// <summary>
		/// Returns the live list, not a copy, so buttons added here are the ones Destroy later
		/// removes.
		/// </summary>
		public List<NorsanexButton> GetMapButtons()
		{
			return map_buttons;
		}

		public List<NorsanexImage> GetMapImages()
		{
			return map_images;
		}
	}
}

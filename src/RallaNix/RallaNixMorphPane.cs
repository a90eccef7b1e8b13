/*
 * Holds the interface handles for one morph entry: a main button, a label, an image, a radio
 * button and an optional update button. Callers fill them in through the setters after
 * construction and read them back through the matching getters. Destroy removes only the buttons'
 * game objects, not the label or image.
 */
using UnityEngine;
using UnityEngine.UI;
using Norsanex;

namespace RallaNix
{
	public class RallaNixMorphPane
	{
		NorsanexButton morph_button;
		NorsanexText morph_text;
		NorsanexImage morph_image;
		NorsanexButton morph_radio;
		NorsanexButton morph_update_button;

		public RallaNixMorphPane ()
		{
		}

		/// <summary>
		/// SetButton and SetRadio must have been called first, since both are used without a null
		/// check; the update button is optional and is skipped when it was never set.
		/// </summary>
		public void Destroy()
		{
			UnityEngine.Object.Destroy (morph_button.button.gameObject);
			UnityEngine.Object.Destroy (morph_radio.button.gameObject);
			if(morph_update_button != null)
			{
				UnityEngine.Object.Destroy (morph_update_button.button.gameObject);
			}
		}

		public void SetButton(NorsanexButton but)
		{
			morph_button = but;
		}

		public NorsanexButton GetButton()
		{
			return morph_button;
		}

		public void SetText(NorsanexText txt)
		{
			morph_text = txt;
		}

		public NorsanexText GetText()
		{
			return morph_text;
		}

		public void SetImage(NorsanexImage img)
		{
			morph_image = img;
		}

		public NorsanexImage GetImage()
		{
			return morph_image;
		}

		public void SetRadio(NorsanexButton but)
		{
			morph_radio = but;
		}

		public NorsanexButton GetRadio()
		{
			return morph_radio;
		}

		public void SetUpdateButton(NorsanexButton but)
		{
			morph_update_button = but;
		}

		public NorsanexButton GetUpdateButton()
		{
			return morph_update_button;
		}
	}
}

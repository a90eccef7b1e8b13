/*
 * Builds a help overlay on the mapper's object. It has a semi-transparent backdrop holding a
 * notice text, six tinted boxes with captions describing parts of the mapper's layout, and a
 * button that opens an external guide. The constructor creates each element and stores its layout
 * as fractions in its rect. SetTransform must then be called with the window size to turn those
 * fractions into pixels and font sizes. Visibility is switched on the backdrop's object, which the
 * constructor leaves shown only when the persistent Help folder did not exist yet.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
	/// <summary>
	/// Nothing here runs per frame; fonts, sizes and positions are computed only in SetTransform,
	/// so they stay at whatever size was last passed there.
	/// </summary>
	public class RallaNixHelpPanel
	{
		public RallaNixHelpPanel(RallaNixMapper map)
		{
			mapper = map;
			// The backdrop is grey at half alpha so the mapper UI remains visible under the
			// captions; every later element is created against this image's object.
			panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "Popup", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			panel_image.gameObject.SetActive(true);
			Font book_font = map.GetBookFont();
			// Starts with an empty string, and its Text component is also what IsActive inspects.
			update_text = new NorsanexText(panel_image.gameObject, string.Empty, book_font, FONT_HEIGHT_MEDIUM);
			RallaNixUtil.SetRect(update_text.rect, 0.3f, 0.07f, 0.4f, 0.1f);
			update_text.text.alignment = TextAnchor.MiddleCenter;
			info_bg = new NorsanexImage(panel_image.gameObject, "Info", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg.rect, 0.02f, 0.258f, 0.16f, 0.07f);
			info_text = new NorsanexText(panel_image.gameObject, "Morphs and Overlays\nare listed in the left\nnavigation panel.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text.rect, 0.035f, 0.4f, 0.2f, 0.2f);
			info_bg2 = new NorsanexImage(panel_image.gameObject, "Info2", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg2.rect, 0.22f, -0.045f, 0.16f, 0.07f);
			info_text2 = new NorsanexText(panel_image.gameObject, "Add new Overlay\nMaps by pressing the\nAdd Overlay button.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text2.rect, 0.235f, 0.095f, 0.2f, 0.2f);
			info_bg3 = new NorsanexImage(panel_image.gameObject, "Info3", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg3.rect, 0.32f, 0.16f, 0.16f, 0.07f);
			info_text3 = new NorsanexText(panel_image.gameObject, "The Overlay Control\nAreas will be shown\nin the center panel.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text3.rect, 0.335f, 0.3f, 0.2f, 0.2f);
			info_bg4 = new NorsanexImage(panel_image.gameObject, "Info4", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg4.rect, 0.52f, -0.19f, 0.16f, 0.07f);
			info_text4 = new NorsanexText(panel_image.gameObject, "The Overlay Control\nAreas can be edited\nin the bottom panel.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text4.rect, 0.535f, -0.05f, 0.2f, 0.2f);
			info_bg5 = new NorsanexImage(panel_image.gameObject, "Info5", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg5.rect, 0.72f, 0.12f, 0.17f, 0.07f);
			info_text5 = new NorsanexText(panel_image.gameObject, "To save, click the Send\nMap to Morph button\nthat will appear above.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text5.rect, 0.735f, 0.26f, 0.2f, 0.2f);
			info_bg6 = new NorsanexImage(panel_image.gameObject, "Info6", new Color(0.45f, 0.45f, 0.62f));
			RallaNixUtil.SetRect(info_bg6.rect, 0.77f, -0.09f, 0.16f, 0.07f);
			info_text6 = new NorsanexText(panel_image.gameObject, "Maps sent to Morph\nwill be indicated to\nthe left of the Map.", book_font, FONT_HEIGHT_SMALL);
			RallaNixUtil.SetRect(info_text6.rect, 0.785f, 0.05f, 0.2f, 0.2f);
			// The guide button's rect fractions are later multiplied by the panel width alone in
			// SetTransform, for both axes.
			guide_button = new NorsanexButton(panel_image.gameObject, "Guide", mapper.button_update_prefab);
			guide_button.button.onClick.AddListener(delegate () 
			{
				Application.OpenURL("http://guide.example/morph/");
			});
			RallaNixUtil.SetRect(guide_button.rect, 0.64f, 0.01f, 0.35f, 0.03f);
			// ColorBlock is a struct, so a copy is edited and then assigned back; setting fields
			// on button.colors directly would not change the button.
			ColorBlock cb = guide_button.button.colors;
			cb.normalColor = new Color(0.05f, 0.31f, 0.7f);
			cb.highlightedColor = new Color(0.02f, 0.15f, 0.35f);
			guide_button.button.colors = cb;
			// The Help folder serves as a seen-once marker. On a run where it is missing, it is
			// created and the panel stays shown; once it exists, the panel is hidden straight
			// away.
			string dataPath = Application.persistentDataPath + "/Help";
			if(!Directory.Exists(dataPath))
				Directory.CreateDirectory(dataPath);
			else
				SetActive(false);
		}
		
		/// <summary>
		/// Arguments are pixel values truncated to int. Each font size is its scale times width, so
		/// with a scale of 0.014 and width 1920, 26.88 becomes 26.
		/// </summary>
		public void SetTransform(float x, float y, float width, float height)
		{
			//Full-window background
			RallaNixUtil.SetTransform(panel_image, (int)x, (int)y, (int)width, (int)height);
			//Update notice.
			update_text.text.fontSize = (int)(update_text.font_scale * width);
			RallaNixUtil.SetRectTransform(update_text.text.rectTransform, update_text.rect, (int)width, (int)height, 0);
			//1st Info icon
			info_text.text.fontSize = (int)(info_text.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text.text.rectTransform, info_text.rect, (int)width, (int)height, 0);
			//2nd Info icon		
			info_text2.text.fontSize = (int)(info_text2.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text2.text.rectTransform, info_text2.rect, (int)width, 0, 0);
			//3rd Info icon
			info_text3.text.fontSize = (int)(info_text3.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text3.text.rectTransform, info_text3.rect, (int)width, (int)height, 0);
			//4th Info icon		
			info_text4.text.fontSize = (int)(info_text4.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text4.text.rectTransform, info_text4.rect, (int)width, 0, 0);
			//5th Info icon
			info_text5.text.fontSize = (int)(info_text5.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text5.text.rectTransform, info_text5.rect, (int)width, (int)height, 0);
			//6th Info icon		
			info_text6.text.fontSize = (int)(info_text6.font_scale * width);
			RallaNixUtil.SetRectTransform(info_text6.text.rectTransform, info_text6.rect, (int)width, 0, 0);
			//Info backgrounds
			RallaNixUtil.SetRectTransform(info_bg.image.rectTransform, info_bg.rect, (int)width, (int)height, 0);
			RallaNixUtil.SetRectTransform(info_bg2.image.rectTransform, info_bg2.rect, (int)width, 0, 0);
			RallaNixUtil.SetRectTransform(info_bg3.image.rectTransform, info_bg3.rect, (int)width, (int)height, 0);
			RallaNixUtil.SetRectTransform(info_bg4.image.rectTransform, info_bg4.rect, (int)width, 0, 0);
			RallaNixUtil.SetRectTransform(info_bg5.image.rectTransform, info_bg5.rect, (int)width, (int)height, 0);
			RallaNixUtil.SetRectTransform(info_bg6.image.rectTransform, info_bg6.rect, (int)width, 0, 0);
			//Guide button
			guide_button.button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(width * guide_button.rect.width), (int)(width * guide_button.rect.height));
			guide_button.button.GetComponent<RectTransform>().localPosition = new Vector3((int)(width * guide_button.rect.x), (int)(width * guide_button.rect.y), 0);
			// Uses the small font constant directly rather than a stored font_scale, so it matches
			// the caption size for the same width.
			guide_button.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_HEIGHT_SMALL * width);
			guide_button.button.GetComponentInChildren<Text>().text = "For More Help, Click Here to Go to Our Guide";
		}

		/// <summary>
		/// Gives callers the backdrop's RectTransform for placing or ordering the whole panel.
		/// </summary>
		public RectTransform GetRect() { return panel_image.rectTransform; }

		private RallaNixMapper mapper;
		private Image panel_image;
		private NorsanexText update_text;
		private NorsanexText info_text;
		private NorsanexImage info_bg;
		private NorsanexText info_text2;
		private NorsanexImage info_bg2;
		private NorsanexText info_text3;
		private NorsanexImage info_bg3;
		private NorsanexText info_text4;
		private NorsanexImage info_bg4;
		private NorsanexText info_text5;
		private NorsanexImage info_bg5;
		private NorsanexText info_text6;
		private NorsanexImage info_bg6;
		public NorsanexButton guide_button;
		/// <summary>
		/// Font heights are fractions of panel width, not height, and are multiplied in
		/// SetTransform.
		/// </summary>
		private static float FONT_HEIGHT_MEDIUM = 0.025f;
		private static float FONT_HEIGHT_SMALL = 0.014f;

		/// <summary>
		/// Reads visibility through the notice text rather than the backdrop that SetActive
		/// toggles, so it reflects the text component's own active state.
		/// </summary>
		public bool IsActive()
		{
			return update_text.text.IsActive();
		}
		public void SetActive(bool active) { panel_image.gameObject.SetActive(active); }
	}
}

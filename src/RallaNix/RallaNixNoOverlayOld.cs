/*
 * Builds and lays out a panel holding one labelled dropdown of seven overlay choices, and reports
 * each pick to the mapper. The constructor creates the elements under the inspector object and
 * gives them fractional rects. SetTransform must then be called with the panel size to turn those
 * fractions into pixels and font sizes, and SetActive shows or hides the whole group. A pick
 * passes through no_setting before it reaches RallaNixMapper.SetNoOverlay, so the value sent and
 * the dropdown index can differ.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	/* Script for controlling the functionality of the "No Overlay" panel when the user has a version of Norsanex Grid Editor that doesn't support overlay. */
	public class RallaNixNoOverlayOld {
		private Font book_font;

		private GameObject no_overlay_event;

		private NorsanexDropdown overlay_setting;

		private NorsanexText text_overlay_setting;

		/// <summary>
		/// These layout fractions are local to this panel; they are not shared with
		/// RallaNixBottomPanel.
		/// </summary>
		private float FONT_SCALE_MED = 0.019f;
		private float INPUT_Y = 0.11f;
		private float INPUT_WIDTH = 0.25f;
		private float INPUT_HEIGHT = 0.04f;
		private float TEXT_Y = 0.075f;
		private float TEXT_WIDTH = 0.05f;
		private float TEXT_HEIGHT = 0.025f;

		/// <summary>
		/// Maps a dropdown index to the value handed to SetNoOverlay. Indices 0-5 pass through
		/// unchanged, and index 6, the last option, sends 13. It must keep one entry per dropdown
		/// option.
		/// </summary>
		int[] no_setting = new int[] { 0, 1, 2, 3, 4, 5, 13 };

		/* Constructs the panel and the panel elements, assigning them to the respective fields. */
		public RallaNixNoOverlayOld(RallaNixMapper mapper, GameObject inspector) {

			book_font = mapper.GetBookFont();

			no_overlay_event = new GameObject("Keyboard Event");
			no_overlay_event.transform.SetParent(inspector.transform);

			overlay_setting = new NorsanexDropdown(no_overlay_event, "Dropdown", mapper.dropdown_prefab, FONT_SCALE_MED);
			RallaNixUtil.SetRect(overlay_setting.rect, 0.37f, INPUT_Y, INPUT_WIDTH, INPUT_HEIGHT);

			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("None"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("Touchpad"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("Win 10 Touchpad"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("Stylus Mode"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("Painting Mode"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("MPE"));
			overlay_setting.dropdown.options.Add(new Dropdown.OptionData("Innovator's"));
			// Unity's Dropdown refreshes its caption only when the value actually changes, so
			// stepping to 1 and back to 0 makes the caption show the first option. Both steps
			// happen before the listener is added, so neither reaches the mapper.
			overlay_setting.dropdown.value = 1;
			overlay_setting.dropdown.value = 0;
			overlay_setting.dropdown.onValueChanged.AddListener(delegate {
				mapper.SetNoOverlay(no_setting[overlay_setting.dropdown.value]);
			});

			text_overlay_setting = new NorsanexText(no_overlay_event, "No Overlay Setting", book_font, FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_overlay_setting.rect, 0.37f, TEXT_Y, TEXT_WIDTH*4, TEXT_HEIGHT);
		}

		/* Sets the dropdown value. */
		public void SetValues(int button_val, int button_val2) {
			// The argument is a dropdown index, not a no_setting value. If it differs from the
			// current index, the onValueChanged listener fires and calls SetNoOverlay with the
			// mapped value.
			overlay_setting.dropdown.value = button_val;
		}

		/* ============================================================
		 * 		PUBLIC METHODS
		 * ============================================================ */
		public void SetTransform(float x, float y, float panel_width, float panel_height) {
			float margin = panel_width / 64;
			float margin_horizontal = margin;
			float margin_vertical = margin;
			if((panel_width - margin * 2) / (panel_height - margin * 2) > 6.66f) {
				margin_horizontal = (panel_width - ((panel_height - margin * 2) * 6.66f)) / 2;
			} else {
				margin_vertical = (panel_height - ((panel_width - margin * 2) / 6.66f)) / 2;
			}
			float content_width = panel_width - margin_horizontal * 2;

			RallaNixUtil.SetRectTransform(overlay_setting.dropdown.GetComponent<RectTransform>(), overlay_setting.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			// Font size is font_scale times content width, truncated. For a 1280x100 panel the
			// content width is 399.6, giving (int)(0.019 * 399.6) = 7.
			overlay_setting.dropdown.itemText.fontSize = (int)(overlay_setting.font_scale * content_width);
			overlay_setting.dropdown.captionText.fontSize = (int)(overlay_setting.font_scale * content_width);
			Toggle toggle = overlay_setting.dropdown.template.GetComponentInChildren<Toggle>();
			// The height of each list row, and of the toggle's parent, is the dropdown's
			// fractional height times content width. An x of 0 leaves the width to the anchors.
			toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(overlay_setting.rect.height * content_width));
			toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(overlay_setting.rect.height * content_width));

			RallaNixUtil.SetRectTransform(text_overlay_setting.text.GetComponent<RectTransform>(), text_overlay_setting.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_overlay_setting.text.fontSize = (int)(text_overlay_setting.font_scale * content_width);
		}

		public void SetActive(bool active) {
			no_overlay_event.SetActive(active);
		}
	}
}

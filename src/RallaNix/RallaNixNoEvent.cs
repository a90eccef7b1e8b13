using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	/* Script for controlling the functionality of the "no event" panel, which displays whenever there is no visible mapping event for the selected event. */
	public class RallaNixNoEvent {
		/// <summary>
		/// Kept from construction; only the constructor reads it.
		/// </summary>
		private RallaNixMapper mapper;

		private GameObject no_event;

		private NorsanexText text_message;

		/* Constructs the panel and the panel elements, assigning them to the respective fields. */
		public RallaNixNoEvent(RallaNixMapper map, GameObject inspector) {
			mapper = map;

			// The panel root is parented to the inspector so the inspector's layout and visibility
			// cover it.
			no_event = new GameObject("Keyboard Event");
			no_event.transform.SetParent(inspector.transform);

			// The label gets no layout until SetTransform runs, so call SetTransform after
			// construction and on every resize.
			text_message = new NorsanexText(no_event, "You cannot map this control. ", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_message.rect, 0.38f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
		}

		/* ============================================================
		 * 		PUBLIC METHODS
		 * ============================================================ */
		public void SetTransform(float x, float y, float panel_width, float panel_height) {
			// Margins keep the content area at a 6.66:1 aspect ratio. For a 1280x100 panel,
			// margin is 20 and 1240/60 is about 20.7, so margin_horizontal = (1280 -
			// 60*6.66)/2 = 440.2.
			float margin = panel_width / 64;
			float margin_horizontal = margin;
			float margin_vertical = margin;
			if ((panel_width - margin * 2) / (panel_height - margin * 2) > 6.66f) {
				margin_horizontal = (panel_width - ((panel_height - margin * 2) * 6.66f)) / 2;
			} else {
				margin_vertical = (panel_height - ((panel_width - margin * 2) / 6.66f)) / 2;
			}
			float content_width = panel_width - margin_horizontal * 2;

			RallaNixUtil.SetRectTransform(text_message.text.GetComponent<RectTransform>(), text_message.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			// Font size scales with the content width and is truncated. For example, a scale of
			// 0.019 and a width of 399.6 give size 7.
			text_message.text.fontSize = (int)(text_message.font_scale * content_width);
		}

		/// <summary>
		/// Shows or hides the whole panel, together with its label.
		/// </summary>
		public void SetActive(bool active) {
			no_event.SetActive(active);
		}
	}
}

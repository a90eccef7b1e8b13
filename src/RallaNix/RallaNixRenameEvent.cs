/*
 * Builds a rename panel with a text field and a Save button, and lays them out by panel size. Both
 * Save and the Enter keys forward to RallaNixMapper.RenameClick. The mapper fills the field
 * through SetName and reads it back through GetName, while CheckReturn lets Return or keypad Enter
 * act like the Save button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	/* Script for controlling the functionality of the Rename panel. */
	public class RallaNixRenameEvent {
		private RallaNixMapper mapper;

		private GameObject rename_event;

		private NorsanexInputField input;

		private NorsanexButton save_button;

		/// <summary>
		/// These layout fractions are local to the rename panel and are separate from
		/// RallaNixBottomPanel.
		/// </summary>
		private float FONT_SCALE_MED = 0.02f;
		private float INPUT_Y = 0.105f;
		private float INPUT_WIDTH = 0.2f;
		private float INPUT_HEIGHT = 0.05f;
		private float TEXT_Y = 0.095f;
		private float TEXT_WIDTH = 0.075f;
		private float TEXT_HEIGHT = 0.03f;

		/* Constructs the panel and the panel elements, assigning them to the respective fields. */
		public RallaNixRenameEvent(RallaNixMapper map, GameObject inspector) {
			mapper = map;

			rename_event = new GameObject("Keyboard Event");
			rename_event.transform.SetParent(inspector.transform);

			input = new NorsanexInputField(rename_event, "Rename", mapper.input_field_prefab, FONT_SCALE_MED);
			RallaNixUtil.SetRect(input.rect, 0.3f, INPUT_Y, INPUT_WIDTH, INPUT_HEIGHT);

			save_button = new NorsanexButton(rename_event, "Save", mapper.button_update_prefab);
			// The caption goes on the button prefab's child Text, and SetTransform scales the font
			// of that same child.
			save_button.button.GetComponentInChildren<Text>().text = "Save";
			save_button.button.onClick.AddListener(() => {
				mapper.RenameClick();
			});
			RallaNixUtil.SetRect(save_button.rect, 0.525f, TEXT_Y, TEXT_WIDTH, TEXT_HEIGHT);
		}

		/* When user hits the return key, renames the current map. */
		public void CheckReturn() {
			// Checks the panel's own active flag and the field's, not whether their parents are
			// active. Input.GetKeyDown is true only during the frame the key goes down, so this
			// must run every frame to catch the press.
			if (rename_event.activeSelf && input.input_field.gameObject.activeSelf) {
				if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
					mapper.RenameClick();
					return;
				}
			}
		}

		/* ============================================================
		 * 		PUBLIC METHODS
		 * ============================================================ */
		public void SetTransform(float x, float y, float panel_width, float panel_height) {
			float margin = panel_width / 64;
			float margin_horizontal = margin;
			float margin_vertical = margin;
			if ((panel_width - margin * 2) / (panel_height - margin * 2) > 6.66f) {
				margin_horizontal = (panel_width - ((panel_height - margin * 2) * 6.66f)) / 2;
			} else {
				margin_vertical = (panel_height - ((panel_width - margin * 2) / 6.66f)) / 2;
			}
			float content_width = panel_width - margin_horizontal * 2;

			RallaNixUtil.SetRectTransform(input.input_field.GetComponent<RectTransform>(), input.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			// The field's font uses this panel's own FONT_SCALE_MED. With a 399.6 content width
			// that gives (int)7.992 = 7.
			input.input_field.textComponent.fontSize = (int)(FONT_SCALE_MED * content_width);

			RallaNixUtil.SetRectTransform(save_button.button.GetComponent<RectTransform>(), save_button.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			save_button.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_SCALE_MED * content_width);
		}

		public void SetActive(bool active) {
			rename_event.SetActive(active);
			if (active) {
				// Focusing the field when the panel is shown lets the user start typing at once.
				input.input_field.Select();
			}
		}

		public void SetName(string name) {
			input.input_field.text = name;
		}

		public string GetName() {
			return input.input_field.text;
		}
	}
}

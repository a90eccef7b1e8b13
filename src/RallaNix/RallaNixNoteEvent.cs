/*
 * Builds the MIDI note mapping panel: four dropdowns (channel, note, after-pressure, threshold)
 * and two checkboxes (LED, pitchbend), each with a caption. Every user change is written into the
 * current map's per-button tables for all selected buttons, and then the map is saved. The mapper
 * supplies the prefabs, fonts, check sprites, the selection list and the tables. SetValues pushes
 * stored values back into the controls, raising changing so the dropdown listeners skip their
 * writes. SetTransform must be called with the panel size to place everything in pixels. Each
 * dropdown stores its own index, except threshold, which stores an entry of
 * RallaNixMapper.threshold_vals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace RallaNix {
	/* Script for controlling the functionality of the "MIDI note" panel. */
	public class RallaNixNoteEvent {
		private RallaNixMapper mapper;

		private GameObject note_event;

		private NorsanexDropdown channel;
		private NorsanexText text_channel;

		private NorsanexDropdown note;
		private NorsanexText text_note;

		private NorsanexDropdown aftertouch;
		private NorsanexText text_aftertouch;

		private NorsanexDropdown threshold;
		private NorsanexText text_threshold;

		private NorsanexButton radio_led;
		private NorsanexText text_led;
		/// <summary>
		/// Whether the LED checkbox shows as checked. SwitchRadioLED flips it together with the
		/// sprite, and SetValues sets it from the led argument.
		/// </summary>
		private bool radio_led_toggle;
		// Set while SetValues fills in the controls, so their listeners leave the map alone.
		private bool changing;

		private NorsanexButton pitchbend;
		private NorsanexText text_pitchbend;
		/// <summary>
		/// Whether the pitchbend checkbox shows as checked, which matches bit 7 of column 5 being
		/// clear.
		/// </summary>
		private bool radio_pitchbend_toggle;

		/* Constructs the panel and the panel elements, assigning them to the respective fields. */
		public RallaNixNoteEvent(RallaNixMapper map, GameObject inspector) {
			mapper = map;

			note_event = new GameObject("Keyboard Event");
			note_event.transform.SetParent(inspector.transform);

			channel = new NorsanexDropdown(note_event, "Channel", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(channel.rect, (0.4f / 4), RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			for (int i = 0; i < 16; i++) {
				// Options read 1-16, but the stored byte is the index, so picking "1" writes 0 and
				// "16" writes 15.
				channel.dropdown.options.Add(new Dropdown.OptionData((i + 1) + string.Empty));
			}
			// Same refresh step as the other dropdowns: moving off 0 and back makes the caption
			// show option 0 before any listener exists.
			channel.dropdown.value = 1;
			channel.dropdown.value = 0;
			channel.dropdown.onValueChanged.AddListener(delegate {
				// Every dropdown listener follows one pattern. It ignores changes made by
				// SetValues, writes the new value into one column of the current map for each
				// selected button index, calls SwitchButtonEvent first when more than one button
				// is selected, and then saves. Save runs even when the selection is null or empty.
				if (changing)
					return;
				List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(list != null && list.Count > 0) {
					if(list.Count > 1) {
						mapper.SwitchButtonEvent();
					}
					for(int i = 0; i < list.Count; i++) {
						// Column 2 of the map values holds the channel index for each selected
						// button.
						mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 2] = (byte) channel.dropdown.value;
					}
				}
				mapper.Save();
			});

			text_channel = new NorsanexText(note_event, "Channel", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_channel.rect, (0.4f / 4), RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

			note = new NorsanexDropdown(note_event, "Note", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(note.rect, 0.25f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// One option per MIDI note number, 0-127, so the dropdown index is the stored note.
			// RallaNixMIDIMap.map must hold at least 128 entries.
			for (int i = 0; i < 128; i++) {
				note.dropdown.options.Add(new Dropdown.OptionData(RallaNixMIDIMap.map[i]));
			}
			note.dropdown.value = 1;
			note.dropdown.value = 0;
			note.dropdown.onValueChanged.AddListener(delegate {
				if (changing)
					return;
				List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(list != null && list.Count > 0) {
					if(list.Count > 1) {
						mapper.SwitchButtonEvent();
					}
					for(int i = 0; i < list.Count; i++) {
						// Column 3 takes the note number, 0-127, which is the same as the dropdown
						// index.
						mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 3] = (byte) note.dropdown.value;
					}
				}
				mapper.Save();
			});

			text_note = new NorsanexText(note_event, "Note", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_note.rect, 0.25f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

			text_aftertouch = new NorsanexText(note_event, "After-Pressure", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_aftertouch.rect, 0.4f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

			aftertouch = new NorsanexDropdown(note_event, "After-Pressure", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(aftertouch.rect, 0.4f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Builds 131 options. Index 0 is "Off", 1-127 show their own number, then come 128
			// "Pitch", 129 "Poly AT" and 130 "Ch AT". Every index fits in the byte written to
			// column 4.
			for (int i = 0; i < 128; i++) {
				if (i == 0) {
					aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
				} else {
					aftertouch.dropdown.options.Add(new Dropdown.OptionData(i + string.Empty));
				}
			}
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
			aftertouch.dropdown.value = 1;
			aftertouch.dropdown.value = 0;
			aftertouch.dropdown.onValueChanged.AddListener(delegate {
				if (changing)
					return;
				List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(list != null && list.Count > 0) {
					if(list.Count > 1) {
						mapper.SwitchButtonEvent();
					}
					for(int i = 0; i < list.Count; i++) {
						// Column 4 takes the raw index, so choosing "Ch AT" stores 130.
						mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 4] = (byte) aftertouch.dropdown.value;
					}
				}
				mapper.Save();
			});

			threshold = new NorsanexDropdown(note_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(threshold.rect, 0.55f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Eleven options, indices 0-10. The index is a position in
			// RallaNixMapper.threshold_vals, so that array needs at least 11 entries.
			for (int i = 0; i < 11; i++) {
				if(i == 0) {
					// Only the ends are labelled: index 0 shows "0 (Low)" and index 10 shows "10
					// (High)". The rest show the bare number.
					threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
				} else if(i == 10) {
					threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
				} else {
					threshold.dropdown.options.Add(new Dropdown.OptionData(string.Empty + i));
				}
			}
			threshold.dropdown.value = 1;
			threshold.dropdown.value = 0;
			threshold.dropdown.onValueChanged.AddListener(delegate {
				if (changing)
					return;
				List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(list != null && list.Count > 0) {
					if(list.Count > 1) {
						mapper.SwitchButtonEvent();
					}
					for(int i = 0; i < list.Count; i++) {
						// Unlike the other dropdowns, threshold writes into column 2 of the LED
						// table, and it stores threshold_vals at the chosen index rather than the
						// index itself. SetValues reverses this by searching that array.
						mapper.GetOverlayList().GetCurrentMap().GetMapLED()[list[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
					}
				}
				mapper.Save();
			});

			text_threshold = new NorsanexText(note_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_threshold.rect, 0.55f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

			radio_led = new NorsanexButton(note_event, "Morph Radio LED", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(radio_led.rect, 0.7f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);

			text_led = new NorsanexText(note_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			// The label sits 0.03 to the right of its checkbox, in the same fractional units as
			// the other rect positions.
			RallaNixUtil.SetRect(text_led.rect, 0.7f + 0.03f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

			radio_led_toggle = false;

			// The flag is flipped first, so ToggleLED receives the new state. Unlike pitchbend,
			// this flips the checkbox even when nothing is selected.
			radio_led.button.onClick.AddListener(() => {
				SwitchRadioLED();

				mapper.ToggleLED(radio_led_toggle);
				mapper.Save();
			});

			pitchbend = new NorsanexButton(note_event, "Pitchbend", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(pitchbend.rect, 0.79f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
			
			text_pitchbend = new NorsanexText(note_event, "Pitchbend", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_pitchbend.rect, 0.79f + 0.03f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

			radio_pitchbend_toggle = false;

			// Pitchbend flips its checkbox only when at least one button is selected. It flips
			// before the loop, so the loop sees the new state.
			pitchbend.button.onClick.AddListener(() => {
				List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(list != null && list.Count > 0) {
					SwitchRadioPitchbend();

					if(list.Count > 1) {
						mapper.SwitchButtonEvent();
					}
					for(int i = 0; i < list.Count; i++) {
						if (radio_pitchbend_toggle) {
							// Checked clears bit 7 and unchecked sets it, leaving bits 0-6 as they
							// were. A stored 133 becomes 5 when checked, and 5 becomes 133 when
							// unchecked.
							mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 5] = (byte)(mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 5] & 127);
						} else {
							mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 5] = (byte)(mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 5] | 128);
						}
					}
				}
				mapper.Save();
			});
		}

		/* Sets values shown in the panel and the corresponding LED colors based on values given. */
		public void SetValues(int channel_val, int note_val, int aftertouch_val, int thres, int led, int pitch) {
			// Setting a dropdown's value fires its onValueChanged when the index differs. changing
			// stays raised until the end, so those listeners return without writing or saving.
			changing = true;
			channel.dropdown.value = channel_val;
			note.dropdown.value = note_val;
			aftertouch.dropdown.value = aftertouch_val;
			// Picks the first threshold_vals entry that is at least thres. If thres is above every
			// entry, no index matches and the dropdown keeps its earlier value.
			for(int i = 0; i < RallaNixMapper.threshold_vals.Length; i++) {
				if(thres <= RallaNixMapper.threshold_vals[i]) {
					threshold.dropdown.value = i;
					break;
				}
			}
			// Bit 7 of pitch decides the checkbox: set shows it unchecked, clear shows it checked.
			if((pitch & 128) > 0) {
				radio_pitchbend_toggle = false;
				pitchbend.button.image.overrideSprite = mapper.GetCheckOff();
			} else {
				radio_pitchbend_toggle = true;
				pitchbend.button.image.overrideSprite = mapper.GetCheckOn();
			}
			// Any positive led counts as on. The sprite is set directly and no click listener
			// runs, so ToggleLED is not called from here.
			radio_led_toggle = led > 0;
			if(radio_led_toggle) {
				radio_led.button.image.overrideSprite = mapper.GetCheckOn();
			} else {
				radio_led.button.image.overrideSprite = mapper.GetCheckOff();
			}
			changing = false;
		}

		/* ============================================================
		 * 		PUBLIC METHODS
		 * ============================================================ */
		public void SetTransform(float x, float y, float panel_width, float panel_height) {
			// Same margin scheme as the other panels keeps the content box at a 6.66:1 aspect.
			// content_width then drives every font and row size below.
			float margin = panel_width / 64;
			float margin_horizontal = margin;
			float margin_vertical = margin;
			if ((panel_width - margin * 2) / (panel_height - margin * 2) > 6.66f) {
				margin_horizontal = (panel_width - ((panel_height - margin * 2) * 6.66f)) / 2;
			} else {
				margin_vertical = (panel_height - ((panel_width - margin * 2) / 6.66f)) / 2;
			}
			float content_width = panel_width - margin_horizontal * 2;

			RallaNixUtil.SetRectTransform(channel.dropdown.GetComponent<RectTransform>(), channel.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			channel.dropdown.itemText.fontSize = (int)(channel.font_scale * content_width);
			channel.dropdown.captionText.fontSize = (int)(channel.font_scale * content_width);
			// For each dropdown, the list template's toggle row and its parent get a height of the
			// dropdown's fractional height times content width. The same blank_template variable
			// is reused for each dropdown in turn.
			Toggle blank_template = channel.dropdown.template.GetComponentInChildren<Toggle>();
			blank_template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(channel.rect.height * content_width));
			blank_template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(channel.rect.height * content_width));

			RallaNixUtil.SetRectTransform(note.dropdown.GetComponent<RectTransform>(), note.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			note.dropdown.itemText.fontSize = (int)(note.font_scale * content_width);
			note.dropdown.captionText.fontSize = (int)(note.font_scale * content_width);
			blank_template = note.dropdown.template.GetComponentInChildren<Toggle>();
			blank_template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(note.rect.height * content_width));
			blank_template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(note.rect.height * content_width));

			RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * content_width);
			aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * content_width);
			blank_template = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
			blank_template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * content_width));
			blank_template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * content_width));

			RallaNixUtil.SetRectTransform(text_channel.text.GetComponent<RectTransform>(), text_channel.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_channel.text.fontSize = (int)(text_channel.font_scale * content_width);

			RallaNixUtil.SetRectTransform(text_note.text.GetComponent<RectTransform>(), text_note.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_note.text.fontSize = (int)(text_note.font_scale * content_width);

			RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * content_width);

			RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * content_width);
			threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * content_width);
			blank_template = threshold.dropdown.template.GetComponentInChildren<Toggle>();
			blank_template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
			blank_template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));

			RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_threshold.text.fontSize = (int)(text_threshold.font_scale * content_width);

			// Checkboxes get position and size only, since they carry no text to scale.
			RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);

			RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_led.text.fontSize = (int)(text_led.font_scale * content_width);

			RallaNixUtil.SetRectTransform(pitchbend.button.GetComponent<RectTransform>(), pitchbend.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);

			RallaNixUtil.SetRectTransform(text_pitchbend.text.GetComponent<RectTransform>(), text_pitchbend.rect, panel_width - margin_horizontal * 2, panel_height - margin_vertical * 2, 0f);
			text_pitchbend.text.fontSize = (int)(text_pitchbend.font_scale * content_width);
		}

		/// <summary>
		/// Swaps the sprite to the opposite of the current state, then flips the flag, so the two
		/// agree after the call. The map is not touched here.
		/// </summary>
		public void SwitchRadioLED() {
			if (!radio_led_toggle) {
				radio_led.button.image.overrideSprite = mapper.GetCheckOn();
			} else {
				radio_led.button.image.overrideSprite = mapper.GetCheckOff();
			}
			radio_led_toggle = !radio_led_toggle;
		}

		/// <summary>
		/// Works the same as SwitchRadioLED, for the pitchbend checkbox. The click listener calls
		/// it before writing bit 7.
		/// </summary>
		public void SwitchRadioPitchbend() {
			if (!radio_pitchbend_toggle) {
				pitchbend.button.image.overrideSprite = mapper.GetCheckOn();
			} else {
				pitchbend.button.image.overrideSprite = mapper.GetCheckOff();
			}
			radio_pitchbend_toggle = !radio_pitchbend_toggle;
		}

		/// <summary>
		/// Showing the panel gives the note dropdown focus, so keyboard navigation starts there.
		/// </summary>
		public void SetActive(bool active) {
			note_event.SetActive(active);
			if (active) {
				note.dropdown.Select();
			}
		}
	}
}

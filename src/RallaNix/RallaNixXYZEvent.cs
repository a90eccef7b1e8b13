/*
 * Builds and runs the inspector panel for a pad region that sends a note plus X, Y and pressure
 * controllers. The constructor creates every dropdown, label and check button under one parent
 * object. The dropdowns and three of the check buttons get listeners that write into each selected
 * region of the mapper's current map, in columns 2 to 6 of the values table or column 2 of the LED
 * table, and then save. The LED button instead passes its state to mapper.ToggleLED. SetValues
 * works the other way, loading one region's stored values into the controls while the changing
 * flag keeps the dropdown listeners silent. SetTransform fits every control into a 4.48:1 area of
 * the panel, and SetActive shows or hides the whole set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
	/// <summary>
	/// Inspector panel for XYZ MIDI pad regions. Each control writes its value into every selected
	/// region of the current map and then saves at once.
	/// </summary>
	public class RallaNixXYZEvent
	{
		/// <summary>
		/// Source of the current map, its selection list, the prefabs, font and check sprites;
		/// every listener saves through it.
		/// </summary>
		RallaNixMapper mapper;
		/// <summary>
		/// Root object that owns every control of this panel, so SetActive on it shows or hides
		/// them all at once.
		/// </summary>
		GameObject mpe_event;
		NorsanexDropdown note;
		NorsanexText text_note;
		NorsanexDropdown x_dropdown;
		NorsanexText text_x;
		NorsanexDropdown y_dropdown;
		NorsanexText text_y;
		NorsanexDropdown channel;
		NorsanexText text_channel;
		NorsanexDropdown threshold;
		NorsanexText text_threshold;
		NorsanexDropdown aftertouch;
		NorsanexText text_aftertouch;
		NorsanexButton radio_bits;
		NorsanexText text_bits;
		/// <summary>
		/// Mirrors bit 0 (0x01) of the column 6 settings byte for the shown region. The click
		/// listener flips it through SwitchRadioBits before reading it.
		/// </summary>
		bool radio_bits_toggle;
		NorsanexButton radio_absolute_x;
		NorsanexText text_absolute_x;
		/// <summary>
		/// Mirrors bit 1 (0x02) of the column 6 settings byte; flipped by SwitchRadioAbsoluteX
		/// before its listener reads it.
		/// </summary>
		bool radio_absolute_toggle_x;
		NorsanexButton radio_absolute_y;
		NorsanexText text_absolute_y;
		/// <summary>
		/// Mirrors bit 2 (0x04) of the column 6 settings byte; flipped by SwitchRadioAbsoluteY
		/// before its listener reads it.
		/// </summary>
		bool radio_absolute_toggle_y;
		NorsanexButton radio_led;
		NorsanexText text_led;
		/// <summary>
		/// LED check state. This class does not store it in the values table; it only passes it to
		/// mapper.ToggleLED.
		/// </summary>
		bool radio_led_toggle;
		// Set while SetValues fills in the controls, so their listeners leave the map alone.
		bool changing;

		public RallaNixXYZEvent(RallaNixMapper map, GameObject inspector)
		{
			mapper = map;

			// Every control below is created with this object as parent, so its active state
			// governs the whole panel.
			mpe_event = new GameObject("Keyboard Event");
			mpe_event.transform.SetParent(inspector.transform);

			note = new NorsanexDropdown(mpe_event, "Note", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(note.rect, 0.06f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// One option per MIDI note number 0–127, with labels taken from RallaNixMIDIMap.map,
			// so the option index is the note number stored in column 2.
			for(int i=0; i<128; i++) { note.dropdown.options.Add(new Dropdown.OptionData(RallaNixMIDIMap.map[i])); }
			// Unity's Dropdown ignores an assignment of the value it already holds, so stepping to
			// 1 and back to 0 makes the caption show option 0 now that options exist. No listener
			// is attached yet, so nothing is written or saved.
			note.dropdown.value = 1;
			note.dropdown.value = 0;
			note.dropdown.onValueChanged.AddListener(delegate {
				// SetValues sets this flag while it loads a region, so the assignment it makes
				// does not write back into the selection or save.
				if(changing) { return; }
				// The selection holds row indices into the current map. When it is null or empty
				// nothing is written, but Save below still runs.
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					// With more than one region selected, mapper.SwitchButtonEvent is called once
					// before the values are written.
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Column 2 gets the note number; option indices 0–127 fit in a byte unchanged.
					for(int i=0; i<sel_map.Count; i++) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],2] = (byte)note.dropdown.value; }
				}
				mapper.Save();
			});
			text_note = new NorsanexText(mpe_event, "Note", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_note.rect, 0.06f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*2,RallaNixBottomPanel.TEXT_HEIGHT);

			x_dropdown = new NorsanexDropdown(mpe_event, "X", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(x_dropdown.rect, 0.33f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Option layout shared by X, Y and Press: index 0 is Off, 1–127 are "CC n" with the
			// index equal to the CC number, and then 128 Pitch Bend, 129 Poly Aftertouch, 130
			// Channel Aftertouch. The highest index, 130, still fits in a byte.
			for(int i=0; i<128; i++) { if(i == 0) { x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Off")); } else { x_dropdown.dropdown.options.Add(new Dropdown.OptionData("CC "+i)); } }
			x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
			x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
			x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
			x_dropdown.dropdown.value = 1;
			x_dropdown.dropdown.value = 0;
			x_dropdown.dropdown.onValueChanged.AddListener(delegate {
				if(changing) { return; }
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Column 3 holds the X code, using the option layout above.
					for(int i=0; i<sel_map.Count; i++) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],3] = (byte)x_dropdown.dropdown.value; }
				}
				mapper.Save();
			});
			text_x = new NorsanexText(mpe_event, "X", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_x.rect, 0.33f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH,RallaNixBottomPanel.TEXT_HEIGHT);

			y_dropdown = new NorsanexDropdown(mpe_event, "Y", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			// Y sits in the same column as X, offset 0.07 in the vertical position.
			RallaNixUtil.SetRect(y_dropdown.rect, 0.33f, 0.07f+RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			for(int i=0; i<128; i++) { if(i == 0) { y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Off")); } else { y_dropdown.dropdown.options.Add(new Dropdown.OptionData("CC "+i)); } }
			y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
			y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
			y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
			y_dropdown.dropdown.value = 1;
			y_dropdown.dropdown.value = 0;
			y_dropdown.dropdown.onValueChanged.AddListener(delegate {
				if(changing) { return; }
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Column 4 holds the Y code.
					for(int i=0; i<sel_map.Count; i++) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],4] = (byte)y_dropdown.dropdown.value; }
				}
				mapper.Save();
			});
			text_y = new NorsanexText(mpe_event, "Y", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_y.rect, 0.33f, 0.07f+RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH,RallaNixBottomPanel.TEXT_HEIGHT);

			// The "Press" label shares the note's column, on the row offset by 0.07.
			text_aftertouch = new NorsanexText(mpe_event, "Press", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_aftertouch.rect, 0.06f, 0.07f+RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH_RADIO,RallaNixBottomPanel.TEXT_HEIGHT);

			aftertouch = new NorsanexDropdown(mpe_event, "Press", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(aftertouch.rect, 0.06f, 0.07f+RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Same option layout as X and Y, so codes 128–130 mean the same three messages here.
			for(int i=0; i<128; i++) { if(i == 0) { aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off")); } else { aftertouch.dropdown.options.Add(new Dropdown.OptionData("CC "+i)); } }
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
			aftertouch.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
			aftertouch.dropdown.value = 1;
			aftertouch.dropdown.value = 0;
			aftertouch.dropdown.onValueChanged.AddListener(delegate {
				if(changing) { return; }
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Column 5 holds the pressure code.
					for(int i=0; i<sel_map.Count; i++) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],5] = (byte)aftertouch.dropdown.value; }
				}
				mapper.Save();
			});

			channel = new NorsanexDropdown(mpe_event, "Channel", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(channel.rect, 0.6f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Sixteen options labelled 1–16. The index 0–15 is what goes into the high nibble of
			// column 6.
			for(int i=0; i<16; i++) { channel.dropdown.options.Add(new Dropdown.OptionData((i+1)+"")); }
			channel.dropdown.value = 1;
			channel.dropdown.value = 0;
			channel.dropdown.onValueChanged.AddListener(delegate {
				if(changing) { return; }
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Only the high nibble is replaced, so the flag bits survive. Example:
					// choosing "3" gives index 2, and a stored byte of 0x05 becomes (2<<4)+0x05 =
					// 0x25.
					for(int i=0; i<sel_map.Count; i++) { byte b = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6]; mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)((channel.dropdown.value << 4)+(b & 0x0f)); }
				}
				mapper.Save();
			});
			text_channel = new NorsanexText(mpe_event, "Channel", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_channel.rect, 0.6f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3,RallaNixBottomPanel.TEXT_HEIGHT);

			threshold = new NorsanexDropdown(mpe_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(threshold.rect, 0.6f, 0.07f+RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
			// Eleven steps, 0–10. The index is used directly into RallaNixMapper.threshold_vals.
			for(int i=0; i<11; i++) { if(i == 0) { threshold.dropdown.options.Add(new Dropdown.OptionData(i+" (Low)")); } else if(i == 10) { threshold.dropdown.options.Add(new Dropdown.OptionData(i+" (High)")); } else { threshold.dropdown.options.Add(new Dropdown.OptionData(""+i)); } }
			threshold.dropdown.value = 1;
			threshold.dropdown.value = 0;
			// This listener writes to column 2 of the LED table, not the values table. It stores
			// the looked-up threshold_vals entry, not the index; SetValues maps that value back to
			// an index.
			threshold.dropdown.onValueChanged.AddListener(delegate {
				if(changing) { return; }
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					for(int i=0; i<sel_map.Count; i++) { mapper.GetOverlayList().GetCurrentMap().GetMapLED()[sel_map[i],2] = RallaNixMapper.threshold_vals[threshold.dropdown.value]; }
				}
				mapper.Save();
			});
			text_threshold = new NorsanexText(mpe_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_threshold.rect, 0.6f, 0.07f+RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3,RallaNixBottomPanel.TEXT_HEIGHT);

			radio_bits = new NorsanexButton(mpe_event, "Morph Radio bits", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(radio_bits.rect, 0.75f, RallaNixBottomPanel.CHECK_Y-0.015f, RallaNixBottomPanel.CHECK_SIZE,RallaNixBottomPanel.CHECK_SIZE);
			text_bits = new NorsanexText(mpe_event, "14-bit CC Values", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_bits.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y-0.015f, RallaNixBottomPanel.TEXT_WIDTH_RADIO,RallaNixBottomPanel.TEXT_HEIGHT);
			radio_bits_toggle = false;
			// This listener does not check changing. SwitchRadioBits runs first and flips the
			// flag, so the loop below writes the new state.
			radio_bits.button.onClick.AddListener(() => {
				SwitchRadioBits();
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Sets or clears only bit 0 and keeps the channel nibble and other flags.
					// Example: 0x24 turned on gives 0x24|0x01 = 0x25, and 0x25 turned off gives
					// 0x25&0xfe = 0x24.
					for(int i=0; i<sel_map.Count; i++) { byte b = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6]; if(radio_bits_toggle) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b|0x01); } else { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b&0xfe); } }
				}
				mapper.Save();
			});

			radio_absolute_x = new NorsanexButton(mpe_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(radio_absolute_x.rect, 0.75f, RallaNixBottomPanel.CHECK_Y+0.015f, RallaNixBottomPanel.CHECK_SIZE,RallaNixBottomPanel.CHECK_SIZE);
			text_absolute_x = new NorsanexText(mpe_event, "Absolute X", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_absolute_x.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y+0.015f, RallaNixBottomPanel.TEXT_WIDTH_RADIO,RallaNixBottomPanel.TEXT_HEIGHT);
			radio_absolute_toggle_x = false;
			radio_absolute_x.button.onClick.AddListener(() => {
				SwitchRadioAbsoluteX();
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Same pattern on bit 1: 0x20 turned on gives 0x22, and 0x22 turned off gives
					// 0x22&0xfd = 0x20.
					for(int i=0; i<sel_map.Count; i++) { byte b = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6]; if(radio_absolute_toggle_x) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b|0x02); } else { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b&0xfd); } }
				}
				mapper.Save();
			});

			radio_absolute_y = new NorsanexButton(mpe_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(radio_absolute_y.rect, 0.75f, RallaNixBottomPanel.CHECK_Y+0.045f, RallaNixBottomPanel.CHECK_SIZE,RallaNixBottomPanel.CHECK_SIZE);
			text_absolute_y = new NorsanexText(mpe_event, "Absolute Y", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_absolute_y.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y+0.045f, RallaNixBottomPanel.TEXT_WIDTH_RADIO,RallaNixBottomPanel.TEXT_HEIGHT);
			radio_absolute_toggle_y = false;
			radio_absolute_y.button.onClick.AddListener(() => {
				SwitchRadioAbsoluteY();
				List<int> sel_map = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
				if(sel_map != null && sel_map.Count>0)
				{
					if(sel_map.Count > 1) { mapper.SwitchButtonEvent(); }
					// Same pattern on bit 2: 0x20 turned on gives 0x24, and 0x24 turned off gives
					// 0x24&0xfb = 0x20.
					for(int i=0; i<sel_map.Count; i++) { byte b = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6]; if(radio_absolute_toggle_y) { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b|0x04); } else { mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[sel_map[i],6] = (byte)(b&0xfb); } }
				}
				mapper.Save();
			});

			radio_led = new NorsanexButton(mpe_event, "Morph Radio LED", mapper.button_radio_prefab);
			RallaNixUtil.SetRect(radio_led.rect, 0.75f, RallaNixBottomPanel.CHECK_Y+0.075f, RallaNixBottomPanel.CHECK_SIZE,RallaNixBottomPanel.CHECK_SIZE);
			text_led = new NorsanexText(mpe_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
			RallaNixUtil.SetRect(text_led.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y+0.075f, RallaNixBottomPanel.TEXT_WIDTH_RADIO,RallaNixBottomPanel.TEXT_HEIGHT);
			radio_led_toggle = false;
			// Unlike the other check buttons, this one does not walk the selection. It hands the
			// new state to mapper.ToggleLED and then saves.
			radio_led.button.onClick.AddListener(() => {
				SwitchRadioLED();
				mapper.ToggleLED(radio_led_toggle);
				mapper.Save();
			});
		}

		/// <summary>
		/// Picks the sprite from the state before the flip, so afterwards the sprite and the flag
		/// both show the new state. It changes only the button and the flag; the click listener
		/// does the writing to the map.
		/// </summary>
		public void SwitchRadioBits()
		{
			if(!radio_bits_toggle) { radio_bits.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_bits.button.image.overrideSprite = mapper.GetCheckOff(); }
			radio_bits_toggle = !radio_bits_toggle;
		}

		/// <summary>
		/// Same flip-and-sprite pattern for the absolute X flag, with no write to the map.
		/// </summary>
		public void SwitchRadioAbsoluteX()
		{
			if(!radio_absolute_toggle_x) { radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOff(); }
			radio_absolute_toggle_x = !radio_absolute_toggle_x;
		}

		/// <summary>
		/// Same flip-and-sprite pattern for the absolute Y flag, with no write to the map.
		/// </summary>
		public void SwitchRadioAbsoluteY()
		{
			if(!radio_absolute_toggle_y) { radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOff(); }
			radio_absolute_toggle_y = !radio_absolute_toggle_y;
		}

		/// <summary>
		/// Same flip-and-sprite pattern for the LED flag; the LED listener passes the result to
		/// mapper.ToggleLED.
		/// </summary>
		public void SwitchRadioLED()
		{
			if(!radio_led_toggle) { radio_led.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_led.button.image.overrideSprite = mapper.GetCheckOff(); }
			radio_led_toggle = !radio_led_toggle;
		}

		/// <summary>
		/// Loads one region's stored values into the controls. settings packs the same byte that
		/// the listeners write into column 6: bit 0 is 14-bit, bit 1 is absolute X, bit 2 is
		/// absolute Y, and the high nibble is the channel index 0–15. Assigning dropdown.value
		/// fires onValueChanged when the value differs, so those assignments run the listeners
		/// above, which changing keeps from writing to the selected regions and saving.
		/// </summary>
		public void SetValues(int note_val, int x_val, int y_val, int aftertouch_val, int settings, int led, int thres)
		{
			// Set before any dropdown assignment, because each differing assignment runs that
			// dropdown's listener at once.
			changing = true;
			note.dropdown.value = note_val;
			x_dropdown.dropdown.value = x_val;
			y_dropdown.dropdown.value = y_val;
			aftertouch.dropdown.value = aftertouch_val;
			// Decodes the settings byte. Example: 0x25 gives 14-bit on, absolute X off, absolute Y
			// on, and channel index 2, shown as "3".
			radio_bits_toggle = (settings & 0x01)>0;
			radio_absolute_toggle_x = (settings & 0x02)>0;
			radio_absolute_toggle_y = (settings & 0x04)>0;
			channel.dropdown.value = (settings>>4)&0x0f;
			// Selects the first index whose threshold_vals entry is at least thres. This turns a
			// stored raw value back into a dropdown step. If no entry qualifies, the dropdown
			// keeps its previous value.
			for(int i=0; i<RallaNixMapper.threshold_vals.Length; i++) { if(thres <= RallaNixMapper.threshold_vals[i]) { threshold.dropdown.value = i; break; } }			
			// Any positive led value counts as on.
			radio_led_toggle = led>0;

			// The sprites are set directly instead of through the Switch methods, because those
			// would flip the flags just decoded.
			if(radio_bits_toggle) { radio_bits.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_bits.button.image.overrideSprite = mapper.GetCheckOff(); }				

			if(radio_absolute_toggle_x) { radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOff(); }								

			if(radio_absolute_toggle_y) { radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOff(); }	

			if(radio_led_toggle) { radio_led.button.image.overrideSprite = mapper.GetCheckOn(); }
			else { radio_led.button.image.overrideSprite = mapper.GetCheckOff(); }								

			// Cleared only after all controls are loaded, so later user edits write and save
			// again.
			changing = false;
		}

		/// <summary>
		/// Lays out every control inside an area of fixed 4.48:1 aspect ratio within the panel.
		/// Font sizes and dropdown row heights are scaled by that area's width.
		/// </summary>
		public void SetTransform(float x, float y, float panel_width, float panel_height)
		{
			// Base margin of one sixty-fourth of the panel width, used on both axes before the
			// aspect ratio check widens one of them.
			float displayMargin = panel_width/64f;
			float displaySideMarginX = displayMargin; 
			float displaySideMarginY = displayMargin;

			// Whichever axis has room to spare gets the larger margin, centring the 4.48:1 area.
			// Example: a 1280×200 panel has margin 20 and ratio 1240/160 = 7.75, so the X margin
			// becomes (1280−160×4.48)/2 = 281.6 and the area is 716.8×160. A 640×400 panel has
			// ratio 620/380 ≈ 1.63, so the Y margin becomes (400−620/4.48)/2 ≈ 130.8.
			if((panel_width-2*displayMargin)/(panel_height-2*displayMargin) > 4.48f) { displaySideMarginX = (panel_width - (panel_height-2*displayMargin)*4.48f)/2f; }
			else { displaySideMarginY = (panel_height - ((panel_width-2*displayMargin)/4.48f))/2f; }
			// Width of the 4.48:1 area, and the single scale factor used below. Because the area's
			// aspect ratio is fixed, scaling heights by width keeps them in proportion.
			float displayActualWidth = panel_width - displaySideMarginX*2;

			// Each dropdown gets four steps: place its rect in the area, size the caption and list
			// item fonts, then give the template's item Toggle and its parent the control's height
			// so the list rows match the closed control.
			RallaNixUtil.SetRectTransform(note.dropdown.GetComponent<RectTransform>(), note.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			note.dropdown.itemText.fontSize = (int)(note.font_scale * displayActualWidth);
			note.dropdown.captionText.fontSize = (int)(note.font_scale * displayActualWidth);
			Toggle t = note.dropdown.template.GetComponentInChildren<Toggle>();
			// Height is rect.height times the area width, truncated to int. The x of sizeDelta is
			// 0, so the width is left to the anchors.
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(note.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(note.rect.height * displayActualWidth));
			RallaNixUtil.SetRectTransform(x_dropdown.dropdown.GetComponent<RectTransform>(), x_dropdown.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			x_dropdown.dropdown.itemText.fontSize = (int)(x_dropdown.font_scale * displayActualWidth);
			x_dropdown.dropdown.captionText.fontSize = (int)(x_dropdown.font_scale * displayActualWidth);
			t = x_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(x_dropdown.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(x_dropdown.rect.height * displayActualWidth));

			RallaNixUtil.SetRectTransform(y_dropdown.dropdown.GetComponent<RectTransform>(), y_dropdown.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			y_dropdown.dropdown.itemText.fontSize = (int)(y_dropdown.font_scale * displayActualWidth);
			y_dropdown.dropdown.captionText.fontSize = (int)(y_dropdown.font_scale * displayActualWidth);
			t = y_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(y_dropdown.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(y_dropdown.rect.height * displayActualWidth));

			RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * displayActualWidth);
			aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * displayActualWidth);
			t = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(aftertouch.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(aftertouch.rect.height * displayActualWidth));

			RallaNixUtil.SetRectTransform(channel.dropdown.GetComponent<RectTransform>(), channel.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			channel.dropdown.itemText.fontSize = (int)(channel.font_scale * displayActualWidth);
			channel.dropdown.captionText.fontSize = (int)(channel.font_scale * displayActualWidth);
			t = channel.dropdown.template.GetComponentInChildren<Toggle>();
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(channel.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(channel.rect.height * displayActualWidth));

			RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * displayActualWidth);
			threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * displayActualWidth);
			t = threshold.dropdown.template.GetComponentInChildren<Toggle>();
			t.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(threshold.rect.height * displayActualWidth));
			t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,(int)(threshold.rect.height * displayActualWidth));

			// The labels only need placing and a font size, both scaled from the same area.
			RallaNixUtil.SetRectTransform(text_note.text.GetComponent<RectTransform>(), text_note.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_note.text.fontSize = (int)(text_note.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_x.text.GetComponent<RectTransform>(), text_x.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_x.text.fontSize = (int)(text_x.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_y.text.GetComponent<RectTransform>(), text_y.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_y.text.fontSize = (int)(text_y.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_channel.text.GetComponent<RectTransform>(), text_channel.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_channel.text.fontSize = (int)(text_channel.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_threshold.text.fontSize = (int)(text_threshold.font_scale * displayActualWidth);

			// The check buttons are only placed and sized; they have no text of their own, since
			// their captions are the separate labels below.
			RallaNixUtil.SetRectTransform(radio_bits.button.GetComponent<RectTransform>(), radio_bits.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			RallaNixUtil.SetRectTransform(radio_absolute_x.button.GetComponent<RectTransform>(), radio_absolute_x.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			RallaNixUtil.SetRectTransform(radio_absolute_y.button.GetComponent<RectTransform>(), radio_absolute_y.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);

			RallaNixUtil.SetRectTransform(text_bits.text.GetComponent<RectTransform>(), text_bits.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_bits.text.fontSize = (int)(text_bits.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_absolute_x.text.GetComponent<RectTransform>(), text_absolute_x.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_absolute_x.text.fontSize = (int)(text_absolute_x.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_absolute_y.text.GetComponent<RectTransform>(), text_absolute_y.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_absolute_y.text.fontSize = (int)(text_absolute_y.font_scale * displayActualWidth);
			RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width-displaySideMarginX*2, panel_height-displaySideMarginY*2);
			text_led.text.fontSize = (int)(text_led.font_scale * displayActualWidth);
		}

		/// <summary>
		/// Shows or hides every control at once through the root object.
		/// </summary>
		public void SetActive(bool active)
		{
			mpe_event.SetActive(active);
			// When shown, x_dropdown is given the UI selection.
			if(active) { x_dropdown.dropdown.Select(); }
		}
	}
}

/*
 * Edits the media settings of the areas selected in the current map, and saves after each edit.
 * The constructor builds every control under one child object of the inspector and wires listeners
 * that write into the current map's value and LED arrays through the shared mapper. SetTransform
 * later sizes the controls in pixels. SetActive shows or hides the panel and relabels the FN list
 * for the keyboard layout, and SetValues loads one area's stored values into the controls. Each
 * radio's bool field is the state its listener writes, and the sprite is kept in step with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace RallaNix
{
    /// <summary>
    /// Panel for the media-event overlay: edits the media action, FN key, modifier bits,
    /// pressure threshold and LED flag of every selected pad area, saving after each change.
    /// </summary>
    public class RallaNixMediaEvent
    {
        /// <summary>
        /// Shared owner of the maps, prefabs, fonts and check sprites. Every listener looks up the
        /// current map through it at click time and calls its Save.
        /// </summary>
        private RallaNixMapper mapper;

        //overlay parts
        private GameObject media_event;

        private NorsanexDropdown media;
        private NorsanexText text_media;

        private NorsanexDropdown keycode_fn;
        private NorsanexText text_keycode_fn;

        private NorsanexButton radio_ctrl;
        private NorsanexText text_ctrl;
        /// <summary>
        /// This bool, not the button sprite, is what the click listener reads when it sets or
        /// clears the Ctrl bit. The sprite only mirrors it.
        /// </summary>
        private bool radio_ctrl_toggle;

        private NorsanexButton radio_alt;
        private NorsanexText text_alt;
        private bool radio_alt_toggle;

        private NorsanexButton radio_shift;
        private NorsanexText text_shift;
        private bool radio_shift_toggle;

        private NorsanexButton radio_gui;
        private NorsanexText text_gui;
        private bool radio_gui_toggle;

        private NorsanexDropdown threshold;
        private NorsanexText text_threshold;

        private NorsanexButton radio_led;
        private NorsanexText text_led;
        private bool radio_led_toggle;

        /// <summary>
        /// Set while the panel itself rewrites dropdown values; the media, FN key and threshold
        /// listeners check it, so programmatic changes do not write to the map or save.
        /// </summary>
        private bool changing;

        /// <summary>
        /// Holds the same 13 entries in the same order as media_strings, so one stored index
        /// selects the matching entry in either array.
        /// </summary>
        public static string[] media_strings_short = new String[]
        {
            "Back", "Home", "Switch App", "Menu", "Search",
            "Prev", "Play", "Next", "Br Dn", "Br Up", "Mute", "Vol Dn", "Vol Up"
        };

        /// <summary>
        /// The position in this array is the value stored in column 2 of the map values, so
        /// reordering the entries changes what saved data means.
        /// </summary>
        public static string[] media_strings = new String[]
        {
            "Back", "Home", "Switch App", "Menu", "Search",
            "Previous Media", "Play Media", "Next Media",
            "Brightness Down", "Brightness Up",
            "Volume Mute", "Volume Down", "Volume Up"
        };

        /// <summary>
        /// Control positions passed to SetRect are fractions of the panel, with x values 0.08 to
        /// 0.86 from left to right. Pixel sizes and font sizes are only applied when SetTransform
        /// runs.
        /// </summary>
        public RallaNixMediaEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;

            // The single parent of all controls, so SetActive can show or hide the whole panel at
            // once.
            media_event = new GameObject("Media Event");
            media_event.transform.SetParent(inspector.transform);
			
            media = new NorsanexDropdown(
                media_event, "Media", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(media.rect, 0.08f,
                RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < media_strings.GetLength(0); i++)
            {
                // Each label carries its index, for example "Volume Up (12)", matching the byte
                // the listener stores.
                media.dropdown.options.Add(new Dropdown.OptionData(media_strings[i] + " (" + i + ")"));
            }

            // The Unity dropdown does nothing when it is set to its current value, so stepping
            // through 1 forces the caption to refresh to option 0. No listener is attached yet, so
            // nothing is written.
            media.dropdown.value = 1;
            media.dropdown.value = 0;
            media.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                if (changing)
                    return;
                // The selection and map are fetched on every change, so the listener follows
                // whichever map is current at that moment.
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    // The extra mapper call happens only for a multi-area selection. A single
                    // selected area goes straight to the write loop.
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        // Every selected area gets the same media index in column 2. The cast is
                        // lossless because there are only 13 options.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 2] = (byte)media.dropdown.value;
                    }
                }
                // Save runs even when nothing is selected, in which case no map value has changed.
                mapper.Save();
            });

            text_media = new NorsanexText(
                media_event, "Media", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_media.rect, 0.08f,
                RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            keycode_fn = new NorsanexDropdown(
                media_event, "FN Key", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(keycode_fn.rect, 0.30f,
                RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // The initial labels come from column 3. SetActive clears and rebuilds these options
            // with a layout-dependent column each time the panel is shown.
            for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
            {
                keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, 3] + " (" + i + ")"));
            }

            keycode_fn.dropdown.value = 1;
            keycode_fn.dropdown.value = 0;
            // This listener checks the flag with if rather than an early return, with the same
            // effect. While changing is set, neither the map nor Save is touched.
            keycode_fn.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                if (!changing)
                {
                    List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected_key != null && selected_key.Count > 0)
                    {
                        if (selected_key.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        for (int i = 0; i < selected_key.Count; i++)
                        {
                            // Column 3 holds the row index into RallaNixKeyMap.map_win, not a key
                            // code; an index above 255 would wrap when cast.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 3] = (byte)keycode_fn.dropdown.value;
                        }
                    }
                    // Save sits inside the changing check, so a programmatic refresh of this
                    // dropdown never saves.
                    mapper.Save();
                }
            });

            text_keycode_fn = new NorsanexText(
                media_event, "FN Key", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_keycode_fn.rect, 0.30f,
                RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            radio_ctrl = new NorsanexButton(media_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_ctrl.rect, 0.525f,
                RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_ctrl = new NorsanexText(
                media_event, "Ctrl", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_ctrl.rect, 0.555f,
                RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH,
                RallaNixBottomPanel.TEXT_HEIGHT);
            // All four modifier radios start unchecked until SetValues loads an area's modifier
            // byte.
            radio_ctrl_toggle = false;
            radio_ctrl.button.onClick.AddListener(delegate ()
            {
                // The flip happens before the loop, so the branch below writes the new state. For
                // example, clicking while unchecked sets the bool to true and ORs in 1.
                SwitchRadioCtrl();
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        // Each area's own byte is read, so its other modifier bits stay as they
                        // were and only the Ctrl bit is made equal across the selection.
                        byte modifiers = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4];
                        if (radio_ctrl_toggle)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers | 1);
                        }
                        else
                        {
                            // Mask 14 is binary 1110, so only bit 1 is cleared. For example, 13
                            // (1101) becomes 12 (1100). Bits above 8 are cleared as well.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers & 14);
                        }
                    }
                }
                mapper.Save();
            });

            radio_alt = new NorsanexButton(media_event, "Morph Radio Alt", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_alt.rect, 0.525f,
                RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_alt = new NorsanexText(media_event, "Alt", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_alt.rect, 0.555f,
                RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH,
                RallaNixBottomPanel.TEXT_HEIGHT);
            radio_alt_toggle = false;
            radio_alt.button.onClick.AddListener(delegate ()
            {
                // The flip again comes before the write. Alt uses bit 4, which is the third bit,
                // not the second.
                SwitchRadioAlt();
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        byte modifiers = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4];
                        if (radio_alt_toggle)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers | 4);
                        }
                        else
                        {
                            // Mask 11 is binary 1011, so only bit 4 is cleared. For example, 7
                            // becomes 3.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers & 11);
                        }
                    }
                }
                mapper.Save();
            });

            radio_shift = new NorsanexButton(media_event, "Morph Radio Shift", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_shift.rect, 0.61f,
                RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_shift = new NorsanexText(media_event, "Shift", mapper.GetBookFont(),
                RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_shift.rect, 0.64f,
                RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH,
                RallaNixBottomPanel.TEXT_HEIGHT);
            radio_shift_toggle = false;
            radio_shift.button.onClick.AddListener(delegate ()
            {
                // Shift uses bit 2, so the bit order is Ctrl 1, Shift 2, Alt 4, GUI 8, which is
                // the same order SetValues decodes.
                SwitchRadioShift();
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        byte modifiers = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4];
                        if (radio_shift_toggle)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers | 2);
                        }
                        else
                        {
                            // Mask 13 is binary 1101, so only bit 2 is cleared. For example, 15
                            // becomes 13.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4] = (byte)(modifiers & 13);
                        }
                    }
                }
                mapper.Save();
            });

            radio_gui = new NorsanexButton(media_event, "Morph Radio GUI", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_gui.rect, 0.61f,
                RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_gui = new NorsanexText(media_event, "Win", mapper.GetBookFont(),
                RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_gui.rect, 0.64f,
                RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH,
                RallaNixBottomPanel.TEXT_HEIGHT);
            radio_gui_toggle = false;
            radio_gui.button.onClick.AddListener(delegate ()
            {
                // The GUI radio is labelled Win or Cmd by SetValues, but it always writes bit 8.
                SwitchRadioGUI();
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        byte modifiers = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected_key[i], 4];
                        if (radio_gui_toggle)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[
                                selected_key[i], 4] = (byte)(modifiers | 8);
                        }
                        else
                        {
                            // Mask 7 is binary 0111, so only bit 8 is cleared. For example, 12
                            // becomes 4.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[
                                selected_key[i], 4] = (byte)(modifiers & 7);
                        }
                    }
                }
                mapper.Save();
            });

            threshold = new NorsanexDropdown(
                media_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            // This dropdown is half the width of the media and FN dropdowns.
            RallaNixUtil.SetRect(threshold.rect, 0.70f,
                RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH / 2f, RallaNixBottomPanel.INPUT_HEIGHT);
            // Eleven levels, 0 to 10; the option index is used directly to index
            // RallaNixMapper.threshold_vals, so that array needs at least 11 entries.
            for (int i = 0; i < 11; i++)
            {
                // The labels read "0 (Low)", "1" through "9", then "10 (High)". Only the two ends
                // carry a word.
                if (i == 0)
                {
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
                }
                else if (i == 10)
                {
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
                }
                else
                {
                    threshold.dropdown.options.Add(new Dropdown.OptionData("" + i));
                }
            }

            // The same step through 1 then 0 is used to refresh the caption, while no listener is
            // attached yet.
            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;
            threshold.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                if (changing)
                    return;
                List<int> selected_key = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected_key != null && selected_key.Count > 0)
                {
                    if (selected_key.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < selected_key.Count; i++)
                    {
                        // The stored threshold goes into column 2 of the LED array, not the value
                        // array, and it is the table value rather than the 0 to 10 level.
                        // SetValues maps it back to a level.
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected_key[i], 2] = RallaNixMapper.threshold_vals[
                            threshold.dropdown.value];
                    }
                }
                mapper.Save();
            });

            text_threshold = new NorsanexText(
                media_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            // The label is three text widths wide, like the FN label, so the longer caption fits.
            RallaNixUtil.SetRect(text_threshold.rect, 0.70f,
                RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            radio_led = new NorsanexButton(media_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.83f,
                RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_led = new NorsanexText(media_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.86f,
                RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            // The LED flag is not read from the selection here. It is only set by SetValues or by
            // a click.
            radio_led_toggle = false;
            radio_led.button.onClick.AddListener(delegate ()
            {
                // Unlike the modifier radios, the click does not loop over the selection. The
                // flipped state is handed to mapper.ToggleLED and then saved.
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });

        }

        /// <summary>
        /// Scales and places every control so the content area keeps a 6.66:1 width to height ratio
        /// inside the panel. Font sizes and dropdown row heights are derived from that content
        /// width.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // The base margin is 1/64 of the panel width on every side, for example 20 for a panel
            // 1280 wide.
            float border = panel_width / 64f;
            float border_x = border;
            float border_y = border;
            // If the panel is wider than 6.66:1 after the margin, the extra width goes to the side
            // margins. Otherwise the extra height goes to the top and bottom margins.
            if ((panel_width - (2f * border)) / (panel_height - (2f * border)) >
                6.66f)
            {
                // For a panel of 1280 by 100, the border is 20 and the ratio is 1240 / 60 ≈ 20.7.
                // The side margin becomes (1280 − 60 × 6.66) / 2 = 440.2, leaving a content width
                // of 399.6.
                border_x = (panel_width - ((panel_height - (2f * border)) * 6.66f)) / 2f;
            }
            else
            {
                // For a panel of 640 by 200, the border is 10 and the ratio is 620 / 180 ≈ 3.4.
                // The top margin becomes (200 − 620 / 6.66) / 2 ≈ 53.5, while the side margin
                // stays 10.
                border_y = (panel_height - ((panel_width - (2f * border)) / 6.66f)) / 2f;
            }
            // Every font size and row height below is a fraction of this width, so text scales
            // with the centred content box rather than with the raw panel.
            float content_width = panel_width - (border_x * 2f);

            RallaNixUtil.SetRectTransform(media.dropdown.GetComponent<RectTransform>(), media.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            // Font sizes are truncated to int. For example, a font_scale of 0.02 with a content
            // width of 399.6 gives 7.
            media.dropdown.itemText.fontSize = (int)(media.font_scale * content_width);
            media.dropdown.captionText.fontSize = (int)(media.font_scale * content_width);
            // The dropdown's list item and its parent both get a height of rect.height × content
            // width, so the open list's rows match the control's own scaled height.
            Toggle toggle_drop = media.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_drop.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)((media.rect.height) * content_width));
            toggle_drop.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
                new Vector2(0, (int)((media.rect.height) * content_width));

            // The FN and threshold dropdowns repeat the media dropdown's sizing steps in the same
            // order, reusing toggle_drop.
            RallaNixUtil.SetRectTransform(keycode_fn.dropdown.GetComponent<RectTransform>(), keycode_fn.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            keycode_fn.dropdown.itemText.fontSize = (int)(keycode_fn.font_scale * content_width);
            keycode_fn.dropdown.captionText.fontSize = (int)(keycode_fn.font_scale * content_width);
            toggle_drop = keycode_fn.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_drop.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)((keycode_fn.rect.height) * content_width));
            toggle_drop.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
                new Vector2(0, (int)((keycode_fn.rect.height) * content_width));
            // The radio buttons only get placed and sized, because they have no text of their own
            // to scale.
            RallaNixUtil.SetRectTransform(radio_ctrl.button.GetComponent<RectTransform>(), radio_ctrl.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            RallaNixUtil.SetRectTransform(radio_alt.button.GetComponent<RectTransform>(), radio_alt.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            RallaNixUtil.SetRectTransform(radio_shift.button.GetComponent<RectTransform>(), radio_shift.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            RallaNixUtil.SetRectTransform(radio_gui.button.GetComponent<RectTransform>(), radio_gui.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            RallaNixUtil.SetRectTransform(text_media.text.GetComponent<RectTransform>(), text_media.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_media.text.fontSize = (int)(text_media.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_keycode_fn.text.GetComponent<RectTransform>(), text_keycode_fn.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_keycode_fn.text.fontSize = (int)(text_keycode_fn.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_ctrl.text.GetComponent<RectTransform>(), text_ctrl.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_ctrl.text.fontSize = (int)(text_ctrl.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_alt.text.GetComponent<RectTransform>(), text_alt.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_alt.text.fontSize = (int)(text_alt.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_shift.text.GetComponent<RectTransform>(), text_shift.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_shift.text.fontSize = (int)(text_shift.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_gui.text.GetComponent<RectTransform>(), text_gui.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_gui.text.fontSize = (int)(text_gui.font_scale * content_width);
            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * content_width);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * content_width);
            toggle_drop = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_drop.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)((threshold.rect.height) * content_width));
            toggle_drop.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
                new Vector2(0, (int)((threshold.rect.height) * content_width));
            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * content_width);
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect,
                panel_width - (border_x * 2f), panel_height - (border_y * 2f), 0f);
            text_led.text.fontSize = (int)(text_led.font_scale * content_width);
        }

        /// <summary>
        /// Showing the panel rebuilds the FN labels and leaves that dropdown at row 0. SetValues
        /// must therefore run after it to show an area's stored FN row.
        /// </summary>
        public void SetActive(bool active)
        {
            media_event.SetActive(active);

            if (active)
            {
                // This flag keeps the reset below from writing row 0 into the selected areas and
                // saving.
                changing = true;
                keycode_fn.dropdown.options.Clear();
                // This chooses which column of map_win supplies the labels: column 3 by default,
                // column 7 for layout 1 and column 11 for layout 2. Any other layout value falls
                // back to column 3. Only the labels change, because the stored value is the row
                // index.
                byte index = 3;
                int layout = mapper.KeyboardLayout();
                if (layout == 1)
                {
                    index = 7;
                }
                if (layout == 2)
                {
                    index = 11;
                }
                for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
                {
                    keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, index] + " (" + i + ")"));
                }

                // The dropdown only refreshes on a change, so stepping through 1 makes the caption
                // show the new label of row 0.
                keycode_fn.dropdown.value = 1;
                keycode_fn.dropdown.value = 0;
                changing = false;
                // This gives the media dropdown focus each time the panel is shown.
                media.dropdown.Select();
            }
        }
        /// <summary>
        /// Sets the captions above the media and FN dropdowns. The two strings are shown as given.
        /// </summary>
        public void SetText(string key, string fn)
        {
            text_media.text.text = key;
            text_keycode_fn.text.text = fn;
        }

        /// <summary>
        /// Loads one pad's stored values into the controls. changing suppresses the media, FN key
        /// and threshold writes.
        /// </summary>
        public void SetValues(int val, int fn, int modifiers, int thres, int led)
        {
            // This flag is raised before any dropdown is set, so the media, FN and threshold
            // listeners return without writing. The radios are set through their bools and
            // sprites, so no click handler runs.
            changing = true;
            media.dropdown.value = val;
            keycode_fn.dropdown.value = fn;
            // The modifier byte is decoded with the same bits the click handlers write. For
            // example, 10 is binary 1010, which sets Shift and GUI and leaves Ctrl and Alt off.
            radio_ctrl_toggle = (modifiers & 1) > 0;
            radio_shift_toggle = (modifiers & 2) > 0;
            radio_alt_toggle = (modifiers & 4) > 0;
            radio_gui_toggle = (modifiers & 8) > 0;

            // Sprites are set directly from the decoded bools. Calling the Switch methods here
            // would flip the state instead of loading it.
            if (radio_ctrl_toggle)
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_alt_toggle)
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_shift_toggle)
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_gui_toggle)
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOff();
            }

            // This finds the first table entry not below the stored threshold and shows its index.
            // If thres is above every entry, no assignment runs and the dropdown keeps its
            // previous level.
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; i++)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }

            // Any positive LED value counts as on.
            radio_led_toggle = led > 0;
            if (radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            // Only the labels change between Win/Alt and Cmd/Opt. The bits written stay 8 and 4.
            if (mapper.WinKeyboard())
            {
                text_gui.text.text = "Win";
                text_alt.text.text = "Alt";
            }
            else
            {
                text_gui.text.text = "Cmd";
                text_alt.text.text = "Opt";
            }
            // The flag is cleared only after every dropdown has been set, so user changes from
            // here on write and save again.
            changing = false;
        }

        //RADIO
        public void SwitchRadioCtrl()
        {
            // Flips the Ctrl state and its sprite, and writes nothing to the map. The click
            // listener relies on the flip happening before it reads radio_ctrl_toggle.
            if (!radio_ctrl_toggle)
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_ctrl_toggle = !radio_ctrl_toggle;
        }
        /// <summary>
        /// Flips the Alt bool and swaps its sprite. The Alt click listener calls this before
        /// writing bit 4.
        /// </summary>
        public void SwitchRadioAlt()
        {
            if (!radio_alt_toggle)
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_alt_toggle = !radio_alt_toggle;
        }
        /// <summary>
        /// Flips the Shift bool and swaps its sprite. The Shift click listener calls this before
        /// writing bit 2.
        /// </summary>
        public void SwitchRadioShift()
        {
            if (!radio_shift_toggle)
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_shift_toggle = !radio_shift_toggle;
        }
        /// <summary>
        /// Flips the GUI bool and swaps its sprite. The GUI click listener calls this before
        /// writing bit 8.
        /// </summary>
        public void SwitchRadioGUI()
        {
            if (!radio_gui_toggle)
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_gui_toggle = !radio_gui_toggle;
        }

        /// <summary>
        /// Flips the LED bool and swaps its sprite. The LED click listener passes the new value to
        /// mapper.ToggleLED right after.
        /// </summary>
        public void SwitchRadioLED()
        {
            if (!radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_led_toggle = !radio_led_toggle;
        }
    }
}

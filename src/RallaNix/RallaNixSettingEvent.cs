/*
 * Builds and drives the inspector controls for a setting-type mapping: a setting dropdown, a value
 * dropdown of 0 to 254, an eleven-level hover threshold dropdown and an LED radio button, all
 * parented to one GameObject under the inspector. An edit in any control goes through its listener
 * into the current map's value or LED table for each selected region, then to mapper.Save.
 * SetValues pushes stored values back into the controls with the changing flag raised, so those
 * listeners return at once. SetTransform fits the controls into a 6.66:1 box inside the panel and
 * scales fonts to its width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RallaNix
{
    public class RallaNixSettingEvent
    {
        /// <summary>
        /// Supplies the prefabs, fonts and check sprites used here, and the overlay list whose
        /// current map every listener writes. Save and ToggleLED also go through it.
        /// </summary>
        private RallaNixMapper mapper;
        /// <summary>
        /// Parent of every control this class builds, so SetActive shows or hides them all at once.
        /// </summary>
        private GameObject setting_event;
        private NorsanexDropdown setting_type;
        private NorsanexText text_setting_type;

        private NorsanexDropdown setting_value;
        private NorsanexText text_setting_value;

        private NorsanexDropdown threshold;
        private NorsanexText text_threshold;

        private NorsanexButton radio_led;
        private NorsanexText text_led;
        /// <summary>
        /// Tracks whether the LED button shows as checked. SwitchRadioLED flips it, and SetValues
        /// loads it by treating any led above zero as on.
        /// </summary>
        private bool radio_led_toggle;
        // Set while SetValues fills in the controls, so their listeners leave the map alone.
        private bool changing;

        /// <summary>
        /// Labels in index order. The listener stores the chosen index, not the label, as a byte in
        /// column 1 of the map's value table.
        /// </summary>
        public static string[] custom_choices = {
            "Set Threshold", "Reset"
        };

        public RallaNixSettingEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;
            setting_event = new GameObject("MIDI Event");
            setting_event.transform.SetParent(inspector.transform);
            // Create a script dropdown for the setting type
            setting_type = new NorsanexDropdown(setting_event, "CC", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(setting_type.rect, 0.18f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < custom_choices.Length; ++i)
            {
                setting_type.dropdown.options.Add(new Dropdown.OptionData(custom_choices[i]));
            }
            // A new dropdown already has value 0, and Unity's Dropdown ignores an assignment of
            // the value it already holds. Stepping to 1 and back to 0 makes it refresh its caption
            // to the first option just added. The listener is attached only afterwards, so these
            // two steps write nothing to the map.
            setting_type.dropdown.value = 1;
            setting_type.dropdown.value = 0;
            // Writes the chosen index into column 1 for each selected region. With more than one
            // region selected, mapper.SwitchButtonEvent runs before the writes. With a null or
            // empty selection nothing is written, but Save still runs.
            setting_type.dropdown.onValueChanged.AddListener(delegate {
                if (changing)
                    return;
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    if (selected.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < selected.Count; ++i)
                    {
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 1] = (byte)setting_type.dropdown.value;
                    }
                }
                mapper.Save();
            });
            text_setting_type = new NorsanexText(setting_event, "Setting", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_setting_type.rect, 0.18f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            // Create value dropdown
            text_setting_value = new NorsanexText(setting_event, "Value", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_setting_value.rect, 0.45f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);
            setting_value = new NorsanexDropdown(setting_event, "Value", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(setting_value.rect, 0.45f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Options run from 0 to 254, so each option's index equals its label and always fits
            // the byte that the listener below writes into column 2.
            for (int i = 0; i < 255; ++i)
            {
                setting_value.dropdown.options.Add(new Dropdown.OptionData(i + ""));
            }
            setting_value.dropdown.value = 1;
            setting_value.dropdown.value = 0;
            // Same selection handling as the setting dropdown, except that the index goes into
            // column 2 of the value table.
            setting_value.dropdown.onValueChanged.AddListener(delegate {
                if (changing)
                    return;
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    if (selected.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < selected.Count; ++i)
                    {
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 2] = (byte)setting_value.dropdown.value;
                    }
                }
                mapper.Save();
            });

            // Create Hover threshold dropdown
            threshold = new NorsanexDropdown(setting_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect, 0.6f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Eleven levels, 0 through 10, are labelled Low and High at the ends. The index
            // selects an entry in RallaNixMapper.threshold_vals, so that array needs at least 11
            // entries.
            for (int i = 0; i < 11; ++i)
            {
                if (i == 0)
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
                else if (i == 10)
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
                else
                    threshold.dropdown.options.Add(new Dropdown.OptionData("" + i));
            }
            // Same step away and back as above, so the caption shows the 0 (Low) option.
            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;
            threshold.dropdown.onValueChanged.AddListener(delegate {
                if (changing)
                    return;
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    if (selected.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < selected.Count; ++i)
                    {
                        // Stores the table entry rather than the index: picking option 4 writes
                        // threshold_vals[4] into column 2 of the LED map.
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                    }
                }
                mapper.Save();
            });
            text_threshold = new NorsanexText(setting_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect, 0.6f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            // Create radio LED button
            radio_led = new NorsanexButton(setting_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.75f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_led = new NorsanexText(setting_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            // Starts off. No override sprite is assigned here; the button gets one only when
            // SetValues runs or the button is clicked.
            radio_led_toggle = false;
            // SwitchRadioLED runs first so that ToggleLED receives the new state: clicking an
            // unchecked button flips the field to true and passes true. Unlike the dropdown
            // listeners, this one does not check changing.
            radio_led.button.onClick.AddListener(delegate {
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });
        }

        /// <summary>
        /// Fits a 6.66:1 box inside the panel, leaving a margin of panel_width/64, and lays every
        /// control out relative to that box. Example: for a 1332x200 panel, offset is 20.8125 and
        /// the inner ratio 1290.375/158.375 ≈ 8.15 exceeds 6.66. So xoff = (1332 − 158.375 ×
        /// 6.66)/2 ≈ 138.6 while yoff stays 20.8125, and the box is about 1054.8 wide and 158.4
        /// high.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // calculate whether to fit to height or width for current panel and give some room offset in case
            float offset = panel_width / 64;
            float xoff = offset;
            float yoff = offset;
            // A ratio above 6.66:1 inside the margins means the height limits the box and the
            // spare width becomes side padding. Otherwise the width limits it and the spare height
            // becomes top and bottom padding. For 800x400: offset is 12.5, the ratio 775/375 ≈
            // 2.07, yoff ≈ 141.8, and the box is about 775 by 116.4.
            if ((panel_width - 2 * offset) / (panel_height - 2 * offset) > 6.66f)
            {
                xoff = (panel_width - (panel_height - 2 * offset) * 6.66f) / 2;
            }
            else
            {
                yoff = (panel_height - (panel_width - 2 * offset) / 6.66f) / 2;
            }
            // Font sizes and list row heights below scale with this width, so they follow the
            // fitted box rather than the raw panel. The int casts truncate: a font_scale of 0.02
            // with a width of 1054.8 would give size 21.
            float actual_width = panel_width - xoff * 2;
            RallaNixUtil.SetRectTransform(setting_type.dropdown.GetComponent<RectTransform>(), setting_type.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of dropdown
            setting_type.dropdown.itemText.fontSize = (int)(setting_type.font_scale * actual_width);
            setting_type.dropdown.captionText.fontSize = (int)(setting_type.font_scale * actual_width);
            // Resizes the template's row Toggle and its parent to the control's relative height
            // times actual_width, so rows in the opened list match the resized dropdown. A
            // sizeDelta x of 0 leaves their width to their anchors.
            Toggle tog = setting_type.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(setting_type.rect.height * actual_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(setting_type.rect.height * actual_width));

            RallaNixUtil.SetRectTransform(setting_value.dropdown.GetComponent<RectTransform>(), setting_value.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of dropdown
            setting_value.dropdown.itemText.fontSize = (int)(setting_value.font_scale * actual_width);
            setting_value.dropdown.captionText.fontSize = (int)(setting_value.font_scale * actual_width);
            tog = setting_value.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(setting_value.rect.height * actual_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(setting_value.rect.height * actual_width));
            RallaNixUtil.SetRectTransform(text_setting_type.text.GetComponent<RectTransform>(), text_setting_type.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            text_setting_type.text.fontSize = (int)(text_setting_type.font_scale * actual_width);

            RallaNixUtil.SetRectTransform(text_setting_value.text.GetComponent<RectTransform>(), text_setting_value.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            text_setting_value.text.fontSize = (int)(text_setting_value.font_scale * actual_width);

            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of dropdown
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * actual_width);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * actual_width);
            tog = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * actual_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * actual_width));
            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * actual_width);


            // The button has no text to size, so only its rect is placed.
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of button, not required

            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            text_led.text.fontSize = (int)(text_led.font_scale * actual_width);
        }

        public void SetActive(bool active)
        {
            setting_event.SetActive(active);
            if (active)
            {
                // Each time the group is shown, the setting dropdown becomes the selected control
                // in the EventSystem.
                setting_type.dropdown.Select();
            }
        }

        /// <summary>
        /// Assigning dropdown.value fires onValueChanged when the value actually changes. changing
        /// keeps those listeners from rewriting the selected regions and calling Save.
        /// </summary>
        public void SetValues(int custom_val, int setting_val, int thres, int led)
        {
            changing = true;
            // setting_val is used directly as an index, which works because each value option's
            // index equals its number.
            setting_type.dropdown.value = custom_val;
            setting_value.dropdown.value = setting_val;
            // Picks the first index whose table entry is at or above thres, so a stored value
            // between two entries lands on the higher one.
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; ++i)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }
            // The sprite is set to match the loaded state directly; calling SwitchRadioLED here
            // would invert the state instead.
            radio_led_toggle = led > 0;
            if (radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            changing = false;
        }

        /// <summary>
        /// Picks the sprite from the current state before flipping it, so afterwards the sprite and
        /// the field both show the new state. It neither saves nor calls the mapper; the click
        /// listener does both after calling it.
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

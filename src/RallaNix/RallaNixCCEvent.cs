/*
 * Builds an inspector panel of five dropdowns (button type, channel, CC, after-pressure and
 * threshold), their labels and an LED radio button, all under one GameObject parented to the given
 * inspector. Each dropdown listener writes its choice into one column of the current map's values
 * table, or the LED table for threshold, for every selected button, then asks the mapper to save.
 * SetValues pushes stored values back into the controls and raises `changing` so those listeners
 * do nothing meanwhile. SetTransform lays the controls out in a 6.66:1 box inside the panel and
 * sizes fonts from its width, and SetActive shows or hides the whole group.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace RallaNix
{
    public class RallaNixCCEvent
    {
        RallaNixMapper mapper;
        GameObject note_event;
        NorsanexDropdown slider_type;
        NorsanexText text_slider;
        NorsanexDropdown channel;
        NorsanexText text_channel;
        NorsanexDropdown cc;
        NorsanexText text_cc;
        NorsanexDropdown aftertouch;
        NorsanexText text_aftertouch;
        NorsanexDropdown threshold;
        NorsanexText text_threshold;
        NorsanexButton radio_led;
        NorsanexText text_led;
        /// <summary>
        /// Current LED state; SwitchRadioLED and SetValues keep the radio button's sprite in step
        /// with it.
        /// </summary>
        bool radio_led_toggle;
        // Set while SetValues fills in the controls, so their listeners leave the map alone.
        bool changing;

        /// <summary>
        /// Maps a type dropdown index to the byte stored in column 1 of the values table: index 0
        /// (Toggle) stores 0, index 1 (Momentary) stores 1. SetValues searches it in the other
        /// direction.
        /// </summary>
        byte[] slider_map = {
        0, 1
    };

        public RallaNixCCEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;

            // Root of every control below; SetActive toggles only this object to show or hide the
            // whole panel.
            note_event = new GameObject("Keyboard Event");

            note_event.transform.SetParent(inspector.transform);

            slider_type = new NorsanexDropdown(note_event, "Slider", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            // The rect set here stays on the wrapper; SetTransform later passes it with the inner
            // box size to RallaNixUtil.SetRectTransform.
            RallaNixUtil.SetRect(slider_type.rect, 0.075f, RallaNixBottomPanel.INPUT_Y, 0.155f, RallaNixBottomPanel.INPUT_HEIGHT);

            slider_type.dropdown.options.Add(new Dropdown.OptionData("Toggle"));
            slider_type.dropdown.options.Add(new Dropdown.OptionData("Momentary"));
            // Unity's Dropdown refreshes its caption only when the value actually changes, and a
            // fresh dropdown already holds 0, so stepping to 1 and back makes the caption show the
            // first option. The listener is added afterwards, so these two changes write nothing
            // to the map.
            slider_type.dropdown.value = 1;
            slider_type.dropdown.value = 0;

            // With no selected buttons nothing is written, but the mapper still saves. With more
            // than one selected, mapper.SwitchButtonEvent runs first, then the mapped type byte
            // goes into column 1 for each selected index.
            slider_type.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;

                List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (list != null && list.Count > 0)
                {
                    if (list.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < list.Count; i++)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 1] = slider_map[slider_type.dropdown.value];
                }
                mapper.Save();
            });

            text_slider = new NorsanexText(note_event, "Button Type", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_slider.rect, 0.075f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

            channel = new NorsanexDropdown(note_event, "Channel", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(channel.rect, 0.25f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);

            // Labels read 1 to 16 but the stored byte is the zero-based index, so picking "10"
            // writes 9 to column 2.
            for (int i = 0; i < 16; i++)
                channel.dropdown.options.Add(new Dropdown.OptionData(((i + 1) + "")));
            // Same caption refresh as for the type dropdown.
            channel.dropdown.value = 1;
            channel.dropdown.value = 0;

            // Same pattern as the type listener, writing the index into column 2.
            channel.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;

                List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (list != null && list.Count > 0)
                {
                    if (list.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < list.Count; i++)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 2] = (byte)channel.dropdown.value;
                }
                mapper.Save();
            });

            text_channel = new NorsanexText(note_event, "Channel", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_channel.rect, 0.25f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

            cc = new NorsanexDropdown(note_event, "CC", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(cc.rect, 0.4f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);

            // 131 options: indices 0 to 127 show their own number, then Pitch, Poly AT and Ch AT
            // sit at 128, 129 and 130. The listener stores the index as a byte, so choosing Pitch
            // writes 128 to column 3.
            for (int i = 0; i < 128; i++)
                cc.dropdown.options.Add(new Dropdown.OptionData((i + "")));
            cc.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
            cc.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
            cc.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
            cc.dropdown.value = 1;
            cc.dropdown.value = 0;

            // Same pattern, writing the index into column 3.
            cc.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;

                List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (list != null && list.Count > 0)
                {
                    if (list.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < list.Count; i++)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 3] = (byte)cc.dropdown.value;
                }
                mapper.Save();
            });

            text_cc = new NorsanexText(note_event, "CC", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_cc.rect, 0.4f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            text_aftertouch = new NorsanexText(note_event, "After-Pressure", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_aftertouch.rect, 0.55f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            aftertouch = new NorsanexDropdown(note_event, "After-Pressure", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(aftertouch.rect, 0.55f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);

            // Same 131-option layout as the CC list, except index 0 reads Off. The index is still
            // what gets stored, so Off writes 0 to column 4.
            for (int i = 0; i < 128; i++)
                if (i == 0)
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
                else
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData((i + "")));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
            aftertouch.dropdown.value = 1;
            aftertouch.dropdown.value = 0;

            // Same pattern, writing the index into column 4.
            aftertouch.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;

                List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (list != null && list.Count > 0)
                {
                    if (list.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < list.Count; i++)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[list[i], 4] = (byte)aftertouch.dropdown.value;
                }
                mapper.Save();
            });

            threshold = new NorsanexDropdown(note_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect, 0.7f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);

            // Eleven options, 0 to 10, with the two ends labelled Low and High.
            for (int i = 0; i < 11; i++)
                if (i == 0)
                    threshold.dropdown.options.Add(new Dropdown.OptionData((i + " (Low)")));
                else if (i == 10)
                    threshold.dropdown.options.Add(new Dropdown.OptionData((i + " (High)")));
                else
                    threshold.dropdown.options.Add(new Dropdown.OptionData((string.Empty + i)));
            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;

            // Unlike the other listeners this one writes to the LED table, column 2. It stores
            // RallaNixMapper.threshold_vals at the chosen index rather than the index itself, and
            // SetValues maps a stored value back to an index.
            threshold.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;

                List<int> list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (list != null && list.Count > 0)
                {
                    if (list.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < list.Count; i++)
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[list[i],2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                }
                mapper.Save();
            });

            text_threshold = new NorsanexText(note_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect, 0.7f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            radio_led = new NorsanexButton(note_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.85f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);

            text_led = new NorsanexText(note_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.88f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            // Starts off, so the first click turns it on.
            radio_led_toggle = false;
            // Not guarded by `changing`, because SetValues sets the sprite directly and never
            // raises onClick. SwitchRadioLED flips the state first, so ToggleLED receives the new
            // value.
            radio_led.button.onClick.AddListener(delegate
            {
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });
        }

        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // Padding is 1/64 of the panel width; for example, a 1280-wide panel gets 20.
            float padding = panel_width / 64f;

            float inner_padding_x = padding;
            float inner_padding_y = padding;
            // Fits a centered 6.66:1 box. Wide panel 1280x100: padding 20, ratio 1240/60 ≈ 20.7,
            // so inner_padding_x = (1280 - 60*6.66)/2 = 440.2, leaving 399.6x60. Tall panel
            // 640x200: padding 10, ratio 620/180 ≈ 3.4, so inner_padding_y = (200 - 620/6.66)/2 ≈
            // 53.5, leaving 620x93.1.
            if ((panel_width - padding * 2) / (panel_height - padding * 2) > 6.66f)
                inner_padding_x = (panel_width - (panel_height - padding * 2) * 6.66f) / 2;
            else
                inner_padding_y = (panel_height - ((panel_width - padding * 2) / 6.66f)) / 2;

            // All font sizes and list row heights below are multiples of this width, so they
            // follow the box whichever way it was fitted.
            float inner_width = panel_width - inner_padding_x * 2;


            RallaNixUtil.SetRectTransform(slider_type.dropdown.GetComponent<RectTransform>(), slider_type.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            // The int cast truncates to whole font sizes.
            slider_type.dropdown.itemText.fontSize = (int)(slider_type.font_scale * inner_width);
            slider_type.dropdown.captionText.fontSize = (int)(slider_type.font_scale * inner_width);
            Toggle toggleComponent = slider_type.dropdown.template.GetComponentInChildren<Toggle>();
            // The row height of the open list is rect.height times the inner width, truncated; for
            // example, a height of 0.05 in a 400-wide box gives 20.
            toggleComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(slider_type.rect.height * inner_width)); //NOTE:this is the prefab scroll image element sizeDelta
            toggleComponent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(slider_type.rect.height * inner_width)); // this sizeDelta needs to match the one for the Toggle in the prefab

            // The remaining dropdowns repeat the same steps: place, set caption and item fonts,
            // then size the list rows.
            RallaNixUtil.SetRectTransform(channel.dropdown.GetComponent<RectTransform>(), channel.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            channel.dropdown.itemText.fontSize = (int)(channel.font_scale * inner_width);
            channel.dropdown.captionText.fontSize = (int)(channel.font_scale * inner_width);
            toggleComponent = channel.dropdown.template.GetComponentInChildren<Toggle>();
            toggleComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(channel.rect.height * inner_width));
            toggleComponent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(channel.rect.height * inner_width));

            RallaNixUtil.SetRectTransform(cc.dropdown.GetComponent<RectTransform>(), cc.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            cc.dropdown.itemText.fontSize = (int)(cc.font_scale * inner_width);
            cc.dropdown.captionText.fontSize = (int)(cc.font_scale * inner_width);
            toggleComponent = cc.dropdown.template.GetComponentInChildren<Toggle>();
            toggleComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(cc.rect.height * inner_width));
            toggleComponent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(cc.rect.height * inner_width));

            RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * inner_width);
            aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * inner_width);
            toggleComponent = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
            toggleComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * inner_width));
            toggleComponent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * inner_width));

            RallaNixUtil.SetRectTransform(text_channel.text.GetComponent<RectTransform>(), text_channel.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_channel.text.fontSize = (int)(text_channel.font_scale * inner_width);

            RallaNixUtil.SetRectTransform(text_cc.text.GetComponent<RectTransform>(), text_cc.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_cc.text.fontSize = (int)(text_cc.font_scale * inner_width);

            RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * inner_width);

            RallaNixUtil.SetRectTransform(text_slider.text.GetComponent<RectTransform>(), text_slider.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_slider.text.fontSize = (int)(text_slider.font_scale * inner_width);

            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * inner_width);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * inner_width);
            toggleComponent = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            toggleComponent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * inner_width));
            toggleComponent.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * inner_width));

            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * inner_width);

            // The radio button is only placed; it has no font to size.
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - (inner_padding_x * 2), panel_height - (inner_padding_y * 2), 0);
            text_led.text.fontSize = (int)(text_led.font_scale * inner_width);
        }

        /// <summary>
        /// Selecting the CC dropdown when the panel is shown makes it the EventSystem's selected
        /// object.
        /// </summary>
        public void SetActive(bool active)
        {
            note_event.SetActive(active);

            if (active)
                cc.dropdown.Select();
        }

        /// <summary>
        /// Picks the sprite from the state before flipping: off becomes on with the check-on
        /// sprite, and on becomes off with check-off. Only the sprite and flag change here; the
        /// click listener calls ToggleLED and Save.
        /// </summary>
        public void SwitchRadioLED()
        {
            if (!radio_led_toggle)
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            else
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();

            radio_led_toggle = !radio_led_toggle;
        }

        /// <summary>
        /// Setting a dropdown to a different value raises its onValueChanged; changing keeps those
        /// listeners from writing to the selected buttons and saving. A type not found in
        /// slider_map leaves the type dropdown unchanged.
        /// </summary>
        public void SetValues(int type, int channel_val, int cc_val, int aftertouch_val, int thres, int led)
        {
            // Set before any dropdown is touched and cleared only at the end, so every
            // onValueChanged raised in between returns early.
            changing = true;
            // There is no break, but slider_map entries differ, so at most one index matches.
            for (int i = 0; i < slider_map.Length; i++)
                if (slider_map[i] == type)
                    slider_type.dropdown.value = i;

            // Channel, CC and after-pressure arrive as stored bytes, which equal dropdown indices,
            // so they are assigned directly.
            channel.dropdown.value = channel_val;

            cc.dropdown.value = cc_val;

            aftertouch.dropdown.value = aftertouch_val;

            // Picks the first threshold_vals entry at or above thres, so a stored value between
            // two entries shows as the higher one. A value above every entry leaves the dropdown
            // where it was.
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; i++)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }

            // Any positive led counts as on. The sprite is set here rather than through
            // SwitchRadioLED, and neither ToggleLED nor Save is called.
            radio_led_toggle = led > 0;

            if (radio_led_toggle)
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            else
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            changing = false;
        }
    }

}

/*
 * Builds and runs the inspector row for a continuous-controller area: a slider-type dropdown, MIDI
 * channel, CC, after-pressure and off-threshold dropdowns, and an LED radio button, all under one
 * GameObject parented to the inspector. Each dropdown listener writes its choice into one fixed
 * column of the current map's tables for every selected row, then calls mapper.Save. SetValues
 * works the other way, loading stored values into the controls while the changing flag keeps those
 * listeners from writing back. SetTransform sizes every control to the panel, and SetActive shows
 * or hides the row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

namespace RallaNix {
//CC Slider Event Inspector
public class RallaNixCCSliderEvent {

    /// <summary>
    /// This is the source of prefabs, fonts and check sprites. It also gives access to the current
    /// map's select list and tables, and it receives the Save and ToggleLED calls from the
    /// listeners.
    /// </summary>
    private RallaNixMapper mapper;

    //Event Object
    private GameObject note_event;
    /// <summary>
    /// Each control below has a NorsanexText label. The constructor places the control at INPUT_Y
    /// and its label at TEXT_Y with the same x fraction, so moving one means moving the other too.
    /// </summary>
    private NorsanexDropdown slider_type;
    private NorsanexText text_slider;
    private NorsanexDropdown channel;
    private NorsanexText text_channel;
    private NorsanexDropdown cc;
    private NorsanexText text_cc;
    private NorsanexDropdown aftertouch;
    private NorsanexText text_aftertouch;
    private NorsanexDropdown threshold;
    private NorsanexText text_threshold;
    /// <summary>
    /// This is a clickable check image rather than a Toggle. Its on/off state is kept in
    /// radio_led_toggle and shown by swapping overrideSprite.
    /// </summary>
    private NorsanexButton radio_led;
    private NorsanexText text_led;

    //toggle between radio mode or positional
    private bool radio_led_toggle = false;
    // Set while SetValues fills in the controls, so their listeners leave the map alone.
    private bool changing;

    //lookup table of slider outputs
    private byte[] slider_map = new byte[]
    {
        3,
        4,
        20
    };

    /// <summary>
    /// Creates every control once. The listeners attached here look up GetCurrentMap() at the
    /// moment of each change, so they edit whichever map is current then, not the one current at
    /// construction.
    /// </summary>
    public RallaNixCCSliderEvent(RallaNixMapper map, GameObject inspector) {
        mapper = map;

        // Parenting to the inspector transform puts the row inside the inspector's hierarchy, and
        // every control below is constructed with this object as its first argument.
        note_event = new GameObject("Keyboard Event");
        note_event.transform.SetParent(inspector.transform);

        //Select Slider type to display
        slider_type = new NorsanexDropdown(note_event, "Slider", mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(slider_type.rect, .1f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);
        // Option order matters. The dropdown index is used to index slider_map, so Knob, H Slider
        // and V Slider must stay in the same order as its three bytes.
        slider_type.dropdown.options.Add(new Dropdown.OptionData("Knob"));
        slider_type.dropdown.options.Add(new Dropdown.OptionData("H Slider"));
        slider_type.dropdown.options.Add(new Dropdown.OptionData("V Slider"));
        //workaround to get highlight to go away
        slider_type.dropdown.value = 1;
        slider_type.dropdown.value = 0;
        // The value 1-then-0 lines run before this listener is attached, so they neither write to
        // the map nor save. On a change, the chosen index is turned into a stored byte through
        // slider_map. For example, picking "H Slider" (index 1) writes 4 into column 1 of each
        // selected row.
        slider_type.dropdown.onValueChanged.AddListener(delegate {
            if (changing)
                return;
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list!=null && select_list.Count>0) {
                // When more than one row is selected, mapper.SwitchButtonEvent is called before
                // the writes. Every dropdown listener in this class repeats this step.
                if (select_list.Count > 1) {
                    mapper.SwitchButtonEvent();
                }
                for (int i=0;i<select_list.Count;i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 1] =
                        slider_map[slider_type.dropdown.value];
                }
            }
            // Save runs even when nothing is selected, because it sits outside the selection
            // check.
            mapper.Save();
        });

        text_slider = new NorsanexText(note_event, "Slider", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_slider.rect, .1f, RallaNixBottomPanel.TEXT_Y, 2*RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);



        //CC / channel
        channel = new NorsanexDropdown(note_event, "Channel", mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(channel.rect, .25f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);
        // Labels read 1 to 16 but the stored value is the zero-based index, so choosing "10"
        // writes 9 into column 2.
        for (int i = 0; i < 16; i++) {
            channel.dropdown.options.Add(new Dropdown.OptionData((i+1) + string.Empty));
        }
        //workaround to get highlight to go away
        channel.dropdown.value = 1;
        channel.dropdown.value = 0;
        channel.dropdown.onValueChanged.AddListener(delegate {
            if (changing)
                return;
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0) {
                if (select_list.Count > 1) {
                    mapper.SwitchButtonEvent();
                }
                for (int i = 0; i < select_list.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 2] =
                        (byte)channel.dropdown.value;
                }
            }
            mapper.Save();
        });

        text_channel = new NorsanexText(note_event, "Channel", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_channel.rect, .25f, RallaNixBottomPanel.TEXT_Y, 2*RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        //CC
        cc = new NorsanexDropdown(note_event, "CC", mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(cc.rect, .4f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);
        // Indices 0 to 127 are CC numbers and are labelled with themselves. The three extra
        // options follow as 128 Pitch, 129 Poly AT and 130 Ch AT, which still fit in a byte when
        // the listener casts the index.
        for (int i = 0; i < 128; i++) {
            cc.dropdown.options.Add(new Dropdown.OptionData(i + string.Empty));
        }
        cc.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
        cc.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
        cc.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
        //workaround to get highlight to go away
        cc.dropdown.value = 1;
        cc.dropdown.value = 0;
        cc.dropdown.onValueChanged.AddListener(delegate {
            if (changing)
                return;
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0) {
                if (select_list.Count > 1) {
                    mapper.SwitchButtonEvent();
                }
                for (int i = 0; i < select_list.Count; i++) {
                    // Column 3 holds the raw dropdown index, so a stored 128 to 130 picks one of
                    // the extra options rather than a CC number.
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 3] =
                        (byte)cc.dropdown.value;
                }
            }
            mapper.Save();
        });

        text_cc = new NorsanexText(note_event, "CC", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_cc.rect, .4f, RallaNixBottomPanel.TEXT_Y, 3*RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        text_aftertouch = new NorsanexText(note_event, "After-Pressure", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_aftertouch.rect, .55f, RallaNixBottomPanel.TEXT_Y, 3*RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        //After-pressure CC
        aftertouch = new NorsanexDropdown(note_event, "After-Pressure", mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(aftertouch.rect, .55f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);
        // These are the same 131 options as the CC dropdown, except that index 0 is labelled
        // "Off". A stored 0 in column 4 is therefore shown as Off, not as CC 0.
        for (int i = 0; i < 128; i++) {
            if (i==0) {
                aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
            } else {
                aftertouch.dropdown.options.Add(new Dropdown.OptionData(i + string.Empty));
            }
        }
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
        //workaround to get highlight to go away
        aftertouch.dropdown.value = 1;
        aftertouch.dropdown.value = 0;
        aftertouch.dropdown.onValueChanged.AddListener(delegate {
            if (changing)
                return;
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0) {
                if (select_list.Count > 1) {
                    mapper.SwitchButtonEvent();
                }
                for (int i = 0; i < select_list.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] =
                        (byte)aftertouch.dropdown.value;
                }
            }
            mapper.Save();
        });

        //off threshold
        threshold = new NorsanexDropdown(note_event, "Threshold", mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(threshold.rect, .7f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);
        // Eleven steps, 0 to 10, with the ends labelled Low and High; each index picks an entry of
        // RallaNixMapper.threshold_vals.
        for (int i = 0; i < 11; i++) {
            if (i==0) {
                threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
            } else if (i==10) {
                threshold.dropdown.options.Add(new Dropdown.OptionData(i  + " (High)"));
            } else {
                threshold.dropdown.options.Add(new Dropdown.OptionData(string.Empty + i));
            }
        }
        //workaround to get highlight to go away
        threshold.dropdown.value = 1;
        threshold.dropdown.value = 0;
        threshold.dropdown.onValueChanged.AddListener(delegate {
            if (changing)
                return;
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0) {
                if (select_list.Count > 1) {
                    mapper.SwitchButtonEvent();
                }
                for (int i = 0; i < select_list.Count; i++) {
                    // Unlike the other dropdowns, this one writes to the LED table rather than the
                    // value table. It stores the threshold_vals entry for the chosen step instead
                    // of the index itself.
                    mapper.GetOverlayList().GetCurrentMap().GetMapLED()[select_list[i], 2] =
                        RallaNixMapper.threshold_vals[threshold.dropdown.value];
                }
            }
            mapper.Save();
        });

        text_threshold = new NorsanexText(note_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_threshold.rect, .7f, RallaNixBottomPanel.TEXT_Y, 3*RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        //Radio Mode LED (Morph)
        radio_led = new NorsanexButton(note_event, "Morph Radio LED", mapper.button_radio_prefab);
        // Sized CHECK_SIZE both ways and placed at CHECK_Y. Its label sits to the right at .88
        // instead of below it like the other labels.
        RallaNixUtil.SetRect(radio_led.rect, .85f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE,
            RallaNixBottomPanel.CHECK_SIZE);

        text_led = new NorsanexText(note_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_led.rect, .88f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        // Starts off; SetValues later overwrites it from stored data.
        radio_led_toggle = false;
        // The order matters: the flip comes first, so ToggleLED receives the new state, and Save
        // then persists it. This listener does not check changing, and SetValues never clicks the
        // button.
        radio_led.button.onClick.AddListener(delegate {
            SwitchRadioLED();
            mapper.ToggleLED(radio_led_toggle);
            mapper.Save();
        });

    }
    /// <summary>
    /// Fits a 6.66:1 content box inside the panel: a margin of width/64 on every side, then the
    /// longer axis gets extra margin to keep the ratio. Example: 640 by 100 gives margin 10 and
    /// ratio 620/80 = 7.75, above 6.66, so wmargins = (640 - 80*6.66)/2 = 53.6 and
    /// content_width = 532.8.
    /// </summary>
    public void SetTransform(float x, float y, float panel_width, float panel_height) {
        float hmargins = panel_width / 64f;
        float wmargins = hmargins;
        float ratio = (panel_width - 2 * hmargins) / (panel_height - 2 * hmargins);

        if (ratio > 6.66f) {
            wmargins = (panel_width - (panel_height - 2 * hmargins) * 6.66f) / 2;
        } else {
            // Taller case: 640 by 200 gives margin 10 and a ratio of 620/180, about 3.44. So
            // hmargins = (200 - 620/6.66)/2, about 53.45, and the content box is 620 by about
            // 93.1, which is again 6.66:1.
            hmargins = (panel_height - (panel_width - 2 * wmargins) / 6.66f) / 2;
        }

        // Every font size below is a fraction of this width, so text scales with the content box
        // rather than the whole panel. The int cast truncates.
        float content_width = panel_width - 2 * wmargins;

        // Each control is placed from its stored rect inside the content box. Every control is
        // given the same box size, so they all share one coordinate frame.
        RallaNixUtil.SetRectTransform(slider_type.dropdown.GetComponent<RectTransform>(), slider_type.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        slider_type.dropdown.itemText.fontSize = (int)(slider_type.font_scale * content_width);
        slider_type.dropdown.captionText.fontSize = (int)(slider_type.font_scale * content_width);

        // Dropdown lists are built from the template. Resizing its Toggle item and that item's
        // parent to rect.height × content_width makes each list row as tall as the closed control.
        Toggle toggle = slider_type.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(slider_type.rect.height * content_width));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(0, (int)(slider_type.rect.height * content_width));

        RallaNixUtil.SetRectTransform(channel.dropdown.GetComponent<RectTransform>(), channel.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        channel.dropdown.itemText.fontSize = (int)(channel.font_scale * content_width);
        channel.dropdown.captionText.fontSize = (int)(channel.font_scale * content_width);

        toggle = channel.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(channel.rect.height * content_width));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(0, (int)(channel.rect.height * content_width));

        RallaNixUtil.SetRectTransform(cc.dropdown.GetComponent<RectTransform>(), cc.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        cc.dropdown.itemText.fontSize = (int)(cc.font_scale * content_width);
        cc.dropdown.captionText.fontSize = (int)(cc.font_scale * content_width);

        toggle = cc.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(cc.rect.height * content_width));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(0, (int)(cc.rect.height * content_width));

        RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * content_width);
        aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * content_width);

        toggle = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * content_width));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(0, (int)(aftertouch.rect.height * content_width));



        //title text
        RallaNixUtil.SetRectTransform(text_slider.text.GetComponent<RectTransform>(), text_slider.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_slider.text.fontSize = (int)(text_slider.font_scale * content_width);


        //title text
        RallaNixUtil.SetRectTransform(text_channel.text.GetComponent<RectTransform>(), text_channel.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_channel.text.fontSize = (int)(text_channel.font_scale * content_width);

        //title text
        RallaNixUtil.SetRectTransform(text_cc.text.GetComponent<RectTransform>(), text_cc.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_cc.text.fontSize = (int)(text_cc.font_scale * content_width);

        //title text
        RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * content_width);

        RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * content_width);
        threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * content_width);

        toggle = threshold.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta =
            new Vector2(0, (int)(threshold.rect.height * content_width));

        //title text
        RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_threshold.text.fontSize = (int)(text_threshold.font_scale * content_width);

        //Radio Mode LED (Morph)
        RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);

        //title text
        RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - 2 * wmargins,
            panel_height - 2 * hmargins, 0);
        text_led.text.fontSize = (int)(text_led.font_scale * content_width);
    }
    /// <summary>
    /// Shows or hides the whole row through note_event. When shown, the CC dropdown becomes the
    /// EventSystem's selected object.
    /// </summary>
    public void SetActive(bool active) {
        note_event.SetActive(active);
        if (active) {
            cc.dropdown.Select();
        }
    }
    /// <summary>
    /// Picks the sprite for the new state before flipping the flag: when the flag is false, the on
    /// sprite is shown and the flag becomes true. This method neither saves nor calls ToggleLED;
    /// the button listener does both after it.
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
    /// Loads a stored area into the controls. Setting dropdown values here fires their listeners,
    /// which changing keeps from writing back and saving.
    /// </summary>
    public void SetValues(int type, int channel_val, int cc_val, int aftertouch_val, int thres, int led) {
        // Every dropdown assignment must happen between this line and the reset at the end.
        // Otherwise its listener would write the loaded value straight back and save.
        changing = true;
        // Searches slider_map for the stored byte. For example, type 20 selects index 2, V Slider.
        // A type not in the table matches nothing and leaves the dropdown on its previous choice.
        for (int i=0;i<slider_map.Length;i++) {
            if (slider_map[i]==type) {
                slider_type.dropdown.value = i;
            }
        }
        // Channel, CC and after-pressure are stored as dropdown indices, so they go back in
        // unchanged. Unity's Dropdown clamps values that fall outside its option range.
        channel.dropdown.value = channel_val;
        cc.dropdown.value = cc_val;
        aftertouch.dropdown.value = aftertouch_val;

        // The stored threshold is a threshold_vals entry, not a step. The step is recovered as the
        // first index whose entry is at least thres. A value above every entry matches none and
        // leaves the dropdown unchanged.
        for (int i=0;i<RallaNixMapper.threshold_vals.Length;i++) {
            if (thres <= RallaNixMapper.threshold_vals[i]) {
                threshold.dropdown.value = i;
                break;
            }
        }
        // Sets the flag and sprite directly rather than through SwitchRadioLED, so loading neither
        // calls ToggleLED nor saves. Any led above 0 counts as on.
        radio_led_toggle = led>0;
        if (radio_led_toggle) {
            radio_led.button.image.overrideSprite = mapper.GetCheckOn();
        } else {
            radio_led.button.image.overrideSprite = mapper.GetCheckOff();
        }
        changing = false;
    }
}
}

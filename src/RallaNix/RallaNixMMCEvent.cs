/*
 * Builds the inspector controls for an MMC pad event and keeps them in step with the current map.
 * The controls are a command dropdown, an after-pressure dropdown, a threshold dropdown and an LED
 * radio button, all under one GameObject parented to the inspector. When a control changes, its
 * listener writes the choice into the current map for the selected pads and then calls
 * mapper.Save. SetTransform lays the controls out for a given panel size, and SetValues loads one
 * pad's stored values back into them. The changing flag and radio_led_toggle are shared state that
 * links SetValues with the listeners.
 */
using RallaNix;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    public class RallaNixMMCEvent
    {
        /// <summary>
        /// The dropdown index is stored, not the label, so each entry's position is the byte saved
        /// in column 3. For example, "Play" is saved as 2. Reordering the entries would change what
        /// existing saved maps mean.
        /// </summary>
        public static string[] mmc_choices =
        {
        "Off",
        "Stop",
        "Play",
        "Play Deferred",
        "Fast Forward",
        "Rewind",
        "Record Strobe",
        "Record Exit",
        "Record Pause",
        "Pause",
        "Eject",
        "Chase",
        "Reset"
    };

        /// <summary>
        /// Supplies the prefabs, fonts and check sprites, the current map with its selection, and
        /// Save.
        /// </summary>
        RallaNixMapper mapper;

        /// <summary>
        /// Parent of every control here, so SetActive shows or hides them all at once.
        /// </summary>
        GameObject midi_event;

        NorsanexDropdown custom_midi;
        NorsanexText text_custom_midi;

        NorsanexDropdown aftertouch;
        NorsanexText text_aftertouch;

        NorsanexDropdown threshold;
        NorsanexText text_threshold;

        NorsanexButton radio_led;
        NorsanexText text_led;

        /// <summary>
        /// Current LED state of the radio button. SwitchRadioLED flips it and SetValues sets it;
        /// the sprite shown is meant to match it.
        /// </summary>
        bool radio_led_toggle;
        // Set while SetValues fills in the controls, so their listeners leave the map alone.
        bool changing;

        /// <summary>
        /// Each control is built and given its options before its listener is attached. As a
        /// result, the value assignments during setup never reach the map.
        /// </summary>
        public RallaNixMMCEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;

            midi_event = new GameObject("MMC");
            midi_event.transform.SetParent(inspector.transform);

            custom_midi = new NorsanexDropdown(midi_event,
            "MMC",
            mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(custom_midi.rect,
            0.18f,
            RallaNixBottomPanel.INPUT_Y,
            RallaNixBottomPanel.LARGE_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);

            for (int i = 0; i < mmc_choices.Length; ++i)
            {
                custom_midi.dropdown.options.Add(new Dropdown.OptionData(mmc_choices[i]));
            }

            // Stepping to 1 and back to 0 makes value actually change, so the caption is redrawn
            // with the first option. Assigning 0 alone does nothing if value is already 0. No
            // listener exists yet, so neither step writes or saves.
            custom_midi.dropdown.value = 1;
            custom_midi.dropdown.value = 0;
            custom_midi.dropdown.onValueChanged.AddListener(delegate (int val)
            {
                if (changing)
                    return;
                // The dropdown index is copied into column 3 of the values row of every selected
                // pad. SwitchButtonEvent runs first, and only when more than one pad is selected.
                // Save runs even when the selection is null or empty.
                List<int> select = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select != null)
                {
                    if (select.Count  > 0)
                    {
                        if (select.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        for (int i = 0; i < select.Count; ++i)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select[i], 3] = (byte)custom_midi.dropdown.value;
                        }
                    }
                }

                mapper.Save();
            });

            text_custom_midi = new NorsanexText(midi_event,
            "MMC",
            mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_custom_midi.rect,
            0.18f,
            RallaNixBottomPanel.TEXT_Y,
            RallaNixBottomPanel.TEXT_WIDTH * 3,
            RallaNixBottomPanel.TEXT_HEIGHT);

            text_aftertouch = new NorsanexText(midi_event,
            "After-Pressure",
            mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_aftertouch.rect,
            0.45f,
            RallaNixBottomPanel.TEXT_Y,
            RallaNixBottomPanel.TEXT_WIDTH * 3,
            RallaNixBottomPanel.TEXT_HEIGHT);

            aftertouch = new NorsanexDropdown(midi_event,
            "After-Pressure",
            mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(aftertouch.rect,
            0.45f,
            RallaNixBottomPanel.INPUT_Y,
            RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);

            // The entries are "Off" at index 0, then 1 to 127, then "Pitch" at 128, "Poly AT" at
            // 129 and "Ch AT" at 130. The index stored in column 4 is therefore at most 130, which
            // fits the byte cast.
            for (int i = 0; i < 128; ++i)
            {
                if (i == 0)
                {
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
                }
                else
                {
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData(i + ""));
                }
            }

            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));

            // This is the same step-to-1-then-0 caption refresh as for the MMC dropdown, done
            // before the listener is attached.
            aftertouch.dropdown.value = 1;
            aftertouch.dropdown.value = 0;
            aftertouch.dropdown.onValueChanged.AddListener(delegate (int val)
            {
                if (changing)
                    return;
                List<int> select = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select != null)
                {
                    if (select.Count  > 0)
                    {
                        if (select.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        for (int i = 0; i < select.Count; ++i)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select[i], 4] = (byte)aftertouch.dropdown.value;
                        }
                    }
                }

                mapper.Save();
            });

            threshold = new NorsanexDropdown(midi_event,
            "Threshold",
            mapper.dropdown_prefab,
            RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect,
            0.6f,
            RallaNixBottomPanel.INPUT_Y,
            RallaNixBottomPanel.SMALL_INPUT_WIDTH,
            RallaNixBottomPanel.INPUT_HEIGHT);

            // Eleven entries, labelled 0 to 10, with the two ends marked Low and High.
            for (int i = 0; i < 11; ++i)
            {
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

            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;
            threshold.dropdown.onValueChanged.AddListener(delegate (int val)
            {
                if (changing)
                    return;
                // Unlike the other dropdowns, this one stores threshold_vals at the chosen index
                // in column 2 of the LED table, not the index itself. SetValues maps that stored
                // value back to an index.
                List <int> select = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select != null)
                {
                    if(select.Count > 0)
                    {
                        if(select.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        for (int i = 0; i < select.Count; ++i)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapLED()[select[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                        }
                    }
                }

                mapper.Save();
            });

            text_threshold = new NorsanexText(midi_event,
            "Threshold",
            mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect,
            0.6f,
            RallaNixBottomPanel.TEXT_Y,
            RallaNixBottomPanel.TEXT_WIDTH * 3,
            RallaNixBottomPanel.TEXT_HEIGHT);

            radio_led = new NorsanexButton(midi_event,
            "Morph Radio LED",
            mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.75f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);

            text_led = new NorsanexText(midi_event,
            "LED",
            mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect,
            0.78f,
            RallaNixBottomPanel.RADIO_TEXT_Y,
            RallaNixBottomPanel.TEXT_WIDTH,
            RallaNixBottomPanel.TEXT_HEIGHT);

            radio_led_toggle = false;
            // The toggle flips first, so ToggleLED receives the state after the click. This
            // listener does not check changing, because SetValues sets the sprite directly and
            // never clicks the button.
            radio_led.button.onClick.AddListener(delegate ()
            {
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });
        }

        /// <summary>
        /// Fits the controls into a 6.66:1 area centred in the panel, with a margin of width/64.
        /// The wider dimension gets the extra margin. Example: for 1280x100, margin is 20 and
        /// 1240/60 is about 20.7, which is above 6.66. So edge_x = (1280 - 60*6.66)/2 = 440.2 and
        /// edge_y stays 20.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            float margin = panel_width / 64f;

            float edge_x = margin;
            float edge_y = margin;

            if ((panel_width - margin * 2) / (panel_height - margin * 2) > 6.66f)
            {
                edge_x = (panel_width - ((panel_height - margin * 2) * 6.66f)) / 2;
            }
            else
            {
                edge_y = (panel_height - ((panel_width - margin * 2) / 6.66f)) / 2;
            }

            // Width of the fitted area between the side edges. Each font size is its control's
            // font_scale times this width, truncated to int. For example, a scale of 0.02 at a
            // width of 400 gives size 8.
            float content_width = panel_width - (edge_x * 2);
            RallaNixUtil.SetRectTransform(custom_midi.dropdown.GetComponent<RectTransform>(), custom_midi.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            custom_midi.dropdown.itemText.fontSize = (int)(custom_midi.font_scale * content_width);
            custom_midi.dropdown.captionText.fontSize = (int)(custom_midi.font_scale * content_width);
            // The height of the template's item row, and of the row's parent, is set to the
            // control's rect height times content_width. This makes the opened list's rows scale
            // with the caption. An x of 0 in sizeDelta leaves the width to the anchors.
            Toggle toggle_temp = custom_midi.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_temp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(custom_midi.rect.height * content_width));
            toggle_temp.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(custom_midi.rect.height * content_width));

            // The same layout, font and row sizing are applied to the after-pressure dropdown,
            // then to both labels.
            RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * content_width);
            aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * content_width);
            toggle_temp = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_temp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * content_width));
            toggle_temp.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * content_width));
            RallaNixUtil.SetRectTransform(text_custom_midi.text.GetComponent<RectTransform>(), text_custom_midi.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            text_custom_midi.text.fontSize = (int)(text_custom_midi.font_scale * content_width);
            RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * content_width);

            // The same sizing steps are repeated for the threshold dropdown and its label.
            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * content_width);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * content_width);
            toggle_temp = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            toggle_temp.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
            toggle_temp.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * content_width);

            // The radio button has no text, so it is only positioned. Its label below gets the
            // font scaling.
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);

            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - (edge_x * 2), panel_height - (edge_y * 2), 0);
            text_led.text.fontSize = (int)(text_led.font_scale * content_width);
        }

        /// <summary>
        /// The sprite is chosen from the old state and then the state is flipped. After the call,
        /// the sprite shows the new state.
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

        /// <summary>
        /// On activation, the MMC dropdown takes UI focus. Hiding the group does not change the
        /// selection.
        /// </summary>
        public void SetActive(bool active)
        {
            midi_event.SetActive(active);
            if (active)
            {
                custom_midi.dropdown.Select();
            }
        }

        /// <summary>
        /// Loads the given pad values into the controls. A value that differs from the current one
        /// fires onValueChanged, which runs the listeners above. changing keeps them from writing
        /// to the selected pads and saving.
        /// </summary>
        public void SetValues(int custom_val, int aftertouch_val, int thres, int led)
        {
            // This flag must be raised before any value assignment, because each change fires a
            // listener synchronously. It must also be cleared at the end, or later user edits
            // would be ignored.
            changing = true;
            custom_midi.dropdown.value = custom_val;
            aftertouch.dropdown.value = aftertouch_val;

            // Picks the first index whose threshold_vals entry is at least thres. For example, a
            // stored value equal to threshold_vals[3] selects index 3, provided no earlier entry
            // is already that large. If no entry is large enough, the dropdown keeps its previous
            // value.
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; ++i)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }

            // Any positive led counts as on. The sprite is set directly, and ToggleLED is not
            // called, so loading a pad never pushes an LED change back to the mapper.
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
    }
}

/*
 * Builds and runs the inspector panel for an MPE keyboard zone: dropdowns for note, X, Y and
 * pressure sources, pitch bend range and threshold, plus four check-style toggles. Each control's
 * listener writes the chosen value into the current map's tables for every selected entry, then
 * calls mapper.Save. The X, Y and pressure dropdowns use option indexes 0 for Off, 1 to 127 for CC
 * numbers and 128 to 130 for pitch bend, poly aftertouch and channel aftertouch. One settings byte
 * in column 6 packs the 14-bit, absolute X and absolute Y flags in bits 0 to 2, the range index in
 * bits 4 to 6 and a range-set marker in bit 7. SetValues loads a zone into the controls with the
 * changing flag raised, so listeners don't write back. SetTransform scales everything to the panel
 * and SetActive shows or hides the group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// Not a component itself: it owns one GameObject that holds every control, and the caller
    /// drives it through SetValues, SetTransform and SetActive.
    /// </summary>
    public class RallaNixMPEEvent
    {
        /// <summary>
        /// Source of the overlay list, prefabs, fonts and check sprites, and the target of every
        /// write and Save.
        /// </summary>
        private RallaNixMapper mapper;

        /// <summary>
        /// Parent of all controls, so SetActive on it shows or hides the whole group at once.
        /// </summary>
        private GameObject mpe_event;
        private NorsanexDropdown note;
        private NorsanexText text_note;

        private NorsanexDropdown x_dropdown;
        private NorsanexText text_x;

        private NorsanexDropdown y_dropdown;
        private NorsanexText text_y;

        private NorsanexDropdown range;
        private NorsanexText text_range;

        private NorsanexDropdown threshold;
        private NorsanexText text_threshold;

        private NorsanexDropdown aftertouch;
        private NorsanexText text_aftertouch;

        /// <summary>
        /// Each toggle bool below mirrors its button's sprite: the Switch methods flip both
        /// together, and SetValues sets the bool and then the matching sprite.
        /// </summary>
        private NorsanexButton radio_bits;
        private NorsanexText text_bits;
        private bool radio_bits_toggle;

        private NorsanexButton radio_absolute_x;
        private NorsanexText text_absolute_x;
        private bool radio_absolute_toggle_x;

        private NorsanexButton radio_absolute_y;
        private NorsanexText text_absolute_y;
        private bool radio_absolute_toggle_y;

        private NorsanexButton radio_led;
        private NorsanexText text_led;
        private bool radio_led_toggle;
        // Set while SetValues fills in the controls, so their listeners leave the map alone.
        private bool changing;

        /// <summary>
        /// Controls are created in pairs of input and label, placed by fractional rects that
        /// SetTransform later turns into pixel sizes. Listeners are attached only after each
        /// dropdown's starting value is set, so filling options writes nothing to the map.
        /// </summary>
        public RallaNixMPEEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;
            // The object is parented to the inspector so it follows that panel's hierarchy and
            // visibility.
            mpe_event = new GameObject("Keyboard Event");
            mpe_event.transform.SetParent(inspector.transform);

            // Note
            note = new NorsanexDropdown(mpe_event, "Note", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            // Left column sits at x 0.06; the second row of each column is placed 0.07 lower by
            // adding to the first row's y.
            RallaNixUtil.SetRect(note.rect, 0.06f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // One option per MIDI note 0 to 127, so the dropdown index equals the note number
            // stored in column 2.
            for (int i = 0; i < 128; i++)
            {
                note.dropdown.options.Add(new Dropdown.OptionData(RallaNixMIDIMap.map[i]));
            }
            // Dropdown ignores a set to the value it already holds, so going to 1 and back to 0
            // forces the caption to show option 0 now that options exist.
            note.dropdown.value = 1;
            note.dropdown.value = 0;
            // Listeners run whenever the value changes, including changes made by SetValues, which
            // sets changing so that loading a zone writes nothing back.
            note.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                // The selection is read fresh on each change, so the value applies to whatever
                // entries are selected at that moment.
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    // With several entries selected, mapper.SwitchButtonEvent runs before any
                    // entry is written.
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 2 of each selected row takes the note index; 0 to 127 always fits
                        // in a byte.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 2] = (byte)note.dropdown.value;
                    }
                }
                // Save runs even when the selection is null or empty and nothing was written.
                mapper.Save();
            });
            text_note = new NorsanexText(mpe_event, "Note", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_note.rect, 0.06f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2f, RallaNixBottomPanel.TEXT_HEIGHT);

            // X
            x_dropdown = new NorsanexDropdown(mpe_event, "X", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(x_dropdown.rect, 0.33f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Index 0 is Off and 1 to 127 are CC numbers, so the index stored is the CC number
            // itself; for example "CC 74" is index 74.
            for (int i = 0; i < 128; i++)
            {
                if (i == 0)
                {
                    x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Off"));
                }
                else
                {
                    x_dropdown.dropdown.options.Add(new Dropdown.OptionData("CC " + i));
                }
            }
            // These three follow the CC entries, at indexes 128, 129 and 130, still inside a byte.
            x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
            x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
            x_dropdown.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
            x_dropdown.dropdown.value = 1;
            x_dropdown.dropdown.value = 0;
            x_dropdown.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 3 holds the X source index, in the same encoding as the dropdown.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 3] = (byte)x_dropdown.dropdown.value;
                    }
                }
                mapper.Save();
            });
            text_x = new NorsanexText(mpe_event, "X", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_x.rect, 0.33f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            // Y
            y_dropdown = new NorsanexDropdown(mpe_event, "Y", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            // Y shares X's column at x 0.33 but sits one row lower.
            RallaNixUtil.SetRect(y_dropdown.rect, 0.33f, 0.07f + RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < 128; i++)
            {
                if (i == 0)
                {
                    y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Off"));
                }
                else
                {
                    y_dropdown.dropdown.options.Add(new Dropdown.OptionData("CC " + i));
                }
            }
            y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
            y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
            y_dropdown.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
            y_dropdown.dropdown.value = 1;
            y_dropdown.dropdown.value = 0;
            y_dropdown.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 4 holds the Y source index.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)y_dropdown.dropdown.value;
                    }
                }
                mapper.Save();
            });
            text_y = new NorsanexText(mpe_event, "Y", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_y.rect, 0.33f, 0.07f + RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            // Pressure
            text_aftertouch = new NorsanexText(mpe_event, "Pressure", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            // The pressure label and dropdown take the second row of the left column, under Note.
            RallaNixUtil.SetRect(text_aftertouch.rect, 0.06f, 0.07f + RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            aftertouch = new NorsanexDropdown(mpe_event, "Pressure", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(aftertouch.rect, 0.06f, 0.07f + RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Same 131-option list as X and Y, so all three source columns share one encoding.
            for (int i = 0; i < 128; i++)
            {
                if (i == 0)
                {
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
                }
                else
                {
                    aftertouch.dropdown.options.Add(new Dropdown.OptionData("CC " + i));
                }
            }
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch Bend"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly Aftertouch"));
            aftertouch.dropdown.options.Add(new Dropdown.OptionData("Channel Aftertouch"));
            aftertouch.dropdown.value = 1;
            aftertouch.dropdown.value = 0;
            aftertouch.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 5 holds the pressure source index.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 5] = (byte)aftertouch.dropdown.value;
                    }
                }
                mapper.Save();
            });

            // Range
            range = new NorsanexDropdown(mpe_event, "Range", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            // Third column at x 0.6, using the narrower input width.
            RallaNixUtil.SetRect(range.rect, 0.6f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Option order sets the stored code: index 0 is 460 mm, 1 is 230 mm, 2 is 130 mm, 3 is
            // 920 mm, 4 is 1840 mm and 5 is no pitch bend.
            range.dropdown.options.Add(new Dropdown.OptionData("460 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("230 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("130 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("920 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("1840 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("No Pitch Bend"));
            range.dropdown.value = 1;
            range.dropdown.value = 0;
            range.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // The old settings byte is read first so the flag bits in its low nibble
                        // survive the update.
                        byte val = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6];
                        // Addition binds tighter than OR, so this is 0x80 | ((index << 4) + low
                        // nibble); the shifted index has a zero low nibble, so the add acts like
                        // an OR. For index 2 and old byte 0x05: 0x20 + 0x05 = 0x25, then | 0x80 =
                        // 0xA5. Bits 4 to 6 take the index (at most 5 << 4 = 0x50) and bit 7 marks
                        // the range as set.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(0x80 | (range.dropdown.value << 4) + (val & 0x0F));
                    }
                }
                mapper.Save();
            });
            text_range = new NorsanexText(mpe_event, "Pitch Bend", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_range.rect, 0.6f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            // Threshold
            threshold = new NorsanexDropdown(mpe_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect, 0.6f, 0.07f + RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Eleven options 0 to 10; only the ends carry Low and High labels.
            for (int i = 0; i < 11; i++)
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
            threshold.dropdown.onValueChanged.AddListener(delegate
            {
                if (changing)
                    return;
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // The threshold goes into column 2 of the LED table rather than the values
                        // table, as the entry of threshold_vals at the chosen index.
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[select_list[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                    }
                }
                mapper.Save();
            });
            text_threshold = new NorsanexText(mpe_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect, 0.6f, 0.07f + RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            // Radio
            radio_bits = new NorsanexButton(mpe_event, "Morph Radio bits", mapper.button_radio_prefab);
            // The four toggles sit at x 0.75 with labels at 0.78, stacked 0.03 apart from CHECK_Y
            // - 0.015 to CHECK_Y + 0.075.
            RallaNixUtil.SetRect(radio_bits.rect, 0.75f, RallaNixBottomPanel.CHECK_Y - 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_bits = new NorsanexText(mpe_event, "14-bit CC Values", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_bits.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y - 0.015f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_bits_toggle = false;
            // Click listeners don't test changing because SetValues sets the toggles directly and
            // never clicks them.
            radio_bits.button.onClick.AddListener(delegate
            {
                // Switching first matters: the loop below reads radio_bits_toggle after it has
                // been flipped, so it writes the new state.
                SwitchRadioBits();
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        byte val = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6];
                        if (radio_bits_toggle)
                        {
                            // Bit 0 is the 14-bit flag; other bits of the settings byte are kept
                            // as they were.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val | (0x01));
                        }
                        else
                        {
                            // ~0x01 clears only bit 0; the result is cast back to byte after the
                            // int mask.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val & (~0x01));
                        }
                    }
                }
                mapper.Save();
            });
            radio_absolute_x = new NorsanexButton(mpe_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_absolute_x.rect, 0.75f, RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_absolute_x = new NorsanexText(mpe_event, "Absolute X", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_absolute_x.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_absolute_toggle_x = false;
            radio_absolute_x.button.onClick.AddListener(delegate
            {
                // Flips the state and sprite before the loop reads radio_absolute_toggle_x.
                SwitchRadioAbsoluteX();
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        byte val = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6];
                        if (radio_absolute_toggle_x)
                        {
                            // Bit 1 is the absolute X flag; setting or clearing it leaves the
                            // range and other flags untouched.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val | (0x02));
                        }
                        else
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val & (~0x02));
                        }
                    }
                }
                mapper.Save();
            });
            radio_absolute_y = new NorsanexButton(mpe_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_absolute_y.rect, 0.75f, RallaNixBottomPanel.CHECK_Y + 0.045f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_absolute_y = new NorsanexText(mpe_event, "Absolute Y", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_absolute_y.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.045f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_absolute_toggle_y = false;
            radio_absolute_y.button.onClick.AddListener(delegate
            {
                // As with the other toggles, flipped first so the loop writes the new state.
                SwitchRadioAbsoluteY();
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    for (int i = 0; i < select_list.Count; i++)
                    {
                        byte val = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6];
                        if (radio_absolute_toggle_y)
                        {
                            // Bit 2 is the absolute Y flag.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val | (0x04));
                        }
                        else
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 6] = (byte)(val & (~0x04));
                        }
                    }
                }
                mapper.Save();
            });
            radio_led = new NorsanexButton(mpe_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.75f, RallaNixBottomPanel.CHECK_Y + 0.075f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_led = new NorsanexText(mpe_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.075f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_led_toggle = false;
            // Unlike the other toggles, this one does not walk the selection; it passes the new
            // state straight to mapper.ToggleLED.
            radio_led.button.onClick.AddListener(delegate
            {
                SwitchRadioLED();
                // radio_led_toggle already holds the flipped value here because SwitchRadioLED ran
                // first.
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });
        }

        /// <summary>
        /// The sprite is chosen from the old state and the bool is flipped afterwards, so a call
        /// from false shows the on sprite and leaves the toggle true.
        /// </summary>
        public void SwitchRadioBits()
        {
            if (!radio_bits_toggle)
            {
                radio_bits.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_bits.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_bits_toggle = !radio_bits_toggle;
        }

        /// <summary>
        /// Same flip pattern as SwitchRadioBits, for the absolute X toggle.
        /// </summary>
        public void SwitchRadioAbsoluteX()
        {
            if (!radio_absolute_toggle_x)
            {
                radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_absolute_toggle_x = !radio_absolute_toggle_x;
        }

        /// <summary>
        /// Same flip pattern, for the absolute Y toggle.
        /// </summary>
        public void SwitchRadioAbsoluteY()
        {
            if (!radio_absolute_toggle_y)
            {
                radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_absolute_toggle_y = !radio_absolute_toggle_y;
        }

        /// <summary>
        /// Same flip pattern, for the LED toggle; the caller passes the new state on to the mapper.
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
        /// Loads stored zone values into the controls. Dropdown arguments are option indexes in the
        /// same encodings the listeners write; settings is the packed column 6 byte; led is treated
        /// as a flag; thres is matched against threshold_vals.
        /// </summary>
        public void SetValues(int note_val, int x_val, int y_val, int aftertouch_val, int settings, int led, int thres)
        {
            // Raised before any dropdown value is set, because each set fires onValueChanged and
            // would otherwise write back to the selection and save.
            changing = true;
            note.dropdown.value = note_val;
            x_dropdown.dropdown.value = x_val;
            y_dropdown.dropdown.value = y_val;
            aftertouch.dropdown.value = aftertouch_val;
            // Toggles are set from the flag bits directly rather than through the Switch methods,
            // which would flip the loaded state.
            radio_bits_toggle = (settings & 0x01) > 0;
            radio_absolute_toggle_x = (settings & 0x02) > 0;
            radio_absolute_toggle_y = (settings & 0x04) > 0;
            // Bit 7 tells whether a range was ever stored. For 0xA5, bit 7 is set and (0xA5 &
            // 0x70) >> 4 = 2, giving 130 mm; with bit 7 clear the range shows index 0.
            if ((settings & 0x80) > 0)
            {
                range.dropdown.value = (settings & 0x70)>>4;
            }
            else
            {
                range.dropdown.value = 0;
            }
            // Picks the first index whose threshold_vals entry is at least thres; if no entry
            // qualifies, the loop ends without a match and the dropdown keeps its previous value.
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; i++)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }
            // Any positive led value counts as on.
            radio_led_toggle = led > 0;
            // Sprites are refreshed here to match the bools just loaded, since those bools were
            // set without the Switch methods.
            if (radio_bits_toggle)
            {
                radio_bits.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_bits.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_absolute_toggle_x)
            {
                radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_absolute_x.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_absolute_toggle_y)
            {
                radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_absolute_y.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            // Lowered only after every control is set, so later user changes reach the map again.
            changing = false;
        }

        /// <summary>
        /// Fits the controls into a centred area with a 4.48:1 width-to-height ratio inside the
        /// panel, then sizes every rect and font from that area's width.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // The margin is 1/64 of the panel width and applies on both axes unless one axis needs
            // more padding.
            float margin = panel_width / 64;
            float adjust_x = margin;
            float adjust_y = margin;
            // If the area inside the margins is wider than 4.48:1, horizontal padding grows to
            // centre a 4.48:1 area; otherwise vertical padding grows. For a 1280 by 200 panel:
            // margin 20, ratio 1240/160 = 7.75, so adjust_x = (1280 - 160 * 4.48) / 2 = 281.6.
            if ((panel_width - 2 * margin) / (panel_height - 2 * margin) > 4.48f)
            {
                adjust_x = (panel_width - (panel_height - 2 * margin) * 4.48f) / 2;
            }
            else
            {
                // For a 1000 by 400 panel: margin 15.625, ratio 968.75/368.75 is about 2.63, so
                // adjust_y = (400 - 968.75/4.48) / 2, about 91.9.
                adjust_y = (panel_height - (panel_width - 2 * margin) / 4.48f) / 2;
            }
            // unit is the width of the fitted area: 716.8 in the 1280 by 200 example, 968.75 in
            // the 1000 by 400 one. Font sizes and list row heights are scaled by it.
            float unit = panel_width - 2 * adjust_x;

            // Note
            RallaNixUtil.SetRectTransform(note.dropdown.GetComponent<RectTransform>(), note.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            // Caption and list item text share the control's font scale, truncated to whole
            // points.
            note.dropdown.itemText.fontSize = (int)(note.font_scale * unit);
            note.dropdown.captionText.fontSize = (int)(note.font_scale * unit);
            // The Toggle inside the dropdown template is the row copied for each option when the
            // list opens.
            Toggle template = note.dropdown.template.GetComponentInChildren<Toggle>();
            // Each list row is made as tall as the closed dropdown; only the height comes from the
            // layout, and the x part of sizeDelta is zeroed.
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(note.rect.height * unit));
            // The row's parent gets the same height, so a row fills it.
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(note.rect.height * unit));

            // X
            RallaNixUtil.SetRectTransform(x_dropdown.dropdown.GetComponent<RectTransform>(), x_dropdown.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            x_dropdown.dropdown.itemText.fontSize = (int)(x_dropdown.font_scale * unit);
            x_dropdown.dropdown.captionText.fontSize = (int)(x_dropdown.font_scale * unit);
            template = x_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(x_dropdown.rect.height * unit));
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(x_dropdown.rect.height * unit));

            // Y
            RallaNixUtil.SetRectTransform(y_dropdown.dropdown.GetComponent<RectTransform>(), y_dropdown.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            y_dropdown.dropdown.itemText.fontSize = (int)(y_dropdown.font_scale * unit);
            y_dropdown.dropdown.captionText.fontSize = (int)(y_dropdown.font_scale * unit);
            template = y_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(y_dropdown.rect.height * unit));
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(y_dropdown.rect.height * unit));

            // Pressure
            RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale * unit);
            aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale * unit);
            template = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * unit));
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height * unit));

            // Range
            RallaNixUtil.SetRectTransform(range.dropdown.GetComponent<RectTransform>(), range.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            range.dropdown.itemText.fontSize = (int)(range.font_scale * unit);
            range.dropdown.captionText.fontSize = (int)(range.font_scale * unit);
            template = range.dropdown.template.GetComponentInChildren<Toggle>();
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(range.rect.height * unit));
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(range.rect.height * unit));

            // Threshold
            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * unit);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * unit);
            template = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            template.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * unit));
            template.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * unit));
            
            // Labels
            RallaNixUtil.SetRectTransform(text_note.text.GetComponent<RectTransform>(), text_note.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_note.text.fontSize = (int)(text_note.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_x.text.GetComponent<RectTransform>(), text_x.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_x.text.fontSize = (int)(text_x.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_y.text.GetComponent<RectTransform>(), text_y.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_y.text.fontSize = (int)(text_y.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_range.text.GetComponent<RectTransform>(), text_range.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_range.text.fontSize = (int)(text_range.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * unit);

            // Toggle buttons get a rect but no font size, since their captions are the separate
            // labels sized below.
            RallaNixUtil.SetRectTransform(radio_bits.button.GetComponent<RectTransform>(), radio_bits.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            RallaNixUtil.SetRectTransform(radio_absolute_x.button.GetComponent<RectTransform>(), radio_absolute_x.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            RallaNixUtil.SetRectTransform(radio_absolute_y.button.GetComponent<RectTransform>(), radio_absolute_y.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            RallaNixUtil.SetRectTransform(text_bits.text.GetComponent<RectTransform>(), text_bits.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_bits.text.fontSize = (int)(text_bits.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_absolute_x.text.GetComponent<RectTransform>(), text_absolute_x.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_absolute_x.text.fontSize = (int)(text_absolute_x.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_absolute_y.text.GetComponent<RectTransform>(), text_absolute_y.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_absolute_y.text.fontSize = (int)(text_absolute_y.font_scale * unit);

            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - 2 * adjust_x, panel_height - 2 * adjust_y, 0f);
            text_led.text.fontSize = (int)(text_led.font_scale * unit);
        }

        /// <summary>
        /// Shows or hides the whole group through its parent object.
        /// </summary>
        public void SetActive(bool active)
        {
            mpe_event.SetActive(active);
            // Selecting only on show gives the X dropdown UI focus each time the panel appears.
            if(active)
            {
                x_dropdown.dropdown.Select();
            }
        }

    }
}

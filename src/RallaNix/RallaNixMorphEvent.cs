/*
 * Builds a settings panel of dropdowns and radio buttons that edits one row of the byte table from
 * mapper.GetNorsanexDevices().GetSettings(), chosen at click time by mapper.GetCurrentMorph(). The
 * constructor creates every control under one root GameObject. It wires listeners that write the
 * chosen index or flag into fixed columns of that row and then call mapper.SetMapChanged().
 * SetValues pushes stored values back into the controls, SetTransform sizes everything to the
 * panel in pixels, and SetActive shows or hides the whole group. Columns 6 and 7 are shared bit
 * fields, so those listeners mask in only their own bits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    // Helper class to create the norsanex morph event functions
    public class RallaNixMorphEvent
    {
        /// <summary>
        /// Supplies prefabs, fonts, check sprites, the settings table and the current morph index;
        /// listeners query it each time they fire, so switching morphs needs no rewiring.
        /// </summary>
        private RallaNixMapper mapper;

        /// <summary>
        /// Root of every control built below; SetActive toggles only this object, which hides or
        /// shows all children together.
        /// </summary>
        private GameObject morph_event;
        private NorsanexDropdown os;
        private NorsanexText text_os;

        private NorsanexDropdown mpe_start;
        private NorsanexText text_mpe_start;

        private NorsanexDropdown mpe_end;
        private NorsanexText text_mpe_end;

        private NorsanexDropdown keyboard_layout;
        private NorsanexText text_keyboard;

        private NorsanexDropdown range;
        private NorsanexText text_range;
        private NorsanexDropdown round;
        private NorsanexText text_round;

        private NorsanexText text_defaults;

        private NorsanexButton radio_pressure;
        private NorsanexText text_pressure;
        /// <summary>
        /// Holds the pressure box's checked state; the button's sprite only displays it, and the
        /// Switch methods and SetValues keep the two in step.
        /// </summary>
        private bool radio_pressure_toggle;

        private NorsanexButton radio_xy;
        private NorsanexText text_xy;
        private bool radio_xy_toggle;



        private NorsanexButton radio_slide_out;
        private NorsanexText text_slide_out;
        /// <summary>
        /// Tracks bit 5 of settings column 7 rather than a whole byte, unlike the pressure and X/Y
        /// flags.
        /// </summary>
        private bool radio_slide_out_toggle;



        /// <summary>
        /// Rects are panel-relative fractions, not pixels: columns begin at 0.06, 0.28, 0.5 and
        /// 0.75 (radio labels at 0.78), and a second row sits 0.07 lower. SetTransform converts
        /// them later. Each listener is attached only after its default selection is assigned, so
        /// building the panel writes nothing into the settings table.
        /// </summary>
        public RallaNixMorphEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;
            morph_event = new GameObject("Keyboard Event");
            // Parenting to the inspector makes the group follow the inspector's transform and
            // active state.
            morph_event.transform.SetParent(inspector.transform);

            os = new NorsanexDropdown(morph_event, "Operating System", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(os.rect, 0.06f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            os.dropdown.options.Add(new Dropdown.OptionData("Windows"));
            os.dropdown.options.Add(new Dropdown.OptionData("macOS"));
            // Unity's Dropdown value setter ignores an assignment equal to the current value, so
            // stepping to another index first forces the final assignment to take effect and
            // refresh the caption; no listener exists yet to receive either change.
            os.dropdown.value = 1; // trick to get around default setting not calling the event listener
            os.dropdown.value = 0;
            // Every listener follows this pattern: fetch the table, skip the write when the
            // current morph index is not below the row count, store the value, then flag the map
            // as changed. Column 0 holds the OS index, 0 for Windows and 1 for macOS.
            os.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    db[mapper.GetCurrentMorph(), 0] = (byte)os.dropdown.value;
                    mapper.SetMapChanged();
                }
            });
            text_os = new NorsanexText(morph_event, "Keyboard Modifiers", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_os.rect, 0.06f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            mpe_start = new NorsanexDropdown(morph_event, "MPE Start", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(mpe_start.rect, 0.28f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // The stored value is the zero-based option index, so "Channel 1" is 0 and the default
            // "Channel 2" chosen below is 1.
            for (int i = 0; i < 16; i++)
            {
                mpe_start.dropdown.options.Add(new Dropdown.OptionData("Channel " + (i + 1)));
            }
            mpe_start.dropdown.value = 0; // trick to get around default setting not calling the event listener
            mpe_start.dropdown.value = 1;
            mpe_start.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    // Column 2 holds the MPE start index; picking "Channel 10" stores 9.
                    db[mapper.GetCurrentMorph(), 2] = (byte)(mpe_start.dropdown.value);
                    mapper.SetMapChanged();
                }
            });
            text_mpe_start = new NorsanexText(morph_event, "MPE Channel Start", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_mpe_start.rect, 0.28f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            mpe_end = new NorsanexDropdown(morph_event, "MPE End", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(mpe_end.rect, 0.28f, RallaNixBottomPanel.INPUT_Y + 0.07f, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < 16; i++)
            {
                mpe_end.dropdown.options.Add(new Dropdown.OptionData("Channel " + (i + 1)));
            }
            mpe_end.dropdown.value = 1; // trick to get around default setting not calling the event listener
            // Index 15 is the last of the 16 options, "Channel 16"; index 1 is only the
            // intermediate step for the setter.
            mpe_end.dropdown.value = 15;
            mpe_end.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    // Column 3 holds the MPE end index, using the same zero-based numbering as the
                    // start column.
                    db[mapper.GetCurrentMorph(), 3] = (byte)(mpe_end.dropdown.value);
                    mapper.SetMapChanged();
                }
            });
            text_mpe_end = new NorsanexText(morph_event, "MPE Channel End", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_mpe_end.rect, 0.28f, RallaNixBottomPanel.TEXT_Y + 0.07f, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            text_keyboard = new NorsanexText(morph_event, "OS Keyboard Layout", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_keyboard.rect, 0.06f, RallaNixBottomPanel.TEXT_Y + 0.07f, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);
            keyboard_layout = new NorsanexDropdown(morph_event, "OS Keyboard Layout", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED); 
            RallaNixUtil.SetRect(keyboard_layout.rect, 0.06f, RallaNixBottomPanel.INPUT_Y + 0.07f, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Stored index is 0 for QWERTY, 1 for AZERTY and 2 for Dvorak.
            keyboard_layout.dropdown.options.Add(new Dropdown.OptionData("QWERTY"));
            keyboard_layout.dropdown.options.Add(new Dropdown.OptionData("AZERTY"));
            keyboard_layout.dropdown.options.Add(new Dropdown.OptionData("Dvorak"));
            keyboard_layout.dropdown.value = 1; // trick to get around default setting not calling the event listener
            keyboard_layout.dropdown.value = 0;
            keyboard_layout.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    // Layout goes in column 1 although its control is built after the MPE
                    // controls; the column order is fixed by the table, not by creation order.
                    db[mapper.GetCurrentMorph(), 1] = (byte)keyboard_layout.dropdown.value;
                    mapper.SetMapChanged();
                }
            });

            range = new NorsanexDropdown(morph_event, "Range", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(range.rect, 0.5f, RallaNixBottomPanel.INPUT_Y + 0.07f, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Six options, indices 0 to 5, all fit in the low nibble of column 7 where the
            // listener stores them; index 5 is "No Pitch Bend".
            range.dropdown.options.Add(new Dropdown.OptionData("29 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("58 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("115 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("230 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("460 mm"));
            range.dropdown.options.Add(new Dropdown.OptionData("No Pitch Bend"));
            range.dropdown.value = 1; // trick to get around default setting not calling the event listener
            range.dropdown.value = 0; // default 29 mm
            range.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    // Setting bit 4 marks that a range was chosen; SetValues reads the low nibble
                    // only when this bit is set and otherwise falls back to index 0.
                    db[mapper.GetCurrentMorph(), 7] |= (1 << 4);
                    // Keeps the high nibble (bit 4 just set, plus the slide-out bit 5) and
                    // replaces the low nibble: a byte of 0x20 with index 3 becomes 0x30 after the
                    // OR, then 0x30 + 3 = 0x33.
                    db[mapper.GetCurrentMorph(), 7] = (byte)((db[mapper.GetCurrentMorph(), 7] & 0xF0) + range.dropdown.value);
                    mapper.SetMapChanged();
                }
            });
            text_range = new NorsanexText(morph_event, "MIDI Pitch Bend Range", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_range.rect, 0.5f, RallaNixBottomPanel.TEXT_Y + 0.07f, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            round = new NorsanexDropdown(morph_event, "Round", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(round.rect, 0.5f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            round.dropdown.options.Add(new Dropdown.OptionData("None"));
            round.dropdown.options.Add(new Dropdown.OptionData("Jump"));
            round.dropdown.options.Add(new Dropdown.OptionData("Smooth"));
            round.dropdown.options.Add(new Dropdown.OptionData("Gravity"));
            round.dropdown.value = 1; // trick to get around default setting not calling the event listener
            round.dropdown.value = 0; // default none
            round.dropdown.onValueChanged.AddListener(delegate {
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    // Round occupies the high nibble of column 6 and the low nibble is kept: a
                    // byte of 0x05 with "Gravity" (3) becomes 0x05 + 0x30 = 0x35. SetValues reads
                    // it back with a 4-bit shift.
                    db[mapper.GetCurrentMorph(), 6] = (byte)((db[mapper.GetCurrentMorph(), 6] & 0x0F) + (round.dropdown.value << 4));
                    mapper.SetMapChanged();
                }
            });
            text_round = new NorsanexText(morph_event, "MPE Pitch Round", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_round.rect, 0.5f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

            text_defaults = new NorsanexText(morph_event, "MIDI and MPE Defaults", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_defaults.rect, 0.75f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);

            // Radio buttons are plain Buttons that show their checked look by swapping
            // overrideSprite; the bool field beside each one holds the actual state.
            radio_pressure = new NorsanexButton(morph_event, "Pressure/Velocity On", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_pressure.rect, 0.75f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_pressure = new NorsanexText(morph_event, "Pressure/Velocity On", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_pressure.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_pressure_toggle = false;
            radio_pressure.button.onClick.AddListener(delegate {
                // Switching before the write means the stored value is the new state: clicking an
                // unchecked box checks it and puts 1 in column 4.
                SwitchRadioPressure();
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    if (radio_pressure_toggle == true)
                    {
                        db[mapper.GetCurrentMorph(), 4] = 1;
                    }
                    else
                    {
                        db[mapper.GetCurrentMorph(), 4] = 0;
                    }
                    mapper.SetMapChanged();
                }
            });

            radio_xy = new NorsanexButton(morph_event, "X/Y/Pitch Bend On", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_xy.rect, 0.75f, RallaNixBottomPanel.CHECK_Y + 0.035f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_xy = new NorsanexText(morph_event, "X/Y/Pitch Bend On", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_xy.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.035f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_xy_toggle = false;
            radio_xy.button.onClick.AddListener(delegate {
                // Same order as pressure; column 5 receives 1 when checked and 0 when cleared.
                SwitchRadioXY();
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    if (radio_xy_toggle == true)
                    {
                        db[mapper.GetCurrentMorph(), 5] = 1;
                    }
                    else
                    {
                        db[mapper.GetCurrentMorph(), 5] = 0;
                    }
                    mapper.SetMapChanged();
                }
            });

            radio_slide_out = new NorsanexButton(morph_event, "LEDs", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_slide_out.rect, 0.75f, RallaNixBottomPanel.CHECK_Y + 0.07f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_slide_out = new NorsanexText(morph_event, "Slide Out of Areas", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_slide_out.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.07f, RallaNixBottomPanel.TEXT_WIDTH_RADIO, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_slide_out_toggle = false;
            radio_slide_out.button.onClick.AddListener(delegate {
                SwitchRadioSlideOut();
                byte[,] db = mapper.GetNorsanexDevices().GetSettings();
                int morph_id = mapper.GetCurrentMorph();
                if (morph_id < db.GetLength(0))
                {
                    if (radio_slide_out_toggle == true)
                    {
                        // Only bit 5 (0x20) of column 7 belongs to this box: OR sets it, and AND
                        // with 0xDF, its complement, clears it, leaving the range nibble and bit 4
                        // untouched.
                        db[mapper.GetCurrentMorph(), 7] |= (1 << 5);
                    }
                    else
                    {
                        db[mapper.GetCurrentMorph(), 7] &= 0xDF;
                    }
                    mapper.SetMapChanged();
                }
            });
        }

        /// <summary>
        /// Picks the sprite for the state about to be entered, then flips the flag, so two calls
        /// restore both. It never touches the settings table; only the click listener writes.
        /// </summary>
        public void SwitchRadioPressure()
        {
            if (radio_pressure_toggle == false)
            {
                radio_pressure.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_pressure.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_pressure_toggle = !radio_pressure_toggle;
        }

        /// <summary>
        /// Works like SwitchRadioPressure, for the X/Y box.
        /// </summary>
        public void SwitchRadioXY()
        {
            if (radio_xy_toggle == false)
            {
                radio_xy.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_xy.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_xy_toggle = !radio_xy_toggle;
        }

        /// <summary>
        /// Works like SwitchRadioPressure, for the slide-out box.
        /// </summary>
        public void SwitchRadioSlideOut()
        {
            if (radio_slide_out_toggle == false)
            {
                radio_slide_out.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_slide_out.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_slide_out_toggle = !radio_slide_out_toggle;
        }

        /// <summary>
        /// Loads a morph's stored settings into the controls. Dropdown assignments that change the
        /// selection raise onValueChanged, which writes the same values back into the current
        /// morph's row and calls SetMapChanged. Radio flags and sprites are set directly and fire
        /// nothing. round_val and range_val are raw bytes decoded with the layouts the listeners
        /// write.
        /// </summary>
        public void SetValues(int os_val, int mpe_start_val, int mpe_end_val, int keyboard_layout_val, int pressure_val, int xy_val, int round_val, int range_val)
        {
            os.dropdown.value = os_val;
            mpe_start.dropdown.value = mpe_start_val;
            mpe_end.dropdown.value = mpe_end_val;
            keyboard_layout.dropdown.value = keyboard_layout_val;

            radio_pressure_toggle = pressure_val > 0;
            radio_xy_toggle = xy_val > 0;
            // For a range_val of 0x33, bit 4 is set, so the index is 3, "230 mm", and bit 5 is
            // set, so the slide-out box is checked. For 0x03, bit 4 is clear and the range falls
            // back to index 0.
            if ((range_val & (1 << 4)) > 0)
            {
                range.dropdown.value = (range_val & 15);
            }
            else
            {
                range.dropdown.value = 0;
            }
            // Takes only the high nibble: a round_val of 0x35 gives 3, "Gravity", and the low 5 is
            // ignored.
            round.dropdown.value = ((round_val >> 4) & 15);
            // The slide-out flag comes from range_val because it shares column 7 with the range
            // nibble.
            radio_slide_out_toggle = (range_val & (1 << 5)) > 0;

            // Sprites are refreshed here because the flags above were assigned directly, bypassing
            // the Switch methods that normally swap them.
            if (radio_pressure_toggle == true)
            {
                radio_pressure.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_pressure.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_xy_toggle == true)
            {
                radio_xy.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_xy.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_slide_out_toggle == true)
            {
                radio_slide_out.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else
            {
                radio_slide_out.button.image.overrideSprite = mapper.GetCheckOff();
            }
        }

        /// <summary>
        /// Fits a content area with a 4.48:1 width-to-height ratio, centred in the panel. It then
        /// lays out each control from its fractional rect within that area and scales fonts and
        /// dropdown row heights by the content width.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // The margin is 1/64 of the panel width on each side. Whichever dimension has room
            // beyond the 4.48 ratio gets the extra padding, so the content area keeps that ratio.
            float margin = panel_width / 64.0f;
            float x_space = margin;
            float y_space = margin;
            if ((panel_width - 2 * margin) / (panel_height - 2 * margin) > 4.48f)
            {
                // Too wide: for 1280x200 the margin is 20 and the inner area is 1240x160. Since
                // 1240/160 = 7.75 > 4.48, x_space = (1280 - 160*4.48)/2 = 281.6, and the content
                // is 716.8x160, exactly 4.48:1.
                x_space = (panel_width - (panel_height - 2 * margin) * 4.48f) / 2.0f;
            }
            else
            {
                // Too tall: for 640x400 the margin is 10 and 620/380 is below 4.48, so y_space =
                // (400 - 620/4.48)/2, about 130.8, and the content is 620 by about 138.4.
                y_space = (panel_height - (panel_width - 2 * margin) / 4.48f) / 2.0f;
            }
            // This is the content width also passed to every SetRectTransform call. Font sizes are
            // font_scale times it, truncated to int; a scale of 0.02 at 716.8 would give 14.
            float new_width = panel_width - x_space * 2;
            RallaNixUtil.SetRectTransform(os.dropdown.GetComponent<RectTransform>(), os.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            os.dropdown.itemText.fontSize = (int)(os.font_scale * new_width);
            os.dropdown.captionText.fontSize = (int)(os.font_scale * new_width);
            // The open list is built from the template, so sizing the template's first Toggle item
            // and its parent to the control's pixel height makes list rows as tall as the closed
            // dropdown; the same three steps repeat for each dropdown below.
            Toggle tog = os.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(os.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(os.rect.height * new_width));
            RallaNixUtil.SetRectTransform(mpe_start.dropdown.GetComponent<RectTransform>(), mpe_start.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            mpe_start.dropdown.itemText.fontSize = (int)(mpe_start.font_scale * new_width);
            mpe_start.dropdown.captionText.fontSize = (int)(mpe_start.font_scale * new_width);
            tog = mpe_start.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(mpe_start.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(mpe_start.rect.height * new_width));
            RallaNixUtil.SetRectTransform(mpe_end.dropdown.GetComponent<RectTransform>(), mpe_end.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            mpe_end.dropdown.itemText.fontSize = (int)(mpe_end.font_scale * new_width);
            mpe_end.dropdown.captionText.fontSize = (int)(mpe_end.font_scale * new_width);
            tog = mpe_end.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(mpe_end.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(mpe_end.rect.height * new_width));
            RallaNixUtil.SetRectTransform(keyboard_layout.dropdown.GetComponent<RectTransform>(), keyboard_layout.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            keyboard_layout.dropdown.itemText.fontSize = (int)(keyboard_layout.font_scale * new_width);
            keyboard_layout.dropdown.captionText.fontSize = (int)(keyboard_layout.font_scale * new_width);
            tog = keyboard_layout.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keyboard_layout.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keyboard_layout.rect.height * new_width));
            // Text labels need only their rect and font size; they have no template to adjust.
            RallaNixUtil.SetRectTransform(text_os.text.GetComponent<RectTransform>(), text_os.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_os.text.fontSize = (int)(text_os.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_mpe_start.text.GetComponent<RectTransform>(), text_mpe_start.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_mpe_start.text.fontSize = (int)(text_mpe_start.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_mpe_end.text.GetComponent<RectTransform>(), text_mpe_end.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_mpe_end.text.fontSize = (int)(text_mpe_end.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_keyboard.text.GetComponent<RectTransform>(), text_keyboard.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_keyboard.text.fontSize = (int)(text_keyboard.font_scale * new_width);
            RallaNixUtil.SetRectTransform(range.dropdown.GetComponent<RectTransform>(), range.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            range.dropdown.itemText.fontSize = (int)(range.font_scale * new_width);
            range.dropdown.captionText.fontSize = (int)(range.font_scale * new_width);
            tog = range.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(range.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(range.rect.height * new_width));
            RallaNixUtil.SetRectTransform(text_range.text.GetComponent<RectTransform>(), text_range.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_range.text.fontSize = (int)(text_range.font_scale * new_width);
            RallaNixUtil.SetRectTransform(round.dropdown.GetComponent<RectTransform>(), round.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            round.dropdown.itemText.fontSize = (int)(round.font_scale * new_width);
            round.dropdown.captionText.fontSize = (int)(round.font_scale * new_width);
            tog = round.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(round.rect.height * new_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(round.rect.height * new_width));
            RallaNixUtil.SetRectTransform(text_round.text.GetComponent<RectTransform>(), text_round.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_round.text.fontSize = (int)(text_round.font_scale * new_width);
            // Radio buttons get a rect only; they carry no font to scale.
            RallaNixUtil.SetRectTransform(radio_pressure.button.GetComponent<RectTransform>(), radio_pressure.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            RallaNixUtil.SetRectTransform(radio_xy.button.GetComponent<RectTransform>(), radio_xy.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            RallaNixUtil.SetRectTransform(radio_slide_out.button.GetComponent<RectTransform>(), radio_slide_out.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            RallaNixUtil.SetRectTransform(text_defaults.text.GetComponent<RectTransform>(), text_defaults.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_defaults.text.fontSize = (int)(text_defaults.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_pressure.text.GetComponent<RectTransform>(), text_pressure.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_pressure.text.fontSize = (int)(text_pressure.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_xy.text.GetComponent<RectTransform>(), text_xy.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_xy.text.fontSize = (int)(text_xy.font_scale * new_width);
            RallaNixUtil.SetRectTransform(text_slide_out.text.GetComponent<RectTransform>(), text_slide_out.rect, panel_width - x_space * 2, panel_height - y_space * 2);
            text_slide_out.text.fontSize = (int)(text_slide_out.font_scale * new_width);
        }

        /// <summary>
        /// Shows or hides every control through the root object. When showing, Select makes the MPE
        /// start dropdown the UI's selected element, so keyboard or controller navigation starts
        /// there.
        /// </summary>
        public void SetActive(bool active)
        {
            morph_event.SetActive(active);
            if(active)
            {
                mpe_start.dropdown.Select();
            }
        }
    }
}

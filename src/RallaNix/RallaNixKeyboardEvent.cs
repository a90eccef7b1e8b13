using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RallaNix
{
    public class RallaNixKeyboardEvent
    {

        //This class handles the keyboard event panel;

        // Setup by RallaNixMapper
        private RallaNixMapper mapper;

        // Panel game object
        private GameObject keyboard_event;

        // Panel elements
        private NorsanexDropdown keycode;
        private NorsanexText text_keycode;

        private NorsanexDropdown keycode_fn;
        private NorsanexText text_keycode_fn;

        private NorsanexButton radio_ctrl;
        private NorsanexText text_ctrl;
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

        private bool changing;
        
        // Constructor, passed mapper and inspector game objects
        // Create all panel elements as children of the inspector object for the panel
        public RallaNixKeyboardEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;
            keyboard_event = new GameObject("Keyboard Event");
            keyboard_event.transform.SetParent(inspector.transform);
            
            // Key code
            keycode = new NorsanexDropdown(keyboard_event, "Key", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(keycode.rect, 0.08f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // Keycode dropdown options: text is column 3 (second dimension) of the map array
            for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
            {
                keycode.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, 3] + " (" + i + ")"));
            }
            // Default everything to the 0 index
            keycode.dropdown.value = 1;
            keycode.dropdown.value = 0;
            // Column 2 of the selected keys' map values holds the key code, stored as the dropdown
            // index cast to a byte. An index above 255 would wrap when cast.
            keycode.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                // Absorb any interface changes from within this class initiated by a change from outside
                if (!changing)
                {
                    // Currently selected keys
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    // Only do anything if there is a key selection active
                    if (selected != null && selected.Count > 0)
                    {
                        // Only create a map change if multiple keys are selected
                        if (selected.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        // Update all selected keys the same
                        for (int i = 0; i < selected.Count; i++)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 2] = (byte)keycode.dropdown.value;
                        }
                    }
                    // Save the configuration
                    mapper.Save();
                }
            });

            // Key code
            text_keycode = new NorsanexText(keyboard_event, "Key", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_keycode.rect, 0.08f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            // FN key code
            keycode_fn = new NorsanexDropdown(keyboard_event, "FN Key", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(keycode_fn.rect, 0.3f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            // FN key dropdown options: text is column 3 (second dimension) of the map array
            for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
            {
                keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, 3] + " (" + i + ")"));
            }
            // Default everything to the 0 index
            keycode_fn.dropdown.value = 1;
            keycode_fn.dropdown.value = 0;
            // Same flow as the key code dropdown, but it writes column 3 of the map values, which
            // holds the function-layer key code.
            keycode_fn.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                // Absorb any interface changes from within this class initiated by a change from outside
                if (!changing)
                {
                    // Currently selected keys
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    // Only do anything if there is a key selection active
                    if (selected != null && selected.Count > 0)
                    {
                        // Only create a map change if multiple keys are selected
                        if (selected.Count > 1)
                        {
                            mapper.SwitchButtonEvent();
                        }
                        // Update all selected keys the same
                        for (int i = 0; i < selected.Count; i++)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 3] = (byte)keycode_fn.dropdown.value;
                        }
                    }
                    // Save the configuration
                    mapper.Save();
                }
            });

            // FN key
            text_keycode_fn = new NorsanexText(keyboard_event, "FN Key", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_keycode_fn.rect, 0.3f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            // UI Object: Radio Button Keycode Modifier Control
            radio_ctrl = new NorsanexButton(keyboard_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_ctrl.rect, 0.525f, RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            // Default Ctrl
            text_ctrl = new NorsanexText(keyboard_event, "Ctrl", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_ctrl.rect, 0.555f, RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_ctrl_toggle = false;
            // SwitchRadioCtrl flips radio_ctrl_toggle first, so the branch below reads the new
            // state. Moving the toggle after the loop would invert every write.
            radio_ctrl.button.onClick.AddListener(delegate ()
            {
                // Toggle the radio button
                SwitchRadioCtrl();

                // Currently selected keys
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                // Only do anything if there is a key selection active
                if (selected != null && selected.Count > 0)
                {
                    // Only create a map change if multiple keys are selected
                    if (selected.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    // Update all selected keys the same
                    for (int i = 0; i < selected.Count; i++)
                    {
                        // Column 4 is a bit field of modifiers: bit 0 Ctrl, bit 1 Shift, bit 2
                        // Alt, bit 3 Win/GUI. Each key's own byte is read, so only one bit is
                        // changed and the other modifiers on that key are kept.
                        byte modifier = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4];
                        // Read the current value of the modifier to combine the modifiers correctly
                        if (radio_ctrl_toggle)
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier | 1 << 0);
                        }
                        else
                        {
                            // Clearing masks with 0x0F, so the upper four bits are also zeroed
                            // whenever a modifier is switched off. For example, 0x1B with Ctrl off
                            // becomes 0x0A.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier & 0x0F & ~(1 << 0));
                        }
                    }
                }
                // Save the configuration
                mapper.Save();
            });

            // UI Object: Radio Button Keycode Modifier Alt
            radio_alt = new NorsanexButton(keyboard_event, "Morph Radio Alt", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_alt.rect, 0.525f, RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            // Default Alt
            text_alt = new NorsanexText(keyboard_event, "Alt", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_alt.rect, 0.555f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_alt_toggle = false;
            radio_alt.button.onClick.AddListener(delegate ()
            {
                // Toggle the radio button
                SwitchRadioAlt();

                // Currently selected keys
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                // Only do anything if there is a key selection active
                if (selected != null && selected.Count > 0)
                {
                    // Only create a map change if multiple keys are selected
                    if (selected.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    // Update all selected keys the same
                    for (int i = 0; i < selected.Count; i++)
                    {
                        byte modifier = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4];
                        // Read the current value of the modifier to combine the modifiers correctly
                        if (radio_alt_toggle)
                        {
                            // Alt is bit 2, not bit 1. The order of the buttons on screen differs
                            // from the bit order, and SetValues decodes the same mapping.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier | 1 << 2);
                        }
                        else
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier & 0x0F & ~(1 << 2));
                        }
                    }
                }
                // Save the configuration
                mapper.Save();
            });

            // UI Object: Radio Button Keycode Modifier Shift
            radio_shift = new NorsanexButton(keyboard_event, "Morph Radio Shift", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_shift.rect, 0.61f, RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            // Default Shift
            text_shift = new NorsanexText(keyboard_event, "Shift", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_shift.rect, 0.64f, RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_shift_toggle = false;
            radio_shift.button.onClick.AddListener(delegate ()
            {
                // Toggle the radio button
                SwitchRadioShift();

                // Currently selected keys
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                // Only do anything if there is a key selection active
                if (selected != null && selected.Count > 0)
                {
                    // Only create a map change if multiple keys are selected
                    if (selected.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    // Update all selected keys the same
                    for (int i = 0; i < selected.Count; i++)
                    {
                        byte modifier = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4];
                        // Read the current value of the modifier to combine the modifiers correctly
                        if (radio_shift_toggle)
                        {
                            // Shift is bit 1.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier | 1 << 1);
                        }
                        else
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier & 0x0F & ~(1 << 1));
                        }
                    }
                }
                // Save the configuration
                mapper.Save();
            });

            // UI Object: Radio Button Keycode Modifier GUI
            radio_gui = new NorsanexButton(keyboard_event, "Morph Radio GUI", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_gui.rect, 0.61f, RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            // Default GUI
            text_gui = new NorsanexText(keyboard_event, "Win", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_gui.rect, 0.64f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_gui_toggle = false;
            radio_gui.button.onClick.AddListener(delegate ()
            {
                // Toggle the radio button
                SwitchRadioGUI();

                // Currently selected keys
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                // Only do anything if there is a key selection active
                if (selected != null && selected.Count > 0)
                {
                    // Only create a map change if multiple keys are selected
                    if (selected.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    // Update all selected keys the same
                    for (int i = 0; i < selected.Count; i++)
                    {
                        byte modifier = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4];
                        // Read the current value of the modifier to combine the modifiers correctly
                        if (radio_gui_toggle)
                        {
                            // The Win/GUI bit is 3. The same bit is labelled Cmd when the mapper
                            // reports a non-Windows keyboard.
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier | 1 << 3);
                        }
                        else
                        {
                            mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = (byte)(modifier & 0x0F & ~(1 << 3));
                        }
                    }
                }
                // Save the configuration
                mapper.Save();
            });

            // Threshold
            threshold = new NorsanexDropdown(keyboard_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect, 0.7f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH / 2, RallaNixBottomPanel.INPUT_HEIGHT);
            // Threshold dropdown options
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
            // Default everything to the 0 index
            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;
            // Skips the write while changing is set, so SetValues moving the index does not rewrite
            // the selected keys' thresholds.
            threshold.dropdown.onValueChanged.AddListener(delegate (int index)
            {
                if (changing)
                    return;
                // Currently selected keys
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                // Only do anything if there is a key selection active
                if (selected != null && selected.Count > 0)
                {
                    // Only create a map change if multiple keys are selected
                    if (selected.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }
                    // Update all selected keys the same
                    for (int i = 0; i < selected.Count; i++)
                    {
                        // Store the threshold value for the key
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected[i], 2] = (RallaNixMapper.threshold_vals[threshold.dropdown.value]);
                    }
                }
                // Save the configuration
                mapper.Save();
            });
            text_threshold = new NorsanexText(keyboard_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect, 0.7f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            // UI Object: Radio Button 
            radio_led = new NorsanexButton(keyboard_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.83f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            // Default LED
            text_led = new NorsanexText(keyboard_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.86f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_led_toggle = false;
            // The LED option is not written per selected key here. The new toggle state is handed
            // to the mapper, and SwitchRadioLED must run first so the new state is passed.
            radio_led.button.onClick.AddListener(delegate ()
            {
                // Toggle the radio button
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                // Save the configuration
                mapper.Save();
            });
        }

        // Incoming values from container panel to adjust transformations on sizes
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {

            // Fit the panel contents to the sensor aspect ratio
            // If there are sizing problems with the UI, try working from here first
            float margin = panel_width / 64f;
            float margin_x = margin;
            float margin_y = margin;
            // if the panel is too wide to match and min height, adjust for width
            if ((panel_width - (2 * margin)) / (panel_height - (2 * margin)) > 6.66f)
            {
                // Here the panel is too wide, so extra side margin centres a box that is 6.66
                // times the padded height. For example, a panel of 1280 by 200 gives margin 20.
                // The padded ratio is 1240/160 = 7.75, so margin_x = (1280 - 160*6.66)/2 =
                // 107.2.
                margin_x = (panel_width - ((panel_height - (2 * margin)) * 6.66f)) / 2f;
            } else
            {
                // adjust for height
                margin_y = (panel_height - ((panel_width - (2 * margin)) / 6.66f)) / 2f;
            }
            // Every font size and dropdown row height below is scaled by the content box's width.
            // In the 1280 by 200 example it is 1280 - 214.4 = 1065.6. The threshold and LED
            // elements are passed content_width directly, which is the same width the other
            // elements get.
            float content_width = panel_width - (margin_x * 2);

            // Each element gets the content box size, so its normalised rect set in the
            // constructor maps into the box and not the whole panel.
            RallaNixUtil.SetRectTransform(keycode.dropdown.GetComponent<RectTransform>(), keycode.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            // Set the font scale
            keycode.dropdown.itemText.fontSize = (int)(keycode.font_scale * content_width);
            keycode.dropdown.captionText.fontSize = (int)(keycode.font_scale * content_width);
            // Fixup the dropdown element heights
            Toggle toggle = keycode.dropdown.template.GetComponentInChildren<Toggle>();
            // The dropdown template's item row is sized from the element's normalised height times
            // content_width, so the list rows grow with the fonts. The row's parent gets the same height
            // too.
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keycode.rect.height * content_width));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keycode.rect.height * content_width));

            RallaNixUtil.SetRectTransform(keycode_fn.dropdown.GetComponent<RectTransform>(), keycode_fn.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            // Set the font scale
            keycode_fn.dropdown.itemText.fontSize = (int)(keycode_fn.font_scale * content_width);
            keycode_fn.dropdown.captionText.fontSize = (int)(keycode_fn.font_scale * content_width);
            // Fixup the dropdown element heights
            toggle = keycode_fn.dropdown.template.GetComponentInChildren<Toggle>();
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keycode_fn.rect.height * content_width));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(keycode_fn.rect.height * content_width));

            // UI Object: Radio Button Keycode Modifier Control
            RallaNixUtil.SetRectTransform(radio_ctrl.button.GetComponent<RectTransform>(), radio_ctrl.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            // UI Object: Radio Button Keycode Modifier Alt
            RallaNixUtil.SetRectTransform(radio_alt.button.GetComponent<RectTransform>(), radio_alt.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            // UI Object: Radio Button Keycode Modifier Shift
            RallaNixUtil.SetRectTransform(radio_shift.button.GetComponent<RectTransform>(), radio_shift.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            // UI Object: Radio Button Keycode Modifier GUI
            RallaNixUtil.SetRectTransform(radio_gui.button.GetComponent<RectTransform>(), radio_gui.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));

            // Key code
            RallaNixUtil.SetRectTransform(text_keycode.text.GetComponent<RectTransform>(), text_keycode.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_keycode.text.fontSize = (int)(text_keycode.font_scale * content_width);

            // FN key
            RallaNixUtil.SetRectTransform(text_keycode_fn.text.GetComponent<RectTransform>(), text_keycode_fn.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_keycode_fn.text.fontSize = (int)(text_keycode_fn.font_scale * content_width);

            // UI Object: Radio Button Keycode Modifier Control
            // Default Ctrl
            RallaNixUtil.SetRectTransform(text_ctrl.text.GetComponent<RectTransform>(), text_ctrl.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_ctrl.text.fontSize = (int)(text_ctrl.font_scale * content_width);
            // Default Alt
            RallaNixUtil.SetRectTransform(text_alt.text.GetComponent<RectTransform>(), text_alt.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_alt.text.fontSize = (int)(text_alt.font_scale * content_width);
            // Default Shift
            RallaNixUtil.SetRectTransform(text_shift.text.GetComponent<RectTransform>(), text_shift.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_shift.text.fontSize = (int)(text_shift.font_scale * content_width);
            // Default GUI
            RallaNixUtil.SetRectTransform(text_gui.text.GetComponent<RectTransform>(), text_gui.rect, panel_width - (margin_x * 2), panel_height - (margin_y * 2));
            text_gui.text.fontSize = (int)(text_gui.font_scale * content_width);

            // Threshold
            RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, content_width, panel_height - (margin_y * 2));
            // Set the font scale
            threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * content_width);
            threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * content_width);
            // Fixup the dropdown element heights
            toggle = threshold.dropdown.template.GetComponentInChildren<Toggle>();
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height * content_width));
            RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, content_width, panel_height - (margin_y * 2));
            text_threshold.text.fontSize = (int)(text_threshold.font_scale * content_width);
            // UI Object: Radio Button 
            RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, content_width, panel_height - (margin_y * 2));
            // Default LED
            RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, content_width, panel_height - (margin_y * 2));
            text_led.text.fontSize = (int)(text_led.font_scale * content_width);
           
        }

        // Called when mapper decides whether to display this panel or any of the prior ones
        public void SetActive(bool active)
        {
            keyboard_event.SetActive(active);
            // Activated panels get an extra helper to default everything up
            if (active)
            {
                // Absorb interface changes while repopulating
                changing = true;

                // Layout-specific labels for the keycode selections
                keycode.dropdown.options.Clear();
                keycode_fn.dropdown.options.Clear();
                byte keyboard_index = 3;
                switch (mapper.KeyboardLayout())
                {
                    // AZERTY
                    case 1:
                        keyboard_index = 7;
                        break;
                    // Dvorak
                    case 2:
                        keyboard_index = 11;
                        break;
                }
                // Repopulate the keycodes selections
                for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
                {
                    // Keycode dropdown options: text is the layout's column of the map array
                    keycode.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, keyboard_index] + " (" + i + ")"));
                    // FN key dropdown options: text is the layout's column of the map array
                    keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, keyboard_index]+ " (" + i + ")"));
                }
                // Default everything to the 0 index
                keycode.dropdown.value = 1;
                keycode.dropdown.value = 0;
                // Default everything to the 0 index
                keycode_fn.dropdown.value = 1;
                keycode_fn.dropdown.value = 0;

                // Un-absorb interface changes from the UI
                changing = false;
                // Select first element on this panel for default highlight effect
                keycode.dropdown.Select();
            }
        }
        
        public void SetText(string key, string fn)
        {
            text_keycode.text.text = key;
            text_keycode_fn.text.text = fn;
        }

        // When a key is selected, set the corresponding values to update the panel's UI elements
        public void SetValues(int val, int fn, int modifiers, int thres, int led)
        {
            // Absorb ui step changes from change function calls
            changing = true;
            // Set the value of the keycode dropdown
            keycode.dropdown.value = val;
            // Set the value of the FN key dropdown
            keycode_fn.dropdown.value = fn;
            // Set the states of the keycode modifier radio buttons
            radio_ctrl_toggle = (modifiers & (1 << 0)) > 0;
            radio_shift_toggle = (modifiers & (1 << 1)) > 0;
            radio_alt_toggle = (modifiers & (1 << 2)) > 0;
            radio_gui_toggle = (modifiers & (1 << 3)) > 0;
            if (radio_ctrl_toggle)
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_alt_toggle)
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_shift_toggle)
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOff();
            }
            if (radio_gui_toggle)
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOff();
            }

            // Threshold
            for (int i = 0; i < RallaNixMapper.threshold_vals.Length; i++)
            {
                if (thres <= RallaNixMapper.threshold_vals[i])
                {
                    threshold.dropdown.value = i;
                    break;
                }
            }

            // LED on/off
            radio_led_toggle = led > 0;
            if (radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            
            // Alternate keycode names when multiple keycode sets are used
            if (mapper.WinKeyboard())
            {
                text_gui.text.text = "Win";
                text_alt.text.text = "Alt";
            } else
            {
                text_gui.text.text = "Cmd";
                text_alt.text.text = "Opt";
            }

            // Un-absorb ui step changes from UI interactions
            changing = false;
        }

        // Radio Control button function; toggle the button's appearance
        public void SwitchRadioCtrl()
        {
            if (!radio_ctrl_toggle)
            {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_ctrl.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_ctrl_toggle = !radio_ctrl_toggle;
        }
        // Radio Alt button function; toggle the button's appearance
        public void SwitchRadioAlt()
        {
            if (!radio_alt_toggle)
            {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_alt.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_alt_toggle =!radio_alt_toggle;
        }
        // Radio Shift button function; toggle the button's appearance
        public void SwitchRadioShift()
        {
            if (!radio_shift_toggle)
            {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_shift.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_shift_toggle = !radio_shift_toggle;
        }
        // Radio GUI button function; toggle the button's appearance
        public void SwitchRadioGUI()
        {
            if (!radio_gui_toggle)
            {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_gui.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_gui_toggle = !radio_gui_toggle;
        }

        // Radio LED toggle function; toggle the button's appearance
        public void SwitchRadioLED()
        {
            if (!radio_led_toggle)
            {
                radio_led.button.image.overrideSprite = mapper.GetCheckOn();
            }
            else {
                radio_led.button.image.overrideSprite = mapper.GetCheckOff();
            }
            radio_led_toggle = !radio_led_toggle;
        }

    }
}

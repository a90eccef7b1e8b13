/*
 * Builds and runs a Unity UI panel that edits a slider or knob keyboard event for the entries
 * selected in the current map. The constructor creates every dropdown, radio button and label
 * under one GameObject attached to the inspector. Each control's listener writes its value into
 * the chosen column for every selected row, then calls mapper.Save. SetValues and SetActive fill
 * the controls from code while the changing flag is raised, so the dropdown listeners skip writing
 * back. SetTransform turns the stored layout rects into real sizes and font sizes for the current
 * panel dimensions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
/*
 *  Keyboard Slider Event - Panel for editing keyboard events (Slider)
 */ 

public class RallaNixKeyboardSliderEvent
{
    /// <summary>
    /// Supplies the prefabs, fonts, check sprites, keyboard-layout queries and the current map that
    /// every listener reads and writes. It is also what Save is called on.
    /// </summary>
    RallaNixMapper mapper;
    NorsanexDropdown slider_type;
    NorsanexText text_slider;
    GameObject keyboard_event;
    NorsanexDropdown keycode;
    NorsanexText text_keycode;
    NorsanexDropdown keycode_fn;
    NorsanexText text_keycode_fn;

    /// <summary>
    /// Each radio button is a plain Button with no checked state of its own. The matching bool
    /// holds the state, and the Switch methods swap the sprite to match it.
    /// </summary>
    NorsanexButton radio_ctrl;
    NorsanexText text_ctrl;
    bool radio_ctrl_toggle;
    NorsanexButton radio_alt;
    NorsanexText text_alt;
    bool radio_alt_toggle;
    NorsanexButton radio_shift;
    NorsanexText text_shift;
    bool radio_shift_toggle;
    NorsanexButton radio_gui;
    NorsanexText text_gui;
    bool radio_gui_toggle;
    NorsanexDropdown threshold;
    NorsanexText text_threshold;
    NorsanexButton radio_led;
    NorsanexText text_led;

    /// <summary>
    /// Holds the LED checkbox state. Unlike the modifier flags, it is handed to mapper.ToggleLED
    /// rather than written into the selected rows.
    /// </summary>
    bool radio_led_toggle;

    /// <summary>
    /// Raised while code assigns dropdown values. Assigning Dropdown.value fires onValueChanged,
    /// and without this flag those handlers would overwrite the selected rows and save.
    /// </summary>
    bool changing;

    // V Slider, H Slider, Knob
    byte[] slider_map = { ((byte)RallaNixMap.UIKeyboardType.DOWN), ((byte)RallaNixMap.UIKeyboardType.RIGHT), ((byte)RallaNixMap.UIKeyboardType.CCW) };

    /// <summary>
    /// Instantiate all the UI elements for the Slider panel
    /// </summary>
    /// <param name="map">Pointer to the mapper</param>
    /// <param name="inspector">The inspector GameObject to attach the elements to</param>
    public RallaNixKeyboardSliderEvent(RallaNixMapper map, GameObject inspector)
    {
        // Must be set first, because every element below takes its prefab, font or sprite from the
        // mapper.
        mapper = map;

        // The parent GameObject, set it as a child of the inspector
        keyboard_event = new GameObject("Keyboard Event");
        // All controls are children of this object, so SetActive can show or hide the whole panel
        // with one call.
        keyboard_event.transform.SetParent(inspector.transform);

        // The slider type
        slider_type = new NorsanexDropdown(keyboard_event, "Slider", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        // SetRect only records a placement here. SetTransform later reads this rect together with
        // the panel size to size the real RectTransform.
        RallaNixUtil.SetRect(slider_type.rect, 0.03f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        slider_type.dropdown.options.Add(new Dropdown.OptionData("V Slider"));
        slider_type.dropdown.options.Add(new Dropdown.OptionData("H Slider"));
        slider_type.dropdown.options.Add(new Dropdown.OptionData("Knob"));
        // A new Dropdown already has value 0, and assigning an unchanged value does nothing.
        // Stepping to 1 and back to 0 forces the caption to refresh from the options just added.
        // No listener is attached yet, so nothing is written to the map.
        slider_type.dropdown.value = 1;
        slider_type.dropdown.value = 0;

        // The event listener for when the dropdown is manipulated
        slider_type.dropdown.onValueChanged.AddListener((a)=>
        {
            // Skips edits made by SetValues or SetActive, which raise changing while they set the
            // dropdown.
            if (!changing)
            {
                // Indices of the map rows the user has selected. Every selected row gets the same
                // new value.
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    // With more than one row selected, SwitchButtonEvent is called once before any
                    // row is written.
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }

                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 1 holds the slider type as a UIKeyboardType byte, not as the
                        // dropdown index. For example, picking "H Slider" (index 1) stores
                        // slider_map[1], which is RIGHT. SetValues does the reverse lookup.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 1] = slider_map[slider_type.dropdown.value];
                    }
                }
                // Called whenever the change is not code-driven, even when no row is selected.
                mapper.Save();
            }
        });

        // Text for slider type
        text_slider = new NorsanexText(keyboard_event, "Slider", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_slider.rect, 0.03f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2f, RallaNixBottomPanel.TEXT_HEIGHT);

        // Everything else basically follows the same pattern
        // The keyboard symbol
        keycode = new NorsanexDropdown(keyboard_event, "Key", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(keycode.rect, 0.18f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // Each option is labelled with column 3 of a map_win row plus that row's index. The option
        // index is therefore the row index, and that index is what gets stored as the key code.
        for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
        {
            keycode.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, 3] + " (" + i + ")"));
        }
        // Same value 1 then 0 step as for slider_type, to refresh the caption after the options
        // are filled.
        keycode.dropdown.value = 1;
        keycode.dropdown.value = 0;
        keycode.dropdown.onValueChanged.AddListener((a) =>
        {
            if (!changing)
            {
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }

                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 2 receives the key dropdown index cast to a byte.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 2] = (byte)keycode.dropdown.value;
                    }
                }
                mapper.Save();
            }
        });
        text_keycode = new NorsanexText(keyboard_event, "Key", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_keycode.rect, 0.18f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        // FN Key
        keycode_fn = new NorsanexDropdown(keyboard_event, "FN Key", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(keycode_fn.rect, 0.4f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // The FN key list is built from the same map_win rows and labels as the key list, so both
        // dropdowns share one index space.
        for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
        {
            keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, 3] + " (" + i + ")"));
        }
        keycode_fn.dropdown.value = 1;
        keycode_fn.dropdown.value = 0;
        keycode_fn.dropdown.onValueChanged.AddListener((a) =>
        {
            if (!changing)
            {
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }

                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Column 3 receives the FN key index, written the same way as the key in
                        // column 2.
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 3] = (byte)keycode_fn.dropdown.value;
                    }
                }
                mapper.Save();
            }
        });
        text_keycode_fn = new NorsanexText(keyboard_event, "FN Key", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_keycode_fn.rect, 0.4f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        // Radio Ctrl Flag
        radio_ctrl = new NorsanexButton(keyboard_event, "Morph Radio Ctrl", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_ctrl.rect, 0.625f, RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_ctrl = new NorsanexText(keyboard_event, "Ctrl", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_ctrl.rect, 0.655f, RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
        radio_ctrl_toggle = false;
        // SwitchRadioCtrl runs first and flips radio_ctrl_toggle, so the test below sees the new
        // state. This listener does not check changing, because code never fires onClick.
        radio_ctrl.button.onClick.AddListener(()=>
        {
            SwitchRadioCtrl();
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0)
            {
                if (select_list.Count > 1)
                {
                    mapper.SwitchButtonEvent();
                }

                for (int i = 0; i < select_list.Count; i++)
                {
                    // Column 4 is a bit set of modifiers: 1 Ctrl, 2 Shift, 4 Alt, 8 GUI. Each row
                    // is read, changed and written back, so the other modifier bits are kept.
                    // Clearing uses 14 (binary 1110): for example, m = 5 (Ctrl + Alt) gives 5 & 14
                    // = 4.
                    byte m = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4];
                    if (radio_ctrl_toggle)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m | 1);
                    else
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m & 14);
                }
            }
            mapper.Save();

        });

        // Radio Alt Flag
        radio_alt = new NorsanexButton(keyboard_event, "Morph Radio Alt", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_alt.rect, 0.625f, RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_alt = new NorsanexText(keyboard_event, "Alt", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_alt.rect, 0.655f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
        radio_alt_toggle = false;
        radio_alt.button.onClick.AddListener(() =>
        {
            // Same pattern for Alt at bit 4. The clear mask 11 is binary 1011. Like every clear
            // mask here, it is below 16, so clearing also zeroes any bits above 8.
            SwitchRadioAlt();
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0)
            {
                if (select_list.Count > 1)
                {
                    mapper.SwitchButtonEvent();
                }

                for (int i = 0; i < select_list.Count; i++)
                {
                    // For example, m = 7 (Ctrl, Shift, Alt) with Alt turned off gives 7 & 11 = 3.
                    byte m = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4];
                    if (radio_alt_toggle)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m | 4);
                    else
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m & 11);
                }
            }
            mapper.Save();
        });

        // Radio Shift Flag
        radio_shift = new NorsanexButton(keyboard_event, "Morph Radio Shift", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_shift.rect, 0.69f, RallaNixBottomPanel.CHECK_Y - 0.02f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_shift = new NorsanexText(keyboard_event, "Shift", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_shift.rect, 0.72f, RallaNixBottomPanel.RADIO_TEXT_Y - 0.02f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
        radio_shift_toggle = false;
        radio_shift.button.onClick.AddListener(() =>
        {
            // Same pattern for Shift at bit 2, with clear mask 13 (binary 1101).
            SwitchRadioShift();
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0)
            {
                if (select_list.Count > 1)
                {
                    mapper.SwitchButtonEvent();
                }

                for (int i = 0; i < select_list.Count; i++)
                {
                    // For example, m = 3 (Ctrl + Shift) with Shift turned off gives 3 & 13 = 1.
                    byte m = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4];
                    if (radio_shift_toggle)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m | 2);
                    else
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m & 13);
                }
            }
            mapper.Save();
        });

        // Radio GUI Flag
        radio_gui = new NorsanexButton(keyboard_event, "Morph Radio GUI", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_gui.rect, 0.69f, RallaNixBottomPanel.CHECK_Y + 0.015f, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_gui = new NorsanexText(keyboard_event, "Win", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_gui.rect, 0.72f, RallaNixBottomPanel.RADIO_TEXT_Y + 0.015f, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
        radio_gui_toggle = false;
        radio_gui.button.onClick.AddListener(() =>
        {
            // Same pattern for GUI at bit 8, with clear mask 7 (binary 0111). Its label reads Win
            // or Cmd depending on the keyboard, as set in SetValues.
            SwitchRadioGUI();
            List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (select_list != null && select_list.Count > 0)
            {
                if (select_list.Count > 1)
                {
                    mapper.SwitchButtonEvent();
                }

                for (int i = 0; i < select_list.Count; i++)
                {
                    // For example, m = 9 (Ctrl + GUI) with GUI turned off gives 9 & 7 = 1.
                    byte m = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4];
                    if (radio_gui_toggle)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m | 8);
                    else
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[select_list[i], 4] = (byte)(m & 7);
                }
            }
            mapper.Save();
        });

        // Offers eleven levels, 0 to 10. What is stored is not the index itself but the matching
        // entry of RallaNixMapper.threshold_vals.
        threshold = new NorsanexDropdown(keyboard_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(threshold.rect, 0.78f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH / 2f, RallaNixBottomPanel.INPUT_HEIGHT);
        // Threshold is from 0 to 10 inclusive but each index is mapped to a different value
        for (int i = 0; i < 11; i++)
        {
            // Only the two ends get a "(Low)" or "(High)" suffix. The levels in between are bare
            // numbers.
            if (i == 0) threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
            else if (i == 10) threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
            else threshold.dropdown.options.Add(new Dropdown.OptionData(string.Empty + i));

        }

        // Refreshes the caption after filling, as with the other dropdowns. The listener is not
        // attached yet.
        threshold.dropdown.value = 1;
        threshold.dropdown.value = 0;

        threshold.dropdown.onValueChanged.AddListener((a) =>
        {
            if (!changing)
            {
                List<int> select_list = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (select_list != null && select_list.Count > 0)
                {
                    if (select_list.Count > 1)
                    {
                        mapper.SwitchButtonEvent();
                    }

                    for (int i = 0; i < select_list.Count; i++)
                    {
                        // Unlike the other controls, the threshold goes into column 2 of the map's
                        // LED array, not the values array. The value is looked up through
                        // threshold_vals by dropdown index.
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[select_list[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                    }
                }
                mapper.Save();
            }
        });
        text_threshold = new NorsanexText(keyboard_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_threshold.rect, 0.78f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3f, RallaNixBottomPanel.TEXT_HEIGHT);

        // Radio LED
        radio_led = new NorsanexButton(keyboard_event, "Morph Radio LED", mapper.button_radio_prefab);
        // The LED checkbox sits at x 0.9 and, unlike the modifier checkboxes, has no ±offset on
        // its y.
        RallaNixUtil.SetRect(radio_led.rect, 0.9f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_led = new NorsanexText(keyboard_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_led.rect, 0.93f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
        radio_led_toggle = false;
        radio_led.button.onClick.AddListener(() =>
        {
            // Does not loop over the selection. The new state goes straight to mapper.ToggleLED,
            // and Save follows whether or not anything is selected.
            SwitchRadioLED();

            mapper.ToggleLED(radio_led_toggle);

            mapper.Save();
        });
    }

    /// <summary>
    /// Set the Unity UI elements to the correct location and size
    /// </summary>
    /// <param name="x">The x offset of the panel</param>
    /// <param name="y">The y offset of the panel</param>
    /// <param name="panel_width">Width of the panel</param>
    /// <param name="panel_height">Height of the panel</param>
    public void SetTransform(float x, float y, float panel_width, float panel_height)
    {
        // The border is one sixty-fourth of the panel width on each side. It becomes the minimum
        // for both margin_x and margin_y.
        float margin = panel_width / 64f;
        float margin_x = margin, margin_y = margin;
        // The content area keeps a 6.66:1 aspect ratio inside a one-sixty-fourth-width border. If
        // the panel is wider than that, the extra width becomes side margin; otherwise the extra
        // height becomes top and bottom margin. Example: 640×60 gives margin = 10, a ratio of
        // 620/40 = 15.5, so margin_x = (640 − 40 × 6.66) / 2 = 186.8.
        if ((panel_width - 2 * margin) / (panel_height - 2 * margin) > 6.66f)
        {
            margin_x = (panel_width - (panel_height - 2 * margin) * 6.66f) / 2f;
        }
        else
        {
            margin_y = (panel_height - (panel_width - 2 * margin) / 6.66f) / 2f;
        }

        // Content width. Every font size and dropdown row height below is scaled from it, so the
        // controls scale with width rather than height.
        float w = panel_width - margin_x * 2f;

        // Slider Type
        RallaNixUtil.SetRectTransform(slider_type.dropdown.GetComponent<RectTransform>(), slider_type.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Font size is font_scale times the content width, truncated. For example, a font_scale of
        // 0.05 with w = 186.8 gives (int)9.34 = 9.
        slider_type.dropdown.itemText.fontSize = (int)(slider_type.font_scale * w);
        slider_type.dropdown.captionText.fontSize = (int)(slider_type.font_scale * w);
        // The Toggle inside the dropdown template is the list-item row. Setting its height and its
        // parent's height to rect.height × w makes the opened list rows match the field. An x of 0
        // in sizeDelta leaves the width to the anchors.
        Toggle toggle = slider_type.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(slider_type.rect.height * w));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(slider_type.rect.height * w));
        // Slider Type Text
        RallaNixUtil.SetRectTransform(text_slider.text.GetComponent<RectTransform>(), text_slider.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // The label uses the same width-based font formula as the dropdown it sits above.
        text_slider.text.fontSize = (int)(text_slider.font_scale * w);

        // Keyboard Symbol
        RallaNixUtil.SetRectTransform(keycode.dropdown.GetComponent<RectTransform>(), keycode.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        keycode.dropdown.itemText.fontSize = (int)(keycode.font_scale * w);
        keycode.dropdown.captionText.fontSize = (int)(keycode.font_scale * w);
        // Same list-row sizing as slider_type, using the key dropdown's own rect height.
        toggle = keycode.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(keycode.rect.height * w));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(keycode.rect.height * w));
        // FN Key
        RallaNixUtil.SetRectTransform(keycode_fn.dropdown.GetComponent<RectTransform>(), keycode_fn.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        keycode_fn.dropdown.itemText.fontSize = (int)(keycode_fn.font_scale * w);
        keycode_fn.dropdown.captionText.fontSize = (int)(keycode_fn.font_scale * w);
        // Same list-row sizing for the FN key dropdown.
        toggle = keycode_fn.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(keycode_fn.rect.height * w));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(keycode_fn.rect.height * w));
        // Radio Ctrl Flag
        RallaNixUtil.SetRectTransform(radio_ctrl.button.GetComponent<RectTransform>(), radio_ctrl.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Radio Alt Flag
        RallaNixUtil.SetRectTransform(radio_alt.button.GetComponent<RectTransform>(), radio_alt.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Radio Shift Flag
        RallaNixUtil.SetRectTransform(radio_shift.button.GetComponent<RectTransform>(), radio_shift.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Radio GUI Flag
        RallaNixUtil.SetRectTransform(radio_gui.button.GetComponent<RectTransform>(), radio_gui.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Keyboard Symbol Text
        RallaNixUtil.SetRectTransform(text_keycode.text.GetComponent<RectTransform>(), text_keycode.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // The key label's text can be replaced through SetText. Only its size and font are set
        // here.
        text_keycode.text.fontSize = (int)(text_keycode.font_scale * w);
        // FN Key Text
        RallaNixUtil.SetRectTransform(text_keycode_fn.text.GetComponent<RectTransform>(), text_keycode_fn.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_keycode_fn.text.fontSize = (int)(text_keycode_fn.font_scale * w);
        //  Radio Ctrl Flag Text
        RallaNixUtil.SetRectTransform(text_ctrl.text.GetComponent<RectTransform>(), text_ctrl.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_ctrl.text.fontSize = (int)(text_ctrl.font_scale * w);
        // Radio Alt Flag Text
        RallaNixUtil.SetRectTransform(text_alt.text.GetComponent<RectTransform>(), text_alt.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_alt.text.fontSize = (int)(text_alt.font_scale * w);
        // Radio Shift Flag Text
        RallaNixUtil.SetRectTransform(text_shift.text.GetComponent<RectTransform>(), text_shift.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_shift.text.fontSize = (int)(text_shift.font_scale * w);
        // Radio GUI Flag Text
        RallaNixUtil.SetRectTransform(text_gui.text.GetComponent<RectTransform>(), text_gui.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_gui.text.fontSize = (int)(text_gui.font_scale * w);
        // Threshold
        RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale * w);
        threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale * w);
        // Same list-row sizing for the threshold dropdown, which is half the normal input width.
        toggle = threshold.dropdown.template.GetComponentInChildren<Toggle>();
        toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(threshold.rect.height * w));
        toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, (int)(threshold.rect.height * w));
        // Threshold Text
        RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        text_threshold.text.fontSize = (int)(text_threshold.font_scale * w);
        // Radio LED
        RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // Radio LED Text
        RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - margin_x * 2f, panel_height - margin_y * 2f);
        // The radio buttons get only a rect and no font size. Their labels are sized separately,
        // here and above.
        text_led.text.fontSize = (int)(text_led.font_scale * w);
    }

    /// <summary>
    /// Display or hide the panel
    /// </summary>
    /// <param name="active">True to show, false to hide</param>
    public void SetActive(bool active)
    {
        // Hiding only deactivates the panel. The option lists and values are rebuilt only when it
        // is shown.
        keyboard_event.SetActive(active);
        if (active)
        {
            // Clearing and refilling the key lists and resetting their values would otherwise fire
            // the key listeners and write index 0 into every selected row.
            changing = true;

            keycode.dropdown.options.Clear();
            keycode_fn.dropdown.options.Clear();
            // Picks which map_win column supplies the option labels. Layout 1 uses column 7 and
            // layout 2 uses column 11; any other layout falls back to column 3, as in the
            // constructor.
            byte offset = 3;
            int l = mapper.KeyboardLayout();
            if (l == 1)
                offset = 7;
            if (l == 2) 
                offset = 11;
            for (int i = 0; i < RallaNixKeyMap.map_win.GetLength(0); i++)
            {
                keycode.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, offset] + " (" + i + ")"));
                keycode_fn.dropdown.options.Add(new Dropdown.OptionData(RallaNixKeyMap.map_win[i, offset] + " (" + i + ")"));
            }

            // After this, both key dropdowns show index 0 whatever the map holds, until SetValues
            // assigns the stored keys.
            keycode.dropdown.value = 1;
            keycode.dropdown.value = 0;
            keycode_fn.dropdown.value = 1;
            keycode_fn.dropdown.value = 0;

            // Lowered before Select, so later user changes are written to the map again.
            changing = false;

            // Gives the key dropdown the UI selection, so keyboard navigation starts there.
            keycode.dropdown.Select();
        }
    }

    /// <summary>
    /// Set the value of the keyboard symbol text
    /// </summary>
    /// <param name="key">The value to use for the Keyboard symbol text</param>
    /// <param name="fn">The value to use for the FN Key text</param>
    public void SetText(string key, string fn)
    {
        // Replaces the "Key" and "FN Key" captions that the constructor set.
        text_keycode.text.text = key;
        text_keycode_fn.text.text = fn;
    }

    /// <summary>
    /// Set the parameters of the Unity UI elements to match the given values
    /// </summary>
    /// <param name="type">Slider Type</param>
    /// <param name="val">Keyboard Value</param>
    /// <param name="fn">FN Key Value</param>
    /// <param name="modifiers">Modifier Keys</param>
    /// <param name="thres">Threshold Value</param>
    /// <param name="led">LED on/off</param>
    public void SetValues(int type, int val, int fn, int modifiers, int thres, int led)
    {
        // Every dropdown assignment below would otherwise reach its listener and write back into
        // the selected rows.
        changing = true;

        // Reverse of the slider_map lookup in the type listener. For example, type == CCW matches
        // index 2, "Knob". If type matches no entry, the dropdown keeps its previous value.
        for (int i = 0; i < slider_map.Length; i++)
        {
            if (slider_map[i] == type)
            {
                slider_type.dropdown.value = i;
            }
        }

        // The stored key and FN bytes are used directly as option indices, matching how the
        // listeners store them.
        keycode.dropdown.value = val;
        keycode_fn.dropdown.value = fn;

        // Decodes the same bit layout the radio listeners write. For example, modifiers = 6 checks
        // Shift (2) and Alt (4) and leaves Ctrl and GUI off.
        radio_ctrl_toggle = (modifiers & 1) > 0;
        radio_alt_toggle = (modifiers & 4) > 0;
        radio_shift_toggle = (modifiers & 2) > 0;
        radio_gui_toggle = (modifiers & 8) > 0;
        // Sprites are set directly from the decoded flags. Calling the Switch methods here would
        // invert the state instead.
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

        // Selects the first level whose threshold_vals entry is at least thres, so a stored value
        // between two entries maps to the later one. If thres is larger than every entry, no index
        // is picked and the dropdown keeps its previous value.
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
        if (radio_led_toggle)
        {
            radio_led.button.image.overrideSprite = mapper.GetCheckOn();
        }
        else
        {
            radio_led.button.image.overrideSprite = mapper.GetCheckOff();
        }

        // The GUI and Alt labels are only set here. Until SetValues first runs, they keep the
        // constructor's "Win" and "Alt".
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

        // Lowered only after every dropdown is set, so no partial state is written back.
        changing = false;
    }

    /// <summary>
    /// Turn Ctrl on/off
    /// </summary>
    public void SwitchRadioCtrl()
    {
        // The sprite is chosen from the state before the flip, then the flag is flipped. The click
        // listener reads radio_ctrl_toggle only after this call. Calling this method on its own
        // changes the sprite and flag but not the map.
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
    /// Turn Alt on/off
    /// </summary>
    public void SwitchRadioAlt()
    {
        // Same flip order as SwitchRadioCtrl. The Alt click listener depends on radio_alt_toggle
        // already holding the new state.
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
    /// Turn Shift on/off
    /// </summary>
    public void SwitchRadioShift()
    {
        // Same flip order. The Shift listener then sets or clears bit 2 based on the flipped flag.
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
    /// Turn GUI on/off
    /// </summary>
    public void SwitchRadioGUI()
    {
        // Same flip order. The GUI listener then sets or clears bit 8 based on the flipped flag.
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
    /// Turn radio_led on/off
    /// </summary>
    public void SwitchRadioLED()
    {
        // Same flip order. The LED listener passes the flipped flag to mapper.ToggleLED.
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

} // namespace RallaNix

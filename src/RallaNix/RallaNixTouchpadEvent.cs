/*
 * Builds and drives the inspector controls for a touchpad mapping in two groups. One group holds
 * the mode dropdown and its label; the other holds the pen click dropdown, the hover threshold
 * dropdown and the LED radio button. Listeners write the chosen values into the current map's
 * value and LED tables for each selected region and then save. Changing the mode also resets the
 * click and threshold dropdowns, whose own listeners then write those defaults, and it hides the
 * second group for the Windows 10 trackpad choice. SetValues loads stored values with the changing
 * flag raised. SetActive adds or removes the Windows 10 option depending on whether the current
 * overlay is labelled No Overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RallaNix
{
    public class RallaNixTouchpadEvent
    {
        /// <summary>
        /// Holds the pen click, hover threshold and LED controls. It is hidden whenever the mode
        /// index is 6 or more.
        /// </summary>
        private GameObject touchpad_event;
        /// <summary>
        /// Holds the mode dropdown and its label, and is shown or hidden only together with the
        /// whole inspector group.
        /// </summary>
        private GameObject touchpad_event2;
        private NorsanexDropdown touchpad_mode;
        private NorsanexText text_touchpad_mode;
        private NorsanexText pen_activation;
        private NorsanexDropdown pen_dropdown;

        private NorsanexDropdown threshold;
        private NorsanexText text_threshold;

        private NorsanexButton radio_led;
        private NorsanexText text_led;
        private bool radio_led_toggle;
        // Set while SetValues fills in the controls, so their listeners leave the map alone.
        private bool changing;
        private RallaNixMapper mapper;

        /// <summary>
        /// Index order defines the stored mode byte and the ranges that the mode listener,
        /// SetValues and SetActive test: indices 0 to 5 show the second group, and 6 hides it.
        /// After SetActive runs, the last entry stays in the dropdown only while the current
        /// overlay is labelled No Overlay.
        /// </summary>
        public static string[] custom_choices = {
            "Switch to Stylus", "Switch to Paintbrush", "Switch to Trackpad",
            "Stylus Area", "Paintbrush Area", "Trackpad Area", "Winodws 10 Trackpad",
        };

        public RallaNixTouchpadEvent(RallaNixMapper map, GameObject inspector)
        {
            mapper = map;
            // The mode controls get their own object, so they stay visible when the click and
            // threshold group is hidden.
            touchpad_event2 = new GameObject("Keyboard Event2");
            touchpad_event2.transform.SetParent(inspector.transform);
            touchpad_event = new GameObject("Keyboard Event");
            touchpad_event.transform.SetParent(inspector.transform);

            // Create a click threshold dropdown 
            pen_dropdown = new NorsanexDropdown(touchpad_event, "Pen Click", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(pen_dropdown.rect, 0.35f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < 11; ++i)
            {
                if (i == 0)
                    pen_dropdown.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
                else if (i == 10)
                    pen_dropdown.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
                else
                    pen_dropdown.dropdown.options.Add(new Dropdown.OptionData("" + i));
            }
            // A new dropdown already holds 0, and Unity ignores an assignment of the current
            // value. Stepping to 1 and back refreshes the caption to option 0. The listener is
            // attached afterwards, so nothing is written here.
            pen_dropdown.dropdown.value = 1;
            pen_dropdown.dropdown.value = 0;
            // Writes the click level taken from RallaNixMapper.click_vals into column 4 and clears
            // column 5 for each selected region. The 11 options index that array, so it needs at
            // least 11 entries.
            pen_dropdown.dropdown.onValueChanged.AddListener(delegate {
                if (changing)
                    return;
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    if (selected.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < selected.Count; ++i)
                    {
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 4] = RallaNixMapper.click_vals[pen_dropdown.dropdown.value];
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 5] = 0;
                    }
                }
                mapper.Save();
            });
            pen_activation = new NorsanexText(touchpad_event, "Click Activation", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(pen_activation.rect, 0.35f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 2, RallaNixBottomPanel.TEXT_HEIGHT);

            // Create text for touchpad
            text_touchpad_mode = new NorsanexText(touchpad_event2, "Touchpad Setting", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_touchpad_mode.rect, 0.08f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            // Create Hover threshold dropdown
            threshold = new NorsanexDropdown(touchpad_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(threshold.rect, 0.57f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < 11; ++i)
            {
                if (i == 0)
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (Low)"));
                else if (i == 10)
                    threshold.dropdown.options.Add(new Dropdown.OptionData(i + " (High)"));
                else
                    threshold.dropdown.options.Add(new Dropdown.OptionData("" + i));
            }
            // Same caption refresh as above, done before the listener exists.
            threshold.dropdown.value = 1;
            threshold.dropdown.value = 0;
            // The hover threshold goes into column 2 of the LED map, as in RallaNixSettingEvent.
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
                        mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected[i], 2] = RallaNixMapper.threshold_vals[threshold.dropdown.value];
                    }
                }
                mapper.Save();
            });
            text_threshold = new NorsanexText(touchpad_event, "Hover Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_threshold.rect, 0.57f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH * 3, RallaNixBottomPanel.TEXT_HEIGHT);

            // Create radio LED button
            radio_led = new NorsanexButton(touchpad_event, "Morph Radio LED", mapper.button_radio_prefab);
            RallaNixUtil.SetRect(radio_led.rect, 0.79f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
            text_led = new NorsanexText(touchpad_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_led.rect, 0.82f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            radio_led_toggle = false;
            // SwitchRadioLED runs first so that ToggleLED gets the new state. This listener does
            // not check changing.
            radio_led.button.onClick.AddListener(delegate {
                SwitchRadioLED();
                mapper.ToggleLED(radio_led_toggle);
                mapper.Save();
            });

            // Create a script dropdown for the setting type
            touchpad_mode = new NorsanexDropdown(touchpad_event2, "CC", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(touchpad_mode.rect, 0.08f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
            for (int i = 0; i < custom_choices.Length; ++i)
            {
                touchpad_mode.dropdown.options.Add(new Dropdown.OptionData(custom_choices[i]));
            }
            touchpad_mode.dropdown.value = 1;
            touchpad_mode.dropdown.value = 0;
            // After writing column 1 for each selected region, this listener also moves the click
            // and threshold dropdowns. Those assignments run while changing is false, so each of
            // their listeners fires whenever its value actually changes. Each then writes its
            // default to the selected regions and saves on its own.
            touchpad_mode.dropdown.onValueChanged.AddListener(delegate {
                if (changing)
                    return;
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    if (selected.Count > 1)
                        mapper.SwitchButtonEvent();
                    for (int i = 0; i < selected.Count; ++i)
                    {
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i], 1] = (byte)touchpad_mode.dropdown.value;
                    }
                }
                // Stylus and Paintbrush switch or area
                if (touchpad_mode.dropdown.value == 3 || touchpad_mode.dropdown.value == 0 || touchpad_mode.dropdown.value == 4 || touchpad_mode.dropdown.value == 1)
                {
                    // Covers modes 0, 1, 3 and 4, the Stylus and Paintbrush switches and areas:
                    // the group is shown with click level 3 and threshold 0.
                    touchpad_event.SetActive(true);
                    pen_dropdown.dropdown.value = 3;
                    threshold.dropdown.value = 0;
                }
                // Trackpad switch or area
                else if (touchpad_mode.dropdown.value == 5 || touchpad_mode.dropdown.value == 2)
                {
                    // Example: switching from Stylus (0) to Trackpad (2) with the pen dropdown at
                    // 3 and the threshold at 0. The pen moves to 9, writing click_vals[9] into
                    // column 4 and 0 into column 5, and the threshold moves to 1, writing
                    // threshold_vals[1] into the LED map. If a dropdown already held its target
                    // index, its listener does not fire and its stored value is not rewritten.
                    touchpad_event.SetActive(true);
                    pen_dropdown.dropdown.value = 9;
                    threshold.dropdown.value = 1;
                }
                else
                {
                    // Reached for the Windows 10 trackpad choice (6). The defaults are assigned
                    // before the group is hidden, so the hidden controls still update the map.
                    pen_dropdown.dropdown.value = 9;
                    threshold.dropdown.value = 1;
                    // set threshold to always hover, pen click always
                    touchpad_event.SetActive(false);
                }
                // Save runs here as well, even when the nested listeners have already saved.
                mapper.Save();
            });
        }
        /// <summary>
        /// Every dropdown assignment here can fire its listener, which changing keeps from writing
        /// back to the selected regions and saving. The material argument is not read. A click_value or thres
        /// above every table entry leaves that dropdown unchanged.
        /// </summary>
        public void SetValues(int custom_val, int material, int click_value, int thres, int led)
        {
            changing = true;
            // Because changing is raised, the mode listener does not reset the click and threshold
            // dropdowns. The stored values loaded below are therefore not overwritten by the mode
            // defaults.
            touchpad_mode.dropdown.value = custom_val;
            // Picks the first index whose click_vals entry is at or above click_value, so a stored
            // value between two entries lands on the higher one.
            for (int i = 0; i < RallaNixMapper.click_vals.Length; ++i)
            {
                if (click_value <= RallaNixMapper.click_vals[i])
                {
                    pen_dropdown.dropdown.value = i;
                    break;
                }
            }
            // Same rounding-up search, applied to the threshold table.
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
            // With the mode listener muted, the second group's visibility has to be set here from
            // the loaded mode.
            if (touchpad_mode.dropdown.value < 6)
            {
                touchpad_event.SetActive(true);
            }
            else
            {
                touchpad_event.SetActive(false);
            }
            changing = false;
        }

        /// <summary>
        /// Uses the same 6.66:1 fitted layout as RallaNixSettingEvent. See the worked example
        /// there: a 1332x200 panel gives actual_width ≈ 1054.8.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // calculate whether to fit to height or width for current panel and give some room offset in case
            float offset = panel_width / 64;
            float xoff = offset;
            float yoff = offset;
            if ((panel_width - 2 * offset) / (panel_height - 2 * offset) > 6.66f)
            {
                xoff = (panel_width - (panel_height - 2 * offset) * 6.66f) / 2;
            }
            else
            {
                yoff = (panel_height - (panel_width - 2 * offset) / 6.66f) / 2;
            }
            // Same 6.66:1 fit as in the worked example. Every font size and template row height
            // below scales with this width and is truncated to int.
            float actual_width = panel_width - xoff * 2;
            RallaNixUtil.SetRectTransform(touchpad_mode.dropdown.GetComponent<RectTransform>(), touchpad_mode.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of dropdown
            touchpad_mode.dropdown.itemText.fontSize = (int)(touchpad_mode.font_scale * actual_width);
            touchpad_mode.dropdown.captionText.fontSize = (int)(touchpad_mode.font_scale * actual_width);
            // Resizes the template's row Toggle and its parent to the control's relative height
            // times actual_width, so rows in the opened list match the resized dropdown.
            Toggle tog = touchpad_mode.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(touchpad_mode.rect.height * actual_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(touchpad_mode.rect.height * actual_width));
            RallaNixUtil.SetRectTransform(text_touchpad_mode.text.GetComponent<RectTransform>(), text_touchpad_mode.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            text_touchpad_mode.text.fontSize = (int)(text_touchpad_mode.font_scale * actual_width);

            RallaNixUtil.SetRectTransform(pen_activation.text.GetComponent<RectTransform>(), pen_activation.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of text
            pen_activation.text.fontSize = (int)(pen_activation.font_scale * actual_width);

            RallaNixUtil.SetRectTransform(pen_dropdown.dropdown.GetComponent<RectTransform>(), pen_dropdown.rect,
                panel_width - xoff * 2, panel_height - yoff * 2);
            // Update font of dropdown
            pen_dropdown.dropdown.itemText.fontSize = (int)(pen_dropdown.font_scale * actual_width);
            pen_dropdown.dropdown.captionText.fontSize = (int)(pen_dropdown.font_scale * actual_width);
            tog = pen_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
            tog.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(pen_dropdown.rect.height * actual_width));
            tog.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(pen_dropdown.rect.height * actual_width));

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
            // The click group follows active only for modes below 6. For the Windows 10 choice it
            // stays hidden even while the inspector is shown. This test uses the mode index from
            // before the option list is adjusted below.
            if (touchpad_mode.dropdown.value < 6)
            {
                touchpad_event.SetActive(active);
            }
            else
            {
                touchpad_event.SetActive(false);
            }
            // The mode group follows active directly, whatever the mode.
            touchpad_event2.SetActive(active);
            // Disable "switching to windows 10 mode" when overlay non-default
            // Don't duplicate add keep Windows10 mode option
            if (touchpad_mode.dropdown.options.Count < custom_choices.Length && mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("No Overlay"))
            {
                // This runs only with 6 options under No Overlay, so the Windows 10 choice is
                // appended at index 6 and cannot be added twice.
                touchpad_mode.dropdown.options.Add(new Dropdown.OptionData("Windows 10 Trackpad"));
            }
            else if (touchpad_mode.dropdown.options.Count >= custom_choices.Length && !mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("No Overlay"))
            {
                // This runs only with at least 7 options under any other overlay, so it removes
                // index 6 and never removes an entry that is absent.
                touchpad_mode.dropdown.options.RemoveAt(custom_choices.Length - 1);
            }
            if (active)
            {
                // When the group is shown, the mode dropdown becomes the selected control in the
                // EventSystem.
                touchpad_mode.dropdown.Select();
            }
        }

        /// <summary>
        /// Picks the sprite from the current state before flipping it, so the sprite ends up
        /// showing the new state. It neither saves nor calls the mapper; the click listener does
        /// both.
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

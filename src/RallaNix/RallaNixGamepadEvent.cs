/*
 * Builds the gamepad event panel under a new GameObject parented to the inspector: dropdowns for
 * gamepad type, button number and threshold, plus an LED radio button. Each dropdown listener
 * writes into every selected row of the current map and then calls mapper.Save. The type and
 * button listeners write their option index; the threshold listener writes the matching
 * RallaNixMapper.threshold_vals entry. SetValues loads stored values back into the controls with
 * the changing flag set, so those listeners do not write. SetTransform sizes and places the
 * controls for a panel size, and SetActive shows or hides them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
public class RallaNixGamepadEvent
{
    private RallaNixMapper mapper;

    /// <summary>
    /// The index order is the stored type code, because the listener writes the raw index, 0 to 3,
    /// into column 1. Reordering these entries changes saved data.
    /// </summary>
    public static string[] custom_choices = new string[]{"Left Joystick", "Right Joystick", "Square Button", "Circle Button"};
    
    private GameObject game_event;

    private NorsanexDropdown gamepad_type;
    private NorsanexText text_gamepad_type;

    private NorsanexDropdown button;
    private NorsanexText text_button;

    private NorsanexDropdown threshold;
    private NorsanexText text_threshold; 

    private NorsanexButton radio_led;
    private NorsanexText text_led;
    private bool radio_led_toggle;
    // Set while SetValues fills in the controls, so their listeners leave the map alone.
    private bool changing;


    /// <summary>
    /// The constructor uses the mapper's dropdown and radio prefabs and its book font, so they must
    /// be available before it runs.
    /// </summary>
    public RallaNixGamepadEvent (RallaNixMapper map, GameObject inspector)
    {
        mapper = map;
        
        game_event = new GameObject("Keyboard Event");
        game_event.transform.SetParent(inspector.transform);

        gamepad_type = new NorsanexDropdown(game_event, "CC", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(gamepad_type.rect, 0.200f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        for (int i=0; i<custom_choices.Length; i++) {
            gamepad_type.dropdown.options.Add(new Dropdown.OptionData(custom_choices[i]));
        }
        // Stepping to 1 and then 0 before the listener exists refreshes the caption to the first
        // choice without writing to the map.
        gamepad_type.dropdown.value=1;
        gamepad_type.dropdown.value=0;
        // With nothing selected, nothing is written, though Save still runs. With several zones
        // selected, SwitchButtonEvent is called once before the writes.
        gamepad_type.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                for (int i=0; i<selected.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i],1]=(byte)gamepad_type.dropdown.value;
                }
            }
            mapper.Save();
        });

        text_gamepad_type = new NorsanexText(game_event, "Gamepad Type", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_gamepad_type.rect, 0.200f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3, RallaNixBottomPanel.TEXT_HEIGHT);

        button = new NorsanexDropdown(game_event, "Button", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(button.rect, 0.420f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // Sixteen button numbers, 0 to 15. The index equals the number and is stored as it is in
        // column 2.
        for (int i=0; i<16; i++) {
            button.dropdown.options.Add(new Dropdown.OptionData(i+""));
        }
        button.dropdown.value=1;
        button.dropdown.value=0;
        // Same pattern as the type listener, but it writes column 2 of the map values table.
        button.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                for (int i=0; i<selected.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i],2]=(byte)button.dropdown.value;
                }
            }
            mapper.Save();
        });
        text_button = new NorsanexText(game_event, "Button", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_button.rect, 0.420f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        threshold = new NorsanexDropdown(game_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(threshold.rect, 0.570f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // Eleven steps; the index selects an entry of RallaNixMapper.threshold_vals.
        for (int i=0; i<11; i++) {
            if (i==0)
                threshold.dropdown.options.Add(new Dropdown.OptionData(i+" (Low)"));
            else if (i==10)
                threshold.dropdown.options.Add(new Dropdown.OptionData(i+" (High)"));
            else
                threshold.dropdown.options.Add(new Dropdown.OptionData(""+i));
        }
        threshold.dropdown.value=1;
        threshold.dropdown.value=0;
        // Stores the looked-up value rather than the index, so SetValues has to search the table
        // to get the index back.
        threshold.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                for (int i=0; i<selected.Count; i++) {
                    // Column 2 of the LED table holds the threshold, as the mapped value.
                    mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected[i],2]=RallaNixMapper.threshold_vals[threshold.dropdown.value];
                }
            }
            mapper.Save();
        });
        text_threshold = new NorsanexText(game_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_threshold.rect, 0.570f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3, RallaNixBottomPanel.TEXT_HEIGHT);
    
        // Create morph radio LED checkbox
        radio_led = new NorsanexButton(game_event, "Morph Radio LED", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_led.rect, 0.72f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_led = new NorsanexText(game_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_led.rect, 0.75f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        radio_led_toggle=false;
        // SwitchRadioLED flips the state first, so ToggleLED receives the new state, which is then
        // saved.
        radio_led.button.onClick.AddListener(delegate {
            SwitchRadioLED();
            mapper.ToggleLED(radio_led_toggle);
            mapper.Save();
        });

    }

    /// <summary>
    /// The button value comes before the type value here, unlike the order of the dropdowns on
    /// screen; each assignment that changes a value fires its listener, which changing keeps from
    /// writing to the selected zones and saving.
    /// </summary>
    public void SetValues(int button_val, int custom_val, int thres, int led) {
        // Type and button values are used directly as indices, matching the raw indices the
        // listeners store.
        changing = true;
        gamepad_type.dropdown.value = custom_val;
        button.dropdown.value = button_val;
        // Takes the first step whose value is at least thres, so a thres equal to entry 3 selects
        // index 3. A thres above every entry leaves the dropdown as it was.
        for (int i=0; i<RallaNixMapper.threshold_vals.Length; i++) {
            if (thres <= RallaNixMapper.threshold_vals[i]) {
                threshold.dropdown.value = i;
                break;
            }
        }
        // Any positive led counts as on. The sprite is set directly, so neither ToggleLED nor Save
        // runs.
        radio_led_toggle = led>0;
        if (radio_led_toggle) {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOn();
        }
        else {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOff();
        }
        // Cleared only after every assignment, so later user edits write to the map again.
        changing = false;
    }    

    /// <summary>
    /// Fits a 6.66:1 box inside the panel, after a border of one 64th of its width, and pads
    /// whichever side is too long so the box is centred. Example: a 640 by 400 panel gives a border
    /// of 10 and an inner ratio of 620/380, below 6.66. So offset_y = (400 - 620/6.66)/2, about
    /// 153.5, while offset_x stays 10 and width is 620.
    /// </summary>
    public void SetTransform(float x, float y, float panel_width, float panel_height) {
        float border = panel_width / 64.0f;
        float offset_x = border;
        float offset_y = border;
        if ((panel_width-2*border)/(panel_height-2*border) > 6.66f) {
            offset_x = (panel_width-(panel_height-2*border)*6.66f)/2.0f;
        }
        else {
            offset_y = (panel_height-(panel_width-2*border)/6.66f)/2.0f;
        }

        // Font sizes and list row heights all scale with this width.
        float width = panel_width - (offset_x*2);
        RallaNixUtil.SetRectTransform(gamepad_type.dropdown.GetComponent<RectTransform>(), gamepad_type.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        gamepad_type.dropdown.itemText.fontSize = (int)(gamepad_type.font_scale*width);
        gamepad_type.dropdown.captionText.fontSize = (int)(gamepad_type.font_scale*width);
        // The list row Toggle and its parent both get the dropdown's relative height times width,
        // so the opened list's rows scale with the box.
        Toggle t = gamepad_type.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(gamepad_type.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(gamepad_type.rect.height*width));

        RallaNixUtil.SetRectTransform(text_gamepad_type.text.GetComponent<RectTransform>(), text_gamepad_type.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_gamepad_type.text.fontSize = (int)(text_gamepad_type.font_scale*width);


        RallaNixUtil.SetRectTransform(button.dropdown.GetComponent<RectTransform>(), button.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        button.dropdown.itemText.fontSize = (int)(button.font_scale*width);
        button.dropdown.captionText.fontSize = (int)(button.font_scale*width);
        t = button.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(button.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(button.rect.height*width));

        RallaNixUtil.SetRectTransform(text_button.text.GetComponent<RectTransform>(), text_button.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_button.text.fontSize = (int)(text_button.font_scale*width);


        RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale*width);
        threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale*width);
        t = threshold.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height*width));

        RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_threshold.text.fontSize = (int)(text_threshold.font_scale*width);


        // The button has no text of its own, so only its rect is set; its label is text_led.
        RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);

        RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_led.text.fontSize = (int)(width*text_led.font_scale);
    }

    /// <summary>
    /// Shows or hides all controls through the one GameObject. When shown, the button dropdown
    /// takes selection focus, not the type dropdown.
    /// </summary>
    public void SetActive(bool active) {
        game_event.SetActive(active);
        if (active)
            button.dropdown.Select();
    }

    /// <summary>
    /// Flips only the sprite and the flag; the click listener adds ToggleLED and Save.
    /// </summary>
    public void SwitchRadioLED() {
        if (!radio_led_toggle) {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOn();
        }
        else {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOff();
        }
        radio_led_toggle = !radio_led_toggle;
    }
}
}

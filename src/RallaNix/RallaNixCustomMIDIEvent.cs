/*
 * Builds the custom MIDI event panel under a "MIDI Event" GameObject parented to the inspector:
 * three dropdowns (custom MIDI action, after-pressure, threshold) and an LED radio button. Each
 * dropdown listener writes its choice into every selected row of the current map, in either the
 * map values table or the LED table, and then calls mapper.Save. SetValues works the other way,
 * loading a row's stored values into the controls while the changing flag keeps those listeners
 * from writing. SetTransform places and scales the controls for a given panel size, and SetActive
 * shows or hides the whole group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
/// <summary>
/// The constructor reads the mapper's dropdown and radio prefabs and its book font, so they need to
/// be available by then.
/// </summary>
public class RallaNixCustomMIDIEvent
{
    private RallaNixMapper mapper;

    private GameObject midi_event;

    /// <summary>
    /// Order matters because the listener turns an entry's index into the stored code: indices 0-6
    /// become 7-13 and indices 7-10 become 15-18. Inserting or reordering entries therefore changes
    /// what gets saved and how SetValues reads it back.
    /// </summary>
    public static string[] custom_choices = new string[]{"Down Octave", "Up Octave", "Down Scene", "Up Scene", "Chords", "Down Program", "Up Program", "Sustain", "Sustain Disable", "Velocity Disable", "Pitch Bend Disable"};
    private NorsanexDropdown custom_midi;
    private NorsanexText text_custom_midi;

    private NorsanexDropdown aftertouch;
    private NorsanexText text_aftertouch;

    private NorsanexDropdown threshold;
    private NorsanexText text_threshold;

    private NorsanexButton radio_led;
    private NorsanexText text_led;
    /// <summary>
    /// Mirrors the checkbox sprite; SwitchRadioLED flips it and SetValues sets it directly.
    /// </summary>
    private bool radio_led_toggle;
    // Set while SetValues fills in the controls, so their listeners leave the map alone.
    private bool changing;


    /// <summary>
    /// Builds every control and wires its listener. Positions here are the fractional values passed
    /// to SetRect, and pixel sizes come later from SetTransform.
    /// </summary>
    public RallaNixCustomMIDIEvent (RallaNixMapper map, GameObject inspector)
    {
        mapper = map;

        midi_event = new GameObject("MIDI Event");
        midi_event.transform.SetParent(inspector.transform);

        custom_midi = new NorsanexDropdown(midi_event, "CC", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(custom_midi.rect, 0.180f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.LARGE_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        for (int i=0; i<custom_choices.Length; i++) {
            custom_midi.dropdown.options.Add(new Dropdown.OptionData(custom_choices[i]));
        }
        // Both edits below run before the listener is attached, so they only refresh the
        // caption and never write to a zone or save.
        // The Dropdown only refreshes its caption when the value actually changes, so stepping to
        // 1 and back to 0 makes the first choice show.
        custom_midi.dropdown.value=1;
        custom_midi.dropdown.value=0;
        // With nothing selected, no table is written but Save still runs. With more than one zone
        // selected, SwitchButtonEvent is called once before the loop writes the same code into
        // each selected row.
        custom_midi.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                // Example: "Sustain" is index 7, so the second branch stores 7+8=15, while
                // "Chords" at index 4 stores 4+7=11. The code 14 is never produced.
                for (int i=0; i<selected.Count; i++) {
                    // Map our indices to MIDI modifier codes (column 1)
                    if (custom_midi.dropdown.value<7)
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i],1]=(byte) (custom_midi.dropdown.value+7);
                    else
                        mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i],1]=(byte) (custom_midi.dropdown.value+8);
                }
            }
            mapper.Save();
        });

        text_custom_midi = new NorsanexText(midi_event, "Custom MIDI", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_custom_midi.rect, 0.180f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3, RallaNixBottomPanel.TEXT_HEIGHT);

        text_aftertouch = new NorsanexText(midi_event, "After-Pressure", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_aftertouch.rect, 0.450f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3, RallaNixBottomPanel.TEXT_HEIGHT);
        aftertouch = new NorsanexDropdown(midi_event, "After-Pressure", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(aftertouch.rect, 0.450f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // Options 0-127 are numeric, with 0 shown as "Off". The three labelled modes follow at
        // indices 128, 129 and 130. The index itself is what gets stored, and all of these fit in
        // a byte.
        for (int i=0; i<128; i++) {
            if (i==0)
                aftertouch.dropdown.options.Add(new Dropdown.OptionData("Off"));
            else
                aftertouch.dropdown.options.Add(new Dropdown.OptionData(i+""));
        }
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Pitch"));
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Poly AT"));
        aftertouch.dropdown.options.Add(new Dropdown.OptionData("Ch AT"));
        // Same caption refresh as for the custom dropdown, done before the listener is attached.
        aftertouch.dropdown.value=1;
        aftertouch.dropdown.value=0;
        // Stores the raw option index in column 4 of each selected row, so SetValues can use the
        // stored byte straight back as the index.
        aftertouch.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                for (int i=0; i<selected.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues()[selected[i],4]=(byte)aftertouch.dropdown.value;
                }
            }
            mapper.Save();
        });
        

        threshold = new NorsanexDropdown(midi_event, "Threshold", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(threshold.rect, 0.600f, RallaNixBottomPanel.INPUT_Y, RallaNixBottomPanel.SMALL_INPUT_WIDTH, RallaNixBottomPanel.INPUT_HEIGHT);
        // Eleven options labelled 0 to 10. Only the index matters; it is looked up in
        // RallaNixMapper.threshold_vals when a choice is stored.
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
        // Unlike the other two listeners, this one writes the looked-up threshold value, not the
        // index, into column 2 of the LED table.
        threshold.dropdown.onValueChanged.AddListener(delegate{
            if (changing)
                return;
            List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            if (selected!=null && selected.Count>0) {
                if (selected.Count>1)
                    mapper.SwitchButtonEvent();
                for (int i=0; i<selected.Count; i++) {
                    mapper.GetOverlayList().GetCurrentMap().GetMapLED()[selected[i],2]=RallaNixMapper.threshold_vals[threshold.dropdown.value];
                }
            }
            mapper.Save();
        });
        text_threshold = new NorsanexText(midi_event, "Threshold", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_threshold.rect, 0.600f, RallaNixBottomPanel.TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH*3, RallaNixBottomPanel.TEXT_HEIGHT);

        // Create morph radio LED checkbox
        radio_led = new NorsanexButton(midi_event, "Morph Radio LED", mapper.button_radio_prefab);
        RallaNixUtil.SetRect(radio_led.rect, 0.75f, RallaNixBottomPanel.CHECK_Y, RallaNixBottomPanel.CHECK_SIZE, RallaNixBottomPanel.CHECK_SIZE);
        text_led = new NorsanexText(midi_event, "LED", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
        RallaNixUtil.SetRect(text_led.rect, 0.78f, RallaNixBottomPanel.RADIO_TEXT_Y, RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

        radio_led_toggle=false;
        // SwitchRadioLED runs first so that ToggleLED receives the state after the flip, which is
        // then saved.
        radio_led.button.onClick.AddListener(delegate {
            SwitchRadioLED();
            mapper.ToggleLED(radio_led_toggle);
            mapper.Save();
        });

    }

    /// <summary>
    /// Fits a box with a 6.66:1 width-to-height ratio inside the panel, after a border of one 64th
    /// of its width, and centres it by padding the longer side. Example: a 1280 by 100 panel gives
    /// a border of 20 and an inner ratio of 1240/60, above 6.66. So offset_x = (1280 - 60*6.66)/2 =
    /// 440.2, and width = 399.6.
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

        // Every font size and list row height below is the control's scale times this width, so
        // text and rows grow together with the fitted box.
        float width = panel_width - (offset_x*2);
        RallaNixUtil.SetRectTransform(custom_midi.dropdown.GetComponent<RectTransform>(), custom_midi.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        custom_midi.dropdown.itemText.fontSize = (int)(custom_midi.font_scale*width);
        custom_midi.dropdown.captionText.fontSize = (int)(custom_midi.font_scale*width);
        // The list template is resized too: the row Toggle and its parent both get the dropdown's
        // relative height times width, so the opened list's rows scale with the box.
        Toggle t = custom_midi.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(custom_midi.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(custom_midi.rect.height*width));

        RallaNixUtil.SetRectTransform(aftertouch.dropdown.GetComponent<RectTransform>(), aftertouch.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        aftertouch.dropdown.itemText.fontSize = (int)(aftertouch.font_scale*width);
        aftertouch.dropdown.captionText.fontSize = (int)(aftertouch.font_scale*width);
        t = aftertouch.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(aftertouch.rect.height*width));

        RallaNixUtil.SetRectTransform(text_custom_midi.text.GetComponent<RectTransform>(), text_custom_midi.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_custom_midi.text.fontSize = (int)(text_custom_midi.font_scale*width);

        RallaNixUtil.SetRectTransform(text_aftertouch.text.GetComponent<RectTransform>(), text_aftertouch.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_aftertouch.text.fontSize = (int)(text_aftertouch.font_scale*width);

        RallaNixUtil.SetRectTransform(threshold.dropdown.GetComponent<RectTransform>(), threshold.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        threshold.dropdown.itemText.fontSize = (int)(threshold.font_scale*width);
        threshold.dropdown.captionText.fontSize = (int)(threshold.font_scale*width);
        t = threshold.dropdown.template.GetComponentInChildren<Toggle>();
        t.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height*width));
        t.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(threshold.rect.height*width));

        RallaNixUtil.SetRectTransform(text_threshold.text.GetComponent<RectTransform>(), text_threshold.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_threshold.text.fontSize = (int)(text_threshold.font_scale*width);


        // The LED button has no font to scale, so only its rect is placed.
        RallaNixUtil.SetRectTransform(radio_led.button.GetComponent<RectTransform>(), radio_led.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);

        RallaNixUtil.SetRectTransform(text_led.text.GetComponent<RectTransform>(), text_led.rect, panel_width - (offset_x*2), panel_height - (offset_y*2), 0);
        text_led.text.fontSize = (int)(width*text_led.font_scale);
    }

    /// <summary>
    /// Hiding the one GameObject hides every control at once; when shown, the custom MIDI dropdown
    /// takes selection focus.
    /// </summary>
    public void SetActive(bool active) {
        midi_event.SetActive(active);
        if (active)
            custom_midi.dropdown.Select();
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

    /// <summary>
    /// Each assignment below that changes a dropdown value fires its onValueChanged listener, which
    /// changing keeps from writing to the selected zones and saving.
    /// </summary>
    public void SetValues(int custom_val, int aftertouch_val, int thres, int led) {
        // The custom code becomes an index again by undoing the listener's offset: 15 becomes
        // 15-8=7 (Sustain), and 11 becomes 11-7=4 (Chords).
        changing = true;
        // Map value to index
        if (custom_val<15)
            custom_midi.dropdown.value = custom_val-7;
        else
            custom_midi.dropdown.value = custom_val-8;
        // The stored after-pressure byte is used directly as the option index.
        aftertouch.dropdown.value = aftertouch_val;
        // Picks the first step whose value is at least thres. If thres is above every step, the
        // dropdown keeps whatever it showed before.
        for (int i=0; i<RallaNixMapper.threshold_vals.Length; i++) {
            if (thres <= RallaNixMapper.threshold_vals[i]) {
                threshold.dropdown.value = i;
                break;
            }
        }
        // Any positive led counts as on. The sprite is set directly rather than through
        // SwitchRadioLED, so neither ToggleLED nor Save runs.
        radio_led_toggle = led>0;
        if (radio_led_toggle) {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOn();
        }
        else {
            this.radio_led.button.image.overrideSprite = mapper.GetCheckOff();
        }
        changing = false;
    }
}
}

/*
 * Builds and drives the bottom inspector panel of the mapper window. The panel is a framed image
 * that holds a title, a description, a version label, an event-type dropdown and one editor object
 * per event kind. When an entry is selected, the caller passes its index and the map arrays to
 * SetValues. SetValues hides all editors, shows the matching one and sets the dropdown with its
 * listener detached. A later user change of the dropdown reaches SwitchButtonEvent, which rewrites
 * the type bytes of every selected entry, saves, and calls SetValues again for the first selected
 * entry. SetTransform turns the panel size into pixel geometry, using an aspect ratio chosen by
 * inspector_large, which SetValues, SetTitle, SetActive and SetLayoutValues switch.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// Owns the panel's UI objects but keeps no copy of the selection or the map data: every value
    /// it shows or rewrites is fetched from the mapper's current overlay and map at the moment of
    /// the call.
    /// </summary>
    public class RallaNixBottomPanel
    {

        public enum NorsanexEventDropdown
        {
            BUTTON, NONE
        } ;

        /// <summary>
        /// Font scales are fractions of a width. SetTransform multiplies them by the inspector
        /// width (or by the full panel width for the version label) and truncates to an int font
        /// size, so 0.019 × 1240 px gives size 23.
        /// </summary>
        public static float FONT_SCALE_SMALL = 0.015f;
        public static float FONT_SCALE_MED = 0.019f;
        public static float FONT_SCALE_LARGE = 0.025f;

        public static float CHECK_Y = 0.1f;
        public static float CHECK_SIZE = 0.025f;

        public static float RADIO_TEXT_Y = 0.102f;

        public static float INPUT_Y = 0.110f;
        public static float LARGE_INPUT_WIDTH = 0.25f;
        public static float INPUT_WIDTH = 0.2f;
        public static float SMALL_INPUT_WIDTH = 0.13f;
        public static float INPUT_HEIGHT = 0.04f;

        public static float TEXT_Y = 0.075f;
        public static float TEXT_WIDTH = 0.08f;
        public static float TEXT_HEIGHT = 0.025f;

        public static float TEXT_WIDTH_RADIO = 0.2f;

        public byte paperValue = 1;
        public ushort penValue = 60;
        public ushort paintingValue = 60;
        public ushort gestureValue = 20;
        /// <summary>
        /// Source of the font, the dropdown prefab, version info, device settings and the overlay
        /// list; every lookup in this class goes through it.
        /// </summary>
        private RallaNixMapper mapper;

        private Image panel_image;

        /// <summary>
        /// Framed image inside the panel that parents the title, the texts, the dropdown and every
        /// event editor; its displayed sprite switches between the normal and the large artwork.
        /// </summary>
        private Image inspector;
        private Sprite inspector_sprite;
        private Sprite inspector_large_sprite;
        private NorsanexText title_text;
        private NorsanexText description_text;
        private NorsanexText innovator_text;

        /// <summary>
        /// Its option index is the contract between SwitchButtonEvent and SetValues: 0 Keyboard, 1
        /// MIDI Note, 2 MIDI CC, 3 Media, 4 Gamepad, 5 MMC, 6 Morph MIDI Modifier, 7 MPE, 8
        /// Touchpad, 9 Setting, 10 Keyboard Slider, 11 MIDI CC Slider, 12 Knob Modifier, 13
        /// Pressure Button, 14 XYZ MIDI Pad, and 15 Innovator's while SetActive has appended it.
        /// Reordering options breaks both methods.
        /// </summary>
        private NorsanexDropdown button_dropdown;
        
        /// <summary>
        /// Editors are created once in the constructor and are afterwards only shown, hidden,
        /// filled and laid out; each receives the same panel geometry in SetTransform.
        /// </summary>
        private RallaNixMorphEvent morph_event;
        private RallaNixNoOverlayOld no_overlay_event;
        private RallaNixKeyboardEvent keyboard_button_event;
        private RallaNixKeyboardSliderEvent keyboard_slider_event;
        private RallaNixNoteEvent note_event;
        private RallaNixCCEvent cc_midi_event;
        private RallaNixCCSliderEvent cc_slider_event;
        private RallaNixMPEEvent mpe_event;
        private RallaNixXYZEvent xyz_event;
        private RallaNixGamepadEvent gamepad_event;
        private RallaNixTouchpadEvent touchpad_event;
        public RallaNixRenameEvent rename_event;
        private RallaNixMediaEvent media_event;
        private RallaNixCustomMIDIEvent custom_midi_event;
        private RallaNixSettingEvent setting_event;
        private RallaNixMMCEvent mmc_event;
        private RallaNixNoEvent no_event;
        private RallaNixLayoutEvent layout_event;

        private Font book_font;

        NorsanexText app_version;

        /// <summary>
        /// True while the inspector shows the large sprite. SetTransform reads it to pick aspect
        /// ratio 4.48 instead of 6.66, so the inspector's pixel size only follows a change of this
        /// flag on the next SetTransform call.
        /// </summary>
        public bool inspector_large;

        /// <summary>
        /// Description shown for every title except "Morph".
        /// </summary>
        private string overlay_str = "Click any control area on the Overlay above to change the event type and value. \nTo save the Map to your Morph, click the 'Send Map to Morph' button.";

        /// <summary>
        /// Shown by SetValues in place of an editor when the entry is sensing with no LED, which is
        /// the Innovator's choice.
        /// </summary>
        private string innovator_str = "The Norsanex Morph will behave like the Innovator's Overlay is on the Morph.\nIt will load any Layout and Map that is loaded onto the Innovator's Overlay. ";

        /// <summary>
        /// Builds the whole panel tree once. Rects are given here as fractions; SetTransform turns
        /// them into pixels from the panel size, so it has to run before the children have usable
        /// sizes.
        /// </summary>
        public RallaNixBottomPanel(RallaNixMapper map)
        {
            mapper = map;
            book_font = mapper.GetBookFont();
            // The large sprite is applied through overrideSprite rather than by replacing the base
            // sprite, and assigning inspector_sprite back restores the normal frame.
            inspector_sprite = Resources.Load<Sprite>("UI/Inspector");
            inspector_large_sprite = Resources.Load<Sprite>("UI/InspectorLarge");

            panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "BottomPanel", Color.white);

            inspector = RallaNixUtil.CreateImage(panel_image.gameObject, "Top", inspector_sprite);
            inspector_large = false;

            // Reads "v" followed by the major, minor and build numbers joined with dots, so 2, 1
            // and 7 give "v2.1.7". It is parented to the panel, not the inspector, so inspector
            // padding does not move it.
            app_version = new NorsanexText(panel_image.gameObject, "v"+ mapper.versionInfo.MajorVersionNumber+"."+ mapper.versionInfo.MinorVersionNumber  + "." + mapper.versionInfo.BuildVersionNumber , book_font, FONT_SCALE_SMALL);
            // Fractions of the panel: starts 80% across, 20% wide and 3% high, with text anchored
            // lower right.
            RallaNixUtil.SetRect(app_version.rect, 0.8f, 0f, 0.2f, 0.03f);
            app_version.text.color = new Color(0.3f, 0.3f, 0.3f);
            app_version.text.alignment = TextAnchor.LowerRight;

            title_text = new NorsanexText(inspector.gameObject, "Welcome to the RallaNix", book_font, FONT_SCALE_LARGE);
            RallaNixUtil.SetRect(title_text.rect, 0.034f, 0.045f, 0.43f, 0.045f);

            description_text = new NorsanexText(inspector.gameObject, "With the RallaNix, you can update, customize, and test your Norsanex Morph.", book_font, FONT_SCALE_MED);
            RallaNixUtil.SetRect(description_text.rect, 0.034f, 0.106f, 0.9f, 0.045f);
            
            // Shares the description's rect, so the two overlap. ResetEvents hides this text and
            // SetValues shows it only for the Innovator's choice.
            innovator_text = new NorsanexText(inspector.gameObject, innovator_str, book_font, FONT_SCALE_MED);
            RallaNixUtil.SetRect(innovator_text.rect, 0.034f, 0.106f, 0.9f, 0.045f);

            button_dropdown = new NorsanexDropdown(inspector.gameObject, "Button Event Type", mapper.dropdown_prefab, FONT_SCALE_MED);
            
            RallaNixUtil.SetRect(button_dropdown.rect, 0.75f, 0.03f, 0.23f, 0.04f);
            // This order fixes the index numbers tested in SwitchButtonEvent and SetValues; a
            // sixteenth option is appended and removed later by SetActive.
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Keyboard"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("MIDI Note"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("MIDI CC"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Media"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Gamepad"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("MMC"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Morph MIDI Modifier"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("MPE"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Touchpad"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Setting"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Keyboard Slider"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("MIDI CC Slider"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Knob Modifier"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Pressure Button"));
            button_dropdown.dropdown.options.Add(new Dropdown.OptionData("XYZ MIDI Pad"));

            // Unity's Dropdown ignores an assignment equal to its current value, so stepping to 1
            // and back to 0 forces the caption to refresh to "Keyboard". No listener is attached
            // yet, so neither step reaches SwitchButtonEvent.
            button_dropdown.dropdown.value = 1;
            button_dropdown.dropdown.value = 0;

            // Every editor is a child of the inspector, so it moves and hides together with it.
            morph_event = new RallaNixMorphEvent(mapper, inspector.gameObject);
            no_overlay_event = new RallaNixNoOverlayOld(mapper, inspector.gameObject);
            keyboard_button_event = new RallaNixKeyboardEvent(mapper, inspector.gameObject);
            keyboard_slider_event = new RallaNixKeyboardSliderEvent(mapper, inspector.gameObject);
            note_event = new RallaNixNoteEvent(mapper, inspector.gameObject);
            cc_midi_event = new RallaNixCCEvent(mapper, inspector.gameObject);
            cc_slider_event = new RallaNixCCSliderEvent(mapper, inspector.gameObject);
            gamepad_event = new RallaNixGamepadEvent(mapper, inspector.gameObject);
            touchpad_event = new RallaNixTouchpadEvent(mapper, inspector.gameObject);
            rename_event = new RallaNixRenameEvent(mapper, inspector.gameObject);
            media_event = new RallaNixMediaEvent(mapper, inspector.gameObject);
            custom_midi_event = new RallaNixCustomMIDIEvent(mapper, inspector.gameObject);
            setting_event = new RallaNixSettingEvent(mapper, inspector.gameObject);
            mmc_event = new RallaNixMMCEvent(mapper, inspector.gameObject);
            mpe_event = new RallaNixMPEEvent(mapper, inspector.gameObject);
            xyz_event = new RallaNixXYZEvent(mapper, inspector.gameObject);
            no_event = new RallaNixNoEvent(mapper, inspector.gameObject);
            layout_event = new RallaNixLayoutEvent(mapper, inspector.gameObject);

            // A user change of the dropdown rewrites the selected map entries and refreshes the
            // editors. SetValues removes and reattaches this same listener around its own value
            // assignments.
            button_dropdown.dropdown.onValueChanged.AddListener(delegate (int a)
            {
                 SwitchButtonEvent(true);
            });

            // Starts with every editor hidden and the dropdown off, so the first view is only the
            // title, the description and the version.
            ResetEvents();
            button_dropdown.dropdown.gameObject.SetActive(false);
        }

        /// <summary>
        /// Sets the heading. The exact title "Morph" switches the inspector into device-settings
        /// mode with the large sprite; any other title, including "morph" since Equals is
        /// case-sensitive, shows the overlay instructions.
        /// </summary>
        public void SetTitle(string title)
        {
            title_text.text.text = title;
            if(title.Equals("Morph"))
            {
                description_text.text.text = String.Empty;
                morph_event.SetActive(true);

                inspector_large = true;
                inspector.overrideSprite = inspector_large_sprite;


                // One row of settings per morph, indexed by the current morph number; eight
                // columns are read.
                byte[,] morph_settings = mapper.GetNorsanexDevices().GetSettings();
                int morph_number = mapper.GetCurrentMorph();
                // When no settings were read, or the current morph has no row, fixed defaults are
                // shown instead.
                if(morph_settings!= null && morph_number < morph_settings.GetLength(0))
                {
                    // Columns are passed out of storage order: the editor receives columns 0, 2, 3
                    // and 1, then 4 to 7, so column 1 lands in the fourth argument.
                    morph_event.SetValues(morph_settings[morph_number, 0], morph_settings[morph_number, 2], morph_settings[morph_number, 3], morph_settings[morph_number, 1], morph_settings[morph_number, 4], morph_settings[morph_number, 5], morph_settings[morph_number, 6], morph_settings[morph_number, 7]);
                }
                else
                {
                    morph_event.SetValues(0, 1, 15, 0, 1, 1, 1, 0);
                }
            }
            else
            {
                description_text.text.text = overlay_str;
            }
            // Hidden on both paths, whatever the title.
            no_overlay_event.SetActive(false);
        }

        /// <summary>
        /// Returns whatever the rename editor currently holds, not a stored copy.
        /// </summary>
        public string GetRename()
        {
            return rename_event.GetName();
        }

        /// <summary>
        /// Loads the name before changing visibility. The description is hidden while the rename
        /// editor is open and shown again when it closes, since both use the same inspector area.
        /// </summary>
        public void SetRename(bool active, string name)
        {
            rename_event.SetName(name);
            rename_event.SetActive(active);
            description_text.text.gameObject.SetActive(!active);
        }

        /// <summary>
        /// "active" means an entry is being edited, so the description is hidden. When false, the
        /// inspector goes back to the small sprite, the dropdown is hidden and all editors are
        /// reset. In both cases the Innovator's option is synced with the current overlay.
        /// </summary>
        public void SetActive(bool active)
        {
            description_text.text.gameObject.SetActive(!active);

            // Drops to the small sprite without calling RefreshLayout; the next SetTransform then
            // uses ratio 6.66.
            if (!active)
            {
                inspector_large = false;
                inspector.overrideSprite = inspector_sprite;
            }
            if (!active)
            {
                button_dropdown.dropdown.gameObject.SetActive(false);
                ResetEvents();
            }

            // The option exists only while the overlay is labelled "No Overlay". With 15 options
            // it is appended as index 15; with 16 or more and another overlay, index 15 is
            // removed. The count checks keep repeated calls from adding it twice.
            if (button_dropdown.dropdown.options.Count < 16 && mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("No Overlay"))
            {
                button_dropdown.dropdown.options.Add(new Dropdown.OptionData("Innovator's"));
            }
            else if (button_dropdown.dropdown.options.Count > 15 && !mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("No Overlay"))
            {
                button_dropdown.dropdown.options.RemoveAt(15);
            }
            
        }

        /// <summary>
        /// Applies the dropdown's current choice to every selected map entry. An entry whose type
        /// and subtype already belong to the choice keeps its parameters. Otherwise byte 0 gets the
        /// type, byte 1 the subtype, bytes 2 to 6 the choice's defaults and the LED bytes are
        /// reset, then the mapper saves. With update_val, the editors are refreshed afterwards.
        /// </summary>
        public void SwitchButtonEvent(bool update_val)
        {

            // Shown before the early return below, so the dropdown becomes visible even when
            // nothing is selected.
            button_dropdown.SetActive(true);

            int index = button_dropdown.dropdown.value;

            // Both arrays are indexed [entry, field]; every write below goes into these returned
            // arrays before Save is called.
            byte[,] values = mapper.GetOverlayList().GetCurrentMap().GetMapValuesValues();
            byte[,] leds = mapper.GetOverlayList().GetCurrentMap().GetMapLED();

            var inds = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
            // With no selection nothing is rewritten and the editors keep their current state.
            if(inds == null || inds.Count == 0)
            {
                return;
            }

            // Save runs once per entry that changes, so three selected entries that all change
            // type save three times; an entry that already matches does not save.
            for (var x = 0; x < inds.Count; x++)
            {

                var ind = inds[x];
                // Keyboard keeps entries on KEYSTROKE and on subtypes 1 and 3, the same set
                // SetValues shows as Keyboard, so picking the shown choice again changes nothing.
                // New entries start with LED byte 2 at 12.
                if (index == 0)
                {
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) && values[ind, 1] != ((byte)RallaNixMap.UIKeyboardType.KEYSTROKE) && values[ind, 1] != 1 && values[ind, 1] != 3))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD);
                        values[ind, 1] = ((byte)RallaNixMap.UIKeyboardType.KEYSTROKE);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 12;
                        mapper.Save();
                    }
                }
                else if (index == 1)
                {
                    // MIDI Note accepts CONTROL_NOTE, CC_TOUCH_VALUE, subtype 2 and
                    // CC_TOUCH_BUTTON, the set SetValues routes to the Note editor; new entries
                    // become CONTROL_NOTE.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE) && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_VALUE) && values[ind, 1] != 2 && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_BUTTON)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI);
                        values[ind, 1] = ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if (index == 2)
                {
                    // MIDI CC accepts CONTROL_RELATIVE and CONTROL_CC; new entries start as
                    // CONTROL_RELATIVE.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CONTROL_RELATIVE) && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CONTROL_CC)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI);
                        values[ind, 1] = ((byte)RallaNixMap.UIMidiControlType.CONTROL_RELATIVE);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if(index == 3)
                {
                    // Media is a keyboard subtype, so a keystroke entry switched to Media is
                    // rewritten and loses its key bytes.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) && values[ind, 1] != ((byte)RallaNixMap.UIKeyboardType.MEDIA)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD);
                        values[ind, 1] = ((byte)RallaNixMap.UIKeyboardType.MEDIA);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 12;
                        mapper.Save();
                    }
                }
                else if(index == 4)
                {
                    // Only the type byte is compared, so an entry on any gamepad subtype is kept;
                    // new entries start with LED byte 2 at 40.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.GAMEPAD))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.GAMEPAD);
                        values[ind, 1] = ((byte)RallaNixMap.UIGamepadType.GAMEPAD);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 40;
                        mapper.Save();
                    }
                }
                else if(index == 5)
                {
                    // MMC is a MIDI subtype; any other MIDI subtype is replaced and its parameters
                    // are zeroed.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) && values[ind, 1] != ((byte)RallaNixMap.UIMidiControlType.CONTROL_MMC)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI);
                        values[ind, 1] = ((byte)RallaNixMap.UIMidiControlType.CONTROL_MMC);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if (index == 6)
                {
                    // The modifier accepts any MIDI sub type except those owned by the Note, CC,
                    // CC slider and MMC choices. Areas already on another modifier sub type keep it.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) && (values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_RELATIVE) || values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_CC) || values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE) || values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_VALUE) || values[ind, 1] == 2 || values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_BUTTON) || values[ind, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_MMC) || values[ind, 1] == 3 || values[ind, 1] == 4 || values[ind, 1] == 20)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI);
                        // New modifier entries start as CC_MODIFIER. An entry on any MIDI subtype
                        // outside the listed ones is kept here and is shown by SetValues' last
                        // MIDI branch as this same choice.
                        values[ind, 1] = ((byte)RallaNixMap.UIMidiControlType.CC_MODIFIER);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if (index == 7)
                {
                    // MPE is a program-change subtype and, unlike most choices, seeds bytes 2 to 6
                    // with 60, 128, 74, 130 and 4 instead of zeros.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && values[ind, 1] != ((byte)RallaNixMap.UIProgramChangeType.MPE)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE);
                        values[ind, 1] = ((byte)RallaNixMap.UIProgramChangeType.MPE);
                        values[ind, 2] = 60;
                        values[ind, 3] = 128;
                        values[ind, 4] = 74;
                        values[ind, 5] = 130;
                        values[ind, 6] = 4;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if(index == 8)
                {
                    // Touchpad also rewrites entries on the Innovator's sensing subtype, so
                    // switching away from Innovator's always takes effect. New entries get subtype
                    // 5 and byte 4 at 200, which SetValues combines with byte 5 as 200 + 0 × 256 =
                    // 200.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.SENSING) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.SENSING) && values[ind, 1] == ((byte)RallaNixMap.UISensingType.SENSING_NO_LED)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.SENSING);
                        values[ind, 1] = 5;
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 200;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if(index == 9)
                {
                    // Only the type byte is compared, and the rewrite leaves the LED bytes
                    // untouched, unlike every other choice.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.SYSTEM))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.SYSTEM);
                        values[ind, 1] = ((byte)RallaNixMap.UISystemType.SYSTEM);
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        mapper.Save();
                    }
                }
                else if(index == 10)
                {
                    // Keyboard Slider accepts CCW, RIGHT and DOWN. A new entry's subtype comes
                    // from the overlay's control kind at the same index: 3 gives CCW, 4 gives
                    // RIGHT and any other value gives DOWN.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) && values[ind, 1] != ((byte)RallaNixMap.UIKeyboardType.CCW) && values[ind, 1] != ((byte)RallaNixMap.UIKeyboardType.RIGHT) && values[ind, 1] != ((byte)RallaNixMap.UIKeyboardType.DOWN)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD);
                        // Reads the overlay's own values array, not the map's, so the subtype
                        // follows the overlay's control at this index rather than the entry's
                        // previous event.
                        if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayValues().values[ind,1] == 3)
                        {
                            values[ind, 1] = ((byte)RallaNixMap.UIKeyboardType.CCW);
                        }
                        else if(mapper.GetOverlayList().GetCurrentOverlay().GetOverlayValues().values[ind, 1] == 4)
                        {
                            values[ind, 1] = ((byte)RallaNixMap.UIKeyboardType.RIGHT);
                        }
                        else
                        {
                            values[ind, 1] = ((byte)RallaNixMap.UIKeyboardType.DOWN);
                        }
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if (index == 11)
                {
                    // MIDI CC Slider accepts subtypes 3, 4 and 20; any other MIDI subtype, or a
                    // non-MIDI entry, is rewritten.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI) && values[ind, 1] != 3 && values[ind, 1] != 4 && values[ind, 1] != 20))
                    {
                        
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI);
                        // This picks the MIDI sub type (3, 4 or 20) from the overlay's control kind,
                        // the same way the keyboard slider choice picks CCW, RIGHT or DOWN.
                        if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayValues().values[ind, 1] == 7)
                        {
                            // Overlay kind 7 gives subtype 3, kind 6 gives subtype 4 and any other
                            // kind gives 20; SetValues then shows all three under the CC Slider
                            // choice.
                            values[ind, 1] = 3;
                            
                        }
                        else if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayValues().values[ind, 1] == 6)
                        {
                            values[ind, 1] = 4;
                        }
                        else
                        {
                            values[ind, 1] = 20;
                        }
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
                else if (index == 12)
                {
                    // Knob Modifier is keyboard subtype 9; SetValues labels its two keys CW and
                    // CCW.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) && values[ind, 1] != 9))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD);
                        values[ind, 1] = 9;
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 12;
                        mapper.Save();
                    }
                }
                else if(index == 13)
                {
                    // Pressure Button is keyboard subtype 8, with LED byte 2 starting at 120;
                    // SetValues labels its keys Down and Up.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD) && values[ind, 1] != 8))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD);
                        values[ind, 1] = 8;
                        values[ind, 2] = 0;
                        values[ind, 3] = 0;
                        values[ind, 4] = 0;
                        values[ind, 5] = 0;
                        values[ind, 6] = 0;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 120;
                        mapper.Save();
                    }
                }
                else if(index == 15)
                {
                    // Innovator's has no compatibility check, so choosing it rewrites every
                    // selected entry and saves even when the entry is already set, zeroing all
                    // parameter and LED bytes.
                    values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.SENSING);
                    values[ind, 1] = ((byte)RallaNixMap.UISensingType.SENSING_NO_LED);
                    values[ind, 2] = 0;
                    values[ind, 3] = 0;
                    values[ind, 4] = 0;
                    values[ind, 5] = 0;
                    values[ind, 6] = 0;
                    leds[ind, 0] = 0;
                    leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                    leds[ind, 2] = 0;
                    mapper.Save();
                }
                else if (index == 14)
                {
                    // XYZ MIDI Pad is a program-change subtype and seeds bytes 2 to 6 with 60, 20,
                    // 21, 22 and 4.
                    if (values[ind, 0] != ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) || (values[ind, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && values[ind, 1] != ((byte)RallaNixMap.UIProgramChangeType.XYZ_MIDI_PAD)))
                    {
                        values[ind, 0] = ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE);
                        values[ind, 1] = ((byte)RallaNixMap.UIProgramChangeType.XYZ_MIDI_PAD);
                        values[ind, 2] = 60;
                        values[ind, 3] = 20;
                        values[ind, 4] = 21;
                        values[ind, 5] = 22;
                        values[ind, 6] = 4;
                        leds[ind, 0] = 0;
                        leds[ind, 1] = ((byte)RallaNixMap.MorphButtonEvent.NONE);
                        leds[ind, 2] = 0;
                        mapper.Save();
                    }
                }
            }

            // Only the first selected entry drives the editors afterwards, even when several
            // entries were rewritten.
            if (update_val)
            {
                SetValues(inds[0], values, leds);
            }
            
        }

        /// <summary>
        /// Hides every editor and the Innovator text but leaves the dropdown and the description as
        /// they are; callers then show what they need.
        /// </summary>
        public void ResetEvents()
        {
            morph_event.SetActive(false);
            keyboard_button_event.SetActive(false);
            keyboard_slider_event.SetActive(false);
            note_event.SetActive(false);
            cc_midi_event.SetActive(false);
            cc_slider_event.SetActive(false);
            gamepad_event.SetActive(false);
            touchpad_event.SetActive(false);
            no_overlay_event.SetActive(false);
            media_event.SetActive(false);
            rename_event.SetActive(false);
            custom_midi_event.SetActive(false);
            setting_event.SetActive(false);
            mmc_event.SetActive(false);
            no_event.SetActive(false);
            layout_event.SetActive(false);
            mpe_event.SetActive(false);
            xyz_event.SetActive(false);
            innovator_text.text.gameObject.SetActive(false);
        }

        /// <summary>
        /// Lays out the panel in pixels. The padding is 1/64 of the width, and the inspector keeps
        /// a fixed aspect ratio inside the padded area, so any surplus on the long side becomes
        /// extra padding. Example: 1280 × 300 gives padding 20 and ratio 1240/260 ≈ 4.77, below
        /// 6.66, so the bottom padding becomes (300 − 1240/6.66)/2 ≈ 56.9.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            // The float arguments are truncated to ints here, dropping fractions of a pixel.
            RallaNixUtil.SetTransform(panel_image, (int)x, (int)y, (int)panel_width, (int)panel_height);

            RallaNixUtil.SetRectTransform(app_version.text.GetComponent<RectTransform>(), app_version.rect, panel_width, 0,0);
            // The version font scales with the whole panel width, not the inspector width.
            app_version.text.fontSize = (int)(app_version.font_scale * panel_width);

            // Both paddings start equal; at most one of them is enlarged below, depending on which
            // side is too long for the ratio.
            float padding = panel_width / 64f;
            float side_padding = padding;
            float bottom_padding = padding;
            float aspect_ratio = 6.66f;

            if (inspector_large)
            {
                aspect_ratio = 4.48f;
            }

            // A wider area enlarges the side padding instead. 1920 × 200 gives padding 30 and
            // ratio 1860/140 ≈ 13.3, so the side padding becomes (1920 − 140 × 6.66)/2 ≈ 493.8
            // while the bottom padding stays 30.
            if (((panel_width - 2 * padding) / (panel_height - 2 * padding)) > aspect_ratio)
            {
                side_padding = (panel_width - (panel_height - 2 * padding) * aspect_ratio) / 2;
            }
            else
            {
                bottom_padding = (panel_height - (panel_width - 2 * padding) / aspect_ratio) / 2;
            }
            
            // The inspector height subtracts the bottom padding once, while the texts and dropdown
            // below are sized against the panel height minus twice that padding.
            RallaNixUtil.SetTransform(inspector, (int)side_padding, (int)bottom_padding, (int)(panel_width - (side_padding * 2)), (int)(panel_height - bottom_padding));
            float inspector_width = (panel_width - (side_padding * 2));
            RallaNixUtil.SetRectTransform(title_text.text.GetComponent<RectTransform>(), title_text.rect, panel_width - (side_padding * 2), panel_height - (bottom_padding * 2), 0);
            // Fonts scale with the inspector width and truncate: 0.025 × 1240 gives a title size
            // of 31.
            title_text.text.fontSize = (int)(title_text.font_scale * inspector_width);
            RallaNixUtil.SetRectTransform(description_text.text.GetComponent<RectTransform>(), description_text.rect, panel_width - (side_padding * 2), panel_height - (bottom_padding * 2), 0);
            description_text.text.fontSize = (int)(description_text.font_scale * inspector_width);

            RallaNixUtil.SetRectTransform(innovator_text.text.GetComponent<RectTransform>(), innovator_text.rect, panel_width - (side_padding * 2), panel_height - (bottom_padding * 2), 0);
            innovator_text.text.fontSize = (int)(innovator_text.font_scale * inspector_width);

            RallaNixUtil.SetRectTransform(button_dropdown.dropdown.GetComponent<RectTransform>(), button_dropdown.rect, panel_width - (side_padding * 2), panel_height - (bottom_padding * 2), 0);
            // The item and caption fonts both use the medium scale, so the open list matches the
            // closed control.
            button_dropdown.dropdown.itemText.fontSize = (int)(FONT_SCALE_MED * inspector_width);

            button_dropdown.dropdown.captionText.fontSize = (int)(FONT_SCALE_MED * inspector_width);
            // The template must contain a Toggle. Its row and the row's parent are both given the
            // dropdown's fractional height times the inspector width, so 0.04 × 1240 gives 49 px
            // rows.
            var toggle = button_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(button_dropdown.rect.height * inspector_width));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(button_dropdown.rect.height * inspector_width));

            // Each editor receives the raw panel geometry and does its own layout from it.
            morph_event.SetTransform(x, y, panel_width, panel_height);
            keyboard_button_event.SetTransform(x, y, panel_width, panel_height);
            keyboard_slider_event.SetTransform(x, y, panel_width, panel_height);
            note_event.SetTransform(x, y, panel_width, panel_height);
            cc_midi_event.SetTransform(x, y, panel_width, panel_height);
            cc_slider_event.SetTransform(x, y, panel_width, panel_height);
            gamepad_event.SetTransform(x, y, panel_width, panel_height);
            touchpad_event.SetTransform(x, y, panel_width, panel_height);
            no_overlay_event.SetTransform(x, y, panel_width, panel_height);
            media_event.SetTransform(x, y, panel_width, panel_height);
            rename_event.SetTransform(x, y, panel_width, panel_height);
            custom_midi_event.SetTransform(x, y, panel_width, panel_height);
            setting_event.SetTransform(x, y, panel_width, panel_height);
            mmc_event.SetTransform(x, y, panel_width, panel_height);
            no_event.SetTransform(x, y, panel_width, panel_height);
            layout_event.SetTransform(x, y, panel_width, panel_height);
            mpe_event.SetTransform(x, y, panel_width, panel_height);
            xyz_event.SetTransform(x, y, panel_width, panel_height);
        }

        /// <summary>
        /// Switches the inspector to the layout editor for the first selected entry. It hides the
        /// dropdown and every other editor, then fills the layout editor with the entry's four
        /// position values, a six-digit hex string and settings byte 0. It always ends in large
        /// mode.
        /// </summary>
        public void SetLayoutValues()
        {
            button_dropdown.dropdown.gameObject.SetActive(false);

            morph_event.SetActive(false);
            keyboard_button_event.SetActive(false);
            keyboard_slider_event.SetActive(false);
            note_event.SetActive(false);
            cc_midi_event.SetActive(false);
            cc_slider_event.SetActive(false);
            gamepad_event.SetActive(false);
            touchpad_event.SetActive(false);
            no_overlay_event.SetActive(false);
            media_event.SetActive(false);
            rename_event.SetActive(false);
            custom_midi_event.SetActive(false);
            setting_event.SetActive(false);
            mmc_event.SetActive(false);
            no_event.SetActive(false);
            mpe_event.SetActive(false);
            xyz_event.SetActive(false);
            innovator_text.text.gameObject.SetActive(false);

            // Shown before the data checks, so an empty selection still shows the layout editor,
            // cleared.
            layout_event.SetActive(true);
            if (mapper.GetOverlayList().GetCurrentMap() != null)
            {
                var inds = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (inds != null && inds.Count > 0)
                {
                    int index = inds[0];
                    RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
                    // Settings bytes 1 to 3 each become two lowercase hex digits, so 255, 128 and
                    // 0 give "ff8000".
                    string hex = map.GetMapValues().settings[index, 1].ToString("x2") + map.GetMapValues().settings[index, 2].ToString("x2") + map.GetMapValues().settings[index, 3].ToString("x2");

                    layout_event.SetValues(map.GetMapValues().positions[index, 0], map.GetMapValues().positions[index, 1], map.GetMapValues().positions[index, 2], map.GetMapValues().positions[index, 3], hex, map.GetMapValues().settings[index, 0]);
                }
                else
                {
                    // Cleared rather than left showing an earlier entry when nothing is selected
                    // or no map is loaded.
                    layout_event.Clear();
                }
            }
            else
            {
                layout_event.Clear();
            }
            
            // RefreshLayout runs only when moving from small to large, so repeated calls while
            // already large do not repeat it.
            if (!inspector_large)
            {
                mapper.RefreshLayout();
            }

            // Set after the check above, so that check sees the size from before this call.
            inspector_large = true;

            inspector.overrideSprite = inspector_large_sprite;
        }

        /// <summary>
        /// Shows the editor for entry i and moves the dropdown to the matching choice. Branches
        /// test the type byte and then the subtype, and the first match wins. An entry matching no
        /// branch leaves every editor hidden and the dropdown value unchanged.
        /// </summary>
        public void SetValues(int i, byte[,] values, byte[,] leds)
        {
            button_dropdown.dropdown.gameObject.SetActive(true);

            // Hides all editors first, so only the one chosen below ends up visible.
            ResetEvents();

            // Detaching the listener keeps the value assignments below from calling
            // SwitchButtonEvent and rewriting the entry being displayed; the listener is
            // reattached at the end.
            button_dropdown.dropdown.onValueChanged.RemoveAllListeners();
            // Program-change entries (MPE and XYZ) and layout mode use the large inspector.
            // RefreshLayout runs only when the size actually flips, in either direction.
            if ((i < values.GetLength(0) && values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE)) || mapper.IsLayoutMode())
            {
                if (!inspector_large)
                {
                    mapper.RefreshLayout();
                }
                inspector_large = true;
                inspector.overrideSprite = inspector_large_sprite;
            }
            else
            {
                if (inspector_large)
                {
                    mapper.RefreshLayout();
                }
                inspector_large = false;
                inspector.overrideSprite = inspector_sprite;
            }
            // Keyboard-type entries cover plain keys, three slider variants, the knob and pressure
            // subtypes and media, told apart by byte 1.
            if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD))
            {
                // KEYSTROKE and subtypes 1 and 3 show as Keyboard, with the labels "Key" and "FN
                // Key".
                if (values[i,1] == ((byte)RallaNixMap.UIKeyboardType.KEYSTROKE)|| values[i, 1] == 1 || values[i, 1] == 3)
                {
                    keyboard_button_event.SetActive(true);
                    button_dropdown.dropdown.value = 0;
                    keyboard_button_event.SetText("Key", "FN Key");
                    keyboard_button_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i,2], leds[i,1]);
                }
                else if (values[i, 1] == ((byte)RallaNixMap.UIKeyboardType.RIGHT))
                {
                    // Each slider subtype sets its own pair of key labels and passes the subtype
                    // through as the first argument, so one editor serves RIGHT, DOWN and CCW.
                    keyboard_slider_event.SetActive(true);
                    button_dropdown.dropdown.value = 10;
                    keyboard_slider_event.SetText("Right", "Left");
                    keyboard_slider_event.SetValues(values[i, 1], values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else if (values[i, 1] == ((byte)RallaNixMap.UIKeyboardType.DOWN))
                {
                    keyboard_slider_event.SetActive(true);
                    button_dropdown.dropdown.value = 10;
                    keyboard_slider_event.SetText("Down", "Up");
                    keyboard_slider_event.SetValues(values[i, 1], values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else if (values[i, 1] == ((byte)RallaNixMap.UIKeyboardType.CCW))
                {
                    keyboard_slider_event.SetActive(true);
                    button_dropdown.dropdown.value = 10;
                    keyboard_slider_event.SetText("CW", "CCW");
                    keyboard_slider_event.SetValues(values[i, 1], values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else if (values[i, 1] == 9)
                {
                    keyboard_button_event.SetActive(true);
                    button_dropdown.dropdown.value = 12;
                    keyboard_button_event.SetText("CW", "CCW");
                    keyboard_button_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else if (values[i, 1] == 8)
                {
                    keyboard_button_event.SetActive(true);
                    button_dropdown.dropdown.value = 13;
                    keyboard_button_event.SetText("Down", "Up");
                    keyboard_button_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else if (values[i, 1] == ((byte)RallaNixMap.UIKeyboardType.MEDIA))
                {
                    media_event.SetActive(true);
                    button_dropdown.dropdown.value = 3;
                    media_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
                else
                {
                    // Unknown keyboard subtypes fall back to the Keyboard choice without SetText,
                    // so the key labels from an earlier call stay in place.
                    keyboard_button_event.SetActive(true);
                    button_dropdown.dropdown.value = 0;
                    keyboard_button_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                }
            }
            else if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI))
            {
                
                // Order matters: the Note subtypes are tested before the slider set 3, 4, 20 and
                // before CC. Any MIDI subtype that none of the first four branches claims is shown
                // as the Morph MIDI Modifier.
                if (values[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE) || values[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_VALUE) || values[i, 1] == 2 || values[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_BUTTON))
                {
                    button_dropdown.dropdown.value = 1;
                    note_event.SetValues(values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1], values[i, 5]);
                    note_event.SetActive(true);
                }
                else if (values[i, 1] == 4 || values[i, 1] == 3 || values[i, 1] == 20)
                {
                    // The slider subtype is passed first, so the editor can tell 3, 4 and 20
                    // apart.
                    button_dropdown.dropdown.value = 11;
                    cc_slider_event.SetValues( values[i, 1], values[i, 2], values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                    cc_slider_event.SetActive(true);
                }
                else if (values[i,1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_CC) || values[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_RELATIVE))
                {
                    button_dropdown.dropdown.value = 2;
                    cc_midi_event.SetValues(values[i,1], values[i,2], values[i,3],values[i, 4], leds[i, 2], leds[i, 1]);
                    cc_midi_event.SetActive(true);
                }
                else if (values[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_MMC))
                {
                    button_dropdown.dropdown.value = 5;
                    // The MMC editor receives bytes 3 and 4 only; byte 2 is not shown.
                    mmc_event.SetValues(values[i, 3], values[i, 4], leds[i, 2], leds[i, 1]);
                    mmc_event.SetActive(true);
                }
                else
                {
                    button_dropdown.dropdown.value = 6;
                    // The modifier editor receives the subtype and byte 4, so it can display
                    // whichever MIDI subtype fell through to it.
                    custom_midi_event.SetValues( values[i, 1], values[i,4], leds[i, 2], leds[i, 1]);
                    custom_midi_event.SetActive(true);
                }
                
            }
            else if (values[i,0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && values[i, 1] == ((byte)RallaNixMap.UIProgramChangeType.MPE))
            {
                // Receives bytes 2 to 6, then the LED bytes in the order 1, 2, the reverse of most
                // editors.
                button_dropdown.dropdown.value = 7;
                mpe_event.SetValues(values[i, 2], values[i, 3], values[i, 4], values[i, 5], values[i, 6],leds[i,1],leds[i,2]);
                mpe_event.SetActive(true);
            }
            else if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && values[i, 1] == ((byte)RallaNixMap.UIProgramChangeType.XYZ_MIDI_PAD))
            {
                button_dropdown.dropdown.value = 14;
                xyz_event.SetValues(values[i, 2], values[i, 3], values[i, 4], values[i, 5], values[i, 6],leds[i,1],leds[i,2]);
                xyz_event.SetActive(true);
            }
            else if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.GAMEPAD))
            {
                button_dropdown.dropdown.value = 4;
                // Byte 2 is passed before the subtype byte.
                gamepad_event.SetValues(values[i, 2], values[i, 1],leds[i,2],leds[i,1]);
                gamepad_event.SetActive(true);
            }
            else if (values[i,0]==((byte)RallaNixMap.MapValueTypeUI.SENSING) && values[i,1] == ((byte)RallaNixMap.UISensingType.SENSING_NO_LED))
            {
                // The Innovator's choice has no editor and shows the fixed Innovator text instead.
                // This test must stay before the general sensing test below, which would otherwise
                // show the entry as a touchpad.
                button_dropdown.dropdown.value = 15;
                innovator_text.text.gameObject.SetActive(true);
            }
            else if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.SENSING))
            {
                button_dropdown.dropdown.value = 8;
                // Bytes 4 and 5 form a 16-bit value, low byte first: 200 and 1 give 200 + 256 =
                // 456.
                touchpad_event.SetValues(values[i, 1], values[i, 3], values[i, 4] + (values[i, 5] << 8), leds[i, 2], leds[i, 1]);
                touchpad_event.SetActive(true);
            }
            else if (values[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.SYSTEM))
            {
                button_dropdown.dropdown.value = 9;
                // Passes the subtype and byte 2 to the settings editor, with LED bytes 2 and 1.
                setting_event.SetValues(values[i, 1], values[i, 2], leds[i, 2], leds[i, 1]);
                setting_event.SetActive(true);
            }

            
            // Reattached last, so only later changes by the user reach SwitchButtonEvent.
            button_dropdown.dropdown.onValueChanged.AddListener(delegate (int a)
            {
                SwitchButtonEvent(true);
            });
            
        }
    }

}

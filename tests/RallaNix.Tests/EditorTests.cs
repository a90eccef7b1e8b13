/*
 * Inspector tests that drive the app with a command script (until, click, pick, hold, release,
 * frames, screen) run by Host against a Setup. Each test then checks two things: the rows written
 * to the stored map file, parsed into bytes, and the last screen listing. Most tests pick an event
 * type on one widget, set its fields, then turn the LED on at threshold 5. Each test then asserts
 * the seven-byte values row, the LED row and the widget's label drawn in the changed colour. Each
 * Setup is disposed by its using block at the end of the test.
 */
using System.IO;
using System.Linq;
using Xunit;
using static ScreenListing;

// Each event editor of the inspector, one field edited, stored in the map and shown on the widget;
// LED on/off and threshold on each.
public class EditorTests
{
    /// <summary>
    /// Clicking the LED radio toggles it, so this turns the LED on only from an off state;
    /// AssertLEDOnAndThreshold5 relies on that.
    /// </summary>
    const string LEDOnThreshold5 = "click \"Morph Radio LED\"\npick Threshold 5\n";

    // Starts on the pad's QWERTY Keyboard map, selects the widget, runs the edits; returns the last screen.
    static string Edit(Setup setup, int widget, string edits)
    {
        // The script always ends with two frames and a screen dump, so the returned listing
        // reflects the edits.
        string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Widget Button " + widget + "\"\n" + edits +
                                              "frames 2\nscreen\n", setup);
        // Only the last dump is kept; output with no screen at all would give index -1 and throw
        // IndexOutOfRangeException.
        string[] screens = Host.Screens(output);
        return screens[screens.Length - 1];
    }

    static string Type(string type)
    {
        // Both names are quoted so that names with spaces stay one argument, e.g. Type("MIDI
        // Note") gives pick "Button Event Type" "MIDI Note".
        return "pick \"Button Event Type\" \"" + type + "\"\n";
    }

    // The row of a table ("values", "led") in the stored map of the overlay.
    static byte[] Stored(Setup setup, string table, int row, string overlay = "QWERTY Keyboard")
    {
        // The row is split on single spaces and each part is parsed with byte.Parse, so a value
        // above 255 or a doubled space would throw; "0 0 20 58 15 0 0" becomes {0, 0, 20, 58, 15,
        // 0, 0}.
        return StoredMaps.Row(StoredMaps.OfOverlay(setup, overlay), table, row).Split(' ').Select(byte.Parse).ToArray();
    }

    // The widget's label, in the colour of a widget that differs from the saved state.
    static string Changed(string label)
    {
        // The colour must follow the text attribute directly, since the result is matched as one
        // substring of the listing.
        return "text=\"" + label + "\" color=#FFFF00FF";
    }

    static void AssertLEDOnAndThreshold5(string screen, byte[] led)
    {
        // LED column 1 nonzero means the LED is on.
        Assert.True(led[1] > 0);
        // A picked threshold of 5 is expected as 60 in LED column 2.
        Assert.Equal(60, led[2]);
        Assert.Equal("check-on", Value(screen, "Morph Radio LED", "sprite"));
        Assert.Equal("5", Caption(screen, "Threshold"));
    }

    [Fact]
    public void KeyEditorStoresKeyFNKeyAndCtrlAltShiftWinAndLabelsTheWidgetWithThem()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 1, Type("Keyboard") + "pick Key \"Q (20)\"\npick \"FN Key\" \"F1 (58)\"\n" +
                "click \"Morph Radio Ctrl\"\nclick \"Morph Radio Alt\"\nclick \"Morph Radio Shift\"\nclick \"Morph Radio GUI\"\n" + LEDOnThreshold5);
            // Column 2 holds the key code 20 from "Q (20)", column 3 the FN key 58 from "F1 (58)",
            // and column 4 holds 15 with all four modifier radios on.
            Assert.Equal(new byte[] { 0, 0, 20, 58, 15, 0, 0 }, Stored(setup, "values", 1));
            // The label lists the modifiers as Ctrl Shift Alt Win, not in the order they were
            // clicked.
            Assert.Contains(Changed("Q Ctrl Shift Alt Win"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 1));
        }
    }

    [Fact]
    public void KeyboardSliderEditorStoresAKnobAndItsKey()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 30, Type("Keyboard Slider") + "pick Slider Knob\npick Key \"A (4)\"\n" + LEDOnThreshold5);
            // Column 1 is 7 for the knob slider and column 2 holds the key code 4.
            Assert.Equal(new byte[] { 0, 7, 4, 0, 0, 0, 0 }, Stored(setup, "values", 30));
            // The doubled backslash makes the expected text contain a literal backslash-n, as the
            // listing escapes newlines.
            Assert.Contains(Changed("A\\n\\n\\nOff"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 30));
        }
    }

    [Fact]
    public void NoteEditorStoresChannelNoteAndAfterPressure()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 31, Type("MIDI Note") + "pick Channel 10\npick Note C4\npick After-Pressure \"Ch AT\"\n" + LEDOnThreshold5);
            // Channel 10 is stored as 9 in column 2, C4 as 72 in column 3, and "Ch AT" as 130 in
            // column 4.
            Assert.Equal(new byte[] { 1, 5, 9, 72, 130, 0, 0 }, Stored(setup, "values", 31));
            Assert.Contains(Changed("C4"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 31));
        }
    }

    [Fact]
    public void NotePitchBendUncheckedSetsBit7OfColumn5AndStillShowsUncheckedAfterSelectingAnotherWidgetAndComingBack()
    {
        using (Setup setup = new Setup()) {
            // The text "Pitchbend" lies over its checkbox's name, so the checkbox is clicked by position.
            string screen = Edit(setup, 31, Type("MIDI Note") + "click 1062,69\nclick \"Widget Button 30\"\nclick \"Widget Button 31\"\n");
            // Only the pitchbend box is touched, so column 5 is exactly 128, bit 7 alone.
            Assert.Equal(128, Stored(setup, "values", 31)[5]);
            // Widget 30 is selected and then 31 again, so this shows the box rebuilt from the
            // stored bit, not the state of the last click.
            Assert.Equal("check-off", Value(screen, "Pitchbend", "sprite"));
        }
    }

    [Fact]
    public void CCEditorStoresTheCCNumber()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 32, Type("MIDI CC") + "pick CC 7\n" + LEDOnThreshold5);
            // The CC number goes in column 3; column 1 is 1 here and 3 for the CC slider below.
            Assert.Equal(new byte[] { 1, 1, 0, 7, 0, 0, 0 }, Stored(setup, "values", 32));
            Assert.Contains(Changed("7"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 32));
        }
    }

    [Fact]
    public void CCSliderEditorStoresAKnobAndItsCC()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 33, Type("MIDI CC Slider") + "pick Slider Knob\npick CC 74\n" + LEDOnThreshold5);
            // This row is the same as the CC row apart from column 1 (3) and the number 74.
            Assert.Equal(new byte[] { 1, 3, 0, 74, 0, 0, 0 }, Stored(setup, "values", 33));
            Assert.Contains(Changed("74"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 33));
        }
    }

    [Fact]
    public void MediaEditorStoresTheMediaKey()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 34, Type("Media") + "pick Media \"Volume Up (12)\"\n" + LEDOnThreshold5);
            // Volume Up is stored by its code 12 in column 2.
            Assert.Equal(new byte[] { 0, 4, 12, 0, 0, 0, 0 }, Stored(setup, "values", 34));
            // The label is the short "Vol Up", not the picked name.
            Assert.Contains(Changed("Vol Up"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 34));

            // The key 35 and the media key 34 selected together and made Media: 35 takes the defaults, 34 keeps its key.
            Host.RunWithoutErrors("until Morph-001A\nclick \"Widget Button 34\"\nclick \"Widget Button 35\"\nhold LeftControl\n" +
                                  "click \"Widget Button 34\"\nrelease LeftControl\n" + Type("Media") + "frames 2\n", setup);
            // Widget 34 was already Media, so re-applying the type keeps its key 12.
            Assert.Equal(new byte[] { 0, 4, 12, 0, 0, 0, 0 }, Stored(setup, "values", 34));
            // Widget 35 is switched to Media with key 0, the type's default.
            Assert.Equal(new byte[] { 0, 4, 0, 0, 0, 0, 0 }, Stored(setup, "values", 35));
        }
    }

    [Fact]
    public void GamepadEditorStoresTypeButtonAndTheChosenThresholdInLEDColumn2()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 35, Type("Gamepad") + "pick CC \"Circle Button\"\npick Button 7\n" + LEDOnThreshold5);
            // "Circle Button" is picked on the control named CC; the button number 7 lands in
            // column 2.
            Assert.Equal(new byte[] { 2, 3, 7, 0, 0, 0, 0 }, Stored(setup, "values", 35));
            Assert.Contains(Changed("7"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 35));
        }
    }

    [Fact]
    public void MMCEditorStoresTheCommand()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 36, Type("MMC") + "pick MMC \"Record Strobe\"\n" + LEDOnThreshold5);
            // Record Strobe is stored as 6 in column 3, with column 1 set to 14.
            Assert.Equal(new byte[] { 1, 14, 0, 6, 0, 0, 0 }, Stored(setup, "values", 36));
            Assert.Contains(Changed("Record Strobe"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 36));
        }
    }

    [Fact]
    public void MIDIModifierEditorStoresTheModifier()
    {
        using (Setup setup = new Setup()) {
            // From a CC slider, which the modifier choice turns into a modifier too.
            string screen = Edit(setup, 37, Type("MIDI CC Slider") + Type("Morph MIDI Modifier") + "pick CC Sustain\n" + LEDOnThreshold5);
            // Only columns 0 and 1 are nonzero, even though the label shows the picked Sustain.
            Assert.Equal(new byte[] { 1, 15, 0, 0, 0, 0, 0 }, Stored(setup, "values", 37));
            Assert.Contains(Changed("Sustain"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 37));
        }
    }

    [Fact]
    public void MPEEditorStoresTheNote()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 38, Type("MPE") + "pick Note C4\n" + LEDOnThreshold5);
            // Only the note was picked; 72 is C4 as in the note test, and the other columns are
            // expected as given.
            Assert.Equal(new byte[] { 3, 0, 72, 128, 74, 130, 4 }, Stored(setup, "values", 38));
            Assert.Contains(Changed("MPE C4"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 38));
        }
    }

    [Fact]
    public void XYZEditorStoresTheNote()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 39, Type("XYZ MIDI Pad") + "pick Note C4\n" + LEDOnThreshold5);
            // This uses the same C4 value 72 as the MPE row, with column 1 set to 1 and the
            // following columns set to 20, 21 and 22.
            Assert.Equal(new byte[] { 3, 1, 72, 20, 21, 22, 4 }, Stored(setup, "values", 39));
            Assert.Contains(Changed("XYZ C4"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 39));
        }
    }

    [Fact]
    public void TouchpadEditorStoresTheAreaAndItsClickLevel()
    {
        using (Setup setup = new Setup()) {
            string screen = Edit(setup, 40, Type("Touchpad") + "pick CC \"Stylus Area\"\npick \"Pen Click\" 7\n" + LEDOnThreshold5);
            // A pen click level of 7 is expected as 120 in column 4.
            Assert.Equal(new byte[] { 4, 3, 0, 0, 120, 0, 0 }, Stored(setup, "values", 40));
            Assert.Contains(Changed("Stylus Area"), screen);
            AssertLEDOnAndThreshold5(screen, Stored(setup, "led", 40));
        }
    }

    [Fact]
    public void SettingEditorKeepsTheLEDOfTheWidgetStoresSettingAndValueAndTurnsTheLEDOff()
    {
        using (Setup setup = new Setup()) {
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Widget Button 41\"\nclick \"Morph Radio LED\"\n" +
                Type("Setting") + "screen\npick CC Reset\npick Value 100\nclick \"Morph Radio LED\"\npick Threshold 5\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            // This screen is dumped right after switching to Setting, so the LED turned on earlier
            // survives the type change.
            Assert.Equal("check-on", Value(screens[0], "Morph Radio LED", "sprite"));
            Assert.Equal(new byte[] { 5, 1, 100, 0, 0, 0, 0 }, Stored(setup, "values", 41));
            // The second LED click toggles the LED off (column 1 is 0), while threshold 5 is still
            // stored as 60.
            Assert.Equal(new byte[] { 0, 0, 60 }, Stored(setup, "led", 41));
            Assert.Contains(Changed("Reset"), screens[1]);
            Assert.Equal("check-off", Value(screens[1], "Morph Radio LED", "sprite"));
        }
    }

    [Fact]
    public void SelectingAKeyAMediaKeyOrASettingKeepsAStoredThresholdThatLiesBetweenTheSteps()
    {
        using (Setup setup = new Setup()) {
            // Widget 1 is the media key Home, 31 the key E; 41 is made a Setting. Each gets threshold 30 (steps 20 and 40).
            Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nframes 2\n", setup);
            string file = StoredMaps.FileOfOverlay(setup, "QWERTY Keyboard");
            string[] map = File.ReadAllLines(file);
            // Widget 41 is made a Setting by writing its type 5 straight into the file before the
            // next launch reads it.
            map[StoredMaps.RowIndex(map, "values", 41)] = "5 0 0 0 0 0 0";
            foreach (int widget in new[] { 1, 31, 41 })
                map[StoredMaps.RowIndex(map, "led", widget)] = "0 0 30";
            // The rewritten file is read back by the second launch below.
            File.WriteAllLines(file, map);

            // Each is selected and its LED turned on, which saves the map.
            Host.RunWithoutErrors("until Morph-001A\nclick \"Widget Button 1\"\nclick \"Morph Radio LED\"\nclick \"Widget Button 31\"\n" +
                                  "click \"Morph Radio LED\"\nclick \"Widget Button 41\"\nclick \"Morph Radio LED\"\nframes 2\n", setup);
            // 30 must survive unchanged rather than being moved to step 20 or 40 when the editor
            // shows it.
            foreach (int widget in new[] { 1, 31, 41 })
                Assert.Equal(30, Stored(setup, "led", widget)[2]);
        }
    }

    [Fact]
    public void AnEditWithSeveralWidgetsSelectedTurnsThemAllToTheShownEditorsTypeAndWritesEach()
    {
        using (Setup setup = new Setup()) {
            // Widget 31 is the key E, widget 1 the media key Home.
            string screen = Edit(setup, 31, "hold LeftControl\nclick \"Widget Button 1\"\nrelease LeftControl\npick Key \"Q (20)\"\n");
            // Widget 31 was selected first, so the key editor is shown and its pick applies to
            // both widgets.
            Assert.Equal(new byte[] { 0, 0, 20, 0, 0, 0, 0 }, Stored(setup, "values", 31));
            // The former media key 1 now holds the key type 0 and key 20, the same as widget 31.
            Assert.Equal(new byte[] { 0, 0, 20, 0, 0, 0, 0 }, Stored(setup, "values", 1));
            // Splitting on the label yields one more piece than there are matches, so 3 pieces
            // means exactly two changed widgets.
            Assert.Equal(2, screen.Split(Changed("Q")).Length - 1);
        }
    }

    [Fact]
    public void LEDOnAWidgetWithItsOwnOverlayLEDSegmentLightsThatSegment()
    {
        using (Setup setup = new Setup()) {
            // Music Production's H slider 20 (x 120, width 104 mm) has the segment LEDs 12-21; from its width it would get 12-22.
            Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Add Overlay\"\nclick \"Music Production\"\nclick \"Widget Button 20\"\n" +
                Type("MIDI Note") + "click \"Morph Radio LED\"\nframes 2\n", setup);
            // 12 is the first segment LED and 10 the count of LEDs 12 to 21; a count taken from
            // the width would be 11.
            Assert.Equal(new byte[] { 12, 10, 0 }, Stored(setup, "led", 20, "Music Production"));
        }
    }
}

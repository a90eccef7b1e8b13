/*
 * Drives the whole program as a subprocess through console scripts and checks two things: the
 * screen listings it prints and the maps it stores in the Setup's data folder, as read by
 * StoredMaps. Each test builds a fresh Setup, sends a script through Host.RunWithoutErrors, which
 * also fails on any script exception or unknown console target, and splits the output into screen
 * listings with Host.Screens. Tests that run twice with the same Setup restart the program on the
 * same stored data, so only the first run's script needs the tutorial-closing click. The helpers
 * below read a listing by element name, through ScreenListing's Value, Lines, Rect, Count and
 * Caption.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static ScreenListing;

// Add Overlay, switching overlay and map, selecting widgets, the event type, saving every
// edit, Rename, Duplicate/Delete, Set Save State/Revert to Saved, Mute MIDI, Export/Import Map.
public class MapTests
{
    // Morph-001A reports the QWERTY Keyboard overlay, so the first start makes and shows its map "QWERTY Win"
    // (Maps/1.txt); the click closes the first launch's tutorial.
    const string Start = "until Morph-001A\nclick 5,5\n";
    // The options menu, from the top bar's "..." button.
    const string Menu = "click \"Edit Button\"\n";
    // The pointer leaves the entry it clicked, so entries show their own colour, not the hover tint.
    const string Away = "move 5,5\n";
    /// <summary>
    /// Widget Button 0 is the Esc key and Widget Button 31 is E on the QWERTY overlay, as the Key
    /// captions asserted below show.
    /// </summary>
    const string Esc = "Widget Button 0", E = "Widget Button 31";
    /// <summary>
    /// The values row widget 0 stores when untouched (EscValues), and the row it stores after only
    /// picking MIDI Note (NoteValues). The tests compare stored rows against these strings
    /// directly.
    /// </summary>
    const string EscValues = "0 3 41 0 0 0 0", NoteValues = "1 5 0 0 0 0 0";

    /// <summary>
    /// Single throws when no stored map, or more than one, has this label, so a call also checks
    /// that the label is unique. Index 1 of a stored map is its label.
    /// </summary>
    static string[] Map(Setup setup, string label)
    {
        return StoredMaps.InOrder(setup).Single(m => m[1] == label);
    }

    /// <summary>
    /// Drops the first two entries, the overlay name and the map label, so maps that differ only in
    /// name still compare equal. The import test relies on this.
    /// </summary>
    static string Tables(string[] map)
    {
        return string.Join("\n", map.Skip(2));
    }

    /// <summary>The inspector's title.</summary>
    static string Title(string screen)
    {
        // The inspector's title element keeps this name whatever it shows; only its text changes
        // with the overlay or page, for example "Piano Overlay" or "Morph".
        return Value(screen, "Welcome to the RallaNix", "text");
    }

    /// <summary>The picture of the overlay area.</summary>
    static string Picture(string screen)
    {
        // The overlay area's picture is the sprite of the element named Morph, such as "Piano" or
        // "Video Editing".
        return Value(screen, "Morph", "sprite");
    }

    /// <summary>A map entry of the left panel (its label is white; the add-overlay tiles' are black).</summary>
    static bool Listed(string screen, string label)
    {
        // Only a line ending in exactly the label with white text counts, so a tile with the same
        // label in black text is not taken for a map entry.
        return Lines(screen, label).Any(line => line.EndsWith("] text=\"" + label + "\" color=#FFFFFFFF"));
    }

    /// <summary>The left panel's entry of the current map.</summary>
    static bool Marked(string screen, string label)
    {
        // The current map's mark is a line among those matching the label that has empty text and
        // the grey #4C4C4CFF colour; unmarked entries have no such line.
        return Lines(screen, label).Any(line => line.EndsWith("] text=\"\" color=#4C4C4CFF"));
    }

    /// <summary>
    /// Two runs on one Setup: the first measures the tile layout, and the second clicks a tile and
    /// checks the new map.
    /// </summary>
    [Fact]
    public void AddOverlayOpensTheTilesAndATileMakesAStoredMapThatIsListedAndShown()
    {
        using (Setup setup = new Setup()) {
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + "screen\nclick \"Add Overlay\"\nframes 1\nscreen\n", setup));
            // Add Overlay must widen the right panel to more than three times its width and hide
            // the overlay panel; Rect gives x, y, width, height.
            Assert.True(Rect(screens[1], "RightPanel")[2] > 3 * Rect(screens[0], "RightPanel")[2]);
            Assert.Equal(0, Count(screens[1], "OverlayPanel"));
            // The first element named Piano is the Piano tile.
            int[] tile = Rect(screens[1], "Piano");
            // The tile's centre uses integer halves: a tile at [100,200,61,40] gives "130,220".
            string centre = (tile[0] + tile[2] / 2) + "," + (tile[1] + tile[3] / 2);

            // A restart on the same Setup, so the script skips the tutorial click and clicks the
            // tile at the measured point.
            string shown = Host.Screens(Host.RunWithoutErrors("until Morph-001A\nclick \"Add Overlay\"\nframes 1\nclick " + centre + "\n" +
                Away + "screen\n", setup))[0];
            Assert.Equal("Piano Overlay", Title(shown));
            Assert.Equal("Piano", Picture(shown));
            Assert.Contains("text=\"C3\"", shown);
            Assert.True(Listed(shown, "QWERTY Win") && Listed(shown, "Piano"));
            Assert.True(Marked(shown, "Piano"));
            Assert.False(Marked(shown, "QWERTY Win"));
            // The first start stored QWERTY Win, so the Piano map is the second one; its overlay
            // name and label are both Piano.
            List<string[]> maps = StoredMaps.InOrder(setup);
            Assert.Equal(2, maps.Count);
            Assert.Equal(new[] { "Piano", "Piano" }, maps[1].Take(2));
            Assert.StartsWith("values 36 7", maps[1][2]);
        }
    }

    /// <summary>
    /// Three maps on three overlays; each screen checks that only the clicked entry is marked and
    /// that title and picture follow its overlay.
    /// </summary>
    [Fact]
    public void LeftPanelEntriesSwitchOverlayAndMapAndTheOverlayAreaAndTitleFollow()
    {
        using (Setup setup = new Setup()) {
            string output = Host.RunWithoutErrors(Start + "click \"Add Overlay\"\nclick \"QWERTY Mac\"\nclick \"Add Overlay\"\n" +
                "click \"Video Mac\"\nclick \"QWERTY Win\"\n" + Away + "screen\nclick \"Video Mac\"\n" + Away + "screen\n" +
                "click \"QWERTY Mac\"\n" + Away + "screen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[0]));
            Assert.Equal("QWERTY Keyboard", Picture(screens[0]));
            Assert.Contains("text=\"Caps Lock\"", screens[0]);
            Assert.True(Marked(screens[0], "QWERTY Win"));
            Assert.False(Marked(screens[0], "QWERTY Mac") || Marked(screens[0], "Video Mac"));

            Assert.Equal("Video Editing Overlay", Title(screens[1]));
            Assert.Equal("Video Editing", Picture(screens[1]));
            Assert.DoesNotContain("text=\"Caps Lock\"", screens[1]);
            Assert.True(Marked(screens[1], "Video Mac"));
            Assert.False(Marked(screens[1], "QWERTY Win") || Marked(screens[1], "QWERTY Mac"));

            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[2]));
            Assert.True(Marked(screens[2], "QWERTY Mac"));
            Assert.False(Marked(screens[2], "QWERTY Win") || Marked(screens[2], "Video Mac"));
        }
    }

    /// <summary>
    /// Each selected widget draws one HighlightTop, so counting them counts the selection.
    /// </summary>
    [Fact]
    public void ClickingAWidgetShowsItsEventAndCtrlClickAddsToTheSelection()
    {
        using (Setup setup = new Setup()) {
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\nscreen\nhold LeftControl\nclick \"" + E + "\"\n" +
                "release LeftControl\nscreen\nclick \"" + E + "\"\nscreen\n", setup));
            Assert.Equal(1, Count(screens[0], "HighlightTop"));
            Assert.Equal("Keyboard", Caption(screens[0], "Button Event Type"));
            Assert.Equal("Esc (41)", Caption(screens[0], "Key"));
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[0]));
            // Ctrl adds E; the inspector keeps the first selected widget's event.
            Assert.Equal(2, Count(screens[1], "HighlightTop"));
            Assert.Equal("Esc (41)", Caption(screens[1], "Key"));
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[1]));
            // A plain click selects only the clicked widget.
            Assert.Equal(1, Count(screens[2], "HighlightTop"));
            Assert.Equal("E (8)", Caption(screens[2], "Key"));
        }
    }

    /// <summary>
    /// Only widgets 0 and 31 are selected, so only their rows take the MPE defaults and both led
    /// rows turn to zeros; widget 30, never selected, keeps its own row.
    /// </summary>
    [Fact]
    public void ChangingTheEventTypeGivesEverySelectedWidgetThatTypesDefaults()
    {
        using (Setup setup = new Setup()) {
            string shown = Host.Screens(Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\nhold LeftControl\nclick \"" + E + "\"\n" +
                "release LeftControl\npick \"Button Event Type\" MPE\nscreen\n", setup))[0];
            Assert.Equal("MPE", Caption(shown, "Button Event Type"));
            Assert.Equal("C3", Caption(shown, "Note"));
            Assert.Equal("Channel Aftertouch", Caption(shown, "Pressure"));
            string[] map = Map(setup, "QWERTY Win");
            foreach (int widget in new[] { 0, 31 }) {
                Assert.Equal("3 0 60 128 74 130 4", StoredMaps.Row(map, "values", widget));
                Assert.Equal("0 0 0", StoredMaps.Row(map, "led", widget));
            }
            Assert.Equal("0 0 26 0 0 0 0", StoredMaps.Row(map, "values", 30));
        }
    }

    /// <summary>
    /// Quit ends the first run, and the second run reads the edit back both from the inspector and
    /// from the stored values row.
    /// </summary>
    [Fact]
    public void AnEditIsStillThereAfterQuittingAndStartingAgain()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\npick \"Button Event Type\" \"MIDI Note\"\npick Channel 5\nquit\n", setup);
            string shown = Host.Screens(Host.RunWithoutErrors("until Morph-001A\nclick \"" + Esc + "\"\nscreen\n", setup))[0];
            Assert.Equal("MIDI Note", Caption(shown, "Button Event Type"));
            Assert.Equal("5", Caption(shown, "Channel"));
            Assert.Equal("1 5 4 0 0 0 0", StoredMaps.Row(Map(setup, "QWERTY Win"), "values", 0));
        }
    }

    /// <summary>
    /// Ten backspaces clear "QWERTY Win" (10 characters) and four clear "Live", so each typed name
    /// replaces the old one entirely.
    /// </summary>
    [Fact]
    public void RenameMapTakesTheTypedNameFromTheSaveButtonOrReturn()
    {
        using (Setup setup = new Setup()) {
            string output = Host.RunWithoutErrors(Start + Menu + "click \"Rename Map\"\n" + Host.KeyPresses("Backspace", 10) +
                "type Live\nclick Save\n" + Away + "screen\n" +
                Menu + "click \"Rename Map\"\n" + Host.KeyPresses("Backspace", 4) + "type Studio\nkey Return\n" + Away + "screen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.True(Marked(screens[0], "Live"));
            Assert.False(Listed(screens[0], "QWERTY Win"));
            Assert.True(Marked(screens[1], "Studio"));
            Assert.False(Listed(screens[1], "Live"));
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[1]));
            // Renaming changes the one stored map in place: it keeps the overlay name and the
            // untouched Esc row.
            List<string[]> maps = StoredMaps.InOrder(setup);
            Assert.Single(maps);
            Assert.Equal(new[] { "QWERTY Keyboard", "Studio" }, maps[0].Take(2));
            Assert.Equal(EscValues, StoredMaps.Row(maps[0], "values", 0));
        }
    }

    /// <summary>
    /// The duplicate takes the name with " 2" appended and becomes the current map; deleting the
    /// original then leaves the copy, which carries the MIDI Note edit.
    /// </summary>
    [Fact]
    public void DuplicateMapAddsASelectedCopyAndDeleteMapShowsTheMapLeft()
    {
        using (Setup setup = new Setup()) {
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\npick \"Button Event Type\" \"MIDI Note\"\n" +
                Menu + "click \"Duplicate Map\"\n" + Away + "screen\n" +
                "click \"QWERTY Win\"\n" + Menu + "click \"Delete Map\"\n" + Away + "screen\n", setup));
            Assert.True(Listed(screens[0], "QWERTY Win"));
            Assert.True(Marked(screens[0], "QWERTY Win 2"));
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[0]));
            // The original is deleted: the copy, with the original's edit, is what is left and shown.
            Assert.False(Listed(screens[1], "QWERTY Win"));
            Assert.True(Marked(screens[1], "QWERTY Win 2"));
            Assert.Equal("QWERTY Keyboard Overlay", Title(screens[1]));
            List<string[]> maps = StoredMaps.InOrder(setup);
            Assert.Single(maps);
            Assert.Equal("QWERTY Win 2", maps[0][1]);
            Assert.Equal(NoteValues, StoredMaps.Row(maps[0], "values", 0));
        }
    }

    /// <summary>
    /// Set Save State is made in the first run. After the restart, a Media edit is undone by Revert
    /// to Saved, and the stored values and values_original rows both hold the saved MIDI Note row.
    /// </summary>
    [Fact]
    public void RevertToSavedUndoesTheEditsMadeSinceSetSaveStateEvenAfterARestart()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\npick \"Button Event Type\" \"MIDI Note\"\n" + Menu +
                "click \"Set Save State\"\nframes 1\n", setup);
            string[] screens = Host.Screens(Host.RunWithoutErrors("until Morph-001A\nclick \"" + Esc + "\"\n" +
                "pick \"Button Event Type\" Media\nscreen\n" + Menu + "click \"Revert to Saved\"\nclick \"" + Esc + "\"\nscreen\n", setup));
            Assert.Equal("Media", Caption(screens[0], "Button Event Type"));
            Assert.Equal("MIDI Note", Caption(screens[1], "Button Event Type"));
            string[] map = Map(setup, "QWERTY Win");
            Assert.Equal(NoteValues, StoredMaps.Row(map, "values", 0));
            Assert.Equal(NoteValues, StoredMaps.Row(map, "values_original", 0));
        }
    }

    /// <summary>
    /// Clicking Mute MIDI closes the menu (no Popup), and reopening the menu shows the toggled
    /// label each time.
    /// </summary>
    [Fact]
    public void MuteMidiTurnsItsLabelToUnmuteMidiAndBack()
    {
        using (Setup setup = new Setup()) {
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + Menu + "screen\nclick \"Mute MIDI\"\nscreen\n" + Menu + "screen\n" +
                "click \"Unmute MIDI\"\n" + Menu + "screen\n", setup));
            Assert.Contains("text=\"Mute MIDI\"", screens[0]);
            Assert.Equal(0, Count(screens[1], "Popup"));
            Assert.Contains("text=\"Unmute MIDI\"", screens[2]);
            Assert.DoesNotContain("text=\"Mute MIDI\"", screens[2]);
            Assert.Contains("text=\"Mute MIDI\"", screens[3]);
        }
    }

    /// <summary>
    /// Export writes a file named after the map label into the chosen folder. The duplicate takes
    /// "QWERTY Win 2", so the import must skip to "QWERTY Win 3".
    /// </summary>
    [Fact]
    public void ExportMapWritesTheChosenPathAndImportMapMakesANewMapWithTheSameValuesUnderANameNoMapOfTheOverlayHas()
    {
        using (Setup setup = new Setup()) {
            string folder = Directory.CreateDirectory(Path.Combine(setup.Dir, "exported")).FullName;
            string file = Path.Combine(folder, "QWERTY Win");
            // A duplicate takes "QWERTY Win 2" before the import.
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\npick \"Button Event Type\" \"MIDI Note\"\n" +
                Menu + "click \"Export Map\"\nchoose \"" + folder + "\"\nframes 2\n" + Menu + "click \"Duplicate Map\"\n" +
                Menu + "click \"Import Map\"\nchoose \"" + file + "\"\n" + Away + "screen\n" +
                "click \"" + Esc + "\"\nscreen\n", setup));
            string[] exported = File.ReadAllLines(file);
            Assert.Equal(new[] { "QWERTY Keyboard", "QWERTY Win" }, exported.Take(2));
            List<string[]> maps = StoredMaps.InOrder(setup);
            Assert.Equal(3, maps.Count);
            Assert.Equal(new[] { "QWERTY Keyboard", "QWERTY Win 3" }, maps[2].Take(2));
            // The exported file and the imported map carry the same tables as the source map; only
            // the labels differ.
            Assert.Equal(Tables(maps[0]), Tables(exported));
            Assert.Equal(Tables(maps[0]), Tables(maps[2]));
            Assert.True(Listed(screens[0], "QWERTY Win") && Listed(screens[0], "QWERTY Win 2"));
            Assert.True(Marked(screens[0], "QWERTY Win 3"));
            Assert.Equal("MIDI Note", Caption(screens[1], "Button Event Type"));
        }
    }

    /// <summary>
    /// Deleting the only map of the QWERTY overlay falls back to the pad page, titled "Morph", with
    /// the pad's entry marked; the Video Mac map stays stored and can be opened from its entry.
    /// </summary>
    [Fact]
    public void DeletingTheLastMapOfAnOverlayReturnsToThePadPageAndLeavesTheOtherOverlaysReachable()
    {
        using (Setup setup = new Setup()) {
            string[] screens = Host.Screens(Host.RunWithoutErrors(Start + "click \"Add Overlay\"\nclick \"Video Mac\"\nclick \"QWERTY Win\"\n" +
                Menu + "click \"Delete Map\"\n" + Away + "screen\nclick \"Video Mac\"\n" + Away + "screen\n", setup));
            Assert.Equal("Morph", Title(screens[0]));
            Assert.Contains("Morph Name: Morph-001A", screens[0]);
            Assert.False(Listed(screens[0], "QWERTY Win"));
            Assert.DoesNotContain("text=\"QWERTY Keyboard\" color=#CCCCCCFF", screens[0]);
            Assert.True(Listed(screens[0], "Video Mac"));
            Assert.True(Marked(screens[0], "Morph-001A"));
            Assert.False(Marked(screens[0], "Video Mac"));
            Assert.Equal(new[] { "Video Mac" }, StoredMaps.InOrder(setup).Select(m => m[1]));

            Assert.Equal("Video Editing Overlay", Title(screens[1]));
            Assert.Equal("Video Editing", Picture(screens[1]));
            Assert.True(Marked(screens[1], "Video Mac"));
        }
    }

    /// <summary>
    /// Return alone saves the unchanged name; the result must still be one map that keeps its MIDI
    /// Note row.
    /// </summary>
    [Fact]
    public void RenamingAMapToItsOwnNameKeepsItsValuesInOneMap()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors(Start + "click \"" + Esc + "\"\npick \"Button Event Type\" \"MIDI Note\"\n" + Menu +
                "click \"Rename Map\"\nkey Return\nframes 1\n", setup);
            List<string[]> maps = StoredMaps.InOrder(setup);
            Assert.Single(maps);
            Assert.Equal("QWERTY Keyboard", maps[0][0]);
            Assert.Equal(NoteValues, StoredMaps.Row(maps[0], "values", 0));
        }
    }
}

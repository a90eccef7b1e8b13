/*
 * Exercises the app shell through Host scripts and reads each `screen` listing with the
 * ScreenListing helpers, brought in by the static using. Positions come from each element's
 * x,y,w,h rectangle, where a larger y lies higher on screen; the menu and hover checks depend on
 * that. PadWith and ManyMaps prepare the Setup before a script runs: the first fixes the single
 * pad's fitted overlay, and the second runs the app once so the QWERTY map file exists to copy.
 * Assertions count one listing per `screen` command, so a script that quits early yields fewer.
 */
using System;
using System.IO;
using Xunit;
using static ScreenListing;

// Left menu, options menu, tutorial and feedback tool, Ctrl/Cmd+Q, live feedback, dropdown type-ahead,
// Art overlay info.
public class ShellTests
{
    const string Tutorial = "Morphs and Overlays";
    const string ArtInfo = "For more information about the Art Overlay, click here.";

    /// <summary>
    /// Y of the first element with that name; Rect fails the test if no such element is listed.
    /// </summary>
    static int Y(string screen, string name) { return Rect(screen, name)[1]; }

    // Equal rects but for the rounding of each edge to whole pixels.
    static void Near(int[] expected, int[] actual)
    {
        // Compares x, y, width and height in turn; a difference of one pixel either way passes.
        for (int i = 0; i < 4; i++)
            Assert.True(Math.Abs(expected[i] - actual[i]) <= 1, string.Join(",", expected) + " != " + string.Join(",", actual));
    }

    // A setup whose pads file holds one pad fitted with the overlay of row `overlay` (RallaNixDevices.OVERLAY_REGS).
    static Setup PadWith(int overlay)
    {
        // Serial, firmware 0.15.3 and battery 87 stay fixed and only the overlay row varies, so
        // PadWith(5) writes "MX2001A 0.15.3 87 5".
        Setup setup = new Setup();
        File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 " + overlay + "\n");
        return setup;
    }

    // After a first run made the QWERTY map 1.txt, 19 more maps of it ("Map 2" .. "Map 20"), so the menu's rows overflow.
    static void ManyMaps(Setup setup)
    {
        // This first run writes the map file 1.txt that the loop then copies.
        Host.RunWithoutErrors("until Morph-001A\n", setup);
        string folder = Path.Combine(setup.Data, "Maps");
        string[] lines = File.ReadAllLines(Path.Combine(folder, "1.txt"));
        for (int i = 2; i <= 20; i++) {
            // Only the second line changes, so each copy differs from 1.txt by its name alone; the
            // loop writes 2.txt through 20.txt.
            lines[1] = "Map " + i;
            File.WriteAllLines(Path.Combine(folder, i + ".txt"), lines);
        }
    }

    [Fact]
    public void BurgerButtonHidesAndShowsTheLeftMenuAndTheWheelOverItScrollsItsRows()
    {
        using (Setup setup = new Setup()) {
            ManyMaps(setup);
            // Menu Button is clicked twice with a listing after each, then the wheel turns over
            // the menu at x 150, first by -3 and then by 1.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick \"Menu Button\"\nscreen\nclick \"Menu Button\"\nscreen\n" +
                                                  "move 150,400\nscroll -3\nscreen\nscroll 1\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(4, screens.Length);
            // The first click hides the menu entirely, and the overlay panel then starts at x 0.
            Assert.Null(Line(screens[0], "LeftPanel"));
            Assert.Null(Line(screens[0], "Morph-001A"));
            Assert.Contains("OverlayPanel [0,", screens[0]);
            Assert.Contains("LeftPanel [0,0,", screens[1]);
            Assert.Contains("Map 20", screens[1]);

            // Row pitch: the first pad's row lies one row above the second's, so the difference is
            // positive.
            int row = Y(screens[1], "Morph-001A") - Y(screens[1], "Morph-002B");
            Assert.True(row > 0);
            foreach (string name in new[] { "Morph-001A", "Visualizer", "Map 20" }) {
                // Scrolling -3 raises each row by three pitches, and turning back by 1 leaves a
                // net of two, within two pixels. With a 40-pixel pitch, the first check accepts
                // 118 to 122.
                Assert.InRange(Y(screens[2], name) - Y(screens[1], name), 3 * row - 2, 3 * row + 2);
                Assert.InRange(Y(screens[3], name) - Y(screens[1], name), 2 * row - 2, 2 * row + 2);
            }
            // Add Overlay keeps its place while the rows scroll.
            Assert.Equal(Y(screens[1], "Add Overlay"), Y(screens[2], "Add Overlay"));
        }
    }

    [Fact]
    public void WheelScrollsTheLeftMenuOnlyUnderThePointerAndNoFurtherThanItsLastRow()
    {
        using (Setup setup = new Setup()) {
            ManyMaps(setup);
            // The first turn is over the overlay panel at x 800. The second turns far past the end
            // of the list, and the third far back.
            string output = Host.RunWithoutErrors("until Morph-001A\nmove 800,300\nscroll -3\nscreen\nmove 150,400\nscroll -50\nscreen\n" +
                                                  "scroll 50\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(3, screens.Length);
            // No scroll bar is listed before the menu has been scrolled, and one is listed after.
            Assert.Null(Line(screens[0], "Scroll Bar"));
            Assert.NotNull(Line(screens[1], "Scroll Bar"));

            // Pointer over the overlay: nothing moved. Scrolled to the end: the last map row sits just above the footer.
            int top = Y(screens[0], "Morph-001A");
            int footer = Rect(screens[1], "LeftPanelFooter")[3];
            // -50 overshoots the list, yet Map 20 stops between the footer's height and 40 pixels
            // above it.
            Assert.InRange(Y(screens[1], "Map 20"), footer, footer + 40);
            Assert.True(Y(screens[1], "Morph-001A") > top);
            // Turning +50 brings the first row back exactly to its start and no further.
            Assert.Equal(top, Y(screens[2], "Morph-001A"));
        }
    }

    [Fact]
    public void OptionsMenuOpensFromTheDotsButtonAndRightClickAndClosesOnAClickOutsideItAndTheTopBar()
    {
        using (Setup setup = new Setup()) {
            // Six listings: after closing the tutorial, after the dots button, after a click
            // outside, after a right-click there, after a click on norsanex in the top bar, and
            // after another click outside.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nscreen\nclick \"Edit Button\"\nscreen\nclick 800,200\nscreen\n" +
                                                  "rclick 800,200\nscreen\nclick norsanex\nscreen\nclick 800,200\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(6, screens.Length);
            // The expected open state for each listing: clicking norsanex leaves an open menu
            // open, and the next click outside closes it.
            bool[] open = { false, true, false, true, true, false };
            for (int i = 0; i < open.Length; i++) {
                // Each of the five items must match the expected state in every listing.
                foreach (string item in new[] { "Tutorial", "Rename Map", "Duplicate Map", "Export Map", "Mute MIDI" })
                    Assert.Equal(open[i], screens[i].Contains("text=\"" + item + "\""));
            }
        }
    }

    [Fact]
    public void RightClickOpensNoOptionsMenuOnThePadPageOrTheAddOverlayView()
    {
        using (Setup setup = new Setup()) {
            // Right-clicks on Morph-001A's page and then in the Add Overlay view; neither listing
            // may show a menu item.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick Morph-001A\nrclick 800,300\nscreen\n" +
                                                  "click \"Add Overlay\"\nrclick 800,300\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Contains("Morph Name", screens[0]);
            Assert.Contains("No Overlay", screens[1]);
            foreach (string screen in screens)
                Assert.DoesNotContain("Rename Map", screen);
        }
    }

    [Fact]
    public void TutorialOpensFromTheOptionsMenuAndFeedbackShowsTheToolAndTakesAScreenshot()
    {
        using (Setup setup = new Setup()) {
            // Opens the tutorial from the options menu, clicks outside and opens Feedback, then
            // closes the tool and clicks widget 0.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nscreen\nclick \"Edit Button\"\nclick Tutorial\nscreen\n" +
                                                  "click 800,200\nclick Feedback\nframes 2\nscreen\n" +
                                                  "click Close\nframes 2\nclick \"Widget Button 0\"\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(4, screens.Length);
            Assert.DoesNotContain(Tutorial, screens[0]);
            Assert.Contains(Tutorial, screens[1]);
            Assert.Contains("For More Help, Click Here to Go to Our Guide", screens[1]);

            // The tool dims the whole window, and a screenshot is taken.
            Assert.DoesNotContain(Tutorial, screens[2]);
            Assert.NotNull(Line(screens[2], "Popup"));
            // The popup's rectangle starts at the window origin.
            Assert.StartsWith("Popup [0,0,", Line(screens[2], "Popup"));
            // Opening the tool writes exactly one screenshot file.
            Assert.Single(Directory.GetFiles(Path.Combine(setup.Data, "Screenshots")));
            // The tool's Close hides it and the dim: a click selects a widget again.
            Assert.Null(Line(screens[3], "Popup"));
            Assert.NotNull(Line(screens[3], "HighlightTop"));
        }
    }

    [Fact]
    public void CtrlQAndCmdQQuitButQAloneDoesNotAndNeitherQuitsOnVideoEditing()
    {
        using (Setup setup = new Setup()) {
            // Lists after a bare Q and after LeftControl+Q. Only the first listing appears, so
            // LeftControl+Q ended the run.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nkey Q\nscreen\nkey LeftControl+Q\nscreen\n", setup);
            Assert.Single(Host.Screens(output));

            // On the same Setup, RightCommand+Q comes before any listing, so the run ends with
            // none.
            output = Host.RunWithoutErrors("until Morph-001A\nkey RightCommand+Q\nscreen\n", setup);
            Assert.Empty(Host.Screens(output));

            // A pad fitted with the Video Editing overlay (row 7).
            File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 7\n");
            // Both combinations are tried, and the one listing shows that neither ended the run.
            output = Host.RunWithoutErrors("until Morph-001A\nkey LeftControl+Q\nkey LeftCommand+Q\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Single(screens);
            Assert.Contains("Video Editing Overlay", screens[0]);
        }
    }

    [Fact]
    public void HoldingAMappedKeyFlashesItsWidgetAndHoveringAWidgetFramesIt()
    {
        using (Setup setup = new Setup()) {
            // Widget 20 of the QWERTY map is the 6 key.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nmove 150,400\nscreen\nhold Alpha6\nscreen\nframes 3\nscreen\n" +
                                                  "release Alpha6\nscreen\nmove \"Widget Button 20\"\nscreen\nmove 800,200\nscreen\n", setup);
            // Lists before the hold, while holding, three frames into the hold, after release,
            // while hovering widget 20, and after moving away.
            string[] screens = Host.Screens(output);
            Assert.Equal(6, screens.Length);
            // In the listing's #RRGGBBAA form: transparent at rest, half-transparent white as the
            // key goes down, half-transparent grey after a few held frames, and transparent once
            // released.
            string[] colors = { "#00000000", "#FFFFFF80", "#80808080", "#00000000" };
            for (int i = 0; i < colors.Length; i++)
                Assert.EndsWith("color=" + colors[i], Line(screens[i], "Widget Button 20"));
            // The neighbouring widget stays clear, so only the mapped key's widget flashes.
            Assert.EndsWith("#00000000", Line(screens[1], "Widget Button 21"));

            // The frame's four bars lie just outside the widget.
            Assert.Null(Line(screens[3], "HoverTop"));
            int[] w = Rect(screens[4], "Widget Button 20"), top = Rect(screens[4], "HoverTop"), bottom = Rect(screens[4], "HoverBottom");
            int[] left = Rect(screens[4], "HoverLeft"), right = Rect(screens[4], "HoverRight");
            // The border thickness is taken from the top bar's height, expected to be 1 to 5
            // pixels.
            int border = top[3];
            Assert.InRange(border, 1, 5);
            // A widget [100,200,50,30] with border 2 gives top [98,230,54,2], bottom
            // [98,198,54,2], left [98,200,2,30] and right [150,200,2,30].
            Near(new[] { w[0] - border, w[1] + w[3], w[2] + 2 * border, border }, top);
            Near(new[] { w[0] - border, w[1] - border, w[2] + 2 * border, border }, bottom);
            Near(new[] { w[0] - border, w[1], border, w[3] }, left);
            Near(new[] { w[0] + w[2], w[1], border, w[3] }, right);
            // Moving the pointer off the widget removes the frame.
            Assert.Null(Line(screens[5], "HoverTop"));
        }
    }

    [Fact]
    public void HoldingAGamepadButtonFlashesItsWidgetOnTheGamingOverlay()
    {
        // Overlay row 6 gives the Gaming overlay, as the first listing confirms.
        using (Setup setup = PadWith(6)) {
            // Widget 12 of the Gaming map is gamepad button 2.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nmove 150,400\nhold JoystickButton2\nscreen\n" +
                                                  "release JoystickButton2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Contains("Gaming Overlay", screens[0]);
            Assert.EndsWith("color=#FFFFFF80", Line(screens[0], "Widget Button 12"));
            // The neighbouring widget stays clear while button 2 is held.
            Assert.EndsWith("color=#00000000", Line(screens[0], "Widget Button 13"));
            Assert.EndsWith("color=#00000000", Line(screens[1], "Widget Button 12"));
        }
    }

    [Fact]
    public void TypingInAnOpenDropdownListSelectsTheFirstOptionStartingWithTheTypedTextAndStartsOverHalfASecondAfterTheLastKey()
    {
        using (Setup setup = new Setup()) {
            // Widget 20 is the 6 key ("Num6 (35)"); its Key list holds F (9) before F1 (58).
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Widget Button 20\"\nclick \"Num6 (35)\"\nscreen\n" +
                                                  "type f1\nframes 2\nscreen\nwait 700\ntype e\nframes 2\nscreen\n", setup);
            // Lists after opening widget 20's Key dropdown, after typing f1, and after a 700 ms
            // wait followed by e.
            string[] screens = Host.Screens(output);
            Assert.Equal(3, screens.Length);
            Assert.NotNull(Line(screens[0], "Dropdown List"));
            Assert.Contains("caption=\"Num6 (35)\" value=35", Line(screens[0], "Key"));
            // The F1 item is not listed until typing reaches it.
            Assert.Null(Line(screens[0], "Item 58: F1 (58)"));

            // "f" alone would stop at F (9), which comes first; the following "1" extends the
            // search to F1 (58).
            Assert.Contains("caption=\"F1 (58)\" value=58", Line(screens[1], "Key"));
            Assert.NotNull(Line(screens[1], "Item 58: F1 (58)"));
            // Typed after the pause, "e" starts a new search rather than extending "f1".
            Assert.Contains("caption=\"E (8)\" value=8", Line(screens[2], "Key"));
            // The final choice is stored: widget 20's values row in the first stored map now holds
            // 8.
            Assert.Equal("0 0 8 0 0 0 0", StoredMaps.Row(StoredMaps.InOrder(setup)[0], "values", 20));
        }
    }

    [Fact]
    public void ArtOverlayInfoButtonOpensTheGuideAndShowsOnlyOnArt()
    {
        using (Setup setup = PadWith(5)) {
            // Clicks the info text, then opens the pad page, where the text must be gone.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nscreen\nclick \"" + ArtInfo + "\"\nclick Morph-001A\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Contains("Art Overlay", screens[0]);
            Assert.Contains(ArtInfo, screens[0]);
            // Clicking the info text is logged as an OpenURL call to the Art section of the guide.
            Assert.Contains("OpenURL: http://guide.example/morph/#art", output);
            Assert.DoesNotContain(ArtInfo, screens[1]);
        }
    }
}

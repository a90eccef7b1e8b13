/*
 * Drives the app through Host scripts against a Setup whose pads file lists one pad per line:
 * serial, firmware version, battery percent and fitted overlay row. It then checks the listings
 * that each `screen` command yields and the maps StoredMaps finds. Each test writes the pads file
 * before running. Where one Setup runs several scripts, the stored maps carry over from run to
 * run.
 */
using System.IO;
using Xunit;

// Pad discovery, a pad below firmware 0.15, the visualizer.
public class PadTests
{
    /// <summary>
    /// Title of the firmware dialog; tests look for it as a text element in a listing and as plain
    /// text in the whole output.
    /// </summary>
    const string OutOfDate = "Norsanex Morph Out of Date";

    [Fact]
    public void EachConfiguredPadIsListedItsPageShowsItsInfoAndTheAppSwitchesToTheOverlayItReportsFitted()
    {
        using (Setup setup = new Setup()) {
            // The first pad reports a Drum Pad overlay (row 4), the second a QWERTY Keyboard (row 1).
            File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 4\nMX2002B 0.15.16 54 1\n");
            // Waits for the second pad's row and clicks the corner to close the first-launch
            // tutorial. It then renders two frames and lists the screen, opens the second pad's
            // page and lists again.
            string output = Host.RunWithoutErrors("until Morph-002B\nclick 5,5\nframes 2\nscreen\nclick Morph-002B\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);

            Assert.Contains("text=\"Morph-001A\"", screens[0]);
            Assert.Contains("text=\"Morph-002B\"", screens[0]);
            Assert.Contains("text=\"Drum Pad Overlay\"", screens[0]);
            // Only the first pad's overlay produced a stored map, and that map's first field names
            // the Drum Pad overlay.
            Assert.Equal("Drum Pad", Assert.Single(StoredMaps.InOrder(setup))[0]);

            // The listing writes a newline inside a text value as a backslash and an n, hence the
            // doubled backslashes here.
            Assert.Contains("Morph Name: Morph-002B\\nSerial Number: MX2002B\\nFirmware Version: 0.15.16\\nBattery: 54% ", screens[1]);
            Assert.Contains("text=\"Reinstall Firmware\"", screens[1]);
            Assert.Contains("text=\"Clear Morph Maps\"", screens[1]);
            Assert.DoesNotContain("Drum Pad Overlay", screens[1]);
        }
    }

    [Fact]
    public void APadFittedWithAnotherOverlaySwitchesTheAppToItsExistingMapOrCreatesOne()
    {
        using (Setup setup = new Setup()) {
            // The same script runs three times on one Setup; only the overlay row in the pads file
            // changes between runs.
            const string script = "until Morph-001A\nclick 5,5\nframes 2\nscreen\n";
            File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 1\n");
            Assert.Contains("text=\"QWERTY Keyboard Overlay\"", Host.Screens(Host.RunWithoutErrors(script, setup))[0]);
            Assert.Single(StoredMaps.InOrder(setup));

            File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 4\n");
            Assert.Contains("text=\"Drum Pad Overlay\"", Host.Screens(Host.RunWithoutErrors(script, setup))[0]);
            // A second overlay row adds a map beside the first rather than replacing it.
            Assert.Equal(2, StoredMaps.InOrder(setup).Count);

            // Back on the QWERTY overlay: its map is there, so it is selected and none is added.
            File.WriteAllText(setup.Pads, "MX2001A 0.15.3 87 1\n");
            string[] screens = Host.Screens(Host.RunWithoutErrors(script, setup));
            Assert.Contains("text=\"QWERTY Keyboard Overlay\"", screens[0]);
            Assert.Equal(2, StoredMaps.InOrder(setup).Count);
        }
    }

    [Fact]
    public void SendMapToAPadBelowFirmware015OpensTheOutOfDateDialogWritesNothingAndDismissClosesIt()
    {
        using (Setup setup = new Setup()) {
            // 0.14.2 is below 0.15, so the send is refused.
            File.WriteAllText(setup.Pads, "MX2001A 0.14.2 87 1\n");
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nframes 2\nclick \"Send Map To Morph\"\nuntil \"" + OutOfDate +
                                                  "\" 5\nscreen\nclick Dismiss\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Contains("text=\"" + OutOfDate + "\"", screens[0]);
            Assert.Contains("Your Norsanex Morph firmware is out of date.", screens[0]);
            Assert.DoesNotContain(OutOfDate, screens[1]);
            Assert.Contains("text=\"QWERTY Keyboard Overlay\"", screens[1]);
            Assert.Contains("text=\"Send Map To Morph\"", screens[1]);
            // The refused send leaves no overlays file in the pad's state folder.
            Assert.False(File.Exists(Path.Combine(setup.State, "MX2001A", "overlays.bin")));
        }
    }

    [Fact]
    public void TheVisualizerOpensForTheSelectedPadInPlaceOfTheOverlayAndClosesOnSwitchingOverlay()
    {
        using (Setup setup = new Setup()) {
            // No pads file is written, so the pad list is whatever Setup provides. The second
            // pad's radio button is selected before the visualizer opens.
            string output = Host.RunWithoutErrors("until Morph-002B\nclick 5,5\nclick \"Morph-002B Radio\"\nclick Visualizer\nframes 2\nscreen\n" +
                                                  "click \"QWERTY Win\"\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            int open = output.IndexOf("Visualizer: Morph 2 MX2002B");
            Assert.True(open >= 0, output);
            // Starting the search at the opening line means the close must be logged after the
            // open; switching to the QWERTY Win overlay triggers it.
            Assert.True(output.IndexOf("Visualizer: closed", open) > open);
            Assert.DoesNotContain("OverlayPanel [", screens[0]);
            Assert.Contains("OverlayPanel [", screens[1]);
            Assert.Contains("text=\"QWERTY Keyboard Overlay\"", screens[1]);
        }
    }

    [Fact]
    public void APadBelowFirmware08StaysOnItsPageAndItsVisualizerGivesTheOutOfDateDialog()
    {
        using (Setup setup = new Setup()) {
            // Below 0.14 the pad reports no overlay.
            File.WriteAllText(setup.Pads, "MX2001A 0.7.0 87 1\n");
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nframes 2\nscreen\nclick Visualizer\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            // With no overlay reported, the app stays on the pad page and stores no map.
            Assert.Contains("Morph Name: Morph-001A\\nSerial Number: MX2001A\\nFirmware Version: 0.7.0", screens[0]);
            Assert.Empty(StoredMaps.InOrder(setup));
            Assert.Contains("text=\"" + OutOfDate + "\"", screens[1]);
            // The visualizer never logs an opening for this pad.
            Assert.DoesNotContain("Visualizer: Morph", output);
        }
    }
}

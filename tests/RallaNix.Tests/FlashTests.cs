using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

// Send Map To Morph, Clear Morph Maps, Send Settings to Morph (the pad's overlay flash).
public class FlashTests
{
    // Slot table addresses of the overlay flash header (FlashMap); a slot's block starts at (address - 8) << 8.
    const int Qwerty = 0x0C, Settings = 0x24, Innovators = 0x2C;

    [Fact]
    public void SendMapToMorphStoresTheEditedMapInItsOverlaySlotAndMarksItForThePadThatHoldsIt()
    {
        using (Setup setup = new Setup()) {
            setup.Server = true;
            // Ctrl on the "1" key (row 15), then send; the pad restarts and is read back.
            string output = Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Widget Button 15\"\nclick \"Morph Radio Ctrl\"\n" +
                "click \"Send Map To Morph\"\nuntil \"On Morph\"\nscreen\nclick \"Morph-002B Radio\"\nscreen\n" +
                "click \"Morph-001A Radio\"\nscreen\n", setup);
            string[] screens = Host.Screens(output);

            byte[] flash = Flash(setup);
            AssertHeader(flash, Qwerty);
            AssertSlot(flash, Qwerty, Block(StoredMaps.OfOverlay(setup, "QWERTY Keyboard")));
            Assert.Equal(1, flash[Start(Qwerty) + 4 + 15 * 10 + 4]);

            Assert.Equal(3, screens.Length);
            Assert.Equal(1, ScreenListing.Count(screens[0], "On Morph"));
            Assert.Equal(0, ScreenListing.Count(screens[1], "On Morph"));
            Assert.Equal(1, ScreenListing.Count(screens[2], "On Morph"));
        }
    }

    [Fact]
    public void ClearMorphMapsErasesTheOverlayFlashAndTheMarkOfAMapReadBackAtLaunchGoes()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Send Map To Morph\"\nuntil \"Send Complete\"\nwait 3000\n", setup);
            Assert.NotEqual(0xFF, Flash(setup)[Qwerty]);

            // A new launch reads the map back and marks it; after Clear the pad restarts, and its
            // Update button comes back once it is enumerated again.
            setup.Server = true;
            string output = Host.RunWithoutErrors("until \"On Morph\"\nscreen\nclick Morph-001A\nclick \"Clear Morph Maps\"\n" +
                "until \"Clear Complete\"\nwait 2500\nuntil \"Morph-001A Update\"\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Equal(1, ScreenListing.Count(screens[0], "On Morph"));
            Assert.Equal(0, ScreenListing.Count(screens[1], "On Morph"));
            Assert.All(Flash(setup), b => Assert.Equal(0xFF, b));
        }
    }

    [Fact]
    public void SendSettingsToMorphStoresThePadSettingsInTheSettingsSlotAndTheyShowAgainOnTheNextLaunch()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick Morph-001A\npick \"Operating System\" macOS\n" +
                                  "pick \"OS Keyboard Layout\" AZERTY\npick \"MPE Start\" \"Channel 3\"\npick \"MPE End\" \"Channel 10\"\n" +
                                  "pick Range \"230 mm\"\npick Round Gravity\nclick \"Send Settings to Morph\"\n" +
                                  "until \"Send Complete\"\nwait 3000\n", setup);

            byte[] flash = Flash(setup);
            AssertHeader(flash, Settings);
            // Version, then OS, layout, MPE start and end, abs X, abs Y, round | 1, range flag | range.
            AssertSlot(flash, Settings, new byte[] { 1, 0, 0, 0, 1, 1, 2, 9, 1, 1, 0x31, 0x13 });

            string output = Host.RunWithoutErrors("until Morph-001A\nclick Morph-001A\nscreen\n", setup);
            string screen = Host.Screens(output)[0];
            foreach (string shown in new[] { "caption=\"macOS\"", "caption=\"AZERTY\"", "caption=\"Channel 3\"",
                                             "caption=\"Channel 10\"", "caption=\"230 mm\"", "caption=\"Gravity\"" })
                Assert.Contains(shown, screen);
        }
    }

    [Fact]
    public void AMapOfAnotherOverlayGetsItsOwnSlotBesideTheOneSentBeforeAndInnovatorsRowsCarryPositions()
    {
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors("until Morph-001A\nclick 5,5\nclick \"Add Overlay\"\nclick \"Innovator's\"\nclick Layout\n" +
                                  "click \"Add Area\"\nclick \"Send Map To Morph\"\nuntil \"Send Complete\"\nwait 3000\n", setup);
            // The next launch starts on the pad's overlay, QWERTY Keyboard.
            Host.RunWithoutErrors("until Morph-001A\nclick \"Send Map To Morph\"\nuntil \"Send Complete\"\n", setup);

            byte[] flash = Flash(setup);
            AssertHeader(flash, Qwerty, Innovators);
            AssertSlot(flash, Qwerty, Block(StoredMaps.OfOverlay(setup, "QWERTY Keyboard")));
            byte[] innovators = Block(StoredMaps.OfOverlay(setup, "Innovator's"));
            AssertSlot(flash, Innovators, innovators);
            Assert.Contains(innovators, b => b != 0 && b != 1);
        }
    }

    static byte[] Flash(Setup setup)
    {
        return File.ReadAllBytes(Path.Combine(setup.State, "MX2001A", "overlays.bin"));
    }

    static int Start(int address)
    {
        return (address - 8) << 8;
    }

    /// <summary>The magic and size, then one {0, address - 8, 7, 8} entry per stored slot, 0xFF for the others.</summary>
    static void AssertHeader(byte[] flash, params int[] slots)
    {
        Assert.Equal(new byte[] { 0xCA, 0xFE, 0xFE, 0xED, 0x00, 0x32, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00 }, flash.Take(12).ToArray());
        for (int address = 12; address <= 48; address += 4) {
            byte[] entry = slots.Contains(address) ? new byte[] { 0, (byte)(address - 8), 7, 8 } : new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
            Assert.Equal(entry, flash.Skip(address).Take(4).ToArray());
        }
    }

    static void AssertSlot(byte[] flash, int address, byte[] block)
    {
        Assert.Equal(block, flash.Skip(Start(address)).Take(block.Length).ToArray());
    }

    /// <summary>
    /// A stored map's slot block as the pad should hold it: version 1 and three zeros, then each row's 7 values and
    /// 3 LEDs; Innovator's add each position as whole part and 256ths, the others end in CR CR label CR CR.
    /// </summary>
    static byte[] Block(string[] lines)
    {
        string[][] values = Table(lines, "values"), led = Table(lines, "led"), positions = Table(lines, "positions");
        bool innovators = lines[0] == "Innovator's";
        List<byte> block = new List<byte> { 1, 0, 0, 0 };
        for (int i = 0; i < values.Length; i++) {
            block.AddRange(values[i].Concat(led[i]).Select(v => byte.Parse(v)));
            if (innovators)
                foreach (string v in positions[i]) {
                    float f = float.Parse(v, CultureInfo.InvariantCulture);
                    block.Add((byte)f);
                    block.Add((byte)(int)(f * 256));
                }
        }
        if (!innovators)
            block.AddRange(Encoding.ASCII.GetBytes("\r\r" + lines[1] + "\r\r"));
        return block.ToArray();
    }

    static string[][] Table(string[] lines, string name)
    {
        int head = System.Array.FindIndex(lines, line => line.StartsWith(name + " "));
        int rows = int.Parse(lines[head].Split(' ')[1]);
        return lines.Skip(head + 1).Take(rows).Select(line => line.Split(' ')).ToArray();
    }
}

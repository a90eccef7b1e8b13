/*
 * Drives the app through Host with command scripts and checks the text of the screens it dumps,
 * the sample server's request log and the pad state files that Setup holds. A script is a
 * newline-separated list of commands (until, click, frames, screen), and Host.Screens returns one
 * entry for each screen command that ran. One Setup serves several runs in a test, so files
 * written between runs, such as version files, Developer.dat or the pads list, change what the
 * next run sees. The tests cover the version check with its JSON report, the app update dialog, a
 * firmware update, and the firmware channel chosen by marker files.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

// The version check with its analytics report, and the firmware update.
public class UpdateTests
{
    /// <summary>
    /// Used both to find the dialog's title and to check that no dialog is open.
    /// </summary>
    const string AppDialog = "Update RallaNix";

    [Fact]
    public void TheVersionCheckMarksOlderPadsForUpdateShowsEqualOnesUpToDateReportsAsJsonAndOpensTheAppUpdateDialog()
    {
        using (Setup setup = new Setup()) {
            // Sample server: firmware 0.15.16, app 1.0.0 (the app's own); pads 0.15.3 and 0.15.16.
            setup.Server = true;
            // The script has three screen commands, which is the count the next assertion expects:
            // the list after clicking 5,5, then each pad's page.
            string output = Host.RunWithoutErrors("until \"Morph-001A Update\"\nclick 5,5\nframes 2\nscreen\nclick Morph-001A\nframes 2\nscreen\n" +
                                                  "click Morph-002B\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(3, screens.Length);
            Assert.Contains("Morph-001A Update [", screens[0]);
            Assert.DoesNotContain("Morph-002B Update", screens[0]);
            Assert.DoesNotContain(AppDialog, screens[0]);
            // In C# "\\n" is a backslash followed by n, so this matches the escaped newline as it
            // appears in the screen dump.
            Assert.Contains("Firmware Version: 0.15.3\\nBattery", screens[1]);
            Assert.Contains("text=\"Update Firmware\"", screens[1]);
            Assert.Contains("Firmware Version: 0.15.16 (Up To Date)\\nBattery", screens[2]);
            Assert.Contains("text=\"Reinstall Firmware\"", screens[2]);

            // The report is the first POST to /api/ in the log. For "POST /api/x {...}", IndexOf('
            // ', 5) skips the space after POST at index 4 and finds the one after the path, so the
            // JSON starts just past it.
            string post = setup.ServerLog.Split('\n').First(l => l.StartsWith("POST /api/"));
            using (JsonDocument report = JsonDocument.Parse(post.Substring(post.IndexOf(' ', 5) + 1))) {
                JsonElement root = report.RootElement;
                // The report's field values are not fixed, so only their presence and kind are
                // checked, apart from the app version.
                Assert.True(root.GetProperty("TimeStamp").GetInt64() > 0);
                Assert.Equal(JsonValueKind.String, root.GetProperty("DeviceVersionNumber").ValueKind);
                Assert.True(root.TryGetProperty("SerialNumber", out _));
                Assert.Equal("1.0.0", root.GetProperty("AppVersionNumber").GetString());
            }

            // A newer app: the dialog; Dismiss closes it, Update App opens the vendor's page and quits.
            File.WriteAllText(Path.Combine(setup.Www, "release", "app_version.txt"), "Version: 1.0.1\nPriority: 0\n");
            output = Host.RunWithoutErrors("until \"Update App\"\nscreen\nclick Dismiss\nframes 2\nscreen\n", setup);
            screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);
            Assert.Contains("text=\"" + AppDialog + "\"", screens[0]);
            Assert.Contains("text=\"Update App\"", screens[0]);
            Assert.DoesNotContain(AppDialog, screens[1]);
            Assert.DoesNotContain("Update App", screens[1]);

            output = Host.RunWithoutErrors("until \"Update App\"\nclick \"Update App\"\nframes 2\nscreen\n", setup);
            Assert.Contains("OpenURL: http://www.device-vendor.example/start/", output);
            // There are no screens because the screen command after the click produced none.
            Assert.Empty(Host.Screens(output));
        }
    }

    [Fact]
    public void UpdateFirmwareShowsItsProgressRestartsThePadAndItComesBackUpToDateWithTheServersImage()
    {
        using (Setup setup = new Setup()) {
            setup.Server = true;
            // The sample image grown to 64 KiB, so that its progress shows for more than a frame on a loaded machine.
            string bin = Path.Combine(setup.Www, "release", "firmware.bin");
            byte[] grown = File.ReadAllBytes(bin);
            // Array.Resize pads the image with zero bytes up to 65536, or cuts it if it is larger.
            System.Array.Resize(ref grown, 64 * 1024);
            File.WriteAllBytes(bin, grown);
            // Finished when the pad is read again: the app then switches back to the fitted QWERTY overlay.
            string output = Host.RunWithoutErrors("until \"Morph-001A Update\"\nclick 5,5\nclick Morph-001A\nclick \"Update Firmware\"\n" +
                                                  "until \"FW Update Progress\" 5\nscreen\nuntil Restarting... 10\nuntil Verifying... 15\n" +
                                                  "until \"QWERTY Keyboard Overlay\" 15\nclick Morph-001A\nuntil \"(Up To Date)\" 10\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            // One screen is taken during the update and one after the pad is read again.
            Assert.Equal(2, screens.Length);
            Assert.Contains("Updating Firmware", screens[0]);
            Assert.Matches(new Regex(@"Status: FW Update Progress \d+%"), screens[0]);
            Assert.Contains("until: found Restarting...", output);
            Assert.Contains("until: found Verifying...", output);
            Assert.Contains("until: found QWERTY Keyboard Overlay", output);
            Assert.Contains("Firmware Version: 0.15.16 (Up To Date)", screens[1]);
            Assert.DoesNotContain("Updating Firmware", screens[1]);

            string pad = Path.Combine(setup.State, "MX2001A");
            Assert.Equal("0.15.16", File.ReadAllText(Path.Combine(pad, "firmware")).Trim());
            byte[] image = File.ReadAllBytes(Path.Combine(setup.Www, "release", "firmware.bin"));
            // The stored app.bin may be longer than the image, so only its first image.Length
            // bytes are compared.
            Assert.Equal(image, File.ReadAllBytes(Path.Combine(pad, "app.bin")).Take(image.Length).ToArray());
        }
    }

    [Fact]
    public void DeveloperDatChecksTheFirmwareChannelAndInternalDatTheInternalOne()
    {
        using (Setup setup = new Setup()) {
            setup.Server = true;
            // firmware channel 0.15.17, internal 0.16.0; release (0.15.16) would find MX2002B up to date.
            File.WriteAllText(Path.Combine(setup.Data, "Developer.dat"), "");
            string output = Host.RunWithoutErrors("until \"Morph-002B Update\" 6\n", setup);
            Assert.Contains("until: found Morph-002B Update", output);

            // 0.15.20 is newer than the firmware channel's, older than the internal one's.
            File.WriteAllText(Path.Combine(setup.Data, "Internal.dat"), "");
            // Developer.dat is still present. At 0.15.20 the firmware channel's 0.15.17 would not
            // offer an update, so finding it again shows that the internal channel is the one
            // checked when both files exist.
            File.WriteAllText(setup.Pads, "MX2002B 0.15.20 54 4\n");
            output = Host.RunWithoutErrors("until \"Morph-002B Update\" 6\n", setup);
            Assert.Contains("until: found Morph-002B Update", output);
        }
    }
}

/*
 * Checks the first launch on a fresh Setup: the panels and the tutorial are listed, and clicking
 * the tutorial's Guide button logs the guide URL and keeps it open. A corner click then closes it,
 * and a second run on the same Setup starts without it.
 */
using System.IO;
using Xunit;

// The start.
public class StartTests
{
    const string Tutorial = "Morphs and Overlays";

    [Fact]
    public void FirstLaunchShowsThePanelsAndTheTutorialUntilAMouseUpOutsideItsGuideButton()
    {
        using (Setup setup = new Setup()) {
            // Guide is clicked before the corner so the test can show that the tutorial stays open
            // after it.
            string output = Host.RunWithoutErrors("until Morph-001A\nscreen\nclick Guide\nscreen\nclick 5,5\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(3, screens.Length);
            foreach (string shown in new[] { "TopPanel [", "norsanex", "LeftPanel [", "Morph-001A", "QWERTY Win", "Add Overlay",
                                             "OverlayPanel [", "BottomPanel [", "QWERTY Keyboard Overlay" })
                Assert.Contains(shown, screens[0]);
            // The first launch also creates the Help folder in the data folder.
            Assert.True(Directory.Exists(Path.Combine(setup.Data, "Help")));
            Assert.Contains(Tutorial, screens[0]);
            Assert.Contains("OpenURL: http://guide.example/morph/", output);
            Assert.Contains(Tutorial, screens[1]);
            Assert.DoesNotContain(Tutorial, screens[2]);
            Assert.Contains("OverlayPanel [", screens[2]);

            // Same Setup, so whatever the first run left in its folders keeps the tutorial from
            // showing again.
            string again = Host.RunWithoutErrors("until Morph-001A\nscreen\n", setup);
            Assert.DoesNotContain(Tutorial, again);
            Assert.Contains("OverlayPanel [", again);
        }
    }
}

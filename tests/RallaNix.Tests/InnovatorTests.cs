using System;
using System.IO;
using System.Linq;
using Xunit;
using static ScreenListing;

// The Innovator's overlay: layout mode and the area buttons, moving and resizing areas, Export 2D/3D
// File, Import Background.
public class InnovatorTests
{
    // Closes the first launch's tutorial, then Add Overlay -> Innovator's: a new map in layout mode, no areas yet.
    const string NewMap = "until Morph-001A\nclick 5,5\nclick \"Add Overlay\"\nframes 2\nclick \"Innovator's\"\nframes 2\n";
    // Add Area puts its first area in slot 47 at x 192, y 96 mm, 20 x 12 mm, grey, and selects it. With the layout
    // inspector open the overlay is 930 px wide for 241.5 mm (3.85 px/mm): that area is drawn at [1097,364,77,46].
    const string AddArea = "click \"Add Area\"\nframes 2\n";
    const string Area47 = "Image [1097,364,77,46] ";
    // The options menu, from the top bar's "..." button.
    const string Menu = "click \"Edit Button\"\nframes 2\n";

    static string Fields(string screen)
    {
        return string.Join(" ", new[] { "X Position", "Y Position", "Width", "Height" }.Select(field => Value(screen, field, "input")));
    }

    /// <summary>The imported background: the image drawn over the overlay's own picture, at its place and size.</summary>
    static string Background(string screen)
    {
        string[] lines = screen.Split('\n');
        string overlay = lines[Array.FindIndex(lines, l => l.StartsWith("OverlayPanel [")) + 1];
        return lines.Last(l => l.StartsWith(overlay.Substring(0, overlay.IndexOf(" text="))));
    }

    [Fact]
    public void LayoutAndMapButtonsSwitchModeAndTheAreaButtonsAddDuplicateReorderSnapAndDeleteAreas()
    {
        using (Setup setup = new Setup()) {
            string output = Host.RunWithoutErrors(NewMap + "screen\nclick Map\nframes 2\nscreen\nclick Layout\nframes 2\n" + AddArea + "screen\n"
                + "click Map\nframes 2\nclick \"Widget Button 47\"\nframes 2\nscreen\nclick Layout\nframes 2\nscreen\n"
                + "click Duplicate\nframes 2\nscreen\nclick \"To Back\"\nframes 2\nscreen\n"
                + "click \"Widget Button 47\"\nframes 2\nclick \"To Front\"\nframes 2\nscreen\n"
                + "pick Grid 4mm\nclick \"Widget Button 46\"\nkey RightArrow\nframes 2\nscreen\n"
                + "click \"Widget Button 0\"\nframes 2\nclick \"Delete Area\"\nframes 2\nscreen\n"
                + "click \"Widget Button 46\"\nframes 2\nclick \"To Back\"\nframes 2\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(10, screens.Length);

            // A new Innovator's map opens in layout mode: the area buttons show and "Layout" is lit.
            Assert.Contains("text=\"Add Area\"", screens[0]);
            Assert.Contains("text=\"Layout\" color=#FFFFFFFF", screens[0]);
            Assert.Contains("text=\"Map\" color=#999999FF", screens[0]);
            Assert.Empty(Lines(screens[0], "Grid1"));
            // Map mode hides them and lights "Map".
            Assert.DoesNotContain("Add Area", screens[1]);
            Assert.Contains("text=\"Layout\" color=#999999FF", screens[1]);
            Assert.Contains("text=\"Map\" color=#FFFFFFFF", screens[1]);

            // Add Area: a grey area, selected, its place in the fields, stored in slot 47.
            Assert.Contains(Area47 + "text=\"\" color=#4C4C4CFF", screens[2]);
            Assert.Equal("192 96 20 12", Fields(screens[2]));
            Assert.Contains("HighlightTop [1094,410,83,3]", screens[2]);
            // In map mode a click on the area opens its event editor; back in layout mode its place shows again.
            Assert.Contains("Button Event Type [", screens[3]);
            Assert.DoesNotContain("Add Area", screens[3]);
            Assert.Contains("Add Area", screens[4]);
            Assert.Equal("192 96 20 12", Fields(screens[4]));

            // Duplicate: the copy does not fit to the right (192 + 2 * 20 + 1 mm grid > 230), so it starts a row
            // below at x 0, is drawn over the first area (later in the listing) and is selected.
            string[] images = Lines(screens[5], "Image");
            Assert.Equal(new[] { Area47.Trim(), "Image [358,314,77,46]" }, images.Select(l => l.Substring(0, l.IndexOf(" text="))));
            Assert.Equal("0 109 20 12", Fields(screens[5]));
            // To Back draws the copy behind the first area, To Front in front of it again.
            images = Lines(screens[6], "Image");
            Assert.StartsWith("Image [358,314,77,46]", images[0]);
            Assert.StartsWith(Area47, images[1]);
            images = Lines(screens[7], "Image");
            Assert.StartsWith(Area47, images[0]);
            Assert.StartsWith("Image [358,314,77,46]", images[1]);

            // Grid 4 mm: grid lines every 4 mm, and the right arrow snaps the first area to the next 4 mm.
            Assert.NotEmpty(Lines(screens[8], "Grid1"));
            Assert.Empty(Lines(screens[8], "Grid0"));
            Assert.Equal("196 96 20 12", Fields(screens[8]));

            // Delete Area removes the copy; the first area stays where the grid put it. To Back, the last edit, is stored:
            // the area is in the last slot.
            images = Lines(screens[9], "Image");
            Assert.Single(images);
            Assert.DoesNotContain("Image [358,314,77,46]", screens[9]);
            string[] map = StoredMaps.OfOverlay(setup, "Innovator's");
            Assert.Equal("196 96 20 12", StoredMaps.Row(map, "positions", 47));
            Assert.Equal("0 76 76 76 0", StoredMaps.Row(map, "settings", 47));
            Assert.Equal("0 0 0 0", StoredMaps.Row(map, "positions", 0));
            Assert.Equal("0 0 0 0", StoredMaps.Row(map, "positions", 46));
        }

        // Duplicate of two areas, the second at 192 80 and 16 mm high (Ctrl+click adds the first): each copy starts a row
        // below its own source with its own size. To Front, the last edit, is stored: the first area moves to slot 0.
        using (Setup setup = new Setup()) {
            Host.RunWithoutErrors(NewMap + AddArea + AddArea + "click Height\nkey Backspace\ntype 6\nkey Return\n"
                + "hold LeftControl\nclick \"Widget Button 47\"\nrelease LeftControl\nclick Duplicate\nframes 2\n"
                + "click \"Widget Button 47\"\nframes 2\nclick \"To Front\"\nframes 2\n", setup);
            string[] map = StoredMaps.OfOverlay(setup, "Innovator's");
            Assert.Equal("0 97 20 16", StoredMaps.Row(map, "positions", 45));
            Assert.Equal("0 109 20 12", StoredMaps.Row(map, "positions", 44));
            Assert.Equal("192 96 20 12", StoredMaps.Row(map, "positions", 0));
            Assert.Equal("0 0 0 0", StoredMaps.Row(map, "positions", 47));
        }
    }

    [Fact]
    public void AnAreaMovesAndResizesWithTheMouseAndArrowKeysAndTakesItsPlaceShapeAndColourFromTheFields()
    {
        using (Setup setup = new Setup()) {
            // Mouse travel counts 230 mm over the overlay's 930 px and 130 mm over its 541 px, snapped to the 1 mm grid
            // at each step of the drag: 100 px left and 50 px down move the area 25 mm left and 10 mm down.
            string output = Host.RunWithoutErrors(NewMap + AddArea + "drag 1135,387 1035,337\nframes 2\nscreen\n"
                // its right edge, 40 px to the right; its top edge, 40 px up
                + "drag 1076,348 1116,348\nframes 2\nscreen\ndrag 1040,369 1040,409\nframes 2\nscreen\n"
                + "key LeftArrow\nkey UpArrow\nframes 2\nscreen\n"
                // X 166 -> 100, Y 95 -> 40 (an empty field reads 0), W 30 -> 32, H 22 -> 24
                + "click \"X Position\"\n" + Host.KeyPresses("Backspace", 2) + "type 00\nkey Return\n"
                + "click \"Y Position\"\n" + Host.KeyPresses("Backspace", 2) + "type 40\nkey Return\n"
                + "click Width\nkey Backspace\ntype 2\nkey Return\n"
                + "click Height\nkey Backspace\ntype 4\nkey Return\n"
                + "pick Note Hex\nclick H\n" + Host.KeyPresses("Backspace", 6) + "type ff8000\nkey Return\nmove 5,5\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(5, screens.Length);

            Assert.Equal("167 106 20 12", Fields(screens[0]));
            Assert.Contains("Image [1001,325,77,46] ", screens[0]);
            Assert.Equal("167 106 30 12", Fields(screens[1]));
            Assert.Contains("Image [1001,325,116,46] ", screens[1]);
            Assert.Equal("167 96 30 22", Fields(screens[2]));
            Assert.Contains("Image [1001,325,116,85] ", screens[2]);
            Assert.Equal("166 95 30 22", Fields(screens[3]));
            Assert.Contains("Image [997,329,116,85] ", screens[3]);

            // The fields: x 100 mm is drawn at 335 + (100 + 5.9) * 3.85 px, and so on; the hexagon, orange.
            Assert.Equal("100 40 32 24", Fields(screens[4]));
            Assert.Contains("caption=\"Hex\"", screens[4]);
            Assert.Contains("Image [743,533,123,92] text=\"\" color=#FF8000FF sprite=\"hex\"", screens[4]);
            string[] map = StoredMaps.OfOverlay(setup, "Innovator's");
            Assert.Equal("100 40 32 24", StoredMaps.Row(map, "positions", 47));
            Assert.Equal("2 255 128 0 0", StoredMaps.Row(map, "settings", 47));
        }
    }

    [Fact]
    public void Export2D3DFileWritesTheSvgDrawingToASvgPathAndTheStlModelToAnStlPath()
    {
        using (Setup setup = new Setup()) {
            string svg = Path.Combine(setup.Dir, "layout.svg"), stl = Path.Combine(setup.Dir, "layout.stl");
            // A culture whose decimal separator is a comma: the files still take a point.
            setup.Culture = "de_DE.UTF-8";
            Host.RunWithoutErrors(NewMap + AddArea + Menu + "click \"Export 2D/3D File\"\nframes 2\nchoose " + svg + "\nframes 2\n"
                + "click \"Export 2D/3D File\"\nframes 2\nchoose " + stl + "\nframes 2\n", setup);

            // A 240 x 140 mm sheet: its border, the 230 x 113.8 mm frame, and the area, offset by 5 x 4.9 mm.
            string drawing = File.ReadAllText(svg);
            Assert.StartsWith("<?xml", drawing);
            Assert.Contains("<svg  width=\"240mm\" height=\"140mm\" viewBox=\"0 0 240 140\"", drawing);
            Assert.Contains("<rect x=\"5\" y=\"13.3\" width=\"230\" height=\"0.5\" fill=\"rgb(0,0,0)\" />", drawing);
            Assert.Contains("<rect x=\"197\" y=\"100.9\" width=\"20\" height=\"12\" fill=\"rgb(76,76,76)\" />", drawing);
            Assert.EndsWith("</svg>", drawing);
            Assert.Equal(9, drawing.Split("<rect ").Length - 1);

            // The 0.8 mm plate (12 facets) and the area as a pad (12 facets) from 0.8 to 1.3 mm, y flipped about 130 mm.
            string model = File.ReadAllText(stl);
            Assert.StartsWith("solid pixel \n", model);
            Assert.EndsWith("endsolid", model);
            Assert.Equal(24, model.Split("facet normal ").Length - 1);
            Assert.Contains("vertex -0.8 121.9 0.8 \n", model);
            Assert.Contains("vertex 192 34 0.8 \n", model);
            Assert.Contains("vertex 193 33 1.3 \nvertex 211 33 1.3 \nvertex 211 23 1.3 \n", model);
        }
    }

    [Fact]
    public void ImportBackgroundShowsTheChosenPngOverTheOverlayAtHalfAlphaAndAreasStillTakeClicks()
    {
        using (Setup setup = new Setup()) {
            // A 1 x 1 RGBA PNG.
            string png = Path.Combine(setup.Dir, "background.png");
            File.WriteAllBytes(png, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            string output = Host.RunWithoutErrors(NewMap + AddArea + "click Duplicate\nframes 2\nscreen\n" + Menu
                + "click \"Import Background\"\nframes 2\nchoose " + png + "\nframes 2\nscreen\n"
                + "click \"Widget Button 47\"\nframes 2\nscreen\nclick \"QWERTY Win\"\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(4, screens.Length);

            Assert.Contains(" color=#00000000", Background(screens[0]));
            Assert.Contains(" color=#FFFFFF80 sprite=", Background(screens[1]));
            // The area under the picture is still picked by a click: the first area, not the copy, is selected.
            Assert.Equal("192 96 20 12", Fields(screens[2]));
            Assert.Contains(" color=#FFFFFF80 sprite=", Background(screens[2]));
            // Another overlay takes the picture away.
            Assert.Contains(" color=#00000000", Background(screens[3]));
        }
    }

    [Fact]
    public void MouseAndArrowKeysKeepAnAreaInsideThe230By130mmLayoutAndNoSmallerThan8mm()
    {
        using (Setup setup = new Setup()) {
            // Dragged past the top left corner, then past the bottom right one (the pointer stays on the overlay).
            string output = Host.RunWithoutErrors(NewMap + AddArea + "drag 1135,387 345,795\nframes 2\nscreen\n"
                + "drag 396,757 1260,262\nframes 2\nscreen\nkey RightArrow\nkey DownArrow\nframes 2\nscreen\n"
                // its right edge dragged far left, its bottom edge far up
                + "drag 1241,302 1161,302\nframes 2\ndrag 1180,282 1180,362\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(4, screens.Length);

            Assert.Equal("0 0 20 12", Fields(screens[0]));
            Assert.Contains("Image [358,734,77,46] ", screens[0]);
            Assert.Equal("210 118 20 12", Fields(screens[1]));
            Assert.Contains("Image [1166,279,77,46] ", screens[1]);
            Assert.Equal("210 118 20 12", Fields(screens[2]));
            Assert.Equal("210 118 8 8", Fields(screens[3]));
            Assert.Contains("Image [1166,295,31,31] ", screens[3]);
            Assert.Equal("210 118 8 8", StoredMaps.Row(StoredMaps.OfOverlay(setup, "Innovator's"), "positions", 47));
        }
    }

    [Fact]
    public void FieldsPullAnAreaBackInsideTheLayoutAtTheEndOfAnEditAndAColourThatIsNoHexTurnsGrey()
    {
        using (Setup setup = new Setup()) {
            // X 1920 and Y 960 (a 0 typed after 192 and 96), W 2 and H 1 (a digit taken off); then a colour, then "zz".
            string output = Host.RunWithoutErrors(NewMap + AddArea + "click \"X Position\"\ntype 0\nkey Return\nclick \"Y Position\"\ntype 0\nkey Return\n"
                + "click Width\nkey Backspace\nkey Return\nclick Height\nkey Backspace\nkey Return\n"
                + "click H\n" + Host.KeyPresses("Backspace", 6) + "type 00ff00\nkey Return\nmove 5,5\nframes 2\nscreen\n"
                + "click H\n" + Host.KeyPresses("Backspace", 6) + "type zz\nkey Return\nmove 5,5\nframes 2\nscreen\n", setup);
            string[] screens = Host.Screens(output);
            Assert.Equal(2, screens.Length);

            Assert.Equal("210 118 8 8", Fields(screens[0]));
            Assert.Contains("Image [1166,295,31,31] text=\"\" color=#00FF00FF", screens[0]);
            Assert.Equal("4c4c4c", Value(screens[1], "H", "input"));
            Assert.Contains("Image [1166,295,31,31] text=\"\" color=#4C4C4CFF", screens[1]);
            string[] map = StoredMaps.OfOverlay(setup, "Innovator's");
            Assert.Equal("210 118 8 8", StoredMaps.Row(map, "positions", 47));
            Assert.Equal("0 76 76 76 0", StoredMaps.Row(map, "settings", 47));
        }
    }

    [Fact]
    public void OvalAndHexAreasAreDrawnAsEllipseAndHexagonInTheSvgAndAsRoundAndSixSidedPadsInTheStl()
    {
        using (Setup setup = new Setup()) {
            // Three areas in slots 47, 46 and 45, at x 192 and y 96, 80 and 64 mm: an oval, a hexagon and a rectangle.
            string svg = Path.Combine(setup.Dir, "shapes.svg"), stl = Path.Combine(setup.Dir, "shapes.stl");
            Host.RunWithoutErrors(NewMap + AddArea + "pick Note Oval\n" + AddArea + "pick Note Hex\n" + AddArea + Menu
                + "click \"Export 2D/3D File\"\nframes 2\nchoose " + svg + "\nframes 2\n"
                + "click \"Export 2D/3D File\"\nframes 2\nchoose " + stl + "\nframes 2\n", setup);

            string drawing = File.ReadAllText(svg);
            Assert.Contains("<rect x=\"197\" y=\"68.9\" width=\"20\" height=\"12\" fill=\"rgb(76,76,76)\" />", drawing);
            Assert.Contains("<polygon points=\"197 90.9 202 84.9 212 84.9 217 90.9 212 96.9 202 96.9 \" fill=\"rgb(76,76,76)\"/>", drawing);
            Assert.Contains("<ellipse cx=\"207\" cy=\"106.9\" rx=\"10\" ry=\"6\" fill=\"rgb(76,76,76)\"/>", drawing);
            Assert.Equal(9, drawing.Split("<rect ").Length - 1);

            // Plate and rectangle 12 facets each, the oval 128 segments and the hexagon 6, each of 4 facets.
            Assert.Equal(12 + 12 + 128 * 4 + 6 * 4, File.ReadAllText(stl).Split("facet normal ").Length - 1);
        }
    }
}

using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Reads a listing of the console's `screen` command: one line per visible element, in draw order,
/// name [x,y,w,h] text="…" color=#RRGGBBAA, then caption="…", input="…", sprite="…" where the element has them.
/// </summary>
public static class ScreenListing
{
    /// <summary>The lines of the elements named name.</summary>
    public static string[] Lines(string screen, string name)
    {
        return screen.Split('\n').Where(line => line.StartsWith(name + " [")).ToArray();
    }

    /// <summary>The line of the first element named name, or null.</summary>
    public static string Line(string screen, string name)
    {
        return Lines(screen, name).FirstOrDefault();
    }

    public static int Count(string screen, string name)
    {
        return Lines(screen, name).Length;
    }

    /// <summary>x, y, width, height of the first element named name.</summary>
    public static int[] Rect(string screen, string name)
    {
        string line = Line(screen, name);
        Assert.True(line != null, name + " not on screen");
        string rect = line.Substring(name.Length + 2);
        return rect.Substring(0, rect.IndexOf(']')).Split(',').Select(int.Parse).ToArray();
    }

    /// <summary>The quoted value of key ("text", "caption", "input", "sprite") of the first element named name that has one,
    /// as listed (escapes kept); null if none.</summary>
    public static string Value(string screen, string name, string key)
    {
        Regex value = new Regex(" " + key + "=\"((?:[^\"\\\\]|\\\\.)*)\"");
        return Lines(screen, name).Select(line => value.Match(line)).Where(m => m.Success).Select(m => m.Groups[1].Value).FirstOrDefault();
    }

    /// <summary>The option a dropdown shows.</summary>
    public static string Caption(string screen, string dropdown)
    {
        return Value(screen, dropdown, "caption");
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>Reads the map files the program stores as persistentDataPath/Maps/n.txt: overlay, label, then tables.</summary>
public static class StoredMaps
{
    /// <summary>The stored maps in the order they were made, each a file's lines.</summary>
    public static List<string[]> InOrder(Setup setup)
    {
        return Files(setup).Select(File.ReadAllLines).ToList();
    }

    /// <summary>The stored map files in the order they were made.</summary>
    static IEnumerable<string> Files(Setup setup)
    {
        string folder = Path.Combine(setup.Data, "Maps");
        if (!Directory.Exists(folder))
            return new string[0];
        return Directory.GetFiles(folder, "*.txt").OrderBy(file => int.Parse(Path.GetFileNameWithoutExtension(file)));
    }

    /// <summary>The path of the one stored map of the overlay.</summary>
    public static string FileOfOverlay(Setup setup, string overlay)
    {
        return Files(setup).Single(file => File.ReadLines(file).First() == overlay);
    }

    /// <summary>The one stored map of the overlay.</summary>
    public static string[] OfOverlay(Setup setup, string overlay)
    {
        return InOrder(setup).Single(map => map[0] == overlay);
    }

    /// <summary>Row i of a map's table ("values", "led", "values_original", "positions", "settings", ...).</summary>
    public static string Row(string[] map, string table, int i)
    {
        return map[RowIndex(map, table, i)];
    }

    /// <summary>The line number of that row in the map's lines.</summary>
    public static int RowIndex(string[] map, string table, int i)
    {
        return Array.FindIndex(map, line => line.StartsWith(table + " ")) + 1 + i;
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace RallaNix
{
    /// <summary>
    /// One user map of an overlay: its label, its tables and the widgets selected in it. The map
    /// file is plain text: the overlay label, the map label, then each table as a line
    /// "name rows columns" followed by one line per row of space-separated numbers. Stored maps,
    /// exported maps and imported maps all use this format.
    /// </summary>
    public class RallaNixMap
    {
        /// <summary>values column 0.</summary>
        public enum MapValueTypeUI { KEYBOARD = 0, CC_MIDI = 1, GAMEPAD = 2, PROGRAM_CHANGE = 3, SENSING = 4, SYSTEM = 5 }

        /// <summary>values column 1 of KEYBOARD rows; 1 and 3 are keystrokes too, 8 the
        /// pressure button and 9 the knob modifier.</summary>
        public enum UIKeyboardType { KEYSTROKE = 0, DOWN = 2, MEDIA = 4, RIGHT = 6, CCW = 7 }

        /// <summary>values column 1 of CC_MIDI rows; 2 is a note too, 3, 4 and 20 are the CC
        /// knob and sliders, 7 to 13 and 15 to 18 the MIDI modifiers.</summary>
        public enum UIMidiControlType { CONTROL_CC = 0, CONTROL_RELATIVE = 1, CONTROL_NOTE = 5, CC_TOUCH_BUTTON = 6, CC_MODIFIER = 7, CONTROL_MMC = 14, CC_TOUCH_VALUE = 19 }

        public enum UIGamepadType { GAMEPAD = 0 }

        public enum UIProgramChangeType { MPE = 0, XYZ_MIDI_PAD = 1 }

        public enum UISensingType { SENSING_NO_LED = 7 }

        public enum UISystemType { SYSTEM = 0 }

        /// <summary>led column 1, the LED count: NONE turns the LED off.</summary>
        public enum MorphButtonEvent { NONE = 0 }

        private string overlay;
        private string label;
        private RallaNixMapValues map_values;
        private List<int> select = new List<int>();
        private string path;

        /// <summary>
        /// Loads the map file at path. Save writes back to that file.
        /// </summary>
        public RallaNixMap(RallaNixMapper mapper, string path)
        {
            this.path = path;
            string[] lines = File.ReadAllLines(path);
            overlay = lines[0];
            label = lines[1];
            int line = 2;
            map_values = new RallaNixMapValues();
            map_values.values = ReadTable(lines, ref line, ParseByte);
            map_values.values_original = ReadTable(lines, ref line, ParseByte);
            map_values.led = ReadTable(lines, ref line, ParseByte);
            map_values.led_original = ReadTable(lines, ref line, ParseByte);
            map_values.positions = ReadTable(lines, ref line, ParseFloat);
            map_values.positions_original = ReadTable(lines, ref line, ParseFloat);
            map_values.settings = ReadTable(lines, ref line, ParseByte);
        }

        /// <summary>
        /// A map of the given tables, saved to path.
        /// </summary>
        public RallaNixMap(string overlay, string label, RallaNixMapValues values, string path)
        {
            this.overlay = overlay;
            this.label = label;
            this.map_values = values;
            this.path = path;
        }

        public RallaNixMapValues GetMapValues()
        {
            return map_values;
        }

        public byte[,] GetMapValuesValues()
        {
            return map_values.values;
        }

        public byte[,] GetMapLED()
        {
            return map_values.led;
        }

        public byte[,] GetMapOriginal()
        {
            return map_values.values_original;
        }

        public byte[,] GetMapLEDOriginal()
        {
            return map_values.led_original;
        }

        public float[,] GetMapPositions()
        {
            return map_values.positions;
        }

        public float[,] GetMapPositionsOriginal()
        {
            return map_values.positions_original;
        }

        public List<int> GetSelectList()
        {
            return select;
        }

        public void ClearSelect()
        {
            select.Clear();
        }

        public void AddSelect(int widget)
        {
            select.Add(widget);
        }

        public string GetMapLabel()
        {
            return label;
        }

        public string GetMapOverlay()
        {
            return overlay;
        }

        public string GetPath()
        {
            return path;
        }

        /// <summary>
        /// True while widget i holds the values and LEDs of the saved state.
        /// </summary>
        public bool ValueEqual(int i)
        {
            for (int j = 0; j < map_values.values.GetLength(1); j++)
            {
                if (map_values.values[i, j] != map_values.values_original[i, j])
                {
                    return false;
                }
            }
            for (int j = 0; j < map_values.led.GetLength(1); j++)
            {
                if (map_values.led[i, j] != map_values.led_original[i, j])
                {
                    return false;
                }
            }
            return true;
        }

        public void Save()
        {
            File.WriteAllText(path, ToText());
        }

        /// <summary>
        /// A path ending in .svg gets the 2D drawing of the layout, one ending in .stl the 3D
        /// model; any other path gets the map file, which Import Map reads back.
        /// </summary>
        public void Export(string path)
        {
            string lower = path.ToLowerInvariant();
            if (lower.EndsWith(".svg"))
            {
                new RallaNixExportSVG(this, path);
            }
            else if (lower.EndsWith(".stl"))
            {
                new RallaNixExportSTL(this, path);
            }
            else
            {
                File.WriteAllText(path, ToText());
            }
        }

        private string ToText()
        {
            StringBuilder text = new StringBuilder();
            text.Append(overlay).Append('\n');
            text.Append(label).Append('\n');
            WriteTable(text, "values", map_values.values);
            WriteTable(text, "values_original", map_values.values_original);
            WriteTable(text, "led", map_values.led);
            WriteTable(text, "led_original", map_values.led_original);
            WriteTable(text, "positions", map_values.positions);
            WriteTable(text, "positions_original", map_values.positions_original);
            WriteTable(text, "settings", map_values.settings);
            return text.ToString();
        }

        private static void WriteTable(StringBuilder text, string name, Array table)
        {
            int rows = table.GetLength(0);
            int columns = table.GetLength(1);
            text.Append(name).Append(' ').Append(rows).Append(' ').Append(columns).Append('\n');
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    if (j > 0)
                    {
                        text.Append(' ');
                    }
                    text.Append(Convert.ToString(table.GetValue(i, j), CultureInfo.InvariantCulture));
                }
                text.Append('\n');
            }
        }

        /// <summary>
        /// Reads the table whose header is at lines[line] and leaves line after its last row.
        /// </summary>
        private static T[,] ReadTable<T>(string[] lines, ref int line, Func<string, T> parse)
        {
            string[] head = lines[line++].Split(' ');
            int rows = int.Parse(head[1], CultureInfo.InvariantCulture);
            int columns = int.Parse(head[2], CultureInfo.InvariantCulture);
            T[,] table = new T[rows, columns];
            for (int i = 0; i < rows; i++)
            {
                string[] row = lines[line++].Split(' ');
                for (int j = 0; j < columns; j++)
                {
                    table[i, j] = parse(row[j]);
                }
            }
            return table;
        }

        private static byte ParseByte(string text)
        {
            return byte.Parse(text, CultureInfo.InvariantCulture);
        }

        private static float ParseFloat(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}

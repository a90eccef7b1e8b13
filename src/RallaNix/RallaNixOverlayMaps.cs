using UnityEngine;

namespace RallaNix
{
    /// <summary>
    /// Allocates and fills the rows of the overlay tables below. Values rows are type, sub type and up to five
    /// more bytes; positions rows are x, y, width and height in mm inside the 230 x 130 area.
    /// </summary>
    public static class RallaNixMapRows
    {
        public static void Set(byte[,] table, int row, params int[] columns)
        {
            for (int j = 0; j < columns.Length; j++)
            {
                table[row, j] = (byte)columns[j];
            }
        }

        public static void Place(float[,] positions, int row, float x, float y, float width, float height)
        {
            positions[row, 0] = x;
            positions[row, 1] = y;
            positions[row, 2] = width;
            positions[row, 3] = height;
        }

        /// <summary>
        /// Allocates the tables of data, each of the given number of rows: one values table per
        /// map name, positions and led, every led row off with the given press threshold.
        /// </summary>
        public static void Allocate(RallaNixMapData data, int rows, int threshold)
        {
            data.values = new byte[data.overlay_maps.Length][,];
            for (int m = 0; m < data.values.Length; m++)
            {
                data.values[m] = new byte[rows, 7];
            }
            data.positions = new float[rows, 4];
            data.led = new byte[rows, 3];
            for (int i = 0; i < rows; i++)
            {
                data.led[i, 2] = (byte)threshold;
            }
        }
    }

    /// <summary>
    /// Rows 0-11 are MIDI controls across the top; rows 12-21 the black keys and rows 22-35 the
    /// white keys of two octaves from middle C. The black keys come first so that their buttons
    /// are drawn over the white keys they overlap.
    /// </summary>
    public class RallaNixPiano : RallaNixMapData
    {
        public RallaNixPiano()
        {
            overlay = "Piano";
            description = "Two octaves of piano keys with octave, scene, program and sustain controls.";
            overlay_maps = new string[1] { "Piano" };
            RallaNixMapRows.Allocate(this, 36, 0);

            // MIDI modifiers 7-13 and 15-18, then CC 1 as a momentary button.
            int[] controls = { 7, 8, 9, 10, 11, 12, 13, 15, 16, 17, 18 };
            for (int i = 0; i < 12; i++)
            {
                if (i < controls.Length)
                {
                    RallaNixMapRows.Set(values[0], i, 1, controls[i]);
                }
                else
                {
                    RallaNixMapRows.Set(values[0], i, 1, 1, 0, 1);
                }
                RallaNixMapRows.Place(positions, i, i * 19.1f + 0.6f, 2, 18, 18);
            }

            int[] white = { 60, 62, 64, 65, 67, 69, 71, 72, 74, 76, 77, 79, 81, 83 };
            // The white key each black key follows.
            int[] black = { 0, 1, 3, 4, 5, 7, 8, 10, 11, 12 };
            float key = 230f / 14f;
            for (int i = 0; i < black.Length; i++)
            {
                RallaNixMapRows.Set(values[0], 12 + i, 1, 5, 0, white[black[i]] + 1);
                RallaNixMapRows.Place(positions, 12 + i, (black[i] + 1) * key - 5, 24, 10, 60);
            }
            for (int i = 0; i < white.Length; i++)
            {
                RallaNixMapRows.Set(values[0], 22 + i, 1, 5, 0, white[i]);
                RallaNixMapRows.Place(positions, 22 + i, i * key + 0.5f, 24, key - 1, 104);
            }
        }
    }

    /// <summary>
    /// Rows 0-7 are note pads, 8-15 vertical CC sliders, 16-19 CC knobs, 20-21 horizontal CC
    /// sliders with their own LED segments, and 22-27 MMC transport buttons.
    /// </summary>
    public class RallaNixMusicProduction : RallaNixMapData
    {
        public RallaNixMusicProduction()
        {
            overlay = "Music Production";
            description = "Pads, faders, knobs and transport controls for music software.";
            overlay_maps = new string[1] { "Music Production" };
            RallaNixMapRows.Allocate(this, 28, 0);

            for (int i = 0; i < 8; i++)
            {
                RallaNixMapRows.Set(values[0], i, 1, 5, 0, 36 + i);
                RallaNixMapRows.Place(positions, i, 4 + (i % 4) * 28, 4 + (i / 4) * 28, 26, 26);
            }
            for (int i = 0; i < 8; i++)
            {
                RallaNixMapRows.Set(values[0], 8 + i, 1, 20, 0, 20 + i);
                RallaNixMapRows.Place(positions, 8 + i, 120 + i * 13, 4, 11, 60);
            }
            for (int i = 0; i < 4; i++)
            {
                RallaNixMapRows.Set(values[0], 16 + i, 1, 3, 0, 28 + i);
                RallaNixMapRows.Place(positions, 16 + i, 4 + i * 28, 64, 26, 26);
            }
            for (int i = 0; i < 2; i++)
            {
                RallaNixMapRows.Set(values[0], 20 + i, 1, 4, 0, 32 + i);
                RallaNixMapRows.Place(positions, 20 + i, 120, 70 + i * 14, 104, 12);
                // LEDs 12 to 21 lie under x 120 to 224, at 10 mm each.
                RallaNixMapRows.Set(led, 20 + i, 12, 10, 0);
            }
            // Stop, Play, Rewind, Fast Forward, Record Strobe and Pause of the MMC list.
            int[] transport = { 1, 2, 5, 4, 6, 9 };
            for (int i = 0; i < transport.Length; i++)
            {
                RallaNixMapRows.Set(values[0], 22 + i, 1, 14, 0, transport[i]);
                RallaNixMapRows.Place(positions, 22 + i, 4 + i * 37, 100, 35, 26);
            }
        }
    }

    /// <summary>
    /// Rows 0-7 are MIDI controls in the top strip; rows 8-20 are the 13 pads, placed on the pad
    /// pictures the overlay panel shows for them (drum_positions, cut to the 230 x 130 area).
    /// Later pads are drawn over earlier ones they overlap.
    /// </summary>
    public class RallaNixDrumpad : RallaNixMapData
    {
        public RallaNixDrumpad()
        {
            overlay = "Drum Pad";
            description = "Thirteen drum pads with octave, scene, program and sustain controls.";
            overlay_maps = new string[1] { "Drum Pad" };
            RallaNixMapRows.Allocate(this, 21, 0);

            int[] controls = { 7, 8, 9, 10, 12, 13, 15, 17 };
            for (int i = 0; i < controls.Length; i++)
            {
                RallaNixMapRows.Set(values[0], i, 1, controls[i]);
                RallaNixMapRows.Place(positions, i, i * 28.75f + 0.5f, 0, 27.5f, 9);
            }

            float[,] pads = { { 3.55f, 62.0f, 65, 54 }, { 11, 105, 50.09f, 21.08f }, { 3.45f, 12.8f, 51, 50.2f }, { 3.45f, 12.8f, 32, 32 },
                { 52.6f, 23.00f, 65, 54 }, { 61.0f, 12.52f, 48.5f, 21.00f }, { 122.60f, 23.0f, 65, 54 }, { 131.00f, 12.52f, 48.5f, 21.00f },
                { 186.27f, 12.8f, 51, 50.2f }, { 204.94f, 12.8f, 32, 32 }, { 172.03f, 62.0f, 65, 54 }, { 179.40f, 105.0f, 50.00f, 21.00f },
                { 66.91f, 75.53f, 107.00f, 57.50f } };
            // General MIDI drum notes on channel 10 (9 counted from 0).
            int[] notes = { 36, 38, 49, 42, 45, 46, 48, 44, 57, 51, 41, 39, 40 };
            for (int i = 0; i < notes.Length; i++)
            {
                float x = Mathf.Max(0, pads[i, 0] - 5);
                float y = Mathf.Max(0, pads[i, 1] - 3.5f);
                float right = Mathf.Min(230, pads[i, 0] - 5 + pads[i, 2]);
                float bottom = Mathf.Min(130, pads[i, 1] - 3.5f + pads[i, 3]);
                RallaNixMapRows.Set(values[0], 8 + i, 1, 5, 9, notes[i]);
                RallaNixMapRows.Place(positions, 8 + i, x, y, right - x, bottom - y);
            }
        }
    }

    /// <summary>
    /// Row 0 is the stylus drawing area; rows 1-3 switch the pad to stylus, paintbrush or
    /// trackpad; rows 4-10 are drawing shortcuts (undo, redo, brush size, eraser, brush, pan).
    /// </summary>
    public class RallaNixArt : RallaNixMapData
    {
        public RallaNixArt()
        {
            overlay = "Art";
            description = "A stylus and paintbrush drawing area with drawing shortcuts.";
            overlay_maps = new string[1] { "Art" };
            RallaNixMapRows.Allocate(this, 11, 12);

            RallaNixMapRows.Set(values[0], 0, 4, 3, 0, 0, 200);
            RallaNixMapRows.Place(positions, 0, 42, 2, 146, 126);
            for (int i = 0; i < 3; i++)
            {
                RallaNixMapRows.Set(values[0], 1 + i, 4, i, 0, 0, 200);
            }
            // Ctrl+Z, Ctrl+Y, [, ], E, B and Space.
            RallaNixMapRows.Set(values[0], 4, 0, 0, 29, 0, 1);
            RallaNixMapRows.Set(values[0], 5, 0, 0, 28, 0, 1);
            int[] keys = { 47, 48, 8, 5, 44 };
            for (int i = 0; i < keys.Length; i++)
            {
                RallaNixMapRows.Set(values[0], 6 + i, 0, 0, keys[i]);
            }
            for (int i = 0; i < 5; i++)
            {
                RallaNixMapRows.Place(positions, 1 + i, 2, 2 + i * 26, 38, 24);
                RallaNixMapRows.Place(positions, 6 + i, 190, 2 + i * 26, 38, 24);
            }
        }
    }

    /// <summary>
    /// Rows 0-7 are the keys W, A, S, D, Q, E, R and Space; rows 8-9 the left and right sticks;
    /// rows 10-13 the face buttons and rows 14-17 the shoulder buttons of a gamepad.
    /// </summary>
    public class RallaNixGame : RallaNixMapData
    {
        public RallaNixGame()
        {
            overlay = "Gaming";
            description = "Movement keys, two sticks and gamepad buttons.";
            overlay_maps = new string[1] { "Gaming" };
            RallaNixMapRows.Allocate(this, 18, 12);

            int[] keys = { 26, 4, 22, 7, 20, 8, 21, 44 };
            float[,] key_places = { { 25, 30, 20, 20 }, { 3, 52, 20, 20 }, { 25, 52, 20, 20 }, { 47, 52, 20, 20 },
                { 3, 30, 20, 20 }, { 47, 30, 20, 20 }, { 25, 74, 20, 20 }, { 3, 100, 86, 20 } };
            for (int i = 0; i < keys.Length; i++)
            {
                RallaNixMapRows.Set(values[0], i, 0, 0, keys[i]);
                RallaNixMapRows.Place(positions, i, key_places[i, 0], key_places[i, 1], key_places[i, 2], key_places[i, 3]);
            }

            // Sub type 0 left stick, 1 right stick, 2 square and 3 circle button; then the
            // gamepad button number.
            float[,] pad_places = { { 95, 40, 40, 40 }, { 135, 85, 40, 40 },
                { 195, 25, 20, 20 }, { 175, 45, 20, 20 }, { 210, 45, 20, 20 }, { 195, 65, 20, 20 },
                { 95, 2, 30, 15 }, { 130, 2, 30, 15 }, { 170, 2, 28, 15 }, { 202, 2, 28, 15 } };
            int[] types = { 0, 1, 2, 2, 2, 2, 3, 3, 3, 3 };
            int[] buttons = { 10, 11, 0, 1, 2, 3, 4, 5, 6, 7 };
            for (int i = 0; i < types.Length; i++)
            {
                RallaNixMapRows.Set(values[0], 8 + i, 2, types[i], buttons[i]);
                RallaNixMapRows.Set(led, 8 + i, 0, 0, 40);
                RallaNixMapRows.Place(positions, 8 + i, pad_places[i, 0], pad_places[i, 1], pad_places[i, 2], pad_places[i, 3]);
            }
        }
    }

    /// <summary>
    /// Rows 0-47 are keys: 18 left and 18 right of the controls, 12 function keys along the
    /// bottom; rows 0-11 carry Ctrl ("Video Win") or Cmd ("Video Mac"). Rows 48-63 are the 16
    /// controls the overlay panel draws pictures for, at its video_positions: buttons, two
    /// vertical sliders, a horizontal slider and a knob.
    /// </summary>
    public class RallaNixVideo : RallaNixMapData
    {
        public RallaNixVideo()
        {
            overlay = "Video Editing";
            description = "Editing shortcuts, transport keys, sliders and a jog knob for video software.";
            overlay_maps = new string[2] { "Video Win", "Video Mac" };
            RallaNixMapRows.Allocate(this, 64, 12);

            // Undo, redo, cut, copy, paste, save, select all, duplicate, marker, new, print, find;
            // then B E G H Q R T U W, 1 to 0, Tab, Esc, Enter, Backspace, Home; then F1 to F12.
            int[] keys = { 29, 28, 27, 6, 25, 22, 4, 7, 16, 17, 19, 9,
                5, 8, 10, 11, 20, 21, 23, 24, 26, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 43, 41, 40, 42, 74,
                58, 59, 60, 61, 62, 63, 64, 65, 66, 67, 68, 69 };
            for (int i = 0; i < 48; i++)
            {
                RallaNixMapRows.Set(values[0], i, 0, 0, keys[i], 0, i < 12 ? 1 : 0);
                RallaNixMapRows.Set(values[1], i, 0, 0, keys[i], 0, i < 12 ? 8 : 0);
                if (i < 36)
                {
                    int column = (i / 6) % 3;
                    float x = i < 18 ? column * 21 : 168 + column * 21;
                    RallaNixMapRows.Place(positions, i, x, (i % 6) * 16, 20, 15);
                }
                else
                {
                    RallaNixMapRows.Place(positions, i, (i - 36) * (230f / 12f) + 0.5f, 100, 18, 28);
                }
            }

            float[,] controls = { { 77.08f, 12.9f, 15, 15 }, { 90.49f, 20.0f, 16, 16 }, { 103.00f, 12.5f, 16, 16 }, { 120.7f, 12.5f, 16, 16 },
                { 133.28f, 20.0f, 16, 16 }, { 148.31f, 12.9f, 15, 15 }, { 85.83f, 34.77f, 14, 24 }, { 90.49f, 57.78f, 16, 16 },
                { 103.23f, 65.30f, 16, 16 }, { 120.7f, 65.30f, 16, 16 }, { 133.28f, 57.78f, 16, 16 }, { 140.0f, 34.77f, 14, 24 },
                { 69.5f, 29.31f, 20, 48 }, { 84.98f, 74.43f, 70, 22 }, { 102.00f, 29.00f, 36, 36 }, { 151.00f, 29.31f, 20, 48 } };
            // Sub type, first key, second key: keystrokes I J K L O End, -, Left Space Delete
            // Right, =; vertical slider Down/Up, horizontal slider Right/Left, knob . / , and
            // vertical slider Page Down/Page Up.
            int[,] kinds = { { 0, 12, 0 }, { 0, 13, 0 }, { 0, 14, 0 }, { 0, 15, 0 }, { 0, 18, 0 }, { 0, 77, 0 }, { 0, 45, 0 }, { 0, 80, 0 },
                { 0, 44, 0 }, { 0, 76, 0 }, { 0, 79, 0 }, { 0, 46, 0 }, { 2, 81, 82 }, { 6, 79, 80 }, { 7, 55, 54 }, { 2, 78, 75 } };
            for (int i = 0; i < 16; i++)
            {
                for (int m = 0; m < values.Length; m++)
                {
                    RallaNixMapRows.Set(values[m], 48 + i, 0, kinds[i, 0], kinds[i, 1], kinds[i, 2]);
                }
                RallaNixMapRows.Place(positions, 48 + i, controls[i, 0] - 5, controls[i, 1] - 3.5f, controls[i, 2], controls[i, 3]);
            }
        }
    }

    /// <summary>
    /// 48 empty slots (width 0) that the user fills with areas in layout mode.
    /// </summary>
    public class RallaNixInnovator : RallaNixMapData
    {
        public RallaNixInnovator()
        {
            overlay = "Innovator's";
            description = "Draw your own layout of areas and map each one.";
            overlay_maps = new string[1] { "Innovator's" };
            RallaNixMapRows.Allocate(this, 48, 0);
        }
    }

    /// <summary>
    /// The whole surface as one trackpad area.
    /// </summary>
    public class RallaNixNoOverlay : RallaNixMapData
    {
        public RallaNixNoOverlay()
        {
            overlay = "No Overlay";
            description = "The bare pad as a trackpad.";
            overlay_maps = new string[1] { "Trackpad" };
            RallaNixMapRows.Allocate(this, 1, 0);

            RallaNixMapRows.Set(values[0], 0, 4, 5, 0, 0, 200);
            RallaNixMapRows.Place(positions, 0, 0, 0, 230, 130);
        }
    }
}

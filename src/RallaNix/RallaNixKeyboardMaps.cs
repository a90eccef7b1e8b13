/*
 * Describes a keyboard as plain data for a Unity program. RallaNixMapData holds public parallel
 * arrays, and the RallaNixKeyboard constructor fills them with two byte layouts, one table of key
 * rectangles and one table of led rows. Row i of each layout in values, of positions and of led
 * all describe the same key or area, so the tables must keep the same row count and order (79 rows
 * here). overlay_maps names the layouts, and entry j names values[j]. No methods act on the data;
 * readers take the public fields straight from a built instance.
 */
using UnityEngine;

namespace RallaNix
{
    /// <summary>
    /// The constructor fills every RallaNixMapData field, so an instance is complete once built.
    /// </summary>
    public class RallaNixKeyboard : RallaNixMapData
    {
        /// <summary>
        /// These offsets are static and not readonly, so they are read each time a RallaNixKeyboard
        /// is built. Changing them moves only keyboards constructed afterwards, and it shifts every
        /// row of positions by the same amount.
        /// </summary>
        private static float KB_X_SHFT = -5.0f;
        /// <summary>
        /// Applied to the y of every positions row in the same way; for example, the second key row
        /// at 12.22 ends up at 12.22 - 3.3 = 8.92.
        /// </summary>
        private static float KB_Y_SHFT = -3.3f;

        /// <summary>
        /// Builds fresh arrays on each call, so two instances share no array objects and a caller
        /// may edit one without touching the other.
        /// </summary>
        public RallaNixKeyboard()
        {
            overlay = "QWERTY Keyboard";
            description = "A standard QWERTY Keyboard. Works over USB and Bluetooth.";
            // Two names for the two layouts filled below. A layout added here needs a matching
            // values entry, and values is sized to 2 to fit these.
            overlay_maps = new string[2] { "QWERTY Win", "QWERTY Mac" };

            // A jagged outer array with one rectangular byte table per layout. Each table has 7
            // bytes per row and one row per positions row.
            values = new byte[2][,];
            // The first layout. Rows 0 to 12 have a nonzero second byte, and rows 1 to 13 and 74
            // to 77 also fill the fourth byte. The final row leaves the third byte at zero and
            // sets the first, second and fifth bytes instead, which sets the large area apart from
            // the keys.
            values[0] = new byte[,] { {0,3,41,0,0,0,0},{0,4,1,58,0,0,0},{0,4,2,59,0,0,0},{0,4,3,60,0,0,0},{0,4,4,61,0,0,0},{0,4,5,62,0,0,0},{0,4,6,63,0,0,0},{0,4,7,64,0,0,0},{0,4,8,65,0,0,0},{0,4,9,66,0,0,0},{0,4,10,67,0,0,0},{0,4,11,68,0,0,0},{0,4,12,69,0,0,0},{0,0,76,70,0,0,0},{0,0,53,0,0,0,0},{0,0,30,0,0,0,0},{0,0,31,0,0,0,0},{0,0,32,0,0,0,0},{0,0,33,0,0,0,0},{0,0,34,0,0,0,0},{0,0,35,0,0,0,0},{0,0,36,0,0,0,0},{0,0,37,0,0,0,0},{0,0,38,0,0,0,0},{0,0,39,0,0,0,0},{0,0,45,0,0,0,0},{0,0,46,0,0,0,0},{0,0,42,0,0,0,0},{0,0,43,0,0,0,0},{0,0,20,0,0,0,0},{0,0,26,0,0,0,0},{0,0,8,0,0,0,0},{0,0,21,0,0,0,0},{0,0,23,0,0,0,0},{0,0,28,0,0,0,0},{0,0,24,0,0,0,0},{0,0,12,0,0,0,0},{0,0,18,0,0,0,0},{0,0,19,0,0,0,0},{0,0,47,0,0,0,0},{0,0,48,0,0,0,0},{0,0,49,0,0,0,0},{0,0,57,0,0,0,0},{0,0,4,0,0,0,0},{0,0,22,0,0,0,0},{0,0,7,0,0,0,0},{0,0,9,0,0,0,0},{0,0,10,0,0,0,0},{0,0,11,0,0,0,0},{0,0,13,0,0,0,0},{0,0,14,0,0,0,0},{0,0,15,0,0,0,0},{0,0,51,0,0,0,0},{0,0,52,0,0,0,0},{0,0,40,0,0,0,0},{0,0,225,0,0,0,0},{0,0,29,0,0,0,0},{0,0,27,0,0,0,0},{0,0,6,0,0,0,0},{0,0,25,0,0,0,0},{0,0,5,0,0,0,0},{0,0,17,0,0,0,0},{0,0,16,0,0,0,0},{0,0,54,0,0,0,0},{0,0,55,0,0,0,0},{0,0,56,0,0,0,0},{0,0,229,0,0,0,0},{0,0,255,0,0,0,0},{0,0,224,0,0,0,0},{0,0,227,0,0,0,0},{0,0,226,0,0,0,0},{0,0,44,0,0,0,0},{0,0,230,0,0,0,0},{0,0,228,0,0,0,0},{0,0,80,74,0,0,0},{0,0,82,75,0,0,0},{0,0,81,78,0,0,0},{0,0,79,77,0,0,0},{4,5,0,0,200,0,0} };
            // The second layout matches the first row for row, except at rows 69, 70, 72 and 73,
            // beside the wide key at row 71. Rows 69 and 70 swap their third bytes, and rows 72
            // and 73 carry different third bytes.
            values[1] = new byte[,] { { 0,3,41,0,0,0,0},{0,4,1,58,0,0,0},{0,4,2,59,0,0,0},{0,4,3,60,0,0,0},{0,4,4,61,0,0,0},{0,4,5,62,0,0,0},{0,4,6,63,0,0,0},{0,4,7,64,0,0,0},{0,4,8,65,0,0,0},{0,4,9,66,0,0,0},{0,4,10,67,0,0,0},{0,4,11,68,0,0,0},{0,4,12,69,0,0,0},{0,0,76,70,0,0,0},{0,0,53,0,0,0,0},{0,0,30,0,0,0,0},{0,0,31,0,0,0,0},{0,0,32,0,0,0,0},{0,0,33,0,0,0,0},{0,0,34,0,0,0,0},{0,0,35,0,0,0,0},{0,0,36,0,0,0,0},{0,0,37,0,0,0,0},{0,0,38,0,0,0,0},{0,0,39,0,0,0,0},{0,0,45,0,0,0,0},{0,0,46,0,0,0,0},{0,0,42,0,0,0,0},{0,0,43,0,0,0,0},{0,0,20,0,0,0,0},{0,0,26,0,0,0,0},{0,0,8,0,0,0,0},{0,0,21,0,0,0,0},{0,0,23,0,0,0,0},{0,0,28,0,0,0,0},{0,0,24,0,0,0,0},{0,0,12,0,0,0,0},{0,0,18,0,0,0,0},{0,0,19,0,0,0,0},{0,0,47,0,0,0,0},{0,0,48,0,0,0,0},{0,0,49,0,0,0,0},{0,0,57,0,0,0,0},{0,0,4,0,0,0,0},{0,0,22,0,0,0,0},{0,0,7,0,0,0,0},{0,0,9,0,0,0,0},{0,0,10,0,0,0,0},{0,0,11,0,0,0,0},{0,0,13,0,0,0,0},{0,0,14,0,0,0,0},{0,0,15,0,0,0,0},{0,0,51,0,0,0,0},{0,0,52,0,0,0,0},{0,0,40,0,0,0,0},{0,0,225,0,0,0,0},{0,0,29,0,0,0,0},{0,0,27,0,0,0,0},{0,0,6,0,0,0,0},{0,0,25,0,0,0,0},{0,0,5,0,0,0,0},{0,0,17,0,0,0,0},{0,0,16,0,0,0,0},{0,0,54,0,0,0,0},{0,0,55,0,0,0,0},{0,0,56,0,0,0,0},{0,0,229,0,0,0,0},{0,0,255,0,0,0,0},{0,0,224,0,0,0,0},{0,0,226,0,0,0,0},{0,0,227,0,0,0,0},{0,0,44,0,0,0,0},{0,0,231,0,0,0,0},{0,0,230,0,0,0,0},{0,0,80,74,0,0,0},{0,0,82,75,0,0,0},{0,0,81,78,0,0,0},{0,0,79,77,0,0,0},{4,5,0,0,200,0,0} };

            // Each row is x, y, width and height. For example, the first key sits at x = 3.49 -
            // 5.0 = -1.51 and y = 1.5 - 3.3 = -1.8. Rows 75 and 76 share an x of 204.01 and are
            // stacked as two 7.02-high halves. The last row is the large area below the key rows,
            // and its values and led rows differ from the keys.
            positions = new float[,] { { 3.49f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.87f,8f },{ 20.35f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.87f,8f },{ 37.22f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 54.08f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 70.94f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.87f,8f },{ 87.81f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.82f,8f },{ 104.67f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.83f,8f },{ 121.5f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 138.36f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 155.22f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.87f,8f },{ 172.08f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.87f,8f },{ 188.95f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 205.81f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.83f,8f },{ 222.64f + KB_X_SHFT,1.5f + KB_Y_SHFT,13.86f,8f },{ 4.02f + KB_X_SHFT,12.22f + KB_Y_SHFT,8.5f,14.99f },{ 14.5f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 31.5f + KB_X_SHFT,12.22f + KB_Y_SHFT,15f,14.99f },{ 48.51f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 65.51f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 82.51f + KB_X_SHFT,12.22f + KB_Y_SHFT,15f,14.99f },{ 99.52f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 116.52f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 133.53f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 150.49f + KB_X_SHFT,12.22f + KB_Y_SHFT,15.03f,14.99f },{ 167.5f + KB_X_SHFT,12.22f + KB_Y_SHFT,15.03f,14.99f },{ 184.5f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 201.51f + KB_X_SHFT,12.22f + KB_Y_SHFT,14.99f,14.99f },{ 218.51f + KB_X_SHFT,12.22f + KB_Y_SHFT,17.5f,14.99f },{ 4.02f + KB_X_SHFT,29.22f + KB_Y_SHFT,17.5f,14.99f },{ 23.49f + KB_X_SHFT,29.22f + KB_Y_SHFT,15.03f,14.99f },{ 40.5f + KB_X_SHFT,29.22f + KB_Y_SHFT,15.03f,14.99f },{ 57.5f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 74.51f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 91.51f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 108.51f + KB_X_SHFT,29.22f + KB_Y_SHFT,15f,14.99f },{ 125.52f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 142.52f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 159.53f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 176.49f + KB_X_SHFT,29.22f + KB_Y_SHFT,15.03f,14.99f },{ 193.5f + KB_X_SHFT,29.22f + KB_Y_SHFT,15.03f,14.99f },{ 210.5f + KB_X_SHFT,29.22f + KB_Y_SHFT,14.99f,14.99f },{ 227.51f + KB_X_SHFT,29.22f + KB_Y_SHFT,8.5f,14.99f },{ 4.02f + KB_X_SHFT,46.23f + KB_Y_SHFT,20.99f,14.99f },{ 27.02f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 44.03f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 60.99f + KB_X_SHFT,46.23f + KB_Y_SHFT,15.03f,14.99f },{ 78f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 95f + KB_X_SHFT,46.23f + KB_Y_SHFT,15f,14.99f },{ 112.01f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 129.01f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 146.01f + KB_X_SHFT,46.23f + KB_Y_SHFT,15f,14.99f },{ 163.02f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 180.02f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 197.03f + KB_X_SHFT,46.23f + KB_Y_SHFT,14.99f,14.99f },{ 213.99f + KB_X_SHFT,46.23f + KB_Y_SHFT,22.02f,14.99f },{ 4.02f + KB_X_SHFT,63.23f + KB_Y_SHFT,29.99f,15f },{ 36.02f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 53.02f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 70.03f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 86.99f + KB_X_SHFT,63.23f + KB_Y_SHFT,15.03f,15f },{ 104f + KB_X_SHFT,63.23f + KB_Y_SHFT,15.03f,15f },{ 121f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 138.01f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 155.01f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 172.01f + KB_X_SHFT,63.23f + KB_Y_SHFT,15f,15f },{ 189.02f + KB_X_SHFT,63.23f + KB_Y_SHFT,14.99f,15f },{ 206.02f + KB_X_SHFT,63.23f + KB_Y_SHFT,29.99f,15f },{ 4.02f + KB_X_SHFT,80.2f + KB_Y_SHFT,14.99f,15.03f },{ 21.02f + KB_X_SHFT,80.2f + KB_Y_SHFT,15f,15.03f },{ 37.99f + KB_X_SHFT,80.2f + KB_Y_SHFT,15.03f,15.03f },{ 55f + KB_X_SHFT,80.2f + KB_Y_SHFT,15.03f,15.03f },{ 72f + KB_X_SHFT,80.2f + KB_Y_SHFT,79.02f,15.03f },{ 153f + KB_X_SHFT,80.2f + KB_Y_SHFT,14.99f,15.03f },{ 170f + KB_X_SHFT,80.2f + KB_Y_SHFT,15f,15.03f },{ 187.01f + KB_X_SHFT,80.2f + KB_Y_SHFT,14.99f,15.03f },{ 204.01f + KB_X_SHFT,80.2f + KB_Y_SHFT,14.99f,7.02f },{ 204.01f + KB_X_SHFT,88.21f + KB_Y_SHFT,14.99f,7.02f },{ 221.01f + KB_X_SHFT,80.2f + KB_Y_SHFT,15f,15.03f },{ 76.52f + KB_X_SHFT,101.22f + KB_Y_SHFT,69.99f,34.33f } };


            // Three bytes per row, indexed like positions. Every key row holds the same triple,
            // and only the final large area uses a different last byte. An added key needs a row
            // here at the same index it has in positions and values.
            led = new byte[,] { {0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,12},{0,0,20} };

        }
    }

    /// <summary>
    /// A plain holder with public fields and no constructor logic, so every field stays null until
    /// a subclass constructor such as RallaNixKeyboard assigns it.
    /// </summary>
    public class RallaNixMapData
    {
        /// <summary>
        /// One rectangular table per layout, selected by the same index used in overlay_maps.
        /// </summary>
        public byte[][,] values;
        /// <summary>
        /// Rows of x, y, width and height with no layout index, so all layouts share one set of key
        /// rectangles.
        /// </summary>
        public float[,] positions;
        public string overlay;
        /// <summary>
        /// Keyed by the same row index as positions, with no split per layout.
        /// </summary>
        public byte[,] led;
        public string[] overlay_maps;
        public string description;
    }
}

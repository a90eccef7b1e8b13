/*
 * Fills a static table of 128 labels once, in the static constructor. Index 0 reads "Off", and
 * every other index gets a note name followed by an octave number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace RallaNix
{
    public class RallaNixMIDIMap
    {
        private static string[] noteValues =
        {
            "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B"
        };

        public static string[] map = new string[128];
        static RallaNixMIDIMap()
        {
            for (int i = 0; i < map.GetLength(0); i++)
            {
                if (i == 0)
                {
                    map[i] = "Off";
                }
                else
                {
                    // For i = 61: 61 % 12 = 1 gives "C#", and 61 / 12 - 2 = 3, so the label is
                    // "C#3". For i = 1 the label is "C#-2".
                    map[i] = noteValues[i % 12] + (i / 12 - 2);
                }
            }
        }
    }
}

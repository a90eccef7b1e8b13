/*
 * Holds one static table of display names for MIDI Control Change controllers, read by array
 * index. There are no methods. The array is public and not readonly, so any caller can read it and
 * can also replace it or its entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RallaNix {
//Lookup table of CC Control Change numbers
public class RallaNixCCMap {

    /// <summary>
    /// The index is the controller number. For example, map[0] is "Bank Select (MSB)", map[7] is
    /// "Channel Volume (MSB)" and map[32] is "Bank Select (LSB)". The first 32 entries name MSB
    /// controllers and the next 32 name their LSB partners. Entries that are only "(MSB)" or
    /// "(LSB)" carry no controller name, and string.Empty marks numbers with no name at all.
    /// Callers showing a label should expect bare or blank text, not null. An index past the end
    /// throws IndexOutOfRangeException.
    /// </summary>
    public static string[] map = new string[]
    {
        "Bank Select (MSB)", "Modulation (MSB)",
        "Breath Control (MSB)", "(MSB)",
        "Foot Controller (MSB)", "Portamento Time (MSB)",
        "Data Entry (MSB)", "Channel Volume (MSB)",
        "Balance (MSB)", "(MSB)",
        "Pan (MSB)", "Expression Controller (MSB)",
        "Effect Control 1 (MSB)", "Effect Control 2 (MSB)",
        "(MSB)", "(MSB)",
        "General Purpose 1 (MSB)", "General Purpose 2 (MSB)",
        "General Purpose 3 (MSB)", "General Purpose 4 (MSB)",
        "(MSB)", "(MSB)", "(MSB)", "(MSB)",
        "(MSB)", "(MSB)", "(MSB)", "(MSB)",
        "(MSB)", "(MSB)", "(MSB)", "(MSB)",
        "Bank Select (LSB)", "Modulation (LSB)",
        "Breath Control (LSB)", "(LSB)",
        "Foot Controller (LSB)", "Portamento Time (LSB)",
        "Data Entry (LSB)", "Channel Volume (LSB)",
        "Balance (LSB)", "(LSB)",
        "Pan (LSB)", "Expression Controller (LSB)",
        "Effect Control 1 (LSB)", "Effect Control 2 (LSB)",
        "(LSB)", "(LSB)", "General Purpose 1 (LSB)",
        "General Purpose 2 (LSB)", "General Purpose 3 (LSB)",
        "General Purpose 4 (LSB)",
        "(LSB)", "(LSB)", "(LSB)", "(LSB)",
        "(LSB)", "(LSB)", "(LSB)",
        "(LSB)", "(LSB)", "(LSB)",
        "(LSB)", "(LSB)",
        "Damper Pedal On/Off",
        "Portamento On/Off", "Sostenuto On/Off",
        "Soft Pedal On/Off", "Legato Footswitch",
        "Hold 2", "Sound Variation",
        "Timbre", "Release Time",
        "Attack Time", "Brightness", "Decay Time",
        "Vibrato Rate", "Vibrato Depth",
        "Vibrato Delay", string.Empty,
        "General Purpose 5", "General Purpose 6",
        "General Purpose 7", "General Purpose 8",
        "Portamento", string.Empty, string.Empty,
        string.Empty, "HR Velocity", string.Empty,
        string.Empty, "Effects 1 Depth", "Effects 2 Depth",
        "Effects 3 Depth", "Effects 4 Depth", "Effects 5 Depth",
        "Data Increment", "Data Decrement", "NRPN (LSB)",
        "NRPN (MSB)", "RPN (LSB)", "RPN (MSB)", string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, "All Sound Off",
        "Reset All Controllers", "Local Control On/Off",
        "All Notes Off", "Omni Mode Off", "Omni Mode On",
        "Mono Mode On", "Poly Mode On"
    };
}
}

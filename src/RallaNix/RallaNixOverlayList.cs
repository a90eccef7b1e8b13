using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace RallaNix
{
    /// <summary>
    /// The overlays that have stored maps, and which overlay and map are current. Overlay index
    /// -1 is the device page, the overlay labelled "Morph", where the map index is the device
    /// index and there is no current map. Maps are stored one file each as
    /// persistentDataPath/Maps/&lt;number&gt;.txt (the format of RallaNixMap), listed in number
    /// order, which is the order they were made in.
    /// </summary>
    public class RallaNixOverlayList
    {
        /// <summary>
        /// One entry per overlay, in the order of the Add Overlay tiles.
        /// </summary>
        public static RallaNixMapData[] overlay_data = {
            new RallaNixKeyboard(), new RallaNixPiano(), new RallaNixMusicProduction(), new RallaNixDrumpad(), new RallaNixArt(),
            new RallaNixGame(), new RallaNixVideo(), new RallaNixInnovator(), new RallaNixNoOverlay()
        };

        /// <summary>
        /// Overlay labels by overlay id, the row of RallaNixDevices.OVERLAY_REGS the pad reports.
        /// </summary>
        public static string[] overlays_list = {
            "No Overlay", "QWERTY Keyboard", "Piano", "Music Production", "Drum Pad", "Art", "Gaming", "Video Editing", "Innovator's"
        };

        private RallaNixMapper mapper;
        private RallaNixOverlay morph;
        private List<RallaNixOverlay> overlays = new List<RallaNixOverlay>();
        private int current_overlay = -1;
        private int current_map = 0;

        public RallaNixOverlayList(RallaNixMapper mapper)
        {
            this.mapper = mapper;
            morph = new RallaNixOverlay(mapper, "Morph", null, 0, null);
            LoadOverlays();
        }

        private static string MapFolder()
        {
            return Path.Combine(Application.persistentDataPath, "Maps");
        }

        /// <summary>
        /// The stored map files, by number. Files not named by a number are not maps.
        /// </summary>
        private static SortedDictionary<int, string> MapFiles()
        {
            SortedDictionary<int, string> files = new SortedDictionary<int, string>();
            if (Directory.Exists(MapFolder()))
            {
                foreach (string file in Directory.GetFiles(MapFolder(), "*.txt"))
                {
                    int number;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(file), out number))
                    {
                        files[number] = file;
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Rebuilds the overlays and their maps from the stored files. Overlays follow the order
        /// of overlay_data, and only those with at least one map are listed. The current indices
        /// are kept, or go back to the device page when they no longer name a map.
        /// </summary>
        public void LoadOverlays()
        {
            List<RallaNixMap> maps = new List<RallaNixMap>();
            foreach (string file in MapFiles().Values)
            {
                maps.Add(new RallaNixMap(mapper, file));
            }

            overlays = new List<RallaNixOverlay>();
            for (int i = 0; i < overlay_data.Length; i++)
            {
                RallaNixOverlay overlay = null;
                for (int j = 0; j < maps.Count; j++)
                {
                    if (maps[j].GetMapOverlay().Equals(overlay_data[i].overlay))
                    {
                        if (overlay == null)
                        {
                            overlay = new RallaNixOverlay(mapper, overlay_data[i].overlay, overlay_data[i], 0, overlay_data[i].overlay_maps[0]);
                            overlays.Add(overlay);
                        }
                        overlay.GetOverlayMaps().Add(maps[j]);
                    }
                }
            }

            if (current_overlay >= 0 && GetCurrentMap() == null)
            {
                current_overlay = -1;
                current_map = 0;
            }
        }

        public List<RallaNixOverlay> GetOverlays()
        {
            return overlays;
        }

        public RallaNixOverlay GetCurrentOverlay()
        {
            if (current_overlay >= 0 && current_overlay < overlays.Count)
            {
                return overlays[current_overlay];
            }
            return morph;
        }

        public RallaNixMap GetCurrentMap()
        {
            if (current_overlay >= 0 && current_overlay < overlays.Count)
            {
                List<RallaNixMap> maps = overlays[current_overlay].GetOverlayMaps();
                if (current_map >= 0 && current_map < maps.Count)
                {
                    return maps[current_map];
                }
            }
            return null;
        }

        public int GetCurrentOverlayIndex()
        {
            return current_overlay;
        }

        public int GetCurrentMapIndex()
        {
            return current_map;
        }

        public void SwitchOverlay(int overlay, int map)
        {
            current_overlay = overlay;
            current_map = map;
        }

        /// <summary>
        /// The listed overlay with this label, or null.
        /// </summary>
        private RallaNixOverlay FindOverlay(string label)
        {
            for (int i = 0; i < overlays.Count; i++)
            {
                if (overlays[i].GetOverlayLabel().Equals(label))
                {
                    return overlays[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Stores a new map of overlay: a copy of map, or of the overlay's factory values when map
        /// is null. name defaults to the overlay's map name; when a map of that overlay already
        /// has that label, " 2", " 3" ... is added. Returns the label given. The lists change only
        /// on the next LoadOverlays.
        /// </summary>
        public string CreateNewOverlay(RallaNixOverlay overlay, RallaNixMap map, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = overlay.GetMapName();
            }

            string label = name;
            RallaNixOverlay listed = FindOverlay(overlay.GetOverlayLabel());
            if (listed != null)
            {
                for (int n = 2; IndexOfMap(listed, label) >= 0; n++)
                {
                    label = name + " " + n;
                }
            }

            RallaNixMapValues values;
            if (map != null)
            {
                values = new RallaNixMapValues(map.GetMapValues());
            }
            else
            {
                values = new RallaNixMapValues(overlay.GetOverlayValues());
            }

            SortedDictionary<int, string> files = MapFiles();
            int number = 1;
            foreach (int used in files.Keys)
            {
                number = used + 1;
            }
            Directory.CreateDirectory(MapFolder());
            new RallaNixMap(overlay.GetOverlayLabel(), label, values, Path.Combine(MapFolder(), number + ".txt")).Save();
            return label;
        }

        /// <summary>
        /// The index of the overlay's map with this label, or -1.
        /// </summary>
        private static int IndexOfMap(RallaNixOverlay overlay, string label)
        {
            List<RallaNixMap> maps = overlay.GetOverlayMaps();
            for (int i = 0; i < maps.Count; i++)
            {
                if (maps[i].GetMapLabel().Equals(label))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Deletes map number map of the overlay. Returns the index of the map to show next, or -1
        /// when the overlay has no map left.
        /// </summary>
        public int DeleteOverlayMap(RallaNixOverlay overlay, int map)
        {
            RallaNixOverlay listed = FindOverlay(overlay.GetOverlayLabel());
            if (listed == null || map < 0 || map >= listed.GetOverlayMaps().Count)
            {
                return -1;
            }
            File.Delete(listed.GetOverlayMaps()[map].GetPath());
            int left = listed.GetOverlayMaps().Count - 1;
            if (left == 0)
            {
                return -1;
            }
            return map < left ? map : left - 1;
        }

        /// <summary>
        /// Deletes the overlay's map with this label.
        /// </summary>
        public int DeleteOverlayMap(RallaNixOverlay overlay, string label)
        {
            RallaNixOverlay listed = FindOverlay(overlay.GetOverlayLabel());
            if (listed == null)
            {
                return -1;
            }
            return DeleteOverlayMap(listed, IndexOfMap(listed, label));
        }
    }
}

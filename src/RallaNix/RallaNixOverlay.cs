using System.Collections.Generic;
using UnityEngine;

namespace RallaNix
{
    /// <summary>
    /// One overlay: its label, picture, factory tables and the user maps stored for it. The
    /// device page is an overlay labelled "Morph" with no data and no maps.
    /// </summary>
    public class RallaNixOverlay
    {
        /// <summary>
        /// The version byte that starts each block in the pad's map memory; blocks outside this
        /// range are ignored when read back.
        /// </summary>
        public const int MAP_VERSION_START = 1;
        public const int MAP_VERSION_END = 1;

        private string label;
        private string map_name;
        private RallaNixMapValues overlay_values;
        private Sprite sprite;
        private List<RallaNixMap> maps = new List<RallaNixMap>();

        /// <summary>
        /// map selects the table of data whose factory values this overlay offers, and map_name
        /// is that table's name, the label a new map gets when none is given.
        /// </summary>
        public RallaNixOverlay(RallaNixMapper mapper, string label, RallaNixMapData data, int map, string map_name)
        {
            this.label = label;
            this.map_name = map_name;
            if (data != null)
            {
                overlay_values = new RallaNixMapValues(data, map);
            }
            sprite = Resources.Load<Sprite>("Overlays/" + label);
        }

        public string GetOverlayLabel()
        {
            return label;
        }

        public string GetMapName()
        {
            return map_name;
        }

        public Sprite GetOverlaySprite()
        {
            return sprite;
        }

        /// <summary>
        /// The factory tables; null on the device page.
        /// </summary>
        public RallaNixMapValues GetOverlayValues()
        {
            return overlay_values;
        }

        public List<RallaNixMap> GetOverlayMaps()
        {
            return maps;
        }
    }
}

/*
 * Builds the panel from which new overlays are added. For each entry of
 * RallaNixOverlayList.overlay_data, the preview tile and each map button build a RallaNixOverlay
 * for that entry and a map index, then hand it to the mapper's CreateNewOverlay.
 * RallaNixAddOverlay groups one tile's widgets. The constructor creates all widgets once, and
 * SetTransform sizes and positions them from the panel size, with the first five tiles on one row
 * and the rest on a second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace RallaNix
{
    /// <summary>
    /// Widgets of one tile. overlay_text_buttons[j] and overlay_texts[j] belong to the same map j;
    /// the constructor adds exactly one of each per map, so the two lists stay the same length.
    /// </summary>
    public class RallaNixAddOverlay
    {
        public Image overlay_image;
        public Button overlay_image_button;
        public Text overlay_image_text;
        public List<Button> overlay_text_buttons = new List<Button>();
        public List<Text> overlay_texts = new List<Text>();

        public RallaNixAddOverlay()
        {
        }
    }

    /// <summary>
    /// The add-overlay panel: one preview tile per entry in RallaNixOverlayList.overlay_data, with
    /// a column of map buttons under it.
    /// </summary>
    public class RallaNixRightPanel
    {
        private RallaNixMapper mapper;
        private Image panel_image;
        /// <summary>
        /// One entry per overlay_data entry, in the same order, so add_overlay[i] matches
        /// overlays[i].
        /// </summary>
        private List <RallaNixAddOverlay> add_overlay = new List<RallaNixAddOverlay>();

        /// <summary>
        /// Creates every widget once; nothing is sized or placed until SetTransform runs.
        /// </summary>
        public RallaNixRightPanel(RallaNixMapper map)
        {
            mapper = map;
            panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "RightPanel", new Color(1f, 1f, 1f));
            Font book_font = map.GetBookFont();

            RallaNixMapData[] overlays = RallaNixOverlayList.overlay_data;
            for (int i = 0; i < overlays.Length; i++)
            {
                // Copies i for the click lambdas. A for-loop variable is shared across iterations,
                // so a lambda capturing i would see overlays.Length after the loop and index past
                // the end.
                int overlay_index = i;
                add_overlay.Add(new RallaNixAddOverlay());
                // The tile button is a child of the panel, and its image and caption are children
                // of the button. The map buttons further down are children of the panel itself, so
                // SetTransform places them in panel coordinates.
                add_overlay[i].overlay_image_button = RallaNixUtil.CreateButton(panel_image.gameObject, overlays[overlay_index].overlay, mapper.button_overlay_prefab);
                // The sprite comes from Resources under "Overlays/" plus the overlay name;
                // Resources.Load returns null when no such sprite exists.
                add_overlay[i].overlay_image = RallaNixUtil.CreateImage(add_overlay[i].overlay_image_button.gameObject, overlays[overlay_index].overlay, Resources.Load<Sprite>("Overlays/" + overlays[overlay_index].overlay));
                add_overlay[i].overlay_image_text = RallaNixUtil.CreateText(add_overlay[i].overlay_image_button.gameObject, overlays[overlay_index].overlay, book_font);
                add_overlay[i].overlay_image_button.onClick.AddListener(() =>
                {
                    // Clicking the preview always starts from map 0.
                    RallaNixOverlay overlay = new RallaNixOverlay(mapper, overlays[overlay_index].overlay, overlays[overlay_index], 0, overlays[overlay_index].overlay_maps[0]);
                    mapper.CreateNewOverlay(overlay, null, overlays[overlay_index].overlay_maps[0]);
                });

                // The number of map buttons is the length of the first dimension of values, but
                // each label and map argument comes from overlay_maps[j]. overlay_maps therefore
                // needs at least that many entries.
                for (int j = 0; j < overlays[i].values.GetLength(0); j++)
                {
                    // Copied for the same closure reason as overlay_index.
                    int map_index = j;
                    // Every map button of a tile gets the overlay's name as its object name; only
                    // the label text differs.
                    add_overlay[i].overlay_text_buttons.Add(RallaNixUtil.CreateButton(panel_image.gameObject, overlays[overlay_index].overlay, mapper.button_overlay_prefab));
                    if (overlays[overlay_index].overlay.Equals("QWERTY Keyboard") || overlays[overlay_index].overlay.Equals("Video Editing"))
                    {
                        if (j == 0)
                        {
                            add_overlay[i].overlay_text_buttons[j].onClick.AddListener(() =>
                            {
                                RallaNixOverlay overlay = new RallaNixOverlay(mapper, overlays[overlay_index].overlay, overlays[overlay_index], map_index, overlays[overlay_index].overlay_maps[map_index]);
                                mapper.CreateNewOverlay(overlay, null, overlays[overlay_index].overlay_maps[map_index]);
                            });
                            add_overlay[i].overlay_texts.Add(RallaNixUtil.CreateText(add_overlay[i].overlay_text_buttons[j].gameObject, overlays[overlay_index].overlay_maps[map_index], book_font));
                        }
                        else
                        {
                            add_overlay[i].overlay_text_buttons[j].onClick.AddListener(() =>
                            {
                                RallaNixOverlay overlay = new RallaNixOverlay(mapper, overlays[overlay_index].overlay, overlays[overlay_index], map_index, overlays[overlay_index].overlay_maps[map_index]);
                                mapper.CreateNewOverlay(overlay, null, overlays[overlay_index].overlay_maps[map_index]);
                            });
                            add_overlay[i].overlay_texts.Add(RallaNixUtil.CreateText(add_overlay[i].overlay_text_buttons[j].gameObject, overlays[overlay_index].overlay_maps[map_index], book_font));
                        }
                    }
                    else if (j == 0)
                    {
                        add_overlay[i].overlay_text_buttons[j].onClick.AddListener(() =>
                        {
                            RallaNixOverlay overlay = new RallaNixOverlay(mapper, overlays[overlay_index].overlay, overlays[overlay_index], map_index, overlays[overlay_index].overlay_maps[map_index]);
                            mapper.CreateNewOverlay(overlay, null, overlays[overlay_index].overlay_maps[map_index]);
                        });
                        add_overlay[i].overlay_texts.Add(RallaNixUtil.CreateText(add_overlay[i].overlay_text_buttons[j].gameObject, overlays[overlay_index].overlay_maps[map_index], book_font));
                    }
                    else
                    {
                        add_overlay[i].overlay_text_buttons[j].onClick.AddListener(() =>
                        {
                            RallaNixOverlay overlay = new RallaNixOverlay(mapper, overlays[overlay_index].overlay, overlays[overlay_index], map_index, overlays[overlay_index].overlay_maps[map_index]);
                            mapper.CreateNewOverlay(overlay, null, overlays[overlay_index].overlay_maps[map_index]);
                        });
                        add_overlay[i].overlay_texts.Add(RallaNixUtil.CreateText(add_overlay[i].overlay_text_buttons[j].gameObject, overlays[overlay_index].overlay_maps[map_index], book_font));
                    }
                }
            }
        }

        /// <summary>
        /// Positions everything from the panel size. Tile size depends only on panel_width, and row
        /// heights are set as panel_height minus multiples of the tile height.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            RallaNixUtil.SetTransform(panel_image, x, y, panel_width, panel_height);

            float width = 0.16f * panel_width; // 160
            float height = width * 0.584f; // 160 x 93.44
            for (int i = 0; i < add_overlay.Count; i++)
            {
                // With panel_width 1000 the first row's x positions are 100, 260, 420, 580 and
                // 740.
                float image_x = 0.1f * panel_width + i * width;
                // The first row sits 1.6 tile heights below panel_height, which is 149.5 lower for
                // a 93.44-high tile.
                float image_y = panel_height - 1.6f * height;
                // Every tile from index 5 on goes on the second row, restarting at the first row's
                // x. That row is 3.8 tile heights down, 355.07 for height 93.44.
                if (i > 4)
                {
                    image_x = 0.1f * panel_width + (i - 5) * width;
                    image_y = panel_height - 3.8f * height;
                }

                add_overlay[i].overlay_image_button.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
                add_overlay[i].overlay_image_button.GetComponent<RectTransform>().localPosition = new Vector3(image_x, image_y, 0);
                // Offsets the image by width/48 and shrinks it by width/24, leaving an equal
                // border. With width 160 the image is 153.33 × 86.77 at 3.33, 3.33.
                RallaNixUtil.SetTransform(add_overlay[i].overlay_image, (width / 48f), (width / 48f), width - (width / 24f), height - (width / 24f));
                // With panel_width 1000, text_height is 14 and caption_size is 17 (17.5
                // truncated).
                int text_height = (int)(0.014f * panel_width);
                int caption_size = (int)(0.0175f * panel_width);
                add_overlay[i].overlay_image_text.fontSize = caption_size;
                add_overlay[i].overlay_image_text.color = Color.black;
                add_overlay[i].overlay_image_text.alignment = TextAnchor.MiddleCenter;
                add_overlay[i].overlay_image_text.GetComponent<RectTransform>().sizeDelta = new Vector2(width, caption_size);
                // The caption sits one caption height below the tile's origin, in the tile
                // button's local space.
                add_overlay[i].overlay_image_text.GetComponent<RectTransform>().localPosition = new Vector3(0, -caption_size, 0);

                for (int j = 0; j < add_overlay[i].overlay_text_buttons.Count; j++)
                {
                    add_overlay[i].overlay_text_buttons[j].GetComponent<RectTransform>().sizeDelta = new Vector2(width, 1.2f * text_height);
                    // Map button j sits at image_y − caption_size − (j + 1) × 1.2 × text_height in
                    // panel space. With the numbers above, j 0 is 33.8 below image_y and each
                    // further button is 16.8 lower.
                    add_overlay[i].overlay_text_buttons[j].GetComponent<RectTransform>().localPosition = new Vector3(image_x, image_y - caption_size - ((j + 1) * 1.2f * text_height), 0);
                    add_overlay[i].overlay_texts[j].fontSize = text_height;
                    add_overlay[i].overlay_texts[j].color = Color.black;
                    add_overlay[i].overlay_texts[j].alignment = TextAnchor.MiddleCenter;
                    add_overlay[i].overlay_texts[j].GetComponent<RectTransform>().sizeDelta = new Vector2(width, 1.2f * text_height);
                    // The text is centred on the button it is a child of.
                    add_overlay[i].overlay_texts[j].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// The left navigation panel: one entry per connected Morph (radio, name, update button), the
    /// visualizer entry, and one pane per overlay with a button per map and the mark of the maps
    /// stored on the current Morph. These rows scroll; Add Overlay and Feedback stay at the bottom.
    /// Sizes are fractions of the panel width; rows are laid out from the top down.
    /// </summary>
    public class RallaNixLeftPanel
    {
        static float ROW_HEIGHT = 0.11f;
        static float MARGIN = 0.05f;
        static float FONT_SCALE = 0.05f;
        static float RADIO_SIZE = 0.06f;
        static float UPDATE_WIDTH = 0.25f;
        static float MAP_INDENT = 0.14f;
        static float MARK_SIZE = 0.035f;
        static float ICON_HEIGHT = 0.07f;
        static float SCROLL_WIDTH = 0.025f;
        /// <summary>
        /// Rows scrolled per unit of wheel delta; a notch is about 3 units, so one row per notch.
        /// </summary>
        static float SCROLL_STEP = 1f / 3f;

        static Color PANEL_COLOR = new Color(0.4f, 0.4f, 0.4f);
        static Color HEADER_COLOR = new Color(0.8f, 0.8f, 0.8f);
        /// <summary>
        /// The same two colours the mapper passes to SetColor to clear and to mark an entry.
        /// </summary>
        static Color CLEAR_COLOR = new Color(0.5f, 0.5f, 0.5f, 0f);
        static Color SELECTED_COLOR = new Color(0.3f, 0.3f, 0.3f, 1f);

        /// <summary>
        /// True while the scroll bar is held; the mapper then keeps scrolling active outside the
        /// panel. Cleared by ScrollCheck when the mouse button is released.
        /// </summary>
        public bool scroll_down = false;

        private RallaNixMapper mapper;
        private Font font;
        private Image panel_image;
        private GameObject content;
        private Image footer;
        private Image scroll_bar;

        private List<RallaNixMorphPane> morph_panes = new List<RallaNixMorphPane>();
        private List<RallaNixOverlayPane> overlay_panes = new List<RallaNixOverlayPane>();

        private NorsanexButton visualizer_button;
        private NorsanexText visualizer_text;
        private NorsanexButton add_overlay_button;
        private NorsanexText add_overlay_text;
        private NorsanexButton feedback_button;
        private NorsanexText feedback_text;

        private float scroll = 0;
        private float row_height = 0;
        private float content_height = 0;
        private float visible_height = 0;
        private float grab_y = 0;
        private float grab_scroll = 0;

        public RallaNixLeftPanel(RallaNixMapper map)
        {
            mapper = map;
            font = mapper.GetBookFont();
            panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "LeftPanel", PANEL_COLOR);

            // The scrolled rows live in one parent that SetTransform moves by the scroll offset;
            // the footer and the scroll bar come after it, so they draw above the rows.
            content = new GameObject("LeftPanelContent");
            content.AddComponent<RectTransform>();
            content.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
            content.transform.SetParent(panel_image.transform, false);

            footer = RallaNixUtil.CreateImage(panel_image.gameObject, "LeftPanelFooter", PANEL_COLOR);
            scroll_bar = RallaNixUtil.CreateImage(panel_image.gameObject, "Scroll Bar", new Color(0.6f, 0.6f, 0.6f));
            scroll_bar.gameObject.SetActive(false);

            visualizer_button = CreateEntry(content, "Visualizer", out visualizer_text);
            visualizer_button.button.onClick.AddListener(() => { mapper.SetVisualizer(true); });

            add_overlay_button = CreateEntry(footer.gameObject, "Add Overlay", out add_overlay_text);
            add_overlay_button.button.onClick.AddListener(() => { mapper.AddOverlay(true); });

            feedback_button = CreateEntry(footer.gameObject, "Feedback", out feedback_text);
            feedback_button.button.onClick.AddListener(() => { mapper.ShowHelp(); });

            // Nothing else builds the overlay list before the first change; the Morph list waits
            // for the device thread (CreateMorphs).
            CreateOverlays();
        }

        /// <summary>
        /// A row button with its label as a child, so destroying the button removes the label.
        /// </summary>
        private NorsanexButton CreateEntry(GameObject parent, string label, out NorsanexText text)
        {
            NorsanexButton entry = new NorsanexButton(parent, label, mapper.button_overlay_prefab);
            text = new NorsanexText(entry.button.gameObject, label, font, FONT_SCALE);
            text.text.alignment = TextAnchor.MiddleLeft;
            text.text.color = Color.white;
            SetButtonColor(entry, CLEAR_COLOR);
            return entry;
        }

        private static void SetButtonColor(NorsanexButton entry, Color c)
        {
            ColorBlock colors = entry.button.colors;
            colors.normalColor = c;
            entry.button.colors = colors;
        }

        private static void Place(RectTransform rt, float x, float y, float w, float h)
        {
            rt.sizeDelta = new Vector2(w, h);
            rt.localPosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// Sizes an entry and its label; the label is inset by half a margin on the left and its
        /// font scales with the panel width.
        /// </summary>
        private static void PlaceEntry(NorsanexButton entry, NorsanexText text, float x, float y, float w, float h, float panel_width)
        {
            float inset = MARGIN * panel_width / 2f;
            Place(entry.button.GetComponent<RectTransform>(), x, y, w, h);
            text.text.fontSize = (int)(text.font_scale * panel_width);
            Place(text.text.rectTransform, inset, 0, w - inset, h);
        }

        public RectTransform GetRect()
        {
            return panel_image.rectTransform;
        }

        /// <summary>
        /// delta is the negated wheel delta: negative scrolls the rows up. The mapper relayouts
        /// after this and ScrollCheck clamps the offset first.
        /// </summary>
        public void AddScroll(float delta)
        {
            scroll -= delta * SCROLL_STEP * row_height;
        }

        public void SetScrollActive(bool active)
        {
            scroll_bar.gameObject.SetActive(active && content_height > visible_height);
        }

        /// <summary>
        /// Runs every frame: drags the offset while the scroll bar is held and keeps it within
        /// the rows, relaying out only when it changes.
        /// </summary>
        public void ScrollCheck()
        {
            float s = scroll;
            if (scroll_down)
            {
                if (Input.GetMouseButton(0))
                {
                    s = grab_scroll + (grab_y - Input.mousePosition.y) * content_height / visible_height;
                }
                else
                {
                    scroll_down = false;
                }
            }
            else if (Input.GetMouseButtonDown(0) && scroll_bar.gameObject.activeInHierarchy && RectTransformUtility.RectangleContainsScreenPoint(scroll_bar.rectTransform, Input.mousePosition))
            {
                scroll_down = true;
                grab_y = Input.mousePosition.y;
                grab_scroll = scroll;
            }

            s = Mathf.Clamp(s, 0, Mathf.Max(0, content_height - visible_height));
            if (s != scroll)
            {
                scroll = s;
                mapper.RefreshLayout();
            }
        }

        /// <summary>
        /// "Morph-" and the last four letters or digits of the serial, as the Morph page names it.
        /// </summary>
        private static string MorphName(string serial)
        {
            serial = Regex.Replace(serial == null ? string.Empty : serial, "[^0-9A-Za-z ,]", "").Replace(" ", "");
            string name_suffix = string.Empty;
            if (serial.Length > 5)
            {
                name_suffix = serial.Substring(serial.Length - 4);
            }
            return "Morph-" + name_suffix;
        }

        public void CreateMorphs()
        {
            for (int i = 0; i < morph_panes.Count; i++)
            {
                morph_panes[i].Destroy();
            }
            morph_panes.Clear();

            Norsanex.NorsanexDeviceList devices = mapper.GetDevices();
            int count = devices.devices == null ? 0 : Mathf.Min(devices.num_devices, devices.devices.Length);
            for (int i = 0; i < count; i++)
            {
                int morph = i;
                string name = MorphName(devices.devices[i].SerialNumber);
                RallaNixMorphPane pane = new RallaNixMorphPane();

                NorsanexButton radio = new NorsanexButton(content, name + " Radio", mapper.button_radio_prefab);
                radio.button.onClick.AddListener(() => { mapper.SwitchMorph(morph); });
                pane.SetRadio(radio);

                NorsanexText text;
                NorsanexButton button = CreateEntry(content, name, out text);
                button.button.onClick.AddListener(() => { mapper.SwitchOverlay(-1, morph); });
                pane.SetButton(button);
                pane.SetText(text);

                morph_panes.Add(pane);
            }

            SwitchMorph(mapper.GetCurrentMorph());
            MarkCurrent();
            mapper.RefreshLayout();
        }

        /// <summary>
        /// Runs after every version check and every CreateMorphs, so each pane gets at most one
        /// button, shown while its firmware check says 1 (update available).
        /// </summary>
        public void AddUpdateButtons()
        {
            int[] firmware_update = mapper.GetFirmwareUpdate();
            for (int i = 0; i < morph_panes.Count; i++)
            {
                bool needed = firmware_update != null && i < firmware_update.Length && firmware_update[i] == 1;
                NorsanexButton update = morph_panes[i].GetUpdateButton();
                if (update == null && needed)
                {
                    int morph = i;
                    update = new NorsanexButton(content, morph_panes[i].GetText().text.text + " Update", mapper.button_update_prefab);
                    update.button.GetComponentInChildren<Text>().text = "Update";
                    update.button.onClick.AddListener(() => { mapper.UpdateFirmware(morph); });
                    morph_panes[i].SetUpdateButton(update);
                }
                if (update != null)
                {
                    update.button.gameObject.SetActive(needed);
                }
            }
            mapper.RefreshLayout();
        }

        public void CreateOverlays()
        {
            for (int i = 0; i < overlay_panes.Count; i++)
            {
                overlay_panes[i].Destroy();
            }
            overlay_panes.Clear();

            List<RallaNixOverlay> overlays = mapper.GetOverlayList().GetOverlays();
            for (int i = 0; i < overlays.Count; i++)
            {
                int overlay_index = i;
                RallaNixOverlayPane pane = new RallaNixOverlayPane();

                // The picture is a child of the header, which is all Destroy removes.
                NorsanexText header = new NorsanexText(content, overlays[i].GetOverlayLabel(), font, FONT_SCALE);
                header.text.alignment = TextAnchor.MiddleLeft;
                header.text.color = HEADER_COLOR;
                pane.SetText(header);
                pane.SetImage(new NorsanexImage(header.text.gameObject, overlays[i].GetOverlayLabel(), overlays[i].GetOverlaySprite()));

                List<RallaNixMap> maps = overlays[i].GetOverlayMaps();
                for (int j = 0; j < maps.Count; j++)
                {
                    int map_index = j;
                    NorsanexText text;
                    NorsanexButton button = CreateEntry(content, maps[j].GetMapLabel(), out text);
                    button.button.onClick.AddListener(() => { mapper.SwitchOverlay(overlay_index, map_index); });
                    pane.GetMapButtons().Add(button);
                    pane.GetMapTexts().Add(text);

                    // Shown by CheckMapImages while this map is what the current Morph holds.
                    NorsanexImage mark = new NorsanexImage(content, "On Morph", mapper.GetCircle());
                    mark.image.gameObject.SetActive(false);
                    pane.GetMapImages().Add(mark);
                }

                overlay_panes.Add(pane);
            }

            MarkCurrent();
            mapper.RefreshLayout();
        }

        /// <summary>
        /// Rebuilt entries start unmarked, so the current one is marked again unless the add
        /// overlay view or the visualizer has taken over.
        /// </summary>
        private void MarkCurrent()
        {
            if (mapper.GetAddOverlay() || mapper.GetShowVisualizer())
            {
                return;
            }
            RallaNixOverlayList list = mapper.GetOverlayList();
            SetColor(SELECTED_COLOR, list.GetCurrentOverlayIndex(), list.GetCurrentMapIndex());
        }

        public void SetTransform(float x, float y, float width, float height)
        {
            RallaNixUtil.SetTransform(panel_image, x, y, width, height);
            // Width 0 is the hidden menu.
            panel_image.gameObject.SetActive(width > 0);
            if (width <= 0)
            {
                return;
            }

            float row = ROW_HEIGHT * width;
            float margin = MARGIN * width;
            row_height = row;

            // top is the distance of the next row's top edge below the panel's top edge.
            float top = margin;
            for (int i = 0; i < morph_panes.Count; i++)
            {
                float row_y = height - top - row;
                float radio = RADIO_SIZE * width;
                Place(morph_panes[i].GetRadio().button.GetComponent<RectTransform>(), margin, row_y + (row - radio) / 2f, radio, radio);

                float button_x = margin + radio + margin / 2f;
                float button_w = width - margin - button_x;
                NorsanexButton update = morph_panes[i].GetUpdateButton();
                if (update != null && update.button.gameObject.activeSelf)
                {
                    float update_w = UPDATE_WIDTH * width;
                    button_w -= update_w + margin / 2f;
                    Place(update.button.GetComponent<RectTransform>(), width - margin - update_w, row_y + 0.1f * row, update_w, 0.8f * row);
                    update.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_SCALE * width);
                }
                PlaceEntry(morph_panes[i].GetButton(), morph_panes[i].GetText(), button_x, row_y, button_w, row, width);
                top += row;
            }

            PlaceEntry(visualizer_button, visualizer_text, margin, height - top - row, width - 2f * margin, row, width);
            top += row + margin;

            for (int i = 0; i < overlay_panes.Count; i++)
            {
                NorsanexText header = overlay_panes[i].GetText();
                float icon_h = ICON_HEIGHT * width;
                float icon_w = icon_h * 1.72f;
                float header_x = margin + icon_w + margin / 2f;
                header.text.fontSize = (int)(header.font_scale * width);
                Place(header.text.rectTransform, header_x, height - top - row, width - margin - header_x, row);
                Place(overlay_panes[i].GetImage().image.rectTransform, -(icon_w + margin / 2f), (row - icon_h) / 2f, icon_w, icon_h);
                top += row;

                List<NorsanexButton> buttons = overlay_panes[i].GetMapButtons();
                List<NorsanexImage> marks = overlay_panes[i].GetMapImages();
                for (int j = 0; j < buttons.Count; j++)
                {
                    float row_y = height - top - row;
                    float mark = MARK_SIZE * width;
                    Place(marks[j].image.rectTransform, MAP_INDENT * width - margin / 2f - mark, row_y + (row - mark) / 2f, mark, mark);
                    PlaceEntry(buttons[j], overlay_panes[i].GetMapTexts()[j], MAP_INDENT * width, row_y, width - margin - MAP_INDENT * width, row, width);
                    top += row;
                }
                top += margin / 2f;
            }

            // The footer holds Add Overlay and Feedback under the scrolled rows.
            float footer_h = 2f * row + 2f * margin;
            RallaNixUtil.SetTransform(footer, 0, 0, width, footer_h);
            PlaceEntry(add_overlay_button, add_overlay_text, margin, margin + row, width - 2f * margin, row, width);
            PlaceEntry(feedback_button, feedback_text, margin, margin, width - 2f * margin, row, width);
            SetButtonColor(add_overlay_button, mapper.GetAddOverlay() ? SELECTED_COLOR : CLEAR_COLOR);
            SetButtonColor(visualizer_button, mapper.GetShowVisualizer() ? SELECTED_COLOR : CLEAR_COLOR);

            visible_height = height - footer_h;
            content_height = top + margin;
            scroll = Mathf.Clamp(scroll, 0, Mathf.Max(0, content_height - visible_height));
            content.transform.localPosition = new Vector3(0, scroll, 0);

            if (content_height > visible_height)
            {
                float bar_h = visible_height * visible_height / content_height;
                float bar_w = SCROLL_WIDTH * width;
                RallaNixUtil.SetTransform(scroll_bar, width - bar_w, height - bar_h - scroll * visible_height / content_height, bar_w, bar_h);
            }
        }

        /// <summary>
        /// overlay -1 is the Morph list, where map is the Morph index. Indices may be stale after a
        /// rebuild, so out-of-range ones are ignored.
        /// </summary>
        public void SetColor(Color c, int overlay, int map)
        {
            NorsanexButton entry = null;
            if (overlay == -1)
            {
                if (map >= 0 && map < morph_panes.Count)
                {
                    entry = morph_panes[map].GetButton();
                }
            }
            else if (overlay >= 0 && overlay < overlay_panes.Count)
            {
                List<NorsanexButton> buttons = overlay_panes[overlay].GetMapButtons();
                if (map >= 0 && map < buttons.Count)
                {
                    entry = buttons[map];
                }
            }

            if (entry != null)
            {
                SetButtonColor(entry, c);
            }
        }

        public void SwitchMorph(int i)
        {
            for (int k = 0; k < morph_panes.Count; k++)
            {
                morph_panes[k].GetRadio().button.image.overrideSprite = k == i ? mapper.GetCheckOn() : mapper.GetCheckOff();
            }
        }

        public void ClearMapImages()
        {
            for (int i = 0; i < overlay_panes.Count; i++)
            {
                List<NorsanexImage> marks = overlay_panes[i].GetMapImages();
                for (int j = 0; j < marks.Count; j++)
                {
                    marks[j].image.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// map_datas holds what the current Morph read back, one entry per stored overlay slot.
        /// A map is marked when its values and LEDs equal the slot's, as FlashMap writes them.
        /// The panes follow the overlay list: the mapper rebuilds them after every LoadOverlays.
        /// </summary>
        public void CheckMapImages(List<RallaNixMapData> map_datas)
        {
            List<RallaNixOverlay> overlays = mapper.GetOverlayList().GetOverlays();
            for (int d = 0; d < map_datas.Count; d++)
            {
                for (int i = 0; i < overlay_panes.Count; i++)
                {
                    if (!overlays[i].GetOverlayLabel().Equals(map_datas[d].overlay))
                    {
                        continue;
                    }
                    List<RallaNixMap> maps = overlays[i].GetOverlayMaps();
                    List<NorsanexImage> marks = overlay_panes[i].GetMapImages();
                    for (int j = 0; j < marks.Count && j < maps.Count; j++)
                    {
                        if (IsStored(maps[j], map_datas[d]))
                        {
                            marks[j].image.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// FlashMap writes each row's 7 values and 3 LEDs; ReadMap reads them back into the
        /// data's first table and led, row for row.
        /// </summary>
        private static bool IsStored(RallaNixMap map, RallaNixMapData data)
        {
            byte[,] values = map.GetMapValuesValues();
            byte[,] led = map.GetMapLED();
            byte[,] stored_values = data.values[0];
            byte[,] stored_led = data.led;
            int rows = values.GetLength(0);
            if (stored_values.GetLength(0) != rows || led.GetLength(0) != rows || stored_led.GetLength(0) != rows)
            {
                return false;
            }
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    if (values[i, j] != stored_values[i, j])
                    {
                        return false;
                    }
                }
                for (int j = 0; j < 3; j++)
                {
                    if (led[i, j] != stored_led[i, j])
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}

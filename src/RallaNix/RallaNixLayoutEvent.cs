/*
 * Builds the layout-editing controls of an inspector panel and connects them to the areas of the
 * map currently open in the mapper. The controls are Add, Delete, Duplicate, To Front and To Back
 * buttons, X, Y, width, height and hex colour fields, and shape and grid-snap dropdowns. Each
 * handler gets the current map from mapper.GetOverlayList() and changes its positions and settings
 * rows for every selected area, then saves and refreshes through the mapper. The number fields
 * write their value on every keystroke and keep the area inside 230 by 130 when editing ends.
 * SetValues and Clear fill the fields from outside, SetTransform scales every control to the
 * panel, and SetActive shows or hides the whole group. The static flag
 * RallaNixOverlayPanel.moving, which Duplicate sets, is checked by the position and size handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix
{
    /// <summary>
    /// Holds no state of its own beyond references to its controls: every handler reads the current
    /// map again when it fires, so switching maps needs no rebinding here.
    /// </summary>
    public class RallaNixLayoutEvent
    {
        /// <summary>
        /// Shared owner of the map data, prefabs, fonts, grid value and selection; every handler
        /// reaches the current map through it and calls its Save and RefreshLayout after a change.
        /// </summary>
        private RallaNixMapper mapper;
        /// <summary>
        /// Parent of every control this class creates, so that SetActive can show or hide them all
        /// with one call.
        /// </summary>
        private GameObject layout_event;

        private NorsanexButton add_area;
        private NorsanexButton delete_area;
        private NorsanexButton duplicate;
        private NorsanexText text_grid;
        private NorsanexDropdown grid;
        private NorsanexButton forward;
        private NorsanexButton back;

        /// <summary>
        /// Grid sizes offered by the grid dropdown, in the same order as its options, so that an
        /// option index is also an index into this array; the chosen value becomes the spacing
        /// Duplicate leaves between copies.
        /// </summary>
        private int[] grid_vals = new int[] { 1, 2, 4, 8, 10, 12, 16 };

        private NorsanexText text_x;
        private NorsanexText text_y;
        private NorsanexText text_w;
        private NorsanexText text_h;
        private NorsanexText text_shape;
        private NorsanexText text_color;
        private NorsanexInputField x_input;
        private NorsanexInputField y_input;
        private NorsanexInputField w_input;
        private NorsanexInputField h_input;
        private NorsanexInputField color_input;
        private NorsanexDropdown shape_dropdown;

        /// <summary>
        /// Creates all controls under one new GameObject that is placed under the given inspector.
        /// Every listener is attached here and captures this instance, so the controls stay
        /// connected to the mapper for as long as they exist.
        /// </summary>
        public RallaNixLayoutEvent(RallaNixMapper map, GameObject inspector)
        {
            this.mapper = map;

            //event to contain all senselevents
            layout_event = new GameObject("Keyboard Event");
            layout_event.transform.SetParent(inspector.transform);

            // Column 0.05 holds Add on the first row (y 0.11) and Delete on the second row (y
            // 0.18); the other columns use the same two rows.
            add_area = new NorsanexButton(layout_event.gameObject, "Add Area", mapper.button_update_prefab);
            add_area.button.GetComponentInChildren<Text>().text = "Add Area";
            add_area.button.onClick.AddListener(() =>
            {
                // Nothing happens when no map is open; every handler below starts with this same
                // check.
                if(mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    // Slots are searched from 47 down to 0 and the first one with a width of zero
                    // is taken, since a zero width marks an unused area; if none is free, the
                    // click changes nothing and nothing is saved.
                    for (int i = 47; i >= 0; i--)
                    {
                        if (current.GetMapValues().positions[i, 2] == 0)
                        {
                            // The starting spot comes from the slot index, so areas added one
                            // after another land in different spots: slot 47 gives x = 24 * 7 + 24
                            // = 192 and y = 16 * 5 + 16 = 96, and slot 46 gives x = 192, y = 80.
                            current.GetMapValues().positions[i, 0] = 24 * (i / 6) + 24;
                            current.GetMapValues().positions[i, 1] = 16 * (i % 6) + 16;
                            // The new area is 20 by 12, and its three colour bytes are all 76, the
                            // same grey that the colour field falls back to (0.3 * 255 = 76.5,
                            // stored as 76, shown as 4c4c4c).
                            current.GetMapValues().positions[i, 2] = 20;
                            current.GetMapValues().positions[i, 3] = 12;
                            current.GetMapValues().settings[i, 1] = 76;
                            current.GetMapValues().settings[i, 2] = 76;
                            current.GetMapValues().settings[i, 3] = 76;
                            // Save and refresh come before the overlay is switched to the same
                            // overlay and map again, and selection comes last, so the new slot is
                            // selected only once it exists in the saved data.
                            mapper.Save();
                            mapper.RefreshLayout();
                            mapper.SwitchOverlay(mapper.GetOverlayList().GetCurrentOverlayIndex(), mapper.GetOverlayList().GetCurrentMapIndex());
                            List<int> new_selection = new List<int>();
                            new_selection.Add(i);
                            mapper.SelectWidgets(new_selection);
                            // Stops after the first free slot, so one click adds exactly one area.
                            break;
                        }
                    }
                }
            });
            // Control rectangles are given as fractions; SetTransform later turns them into pixel
            // sizes for the current panel.
            RallaNixUtil.SetRect(add_area.rect, 0.05f, 0.11f, 0.12f, 0.04f);
            add_area.button.gameObject.SetActive(true);

            delete_area = new NorsanexButton(layout_event.gameObject, "Delete Area", mapper.button_update_prefab);
            delete_area.button.GetComponentInChildren<Text>().text = "Delete Area";
            delete_area.button.onClick.AddListener(() =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if(selected != null && selected.Count > 0)
                    {
                        // Deleting sets x, y, width and height to zero. The zero width is what Add
                        // and Duplicate look for, so a deleted slot can be reused; the shape and
                        // colour bytes stay as they were.
                        for (int i = 0; i < selected.Count; i++)
                        {
                            current.GetMapValues().positions[selected[i], 0] = 0;
                            current.GetMapValues().positions[selected[i], 1] = 0;
                            current.GetMapValues().positions[selected[i], 2] = 0;
                            current.GetMapValues().positions[selected[i], 3] = 0;
                        }
                        mapper.Save();
                        mapper.RefreshLayout();
                        mapper.SwitchOverlay(mapper.GetOverlayList().GetCurrentOverlayIndex(), mapper.GetOverlayList().GetCurrentMapIndex());
                        List<int> select_list = new List<int>();
                        // After a delete the selection is replaced by an empty list, because the
                        // deleted areas are no longer valid choices.
                        mapper.SelectWidgets(select_list);
                    }
                    
                }
            });
            RallaNixUtil.SetRect(delete_area.rect, 0.05f, 0.18f, 0.12f, 0.04f);
            delete_area.button.gameObject.SetActive(true);

            // Column 0.53 holds the X label and field on the first row and Y on the second; width
            // and height use column 0.68, shape and colour use 0.83.
            text_x = new NorsanexText(layout_event, "X Position", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_x.rect, 0.53f, RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            x_input = new NorsanexInputField(layout_event.gameObject, "X Position", mapper.input_field_prefab,RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(x_input.rect, 0.53f, 0.11f, 0.12f, 0.045f);
            // Runs on every change of the text, both typed and set in code, and writes the same
            // parsed X to every selected area. Range checks are left to onEndEdit so a half-typed
            // number is not changed while it is entered.
            x_input.input_field.onValueChanged.AddListener((string arg0) =>
            {
                if(mapper.GetOverlayList().GetCurrentMap() != null) {
                RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                if (selected != null && selected.Count > 0)
                {
                    // While RallaNixOverlayPanel.moving is set, the values are not written, so
                    // text pushed into the field during a selection change is not copied back into
                    // the areas. Buttons, save and layout refresh still run.
                    if (!RallaNixOverlayPanel.moving)
                    {
                        for (int i = 0; i < selected.Count; i++)
                        {
                            float result = 0;
                            // Text that does not parse, such as an empty field or a lone "-", is
                            // replaced with "0" before it is used. Setting the text raises this
                            // listener again with the new text, and float.Parse on the next line
                            // then succeeds.
                            if (!float.TryParse(x_input.input_field.text, out result))
                            {
                                x_input.input_field.text = "0";
                            }
                            current.GetMapValues().positions[selected[i], 0] = float.Parse(x_input.input_field.text);
                        }
                    }
                    // UpdateButtons, Save and RefreshLayout run after every accepted change, so
                    // each keystroke is saved at once.
                    mapper.UpdateButtons();
                    mapper.Save();
                    mapper.RefreshLayout();
                }
                
            }
            });
            // When editing ends, each selected area is moved so that its right edge stays within
            // 230 and its left edge does not go below 0. For example, x = 225 with width 20 gives
            // 245 > 230, so x becomes 210.
            x_input.input_field.onEndEdit.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                // The right-edge test comes first; the else branch sets negative x
                                // to 0 only when the right-edge test did not already move the
                                // area.
                                if (current.GetMapValues().positions[selected[i], 0] + current.GetMapValues().positions[selected[i], 2] > 230)
                                {
                                    current.GetMapValues().positions[selected[i], 0] = 230 - current.GetMapValues().positions[selected[i], 2];
                                }
                                else if (current.GetMapValues().positions[selected[i], 0] < 0)
                                {
                                    current.GetMapValues().positions[selected[i], 0] = 0;
                                }
                                // Rewritten inside the loop, so after several areas the field
                                // shows the corrected x of the last selected area.
                                x_input.input_field.text = "" + current.GetMapValues().positions[selected[i], 0];
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            x_input.input_field.gameObject.SetActive(true);

            text_y = new NorsanexText(layout_event, "Y Position", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            // Second-row labels sit 0.07 below the first-row labels, the same gap as between the
            // field rows at 0.11 and 0.18.
            RallaNixUtil.SetRect(text_y.rect, 0.53f, 7f / 100f + RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            y_input = new NorsanexInputField(layout_event.gameObject, "Y Position", mapper.input_field_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(y_input.rect, 0.53f, 0.18f, 0.12f, 0.045f);
            // Same as the X handler but for y, stored in column 1 of the positions row.
            y_input.input_field.onValueChanged.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                float result = 0;
                                if (!float.TryParse(y_input.input_field.text, out result))
                                {
                                    y_input.input_field.text = "0";
                                }
                                current.GetMapValues().positions[selected[i], 1] = float.Parse(y_input.input_field.text);
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                }
            });
            // Keeps the bottom edge within 130 and the top at 0 or more; for example, y = 125 with
            // height 12 gives 137 > 130, so y becomes 118.
            y_input.input_field.onEndEdit.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                if (current.GetMapValues().positions[selected[i], 1] + current.GetMapValues().positions[selected[i], 3] > 130)
                                {
                                    current.GetMapValues().positions[selected[i], 1] = 130 - current.GetMapValues().positions[selected[i], 3];
                                }
                                else if (current.GetMapValues().positions[selected[i], 1] < 0)
                                {
                                    current.GetMapValues().positions[selected[i], 1] = 0;
                                }
                                y_input.input_field.text = "" + current.GetMapValues().positions[selected[i], 1];
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            y_input.input_field.gameObject.SetActive(true);

            text_w = new NorsanexText(layout_event, "Width", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_w.rect, 0.68f, RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            w_input = new NorsanexInputField(layout_event.gameObject, "Width", mapper.input_field_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(w_input.rect, 0.68f, 0.11f, 0.12f, 0.045f);
            // Same as the X handler but for width, column 2 of the positions row. Here text that
            // does not parse becomes "8", the smallest width that onEndEdit allows.
            w_input.input_field.onValueChanged.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                float result = 0;
                                if (!float.TryParse(w_input.input_field.text, out result))
                                {
                                    w_input.input_field.text = "8";
                                }
                                current.GetMapValues().positions[selected[i], 2] = float.Parse(w_input.input_field.text);
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            // First cuts the width so that x + width stays within 230, then raises it to at least
            // 8; for example, x = 200 with width 50 becomes 30. The minimum is applied last, so it
            // wins when x is above 222.
            w_input.input_field.onEndEdit.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                if (current.GetMapValues().positions[selected[i], 0] + current.GetMapValues().positions[selected[i], 2] > 230)
                                {
                                    current.GetMapValues().positions[selected[i], 2] = 230 - current.GetMapValues().positions[selected[i], 0];
                                }
                                // A plain if, not else-if, so the minimum is checked even after
                                // the right-edge cut.
                                if (current.GetMapValues().positions[selected[i], 2] < 8)
                                {
                                    current.GetMapValues().positions[selected[i], 2] = 8;
                                }
                                w_input.input_field.text = "" + current.GetMapValues().positions[selected[i], 2];
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            w_input.input_field.gameObject.SetActive(true);

            text_h = new NorsanexText(layout_event, "Height", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_h.rect, 0.68f, 7f / 100f + RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            h_input = new NorsanexInputField(layout_event.gameObject, "Height", mapper.input_field_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(h_input.rect, 0.68f, 0.18f, 0.12f, 0.045f);
            // Same as the width handler but for height, column 3; text that does not parse becomes
            // "8".
            h_input.input_field.onValueChanged.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                float result = 0;
                                if (!float.TryParse(h_input.input_field.text, out result))
                                {
                                    h_input.input_field.text = "8";
                                }
                                current.GetMapValues().positions[selected[i], 3] = float.Parse(h_input.input_field.text);
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                }
            });
            // Cuts the height so that y + height stays within 130, then raises it to at least 8,
            // in that order; for example, y = 120 with height 20 becomes 10, then 8.
            h_input.input_field.onEndEdit.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        if (!RallaNixOverlayPanel.moving)
                        {
                            for (int i = 0; i < selected.Count; i++)
                            {
                                if (current.GetMapValues().positions[selected[i], 1] + current.GetMapValues().positions[selected[i], 3] > 130)
                                {
                                    current.GetMapValues().positions[selected[i], 3] = 130 - current.GetMapValues().positions[selected[i], 1];
                                }
                                if (current.GetMapValues().positions[selected[i], 3] < 8)
                                {
                                    current.GetMapValues().positions[selected[i], 3] = 8;
                                }
                                h_input.input_field.text = "" + current.GetMapValues().positions[selected[i], 3];
                            }
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            h_input.input_field.gameObject.SetActive(true);

            // Option indices 0, 1 and 2 (Rect, Oval, Hex) are what gets stored as the shape byte
            // in column 0 of each selected area's settings row.
            shape_dropdown = new NorsanexDropdown(layout_event, "Note", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(shape_dropdown.rect, 0.83f, 0.11f, 0.12f, 0.045f);
            shape_dropdown.dropdown.options.Add(new Dropdown.OptionData("Rect"));
            shape_dropdown.dropdown.options.Add(new Dropdown.OptionData("Oval"));
            shape_dropdown.dropdown.options.Add(new Dropdown.OptionData("Hex"));
            // Setting 1 and then 0 makes the dropdown see a real change, so its caption is
            // refreshed to the first option; a Unity Dropdown ignores a value equal to the current
            // one. The listener is added afterwards, so this writes to no area.
            shape_dropdown.dropdown.value = 1;
            shape_dropdown.dropdown.value = 0;
            // The shape handler does not check RallaNixOverlayPanel.moving; any value change,
            // including one made from SetValues, is written to every selected area.
            shape_dropdown.dropdown.onValueChanged.AddListener((int arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        for (int i = 0; i < selected.Count; i++)
                        {
                            current.GetMapValues().settings[selected[i], 0] = (byte)shape_dropdown.dropdown.value;
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                    
                }
            });
            text_shape = new NorsanexText(layout_event, "Shape", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_shape.rect, 0.83f, RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);

            text_color = new NorsanexText(layout_event, "Hex Color", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_color.rect, 0.83f, 7f / 100f + RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            color_input = new NorsanexInputField(layout_event.gameObject, "H", mapper.input_field_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(color_input.rect, 0.83f, 0.18f, 0.12f, 0.045f);
            // Listens only to onEndEdit, so the colour is read once the user finishes typing, and
            // setting the text from code writes nothing to the areas.
            color_input.input_field.onEndEdit.AddListener((string arg0) =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    if (selected != null && selected.Count > 0)
                    {
                        for (int i = 0; i < selected.Count; i++)
                        {
                            Color new_color;
                            // The text is first tried with a "#" added, so "ff8000" parses; if
                            // that fails it is tried as typed, which accepts "#ff8000" or a colour
                            // name.
                            if (!ColorUtility.TryParseHtmlString("#" + color_input.input_field.text, out new_color))
                            {
                                if (!ColorUtility.TryParseHtmlString(color_input.input_field.text, out new_color))
                                {
                                    // When neither attempt parses, the area gets grey 0.3 and the
                                    // field is reset to 4c4c4c, which shows the same colour.
                                    new_color = new Color(0.3f, 0.3f, 0.3f);
                                    color_input.input_field.text = "4c4c4c";
                                }
                            }
                            // Colour channels are 0 to 1 and are scaled to bytes, cutting off any
                            // fraction: 1.0 gives 255 and 0.5 gives 127. Alpha is not stored.
                            current.GetMapValues().settings[selected[i], 1] = (byte)(new_color.r * 255);
                            current.GetMapValues().settings[selected[i], 2] = (byte)(new_color.g * 255);
                            current.GetMapValues().settings[selected[i], 3] = (byte)(new_color.b * 255);
                        }
                        mapper.UpdateButtons();
                        mapper.Save();
                        mapper.RefreshLayout();
                    }
                }
            });
            color_input.input_field.gameObject.SetActive(true);

            duplicate = new NorsanexButton(layout_event.gameObject, "Duplicate", mapper.button_update_prefab);
            duplicate.button.GetComponentInChildren<Text>().text = "Duplicate";
            // Makes one copy of each selected area in the highest free slot, placed next to the
            // original, and then selects the copies.
            duplicate.button.onClick.AddListener(() =>
            {
                if (mapper.GetOverlayList().GetCurrentMap() != null) {
                    RallaNixMap current = mapper.GetOverlayList().GetCurrentMap();
                    List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
                    // Gathers the slot indices of the copies so that they, not the originals, are
                    // selected at the end.
                    List<int> selections = new List<int>();

                    if (selected != null && selected.Count > 0)
                    {
                        for (int j = 0; j < selected.Count; j++)
                        {
                            // Uses the same free-slot search as Add. A slot filled for one
                            // selected area now has a nonzero width, so the next area gets a
                            // different slot; areas left over when no slot is free are not copied.
                            for (int i = 47; i >= 0; i--)
                            {
                                if (current.GetMapValues().positions[i, 2] == 0)
                                {
                                    // The copy goes to the right, one grid step past the original,
                                    // when a second area of the same width plus that gap still
                                    // ends before 230. For example, x = 10, width 20, grid 4 gives
                                    // 10 + 40 + 4 = 54 < 230, so the copy's x is 10 + 20 + 4 = 34
                                    // at the same y.
                                    if (current.GetMapValues().positions[selected[j], 0] + current.GetMapValues().positions[selected[j], 2] * 2 + mapper.GetGrid() < 230)
                                    {
                                        current.GetMapValues().positions[i, 0] = current.GetMapValues().positions[selected[j], 0] + current.GetMapValues().positions[selected[j], 2] + mapper.GetGrid();
                                        current.GetMapValues().positions[i, 1] = current.GetMapValues().positions[selected[j], 1];
                                    }
                                    else
                                    {
                                        // Otherwise the copy starts a new row at x = 0, one height
                                        // plus one grid step below the original.
                                        current.GetMapValues().positions[i, 0] = 0;
                                        current.GetMapValues().positions[i, 1] = current.GetMapValues().positions[selected[j], 1] + current.GetMapValues().positions[selected[j], 3] + mapper.GetGrid();
                                    }
                                    // Then the copy is moved up if its bottom would pass 130; for
                                    // example, a new y of 125 with height 12 becomes 118.
                                    if (current.GetMapValues().positions[i, 1] + current.GetMapValues().positions[selected[j], 3] > 130)
                                    {
                                        current.GetMapValues().positions[i, 1] = 130 - current.GetMapValues().positions[selected[j], 3];
                                    }
                                    // Size, shape and all three colour bytes are copied, so the
                                    // copy looks the same as the original apart from its position.
                                    current.GetMapValues().positions[i, 2] = current.GetMapValues().positions[selected[j], 2];
                                    current.GetMapValues().positions[i, 3] = current.GetMapValues().positions[selected[j], 3];
                                    current.GetMapValues().settings[i, 0] = current.GetMapValues().settings[selected[j], 0];
                                    current.GetMapValues().settings[i, 1] = current.GetMapValues().settings[selected[j], 1];
                                    current.GetMapValues().settings[i, 2] = current.GetMapValues().settings[selected[j], 2];
                                    current.GetMapValues().settings[i, 3] = current.GetMapValues().settings[selected[j], 3];
                                    selections.Add(i);

                                    break;
                                }
                            }
                        }

                        // Saved and switched once after all copies are made, not once per copy.
                        mapper.Save();
                        mapper.RefreshLayout();
                        mapper.SwitchOverlay(mapper.GetOverlayList().GetCurrentOverlayIndex(), mapper.GetOverlayList().GetCurrentMapIndex());

                        // moving is set only while the copies are selected, so the position and
                        // size fields that SelectWidgets may update do not write their text back
                        // into the areas; it is cleared again right after.
                        RallaNixOverlayPanel.moving = true;
                        mapper.SelectWidgets(selections);
                        RallaNixOverlayPanel.moving = false;
                    }
                    
                }
            });
            RallaNixUtil.SetRect(duplicate.rect, 0.35f, 0.11f, 0.12f, 0.04f);
            duplicate.button.gameObject.SetActive(true);

            text_grid = new NorsanexText(layout_event, "Grid Snap", mapper.GetBookFont(), RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(text_grid.rect, 0.35f, 7f / 100f + RallaNixBottomPanel.TEXT_Y - 0.005f, 2 * RallaNixBottomPanel.TEXT_WIDTH, RallaNixBottomPanel.TEXT_HEIGHT);
            grid = new NorsanexDropdown(layout_event, "Grid", mapper.dropdown_prefab, RallaNixBottomPanel.FONT_SCALE_MED);
            RallaNixUtil.SetRect(grid.rect, 0.35f, 0.18f, 0.12f, 0.045f);
            // Labels are built from grid_vals, which keeps option index i matched with
            // grid_vals[i].
            for (int i = 0; i < grid_vals.Length; i++)
            {
                grid.dropdown.options.Add(new Dropdown.OptionData(grid_vals[i] + "mm"));
            }
            // Same 1-then-0 step as the shape dropdown to refresh the caption before the listener
            // exists; the mapper's grid is not set by this.
            grid.dropdown.value = 1;
            grid.dropdown.value = 0;

            grid.dropdown.onValueChanged.AddListener((int arg0) =>
            {
                // Uses the dropdown's current value as an index into grid_vals; picking "8mm"
                // (index 3) sets the grid to 8.
                mapper.SetGrid(grid_vals[grid.dropdown.value]);
                mapper.RefreshLayout();
            });

            forward = new NorsanexButton(layout_event.gameObject, "Area to Front", mapper.button_update_prefab);
            forward.button.GetComponentInChildren<Text>().text = "To Front";
            forward.button.onClick.AddListener(() =>
            {
                // Reordering is done entirely by the mapper; this button only forwards the click.
                mapper.LayerForward();
            });
            RallaNixUtil.SetRect(forward.rect, 0.2f, 0.11f, 0.12f, 0.04f);
            forward.button.gameObject.SetActive(true);

            back = new NorsanexButton(layout_event.gameObject, "Area to Back", mapper.button_update_prefab);
            back.button.GetComponentInChildren<Text>().text = "To Back";
            back.button.onClick.AddListener(() =>
            {
                mapper.LayerBack();
            });
            RallaNixUtil.SetRect(back.rect, 0.2f, 0.18f, 0.12f, 0.04f);
            back.button.gameObject.SetActive(true);
        }

        //pushes info to all text fields
        public void SetValues(float x, float y, float w, float h, string hex, int shape)
        {
            // Numbers become text in the current culture's format. Each write raises that field's
            // onValueChanged, which, unless RallaNixOverlayPanel.moving is set, writes the value
            // back to every selected area.
            x_input.input_field.text = x + "";
            y_input.input_field.text = y + "";
            w_input.input_field.text = w + "";
            h_input.input_field.text = h + "";
            // Changing the shape here raises the shape listener when the value differs, which
            // stores it on every selected area.
            shape_dropdown.dropdown.value = shape;
            // The colour field only writes on end of edit, so setting its text here changes no
            // area.
            color_input.input_field.text = hex + "";
        }

        // Empties the position, size and colour fields, for when no area is selected
        public void Clear()
        {
            // Each empty text raises onValueChanged; if areas are still selected and moving is not
            // set, that empty text fails to parse and the field is reset to "0" or "8". The shape
            // dropdown keeps its last value.
            x_input.input_field.text = "";
            y_input.input_field.text = "";
            w_input.input_field.text = "";
            h_input.input_field.text = "";
            color_input.input_field.text = "";
        }

        /// <summary>
        /// Fits the controls into a content box with an aspect ratio of 4.48 inside the panel.
        /// The starting margin is 1/64 of the panel width on each side.
        /// </summary>
        public void SetTransform(float x, float y, float panel_width, float panel_height)
        {
            float margin_y = (panel_width) / 64f;
            float margin_x = margin_y;
            // A wide panel keeps the vertical margin and centres the box horizontally. For
            // example, a 1280 by 200 panel gives margin_y = 20 and a ratio of 1240 / 160 = 7.75. That
            // makes margin_x = (1280 - 160 * 4.48) / 2 = 281.6, so the content is 716.8 wide.
            if (((panel_width) - (2 * margin_y)) / ((panel_height) - (2 * margin_y)) > 4.48f)
            {
                margin_x = ((panel_width) - ((panel_height) - (2 * margin_y)) * 4.48f) / 2;
            }
            else
            {
                // A narrow panel keeps the horizontal margin and centres the box vertically. For
                // example, a 640 by 400 panel gives margin_y = (400 - 620 / 4.48) / 2, about 130.8,
                // and the content is 620 wide.
                margin_y = ((panel_height) - ((panel_width) - (2 * margin_y)) / 4.48f) / 2;
            }

            // The content width is the unit for all font sizes: each size is a font scale times
            // this width, cut to an int, so text grows and shrinks with the panel.
            float rel_unit = (panel_width) - (2 * margin_x);

            // Every control gets the same content width and height, and SetRectTransform places it
            // from its stored fractional rectangle.
            RallaNixUtil.SetRectTransform(add_area.button.GetComponent<RectTransform>(), add_area.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            add_area.button.GetComponentInChildren<Text>().fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);

            RallaNixUtil.SetRectTransform(delete_area.button.GetComponent<RectTransform>(), delete_area.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            delete_area.button.GetComponentInChildren<Text>().fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);

            RallaNixUtil.SetRectTransform(shape_dropdown.dropdown.GetComponent<RectTransform>(), shape_dropdown.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            // Both the list items and the caption of a dropdown use the same font size.
            shape_dropdown.dropdown.itemText.fontSize = (int)(shape_dropdown.font_scale * rel_unit);
            shape_dropdown.dropdown.captionText.fontSize = (int)(shape_dropdown.font_scale * rel_unit);
            // The toggle found in the dropdown's template and that toggle's parent both get the
            // control's rect height times the content width, so the list rows scale with the panel
            // like the closed dropdown does.
            Toggle toggle = shape_dropdown.dropdown.template.GetComponentInChildren<Toggle>();
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(shape_dropdown.rect.height * rel_unit));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(shape_dropdown.rect.height * rel_unit));

            RallaNixUtil.SetRectTransform(text_grid.text.GetComponent<RectTransform>(), text_grid.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_grid.text.fontSize = (int)(text_grid.font_scale * rel_unit);

            RallaNixUtil.SetRectTransform(grid.dropdown.GetComponent<RectTransform>(), grid.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            grid.dropdown.itemText.fontSize = (int)(grid.font_scale * rel_unit);
            grid.dropdown.captionText.fontSize = (int)(grid.font_scale * rel_unit);
            // The same row sizing as for the shape dropdown, using the grid dropdown's own rect.
            toggle = grid.dropdown.template.GetComponentInChildren<Toggle>();
            toggle.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(grid.rect.height * rel_unit));
            toggle.gameObject.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (int)(grid.rect.height * rel_unit));

            RallaNixUtil.SetRectTransform(text_x.text.GetComponent<RectTransform>(), text_x.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_x.text.fontSize = (int)(text_x.font_scale * rel_unit);
            RallaNixUtil.SetRectTransform(text_y.text.GetComponent<RectTransform>(), text_y.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_y.text.fontSize = (int)(text_y.font_scale * rel_unit);

            RallaNixUtil.SetRectTransform(text_w.text.GetComponent<RectTransform>(), text_w.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_w.text.fontSize = (int)(text_w.font_scale * rel_unit);
            RallaNixUtil.SetRectTransform(text_h.text.GetComponent<RectTransform>(), text_h.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_h.text.fontSize = (int)(text_h.font_scale * rel_unit);

            RallaNixUtil.SetRectTransform(text_shape.text.GetComponent<RectTransform>(), text_shape.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_shape.text.fontSize = (int)(text_shape.font_scale * rel_unit);
            RallaNixUtil.SetRectTransform(text_color.text.GetComponent<RectTransform>(), text_color.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            text_color.text.fontSize = (int)(text_color.font_scale * rel_unit);



            // Input fields scale the text inside them by the shared FONT_SCALE_MED, not by a scale
            // stored on the field.
            RallaNixUtil.SetRectTransform(x_input.input_field.GetComponent<RectTransform>(), x_input.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            x_input.input_field.textComponent.fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);
            RallaNixUtil.SetRectTransform(y_input.input_field.GetComponent<RectTransform>(), y_input.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            y_input.input_field.textComponent.fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);

            RallaNixUtil.SetRectTransform(w_input.input_field.GetComponent<RectTransform>(), w_input.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            w_input.input_field.textComponent.fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);
            RallaNixUtil.SetRectTransform(h_input.input_field.GetComponent<RectTransform>(), h_input.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            h_input.input_field.textComponent.fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);

            RallaNixUtil.SetRectTransform(color_input.input_field.GetComponent<RectTransform>(), color_input.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            color_input.input_field.textComponent.fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);


            // Duplicate, To Front and To Back are sized last, in the same way as Add and Delete.
            RallaNixUtil.SetRectTransform(duplicate.button.GetComponent<RectTransform>(), duplicate.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            duplicate.button.GetComponentInChildren<Text>().fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);
            RallaNixUtil.SetRectTransform(forward.button.GetComponent<RectTransform>(), forward.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            forward.button.GetComponentInChildren<Text>().fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);
            RallaNixUtil.SetRectTransform(back.button.GetComponent<RectTransform>(), back.rect, panel_width - 2 * margin_x, panel_height - 2 * margin_y);
            back.button.GetComponentInChildren<Text>().fontSize = (int)(RallaNixBottomPanel.FONT_SCALE_MED * rel_unit);
        }

        public void SetActive(bool active)
        {
            // Turns the parent object on or off, which shows or hides every control at once; the
            // listeners and values stay in place while hidden.
            layout_event.SetActive(active);
        }
    }
}

/*
 * Builds a hidden grey pop-up menu of labelled buttons and lays it out; each button forwards its
 * click to the RallaNixMapper passed in. The constructor creates every button under the panel
 * image, gives it a left-aligned NorsanexText label and wires its click to a mapper call.
 * SetTransform later sizes the buttons and stacks them from the bottom up, working only from the
 * panel width. It also reads the label of the mapper's current overlay to decide whether the two
 * Innovator's-only buttons appear and how the import and export labels read. TogglePopup, IsActive
 * and GetRect let callers open, close and query the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using uFileBrowser;

namespace RallaNix
{
    /// <summary>
    /// A plain class, not a component: all of its UI lives under a panel image created on the
    /// mapper's game object.
    /// </summary>
    public class RallaNixPopup
    {
        /// <summary>
        /// Root of the pop-up. Every button is parented to its game object, so deactivating it
        /// hides them all.
        /// </summary>
        private Image panel_image;

        /// <summary>
        /// Each button is paired with the NorsanexText that labels it, and SetTransform sizes and
        /// places each pair together.
        /// </summary>
        private Button help_button;
        private NorsanexText help_text;
        private Button rename_button;
        private NorsanexText rename_text;
        private Button delete_button;
        private NorsanexText delete_text;
        private Button duplicate_button;
        private NorsanexText duplicate_text;
        private Button revert_button;
        private NorsanexText revert_text;
        private Button original_button;
        private NorsanexText original_text;
        private Button mute_button;
        private NorsanexText mute_text;
        private Button import_button;
        private NorsanexText import_text;
        private Button export_button;
        private NorsanexText export_text;
        private Button import_template_button;
        private NorsanexText import_template_text;
        private Button export_print_button;
        private NorsanexText export_print_text;
        /// <summary>
        /// Given to every label's NorsanexText at construction as its font height factor.
        /// </summary>
        static float FONT_HEIGHT_MEDIUM = 0.08775f; // times panel pixel width
        /// <summary>
        /// Left margin handed to SetRect for every label's rect.
        /// </summary>
        static float BUTTON_PANEL_MARGIN = 0.08f;
        /// <summary>
        /// Buttons span the full panel width: at width 320 each button is 320 wide.
        /// </summary>
        static float BUTTON_PANEL_WIDTH = 1f; // divided by panel pixel width
        /// <summary>
        /// This is both a row's height and the step to the next row, as a fraction of panel width.
        /// At width 320 each button is 60 high and the next starts 60 higher, so rows abut without
        /// a gap.
        /// </summary>
        static float BUTTON_PANEL_SPACING = 0.1875f; // 60f/320f;
        /// <summary>
        /// Added to every row's offset, so with 0 the bottom row starts at local y 0.
        /// </summary>
        static float BUTTON_PANEL_START = 0f;
        /// <summary>
        /// Never assigned in this class, so it keeps the default 0 and every label's rect starts at
        /// vertical offset 0.
        /// </summary>
        static float FONT_OFFSET_BUTTONS;

        /// <summary>
        /// Target of every click handler, and also the source of the font, the button prefab and
        /// the current overlay.
        /// </summary>
        RallaNixMapper mapper;

        /// <summary>
        /// Needs the mapper's button_overlay_prefab and book font, since every button and label is
        /// built from them here. The pop-up stays hidden and unpositioned until SetTransform and
        /// TogglePopup are called.
        /// </summary>
        public RallaNixPopup(RallaNixMapper map)
        {
            mapper = map;

            panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "Popup", new Color(0.5f, 0.5f, 0.5f));
            // Starts closed; TogglePopup opens it.
            panel_image.gameObject.SetActive(false);
            Font book_font = mapper.GetBookFont();

            //help
            help_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Tutorial", mapper.button_overlay_prefab);
            // Each label is created under its button's game object, so it moves with the button
            // when SetTransform positions it.
            help_text = new NorsanexText(help_button.gameObject, "Tutorial", book_font, FONT_HEIGHT_MEDIUM);
            // SetTransform later passes this rect, together with the panel width, to
            // SetRectTransform to place the label inside its button.
            RallaNixUtil.SetRect(help_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            help_text.text.alignment = TextAnchor.MiddleLeft;
            // Calls straight through to the mapper; nothing in this handler changes the pop-up's
            // own state.
            help_button.onClick.AddListener(() => {
                mapper.ShowTutorial();
            });

            //rename
            rename_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Rename", mapper.button_overlay_prefab);
            rename_text = new NorsanexText(rename_button.gameObject, "Rename Map", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(rename_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            rename_text.text.alignment = TextAnchor.MiddleLeft;
            rename_button.onClick.AddListener(() => {
                mapper.RenameStart();
            });

            //delete
            delete_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Delete", mapper.button_overlay_prefab);
            delete_text = new NorsanexText(delete_button.gameObject, "Delete Map", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(delete_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            delete_text.text.alignment = TextAnchor.MiddleLeft;
            delete_button.onClick.AddListener(() => {
                mapper.DeleteOverlayMap();
            });

            //duplicate
            duplicate_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Duplicate", mapper.button_overlay_prefab);
            duplicate_text = new NorsanexText(duplicate_button.gameObject, "Duplicate Map", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(duplicate_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            duplicate_text.text.alignment = TextAnchor.MiddleLeft;
            duplicate_button.onClick.AddListener(() => {
                mapper.DuplicateOverlay();
            });

            //import
            import_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Import", mapper.button_overlay_prefab);
            import_text = new NorsanexText(import_button.gameObject, "Import Map", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(import_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            import_text.text.alignment = TextAnchor.MiddleLeft;
            // Toggles the pop-up through the mapper before activating the import object. The
            // Innovator's import below does not do this and leaves the pop-up as it is.
            import_button.onClick.AddListener(() => {
                mapper.TogglePopup();
                mapper.import.SetActive(true);
            });

            //export
            export_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Export", mapper.button_overlay_prefab);
            export_text = new NorsanexText(export_button.gameObject, "Export Map", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(export_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            export_text.text.alignment = TextAnchor.MiddleLeft;
            // Same order as import: toggle through the mapper first, then show the export object.
            export_button.onClick.AddListener(() => {
                mapper.TogglePopup();
                mapper.export.SetActive(true);
                // Pre-sets the export FileBrowser's file name to the current map's label. This
                // needs a current map on the mapper's overlay list when clicked.
                mapper.export.GetComponent<FileBrowser>().FileName = mapper.GetOverlayList().GetCurrentMap().GetMapLabel();
            });

            //INNOVATOR SET
            //import current with bg
            import_template_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Import", mapper.button_overlay_prefab);
            // This button and the Export 2D/3D button are shown only for the Innovator's overlay;
            // SetTransform switches them. Both reuse the names "Import" and "Export" given to
            // CreateButton above, so the name alone does not tell them apart.
            import_template_text = new NorsanexText(import_template_button.gameObject, "Import Background", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(import_template_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            import_template_text.text.alignment = TextAnchor.MiddleLeft;
            // Activates import_bg without toggling the pop-up, unlike Import Map.
            import_template_button.onClick.AddListener(() => {
                mapper.import_bg.SetActive(true);
            });

            //export current with bg
            export_print_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Export", mapper.button_overlay_prefab);
            export_print_text = new NorsanexText(export_print_button.gameObject, "Export 2D/3D File", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(export_print_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            export_print_text.text.alignment = TextAnchor.MiddleLeft;
            export_print_button.onClick.AddListener(() => {
                // Also leaves the pop-up's state alone.
                mapper.export_layout.SetActive(true);
            });

            //revert
            revert_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Revert", mapper.button_overlay_prefab);
            revert_text = new NorsanexText(revert_button.gameObject, "Revert to Saved", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(revert_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            revert_text.text.alignment = TextAnchor.MiddleLeft;
            revert_button.onClick.AddListener(() => {
                mapper.RevertMap();
            });

            //original
            original_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Revert", mapper.button_overlay_prefab);
            // Built with the name "Revert", like the button above; only the label and the handler
            // differ.
            original_text = new NorsanexText(original_button.gameObject, "Set Save State", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(original_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            original_text.text.alignment = TextAnchor.MiddleLeft;
            original_button.onClick.AddListener(() => {
                mapper.SetOriginal();
            });

            //mute
            mute_button = RallaNixUtil.CreateButton(panel_image.gameObject, "Mute", mapper.button_overlay_prefab);
            mute_text = new NorsanexText(mute_button.gameObject, "Mute MIDI", book_font, FONT_HEIGHT_MEDIUM);
            RallaNixUtil.SetRect(mute_text.rect, BUTTON_PANEL_MARGIN, FONT_OFFSET_BUTTONS, BUTTON_PANEL_WIDTH, BUTTON_PANEL_SPACING);
            mute_text.text.alignment = TextAnchor.MiddleLeft;
            mute_button.onClick.AddListener(() => {
                // The label is read back from the mapper after the toggle rather than flipped
                // locally, so a muted mapper shows "Unmute MIDI". The label starts as "Mute MIDI"
                // whatever the initial state, and changes only on a click.
                mapper.MuteToggle();
                bool mute = mapper.GetMute();
                if(mute)
                {
                    mute_text.text.text = "Unmute MIDI";
                }
                else
                {
                    mute_text.text.text = "Mute MIDI";
                }
            });
        }

        /// <summary>
        /// Lays out the panel and its buttons. Only width drives button sizes, positions and font
        /// sizes; x, y and height are used only to place the panel image. Each row is
        /// BUTTON_PANEL_SPACING × width tall, and every value is cast to int, so 0.1875 × 320 gives
        /// exactly 60.
        /// </summary>
        public void SetTransform(float x, float y, float width, float height)
        {
            // Running row offset in fractions of panel width. It grows by one spacing after each
            // placed row, so the stack builds from the bottom up and a row's local y is s × width.
            float s = 0;
            // Exact, case-sensitive comparison with the current overlay's label; any other label
            // takes the else path. Button visibility and the import/export labels change only
            // here, so they follow a change of overlay only once SetTransform runs again.
            if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Innovator's"))
            {
                export_print_button.gameObject.SetActive(true);
                export_print_text.text.gameObject.SetActive(true);
                import_template_button.gameObject.SetActive(true);
                import_template_text.text.gameObject.SetActive(true);
                // Bottom row: at width 320 this button is 320 × 60 at y 0.
                export_print_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
                export_print_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
                // Font size is the label's font_scale times the panel width, truncated to int.
                export_print_text.text.fontSize = (int)(export_print_text.font_scale * width);
                RallaNixUtil.SetRectTransform(export_print_text.text.rectTransform, export_print_text.rect, (int)width);
                s += BUTTON_PANEL_SPACING;

                // Second row: y 60 at width 320.
                import_template_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
                import_template_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
                import_template_text.text.fontSize = (int)(import_template_text.font_scale * width);
                RallaNixUtil.SetRectTransform(import_template_text.text.rectTransform, import_template_text.rect, (int)width);
                s += BUTTON_PANEL_SPACING;

                // While the Innovator's buttons are visible, the import and export labels also
                // mention layouts.
                import_text.text.text = "Import Map/Layout";
                export_text.text.text = "Export Map/Layout";
            }
            else
            {
                // Hidden buttons are not positioned and s does not advance. Every row below
                // therefore drops two rows, starting at s = 0.
                export_print_button.gameObject.SetActive(false);
                export_print_text.text.gameObject.SetActive(false);
                import_template_button.gameObject.SetActive(false);
                import_template_text.text.gameObject.SetActive(false);

                import_text.text.text = "Import Map";
                export_text.text.text = "Export Map";
            }


            // The rows shared by both branches start here. At width 320, export sits at 120 when
            // the Innovator's buttons are shown and at 0 when they are not.
            export_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            export_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            export_text.text.fontSize = (int)(export_text.font_scale * width);
            RallaNixUtil.SetRectTransform(export_text.text.rectTransform, export_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            import_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            import_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            import_text.text.fontSize = (int)(import_text.font_scale * width);
            RallaNixUtil.SetRectTransform(import_text.text.rectTransform, import_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            original_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            original_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            original_text.text.fontSize = (int)(original_text.font_scale * width);
            RallaNixUtil.SetRectTransform(original_text.text.rectTransform, original_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            revert_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            revert_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            revert_text.text.fontSize = (int)(revert_text.font_scale * width);
            RallaNixUtil.SetRectTransform(revert_text.text.rectTransform, revert_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            duplicate_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            duplicate_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            duplicate_text.text.fontSize = (int)(duplicate_text.font_scale * width);
            RallaNixUtil.SetRectTransform(duplicate_text.text.rectTransform, duplicate_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            delete_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            delete_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            delete_text.text.fontSize = (int)(delete_text.font_scale * width);
            RallaNixUtil.SetRectTransform(delete_text.text.rectTransform, delete_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            rename_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            rename_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            rename_text.text.fontSize = (int)(rename_text.font_scale * width);
            RallaNixUtil.SetRectTransform(rename_text.text.rectTransform, rename_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            // Mute is the last stacked row before help. At width 320 it sits at 540 with the
            // Innovator's buttons or 420 without.
            mute_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            mute_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            mute_text.text.fontSize = (int)(mute_text.font_scale * width);
            RallaNixUtil.SetRectTransform(mute_text.text.rectTransform, mute_text.rect, (int)width);
            s += BUTTON_PANEL_SPACING;

            // The panel is placed from all four arguments cast to int. This is independent of the
            // row stacking, which uses only width.
            RallaNixUtil.SetTransform(panel_image, (int)x, (int)y, (int)width, (int)height);

            // Help is placed last and so sits on the top row. With all eleven buttons and width 320,
            // it is at y 600.
            help_button.GetComponent<RectTransform>().sizeDelta = new Vector2((int)(BUTTON_PANEL_WIDTH * width), (int)(BUTTON_PANEL_SPACING * width));
            // Without the Innovator's rows, s has advanced eight times, so help sits at 8 × 60 =
            // 480 at width 320.
            help_button.GetComponent<RectTransform>().localPosition = new Vector3(0, (int)((s + BUTTON_PANEL_START) * width), 0);
            help_text.text.fontSize = (int)(help_text.font_scale * width);
            RallaNixUtil.SetRectTransform(help_text.text.rectTransform, help_text.rect, (int)width);
        }

        /// <summary>
        /// Returns the panel's RectTransform, the parent of every button's rect.
        /// </summary>
        public RectTransform GetRect()
        {
            return panel_image.rectTransform;
        }

        /// <summary>
        /// Uses Unity's UIBehaviour.IsActive, which is true only when the image component is
        /// enabled and its game object is active in the hierarchy.
        /// </summary>
        public bool IsActive()
        {
            return panel_image.IsActive();
        }

        /// <summary>
        /// Flips the panel's own active flag based on IsActive. Because IsActive also depends on
        /// the parents, a panel under an inactive parent reads as inactive and gets set active.
        /// </summary>
        public void TogglePopup()
        {
            if (panel_image.IsActive())
                panel_image.gameObject.SetActive(false);
            else
                panel_image.gameObject.SetActive(true);
        }
    }
}

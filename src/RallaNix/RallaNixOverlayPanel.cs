/*
 * Builds and drives the Unity UI panel that shows a device overlay picture with one clickable
 * widget per map row. It draws selection and hover frames, flashes widgets for MIDI, key and
 * gamepad input, and in Innovator's layout mode lets widgets be nudged, dragged, resized and
 * reordered. SwitchOverlay rebuilds the widget buttons, labels and shape images from the current
 * map's positions, and SetTransform then turns their stored fractional rects into pixels for the
 * panel size. CheckButtons is meant to run repeatedly: it ages flash countdowns, runs MoveButtons
 * in layout mode and shows hover marks. Edits go straight into the current map's arrays, after
 * which the mapper refreshes, takes the layout values and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	public class RallaNixOverlayPanel {
		/// <summary>
		/// Layout-unit shifts added to every row of video_positions; being static, they are set
		/// before the instance array initialisers read them.
		/// </summary>
		private static float ME_X_OFFSET = -5f;
		private static float ME_Y_OFFSET = -3.5f;

		/// <summary>
		/// The same kind of shift for every row of drum_positions.
		/// </summary>
		private static float DK_X_OFFSET = -5f;
		private static float DK_Y_OFFSET = -3.5f;

		/// <summary>
		/// Widget indices 48 to 63 map onto video_image_list entries 0 to 15 (index minus
		/// START_VIDEO); the range is half-open, so STOP_VIDEO itself is excluded. The 16 indices
		/// match the 16 rows of video_positions.
		/// </summary>
		private static int START_VIDEO = 48; // For placing graphics in the overlay, but ignore key buttons
		private static int STOP_VIDEO = 64; // For placing graphics in the overlay, but ignore key buttons
		/// <summary>
		/// Drum Pad widgets 8 to 20 map onto drum_image_list entries 0 to 12, matching the 13 rows
		/// of drum_positions.
		/// </summary>
		private static int START_DRUMS = 8; // For placing graphics in the overlay, but ignore MIDI control buttons
		private static int STOP_DRUMS = 21; // For placing graphics in the overlay, but ignore MIDI control buttons

		/// <summary>
		/// Creates the hidden graphics for the Video Editing and Drum Pad overlays, one image per
		/// row of each position table, each set under its own parent on the overlay image. Sprites
		/// are loaded by row index, so row n of a table pairs with sprite n. CheckButtons shows
		/// them on hover and SetWidget on selection, and SetTransform sizes them once
		/// buttons_parent exists.
		/// </summary>
		public void MakeVideoButtons() {
			video_parent = new GameObject("Video Parent");
			video_parent.AddComponent<RectTransform>();
			// SetTransform later sizes this parent to the overlay and zeroes its local position,
			// so child fractions map onto the overlay.
			video_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			video_parent.transform.SetParent(overlay_image.transform);
			for (int i = 0; i < video_positions.GetLength(0); i++) {
				// Rows are x, y, width, height in layout units. The 5.9 and 4.9 margins are added
				// and all four values are divided by 241.5 to get overlay fractions: row 0 has x =
				// 77.08 - 5 = 72.08, giving (72.08 + 5.9) / 241.5 ≈ 0.323.
				float overlay_scale = 241.5f;
				video_image_list.Add(new NorsanexImage(video_parent, "Video Button " + i, Resources.Load<Sprite>("Video/V" + i)));
				// Top-left pivot, matching the widget buttons, so the y fraction places the
				// image's top edge.
				video_image_list[i].image.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
				RallaNixUtil.SetRect(video_image_list[i].rect, (video_positions[i, 0] + 5.9f) / overlay_scale, (video_positions[i, 1] + 4.9f) / overlay_scale, video_positions[i, 2] / overlay_scale, video_positions[i, 3] / overlay_scale);
				// Hidden until the widget is hovered or selected.
				video_image_list[i].image.gameObject.SetActive(false);
			}
			drum_parent = new GameObject("Drum Parent");
			drum_parent.AddComponent<RectTransform>();
			drum_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			drum_parent.transform.SetParent(overlay_image.transform);
			for (int i = 0; i < drum_positions.GetLength(0); i++) {
				float overlay_scale = 241.5f;
				drum_image_list.Add(new NorsanexImage(drum_parent, "Drum Button " + i, Resources.Load<Sprite>("Drums/D" + i)));
				drum_image_list[i].image.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
				RallaNixUtil.SetRect(drum_image_list[i].rect, (drum_positions[i, 0] + 5.9f) / overlay_scale, (drum_positions[i, 1] + 4.9f) / overlay_scale, drum_positions[i, 2] / overlay_scale, drum_positions[i, 3] / overlay_scale);
				drum_image_list[i].image.gameObject.SetActive(false);
			}

		}

		/// <summary>
		/// Sixteen rows of x, y, width, height in layout units for the Video Editing graphics, each
		/// shifted by the ME offsets. Row n is shown for widget START_VIDEO + n.
		/// </summary>
		private float[,] video_positions = { { 77.08f + ME_X_OFFSET, 12.9f + ME_Y_OFFSET, 15, 15 },
														   { 90.49f + ME_X_OFFSET, 20.0f + ME_Y_OFFSET, 16, 16 },
														   { 103.00f + ME_X_OFFSET, 12.5f + ME_Y_OFFSET, 16, 16 },
														   { 120.7f + ME_X_OFFSET, 12.5f + ME_Y_OFFSET, 16, 16 },
														   { 133.28f + ME_X_OFFSET, 20.0f + ME_Y_OFFSET, 16, 16 },
														   { 148.31f + ME_X_OFFSET, 12.9f + ME_Y_OFFSET, 15, 15 },
														   { 85.83f + ME_X_OFFSET, 34.77f + ME_Y_OFFSET, 14, 24 },
														   { 90.49f + ME_X_OFFSET, 57.78f + ME_Y_OFFSET, 16, 16 },
														   { 103.23f + ME_X_OFFSET, 65.30f + ME_Y_OFFSET, 16, 16 },
														   { 120.7f + ME_X_OFFSET, 65.30f + ME_Y_OFFSET, 16, 16 },
														   { 133.28f + ME_X_OFFSET, 57.78f + ME_Y_OFFSET, 16, 16 },
														   { 140.0f + ME_X_OFFSET, 34.77f + ME_Y_OFFSET, 14, 24 },
														   { 69.5f + ME_X_OFFSET, 29.31f + ME_Y_OFFSET, 20, 48 },
														   { 84.98f + ME_X_OFFSET, 74.43f + ME_Y_OFFSET, 70, 22 },
														   { 102.00f + ME_X_OFFSET, 29.00f + ME_Y_OFFSET, 36, 36 },
														   { 151.00f + ME_X_OFFSET, 29.31f + ME_Y_OFFSET, 20, 48 } };
		/// <summary>
		/// Thirteen rows for the Drum Pad graphics, shifted by the DK offsets; row n is shown for
		/// widget START_DRUMS + n.
		/// </summary>
		private float[,] drum_positions = { { 3.55f + DK_X_OFFSET, 62.0f + DK_Y_OFFSET, 65, 54 },
																{ 11 + DK_X_OFFSET, 105 + DK_Y_OFFSET, 50.09f, 21.08f },
														   { 3.45f + DK_X_OFFSET, 12.8f + DK_Y_OFFSET, 51, 50.2f },
														   { 3.45f + DK_X_OFFSET, 12.8f + DK_Y_OFFSET, 32, 32 },
														   { 52.6f + DK_X_OFFSET, 23.00f + DK_Y_OFFSET, 65, 54 },
														   { 61.0f + DK_X_OFFSET, 12.52f + DK_Y_OFFSET, 48.5f, 21.00f },
														   { 122.60f + DK_X_OFFSET, 23.0f + DK_Y_OFFSET, 65, 54 },
														   { 131.00f + DK_X_OFFSET, 12.52f + DK_Y_OFFSET, 48.5f, 21.00f },
														   { 186.27f + DK_X_OFFSET, 12.8f + DK_Y_OFFSET, 51, 50.2f },
														   { 204.94f + DK_X_OFFSET, 12.8f + DK_Y_OFFSET, 32, 32 },
														   { 172.03f + DK_X_OFFSET, 62.0f + DK_Y_OFFSET, 65, 54 },
														   { 179.40f + DK_X_OFFSET, 105.0f + DK_Y_OFFSET, 50.00f, 21.00f },
														   { 66.91f + DK_X_OFFSET, 75.53f + DK_Y_OFFSET, 107.00f, 57.50f } };

		/// <summary>
		/// Font sizes are fractions of the overlay width: a 1032-pixel overlay gives (int)(1032 *
		/// 0.024) = 24 for large, 17 for medium and 14 for small.
		/// </summary>
		private float FONT_SCALE_LARGE = 0.024f;
		private float FONT_SCALE_MED = 0.017f;
		private float FONT_SCALE_SMALL = 0.0145f;

		RallaNixMapper mapper;
		/// <summary>
		/// panel_image fills the whole panel; overlay_image holds the overlay picture and is the
		/// parent of every widget, frame and graphic; background_image sits at the same rect and
		/// shows the sprite given to SetBG.
		/// </summary>
		private Image panel_image;
		private Image overlay_image;
		private Image background_image;

		/// <summary>
		/// innovator, buttons and text parents are rebuilt by SwitchOverlay, while video, drum and
		/// grid parents are built once. buttons_parent stays null until the first SwitchOverlay,
		/// and SetTransform uses that to skip widget layout.
		/// </summary>
		private GameObject innovator_parent;
		private GameObject buttons_parent;
		private GameObject text_parent;
		private GameObject video_parent;
		private GameObject drum_parent;

		/// <summary>
		/// Lists indexed by widget: button_list has one entry per map position row,
		/// button_text_list only for rows the overlay's value table also has, and
		/// innovator_image_list only on the Innovator's overlay.
		/// </summary>
		private List<NorsanexButton> button_list = new List<NorsanexButton>();
		private List<NorsanexImage> video_image_list = new List<NorsanexImage>();
		private List<NorsanexImage> drum_image_list = new List<NorsanexImage>();
		private List<NorsanexText> button_text_list = new List<NorsanexText>();
		private List<NorsanexImage> innovator_image_list = new List<NorsanexImage>();

		/// <summary>
		/// Four thin quads per widget frame a selected widget (highlight) or the hovered one
		/// (hover). Each array is sized for 80 widgets, so widget indices must stay below 80.
		/// </summary>
		private Image[] highlight_top = new Image[10 * 8];
		private Image[] highlight_left = new Image[10 * 8];
		private Image[] highlight_right = new Image[10 * 8];
		private Image[] highlight_bottom = new Image[10 * 8];

		/// <summary>
		/// Snap step in layout units for arrow-key nudges, drags and resizes; 1 means no snapping.
		/// SetTransform draws grid lines only when it is 4 or more.
		/// </summary>
		public int grid = 1;
		private GameObject grid_parent;
		/// <summary>
		/// 114 vertical lines at layout x = 2, 4, ..., 228, then 64 horizontal lines at y = 2, 4,
		/// ..., 128, each 0.5 units thick.
		/// </summary>
		private NorsanexImage[] grid_images = new NorsanexImage[114 + 64];

		private NorsanexText text;
		private NorsanexButton send_update;
		private NorsanexButton send_clear;
		private NorsanexButton art_overlay_button;
		private Image[] hover_top = new Image[10 * 8];
		private Image[] hover_left = new Image[10 * 8];
		private Image[] hover_right = new Image[10 * 8];
		private Image[] hover_bottom = new Image[10 * 8];

		/// <summary>
		/// True while code changes the layout values (MoveButtons in CheckButtons, the mapper's
		/// SetLayoutMode, the layout editor's reselect), so the layout fields do not write them back.
		/// </summary>
		public static bool moving;

		/// <summary>
		/// Holds one widget's data while LayerBack or LayerForward shift rows: seven value bytes,
		/// three led bytes and five setting bytes (15 in all), with the four position floats in
		/// temp_pos.
		/// </summary>
		private byte[] temp = new byte[15];
		private float[] temp_pos = new float[4];

		/// <summary>
		/// Set on each mouse-down over a widget in MoveButtons.
		/// </summary>
		public bool select_moved;
		/// <summary>
		/// Cleared by the widget click listener built in SwitchOverlay once it has kept the old
		/// selection.
		/// </summary>
		private bool widget_moved;
		public float select_x_start;
		public float select_y_start;
		public float select_x_end;
		public float select_y_end;

		/// <summary>
		/// Chooses the Clear button's text in SetTransform: 1 for in progress, 2 for done, any
		/// other value for the idle label.
		/// </summary>
		public int flashState;
		/// <summary>
		/// Screen-space pointer reference for drags; reset whenever an accumulated step is applied
		/// or the pointer leaves the layout area.
		/// </summary>
		private float mouse_x;
		private float mouse_y;
		private Font book_font;

		/// <summary>
		/// Builds the fixed parts of the panel under the mapper's object, using the current
		/// overlay's label and sprite for both the overlay and the background image. Widgets
		/// themselves are not created here; SwitchOverlay does that.
		/// </summary>
		public RallaNixOverlayPanel(RallaNixMapper map) {
			book_font = map.GetBookFont();
			mapper = map;
			panel_image = RallaNixUtil.CreateImage(mapper.gameObject, "OverlayPanel", Color.white);
			overlay_image = RallaNixUtil.CreateImage(panel_image.gameObject, mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel(), mapper.GetOverlayList().GetCurrentOverlay().GetOverlaySprite());
			background_image = RallaNixUtil.CreateImage(panel_image.gameObject, mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel(), mapper.GetOverlayList().GetCurrentOverlay().GetOverlaySprite());
			// background_image is created after overlay_image, so it draws over it; with raycasts
			// off it does not block clicks on the widgets beneath.
			background_image.color = Color.clear;
			background_image.raycastTarget = false;
			text = new NorsanexText(overlay_image.gameObject, string.Empty, book_font, FONT_SCALE_LARGE);
			RallaNixUtil.SetRect(text.rect, 0.02f, 0.514f, 1, 0.5f);
			// One frame of four quads per possible widget, 80 in total. Hover quads start at zero
			// size until CheckButtons places them.
			for (int i = 0; i < (10 * 8); i++) {
				highlight_top[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HighlightTop", Color.yellow);
				highlight_left[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HighlightLeft", Color.yellow);
				highlight_right[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HighlightRight", Color.yellow);
				highlight_bottom[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HighlightBottom", Color.yellow);

				hover_top[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HoverTop", Color.yellow);
				hover_left[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HoverLeft", Color.yellow);
				hover_right[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HoverRight", Color.yellow);
				hover_bottom[i] = RallaNixUtil.CreateImage(overlay_image.gameObject, "HoverBottom", Color.yellow);
				RallaNixUtil.SetTransform(hover_top[i], 0, 0, 0, 0);
				RallaNixUtil.SetTransform(hover_left[i], 0, 0, 0, 0);
				RallaNixUtil.SetTransform(hover_right[i], 0, 0, 0, 0);
				RallaNixUtil.SetTransform(hover_bottom[i], 0, 0, 0, 0);
			}
			// Hides every highlight frame; the video and drum lists are still empty at this point,
			// so their loops do nothing.
			SetWidget(null);
			art_overlay_button = new NorsanexButton(overlay_image.gameObject, "Art", mapper.button_update_prefab);
			// Shown only while the Art overlay is active; SwitchOverlay toggles it and keeps it in
			// front.
			art_overlay_button.button.GetComponentInChildren<Text>().text = "For more information about the Art Overlay, click here.";
			art_overlay_button.button.onClick.AddListener(delegate { Application.OpenURL("http://guide.example/morph/#art"); });
			RallaNixUtil.SetRect(art_overlay_button.rect, 0.45f, 0.52f, 0.45f, 0.04f);
			art_overlay_button.button.gameObject.SetActive(false);

			send_update = new NorsanexButton(overlay_image.gameObject, "Update", mapper.button_update_prefab);
			send_update.button.GetComponentInChildren<Text>().text = "Reinstall Firmware";
			// Reinstalls firmware on whichever morph the mapper reports as current at click time.
			send_update.button.onClick.AddListener(delegate { mapper.UpdateFirmware(mapper.GetCurrentMorph()); });
			RallaNixUtil.SetRect(send_update.rect, 0.75f, 0.05f, 0.23f, FONT_SCALE_LARGE * 1.5f);
			send_update.button.gameObject.SetActive(false);

			send_clear = new NorsanexButton(overlay_image.gameObject, "Send map", mapper.button_update_prefab);
			send_clear.button.GetComponentInChildren<Text>().text = "Clear Morph Maps";
			// After clearing, the button's normal colour is set back to dark grey and the layout
			// is refreshed.
			send_clear.button.onClick.AddListener(delegate {
				mapper.ClearMorph();
				Button clear_button = send_clear.button;
				ColorBlock clear_button_colorblock = clear_button.colors;
				clear_button_colorblock.normalColor = new Color(0.3f, 0.3f, 0.3f);
				clear_button.colors = clear_button_colorblock;
				mapper.RefreshLayout();
			});
			RallaNixUtil.SetRect(send_clear.rect, 0.75f, 0.098f, 0.23f, FONT_SCALE_LARGE * 1.5f);
			send_clear.button.gameObject.SetActive(false);

			// Both action buttons start with a dark grey normal colour. ColorBlock is a struct, so
			// it is copied, changed and assigned back.
			Button bt = send_clear.button;
			ColorBlock cbt = bt.colors;
			cbt.normalColor = new Color(0.3f, 0.3f, 0.3f);
			bt.colors = cbt;

			bt = send_update.button;
			cbt = bt.colors;
			cbt.normalColor = new Color(0.3f, 0.3f, 0.3f);
			bt.colors = cbt;

			// Must run after overlay_image exists, since the video and drum parents are attached
			// to it.
			MakeVideoButtons();

			// Grid lines are built once and hidden; SetTransform decides which to show.
			grid_parent = new GameObject("Grid Parent");
			grid_parent.AddComponent<RectTransform>();
			grid_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			grid_parent.transform.SetParent(overlay_image.transform);
			for (int i = 0; i < 114; i++) {
				float overlay_scale = 241.5f;
				grid_images[i] = new NorsanexImage(grid_parent, "Grid" + i, new Color(0, 0, 0, 0.1f));
				// Vertical line i sits at layout x = 2i + 2 and is 0.5 units wide. For i = 0 the x
				// fraction is (2 + 5.9) / 241.5 ≈ 0.0327.
				RallaNixUtil.SetRect(grid_images[i].rect, (2 * i + 2 + 5.9f) / overlay_scale, 134.9f / overlay_scale, 0.5f / overlay_scale, 130 / overlay_scale);

			}
			for (int i = 0; i < 64; i++) {
				float overlay_scale = 241.5f;
				grid_images[i + 114] = new NorsanexImage(grid_parent, "Grid" + i, new Color(0, 0, 0, 0.1f));
				// Horizontal line i sits at layout y = 2i + 2 and spans the 230-unit width.
				RallaNixUtil.SetRect(grid_images[i + 114].rect, 5.9f / overlay_scale, (2 * i + 2 + 4.9f) / overlay_scale, 230 / overlay_scale, 0.5f / overlay_scale);

			}
			grid_parent.SetActive(false);
		}



		/// <summary>
		/// Fits the overlay into the panel at a 1.72 aspect ratio with a margin of width/64, then
		/// centres it. For a 1280 x 640 panel the margin is 20, and 1240/600 &gt; 1.72, so inset_x =
		/// (1280 - 600*1.72)/2 = 124. That gives an overlay of 1032 x 600.
		/// </summary>
		public void SetTransform(float x, float y, float panel_width, float panel_height) {
			RallaNixUtil.SetTransform(panel_image, x, y, panel_width, panel_height);
			float min = panel_width / 64.0f;
			float inset_x = min;
			float inset_y = min;
			// When the space inside the margin is wider than 1.72, the vertical margin stays and
			// the side inset grows; otherwise the side margin stays and the top and bottom inset
			// grows. For a 1280 x 1000 panel, 1240 / 960 ≈ 1.29, so inset_y = (1000 - 1240 / 1.72)
			// / 2 ≈ 139.5.
			if ((panel_width - 2.0f * min) / (panel_height - 2.0f * min) > 1.72f) {
				inset_x = (panel_width - (panel_height - 2.0f * min) * (1.72f)) / 2.0f;
			} else {
				inset_y = (panel_height - ((panel_width - 2.0f * min) / 1.72f)) / 2.0f;
			}
			float overlay_width = panel_width - 2 * inset_x;
			float overlay_height = panel_height - 2 * inset_y;
			RallaNixUtil.SetTransform(overlay_image, inset_x, inset_y, overlay_width, overlay_height);
			RallaNixUtil.SetTransform(background_image, inset_x, inset_y, overlay_width, overlay_height);
			// Font sizes follow the overlay width, so text scales with the window.
			text.text.fontSize = (int)(overlay_width * text.font_scale);
			RallaNixUtil.SetRectTransform(text.text.GetComponent<RectTransform>(), text.rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
			RallaNixUtil.SetRectTransform(art_overlay_button.button.GetComponent<RectTransform>(), art_overlay_button.rect, overlay_width, overlay_height, 0);
			art_overlay_button.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_SCALE_MED * overlay_width);
			// Widget parents exist only after SwitchOverlay; before that, only the fixed parts are
			// laid out.
			if (buttons_parent != null) {
				// Each parent is sized to the overlay and placed at its local origin, so the
				// fractional rects of its children map onto the overlay in pixels.
				buttons_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				buttons_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				text_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				text_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				video_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				video_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				drum_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				drum_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				innovator_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				innovator_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				grid_parent.GetComponent<RectTransform>().sizeDelta = new Vector2(panel_width - inset_x * 2, panel_height - inset_y * 2);
				grid_parent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

				// Rects were stored as fractions by SetRect; here each is converted to pixels for
				// the current overlay size.
				for (int i = 0; i < button_list.Count; i++) {
					RallaNixUtil.SetRectTransform(button_list[i].button.GetComponent<RectTransform>(), button_list[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
				}
				for (int i = 0; i < button_text_list.Count; i++) {
					button_text_list[i].text.fontSize = (int)(overlay_width * button_text_list[i].font_scale);
					RallaNixUtil.SetRectTransform(button_text_list[i].text.GetComponent<RectTransform>(), button_text_list[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
				}
				for (int i = 0; i < video_image_list.Count; i++) {
					RallaNixUtil.SetRectTransform(video_image_list[i].image.GetComponent<RectTransform>(), video_image_list[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
				}
				for (int i = 0; i < drum_image_list.Count; i++) {
					RallaNixUtil.SetRectTransform(drum_image_list[i].image.GetComponent<RectTransform>(), drum_image_list[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
				}
				for (int i = 0; i < innovator_image_list.Count; i++) {
					RallaNixUtil.SetRectTransform(innovator_image_list[i].image.GetComponent<RectTransform>(), innovator_image_list[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
				}

				// Grid lines show only in Innovator's layout mode and at a step of 4 or more.
				if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Innovator's") && mapper.IsLayoutMode() && grid >= 4) {
					grid_parent.SetActive(true);
					for (int i = 0; i < 114; i++) {
						// Line i lies at 2(i + 1) units and is shown only when that is a multiple
						// of grid; % binds like *, so this is ((i + 1) * 2) % grid. With grid = 4,
						// the lines at 4, 8, 12 and so on (i = 1, 3, 5...) are shown and the rest
						// hidden.
						if (((i + 1) * 2 % grid) == 0) {
							grid_images[i].image.gameObject.SetActive(true);
							RallaNixUtil.SetRectTransform(grid_images[i].image.GetComponent<RectTransform>(), grid_images[i].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
						} else {
							grid_images[i].image.gameObject.SetActive(false);
						}
					}
					for (int i = 0; i < 64; i++) {
						if (((i + 1) * 2 % grid) == 0) {
							grid_images[i + 114].image.gameObject.SetActive(true);
							RallaNixUtil.SetRectTransform(grid_images[i + 114].image.GetComponent<RectTransform>(), grid_images[i + 114].rect, panel_width - inset_x * 2, panel_height - inset_y * 2, 0);
						} else {
							grid_images[i + 114].image.gameObject.SetActive(false);
						}
					}
				} else {
					grid_parent.SetActive(false);
				}

				// Selection frames and label styles depend on pixel rects, so they are redrawn
				// after the widgets are resized.
				if (mapper.GetOverlayList().GetCurrentMap() != null) {
					SetWidget(mapper.GetOverlayList().GetCurrentMap().GetSelectList());
					SetMapWidgets();
				}
			}

			// flashState picks the Clear button text on every relayout.
			if (flashState == 1) {
				send_clear.button.GetComponentInChildren<Text>().text = "Clearing Maps...";
			} else if (flashState == 2) {
				send_clear.button.GetComponentInChildren<Text>().text = "Clear Complete";
			} else {
				send_clear.button.GetComponentInChildren<Text>().text = "Clear Morph Maps";
			}

			// The action buttons are placed against the overlay size, not the panel size, so they
			// stay inside the picture.
			RallaNixUtil.SetRectTransform(send_clear.button.GetComponent<RectTransform>(), send_clear.rect, overlay_width, overlay_height, 0);
			send_clear.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_SCALE_LARGE * overlay_width);
			RallaNixUtil.SetRectTransform(send_update.button.GetComponent<RectTransform>(), send_update.rect, overlay_width, overlay_height, 0);
			send_update.button.GetComponentInChildren<Text>().fontSize = (int)(FONT_SCALE_LARGE * overlay_width);
		}

		/// <summary>
		/// Restyles every label. SetMapValue sets its text, alignment and base colour, and this
		/// then overrides the colour according to whether map.ValueEqual(i) holds. When it holds,
		/// the label gets the overlay's usual colour; when it does not, it gets light blue or
		/// yellow. Does nothing without a current map.
		/// </summary>
		public void SetMapWidgets() {
			if (mapper.GetOverlayList().GetCurrentMap() != null) {
				RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
				for (int i = 0; i < button_text_list.Count; i++) {
					SetMapValue(i);
					if (map.ValueEqual(i)) {
						if (map.GetMapOverlay().Equals("Gaming")) {
							button_text_list[i].text.color = new Color(1, 1, 1);
						} else if (map.GetMapOverlay().Equals("Drum Pad")) {
							if (i < 8) {
								button_text_list[i].text.color = new Color(1, 1, 1);
							} else {
								button_text_list[i].text.color = new Color(0, 0, 0);
							}
						} else if (map.GetMapOverlay().Equals("Piano")) {
							if (i < 12) {
								button_text_list[i].text.color = new Color(1, 1, 1);
							} else {
								button_text_list[i].text.color = new Color(0.65f, 0.65f, 0.65f);
							}
						} else if (map.GetMapOverlay().Equals("Innovator's")) {
							// On Innovator's, dark shapes (r + g + b below 2) get white text and
							// light ones dark text; for example a shape coloured 1, 1, 0.2 sums to
							// 2.2 and gets dark text.
							if ((innovator_image_list[i].image.color.r + innovator_image_list[i].image.color.g + innovator_image_list[i].image.color.b) < 2) {
								button_text_list[i].text.color = new Color(1, 1, 1);
							} else {
								button_text_list[i].text.color = new Color(0.1f, 0.1f, 0.1f);
							}
						} else {
							button_text_list[i].text.color = new Color(1, 1, 1);
						}
					} else {
						if (map.GetMapOverlay().Equals("Gaming")) {
							button_text_list[i].text.color = new Color(0.5f, 0.5f, 1);
						} else if (map.GetMapOverlay().Equals("Drum Pad")) {
							button_text_list[i].text.color = new Color(0.5f, 0.5f, 1);
						} else if (map.GetMapOverlay().Equals("Piano")) {
							button_text_list[i].text.color = new Color(0.5f, 0.5f, 1);
						} else if (map.GetMapOverlay().Equals("Innovator's")) {
							// Here a dark shape gets yellow text and a light one light blue.
							if ((innovator_image_list[i].image.color.r + innovator_image_list[i].image.color.g + innovator_image_list[i].image.color.b) < 2) {
								button_text_list[i].text.color = new Color(1, 1, 0);
							} else {
								button_text_list[i].text.color = new Color(0.5f, 0.5f, 1);
							}
						} else {
							button_text_list[i].text.color = new Color(1, 1, 0);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills label i from the current map's value row. Column 0 picks the kind of action,
		/// column 1 its subtype, and columns 2 to 4 hold its parameters. Alignment and colour are
		/// first reset to a default, then the action branches set the text and sometimes the
		/// alignment. The overlay checks at the end set alignment and colour last. Needs a current
		/// map and a label at index i.
		/// </summary>
		public void SetMapValue(int i) {
			RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
			button_text_list[i].text.alignment = TextAnchor.LowerLeft;
			button_text_list[i].text.color = new Color(0.5f, 0.5f, 0.5f);
			if (map.GetMapOverlay().Equals("Music Production")) {
				if (i < 8) {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.color = new Color(1, 1, 1);
				} else {
					button_text_list[i].text.alignment = TextAnchor.LowerLeft;
					button_text_list[i].text.color = new Color(1, 1, 1);
				}
			}
			// MIDI rows: note-like subtypes show a note name looked up from column 3, relative and
			// several numeric subtypes show column 3 as a number, and MMC and custom subtypes show
			// names from their own tables.
			if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI)) {
				if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE) || map.GetMapValuesValues()[i, 1] == 2 || map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_VALUE)) {
					button_text_list[i].text.text = "" + RallaNixMIDIMap.map[map.GetMapValuesValues()[i, 3]];
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_RELATIVE)) {
					button_text_list[i].text.text = "" + map.GetMapValuesValues()[i, 3];
				} else if (map.GetMapValuesValues()[i, 1] == 3 || map.GetMapValuesValues()[i, 1] == 4 || map.GetMapValuesValues()[i, 1] == 20) {
					button_text_list[i].text.text = "" + map.GetMapValuesValues()[i, 3];
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_MMC)) {
					button_text_list[i].text.text = RallaNixMMCEvent.mmc_choices[map.GetMapValuesValues()[i, 3]];
				} else if ((map.GetMapValuesValues()[i, 1] >= 7 && map.GetMapValuesValues()[i, 1] <= 13) || (map.GetMapValuesValues()[i, 1] >= 15 && map.GetMapValuesValues()[i, 1] <= 18)) {
					// Subtypes 7 to 13 map to custom_choices 0 to 6, and 15 to 18 map to 7 to 10,
					// skipping 14; for example subtype 16 gives 16 - 8 = 8.
					button_text_list[i].text.text = RallaNixCustomMIDIEvent.custom_choices[map.GetMapValuesValues()[i, 1] - (map.GetMapValuesValues()[i, 1] > 14 ? 8 : 7)];
				} else {
					button_text_list[i].text.text = string.Empty;
				}
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIProgramChangeType.MPE)) {
				button_text_list[i].text.text = "MPE " + RallaNixMIDIMap.map[map.GetMapValuesValues()[i, 2]];
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE) && map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIProgramChangeType.XYZ_MIDI_PAD)) {
				button_text_list[i].text.text = "XYZ " + RallaNixMIDIMap.map[map.GetMapValuesValues()[i, 2]];
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.SENSING) && map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UISensingType.SENSING_NO_LED)) {
				button_text_list[i].text.text = "Load Innovator's Overlay Map and Layout";
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.SENSING)) {
				button_text_list[i].text.text = "" + RallaNixTouchpadEvent.custom_choices[map.GetMapValuesValues()[i, 1]];
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.SYSTEM)) {
				button_text_list[i].text.text = "" + RallaNixSettingEvent.custom_choices[map.GetMapValuesValues()[i, 1]];
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.GAMEPAD)) {
				button_text_list[i].text.text = "" + map.GetMapValuesValues()[i, 2];
			} else if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD)) {
				// Column 4 is a modifier bit set: 1 Ctrl, 2 Shift, 4 Alt or Opt, 8 Win or Cmd,
				// depending on WinKeyboard. A value of 3 appends the suffix Ctrl Shift after each
				// key name.
				byte modifiers = map.GetMapValuesValues()[i, 4];
				string mods = string.Empty;
				if ((modifiers & 1) != 0) {
					mods = mods + " Ctrl";
				}
				if ((modifiers & 2) != 0) {
					mods = mods + " Shift";
				}
				if (mapper.WinKeyboard()) {
					if ((modifiers & 4) != 0) {
						mods = mods + " Alt";
					}
					if ((modifiers & 8) != 0) {
						mods = mods + " Win";
					}
				} else {
					if ((modifiers & 4) != 0) {
						mods = mods + " Opt";
					}
					if ((modifiers & 8) != 0) {
						mods = mods + " Cmd";
					}
				}
				// The display column of the key table depends on the keyboard layout and on
				// whether the overlay is the QWERTY Keyboard one: 3 or 2 by default, 7 or 6 for
				// layout 1, 11 or 10 for layout 2. CheckButtons reads columns 0, 4 and 8 of the
				// same tables as KeyCodes.
				byte keyboard_index = 3; //defaults to QWERTY
				if (map.GetMapOverlay().Equals("QWERTY Keyboard")) {
					keyboard_index = 2;
				}
				if (mapper.KeyboardLayout() == 1) {
					keyboard_index = 7; //AZERTY
					if (map.GetMapOverlay().Equals("QWERTY Keyboard")) {
						keyboard_index = 6;
					}
				}
				if (mapper.KeyboardLayout() == 2) {
					keyboard_index = 11; //Dvorak
					if (map.GetMapOverlay().Equals("QWERTY Keyboard")) {
						keyboard_index = 10;
					}
				}
				// Windows and Mac use separate key tables.
				object[,] table = RallaNixKeyMap.map_win;
				if (!mapper.WinKeyboard()) {
					table = RallaNixKeyMap.map_mac;
				}
				// Single-key subtypes show one name from column 2, with the modifiers after it.
				if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.KEYSTROKE) || map.GetMapValuesValues()[i, 1] == 3 || map.GetMapValuesValues()[i, 1] == 1 || map.GetMapValuesValues()[i, 1] == 9) { //key events
					button_text_list[i].text.text = "" + table[map.GetMapValuesValues()[i, 2], keyboard_index] + mods;
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.DOWN)) { //double key event
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.text = "" + table[map.GetMapValuesValues()[i, 3], keyboard_index] + mods + "\n\n\n" + table[map.GetMapValuesValues()[i, 2], keyboard_index] + mods;
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.CCW) || map.GetMapValuesValues()[i, 1] == 8) {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.text = "" + table[map.GetMapValuesValues()[i, 2], keyboard_index] + mods + "\n\n\n" + table[map.GetMapValuesValues()[i, 3], keyboard_index] + mods;
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.RIGHT)) {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.text = "" + table[map.GetMapValuesValues()[i, 3], keyboard_index] + mods + "                   " + table[map.GetMapValuesValues()[i, 2], keyboard_index] + mods;
				} else if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.MEDIA)) { //media
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.text = "" + RallaNixMediaEvent.media_strings_short[map.GetMapValuesValues()[i, 2]];
				} else {
					button_text_list[i].text.text = string.Empty;
				}
			}
			// Overlay-wide styles run last and win over anything set above.
			if (map.GetMapOverlay().Equals("Drum Pad")) {
				if (i < 8) {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.color = new Color(1, 1, 1);
				} else {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.color = new Color(0, 0, 0);
				}
			}
			if (map.GetMapOverlay().Equals("Piano")) {
				if (i < 12) {
					button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
					button_text_list[i].text.color = new Color(1f, 1f, 1f);
				} else {
					button_text_list[i].text.alignment = TextAnchor.LowerCenter;
					button_text_list[i].text.color = new Color(0.65F, 0.65F, 0.65F);
				}
			}
			if (map.GetMapOverlay().Equals("Gaming")) {
				button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
				button_text_list[i].text.color = new Color(1f, 1f, 1f);
			}
			if (map.GetMapOverlay().Equals("QWERTY Keyboard") || map.GetMapOverlay().Equals("Video Editing") || map.GetMapOverlay().Equals("No Overlay") || map.GetMapOverlay().Equals("Art")) {
				button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
				button_text_list[i].text.color = new Color(1f, 1f, 1f);
			}
			if (map.GetMapOverlay().Equals("Innovator's")) {
				button_text_list[i].text.alignment = TextAnchor.MiddleCenter;
				if ((innovator_image_list[i].image.color.r + innovator_image_list[i].image.color.g + innovator_image_list[i].image.color.b) < 2) {
					button_text_list[i].text.color = new Color(1f, 1f, 1f);
				} else {
					button_text_list[i].text.color = new Color(0.1f, 0.1f, 0.1f);
				}
			}
		}

		/// <summary>
		/// Saves widget m's position, values, led and settings into temp_pos and temp, then zeroes
		/// that slot in the current arrays and in the original position, value and led arrays
		/// (settings has no original copy here). The zero width it leaves is how LayerBack and
		/// LayerForward find the slot afterwards.
		/// </summary>
		public void CopyTemp(RallaNixMap map, int m) {
			RallaNixMapValues values = map.GetMapValues();
			temp_pos[0] = values.positions[m, 0];
			temp_pos[1] = values.positions[m, 1];
			temp_pos[2] = values.positions[m, 2];
			temp_pos[3] = values.positions[m, 3];

			temp[0] = values.values[m, 0];
			temp[1] = values.values[m, 1];
			temp[2] = values.values[m, 2];
			temp[3] = values.values[m, 3];
			temp[4] = values.values[m, 4];
			temp[5] = values.values[m, 5];
			temp[6] = values.values[m, 6];
			temp[7] = values.led[m, 0];
			temp[8] = values.led[m, 1];
			temp[9] = values.led[m, 2];
			temp[10] = values.settings[m, 0];
			temp[11] = values.settings[m, 1];
			temp[12] = values.settings[m, 2];
			temp[13] = values.settings[m, 3];
			temp[14] = values.settings[m, 4];

			values.positions[m, 0] = 0;
			values.positions[m, 1] = 0;
			values.positions[m, 2] = 0;
			values.positions[m, 3] = 0;
			values.positions_original[m, 0] = 0;
			values.positions_original[m, 1] = 0;
			values.positions_original[m, 2] = 0;
			values.positions_original[m, 3] = 0;
			values.values[m, 0] = 0;
			values.values[m, 1] = 0;
			values.values[m, 2] = 0;
			values.values[m, 3] = 0;
			values.values[m, 4] = 0;
			values.values[m, 5] = 0;
			values.values[m, 6] = 0;
			values.values_original[m, 0] = 0;
			values.values_original[m, 1] = 0;
			values.values_original[m, 2] = 0;
			values.values_original[m, 3] = 0;
			values.values_original[m, 4] = 0;
			values.values_original[m, 5] = 0;
			values.values_original[m, 6] = 0;
			values.led[m, 0] = 0;
			values.led[m, 1] = 0;
			values.led[m, 2] = 0;
			values.led_original[m, 0] = 0;
			values.led_original[m, 1] = 0;
			values.led_original[m, 2] = 0;
			values.settings[m, 0] = 0;
			values.settings[m, 1] = 0;
			values.settings[m, 2] = 0;
			values.settings[m, 3] = 0;
			values.settings[m, 4] = 0;
		}

		/// <summary>
		/// Sends each selected widget to the back. It is lifted out with CopyTemp, later rows shift
		/// down one slot to fill the gap, and it is written into the last slot. Since every later
		/// button is placed at sibling 0, the last slot is drawn behind the others. With 5 rows and
		/// slot 1 selected, rows 2, 3 and 4 move to 1, 2 and 3, and the saved widget goes to 4.
		/// </summary>
		public void LayerBack() {
			if (mapper.GetOverlayList().GetCurrentMap() != null) {
				RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
				List<int> selected = map.GetSelectList();
				if (selected != null) {
					if (selected.Count > 0) {
						for (int j = 0; j < selected.Count; j++) {
							RallaNixMapValues values = map.GetMapValues();
							CopyTemp(map, selected[j]);
							// Scans from the end for a row with zero width; the slot CopyTemp just
							// emptied always has width zero, so the scan stops there at the
							// latest.
							int i = values.positions.GetLength(0) - 1;
							while (values.positions[i, 2] != 0) {
								i--;
							}
							// Ascending order reads row m + 1 before the next step overwrites it.
							for (int m = i; m < (values.positions.GetLength(0) - 1); m++) {
								values.positions[m, 0] = values.positions[m + 1, 0];
								values.positions[m, 1] = values.positions[m + 1, 1];
								values.positions[m, 2] = values.positions[m + 1, 2];
								values.positions[m, 3] = values.positions[m + 1, 3];

								values.values[m, 0] = values.values[m + 1, 0];
								values.values[m, 1] = values.values[m + 1, 1];
								values.values[m, 2] = values.values[m + 1, 2];
								values.values[m, 3] = values.values[m + 1, 3];
								values.values[m, 4] = values.values[m + 1, 4];
								values.values[m, 5] = values.values[m + 1, 5];
								values.values[m, 6] = values.values[m + 1, 6];
								values.led[m, 0] = values.led[m + 1, 0];
								values.led[m, 1] = values.led[m + 1, 1];
								values.led[m, 2] = values.led[m + 1, 2];
								values.settings[m, 0] = values.settings[m + 1, 0];
								values.settings[m, 1] = values.settings[m + 1, 1];
								values.settings[m, 2] = values.settings[m + 1, 2];
								values.settings[m, 3] = values.settings[m + 1, 3];
								values.settings[m, 4] = values.settings[m + 1, 4];
							}
							// The saved widget goes into the last slot. The *_original arrays are not
							// shifted: CopyTemp zeroed only the selected slot's rows.
							int k = values.positions.GetLength(0) - 1;
							values.positions[k, 0] = temp_pos[0];
							values.positions[k, 1] = temp_pos[1];
							values.positions[k, 2] = temp_pos[2];
							values.positions[k, 3] = temp_pos[3];

							values.values[k, 0] = temp[0];
							values.values[k, 1] = temp[1];
							values.values[k, 2] = temp[2];
							values.values[k, 3] = temp[3];
							values.values[k, 4] = temp[4];
							values.values[k, 5] = temp[5];
							values.values[k, 6] = temp[6];
							values.led[k, 0] = temp[7];
							values.led[k, 1] = temp[8];
							values.led[k, 2] = temp[9];
							values.settings[k, 0] = temp[10];
							values.settings[k, 1] = temp[11];
							values.settings[k, 2] = temp[12];
							values.settings[k, 3] = temp[13];
							values.settings[k, 4] = temp[14];
						}
					}
				}
				// After reordering, the selection is dropped, the rects are rebuilt from the new
				// row order, the layout is refreshed and the map is saved.
				map.ClearSelect();
				UpdateButtons();
				mapper.RefreshLayout();
				mapper.Save();
			}
		}

		/// <summary>
		/// Mirror of LayerBack. The widget moves to slot 0, which is drawn in front because every
		/// later button is sent to sibling 0, behind it.
		/// </summary>
		public void LayerForward() {
			if (mapper.GetOverlayList().GetCurrentMap() != null) {
				RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
				List<int> selected = map.GetSelectList();
				if (selected != null) {
					if (selected.Count > 0) {
						for (int j = 0; j < selected.Count; j++) {
							RallaNixMapValues values = map.GetMapValues();
							CopyTemp(map, selected[j]);
							// Finds the emptied slot from the front; CopyTemp's zero width makes
							// the scan stop at or before the selected slot.
							int i = 0;
							while (values.positions[i, 2] != 0) {
								i++;
							}
							// Descending order copies row m into m + 1 before row m - 1 overwrites
							// m. With slot 3 selected, rows 2, 1 and 0 move to 3, 2 and 1, and the
							// saved widget goes to 0.
							for (int m = i - 1; m >= 0; m--) {
								values.positions[m + 1, 0] = values.positions[m, 0];
								values.positions[m + 1, 1] = values.positions[m, 1];
								values.positions[m + 1, 2] = values.positions[m, 2];
								values.positions[m + 1, 3] = values.positions[m, 3];

								values.values[m + 1, 0] = values.values[m, 0];
								values.values[m + 1, 1] = values.values[m, 1];
								values.values[m + 1, 2] = values.values[m, 2];
								values.values[m + 1, 3] = values.values[m, 3];
								values.values[m + 1, 4] = values.values[m, 4];
								values.values[m + 1, 5] = values.values[m, 5];
								values.values[m + 1, 6] = values.values[m, 6];
								values.led[m + 1, 0] = values.led[m, 0];
								values.led[m + 1, 1] = values.led[m, 1];
								values.led[m + 1, 2] = values.led[m, 2];
								values.settings[m + 1, 0] = values.settings[m, 0];
								values.settings[m + 1, 1] = values.settings[m, 1];
								values.settings[m + 1, 2] = values.settings[m, 2];
								values.settings[m + 1, 3] = values.settings[m, 3];
								values.settings[m + 1, 4] = values.settings[m, 4];
							}
							int k = 0;
							values.positions[k, 0] = temp_pos[0];
							values.positions[k, 1] = temp_pos[1];
							values.positions[k, 2] = temp_pos[2];
							values.positions[k, 3] = temp_pos[3];

							values.values[k, 0] = temp[0];
							values.values[k, 1] = temp[1];
							values.values[k, 2] = temp[2];
							values.values[k, 3] = temp[3];
							values.values[k, 4] = temp[4];
							values.values[k, 5] = temp[5];
							values.values[k, 6] = temp[6];
							values.led[k, 0] = temp[7];
							values.led[k, 1] = temp[8];
							values.led[k, 2] = temp[9];
							values.settings[k, 0] = temp[10];
							values.settings[k, 1] = temp[11];
							values.settings[k, 2] = temp[12];
							values.settings[k, 3] = temp[13];
							values.settings[k, 4] = temp[14];
						}
					}
				}
				map.ClearSelect();
				UpdateButtons();
				mapper.RefreshLayout();
				mapper.Save();
			}
		}

		public void SetUpdateText(string str) {
			send_update.button.GetComponentInChildren<Text>().text = str;
		}

		/// <summary>
		/// Shows a message over the overlay; non-empty text also shows the Clear and Reinstall
		/// buttons, and an empty string hides them.
		/// </summary>
		public void SetText(string str) {
			text.text.text = str;
			if (str.Equals(string.Empty)) {
				send_clear.button.gameObject.SetActive(false);
				send_update.button.gameObject.SetActive(false);
			} else {
				send_clear.button.gameObject.SetActive(true);
				send_update.button.gameObject.SetActive(true);
			}
		}

		public RectTransform GetRect() {
			return panel_image.rectTransform;
		}

		/// <summary>
		/// Flashes widgets for incoming MIDI. Note-type entries hold the flash while the note is on
		/// (countdown 10) and let it fade once it ends (countdown 1). CC entries get a short
		/// flash (countdown 5).
		/// </summary>
		public void SetMIDIButton(bool on, int aNote, int cc, int aChannel) {
			if (button_list != null) {
				RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
				if (map != null) {
					for (int i = 0; i < button_list.Count; i++) {
						// Buttons with no matching value row are skipped.
						if (i < map.GetMapValuesValues().GetLength(0)) {
							if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.CC_MIDI)) {
								// Note-like subtypes match on channel (column 2) and note (column
								// 3); other MIDI subtypes match the channel and compare the
								// controller number with column 3.
								if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CONTROL_NOTE)
									|| map.GetMapValuesValues()[i, 1] == 2
									|| map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIMidiControlType.CC_TOUCH_VALUE)) {
									if (map.GetMapValuesValues()[i, 2] == aChannel
										&& map.GetMapValuesValues()[i, 3] == aNote) {
										if (on) {
											button_list[i].countdown = 10;
										} else {
											button_list[i].countdown = 1;
										}
									}
								} else {
									if (map.GetMapValuesValues()[i, 2] == aChannel
										&& map.GetMapValuesValues()[i, 3] == cc) {
										button_list[i].countdown = 5;
									}
								}
							}
						}
						// Program-change rows compare column 2 with the note number only; the
						// channel is not checked.
						if (i < map.GetMapValuesValues().GetLength(0)) {
							if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.PROGRAM_CHANGE)
								&& map.GetMapValuesValues()[i, 2] == aNote) {
								if (on) {
									button_list[i].countdown = 10;
								} else {
									button_list[i].countdown = 1;
								}
							}
						}

					}
				}
			}
		}

		/// <summary>
		/// Recomputes the stored fractional rects of every widget's button, label and shape image
		/// from the map's positions, and repaints each shape's colour and sprite from its settings.
		/// Only the stored rects change here; SetTransform converts them to pixels.
		/// </summary>
		public void UpdateButtons() {
			RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
			for (int i = 0; i < button_list.Count; i++) {
				float overlay_scale = 241.5f;
				float pad = 0.5f;
				// The label rect is inset by pad (0.5 units) on every side and is given the
				// widget's lower edge, y + height, while the button is given its top edge to match
				// its top-left pivot. For a widget at 10, 20 sized 30 x 12, the label gets x =
				// 16.4 / 241.5 and y = 36.4 / 241.5.
				RallaNixUtil.SetRect(button_text_list[i].rect, (map.GetMapValues().positions[i, 0] + 5.9f + pad) / overlay_scale, (map.GetMapValues().positions[i, 1] + map.GetMapValues().positions[i, 3] + 4.9f - pad) / overlay_scale, (map.GetMapValues().positions[i, 2] - 2 * pad) / overlay_scale, (map.GetMapValues().positions[i, 3] - 2 * pad) / overlay_scale);
				RallaNixUtil.SetRect(button_list[i].rect, (map.GetMapValues().positions[i, 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[i, 1] + 4.9f) / overlay_scale, map.GetMapValues().positions[i, 2] / overlay_scale, map.GetMapValues().positions[i, 3] / overlay_scale);
				RallaNixUtil.SetRect(innovator_image_list[i].rect, (map.GetMapValues().positions[i, 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[i, 1] + map.GetMapValues().positions[i, 3] + 4.9f) / overlay_scale, map.GetMapValues().positions[i, 2] / overlay_scale, map.GetMapValues().positions[i, 3] / overlay_scale);
				// Settings columns 1 to 3 are red, green and blue bytes scaled to 0..1; column 0
				// picks a circle (1), a hex (2) or the plain image.
				innovator_image_list[i].image.color = new Color(map.GetMapValues().settings[i, 1] / 255f, map.GetMapValues().settings[i, 2] / 255f, map.GetMapValues().settings[i, 3] / 255f);
				if (map.GetMapValues().settings[i, 0] == 1) {
					innovator_image_list[i].image.overrideSprite = mapper.GetCircle();
				} else if (map.GetMapValues().settings[i, 0] == 2) {
					innovator_image_list[i].image.overrideSprite = mapper.GetHex();
				} else {
					innovator_image_list[i].image.overrideSprite = null;
				}
			}
		}

		/// <summary>
		/// Keeps a widget inside the 230 x 130 layout area, in layout units. Width and height are
		/// capped first, then the origin is clamped, then the far edge. For example, x = 220 with
		/// width 20 becomes x = 210. It also sets widget_moved, so the click that ends a drag keeps
		/// the current selection.
		/// </summary>
		public void CheckLimits(RallaNixMap map, int i) {
			widget_moved = true;
			if (map.GetMapValues().positions[i, 2] > 230) {
				map.GetMapValues().positions[i, 2] = 230;
			}
			if (map.GetMapValues().positions[i, 3] > 130) {
				map.GetMapValues().positions[i, 3] = 130;
			}
			if (map.GetMapValues().positions[i, 0] < 0) {
				map.GetMapValues().positions[i, 0] = 0;
			}
			// This check runs after the origin clamp, so a widget at the full width of 230 ends at
			// x = 0.
			if ((map.GetMapValues().positions[i, 0] + map.GetMapValues().positions[i, 2]) > 230) {
				map.GetMapValues().positions[i, 0] = 230 - map.GetMapValues().positions[i, 2];
			}
			if (map.GetMapValues().positions[i, 1] < 0) {
				map.GetMapValues().positions[i, 1] = 0;
			}
			if ((map.GetMapValues().positions[i, 1] + map.GetMapValues().positions[i, 3]) > 130) {
				map.GetMapValues().positions[i, 1] = 130 - map.GetMapValues().positions[i, 3];
			}
		}

		/// <summary>
		/// Handles layout editing in three stages: arrow-key nudges of the selection, then pointer
		/// drags that start, continue or end a move or resize, then the choice of cursor shape when
		/// nothing is being dragged. Each change snaps to grid, is clamped by CheckLimits and is
		/// pushed to the mapper's layout values. A drag saves the map when the mouse button is
		/// released.
		/// </summary>
		public void MoveButtons(RallaNixMap map, List<int> selected) {
			if (selected != null) {
				if (selected.Count > 0) {
					for (int s = 0; s < selected.Count; s++) {
						float overlay_scale = 241.5f;
						float pad = 0.5f;
						bool changed = false;
						// Left nudge: the cast truncates, so the widget snaps to the grid line
						// below. With grid 4 and x = 10, (10 - 4) / 4 = 1.5 becomes 1, giving x =
						// 4; from x = 8 it also gives 4.
						if (Input.GetKeyDown(KeyCode.LeftArrow) && map.GetMapValues().positions[selected[s], 0] / grid > 0) {
							map.GetMapValues().positions[selected[s], 0] = (int)((map.GetMapValues().positions[selected[s], 0] - grid) / grid) * grid;
							changed = true;

							CheckLimits(map, selected[s]);
						}
						// A right nudge is allowed only if the far edge stays within 230. With
						// grid 4 and x = 10, (14 / 4) truncates to 3, giving x = 12.
						if (Input.GetKeyDown(KeyCode.RightArrow) && (map.GetMapValues().positions[selected[s], 0] + map.GetMapValues().positions[selected[s], 2] + grid <= 230)) {
							map.GetMapValues().positions[selected[s], 0] = (int)((map.GetMapValues().positions[selected[s], 0] + grid) / grid) * grid;
							changed = true;

							CheckLimits(map, selected[s]);
						}
						// Up and down work the same way on y against the 130-unit height.
						if (Input.GetKeyDown(KeyCode.UpArrow) && map.GetMapValues().positions[selected[s], 1] / grid > 0) {
							map.GetMapValues().positions[selected[s], 1] = (int)((map.GetMapValues().positions[selected[s], 1] - grid) / grid) * grid;
							changed = true;

							CheckLimits(map, selected[s]);
						}
						if (Input.GetKeyDown(KeyCode.DownArrow) && (map.GetMapValues().positions[selected[s], 1] + map.GetMapValues().positions[selected[s], 3] + grid <= 130)) {
							map.GetMapValues().positions[selected[s], 1] = (int)((map.GetMapValues().positions[selected[s], 1] + grid) / grid) * grid;
							changed = true;

							CheckLimits(map, selected[s]);
						}
						if (changed) {
							// Only the moved widget's rects are rebuilt, not the whole list.
							mapper.SetLayoutValues();
							RallaNixUtil.SetRect(button_text_list[selected[s]].rect, (map.GetMapValues().positions[selected[s], 0] + 5.9f + pad) / overlay_scale, (map.GetMapValues().positions[selected[s], 1] + map.GetMapValues().positions[selected[s], 3] + 4.9f - pad) / overlay_scale, (map.GetMapValues().positions[selected[s], 2] - 2 * pad) / overlay_scale, (map.GetMapValues().positions[selected[s], 3] - 2 * pad) / overlay_scale);
							RallaNixUtil.SetRect(button_list[selected[s]].rect, (map.GetMapValues().positions[selected[s], 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[selected[s], 1] + 4.9f) / overlay_scale, map.GetMapValues().positions[selected[s], 2] / overlay_scale, map.GetMapValues().positions[selected[s], 3] / overlay_scale);
							RallaNixUtil.SetRect(innovator_image_list[selected[s]].rect, (map.GetMapValues().positions[selected[s], 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[selected[s], 1] + map.GetMapValues().positions[selected[s], 3] + 4.9f) / overlay_scale, map.GetMapValues().positions[selected[s], 2] / overlay_scale, map.GetMapValues().positions[selected[s], 3] / overlay_scale);
							mapper.RefreshLayout();
						}
					}
				}
			}

			// track is a bit set per button: 1 means move, 2 the left edge, 4 the top edge, 8 the
			// right edge and 16 the bottom edge, so a corner sets two edge bits. A nonzero track
			// means a drag is in progress.
			for (int i = 0; i < button_list.Count; i++) {
				if (button_list[i].track != 0) {
					// Releasing the mouse ends the drag and saves.
					if (Input.GetMouseButton(0) == false) {
						button_list[i].track = 0;
						mapper.SetLayoutValues();
						mapper.Save();
					} else {
						float overlay_scale = 241.5f;
						float pad = 0.5f;
						// Pointer motion since the last applied step, converted from pixels to
						// layout units: on a 1032-pixel-wide overlay, 45 pixels to the right is
						// 230 * 45 / 1032 ≈ 10 units.
						float dif_x = (230f * (Input.mousePosition.x - mouse_x) / overlay_image.rectTransform.sizeDelta.x);
						float dif_y = (130f * (Input.mousePosition.y - mouse_y) / overlay_image.rectTransform.sizeDelta.y);
						float x = (230f * (Input.mousePosition.x - overlay_image.rectTransform.position.x) / overlay_image.rectTransform.sizeDelta.x);
						float y = (130f * (Input.mousePosition.y - overlay_image.rectTransform.position.y) / overlay_image.rectTransform.sizeDelta.y);

						// Outside the 230 x 130 area the step is dropped and the reference follows
						// the pointer, so motion made out there is never applied.
						if (x < 0 || x > 230) {
							dif_x = 0;
							mouse_x = Input.mousePosition.x;
						}
						if (y < 0 || y > 130) {
							dif_y = 0;
							mouse_y = Input.mousePosition.y;
						}

						// Motion accumulates until it passes one grid step; then every selected
						// widget moves, is rounded to the grid and clamped, and the reference
						// resets. Screen y grows upward while layout y grows downward, hence the
						// minus on y.
						if (button_list[i].track == 1) {
							if (dif_x > grid || dif_x < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 0] = Mathf.Round((map.GetMapValues().positions[selected[j], 0] + dif_x) / grid) * grid;
									CheckLimits(map, selected[j]);
								}
								mouse_x = Input.mousePosition.x;
							}
							if (dif_y > grid || dif_y < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 1] = Mathf.Round((map.GetMapValues().positions[selected[j], 1] - dif_y) / grid) * grid;
									CheckLimits(map, selected[j]);
								}
								mouse_y = Input.mousePosition.y;
							}
						}

						//Left
						if ((button_list[i].track & 2) > 0) {
							// Left edge: the width shrinks by the motion and x follows it, so the
							// right edge stays put. If the width would fall below 8, it is held at
							// 8 and x is not moved.
							if (dif_x > grid || dif_x < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 2] = Mathf.Round((map.GetMapValues().positions[selected[j], 2] - dif_x) / grid) * grid;
									if (map.GetMapValues().positions[selected[j], 2] < 8) {
										map.GetMapValues().positions[selected[j], 2] = 8;
									} else {
										map.GetMapValues().positions[selected[j], 0] = Mathf.Round((map.GetMapValues().positions[selected[j], 0] + dif_x) / grid) * grid;
									}
									CheckLimits(map, selected[j]);
								}
								mouse_x = Input.mousePosition.x;
							}
						}

						if ((button_list[i].track & 4) > 0) {
							// Top edge: dragging up (positive dif_y) adds height and lowers y by
							// the same amount, keeping the bottom edge fixed.
							if (dif_y > grid || dif_y < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 3] = Mathf.Round((map.GetMapValues().positions[selected[j], 3] + dif_y) / grid) * grid;
									if (map.GetMapValues().positions[selected[j], 3] < 8) {
										map.GetMapValues().positions[selected[j], 3] = 8;
									} else {
										map.GetMapValues().positions[selected[j], 1] = Mathf.Round((map.GetMapValues().positions[selected[j], 1] - dif_y) / grid) * grid;
									}
									CheckLimits(map, selected[j]);
								}
								mouse_y = Input.mousePosition.y;
							}
						}


						//Right
						if ((button_list[i].track & 8) > 0) {
							// Right and bottom edges change only the size, with the same minimum
							// of 8.
							if (dif_x > grid || dif_x < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 2] = Mathf.Round((map.GetMapValues().positions[selected[j], 2] + dif_x) / grid) * grid;
									if (map.GetMapValues().positions[selected[j], 2] < 8) {
										map.GetMapValues().positions[selected[j], 2] = 8;
									}
									CheckLimits(map, selected[j]);
								}
								mouse_x = Input.mousePosition.x;
							}
						}


						if ((button_list[i].track & 16) > 0) {
							if (dif_y > grid || dif_y < (-1 * grid)) {
								for (int j = 0; j < selected.Count; j++) {
									map.GetMapValues().positions[selected[j], 3] = Mathf.Round((map.GetMapValues().positions[selected[j], 3] - dif_y) / grid) * grid;
									if (map.GetMapValues().positions[selected[j], 3] < 8) {
										map.GetMapValues().positions[selected[j], 3] = 8;
									}
									CheckLimits(map, selected[j]);
								}
								mouse_y = Input.mousePosition.y;
							}
						}

						// Layout values and rects are updated every frame of the drag, even when
						// no step was applied.
						mapper.SetLayoutValues();
						for (int j = 0; j < selected.Count; j++) {
							RallaNixUtil.SetRect(button_text_list[selected[j]].rect, (map.GetMapValues().positions[selected[j], 0] + 5.9f + pad) / overlay_scale, (map.GetMapValues().positions[selected[j], 1] + map.GetMapValues().positions[selected[j], 3] + 4.9f - pad) / overlay_scale, (map.GetMapValues().positions[selected[j], 2] - 2 * pad) / overlay_scale, (map.GetMapValues().positions[selected[j], 3] - 2 * pad) / overlay_scale);
							RallaNixUtil.SetRect(button_list[selected[j]].rect, (map.GetMapValues().positions[selected[j], 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[selected[j], 1] + 4.9f) / overlay_scale, map.GetMapValues().positions[selected[j], 2] / overlay_scale, map.GetMapValues().positions[selected[j], 3] / overlay_scale);
							RallaNixUtil.SetRect(innovator_image_list[selected[j]].rect, (map.GetMapValues().positions[selected[j], 0] + 5.9f) / overlay_scale, (map.GetMapValues().positions[selected[j], 1] + map.GetMapValues().positions[selected[j], 3] + 4.9f) / overlay_scale, map.GetMapValues().positions[selected[j], 2] / overlay_scale, map.GetMapValues().positions[selected[j], 3] / overlay_scale);
						}
					}
					mapper.RefreshLayout();
				}

				// A mouse-down over a widget decides what the drag will do from where inside the
				// widget the press lands.
				if (RectTransformUtility.RectangleContainsScreenPoint(button_list[i].button.GetComponent<RectTransform>(), Input.mousePosition)) {
					if (Input.GetMouseButtonDown(0)) {
						mouse_x = Input.mousePosition.x;
						mouse_y = Input.mousePosition.y;
						// Edge band in pixels: (int)(panel width / 200) + 1, so a 1280-pixel panel
						// gives 7. A press within the band at the left or right sets 2 or 8, near
						// the top adds 4, near the bottom (a band twice as wide) adds 16, and the
						// middle sets 1. With the top-left pivot, the rect's position is its
						// top-left corner.
						float border = (int)(panel_image.rectTransform.sizeDelta.x / 200) + 1;
						RectTransform r = button_list[i].button.GetComponent<RectTransform>();
						button_list[i].track = 0;
						if (r != null) {
							if (mouse_x < (r.position.x + border)) {
								button_list[i].track = 2;
							} else if (mouse_x > (r.position.x + r.sizeDelta.x - border)) {
								button_list[i].track = 8;
							}
							if (mouse_y > (r.position.y - border)) {
								button_list[i].track += 4;
							} else if (mouse_y < (r.position.y - r.sizeDelta.y + 2 * border)) {
								button_list[i].track += 16;
							}
							if (button_list[i].track == 0) {
								button_list[i].track = 1;
							}
						}
						select_moved = true;
						List<int> temp_list = new List<int>();
						// Pressing an already selected widget, or holding Ctrl or Command, keeps
						// the current selection and adds this widget; otherwise it becomes the
						// only selection.
						if (selected.Contains(i) || Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
							for (int j = 0; j < selected.Count; j++) {
								temp_list.Add(selected[j]);
							}
						}
						if (!temp_list.Contains(i)) {
							temp_list.Add(i);
						}
						mapper.SelectWidgets(temp_list);
						// Only the first widget under the pointer, in list order, takes the press.
						break;
					}
				}
			}

			// While any drag is live, the cursor is left as it is.
			for (int i = 0; i < button_list.Count; i++) {
				if (button_list[i].track != 0) {
					return;
				}
			}


			// Picks a resize cursor from the same edge bands used for a press: the diagonal
			// corners first, then the left or right band, then the top or bottom band, and the
			// default cursor in the middle of a widget or off every widget.
			for (int i = 0; i < button_list.Count; i++) {
				if (RectTransformUtility.RectangleContainsScreenPoint(button_list[i].button.GetComponent<RectTransform>(), Input.mousePosition)) {
					float pointer_x = Input.mousePosition.x;
					float pointer_y = Input.mousePosition.y;
					float border = (int)(panel_image.rectTransform.sizeDelta.x / 200) + 1;
					RectTransform r = button_list[i].button.GetComponent<RectTransform>();
					//Arrows Nw-SE
					if (((pointer_x < (r.position.x + border)) && (pointer_y > (r.position.y - border))) || ((pointer_x > (r.position.x + r.sizeDelta.x - border)) && (pointer_y < (r.position.y - r.sizeDelta.y + 2 * border)))) {
						Cursor.SetCursor(mapper.GetSECursor(), new Vector2(16, 16), CursorMode.Auto);
						return;
					}
					//Arrows SW-NE
					if (((pointer_x < (r.position.x + border)) && (pointer_y < (r.position.y - r.sizeDelta.y + 2 * border))) || ((pointer_x > (r.position.x + r.sizeDelta.x - border)) && (pointer_y > (r.position.y - border)))) {
						Cursor.SetCursor(mapper.GetNECursor(), new Vector2(16, 16), CursorMode.Auto);
						return;
					}
					//Arrows E-W
					if ((pointer_x < (r.position.x + border)) || (pointer_x > (r.position.x + r.sizeDelta.x - border))) {
						Cursor.SetCursor(mapper.GetECursor(), new Vector2(16, 16), CursorMode.Auto);
						return;
					}
					//Arrows S-N
					if ((pointer_y < (r.position.y - r.sizeDelta.y + 2 * border)) || (pointer_y > (r.position.y - border))) {
						Cursor.SetCursor(mapper.GetNCursor(), new Vector2(16, 16), CursorMode.Auto);
						return;
					}
					Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
					return;
				}
			}
			Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
		}

		/// <summary>
		/// Runs once per update. It first hides all hover frames and updates flashes: MIDI
		/// countdowns below 10 tick down and clear at 0, while key and gamepad widgets stay lit as
		/// long as their key or button is held. In Innovator's layout mode it then runs MoveButtons
		/// with moving set. Last, it finds the widget under the pointer and shows its overlay
		/// graphic (Video Editing, Drum Pad) or a hover frame, hiding the graphics of unselected
		/// widgets otherwise.
		/// </summary>
		public void CheckButtons(Vector3 mouse_point) {

			if (button_list != null) {
				RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
				if (map != null) {
					for (int i = 0; i < button_list.Count; i++) {
						hover_top[i].gameObject.SetActive(false);
						hover_left[i].gameObject.SetActive(false);
						hover_right[i].gameObject.SetActive(false);
						hover_bottom[i].gameObject.SetActive(false);

						if (i < map.GetMapValuesValues().GetLength(0)) {
							// A countdown of 10 holds the grey flash for a held note or key;
							// values 1 to 9 drop by one per call, so a CC flash of 5 is cleared on
							// the fifth call and a note-off value of 1 on the next.
							if (button_list[i].countdown > 0) {
								if (button_list[i].countdown < 10) {
									button_list[i].countdown--;
								}
								if (button_list[i].countdown <= 0) {
									SetColor(new Color(0, 0, 0, 0), i);
									button_list[i].countdown = 0;
								} else {
									SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f), i);
								}
							}
							if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.KEYBOARD)) {
								if (map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.KEYSTROKE)
									|| map.GetMapValuesValues()[i, 1] == 3
									|| map.GetMapValuesValues()[i, 1] == 1
									|| map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.CCW)
									|| map.GetMapValuesValues()[i, 1] == 9
									|| map.GetMapValuesValues()[i, 1] == 8
									|| map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.RIGHT)
									|| map.GetMapValuesValues()[i, 1] == ((byte)RallaNixMap.UIKeyboardType.DOWN)) {
									// Key state is read through columns 0, 4 and 8 of the key
									// table, cast to KeyCode.
									byte keyboard_index = 0; //defaults to QWERTY
									if (mapper.KeyboardLayout() == 1) {
										keyboard_index = 4; //AZERTY
									}
									if (mapper.KeyboardLayout() == 2) {
										keyboard_index = 8; //Dvorak
									}

									if (mapper.WinKeyboard()) {
										// A press lights the widget and sets 10, which the
										// countdown above never decrements; a release clears it at
										// once.
										if (button_list[i].countdown == 0 && (Input.GetKey((KeyCode)RallaNixKeyMap.map_win[map.GetMapValuesValues()[i, 2], keyboard_index]))) {
											SetColor(new Color(1, 1, 1, 0.5f), i);
											button_list[i].countdown = 10;
										} else if (button_list[i].countdown > 0 && (!Input.GetKey((KeyCode)RallaNixKeyMap.map_win[map.GetMapValuesValues()[i, 2], keyboard_index]))) {
											SetColor(new Color(0, 0, 0, 0), i);
											button_list[i].countdown = 0;
										}
									} else {
										if (button_list[i].countdown == 0 && (Input.GetKey((KeyCode)RallaNixKeyMap.map_mac[map.GetMapValuesValues()[i, 2], keyboard_index]))) {
											SetColor(new Color(1, 1, 1, 0.5f), i);
											button_list[i].countdown = 10;
										} else if (button_list[i].countdown > 0 && (!Input.GetKey((KeyCode)RallaNixKeyMap.map_mac[map.GetMapValuesValues()[i, 2], keyboard_index]))) {
											SetColor(new Color(0, 0, 0, 0), i);
											button_list[i].countdown = 0;
										}
									}
								}
							}
							// Gamepad column 2 is an offset from JoystickButton0.
							if (map.GetMapValuesValues()[i, 0] == ((byte)RallaNixMap.MapValueTypeUI.GAMEPAD)) {
								if (button_list[i].countdown == 0 && (Input.GetKey(KeyCode.JoystickButton0 + map.GetMapValuesValues()[i, 2]))) {
									SetColor(new Color(1, 1, 1, 0.5f), i);
									button_list[i].countdown = 10;
								} else if (button_list[i].countdown > 0 && (!Input.GetKey(KeyCode.JoystickButton0 + map.GetMapValuesValues()[i, 2]))) {
									SetColor(new Color(0, 0, 0, 0), i);
									button_list[i].countdown = 0;
								}
							}
						}
					}
				}
				if (map != null) {
					List<int> selected = map.GetSelectList();
					if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Innovator's") && mapper.IsLayoutMode()) {
						moving = true;
						MoveButtons(map, selected);
						moving = false;
					}
					for (int i = 0; i < button_list.Count; i++) {
						int ii = i;
						// Drum Pad buttons are not sent to sibling 0, so later ones are drawn in
						// front, and walking the list backwards tests the front-most first. On
						// other overlays the first button is in front, so the list is walked
						// forward.
						if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Drum Pad")) {
							ii = button_list.Count - 1 - i;
						}
						if (RectTransformUtility.RectangleContainsScreenPoint(button_list[ii].button.GetComponent<RectTransform>(), Input.mousePosition)) {
							// A Video Editing widget in 48..63 shows its graphic at 0.7 alpha
							// instead of a frame, unless it is already selected and shown fully
							// opaque by SetWidget; graphics of other unselected widgets are
							// hidden.
							if (i >= START_VIDEO && i < STOP_VIDEO && mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Video Editing")) {
								hover_top[ii].gameObject.SetActive(false);
								hover_left[ii].gameObject.SetActive(false);
								hover_right[ii].gameObject.SetActive(false);
								hover_bottom[ii].gameObject.SetActive(false);

								for (int j = 0; j < video_image_list.Count; j++) {
									if (i - START_VIDEO != j && (!selected.Contains(j + START_VIDEO))) {
										video_image_list[j].image.gameObject.SetActive(false);
									}
								}
								if (!selected.Contains(i)) {
									video_image_list[i - START_VIDEO].image.color = new Color(1, 1, 1, 0.7f);
									video_image_list[i - START_VIDEO].image.gameObject.SetActive(true);
								}
								return;
							}
							// The same for Drum Pad widgets 8..20, using the reversed index.
							if (ii >= START_DRUMS && ii < STOP_DRUMS && mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Drum Pad")) {
								hover_top[ii].gameObject.SetActive(false);
								hover_left[ii].gameObject.SetActive(false);
								hover_right[ii].gameObject.SetActive(false);
								hover_bottom[ii].gameObject.SetActive(false);

								for (int j = 0; j < drum_image_list.Count; j++) {
									if (ii - START_DRUMS != j && (!selected.Contains(j + START_DRUMS))) {
										drum_image_list[j].image.gameObject.SetActive(false);
									}
								}
								if (!selected.Contains(ii)) {
									drum_image_list[ii - START_DRUMS].image.color = new Color(1, 1, 1, 0.7f);
									drum_image_list[ii - START_DRUMS].image.gameObject.SetActive(true);
								}
								return;
							}
							for (int j = 0; j < video_image_list.Count; j++) {
								if (!selected.Contains(j + START_VIDEO)) {
									video_image_list[j].image.gameObject.SetActive(false);
								}
							}
							for (int j = 0; j < drum_image_list.Count; j++) {
								if (!selected.Contains(j + START_DRUMS)) {
									drum_image_list[j].image.gameObject.SetActive(false);
								}
							}
							// Hover frames are thinner than the press band: (int)(width / 400) +
							// 1, so 4 pixels on a 1280-pixel panel.
							float border = (int)(panel_image.rectTransform.sizeDelta.x / 400) + 1;
							float x = button_list[ii].button.GetComponent<RectTransform>().localPosition.x;
							float y = button_list[ii].button.GetComponent<RectTransform>().localPosition.y;
							float width = button_list[ii].button.GetComponent<RectTransform>().sizeDelta.x;
							float height = button_list[ii].button.GetComponent<RectTransform>().sizeDelta.y;

							hover_top[ii].gameObject.SetActive(true);
							hover_left[ii].gameObject.SetActive(true);
							hover_right[ii].gameObject.SetActive(true);
							hover_bottom[ii].gameObject.SetActive(true);

							// Four quads around the button's local rect; with the top-left pivot,
							// localPosition.y is the top edge. For x = 100, y = 200, a 50 x 30
							// button and border 4: the top quad is at 96, 200 sized 58 x 4; the
							// left and right quads are at 96 and 150 from y 170, each 4 x 30; the
							// bottom quad is at 96, 166 sized 58 x 4.
							RallaNixUtil.SetTransform(hover_top[ii], x - border, y, width + 2 * border, border);
							RallaNixUtil.SetTransform(hover_left[ii], x - border, y - height, border, height);
							RallaNixUtil.SetTransform(hover_right[ii], x + width, y - height, border, height);
							RallaNixUtil.SetTransform(hover_bottom[ii], x - border, y - border - height, width + 2 * border, border);
							return;
						}
					}
					// Nothing is under the pointer: hide the graphics of every unselected video
					// and drum widget.
					for (int i = 0; i < video_image_list.Count; i++) {
						if (!selected.Contains(i + START_VIDEO)) {
							video_image_list[i].image.gameObject.SetActive(false);
						}
					}
					for (int i = 0; i < drum_image_list.Count; i++) {
						if (!selected.Contains(i + START_DRUMS)) {
							drum_image_list[i].image.gameObject.SetActive(false);
						}
					}
				}
			}
		}

		public void SetNoOverlay(bool active) {
		}

		/// <summary>
		/// Rebuilds the widget layer for a new overlay. It swaps the sprite, destroys and recreates
		/// the innovator, text and button parents, and recolours the frames. It then creates one
		/// button per row of the current map's positions, with a label for each row the overlay's
		/// value table also covers. Labels get their text at once through SetMapValue, while pixel
		/// layout waits for SetTransform. Without a current map, no widgets are made.
		/// </summary>
		public void SwitchOverlay(RallaNixOverlay overlay) {

			// overrideSprite replaces the shown sprite without changing the image's own sprite.
			overlay_image.overrideSprite = overlay.GetOverlaySprite();
			// The SetBG background is kept only for Innovator's.
			if (!overlay.GetOverlayLabel().Equals("Innovator's")) {
				background_image.color = Color.clear;
			}
			if (buttons_parent != null) {
				GameObject.Destroy(buttons_parent);
			}
			if (innovator_parent != null) {
				GameObject.Destroy(innovator_parent);
			}
			if (text_parent != null) {
				GameObject.Destroy(text_parent);
			}
			// The lists are emptied along with their parents, so indices restart at 0 in step with
			// the new rows.
			button_list.Clear();
			button_text_list.Clear();
			innovator_image_list.Clear();

			text_parent = new GameObject("Buttons Parent");
			text_parent.AddComponent<RectTransform>();
			text_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			text_parent.transform.SetParent(overlay_image.transform);

			// Created after the text parent, so the buttons are later siblings and draw above the
			// labels.
			buttons_parent = new GameObject("Buttons Parent");
			buttons_parent.AddComponent<RectTransform>();
			buttons_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			buttons_parent.transform.SetParent(overlay_image.transform);

			innovator_parent = new GameObject("Innovator Parent");
			innovator_parent.AddComponent<RectTransform>();
			innovator_parent.GetComponent<RectTransform>().pivot = new Vector2(0, 0);
			innovator_parent.transform.SetParent(overlay_image.transform);
			// Moved to index 0, so the shape images draw behind everything else on the overlay.
			innovator_parent.transform.SetSiblingIndex(0);

			// Drum Pad, Gaming and Piano use light blue frames with hover at 0.6 alpha; all other
			// overlays use yellow with hover at 0.5.
			if (overlay.GetOverlayLabel().Equals("Drum Pad") || overlay.GetOverlayLabel().Equals("Gaming") || overlay.GetOverlayLabel().Equals("Piano")) {
				for (int i = 0; i < (10 * 8); i++) {
					highlight_top[i].color = new Color(0.5f, 0.5f, 1f);
					highlight_left[i].color = new Color(0.5f, 0.5f, 1f);
					highlight_right[i].color = new Color(0.5f, 0.5f, 1f);
					highlight_bottom[i].color = new Color(0.5f, 0.5f, 1f);
					hover_top[i].color = new Color(0.5f, 0.5f, 1f, 0.6f);
					hover_left[i].color = new Color(0.5f, 0.5f, 1f, 0.6f);
					hover_right[i].color = new Color(0.5f, 0.5f, 1f, 0.6f);
					hover_bottom[i].color = new Color(0.5f, 0.5f, 1f, 0.6f);
				}
			} else {
				for (int i = 0; i < (10 * 8); i++) {
					highlight_top[i].color = Color.yellow;
					highlight_left[i].color = Color.yellow;
					highlight_right[i].color = Color.yellow;
					highlight_bottom[i].color = Color.yellow;
					hover_top[i].color = new Color(1f, 1f, 0f, 0.5f);
					hover_left[i].color = new Color(1f, 1f, 0f, 0.5f);
					hover_right[i].color = new Color(1f, 1f, 0f, 0.5f);
					hover_bottom[i].color = new Color(1f, 1f, 0f, 0.5f);
				}
			}

			float[,] positions = null;
			byte[,] settings = null;
			if (mapper.GetOverlayList().GetCurrentMap() != null) {
				positions = mapper.GetOverlayList().GetCurrentMap().GetMapValues().positions;
				settings = mapper.GetOverlayList().GetCurrentMap().GetMapValues().settings;
			}
			if (positions != null) {
				for (int i = 0; i < positions.GetLength(0); i++) {
					float overlay_scale = 241.5f;
					// button_index copies i for the click listener: the for loop has one shared i,
					// so without the copy the delegate would see its final value.
					int button_index = i;
					float pad = 0.5f;
					if (overlay.GetOverlayLabel().Equals("Innovator's")) {
						// settings is set whenever positions is, since both come from the same
						// map.
						innovator_image_list.Add(new NorsanexImage(innovator_parent, "Image", new Color(settings[i, 1] / 255f, settings[i, 2] / 255f, settings[i, 3] / 255f)));
						if (settings[i, 0] == 1) {
							innovator_image_list[i].image.overrideSprite = mapper.GetCircle();
						} else if (settings[i, 0] == 2) {
							innovator_image_list[i].image.overrideSprite = mapper.GetHex();
						} else {
							innovator_image_list[i].image.overrideSprite = null;
						}

						RallaNixUtil.SetRect(innovator_image_list[i].rect, (positions[i, 0] + 5.9f) / overlay_scale, (positions[i, 1] + positions[i, 3] + 4.9f) / overlay_scale, positions[i, 2] / overlay_scale, positions[i, 3] / overlay_scale);
						// Each new image goes to index 0, so among the shapes row 0 ends up drawn
						// in front.
						innovator_image_list[i].image.gameObject.transform.SetSiblingIndex(0);
					}
					// Labels exist only for rows the overlay's value table also has, so
					// button_text_list can be shorter than button_list.
					if (i < overlay.GetOverlayValues().values.GetLength(0) && mapper.GetOverlayList().GetCurrentMap() != null) {
						RallaNixMap map = mapper.GetOverlayList().GetCurrentMap();
						button_text_list.Add(new NorsanexText(text_parent, "" + map.GetMapValuesValues()[i, 2], book_font, FONT_SCALE_SMALL));
						if (overlay.GetOverlayLabel().Equals("Art")) {
							// Art labels fill the widget with no pad.
							RallaNixUtil.SetRect(button_text_list[i].rect, (positions[i, 0] + 5.9f) / overlay_scale, (positions[i, 1] + positions[i, 3] + 4.9f) / overlay_scale, positions[i, 2] / overlay_scale, positions[i, 3] / overlay_scale);
						} else {
							RallaNixUtil.SetRect(button_text_list[i].rect, (positions[i, 0] + 5.9f + pad) / overlay_scale, (positions[i, 1] + positions[i, 3] + 4.9f - pad) / overlay_scale, (positions[i, 2] - 2 * pad) / overlay_scale, (positions[i, 3] - 2 * pad) / overlay_scale);
						}

						SetMapValue(i);
					}
					// Buttons use the widget prefab with a top-left pivot, so their stored y
					// fraction is the widget's top edge.
					button_list.Add(new NorsanexButton(buttons_parent, "Widget Button " + i, mapper.button_widget_prefab));
					button_list[i].button.GetComponent<RectTransform>().pivot = new Vector2(0, 1);
					RallaNixUtil.SetRect(button_list[i].rect, (positions[i, 0] + 5.9f) / overlay_scale, (positions[i, 1] + 4.9f) / overlay_scale, positions[i, 2] / overlay_scale, positions[i, 3] / overlay_scale);
					// Except on Drum Pad, each new button goes to sibling 0, behind the earlier
					// ones, so row 0 is in front; Drum Pad keeps creation order, with the last row
					// in front.
					if (!overlay.GetOverlayLabel().Equals("Drum Pad")) {
						button_list[i].button.gameObject.transform.SetSiblingIndex(0);
					}
					button_list[i].button.onClick.AddListener(delegate {
						List<int> selected = mapper.GetOverlayList().GetCurrentMap().GetSelectList();
						List<int> temp_list = new List<int>();
						
						if (selected != null) {
							// After a drag (widget_moved) or with Ctrl or Command held, the click
							// adds this widget to the current selection and resets widget_moved;
							// otherwise this widget becomes the only selection.
							if (widget_moved || Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand) || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
								widget_moved = false;
								for (int m = 0; m < selected.Count; m++) {
									temp_list.Add(selected[m]);
								}
							}
						}
						if (!temp_list.Contains(button_index)) {
							temp_list.Add(button_index);
						}
						mapper.SelectWidgets(temp_list);
					});

				}
			}
			if (overlay.GetOverlayLabel().Equals("Art")) {
				art_overlay_button.button.gameObject.SetActive(true);
			}else {
				art_overlay_button.button.gameObject.SetActive(false);
			}
			// Keeps the Art link button in front of the newly created parents.
			art_overlay_button.button.gameObject.transform.SetAsLastSibling();
		}

		/// <summary>
		/// Shows a sprite in the background image at half alpha; SwitchOverlay clears it whenever
		/// the overlay is not Innovator's.
		/// </summary>
		public void SetBG(Sprite sprite) {
			background_image.overrideSprite = sprite;
			background_image.color = new Color(1, 1, 1, 0.5f);
		}

		/// <summary>
		/// Redraws selection marks for the given widget indices. Everything is hidden first, then
		/// each selected widget shows either its fully opaque overlay graphic (Video Editing
		/// 48..63, Drum Pad 8..20) or a highlight frame built from its button's current pixel rect.
		/// A null or empty list hides all marks. Indices must be valid for button_list and below
		/// 80.
		/// </summary>
		public void SetWidget(List<int> selected) {
			for (int i = 0; i < video_image_list.Count; i++) {
				video_image_list[i].image.gameObject.SetActive(false);
			}
			for (int i = 0; i < drum_image_list.Count; i++) {
				drum_image_list[i].image.gameObject.SetActive(false);
			}
			for (int i = 0; i < (10 * 8); i++) {
				highlight_top[i].gameObject.SetActive(false);
				highlight_left[i].gameObject.SetActive(false);
				highlight_right[i].gameObject.SetActive(false);
				highlight_bottom[i].gameObject.SetActive(false);
			}
			if (selected != null) {
				if (selected.Count > 0) {
					for (int i = 0; i < selected.Count; i++) {
						if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Video Editing") && selected[i] >= START_VIDEO && selected[i] < STOP_VIDEO) {
							video_image_list[selected[i] - START_VIDEO].image.color = new Color(1, 1, 1, 1);
							video_image_list[selected[i] - START_VIDEO].image.gameObject.SetActive(true);
							highlight_top[selected[i]].gameObject.SetActive(false);
							highlight_left[selected[i]].gameObject.SetActive(false);
							highlight_right[selected[i]].gameObject.SetActive(false);
							highlight_bottom[selected[i]].gameObject.SetActive(false);
						} else if (mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Drum Pad") && selected[i] >= START_DRUMS && selected[i] < STOP_DRUMS) {
							drum_image_list[selected[i] - START_DRUMS].image.color = new Color(1, 1, 1, 1);
							drum_image_list[selected[i] - START_DRUMS].image.gameObject.SetActive(true);
							highlight_top[selected[i]].gameObject.SetActive(false);
							highlight_left[selected[i]].gameObject.SetActive(false);
							highlight_right[selected[i]].gameObject.SetActive(false);
							highlight_bottom[selected[i]].gameObject.SetActive(false);
						} else {
							// The same geometry and border as the hover frames in CheckButtons.
							float border = (int)(panel_image.rectTransform.sizeDelta.x / 400) + 1;
							float x = button_list[selected[i]].button.GetComponent<RectTransform>().localPosition.x;
							float y = button_list[selected[i]].button.GetComponent<RectTransform>().localPosition.y;
							float width = button_list[selected[i]].button.GetComponent<RectTransform>().sizeDelta.x;
							float height = button_list[selected[i]].button.GetComponent<RectTransform>().sizeDelta.y;
							highlight_top[selected[i]].gameObject.SetActive(true);
							highlight_left[selected[i]].gameObject.SetActive(true);
							highlight_right[selected[i]].gameObject.SetActive(true);
							highlight_bottom[selected[i]].gameObject.SetActive(true);
							RallaNixUtil.SetTransform(highlight_top[selected[i]], x - border, y, width + 2 * border, border);
							RallaNixUtil.SetTransform(highlight_left[selected[i]], x - border, y - height, border, height);
							RallaNixUtil.SetTransform(highlight_right[selected[i]], x + width, y - height, border, height);
							RallaNixUtil.SetTransform(highlight_bottom[selected[i]], x - border, y - border - height, width + 2 * border, border);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets both the normal and the highlighted colour, so a flash still shows while the
		/// pointer is over the button; indices out of range are ignored.
		/// </summary>
		public void SetColor(Color c, int i) {
			if (i >= 0 && i < button_list.Count) {
				Button button = button_list[i].button;
				ColorBlock colorblock = button.colors;
				colorblock.normalColor = c;
				colorblock.highlightedColor = c;
				button.colors = colorblock;
			}
		}
	}
}

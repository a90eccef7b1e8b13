/*
 * Builds and lays out the top bar of the mapper's screen. The bar is a gray panel holding a logo
 * text, a menu toggle button, a hidden edit button, a send button and a pair of Layout/Map mode
 * buttons, each wired to a method on the RallaNixMapper passed in. The constructor creates the
 * widgets once and stores their proportions in each widget's rect. SetTransform must then be
 * called with the real pixel size to turn those proportions into sizes, positions, font sizes and
 * labels, and it re-reads mapper state to pick the send label, the mode colors and whether the
 * mode buttons show. The other methods let the mapper toggle visibility, the send button's color
 * and the menu icon between layouts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	public class RallaNixTopPanel {
		private Image panel_image; // Gray background
		private NorsanexText logo_text;
		private NorsanexButton menu_button;
		private Image menu;
		private Sprite menu_burger;
		private Sprite menu_x;
		private NorsanexButton edit_button;
		private Image edit;
		private Sprite edit_dots;
		private NorsanexImage line_image;

		private NorsanexButton send_map;
		private NorsanexButton layout_map;
		private NorsanexButton edit_map;

		/// <summary>
		/// Picks the send button's label on the next SetTransform: 1 shows a sending message, 2 a
		/// completion message, and any other value falls back to a label chosen by whether an
		/// overlay is selected. Setting it alone changes nothing on screen until SetTransform runs.
		/// </summary>
		public int flashState;

		private RallaNixMapper mapper;

		/// <summary>
		/// All sizes here are relative: SetTransform multiplies the rect values set here by the
		/// panel height, so nothing has a pixel size until SetTransform is called. The mapper's
		/// gameObject and its two button prefabs are read here, so they must already be assigned.
		/// </summary>
		public RallaNixTopPanel (RallaNixMapper map) {
			mapper = map;

			Font font = Resources.Load<Font> ( "Fonts/Arboria-Light" );
			panel_image = RallaNixUtil.CreateImage ( mapper.gameObject, "TopPanel", new Color (0.5f, 0.5f, 0.5f) );

			logo_text = new NorsanexText ( panel_image.gameObject, "norsanex", font, 0.8f );
			RallaNixUtil.SetRect ( logo_text.rect, 1.5f, 0f, 7f, 1f );

			menu_button = new NorsanexButton ( panel_image.gameObject, "Menu Button", mapper.button_overlay_prefab );
			menu_button.button.onClick.AddListener ( delegate { mapper.SwitchMenu(); } );
			RallaNixUtil.SetRect ( menu_button.rect, 0.2f, 0f, 0.6f, 1f );
			menu_burger = Resources.Load<Sprite>("UI/menu-burger");
			menu_x = Resources.Load<Sprite>("UI/menu-x");
			// The icon starts with the close sprite. SetMenu later swaps it through overrideSprite
			// and leaves this base sprite in place.
			menu = RallaNixUtil.CreateImage ( menu_button.button.gameObject, "Burger Menu", menu_x );

			edit_button = new NorsanexButton ( panel_image.gameObject, "Edit Button", mapper.button_overlay_prefab );
			edit_dots = Resources.Load<Sprite> ( "UI/edit" );
			// The width keeps the edit sprite's aspect ratio at twice its size. For example, a
			// sprite 40 by 10 pixels gives 2 * 4 = 8 panel heights of width, against a height of
			// 0.5.
			RallaNixUtil.SetRect ( edit_button.rect, 0.8f, 0f, 2f * ( edit_dots.rect.width / edit_dots.rect.height), 0.5f );
			edit = RallaNixUtil.CreateImage ( edit_button.button.gameObject, "Edit Menu", edit_dots );
			edit_button.button.onClick.AddListener ( delegate { mapper.TogglePopup();} );
			// Stays hidden until the mapper calls SetEditActive(true).
			edit_button.button.gameObject.SetActive ( false );

			line_image = new NorsanexImage ( panel_image.gameObject, "Overlays Line", new Color(0.3f, 0.3f, 0.3f) );
			RallaNixUtil.SetRect ( line_image.rect, 0f, 0f, 1f, 0f );

			send_map = new NorsanexButton ( panel_image.gameObject, "Send map", mapper.button_update_prefab );
			// After sending, the button goes back to the lighter 0.5 gray that SetMapSame also
			// uses, and then the mapper is asked to refresh its layout.
			send_map.button.onClick.AddListener ( delegate {
				mapper.FlashToMorph();
				ColorBlock send_colors = send_map.button.colors;
				send_colors.normalColor = new Color(0.5f, 0.5f, 0.5f);
				send_map.button.colors = send_colors;
				mapper.RefreshLayout();
			} );
			RallaNixUtil.SetRect ( send_map.rect, 4.7f, 0f, 3.8f, 0.6f );
			send_map.button.gameObject.SetActive ( false );
			// Starts in the 0.5 gray used for an unchanged map; SetMapChanged darkens it to 0.3.
			ColorBlock colors = send_map.button.colors;
			colors.normalColor = new Color(0.5f, 0.5f, 0.5f);
			send_map.button.colors = colors;

			layout_map = new NorsanexButton ( panel_image.gameObject, "Layout map", mapper.button_update_prefab );
			// Both mode buttons only tell the mapper which mode to use and request a relayout.
			// Their colors come from mapper.IsLayoutMode() through SetModeColor during
			// SetTransform.
			layout_map.button.onClick.AddListener ( delegate { mapper.SetLayoutMode(true); mapper.RefreshLayout(); } );
			RallaNixUtil.SetRect ( layout_map.rect, -2.5f, 0f, 2.5f, 0.6f );
			layout_map.button.gameObject.SetActive ( true );
			colors = send_map.button.colors;
			colors.normalColor = new Color(0.5f, 0.5f, 0.5f);
			layout_map.button.colors = colors;

			edit_map = new NorsanexButton ( panel_image.gameObject, "Edit map", mapper.button_update_prefab );
			edit_map.button.onClick.AddListener ( delegate { mapper.SetLayoutMode(false); mapper.RefreshLayout(); } );
			RallaNixUtil.SetRect ( edit_map.rect, 0f, 0f, 2.5f, 0.6f );
			edit_map.button.gameObject.SetActive ( true );
			colors = send_map.button.colors;
			colors.normalColor = new Color(0.5f, 0.5f, 0.5f);
			edit_map.button.colors = colors;

		}

		/// <summary>
		/// Marks the current mode. The button for the active mode gets the darker 0.3 background
		/// and white text, and the other gets 0.4 with gray 0.6 text. With layout true, layout_map
		/// is drawn 0.3 with white text and edit_map 0.4 with gray text; with false it is the
		/// reverse.
		/// </summary>
		public void SetModeColor ( bool layout ) {
			float color_num = 0.3f;
			edit_map.button.GetComponentInChildren<Text> ().color = new Color( 1f, 1f, 1f );
			if ( layout ) {
				color_num = 0.4f;
				edit_map.button.GetComponentInChildren<Text> ().color = new Color( 0.6f, 0.6f, 0.6f );
			}
			ColorBlock colors = edit_map.button.colors;
			colors.normalColor = new Color(color_num, color_num, color_num);
			edit_map.button.colors = colors;

			color_num = 0.3f;
			layout_map.button.GetComponentInChildren<Text> ().color = new Color( 1f, 1f, 1f );
			if ( !layout ) {
				color_num = 0.4f;
				layout_map.button.GetComponentInChildren<Text> ().color = new Color( 0.6f, 0.6f, 0.6f );
			}
			colors = layout_map.button.colors;
			colors.normalColor = new Color(color_num, color_num, color_num);
			layout_map.button.colors = colors;
		}

		/// <summary>
		/// Converts the stored proportions into pixels, using panel_height as the unit for every
		/// child so the bar scales with its height. Only the panel size, the right-anchored x of
		/// the edit and send buttons, and the midpoint of the mode buttons use panel_width. Values
		/// are cast to int, so positions are whole pixels. The mode colors, send label and
		/// mode-button visibility are recomputed on each call.
		/// </summary>
		public void SetTransform ( float x, float y, float panel_width, float panel_height, float left_margin ) {
			RallaNixUtil.SetTransform ( panel_image, (int)x, (int)y, (int)panel_width, (int)panel_height );
			// A tenth of the height, used as padding around the menu and edit icons: with
			// panel_height 100, bezel is 10.
			int bezel = (int) ( panel_height / 10f);

			SetModeColor ( mapper.IsLayoutMode() );

			// norsanex text
			int font_height = (int)(panel_height * logo_text.font_scale);
			// Example with panel_height 100, a font_scale of 0.8 and a rect.x of 1.5: fontSize is
			// 80, the text starts at x 150 and sits at y 50 - 40 = 10, which centers it
			// vertically. Its width fills the rest of the panel.
			int text_x = (int)(panel_height * logo_text.rect.x);
			logo_text.text.fontSize = font_height;
			logo_text.text.GetComponent<RectTransform> ().sizeDelta = new Vector2 ( (int)(panel_width - text_x), font_height );
			logo_text.text.GetComponent<RectTransform> ().localPosition = new Vector3 ( text_x, (int)( panel_height / 2f - font_height / 2f), 0);

			// menu button
			int button_height = (int)(panel_height * menu_button.rect.width);
			// The menu button is square and takes its size from rect.width rather than
			// rect.height. With panel_height 100 and a rect width of 0.6, the icon is 60 px and
			// the button 60 + 2*10 = 80 px, placed at y 10 so it is centered. The icon is inset by
			// bezel inside it.
			int button_x = (int)(panel_height * menu_button.rect.x);
			menu_button.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( button_height + 2 * bezel, button_height + 2 * bezel );
			menu_button.button.GetComponent<RectTransform> ().localPosition = new Vector3 ( button_x, (int)( panel_height / 2f - (button_height + 2 * bezel) / 2f ), 0 );
			menu.GetComponent<RectTransform> ().sizeDelta = new Vector2 ( button_height, button_height );
			menu.GetComponent<RectTransform> ().localPosition = new Vector3 ( bezel, bezel, 0 );

			// 3 dots button
			int edit_width = (int)(panel_height * edit_button.rect.width);
			// The edit button is anchored from the right: its x is panel_width minus rect.x times
			// the height. The icon is drawn at a quarter of the computed width and shifted by
			// bezel + 0.39 of that width inside the padded button.
			int edit_height = (int)(panel_height * edit_button.rect.height);
			int edit_x = (int)(panel_height * edit_button.rect.x);
			edit_button.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( edit_width + 2 * bezel, edit_height + 2 * bezel );
			edit_button.button.GetComponent<RectTransform> ().localPosition = new Vector3 ( (int)(panel_width - edit_x), (int)( panel_height / 2f - (edit_height + 2 * bezel) / 2f ), 0 );
			edit.GetComponent<RectTransform> ().sizeDelta = new Vector2 ( edit_width/4, edit_height );
			edit.GetComponent<RectTransform> ().localPosition = new Vector3 ( bezel + 0.39f*edit_width, bezel, 0 );
		

			// Send map button
			edit_width = (int)(panel_height * send_map.rect.width);
			// Right-anchored like the edit button but without bezel padding; its label font is 35%
			// of the panel height.
			edit_height = (int)(panel_height * send_map.rect.height);
			edit_x = (int)(panel_height * send_map.rect.x);
			send_map.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( edit_width, edit_height );
			send_map.button.GetComponent<RectTransform> ().localPosition = new Vector3 ( (int)(panel_width - edit_x), (int)( panel_height / 2f - (edit_height) / 2f ), 0 );
			send_map.button.GetComponentInChildren<Text> ().fontSize = (int)(0.35f*panel_height);
			// flashState takes priority. Otherwise a current overlay index of -1 selects the
			// settings label instead of the map label.
			if ( flashState == 1 ) {
				send_map.button.GetComponentInChildren<Text> ().text = "Sending Map...";
			} else if ( flashState == 2 ) {
				send_map.button.GetComponentInChildren<Text> ().text = "Send Complete";
			} else if ( mapper.GetOverlayList().GetCurrentOverlayIndex() == -1 ) {
				send_map.button.GetComponentInChildren<Text> ().text = "Send Settings to Morph";
			} else {
				send_map.button.GetComponentInChildren<Text> ().text = "Send Map To Morph";
			}

			// Layout mode
			edit_width = (int)(panel_height * layout_map.rect.width);
			// Both mode buttons are placed from the midpoint of the area right of left_margin: x =
			// (panel_width - left_margin)/2 + left_margin + rect.x * panel_height. With
			// panel_width 1000, left_margin 200 and height 100, the midpoint is 600. A rect.x of
			// -2.5 then puts Layout at 350 and a rect.x of 0 puts Map at 600, so their offsets
			// differ by one 2.5-height button width.
			edit_height = (int)(panel_height * layout_map.rect.height);
			edit_x = (int)(panel_height * layout_map.rect.x);
			layout_map.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( edit_width, edit_height );
			layout_map.button.GetComponent<RectTransform> ().localPosition = new Vector3 ( (int)((panel_width - left_margin)/2f + left_margin + edit_x), (int)( panel_height / 2f - (edit_height) / 2f ), 0 );
			layout_map.button.GetComponentInChildren<Text> ().fontSize = (int)(0.35f*panel_height);
			layout_map.button.GetComponentInChildren<Text> ().text = "Layout";

			// Map mode 
			edit_width = (int)(panel_height * edit_map.rect.width);
			edit_height = (int)(panel_height * edit_map.rect.height);
			edit_x = (int)(panel_height * edit_map.rect.x);
			edit_map.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( edit_width, edit_height );
			edit_map.button.GetComponent<RectTransform> ().localPosition = new Vector3 ( (int)((panel_width - left_margin)/2f + left_margin + edit_x), (int)( panel_height / 2f - (edit_height) / 2f ), 0 );
			edit_map.button.GetComponentInChildren<Text> ().fontSize = (int)(0.35f*panel_height);
			edit_map.button.GetComponentInChildren<Text> ().text = "Map";


			// This check overrides the active state set in the constructor and is re-evaluated on
			// every SetTransform. The mode buttons show only when the current overlay's label is
			// exactly "Innovator's" and neither the visualizer nor the add-overlay view is on.
			string name = mapper.GetOverlayList().GetCurrentOverlay().GetOverlayLabel();
			if ( ( name.Equals("Innovator's") && !mapper.GetShowVisualizer() && !mapper.GetAddOverlay()) ) {
				edit_map.button.gameObject.SetActive ( true );
				layout_map.button.gameObject.SetActive ( true );
			} else {
				edit_map.button.gameObject.SetActive ( false );
				layout_map.button.gameObject.SetActive ( false );
			}
			// set line transform
			RallaNixUtil.SetLineTransform ( line_image.image.GetComponent<RectTransform> (), line_image.rect, panel_width, 2f, 0f );
		}

		/// <summary>
		/// Shows or hides the edit button, which the constructor leaves hidden.
		/// </summary>
		public void SetEditActive ( bool active ) {
			edit_button.button.gameObject.SetActive ( active );
		}

		public void SetSendActive ( bool active ) {
			send_map.button.gameObject.SetActive ( active );
		}

		/// <summary>
		/// Darkens the send button to 0.3 gray; SetMapSame and a send click restore 0.5.
		/// </summary>
		public void SetMapChanged () {
			ColorBlock colors = send_map.button.colors;
			colors.normalColor = new Color (0.3f, 0.3f, 0.3f);
			send_map.button.colors = colors;
		}

		public RectTransform GetRect () {
			return panel_image.rectTransform;
		}

		public void SetMapSame () {
			ColorBlock colors = send_map.button.colors;
			colors.normalColor = new Color (0.5f, 0.5f, 0.5f);
			send_map.button.colors = colors;
		}

		/// <summary>
		/// true shows the close icon and false the burger icon.
		/// </summary>
		public void SetMenu ( bool show_menu ) {
			if ( show_menu ) {
				menu.overrideSprite = menu_x;
			} else {
				menu.overrideSprite = menu_burger;
			}
		}

	}
}

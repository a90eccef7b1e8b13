/*
 * Shows a modal popup over the mapper view in one of three states: firmware update progress with a
 * status line, an offer to update the application with Update and Dismiss buttons, or an
 * out-of-date firmware error with a single dismiss button. The constructor builds every text and
 * button once on a single hidden panel, plus a half-transparent block image. SetFWActive,
 * SetAppActive and SetErrorActive each show the panel and the block and enable only their own
 * group of children. SetTransform scales all fonts, sizes and positions by the panel width and
 * must be called for the widgets to get pixel sizes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RallaNix {
	public class RallaNixUpdatePanel {

		private RallaNixMapper mapper;

		private Image block_image;
		private Image panel_image;
		/// <summary>
		/// Font heights as fractions of the panel width: at width 1000, medium gives 40 px and
		/// small 32 px.
		/// </summary>
		private static float FONT_HEIGHT_MEDIUM = 0.04f;
		private static float FONT_HEIGHT_SMALL = 0.032f;

		private NorsanexText update_text;
		private NorsanexText status_text;
		private NorsanexText update_app_text;
		private NorsanexText status_app_text;
		private NorsanexButton update_button;
		private NorsanexButton dismiss_button;

		private NorsanexText update_error_text;
		private NorsanexText status_error_text;
		private NorsanexButton ok_button;

		/// <summary>
		/// SetText always rebuilds the status from this prefix plus the new string, so each update
		/// replaces the previous status instead of adding to it.
		/// </summary>
		private string default_status = "Do not disconnect Morph.\n\nStatus: ";
		/// <summary>
		/// Used only for the status text's first content.
		/// </summary>
		private string status_str;

		public RallaNixUpdatePanel ( RallaNixMapper map ) {

			mapper = map;
			status_str = default_status;

			// The block image is a half-transparent gray layer. It and the popup both start hidden
			// until one of the Set*Active methods turns them on.
			block_image = RallaNixUtil.CreateImage ( mapper.gameObject, "Block", new Color(0.5f, 0.5f, 0.5f, 0.5f) );
			panel_image = RallaNixUtil.CreateImage ( mapper.gameObject, "Popup", new Color(0.5f, 0.5f, 0.5f) );
			block_image.gameObject.SetActive ( false );
			panel_image.gameObject.SetActive ( false );

			Font font = map.GetBookFont();

			// The three titles share the same rect values. Only one group is active at a time, so
			// they never show together.
			update_text = new NorsanexText ( panel_image.gameObject, "Updating Firmware", font, FONT_HEIGHT_MEDIUM );
			RallaNixUtil.SetRect ( update_text.rect, 0.02f, -0.035f, 0.8f, 0.2f );

			update_app_text = new NorsanexText ( panel_image.gameObject, "Update RallaNix", font, FONT_HEIGHT_MEDIUM );
			RallaNixUtil.SetRect ( update_app_text.rect, 0.02f, -0.035f, 0.8f, 0.2f );

			update_error_text = new NorsanexText ( panel_image.gameObject, "Norsanex Morph Out of Date", font, FONT_HEIGHT_MEDIUM );
			RallaNixUtil.SetRect ( update_error_text.rect, 0.02f, -0.035f, 0.8f, 0.2f );

			status_text = new NorsanexText ( panel_image.gameObject, status_str, font, FONT_HEIGHT_SMALL );
			RallaNixUtil.SetRect ( status_text.rect, 0.02f, 0.05f, 0.9f, 0.2f );

			status_app_text = new NorsanexText ( panel_image.gameObject, "A new version of the RallaNix is available on our site.\nClick the button below to update.", font, FONT_HEIGHT_SMALL );
			RallaNixUtil.SetRect ( status_app_text.rect, 0.02f, 0.032f, 0.9f, 0.2f );

			status_error_text = new NorsanexText ( panel_image.gameObject, "Your Norsanex Morph firmware is out of date.\nPlease update before using the RallaNix.", font, FONT_HEIGHT_SMALL );
			RallaNixUtil.SetRect ( status_error_text.rect, 0.02f, 0.032f, 0.9f, 0.2f );

			update_button = new NorsanexButton ( panel_image.gameObject, "Update App", mapper.button_update_prefab );
			// Opens the update web page in the browser and then quits the application.
			update_button.button.onClick.AddListener ( delegate { Application.OpenURL("http://www.device-vendor.example/start/"); Application.Quit(); } );
			RallaNixUtil.SetRect ( update_button.rect, 0.02f, 0.025f, 0.2f, 0.06f );
			ColorBlock colors = update_button.button.colors;
			colors.normalColor = new Color(0.3f, 0.3f, 0.3f);
			update_button.button.colors = colors;

			dismiss_button = new NorsanexButton ( panel_image.gameObject, "Dismiss", mapper.button_update_prefab );
			// dismiss_button and ok_button each hide only their own mode's popup. The firmware
			// mode has no button, so only a call to SetFWActive(false) closes it.
			dismiss_button.button.onClick.AddListener ( delegate { SetAppActive ( false ); } );
			RallaNixUtil.SetRect ( dismiss_button.rect, 0.25f, 0.025f, 0.2f, 0.06f );

			ok_button = new NorsanexButton ( panel_image.gameObject, "Dismiss", mapper.button_update_prefab );
			ok_button.button.onClick.AddListener ( delegate { SetErrorActive ( false); } );
			RallaNixUtil.SetRect ( ok_button.rect, 0.02f, 0.025f, 0.2f, 0.06f );

			colors = dismiss_button.button.colors;
			colors.normalColor = new Color(0.3f, 0.3f, 0.3f);
			dismiss_button.button.colors = colors;

		}

		/// <summary>
		/// The block image gets a fixed 8000 by 8000 rect starting at -2000, whatever the panel
		/// size, so it reaches well past the popup. Every other size is a fraction of width, so
		/// rect y values and button heights are also multiplied by width, not height. With width
		/// 1000, update_button is 200 by 60 at (20, 25), and dismiss_button sits beside it at x
		/// 250.
		/// </summary>
		public void SetTransform ( float x, float y, float width, float height ) {
			RallaNixUtil.SetTransform ( block_image, -2000, -2000, 8000, 8000 );
			RallaNixUtil.SetTransform ( panel_image, (int)x, (int)y, (int)width, (int)height );

			update_text.text.fontSize = (int)(update_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( update_text.text.rectTransform, update_text.rect, (int)width, 0, 0 );
			status_text.text.fontSize = (int)(status_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( status_text.text.rectTransform, status_text.rect, (int)width, 0, 0 );

			update_app_text.text.fontSize = (int)(update_app_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( update_app_text.text.rectTransform, update_app_text.rect, (int)width, 0, 0 );
			status_app_text.text.fontSize = (int)(status_app_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( status_app_text.text.rectTransform, status_app_text.rect, (int)width, 0, 0 );

			update_error_text.text.fontSize = (int)(update_error_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( update_error_text.text.rectTransform, update_error_text.rect, (int)width, 0, 0 );
			status_error_text.text.fontSize = (int)(status_error_text.font_scale *width);
			RallaNixUtil.SetRectTransform ( status_error_text.text.rectTransform, status_error_text.rect, (int)width, 0, 0 );

			update_button.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( (int)(width * update_button.rect.width), (int)(width * update_button.rect.height) );
			update_button.button.GetComponent<RectTransform> ().localPosition =	new Vector3( (int)(width*update_button.rect.x), (int)(width * update_button.rect.y), 0 );
			// Button labels are reset to fixed strings on every layout, at the small font height.
			update_button.button.GetComponentInChildren<Text> ().fontSize = (int)(FONT_HEIGHT_SMALL * width);
			update_button.button.GetComponentInChildren<Text> ().text = "Update App";

			dismiss_button.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( (int)(width * dismiss_button.rect.width), (int)(width * dismiss_button.rect.height) );
			dismiss_button.button.GetComponent<RectTransform> ().localPosition = new Vector3( (int)(width*dismiss_button.rect.x), (int)(width*dismiss_button.rect.y), 0 );
			dismiss_button.button.GetComponentInChildren<Text> ().fontSize = (int)(FONT_HEIGHT_SMALL * width);
			dismiss_button.button.GetComponentInChildren<Text> ().text = "Dismiss";

			ok_button.button.GetComponent<RectTransform> ().sizeDelta = new Vector2( (int)(width * ok_button.rect.width), (int)(width * ok_button.rect.height) );
			ok_button.button.GetComponent<RectTransform> ().localPosition = new Vector3( (int)(width*ok_button.rect.x), (int)(width*ok_button.rect.y), 0 );
			ok_button.button.GetComponentInChildren<Text> ().fontSize = (int)(FONT_HEIGHT_SMALL * width);
			ok_button.button.GetComponentInChildren<Text> ().text = "Dismiss";
		}

		public RectTransform GetRect () {
			return panel_image.rectTransform;
		}

		/// <summary>
		/// Reports whether the firmware title is active and enabled. That holds only while the
		/// popup is shown in the firmware state; in the app and error states it returns false.
		/// </summary>
		public bool IsActive () {
			return update_text.text.IsActive();
		}

		public void SetText ( string str ) {
			status_text.text.text = default_status + str;
		}

		/// <summary>
		/// Passing true shows the popup with only the firmware title and status. Passing false
		/// hides the panel and block and leaves the children as they were, because the next true
		/// call of any mode sets them all again.
		/// </summary>
		public void SetFWActive ( bool active ) {
			panel_image.gameObject.SetActive ( active );
			block_image.gameObject.SetActive ( active );
			if ( active ) {
				update_text.text.gameObject.SetActive ( true );
				status_text.text.gameObject.SetActive ( true );

				update_app_text.text.gameObject.SetActive ( false );
				status_app_text.text.gameObject.SetActive ( false );
				update_button.button.gameObject.SetActive ( false );
				dismiss_button.button.gameObject.SetActive ( false );
				update_error_text.text.gameObject.SetActive ( false );
				status_error_text.text.gameObject.SetActive ( false );
				ok_button.button.gameObject.SetActive ( false );
			}
		}

		/// <summary>
		/// Follows the pattern of SetFWActive but enables the application update title, its message
		/// and both the Update and Dismiss buttons. Passing false hides the whole popup, whatever
		/// state it is in.
		/// </summary>
		public void SetAppActive ( bool active ) {
			panel_image.gameObject.SetActive ( active );
			block_image.gameObject.SetActive ( active );
			if ( active ) {
				update_text.text.gameObject.SetActive ( false );
				status_text.text.gameObject.SetActive ( false );

				update_app_text.text.gameObject.SetActive ( true );
				status_app_text.text.gameObject.SetActive ( true );
				update_button.button.gameObject.SetActive ( true );
				dismiss_button.button.gameObject.SetActive ( true );
				update_error_text.text.gameObject.SetActive ( false );
				status_error_text.text.gameObject.SetActive ( false );
				ok_button.button.gameObject.SetActive ( false );
			}
		}

		/// <summary>
		/// Follows the same pattern and enables the error title, its message and ok_button.
		/// </summary>
		public void SetErrorActive ( bool active ) {
			panel_image.gameObject.SetActive ( active );
			block_image.gameObject.SetActive ( active );
			if ( active ) {
				update_text.text.gameObject.SetActive ( false );
				status_text.text.gameObject.SetActive ( false );

				update_app_text.text.gameObject.SetActive ( false );
				status_app_text.text.gameObject.SetActive ( false );
				update_button.button.gameObject.SetActive ( false );
				dismiss_button.button.gameObject.SetActive ( false );
				update_error_text.text.gameObject.SetActive ( true );
				status_error_text.text.gameObject.SetActive ( true );
				ok_button.button.gameObject.SetActive ( true );
			}
		}

	}
}

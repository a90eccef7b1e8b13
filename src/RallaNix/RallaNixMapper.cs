/*
 * Runs the mapper editor screen. Start loads the UI assets, builds the panels and the soft
 * synthesizer, and starts the firmware download. Update then runs once per frame: it reads flags
 * set by UI callbacks, coroutines and worker threads (devices_changed, new_layout, update,
 * save_map, refresh and others), acts on each, and redraws the panel layout whenever refresh is
 * set or the rect size changes. Overlay and map changes go through SwitchOverlay, SelectWidgets
 * and CreateNewOverlay, and each ends with RefreshLayout. ReadVersion compares the app and
 * firmware versions with the server and starts CheckVersion, which sets update to 1 when it
 * finishes. FlashMap and ClearMaps write to the device on their own threads while the device lock
 * is held.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using UnityMidi;
using AudioSynthesis;
using AudioSynthesis.Sequencer;
using AudioSynthesis.Synthesis;
using AudioSynthesis.Bank;
using AudioSynthesis.Bank.Patches;
using AudioSynthesis.Midi;
using AudioSynthesis.Util;

namespace RallaNix {
	public class RallaNixMapper : MonoBehaviour {
		
		public NorsanexVersionInfo versionInfo;
		
		public GameObject button_overlay_prefab;
		public GameObject button_radio_prefab;
		public GameObject button_rec_prefab;
		public GameObject button_prefab;
		public GameObject button_widget_prefab;
		public GameObject button_update_prefab;
		public GameObject input_field_prefab;
		public GameObject dropdown_prefab;
		public GameObject slider;
		public GameObject tool;
		public DG.UIManager ui_manager;
		public GraphicRaycaster caster;
		public GameObject import, export, export_layout, import_bg;

		public NorsanexVisualizer visualizer;

		private Texture2D cursorETexture;
		private Texture2D cursorNTexture;
		private Texture2D cursorNETexture;
		private Texture2D cursorSETexture;

		private Sprite check_on;
		private Sprite check_off;
		private Sprite circle;
		private Sprite hex;
		private Font book_font;

		/// <summary>
		/// The top panel height is a fraction of the mapper width, but never less than that
		/// fraction of MIN_SCALE. For a width of 1600 the height is max(40, 64) = 64.
		/// </summary>
		private float TOP_PANEL_HEIGHT_RATIO = 0.04f;

		/// <summary>
		/// The menu width is max(200, 0.2 * width). The popup and update panels are also sized as
		/// multiples of this width.
		/// </summary>
		private float LEFT_PANEL_WIDTH_RATIO = 0.2f;
		/// <summary>
		/// This fraction is applied to the width to the right of the menu. It is multiplied by 1.38
		/// when the inspector is large.
		/// </summary>
		private float BOTTOM_PANEL_HEIGHT_RATIO = 0.125f;

		private float RIGHT_PANEL_WIDTH_RATIO = 0.2f;

		/// <summary>
		/// Popup sizes are multiples of the left panel width. The taller POPUP_IN_HEIGHT is used
		/// for the "Innovator's" overlay.
		/// </summary>
		private float POPUP_HEIGHT = 1.35f;
		private float POPUP_IN_HEIGHT = 1.65f;
		private float POPUP_WIDTH = 0.8f;

		/// <summary>
		/// Each panel size is max(ratio * MIN_SCALE, ratio * width), so panels stop shrinking once
		/// the mapper is narrower than 1000 units.
		/// </summary>
		private float MIN_SCALE = 1000f;

		private RectTransform mapper_rect;

		private float mapper_width;
		private float mapper_height;

		/// <summary>
		/// When this is false the menu width is 0 in the layout pass, and the other panels move
		/// left to fill the space.
		/// </summary>
		private bool show_menu = true;

		/// <summary>
		/// Set by DevicesChanged, RereadOverlay and FlashMap. Update clears it after rebuilding the
		/// morph list, running StartupSet once, and rechecking the stored maps.
		/// </summary>
		private bool new_layout = false;

		/// <summary>
		/// While this is true, the layout stretches the right panel across all the width to the
		/// right of the menu.
		/// </summary>
		private bool add_overlay = false;
		/// <summary>
		/// Update saves the current map once and clears this flag, so several save requests in one
		/// frame produce a single save.
		/// </summary>
		private bool save_map = false;
		/// <summary>
		/// Held true while SelectWidgets runs. Save, SetOriginal and RevertMap do not request a
		/// save while it is set.
		/// </summary>
		private bool save_stop = false;
		/// <summary>
		/// Any method that changes what the panels show sets this through RefreshLayout. The next
		/// Update recomputes every panel transform and then clears it.
		/// </summary>
		private bool refresh = true;

		private bool show_visualizer = false;
		/// <summary>
		/// Written by DevicesChanged and consumed by Update, which clears the device text and
		/// restarts the version check.
		/// </summary>
		private bool devices_changed = false;
		private bool show_update = false;
		private bool show_force_update = false;
		private bool show_help = false;
		private bool show_tutorial = false;
		private bool clear_maps = false;
		/// <summary>
		/// Version check state. It starts at 0. CheckVersion sets it to 1. Update moves 1 to 2
		/// after adding the update buttons, and a new layout moves 2 back to 1 so the buttons are
		/// rebuilt. UpdateFirmware only proceeds in state 2.
		/// </summary>
		private int update = 0;

		private bool mute = false;

		private bool layout_mode = false;

		private RallaNixOverlayList overlays;
		
		private RallaNixTopPanel top_panel;
		private RallaNixLeftPanel left_panel;
		private RallaNixBottomPanel bottom_panel;
		private RallaNixOverlayPanel overlay_panel;
		private RallaNixRightPanel right_panel;

		private RallaNixPopup popup_panel;
		private RallaNixUpdatePanel update_panel;
		private RallaNixVersion app_version;
		private RallaNixHelpPanel help_panel;

		private Image panel_image;

		private RallaNixDevices norsanex_devices;
		private RallaNixUpdate norsanex_update;

		/// <summary>
		/// Index of the selected device. It selects the device ID in FlashMap and ClearMaps, and
		/// the row in the settings, battery and firmware arrays.
		/// </summary>
		private int current_morph = 0;

		/// <summary>
		/// OnGUI stores the wheel delta here. Update applies it to the left panel and resets it to
		/// 0, so each wheel event scrolls once.
		/// </summary>
		private float scroll_y = 0;

		/// <summary>
		/// Set by ReadVersion when the server's app version is newer. The next update pass then
		/// shows the app update panel instead of the firmware buttons.
		/// </summary>
		private bool ShouldUpdateApp = false;
		/// <summary>
		/// 0 until StartupSet has run with at least one device attached. RereadOverlay resets it so
		/// the device's overlay is applied again.
		/// </summary>
		private int startup = 0;

		public static byte[] click_vals = {0,10,20,30,45,60,80,120,160,200,255};
		public static byte[] threshold_vals = {0,5,12,20,40,60,80,120,160,200,250};

		StreamingAssetResouce bankSource = new StreamingAssetResouce();

		//MIDI
		PatchBank bank;
		Synthesizer synthesizer;
		AudioSource audioSource;
		/// <summary>
		/// Read position inside currentBuffer. It carries leftover synthesizer samples from one
		/// audio callback to the next.
		/// </summary>
		int bufferHead = 0;
		float[] currentBuffer = null;

		/// <summary>
		/// The overlay list and synthesizer are created before the device handler, and the panels
		/// after it. The audio source starts playing only after the bank has been loaded into the
		/// synthesizer.
		/// </summary>
		void Start () {


			// Update, which drives all flag handling and layout, runs at this frame rate.
			Application.targetFrameRate = 30;

			book_font = (Font)Resources.Load("Fonts/Arboria-Book");
        	check_on = Resources.Load<Sprite>("UI/check-on");
        	check_off = Resources.Load<Sprite>("UI/check-off");
			this.cursorETexture = (Texture2D) Resources.Load("UI/expandE");
			this.cursorNTexture = (Texture2D) Resources.Load("UI/expandN");
			this.cursorNETexture = (Texture2D) Resources.Load("UI/expandNE");
			this.cursorSETexture = (Texture2D) Resources.Load("UI/expandSE");
        	circle = Resources.Load<Sprite>("UI/circle");
        	hex = Resources.Load<Sprite>("UI/hex");

			overlays = new RallaNixOverlayList(this);
			// The device thread that this starts calls DevicesChanged, which needs the synthesizer.
			synthesizer = new Synthesizer(44100, 2, 1024, 1);
			norsanex_devices = new RallaNixDevices(this);
        	app_version = new RallaNixVersion(this);
			norsanex_update = new RallaNixUpdate(this);

			// The firmware download runs as a coroutine alongside the rest of startup and does not
			// block panel creation.
			StartCoroutine(norsanex_update.DownloadFirmware());

			mapper_rect = gameObject.GetComponent<RectTransform>();

			bottom_panel = new RallaNixBottomPanel(this);
			overlay_panel = new RallaNixOverlayPanel(this);
			right_panel = new RallaNixRightPanel(this);
			left_panel = new RallaNixLeftPanel(this);
			popup_panel = new RallaNixPopup(this);
			top_panel = new RallaNixTopPanel(this);
			update_panel = new RallaNixUpdatePanel(this);
			help_panel = new RallaNixHelpPanel(this);

			refresh = true;

			//Load up the data sources for the soundbank or midi
    		audioSource = GetComponent<AudioSource>();
    		// The previous bank is unloaded and the controls are reset before playback starts, so
    		// the first OnAudioFilterRead call reads from the new bank.
    		bank = new PatchBank(bankSource);
    		synthesizer.UnloadBank();
    		synthesizer.LoadBank(bank);
    		synthesizer.ResetSynthControls();
			audioSource.Play();

			// A half-transparent grey layer. Update stretches it over the whole mapper while an
			// import, export, background or tool dialog is open, and hides it otherwise.
			panel_image = RallaNixUtil.CreateImage(gameObject, "Popup", new Color(0.5f, 0.5f, 0.5f, 0.5f));
			panel_image.gameObject.SetActive(false);

		}

		public Texture2D GetNCursor() {
			return cursorNTexture;
		}

		public Texture2D GetECursor() {
			return cursorETexture;
		}

		public Texture2D GetNECursor() {
			return cursorNETexture;
		}

		public Texture2D GetSECursor() {
			return cursorSETexture;
		}

	    public Font GetBookFont() {
	      return book_font;
	    }

	    public Sprite GetCheckOn() {
	      return check_on;
	    }

	    public Sprite GetCircle() {
	      return circle;
	    }

	    public Sprite GetHex() {
	      return hex;
	    }

	    public Sprite GetCheckOff() {
	      return check_off;
	    }

		public bool IsLayoutMode() {
			return layout_mode;
		}

		public void LayerForward() {
			overlay_panel.LayerForward();
		}

		public void SetGrid(int val) {
			overlay_panel.grid = val;
		}

		public int GetGrid() {
			return overlay_panel.grid;
		}

		public void SwitchButtonEvent() {
			bottom_panel.SwitchButtonEvent(false);
		}

		public bool GetAddOverlay() {
			return add_overlay;
		}

		public bool GetShowVisualizer() {
			return show_visualizer;
		}

		public void LayerBack() {
			overlay_panel.LayerBack();
		}

		/// <summary>
		/// Layout mode can only be entered on the "Innovator's" overlay. For any other overlay the
		/// flag is forced to false. The static moving flag stays set while the panels change.
		/// </summary>
		public void SetLayoutMode(bool layout) {
			RallaNixOverlayPanel.moving = true;
			string label = overlays.GetCurrentOverlay().GetOverlayLabel();
			if(label.Equals("Innovator's")) {
				this.layout_mode = layout;
				top_panel.SetModeColor(layout);
				
				if(layout) {

					bottom_panel.SetActive(true);
					bottom_panel.SetLayoutValues();


				} else {
					// When layout mode is turned off, the inspector stays open only if widgets are
					// still selected. SelectWidgets reopens it with the first selected widget's
					// values.
					if(GetOverlayList().GetCurrentMap() != null) {
						var list = GetOverlayList().GetCurrentMap().GetSelectList();
						if(list == null || list.Count == 0) {
							bottom_panel.SetActive(false);
						} else {
							// A copy is passed because SelectWidgets clears the map's selection
							// before adding the given indices back. A copy keeps the indices even
							// if GetSelectList returns the map's own list.
							SelectWidgets(new List<int>(list));
						}
					}
				}
				
				bottom_panel.SetTitle(label + " Overlay");
			} else {
				this.layout_mode = false;
			}

			RefreshLayout();
			RallaNixOverlayPanel.moving = false;
		}

		/// <summary>
		/// OnGUI may run several times in one frame. Only the last wheel delta before Update is
		/// kept.
		/// </summary>
		void OnGUI() {
			Event e = Event.current;
			if (e.type == EventType.ScrollWheel)
			{
				scroll_y = e.delta.y;	
			}
		}

		/// <summary>
		/// The steps run in a fixed order each frame. Input and flag handling come first, then the
		/// layout pass, then saving and the dialog scaling. Steps that zero mapper_width before the
		/// layout pass force it to run in the same frame.
		/// </summary>
		void Update () {

			// Ctrl or Cmd together with Q quits the application, unless the current overlay is
			// labelled "Video Editing".
			if(Input.GetKey(KeyCode.Q)){
				if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)
				 || Input.GetKey(KeyCode.LeftCommand) || Input.GetKey(KeyCode.RightCommand))
				{
					if (!GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Video Editing")) {
					  Application.Quit();
					}
				}
			}

			// A left click outside both the popup and the top panel closes the popup. Clicks on
			// the top panel are left to its own controls.
			if (popup_panel.IsActive() && Input.GetMouseButtonDown(0) && !RectTransformUtility.RectangleContainsScreenPoint(popup_panel.GetRect(), Input.mousePosition) &&
			  			 !RectTransformUtility.RectangleContainsScreenPoint(top_panel.GetRect(), Input.mousePosition)) {
			  	TogglePopup();
			}

			// Device changes arrive from another thread as a flag. Update clears the device text
			// here and starts ReadVersion, which leads to CheckVersion and then the update pass.
			if(devices_changed) {
				overlay_panel.SetText(string.Empty);
				overlay_panel.SetNoOverlay(false);
				devices_changed = false;
				StartCoroutine(ReadVersion());

		        if(GetDevices().num_devices > 0) {
		          top_panel.SetSendActive(true);
		        } else {
		          top_panel.SetSendActive(false);
		        }
			}

			// A right click opens or closes the popup only when an overlay is selected and neither
			// the visualizer nor the add-overlay view is showing.
			if(Input.GetMouseButtonDown(1) && overlays.GetCurrentOverlayIndex() != -1 && !show_visualizer && !add_overlay) {
				TogglePopup();
			}

			if(left_panel.scroll_down || RectTransformUtility.RectangleContainsScreenPoint(left_panel.GetRect(), Input.mousePosition)) {
				if(scroll_y != 0) {
					left_panel.AddScroll(-scroll_y);
					// Setting mapper_width to 0 makes it differ from the rect width, so the layout
					// pass below runs this frame.
					mapper_width = 0;
				}
				left_panel.SetScrollActive(true);
			} else {
				left_panel.SetScrollActive(false);
			}

			left_panel.ScrollCheck();

			overlay_panel.CheckButtons(Input.mousePosition);
			
			
			scroll_y = 0;


			

			// Handles a new layout. It rebuilds the morph list, re-arms the update pass if it had
			// finished, applies the device's overlay once, and refreshes the stored map images.
			if(new_layout) {

				left_panel.CreateMorphs();
				mapper_width = 0;

				if(update == 2) {
					update = 1;
				}

				new_layout = false;

				// StartupSet runs only once per startup cycle, and only when a device is attached.
				// Without a device, startup stays 0 and the next new layout tries again.
				if(startup == 0) {
					if(GetDevices().num_devices > 0) {
						StartupSet();
						startup = 1;
					}
				}

				CheckMaps();

			}

			//Updates the overlay side of the GUI after the search for connected devices
			if(update == 1) {
				// Moving to state 2 first makes this block run once for each signal from
				// CheckVersion or from a new layout.
				update = 2;

				if(ShouldUpdateApp) {

					update_panel.SetAppActive(true);

				} else {

					left_panel.AddUpdateButtons();

					// With no overlay selected, this re-enters the device view so its firmware
					// text reflects the new update flags.
					if(overlays.GetCurrentOverlayIndex() == -1) {
						SwitchOverlay(overlays.GetCurrentOverlayIndex(), overlays.GetCurrentMapIndex());
					}
				}

				RefreshLayout();
			}

			// Set by FlashMap on its worker thread when the firmware is too old to flash. The
			// error panel is shown here on the main thread.
			if(show_force_update) {
				update_panel.SetErrorActive(true);
				show_force_update = false;
			}

			if(show_update) {

				// Progress text from the firmware updater. BLE progress takes precedence over
				// firmware progress, so a progress of 0.42 shows "FW Update Progress 42%" only
				// while the BLE updater reports no progress.
				if(norsanex_update.stateFW == UpdateState.UPDATE_IN_PROGRESS) {
					if(norsanex_update.bleUpdate != null && norsanex_update.bleUpdate.progress > 0f) {
						update_panel.SetText("BLE Update Progress " + (int)(norsanex_update.bleUpdate.progress * 100f) + "%");
					} else if(norsanex_update.progress > 0f) {
						update_panel.SetText("FW Update Progress " + (int)(norsanex_update.progress * 100f) + "%");
					} else {
						update_panel.SetText("Updating..");
					}
				} else if(norsanex_update.stateFW == UpdateState.UPDATE_RESTART) {
					update_panel.SetText("Restarting...");
	            } else if(norsanex_update.stateFW == UpdateState.UPDATE_VERIFY) {
					update_panel.SetText("Verifying...");
	            } else if(norsanex_update.stateFW == UpdateState.UPDATE_FAILED) {
					update_panel.SetText("Failed");
					show_update = false;
	            } else if(norsanex_update.stateFW == UpdateState.UPDATE_COMPLETE) {
					update_panel.SetText("Complete");
					show_update = false;
				} else {
					update_panel.SetText(string.Empty);
				}

			}

			if(!show_update && update_panel.IsActive()) {
				update_panel.SetFWActive(false);
			}

			// Any open dialog brings up the dim layer, sized to the whole mapper.
			if(import.activeSelf || export.activeSelf || export_layout.activeSelf || import_bg.activeSelf || tool.activeSelf) {
				RallaNixUtil.SetTransform(panel_image, 0, 0, mapper_width, mapper_height);
				panel_image.gameObject.SetActive(true);
			} else if (panel_image.gameObject.activeSelf) {
				panel_image.gameObject.SetActive(false);	
			}

			if(norsanex_devices != null) {
				norsanex_devices.CheckJoysticks();
			}
 
			if(mapper_rect != null) {
				// This pass runs when a refresh is requested or the rect size changes. SwitchMorph
				// is called first because it calls RefreshLayout itself. Clearing refresh
				// afterwards keeps the pass from repeating every frame.
				if(refresh || (mapper_width != mapper_rect.rect.width || mapper_height != mapper_rect.rect.height)) {

					SwitchMorph(current_morph);

					mapper_width = mapper_rect.rect.width;
					mapper_height = mapper_rect.rect.height;

					// Example with a 1600 x 900 rect: the top panel is 64 high and the menu is 320
					// wide. The popup is 256 x 432 at (1345, 404). The update panel is 640 x 160
					// at (480, 460).
					float top_panel_height = Math.Max(TOP_PANEL_HEIGHT_RATIO * MIN_SCALE, mapper_width * TOP_PANEL_HEIGHT_RATIO);
					float left_panel_width = Math.Max(LEFT_PANEL_WIDTH_RATIO * MIN_SCALE, mapper_width * LEFT_PANEL_WIDTH_RATIO);

					refresh = false;

					//Innovator's has additional options so the popup needs to be taller
					if(GetOverlayList().GetCurrentOverlay().GetOverlayLabel().Equals("Innovator's")) {
						popup_panel.SetTransform(
					      mapper_width - POPUP_WIDTH * left_panel_width + 1,
					      mapper_height - top_panel_height - POPUP_IN_HEIGHT * left_panel_width,
					      POPUP_WIDTH * left_panel_width,
					      POPUP_IN_HEIGHT * left_panel_width);

					} else { 
						popup_panel.SetTransform(
					      mapper_width - POPUP_WIDTH * left_panel_width + 1,
					      mapper_height - top_panel_height - POPUP_HEIGHT * left_panel_width,
					      POPUP_WIDTH * left_panel_width,
					      POPUP_HEIGHT * left_panel_width);
					}

					update_panel.SetTransform(
			    	(int) (0.5f * mapper_width - 1f * left_panel_width),
			    	(int) (0.6f * mapper_height - 0.25f * left_panel_width),
			    	left_panel_width * 2,
			    	left_panel_width * 0.5f);

					float menu_panel_width = left_panel_width;
					if(!show_menu) {
						menu_panel_width = 0;
					}

					float bottom_panel_height = BOTTOM_PANEL_HEIGHT_RATIO;
					// A large inspector is 1.38 times the normal height. For example, 0.125
					// becomes 0.1725 of the width.
					if(bottom_panel.inspector_large) {
						bottom_panel_height = BOTTOM_PANEL_HEIGHT_RATIO * 1.38f;
					}

					// For 1600 x 900 with the menu shown, the inspector height is max(125, 1280 *
					// 0.125) = 160.
					float inspector_panel_height = Math.Max(bottom_panel_height * MIN_SCALE, (mapper_width - menu_panel_width) * bottom_panel_height);

					// The left panel is placed using the full menu width, before the aspect check
					// below.
					left_panel.SetTransform(0, 0, menu_panel_width, mapper_height - top_panel_height);

					// If the area beside the menu would be taller than it is wide, the remaining
					// panels are laid out as if the menu were hidden, and the inspector takes its
					// height from the full width. For 1600 x 900: 1280 / (900 - 160 - 64) = 1.89,
					// so the menu stays.
					if((mapper_width - menu_panel_width) / (mapper_height - inspector_panel_height - top_panel_height) < 1.0f) {
						menu_panel_width = 0;
						inspector_panel_height = Math.Max(bottom_panel_height * MIN_SCALE, mapper_width * bottom_panel_height);
					}

					top_panel.SetTransform(0, mapper_height - top_panel_height, mapper_width, top_panel_height + 1, menu_panel_width);
					
					// For 1600 x 900 the right panel is max(200, 320) = 320. That leaves the
					// inspector and overlay 960 wide, with the overlay area 676 high.
					float right_panel_width = Math.Max(RIGHT_PANEL_WIDTH_RATIO * MIN_SCALE, mapper_width * RIGHT_PANEL_WIDTH_RATIO);

					if(add_overlay) {
						right_panel_width = mapper_width - menu_panel_width;
					}

					right_panel.SetTransform(mapper_width - right_panel_width, 0, right_panel_width, mapper_height - top_panel_height);

					// In the visualizer, the inspector and overlay collapse to zero size. The
					// camera viewport starts right of the menu and ends below the top panel, both
					// in normalized units.
					if(show_visualizer) {
						bottom_panel.SetTransform(0, 0, 0, 0);
						overlay_panel.SetTransform(0, 0, 0, 0);

						Camera.main.backgroundColor = Color.white;
						Camera.main.rect = new Rect(menu_panel_width / mapper_width, 0, 1, 1 - top_panel_height / mapper_height);
						// The visualizer's depth depends on the camera aspect. At 16:9 it is 15 /
						// 1.778 - 4, about 4.44.
						visualizer.gameObject.transform.localPosition = new Vector3(0, 1, 15 / Camera.main.aspect - 4);
					} else {

						bottom_panel.SetTransform(menu_panel_width, 0, mapper_width - menu_panel_width - right_panel_width, inspector_panel_height);
						overlay_panel.SetTransform(menu_panel_width, inspector_panel_height, mapper_width - menu_panel_width - right_panel_width, mapper_height - inspector_panel_height - top_panel_height);
					}

				}
			}

			// The save is deferred to this point, so the map is written to disk once per frame on
			// the main thread.
			if(save_map) {
				overlays.GetCurrentMap().Save();
				save_map = false;
				
				top_panel.SetMapChanged();
				overlay_panel.SetMapWidgets();
			}

			if(Screen.dpi > 100f) {
				// At a DPI above 100 the dialogs are scaled by dpi/100, and their size is divided
				// by the same factor. Their on-screen size stays half the mapper. For example, at
				// 150 DPI and a width of 1600 the size is 533.3 and it displays as 800.
				float scale = Screen.dpi / 100f;
				import.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
				export.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
				export_layout.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
				import_bg.GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
				
				import.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / (2f * scale),(mapper_height) / (2f * scale),1);
				export.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / (2f * scale),(mapper_height) / (2f * scale),1);
				export_layout.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / (2f * scale),(mapper_height) / (2f * scale),1);
				import_bg.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / (2f * scale),(mapper_height) / (2f * scale),1);
			} else {
				import.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				export.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				export_layout.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				import_bg.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
				
				import.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / 2,(mapper_height) / 2,1);
				export.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / 2,(mapper_height) / 2,1);
				export_layout.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / 2,(mapper_height) / 2,1);
				import_bg.GetComponent<RectTransform>().sizeDelta = new Vector3((mapper_width) / 2,(mapper_height) / 2,1);
			}

			// The help panel is resized every frame to cover the whole mapper.
			help_panel.SetTransform(0,0, mapper_width, mapper_height);


			// Releasing the left button anywhere except on the guide button closes the help panel.
			if(help_panel.IsActive() && Input.GetMouseButtonUp(0) && !RectTransformUtility.RectangleContainsScreenPoint(help_panel.guide_button.button.GetComponent<RectTransform>(), Input.mousePosition)) { 
				help_panel.SetActive(false);
			}

			// Each help request toggles the tool. A screenshot is taken only when the tool becomes
			// visible.
			if(show_help) {
				tool.SetActive(!tool.activeSelf);

				if(tool.activeSelf) {
					ui_manager.TakeScreenshotButton();
				}
				
				show_help = false;
			}

			if(show_tutorial) {
				help_panel.SetActive(true);
				show_tutorial = false;
			}


			if(clear_maps) {
				left_panel.ClearMapImages();
				clear_maps = false;
			}

			// Checks every frame whether the rename field has been confirmed.
			bottom_panel.rename_event.CheckReturn();
			
		}

		/// <summary>
		/// Called on the audio thread. It fills the interleaved output from the synthesizer's
		/// working buffer and asks for a new block only when the current one is used up.
		/// </summary>
		void OnAudioFilterRead(float[] data, int channel)
		{
		    for (int i = 0; i < data.Length;)
		    {
		        //This uses the Unity specific float method we added to get the buffer
		        if (currentBuffer == null || bufferHead >= currentBuffer.Length)
		        {
		            synthesizer.GetNext();
		            currentBuffer = synthesizer.WorkingBuffer;
		            bufferHead = 0;
		        }
		 
		        // The copy is limited by both the samples left in the block and the space left in
		        // the output. For example, with a 2048-sample block and a 1024-sample output, one
		        // call copies half the block and leaves bufferHead at 1024 for the next call.
		        int sampleCount = Mathf.Min(
		                            currentBuffer.Length - bufferHead,
		                            data.Length - i);
		 
		        Array.Copy(currentBuffer, bufferHead, data, i, sampleCount);
		 
		        bufferHead += sampleCount;
		        i += sampleCount;
		    }
		}

		public void ShowHelp() {
			show_help = true;
		}

		public void ShowTutorial() {
			show_tutorial = true;
		}

	    /// <summary>
	    /// Stops the device handling and closes the visualizer if it is open.
	    /// </summary>
	    public void OnDestroy() {
	    	norsanex_devices.Stop();
	    	if(show_visualizer) {
	    		show_visualizer = false;
	    		visualizer.Close();
	    	}
	    }


		/// <summary>
		/// Acts on every selected widget of the current map. Turning the LED on computes its start
		/// and range from the widget's position. Turning it off zeroes both. A null or empty
		/// selection does nothing.
		/// </summary>
		public void ToggleLED(bool radio_led_toggle) {
			
			List<int> list = GetOverlayList().GetCurrentMap().GetSelectList();
			
			if(list != null && list.Count > 0) {
				
				for(int i = 0; i < list.Count; i++) {
					
					if(radio_led_toggle) {
						
						float x = GetOverlayList().GetCurrentMap().GetMapValues().positions[list[i], 0];
						float y = GetOverlayList().GetCurrentMap().GetMapValues().positions[list[i], 2];
						
						// The start is (5 + x) / 10, clamped to 0..23 and truncated. The range is
						// 1 + y / 10, at least 1. For example, x = 42 and y = 30 give start 4 and
						// range 4.
						byte start = (byte)Mathf.Min(23, Mathf.Max(0, (5f + x)/10f));
						byte range = (byte)Mathf.Max(1, 1f + y/10f);

						// The range is cut so that start + range stays within 24. For example,
						// start 23 and range 4 become range 1.
						if(start + range > 24) {
							range = (byte) (24 - start);
						}
						
						// A stored original range above zero on the overlay replaces the computed
						// start and range.
						if(GetOverlayList().GetCurrentOverlay().GetOverlayValues().led_original[list[i], 1] > 0) {
							start = GetOverlayList().GetCurrentOverlay().GetOverlayValues().led_original[list[i], 0];
							range = GetOverlayList().GetCurrentOverlay().GetOverlayValues().led_original[list[i], 1];
						}
						
						GetOverlayList().GetCurrentMap().GetMapLED()[list[i], 0] = start;
						GetOverlayList().GetCurrentMap().GetMapLED()[list[i], 1] = range;

					} else {
						GetOverlayList().GetCurrentMap().GetMapLED()[list[i], 0] = 0;
						GetOverlayList().GetCurrentMap().GetMapLED()[list[i], 1] = 0;
					}
				}
			}
		}

		/// <summary>
		/// Resets startup and requests a new layout, so the next Update re-applies the overlay
		/// reported by the device.
		/// </summary>
		public void RereadOverlay() {
			startup = 0;
			new_layout = true;
			refresh = true;
		}

		/// <summary>
		/// Uses the first overlay ID reported by the device. An ID of -1 opens the device view.
		/// Otherwise the ID is turned into a label, and an existing overlay with that label is
		/// selected. If none exists, one is created from the matching template's first map. If no
		/// template matches either, nothing changes.
		/// </summary>
		public void StartupSet() {
			int[] ids = norsanex_devices.GetOverlayID();
			if(ids[0] == -1) {
				SwitchOverlay(-1, 0);
				return;
			}
			
			string overlay_label = RallaNixOverlayList.overlays_list[ids[0]];
			List<RallaNixOverlay> overlays = GetOverlayList().GetOverlays();
			
			for(int i = 0; i < overlays.Count; i++) {
				if(overlays[i].GetOverlayLabel().Equals(overlay_label)) {
					SwitchOverlay(i, 0);
					return;
				}
			}
			
			RallaNixMapData[] data = RallaNixOverlayList.overlay_data;
			for(int i = 0; i < data.Length; i++) {
				if(data[i].overlay.Equals(overlay_label)) {
					RallaNixOverlay overlay = new RallaNixOverlay(this, data[i].overlay, data[i], 0, data[i].overlay_maps[0]);
					CreateNewOverlay(overlay, null, null);
					return;
				}
			}
		}

		/// <summary>
		/// Any open visualizer is closed first. Flashing starts only after the version check has
		/// finished (update 2) and while the device lock is free.
		/// </summary>
		public void UpdateFirmware(int index) {
			
			if(show_visualizer) {
				SetVisualizer(false);
			}

	    	if(update == 2 && !norsanex_devices.GetLocked()) {
				norsanex_update.FlashLatestFirmware(index);
				show_update = true;
				update_panel.SetFWActive(true);
			}
		}

		public RallaNixUpdate GetUpdate() {
			return norsanex_update;
		}

		public RallaNixOverlayList GetOverlayList() {
			return overlays;
		}

		public Norsanex.NorsanexDeviceList GetDevices() {
			return norsanex_devices.GetDevices();
		}

		public int[] GetFirmwareUpdate() {
			return norsanex_devices.GetFirmwareUpdate();
		}

		public RallaNixDevices GetNorsanexDevices() {
			return norsanex_devices;
		}
		
		public bool WaitForReconnect(int num_dev) {
			return norsanex_devices.WaitForReconnect(num_dev);
		}

		

		/// <summary>
		/// Closes the popup, clears the selection, and shows the rename field filled with the
		/// current map label. Nothing happens when there is no current map.
		/// </summary>
		public void RenameStart() {

			if(overlays.GetCurrentMap() == null) {
	      		return;
	      	}

			TogglePopup();

			bottom_panel.SetActive(false);
			overlay_panel.SetWidget(null);
			
			if(overlays.GetCurrentMap() != null) {
				overlays.GetCurrentMap().ClearSelect();
			}

			bottom_panel.SetTitle("Rename Map");

			bottom_panel.SetRename(true, overlays.GetCurrentMap().GetMapLabel());


			RefreshLayout();
		}

		/// <summary>
		/// Renames the map by creating a copy under the new name and then deleting the map under
		/// the old label. The rebuilt list is then searched for the new name. If it is not found,
		/// the device view is opened.
		/// </summary>
		public void RenameClick() {
			string label = overlays.GetCurrentOverlay().GetOverlayLabel();
			string name = bottom_panel.GetRename();
			bottom_panel.SetRename(false, string.Empty);

			// The inspector stays open after renaming only for the "Innovator's" overlay in layout
			// mode.
			if(label.Equals("Innovator's")) {
				if(layout_mode) {
					bottom_panel.SetActive(true);
					bottom_panel.SetLayoutValues();
				} else {
					bottom_panel.SetActive(false);
				}
			} else {
				bottom_panel.SetActive(false);
			}

			overlay_panel.SetWidget(null);
			
			if(overlays.GetCurrentMap() != null) {
				overlays.GetCurrentMap().ClearSelect();
			}
			
			// The old label is read before the copy is made, because after CreateNewOverlay the
			// current map is not used to find what to delete.
			string map_label = overlays.GetCurrentMap().GetMapLabel();
			overlays.CreateNewOverlay(overlays.GetCurrentOverlay(), overlays.GetCurrentMap(), name);
			overlays.DeleteOverlayMap(overlays.GetCurrentOverlay(), map_label);
			
			add_overlay = false;

			// The overlay list is reloaded and the menu rebuilt, so the indices searched below
			// match the new list.
			overlays.LoadOverlays();
		    left_panel.CreateOverlays();

		    for(int i = 0; i < overlays.GetOverlays().Count; i++) {
		    	if(overlays.GetOverlays()[i].GetOverlayLabel().Equals(label)) {
		    		List<RallaNixMap> maps = overlays.GetCurrentOverlay().GetOverlayMaps();
		    		for(int j = 0; j < maps.Count; j++) {
		    			if(maps[j].GetMapLabel().Equals(name)) {
		    				SwitchOverlay(i, j);
		    				RefreshLayout();
		    				return;
		    			}
		    		}
		    	}
		    }
		    
		    SwitchOverlay(-1, 0);
		    RefreshLayout();
		}

		public void MuteToggle() {
			mute = !mute;
			TogglePopup();
		}

		public bool GetMute() {
			return mute;
		}

		/// <summary>
		/// Copies the current values and LEDs into the original arrays, which makes the current
		/// state the point RevertMap returns to. Positions are copied only for the "Innovator's"
		/// overlay. The original arrays are filled element by element, so they keep their identity,
		/// and the loops run over the sizes of the current arrays.
		/// </summary>
		public void SetOriginal() {
	      	byte[,] values = overlays.GetCurrentMap().GetMapValuesValues();
	      	byte[,] original = overlays.GetCurrentMap().GetMapOriginal();

	      	byte[,] led = overlays.GetCurrentMap().GetMapLED();
	      	byte[,] led_original = overlays.GetCurrentMap().GetMapLEDOriginal();

	      	float[,] pos = overlays.GetCurrentMap().GetMapPositions();
	      	float[,] positions_original = overlays.GetCurrentMap().GetMapPositionsOriginal();


	      	for(int i = 0; i < values.GetLength(0); i++) {
	      		for(int j = 0; j < values.GetLength(1); j++) {
	      			original[i, j] = values[i, j];
	      		}
	      	}

	      	for(int i = 0; i < led.GetLength(0); i++) {
	      		for(int j = 0; j < led.GetLength(1); j++) {
	      			led_original[i, j] = led[i, j];
	      		}
	      	}

	      	if(overlays.GetCurrentMap().GetMapOverlay().Equals("Innovator's")) {
		      	for(int i = 0; i < pos.GetLength(0); i++) {
		      		for(int j = 0; j < pos.GetLength(1); j++) {
		      			positions_original[i, j] = pos[i, j];
		      		}
		      	}
	      	}

		    // The popup is closed and the selection cleared, and then a save is requested unless a
		    // selection change is in progress.
		    TogglePopup();

		    bottom_panel.SetActive(false);
			overlay_panel.SetWidget(null);
			
			if(overlays.GetCurrentMap() != null) {
				overlays.GetCurrentMap().ClearSelect();
			}


		    if(!save_stop) {
	      		save_map = true;
	      	}

			RefreshLayout();

	    }


	    /// <summary>
	    /// Copies the original arrays back over the current values and LEDs. Positions are restored
	    /// only for the "Innovator's" overlay, and only then are the widget buttons moved.
	    /// </summary>
	    public void RevertMap() {
	      	byte[,] values = overlays.GetCurrentMap().GetMapValuesValues();
	      	byte[,] original = overlays.GetCurrentMap().GetMapOriginal();

	      	byte[,] led = overlays.GetCurrentMap().GetMapLED();
	      	byte[,] led_original = overlays.GetCurrentMap().GetMapLEDOriginal();

	      	float[,] pos = overlays.GetCurrentMap().GetMapPositions();
	      	float[,] positions_original = overlays.GetCurrentMap().GetMapPositionsOriginal();


	      	for(int i = 0; i < values.GetLength(0); i++) {
	      		for(int j = 0; j < values.GetLength(1); j++) {
	      			values[i, j] = original[i, j];
	      		}
	      	}

	      	for(int i = 0; i < led.GetLength(0); i++) {
	      		for(int j = 0; j < led.GetLength(1); j++) {
	      			led[i, j] = led_original[i, j];
	      		}
	      	}

	      	if(overlays.GetCurrentMap().GetMapOverlay().Equals("Innovator's")) {
		      	for(int i = 0; i < pos.GetLength(0); i++) {
		      		for(int j = 0; j < pos.GetLength(1); j++) {
		      			pos[i, j] = positions_original[i, j];
		      		}
		      	}
		      	UpdateButtons();
	      	}

	      	TogglePopup();

		    bottom_panel.SetActive(false);
			overlay_panel.SetWidget(null);
			
			if(overlays.GetCurrentMap() != null) {
				overlays.GetCurrentMap().ClearSelect();
			}


		    if(!save_stop) {
	      		save_map = true;
	      	}

			RefreshLayout();
	    }

	    /// <summary>
	    /// Each popup toggle triggers a relayout, because the popup height depends on the current
	    /// overlay.
	    /// </summary>
	    public void TogglePopup() {
			popup_panel.TogglePopup();
			RefreshLayout();
		}

	    /// <summary>
	    /// Leaves the add-overlay view before switching the visualizer, so the right panel goes
	    /// back to its normal width.
	    /// </summary>
	    public void SetVisualizer(bool active) {
	    	add_overlay = false;
	    	SetShowVisualizer(active);
	    	RefreshLayout();
	    }

	    /// <summary>
	    /// Ignored while SelectWidgets runs. Otherwise the save happens on the next Update.
	    /// </summary>
	    public void Save() {
			if(!save_stop) {
	      		save_map = true;
	      	}
		}

		/// <summary>
		/// Creates a copy of the current map under its own label. The list's CreateNewOverlay
		/// returns the name the copy is stored under.
		/// </summary>
		public void DuplicateOverlay() {
			RallaNixOverlay overlay = overlays.GetCurrentOverlay();
			CreateNewOverlay(overlay, overlays.GetCurrentMap(), overlays.GetCurrentMap().GetMapLabel());
			TogglePopup();
		}

		/// <summary>
		/// Creates the overlay or map, reloads the list, rebuilds the menu, and then selects the
		/// map by the name returned from creation. A new "Innovator's" overlay starts in layout
		/// mode.
		/// </summary>
		public void CreateNewOverlay(RallaNixOverlay overlay, RallaNixMap map, string name) {
			string map_name = overlays.CreateNewOverlay(overlay, map, name);
			overlays.LoadOverlays();
			left_panel.CreateOverlays();
			add_overlay = false;

			if(overlay.GetOverlayLabel().Equals("Innovator's")) {
				this.layout_mode = true;
			}

			// The search does not stop at the first match, so if several entries match, the last
			// one is selected.
			for(int i = 0; i < overlays.GetOverlays().Count; i++) {
				if(overlays.GetOverlays()[i].GetOverlayLabel().Equals(overlay.GetOverlayLabel())) {
					for(int j = 0; j < overlays.GetOverlays()[i].GetOverlayMaps().Count; j++) {
						if(overlays.GetOverlays()[i].GetOverlayMaps()[j].GetMapLabel().Equals(map_name)) {
							SwitchOverlay(i, j);
						}
					}
				}
			}
			RefreshLayout();
		}
		
	    /// <summary>
	    /// Deletes the current map and selects the index the list returns within the same overlay.
	    /// A return of -1 opens the device view instead.
	    /// </summary>
	    public void DeleteOverlayMap() {
	    	RallaNixOverlay overlay = overlays.GetCurrentOverlay();
	    	int map = overlays.GetCurrentMapIndex();
	    	int map_ret = overlays.DeleteOverlayMap(overlay, map);
			overlays.LoadOverlays();
			left_panel.CreateOverlays();
			add_overlay = false;

			if(map_ret == -1) {
				SwitchOverlay(-1, 0);
			} else {
				for(int i = 0; i < overlays.GetOverlays().Count; i++) {
					if(overlays.GetOverlays()[i].GetOverlayLabel().Equals(overlay.GetOverlayLabel())) {
						
						if(map_ret == -1) {
							SwitchOverlay(-1, 0);
						} else {
							SwitchOverlay(i, map_ret);
						}
					}

					overlay_panel.SwitchOverlay(overlays.GetCurrentOverlay());
				}
			}
			
			RefreshLayout();
			TogglePopup();
	    }

	    /// <summary>
	    /// Only silences all notes and sets flags. The panel work happens in the next Update.
	    /// </summary>
	    public void DevicesChanged() {
	      	synthesizer.NoteOffAll(true);
	    	devices_changed = true;
	    	new_layout = true;
	    	clear_maps = true;
	    }

	    /// <summary>
	    /// The old map images are cleared first, so a null result from the device leaves the list
	    /// empty.
	    /// </summary>
	    public void CheckMaps() {
	    	var map_datas = norsanex_devices.GetOverlays(current_morph);
	    	left_panel.ClearMapImages();
	    	if(map_datas == null) {
	    		return;
	    	}
	    	left_panel.CheckMapImages(map_datas);
	    }

	    public void SetLayoutValues() {
	      	bottom_panel.SetLayoutValues();
	    }

		/// <summary>
		/// An overlay of -1 selects the device view, and map is then the device index. Otherwise it
		/// selects the given overlay and map. The edit button is enabled only for overlays, and the
		/// send button only when a device is attached.
		/// </summary>
		public void SwitchOverlay(int overlay, int map) {

			if(overlay == -1) {
	          top_panel.SetEditActive(false);
	        } else {
	          top_panel.SetEditActive(true);
	        }

	        if(GetDevices().num_devices > 0) {
	          top_panel.SetSendActive(true);
	        } else {
	          top_panel.SetSendActive(false);
	        }
	        
			// The old map's selection is cleared before switching, so no widgets stay selected in
			// the map being left.
			List<int> list = new List<int>();
			SelectWidgets(list);


			add_overlay = false;
			SetShowVisualizer(false);

			// The previous menu entry gets a transparent highlight. The new entry is highlighted
			// after the switch.
			left_panel.SetColor(new Color(0.5f, 0.5f, 0.5f, 0f), overlays.GetCurrentOverlayIndex(), overlays.GetCurrentMapIndex());
				
			overlays.SwitchOverlay(overlay, map);
			overlay_panel.SwitchOverlay(overlays.GetCurrentOverlay());
			overlay_panel.SetWidget(null);

			if(overlay == -1) {
				if(GetDevices().devices != null) {
					if(map < GetDevices().num_devices) {
						string serial = GetDevices().devices[map].SerialNumber;

						// Only letters, digits, spaces and commas are kept, and then the spaces
						// are removed. For example, "S/N 0012-3456" becomes "SN00123456", and the
						// name suffix is its last four characters, "3456". Serials of five
						// characters or fewer get no suffix.
						serial = System.Text.RegularExpressions.Regex.Replace(serial, "[^0-9A-Za-z ,]", "").Replace(" ", "");
						string name_suffix = string.Empty;	
						if(serial.Length > 5) {
							name_suffix = serial.Substring(serial.Length - 4);
						}
						Norsanex.NorsanexFirmwareInfo[] firms = norsanex_devices.GetFirmwareInfo();
						int[] battery = norsanex_devices.GetBattery();
						// Firmware text appears only when firmware info exists for this device.
						// The update flag from CheckVersion chooses the button label: 1 means
						// "Update Firmware", 2 means up to date, and other values keep "Reinstall
						// Firmware".
						if(firms != null && map < firms.GetLength(0)) {
							Norsanex.NorsanexFirmwareInfo fw = firms[map];
							string firmware_version = fw.fw_version_major + "." + fw.fw_version_minor + "." + fw.fw_version_build;
							
							overlay_panel.SetText("Morph Name: Morph-" + name_suffix + "\n" + "Serial Number: " + serial + "\n" + "Firmware Version: " + firmware_version + "\n" + "Battery: " + battery[map] + "% ");
							overlay_panel.SetUpdateText("Reinstall Firmware");
							if(GetFirmwareUpdate() != null && GetFirmwareUpdate().Length > map) {
								if(GetFirmwareUpdate()[map] == 1) {
									overlay_panel.SetUpdateText("Update Firmware");
									overlay_panel.SetText("Morph Name: Morph-" + name_suffix + "\n" + "Serial Number: " + serial + "\n" + "Firmware Version: " + firmware_version + "\n" + "Battery: " + battery[map] + "% ");
								} else if(GetFirmwareUpdate()[map] == 2) {
									overlay_panel.SetUpdateText("Reinstall Firmware");
									overlay_panel.SetText("Morph Name: Morph-" + name_suffix + "\n" + "Serial Number: " + serial + "\n" + "Firmware Version: " + firmware_version + " (Up To Date)\n" + "Battery: " + battery[map] + "% ");
								}
								overlay_panel.SetNoOverlay(true);
							}
						}

						// In the device view, the chosen device becomes the current morph.
						current_morph = map;
						left_panel.SwitchMorph(current_morph);
					} else {
						overlay_panel.SetText(string.Empty);
						overlay_panel.SetNoOverlay(false);
					}
				} else {
					overlay_panel.SetText(string.Empty);
					overlay_panel.SetNoOverlay(false);
				}
			} else {
				overlay_panel.SetText(string.Empty);
				overlay_panel.SetNoOverlay(false);
			}
			
			string overlay_label = overlays.GetCurrentOverlay().GetOverlayLabel();
			
			left_panel.SetColor(new Color(0.3f, 0.3f, 0.3f, 1), overlays.GetCurrentOverlayIndex(), overlays.GetCurrentMapIndex());
			
			// Layout mode is kept only on the "Innovator's" overlay. On any other overlay it is
			// turned off and the inspector hides.
			if(overlay_label.Equals("Innovator's")) {
				if(layout_mode) {
					bottom_panel.SetActive(true);
					bottom_panel.SetLayoutValues();
				} else {
					
					bottom_panel.SetActive(false);
				}
				
			} else {
				this.layout_mode = false;
				bottom_panel.SetActive(false);
			}

			if(overlays.GetCurrentMap() != null) {
				overlays.GetCurrentMap().ClearSelect();
			}
			
			// The "Morph" and "No Overlay" entries are titled without the " Overlay" suffix.
			if(overlays.GetCurrentOverlay().GetOverlayLabel().Equals("Morph") || overlays.GetCurrentOverlay().GetOverlayLabel().Equals("No Overlay")) {
				bottom_panel.SetTitle(overlays.GetCurrentOverlay().GetOverlayLabel());
			} else {
				bottom_panel.SetTitle(overlays.GetCurrentOverlay().GetOverlayLabel() + " Overlay");
			}

			top_panel.SetMapSame();

			RefreshLayout();
		}

		/// <summary>
		/// Changes the current device and reloads its stored map images.
		/// </summary>
		public void SwitchMorph(int i) {
			current_morph = i;
			left_panel.SwitchMorph(i);
			RefreshLayout();
			CheckMaps();
		}

		public int GetCurrentMorph() {
			return current_morph;
		}

		public void RefreshLayout() {
			refresh = true;
		}

		/// <summary>
		/// Does nothing if the state is unchanged. Opening the visualizer for a connected device
		/// with firmware 0.x below minor 8 shows the error panel, and the flag stays false.
		/// </summary>
		public void SetShowVisualizer(bool active) {
			

			if(show_visualizer != active) {
				show_visualizer = active;

				if(active) {

					if(current_morph < GetDevices().num_devices) {
						Norsanex.NorsanexFirmwareInfo info = norsanex_devices.GetFirmwareInfo()[current_morph];
						
						if(info.fw_version_major == 0 && info.fw_version_minor < 8) {
							show_visualizer = false;
							update_panel.SetErrorActive(true);
							return;
						}	
					}

					left_panel.SetColor(new Color(0.5f, 0.5f, 0.5f, 0f), overlays.GetCurrentOverlayIndex(), overlays.GetCurrentMapIndex());
					top_panel.SetEditActive(false);
					top_panel.SetSendActive(false);
					visualizer.Open(current_morph, GetDevices());
				} else {
					visualizer.Close();
				}
			}
		}

	    /// <summary>
	    /// Closes the visualizer and disables the edit and send buttons while the add-overlay view
	    /// is open.
	    /// </summary>
	    public void AddOverlay(bool active) {
	    	SetShowVisualizer(false);
	    	add_overlay = active;
	    	top_panel.SetEditActive(false);
	    	top_panel.SetSendActive(false);
	    	RefreshLayout();
	    }

		/// <summary>
		/// Hides or shows the menu. The layout pass then gives its width to the other panels.
		/// </summary>
		public void SwitchMenu() {
			show_menu = !show_menu;
			
			top_panel.SetMenu(show_menu);

			RefreshLayout();
		}


		public void UpdateButtons() {
			overlay_panel.UpdateButtons();
		}
		
		/// <summary>
		/// Replaces the current map's selection with the given indices and shows their values in
		/// the inspector. Returns early when there is no current map.
		/// </summary>
		public void SelectWidgets(List<int> selected) {
			RallaNixMap map = overlays.GetCurrentMap();
			if(map == null) {
				return;
			}
			// Save calls made while the panels are updated are ignored, until the flag is cleared
			// at the end.
			save_stop = true;

			map.ClearSelect();
			
			for(int i = 0; i < selected.Count; i++) {
				map.AddSelect(selected[i]);
			}

			overlay_panel.SetWidget(selected);

			// For "Innovator's", layout mode always shows the layout values. Otherwise the
			// inspector opens only when something is selected. Other overlays always open it, even
			// with an empty selection.
			if(overlays.GetCurrentOverlay().GetOverlayLabel().Equals("Innovator's")) {
				if(layout_mode) {
					bottom_panel.SetActive(true);
					bottom_panel.SetLayoutValues();
				} else {
					if(selected == null || selected.Count == 0) {
						bottom_panel.SetActive(false);
					} else {
						bottom_panel.SetActive(true);
						if(selected.Count > 0) {
							bottom_panel.SetValues(selected[0], map.GetMapValuesValues(), map.GetMapLED());
						}
					}
				}

			} else {
				bottom_panel.SetActive(true);
				if(selected.Count > 0) {
					bottom_panel.SetValues(selected[0], map.GetMapValuesValues(), map.GetMapLED());
				}
			}
			RefreshLayout();
			save_stop = false;
		}

		/// <summary>
		/// Returns true when the current device's settings row has 0 in column 0, or when there is
		/// no settings row for it.
		/// </summary>
		public bool WinKeyboard() {
			byte[,] settings = GetNorsanexDevices().GetSettings();
			int current_morph = GetCurrentMorph();
			if(settings != null && current_morph < settings.GetLength(0)) {
				if(settings[current_morph, 0] == 0) {
					return true;
				} else {
					return false;
				}
			} else {
				return true;
			}
		}

		/// <summary>
		/// Returns column 1 of the current device's settings row if it is 1 or 2. Any other value,
		/// or no row, gives 0.
		/// </summary>
		public int KeyboardLayout() {
			byte[,] settings = GetNorsanexDevices().GetSettings();
			int current_morph = GetCurrentMorph();
			if(settings != null && current_morph < settings.GetLength(0)) {
				if(settings[current_morph, 1] == 2) {
					return 2;
				} else if(settings[current_morph, 1] == 1) {
					return 1;
				} else {
					return 0;
				}
			} else {
				return 0;
			}
		}

		/// <summary>
		/// The value is not used. Both setters only mark the map as changed in the top panel.
		/// </summary>
		public void SetNoOverlay(int value) {
			top_panel.SetMapChanged();
		}

		public void SetInnovators(int value) {
			top_panel.SetMapChanged();
		}

		public void SetMapChanged() {
			top_panel.SetMapChanged();
		}
		
		/// <summary>
		/// Reads a map from the file and adds it under the template whose overlay label matches the
		/// map's. If no template matches, nothing is added.
		/// </summary>
		public void OpenFile(string path) {
			print("OPEN: " + path);
			RallaNixMap map = new RallaNixMap(this, path);
			RallaNixMapData[] data = RallaNixOverlayList.overlay_data;
		    for(int i = 0; i < data.Length; i++) {
				if(data[i].overlay.Equals(map.GetMapOverlay())) {
					RallaNixOverlay overlay = new RallaNixOverlay(this, data[i].overlay, data[i], 0, data[i].overlay_maps[0]);
					CreateNewOverlay(overlay, map, map.GetMapLabel());
					overlays.LoadOverlays();
				    left_panel.CreateOverlays();
					return;
				}
			}
		}
		
		public void SaveFile(string path) {
			
			print("SAVE: " + path);
			overlays.GetCurrentMap().Export(path);
		}

		/// <summary>
		/// The 2 x 2 texture is only a starting point, because LoadImage resizes it to the image
		/// read from the file. The sprite uses the full image with a centred pivot.
		/// </summary>
		public void ImportBackground(string path) {
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(path));
			overlay_panel.SetBG(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
		}



		/// <summary>
		/// Runs two requests in turn. The first gets the app version and priority, and the second
		/// gets the firmware version header. The channel is chosen by marker files, and an Internal
		/// marker takes precedence over a Developer marker. The report is sent afterwards, even if
		/// either request failed.
		/// </summary>
		IEnumerator ReadVersion() {

			string developer_path = Application.persistentDataPath + "/Developer.dat";
			string internal_path = Application.persistentDataPath + "/Internal.dat";

			WWW www;
			if(System.IO.File.Exists(internal_path)) {
				www = new WWW("http://updates.example/internal/app_version.txt");
			} else if(System.IO.File.Exists(developer_path)) {
				www = new WWW("http://updates.example/firmware/app_version.txt");
			} else {
				www = new WWW("http://updates.example/release/app_version.txt");
			}

			yield return www;
			
			if(www.error == null) {
				string version = www.text;
			
				string[] lines = version.Split('\n');
				
				// The app version response needs at least two lines, each starting with its known
				// prefix. The prefixes are removed by length without checking their text.
				if(lines.Length > 1 && lines[0].Length >= app_version.VERSION_STRING.Length && lines[1].Length >= app_version.PRIORITY_STRING.Length) {
					lines[0] = lines[0].Remove(0,app_version.VERSION_STRING.Length);
					lines[1] = lines[1].Remove(0,app_version.PRIORITY_STRING.Length);

				
					string[] version_parts = lines[0].Split('.');
                        
					int[] versInts = new int[version_parts.Length];
					// Parsing succeeds only with at least three dot-separated parts, all of them
					// integers. Any failure leaves ShouldUpdateApp unchanged.
					bool parsed = version_parts.Length >= 3;
				
					for(int i = 0; parsed && i < version_parts.Length; i++) {
						parsed = int.TryParse(version_parts[i], out versInts[i]);
					}

					int priority;
					if(parsed && int.TryParse(lines[1], out priority)) {
						app_version.updatePriority = priority;

						// The versions are compared major first, then minor, then build. Local
						// 1.4.2 against server 1.5.0 asks for an update. Against 1.4.1 it does
						// not.
						if(versionInfo.MajorVersionNumber < versInts[0]) {
							ShouldUpdateApp = true;
						} else if(versionInfo.MajorVersionNumber == versInts[0] && versionInfo.MinorVersionNumber < versInts[1]) {
							ShouldUpdateApp = true;
						} else if(versionInfo.MajorVersionNumber == versInts[0] && versionInfo.MinorVersionNumber == versInts[1] && versionInfo.BuildVersionNumber < versInts[2]) {
							ShouldUpdateApp = true;
						}
					}
				}




			}

			if(System.IO.File.Exists(internal_path)) {
				www = new WWW("http://updates.example/internal/version.h");
			} else if(System.IO.File.Exists(developer_path)) {
				www = new WWW("http://updates.example/firmware/version.h");
			} else {
				www = new WWW("http://updates.example/release/version.h");
			}
			yield return www;
			
			if(www.error == null) {
				string version = www.text;
				
				int major, minor, build;
				// Using &= runs all three lookups even if one fails. The firmware version is
				// stored only when all three are found.
				bool found = ReadDefine(version, "VERSION_MAJOR ", out major);
				
				found &= ReadDefine(version, "VERSION_MINOR ", out minor);
				
				found &= ReadDefine(version, "VERSION_BUILD ", out build);
				
				if(found) {
					app_version.MajorVersionFWServer = major;
				
					app_version.MinorVersionFWServer = minor;
				
					app_version.BuildVersionFWServer = build;

					// CheckVersion runs on a worker thread. If the firmware request or parse
					// fails, it does not run and update stays as it was.
					Thread t = new Thread(new ThreadStart(CheckVersion));
					t.Start();
				}
			}

			StartCoroutine(SendReport());
		}

		/// <summary>
		/// Finds the first occurrence of the key and reads the digits right after it. The trailing
		/// space in each key means a longer name with the same start does not match. For example,
		/// "VERSION_MINOR 12" gives 12. If the key is missing, or another character follows it
		/// instead of a digit, the result is false with a value of 0.
		/// </summary>
		private static bool ReadDefine(string text, string key, out int value) {
			value = 0;
			int index = text.IndexOf(key);
			if(index < 0) {
				return false;
			}
			int first = index + key.Length;
			int length = 0;
			while(first + length < text.Length && text[first + length] >= '0' && text[first + length] <= '9') {
				length++;
			}
			return length > 0 && int.TryParse(text.Substring(first, length), out value);
		}

		/// <summary>
		/// Runs on a worker thread. It marks each device's firmware as 1 (needs an update) or 2 (up
		/// to date) against the server version. After the loop, app_version holds the last device's
		/// values. It then waits two seconds and sets update to 1 for Update to pick up.
		/// </summary>
		void CheckVersion() {
			Norsanex.NorsanexFirmwareInfo[] firms = norsanex_devices.GetFirmwareInfo(); 
			if (firms != null) {
				for (int i = 0; i < firms.Length; i++) {
					app_version.MajorVersionFW = firms[i].fw_version_major;
					app_version.MinorVersionFW = firms[i].fw_version_minor;
					app_version.BuildVersionFW = firms[i].fw_version_build;
					app_version.SerialNumber = GetDevices().devices[i].SerialNumber;
					// Firmware 0.x below minor 6 is always marked for update, whatever the server
					// version.
					if (app_version.MajorVersionFW == 0 && app_version.MinorVersionFW < 6) {
						GetFirmwareUpdate()[i] = 1;
					}
					else {
						// The comparison is ordered by major, minor, build. Device 1.2.9 against
						// server 1.3.0 gives 1. Equal versions give 2.
						if (app_version.MajorVersionFWServer > app_version.MajorVersionFW) {
							GetFirmwareUpdate()[i] = 1;
						}
						else if ((app_version.MajorVersionFWServer == app_version.MajorVersionFW) && (app_version.MinorVersionFWServer > app_version.MinorVersionFW)) {
							GetFirmwareUpdate()[i] = 1;
						}
						else if ((app_version.MajorVersionFWServer == app_version.MajorVersionFW) && (app_version.MinorVersionFWServer == app_version.MinorVersionFW) && (app_version.BuildVersionFWServer > app_version.BuildVersionFW)) {
							GetFirmwareUpdate()[i] = 1;
						}
						else {
							GetFirmwareUpdate()[i] = 2;
						}
					}
				}
			}
			Thread.Sleep(2000);
			update = 1;
		}

		/// <summary>
		/// Sends a JSON report with the current tick count, the serial, the device firmware version
		/// and the app version to the host named in app_version. The response is not read.
		/// </summary>
		IEnumerator SendReport () {
			NorsanexAnalyticsReport jsonAnalytics = new NorsanexAnalyticsReport{TimeStamp = System.DateTime.Now.Ticks, SerialNumber = app_version.SerialNumber, DeviceVersionNumber = app_version.MajorVersionFW + "." + app_version.MinorVersionFW + "." + app_version.BuildVersionFW, AppVersionNumber = versionInfo.MajorVersionNumber + "." + versionInfo.MinorVersionNumber + "." + versionInfo.BuildVersionNumber};
			string reportJson = JsonUtility.ToJson(jsonAnalytics);
			byte[] body = Encoding.UTF8.GetBytes(reportJson);
			Hashtable headers = new Hashtable();
			headers.Add("Content-Type", "application/json");
			var headerDict = RallaNixMapper.HashTableToDictionary<string, string>(headers);
			

			WWW www = new WWW("http://" + app_version.targetURL + "/api/senselanalytics", body, headerDict);
			
			yield return www;
		}


		/// <summary>
		/// Casts each key and value to the requested types. An entry of the wrong type throws
		/// InvalidCastException.
		/// </summary>
		public static Dictionary<K, V> HashTableToDictionary<K, V>(Hashtable table) 
		{
		    Dictionary<K, V> outputDict = new Dictionary<K, V>();
		    foreach (DictionaryEntry entry in table) {
		        outputDict.Add((K)entry.Key, (V)entry.Value);
		    }
		    return outputDict;
		}


		/// <summary>
		/// Refused while another device write holds the lock. Otherwise the overlay panel shows
		/// progress while ClearMaps runs on its own thread.
		/// </summary>
		public void ClearMorph() {
			if(norsanex_devices.GetLocked()) {
				return;
			}
			overlay_panel.flashState = 1;
			Thread t = new Thread(new ThreadStart(ClearMaps));
			t.Start();
		}

		/// <summary>
		/// Holds the device lock while it fills the overlay flash area with 0xFF bytes and then
		/// writes the reset register. It then reports state 2 for two seconds before returning to
		/// 0, setting refresh each time. The done state is reported even when the device could not
		/// be found.
		/// </summary>
		private void ClearMaps () {
			norsanex_devices.SetLocked(true);
			// The buffer is 128 * 72 = 9216 bytes.
			byte[] buf = new byte[128*72];
			Norsanex.NorsanexDevice device = Norsanex.NorsanexDevice.GetDeviceByID((byte)current_morph);
			for (int i = 0; i < 128*72; i++) {
				buf[i] = 0xFF;
			}


			if (device != null && device.IsOpen) {
				device.WriteRegisterVS(Norsanex.NorsanexRegisterMap.FLASH_OVERLAYS, buf, 0);
				device.WriteRegister(Norsanex.NorsanexRegisterMap.FLASH_APP_RESET, new byte[] { 1 });
				device.Close(false);
			}

			overlay_panel.flashState = 2;
			norsanex_devices.SetLocked(false);
			clear_maps = true;
			
			refresh = true;
			Thread.Sleep(2000);
			overlay_panel.flashState = 0;
			refresh = true;
		}

		/// <summary>
		/// Refused while the device lock is held. Otherwise the top panel shows progress while
		/// FlashMap runs on its own thread.
		/// </summary>
		public void FlashToMorph() {

			if(norsanex_devices.GetLocked()) {
				return;
			}
			top_panel.flashState = 1;
			Thread t = new Thread(new ThreadStart(FlashMap));
			t.Start();
		}

		/// <summary>
		/// Holds the device lock while it writes the current map into the device's overlay flash
		/// image and resets the device. The image is 50 * 256 = 12800 bytes: the existing contents
		/// are read first, then the header and this overlay's data block are rewritten.
		/// </summary>
		private void FlashMap () {
			
			byte[] buf = new byte[50*256];
			norsanex_devices.SetLocked(true);

			Norsanex.NorsanexDevice device = Norsanex.NorsanexDevice.GetDeviceByID((byte)current_morph);
			// With no open device, the flash state and the lock are reset and nothing is written.
			if(device == null || !device.IsOpen) {
				top_panel.flashState = 0;
				refresh = true;
				norsanex_devices.SetLocked(false);
				return;
			}
			Norsanex.NorsanexFirmwareInfo fw = device.GetFirmwareInfo();
			
			int fw_version_major = fw.fw_version_major;
			int fw_version_minor = fw.fw_version_minor;

			// Firmware 0.x up to minor 14 is not flashed. The force-update flag makes Update show
			// the error panel.
			if(fw_version_major == 0 && fw_version_minor <= 14) {
				device.Close(false);
				show_force_update = true;

				top_panel.flashState = 0;
	      		refresh = true;
	      		new_layout = true;

	      		norsanex_devices.SetLocked(false);
				return;
			}

			top_panel.flashState = 1;
			int num_read = 0;
			
			if (device != null && device.IsOpen) {
				num_read = (int) device.ReadRegisterVS(Norsanex.NorsanexRegisterMap.FLASH_OVERLAYS, buf);
			}

			byte[] header = {0xCA, 0xFE, 0xFE, 0xED, 0x00, 0x32, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF,
			0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};

	      	
			// Each overlay label has a fixed 4-byte header entry at this offset. Labels not in the
			// list share the last entry.
			int address = 0;
			string overlay = overlays.GetCurrentOverlay().GetOverlayLabel();

			if(overlay.Equals("Music Production")) {
				address = 0x14; 
			} else if(overlay.Equals("QWERTY Keyboard")) {
				address = 0x0C; 
			} else if(overlay.Equals("Piano")) {
				address = 0x10; 
			} else if(overlay.Equals("Drum Pad")) {
				address = 0x18; 
			} else if(overlay.Equals("Art")) {
				address = 0x1C; 
			} else if(overlay.Equals("Gaming")) {
				address = 0x20;
			} else if(overlay.Equals("Video Editing")) {
				address = 0x28;
			} else if(overlay.Equals("Innovator's")) {
				address = 0x2C;
			} else if(overlay.Equals("No Overlay")) {
				address = 0x30; 
			} else if(overlay.Equals("Morph")) {
				address = 0x24;
			} else {
				address = 0x34;
			}


			int pos = 0;

			// If nothing was read from the device, the whole header table is written. Otherwise
			// only its first 12 bytes are, and the existing entries after them are kept.
			if(num_read == 0) {
				for(int i = 0; i < header.Length; i++) {
					buf[pos++] = header[i];
				}
			} else {
				for(int i = 0; i < 0x0C; i++) {
					buf[pos++] = header[i];
				}
			}

			header[address] = 0x00;
			header[address+1] = (byte) (address-8);
			header[address+2] = 0x07;
			header[address+3] = 0x08;

			// The entry's second byte is address - 8, which is also the data block's page. For
			// example, "Piano" at 0x10 writes 00, 08, 07, 08, and its data starts at 0x08 << 8 =
			// 2048.
			buf[address] = 0x00;
			buf[address+1] = (byte) (address-8);
			buf[address+2] = 0x07;
			buf[address+3] = 0x08;


			if(overlay.Equals("Innovator's")) {
				// For "Innovator's" (0x2C), the data starts at 0x24 << 8 = 9216. The block begins
				// with the map version and three zero bytes.
				pos = (address-8) << 8;

				buf[pos++] = (byte) RallaNixOverlay.MAP_VERSION_END;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;

				byte[,] values = overlays.GetCurrentMap().GetMapValuesValues();
				byte[,] led = overlays.GetCurrentMap().GetMapLED();
				float[,] position = overlays.GetCurrentMap().GetMapValues().positions;
				
				
				// Each widget record is 22 bytes: 7 value bytes, 3 LED bytes, and 4 positions of
				// two bytes each.
				for(int i = 0; i < values.GetLength(0); i++) {
					for(int j = 0; j < 7; j++) {
						buf[pos++] = values[i, j];	
					}

					for(int j = 0; j < 3; j++) {
						buf[pos++] = led[i,j];
					}

					for(int j = 0; j < 4; j++) {
						buf[pos++] = (byte) position[i,j];
						buf[pos++] = (byte) (position[i, j] * 256);
					}
				}


			} else if(overlay.Equals("Morph")) {
				// The "Morph" block holds the current device's settings row. With no row, eight
				// fixed default bytes are written instead.
				pos = (address-8) << 8;

				buf[pos++] = (byte) RallaNixOverlay.MAP_VERSION_END;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;

				byte[,] settings = GetNorsanexDevices().GetSettings();
				if(current_morph < settings.GetLength(0)) {
					for(int i = 0; i < settings.GetLength(1); i++) {
						buf[pos++] = settings[current_morph, i];
					}
				} else {
					buf[pos++] = 0x00;
					buf[pos++] = 0x00;
					buf[pos++] = 0x01;
					buf[pos++] = 0x0F;
					buf[pos++] = 0x01;
					buf[pos++] = 0x01;
					buf[pos++] = 0x01;
					buf[pos++] = 0x00;
				}
				
				
			} else {
				// Other overlays write 10-byte widget records (7 value bytes and 3 LED bytes)
				// after the version bytes.
				pos = (address-8) << 8;

				buf[pos++] = (byte) RallaNixOverlay.MAP_VERSION_END;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;
				buf[pos++] = 0x00;

				byte[,] values = overlays.GetCurrentMap().GetMapValuesValues();
				byte[,] led = overlays.GetCurrentMap().GetMapLED();

				for(int i = 0; i < values.GetLength(0); i++) {
					for(int j = 0; j < 7; j++) {
						buf[pos++] = values[i, j];	
					}

					for(int j = 0; j < 3; j++) {
						buf[pos++] = led[i,j];
					}
				}

				// The map label is written between two pairs of 0x0D bytes. ASCII encoding
				// replaces any non-ASCII character with '?'.
				buf[pos++] = 0x0D;
				buf[pos++] = 0x0D;
				byte[] label = System.Text.Encoding.ASCII.GetBytes(overlays.GetCurrentMap().GetMapLabel());

				for(int j = 0; j < label.Length; j++) {
					buf[pos++] = label[j];
				}
				
				buf[pos++] = 0x0D;
				buf[pos++] = 0x0D;
				
			}

			// The whole buffer is written from offset 0. The reset register is then written before
			// the device is closed.
			if (device != null && device.IsOpen) {
				device.WriteRegisterVS(Norsanex.NorsanexRegisterMap.FLASH_OVERLAYS, buf, 0);
				device.WriteRegister(Norsanex.NorsanexRegisterMap.FLASH_APP_RESET, new byte[] { 1 });
				device.Close(false);
			}
			
			
			// The lock is released before the done state is shown. After two seconds, new_layout
			// makes Update reread the device's maps.
			norsanex_devices.SetLocked(false);
			
			top_panel.flashState = 2;
			refresh = true;
			Thread.Sleep(2000);
			top_panel.flashState = 0;
			refresh = true;
			new_layout = true;
			
			
		}
	}
}

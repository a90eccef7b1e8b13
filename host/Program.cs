// The scene Unity starts RallaNixMapper from, with the prefabs and scene objects its public fields were
// given, built in code; then the player runs.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;
using RallaNix;
using uFileBrowser;

class Program {
    static Font font;

    static void Main(string[] args) {
        // Loaded first because every MakeText call below reads this static field when it sets the
        // text's font.
        font = Resources.Load<Font>("Fonts/Arboria-Book");

        // A screen-space canvas holds the mapper, filling the screen from the bottom left, and the dialogs above it.
        GameObject canvas = Make("Canvas", null);
        canvas.AddComponent<Canvas>();
        GameObject mapperObject = MakeStretched("RallaNixMapper", canvas);
        // MakeStretched set the pivot to the centre; with zero anchored position and size the
        // mapper still covers the canvas, but its local origin moves to the bottom-left corner.
        mapperObject.GetComponent<RectTransform>().pivot = Vector2.zero;
        mapperObject.AddComponent<AudioSource>();
        RallaNixMapper mapper = mapperObject.AddComponent<RallaNixMapper>();
        // The version is 1.0.0; it is compared with app_version.txt and displayed as "v1.0.0".
        mapper.versionInfo = new NorsanexVersionInfo { MajorVersionNumber = 1, MinorVersionNumber = 0, BuildVersionNumber = 0 };

        // Prefabs are assets, not scene objects: active roots under an inactive holder, so instances start active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // Transparent until hovered. The left panel's entries use this prefab and then overwrite
        // only the normal colour through SetButtonColor, so the 30% white highlight survives.
        mapper.button_overlay_prefab = MakeButton("Button Overlay", prefabs, new Color(1, 1, 1, 0), new Color(1, 1, 1, 0.3f)).gameObject;
        // The left panel replaces this button's sprite per Morph through image.overrideSprite;
        // only the tint colours come from here.
        mapper.button_radio_prefab = MakeButton("Button Radio", prefabs, Color.white, new Color(0.96f, 0.96f, 0.96f)).gameObject;
        mapper.button_widget_prefab = MakeButton("Button Widget", prefabs, Color.clear, Color.clear).gameObject;
        // The left panel finds this button's Text through GetComponentInChildren, sets it to
        // "Update" and sizes its font by panel width, so the Text child below must stay.
        Button update = MakeButton("Button Update", prefabs, new Color(0.3f, 0.3f, 0.3f), new Color(0.4f, 0.4f, 0.4f));
        MakeText("Text", update.gameObject, "Button", Color.white, TextAnchor.MiddleCenter);
        mapper.button_update_prefab = update.gameObject;
        mapper.dropdown_prefab = MakeDropdown(prefabs);
        mapper.input_field_prefab = MakeInputField(prefabs);

        // The dialogs, centred above the mapper (which sizes them), each hand the chosen path to the mapper.
        mapper.import = MakeDialog("import", canvas, mapper.OpenFile);
        mapper.export = MakeDialog("export", canvas, mapper.SaveFile);
        // Both export dialogs end in SaveFile; they differ only in the field that holds them.
        mapper.export_layout = MakeDialog("export_layout", canvas, mapper.SaveFile);
        mapper.import_bg = MakeDialog("import_bg", canvas, mapper.ImportBackground);
        mapper.tool = Make("tool", canvas);
        // The UI manager lives on the tool object, so it is inactive while tool is.
        mapper.ui_manager = mapper.tool.AddComponent<DG.UIManager>();
        mapper.tool.SetActive(false);
        mapper.visualizer = new GameObject("visualizer").AddComponent<NorsanexVisualizer>();
        mapper.visualizer.gameObject.SetActive(false);

        // Runs only after every public field above has been assigned.
        Player.Run(args);
    }

    /// <summary>
    /// new GameObject has only a plain Transform, so a RectTransform is added; SetParent with false
    /// keeps local values rather than world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent) {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        if (parent != null) {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    // A child that fills its parent.
    static GameObject MakeStretched(string name, GameObject parent) {
        GameObject go = Make(name, parent);
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;
        // With anchors 0 to 1 and a zero sizeDelta, the rect is exactly its parent's size, centred
        // at a zero offset.
        rt.sizeDelta = Vector2.zero;
        return go;
    }

    static Text MakeText(string name, GameObject parent, string text, Color color, TextAnchor alignment) {
        Text t = MakeStretched(name, parent).AddComponent<Text>();
        t.font = font;
        // A starting size; the left panel resets fontSize from the panel width on every layout.
        t.fontSize = 14;
        t.text = text;
        t.color = color;
        t.alignment = alignment;
        return t;
    }

    static Image MakeImage(string name, GameObject parent) {
        Image image = Make(name, parent).AddComponent<Image>();
        // White leaves the button's tint colours unchanged, since the Image colour is multiplied
        // by the tint.
        image.color = Color.white;
        return image;
    }

    static Button MakeButton(string name, GameObject parent, Color normal, Color highlighted) {
        Image image = MakeImage(name, parent);
        Button button = image.gameObject.AddComponent<Button>();
        button.image = image;
        // ColorBlock is a struct, so it is copied, edited and assigned back; editing button.colors
        // in place would be lost.
        ColorBlock colors = button.colors;
        colors.normalColor = normal;
        colors.highlightedColor = highlighted;
        button.colors = colors;
        return button;
    }

    static GameObject MakeDropdown(GameObject parent) {
        Image image = MakeImage("Dropdown", parent);
        Dropdown dropdown = image.gameObject.AddComponent<Dropdown>();
        dropdown.image = image;
        Color grey = new Color(0.2f, 0.2f, 0.2f);
        dropdown.captionText = MakeText("Label", image.gameObject, string.Empty, grey, TextAnchor.MiddleLeft);

        // The list hangs from the dropdown's bottom edge: pivot at its top, 2 units above that
        // edge, 150 units tall.
        Image template = MakeImage("Template", image.gameObject);
        RectTransform rt = template.GetComponent<RectTransform>();
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = new Vector2(1, 0);
        rt.pivot = new Vector2(0.5f, 1);
        rt.anchoredPosition = new Vector2(0, 2);
        rt.sizeDelta = new Vector2(0, 150);
        GameObject content = Make("Content", template.gameObject);
        rt = content.GetComponent<RectTransform>();
        rt.anchorMin = new Vector2(0, 1);
        rt.anchorMax = Vector2.one;
        rt.pivot = new Vector2(0.5f, 1);
        // Content is pinned to the template's top and is 28 units tall, leaving room for one
        // 20-unit item centred in it.
        rt.sizeDelta = new Vector2(0, 28);
        GameObject item = Make("Item", content);
        rt = item.GetComponent<RectTransform>();
        rt.anchorMin = new Vector2(0, 0.5f);
        rt.anchorMax = new Vector2(1, 0.5f);
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.sizeDelta = new Vector2(0, 20);
        item.AddComponent<Toggle>().isOn = true;
        // The dropdown copies this item per option and writes each option's label into this Text.
        dropdown.itemText = MakeText("Item Label", item, string.Empty, grey, TextAnchor.MiddleLeft);
        ScrollRect scroll = template.gameObject.AddComponent<ScrollRect>();
        scroll.content = content.GetComponent<RectTransform>();
        // The template is its own viewport, so the scroll view clips to the 150-unit list.
        scroll.viewport = template.GetComponent<RectTransform>();
        scroll.vertical = true;
        DropdownAutoScroll autoScroll = template.gameObject.AddComponent<DropdownAutoScroll>();
        autoScroll.dropdownRef = dropdown;
        autoScroll.scrollRectRef = scroll;
        dropdown.template = template.GetComponent<RectTransform>();
        // The template stays hidden; the dropdown shows a copy of it when opened.
        template.gameObject.SetActive(false);
        return image.gameObject;
    }

    static GameObject MakeInputField(GameObject parent) {
        Image image = MakeImage("InputField", parent);
        InputField input = image.gameObject.AddComponent<InputField>();
        input.image = image;
        // The same grey as the text at half alpha, shown only while the field is empty.
        input.placeholder = MakeText("Placeholder", image.gameObject, "Enter text...", new Color(0.2f, 0.2f, 0.2f, 0.5f), TextAnchor.MiddleLeft);
        input.textComponent = MakeText("Text", image.gameObject, string.Empty, new Color(0.2f, 0.2f, 0.2f), TextAnchor.MiddleLeft);
        return image.gameObject;
    }

    static GameObject MakeDialog(string name, GameObject parent, UnityEngine.Events.UnityAction<string> chosen) {
        GameObject dialog = Make(name, parent);
        // The browser calls chosen with the selected path; the dialog is hidden until something
        // activates it.
        dialog.AddComponent<FileBrowser>().onFileSelected.AddListener(chosen);
        dialog.SetActive(false);
        return dialog;
    }
}

// The start: does the engine's part. It builds the scene, runs frames, and turns each typed line into a tap or a
// key press, then prints the screen.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Main()
    {
        Build();
        Console.Write(Renderer.Draw());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Do(line));
        }
    }

    // The scene as the Unity scene holds it, up to the end of its first frames.
    public static void Build()
    {
        Engine.Reset();
        var canvas = new GameObject("Canvas").transform;
        Renderer.screen = canvas;
        var prefabs = Panel("Prefabs", null, false).transform;

        var editing = Manager<EditingHandler>();
        editing.rootArtboard = Panel("Artboard", canvas).transform;
        editing.rootArtboard.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1080);
        editing.rootArtboard.gameObject.AddComponent<Image>();
        editing.panelTabEditor = Panel("TabEditor", canvas);
        editing.panelArtboardEditor = Panel("ArtboardEditor", editing.panelTabEditor.transform);
        editing.panelTextEditor = Panel("TextEditor", editing.panelTabEditor.transform);
        editing.panelImageEditor = Panel("ImageEditor", editing.panelTabEditor.transform);
        editing.panelTabImage = Panel("TabImage", canvas);
        editing.panelQuotesDB = Panel("QuotesDB", canvas, false);
        editing.panelImageDB = Panel("ImageDB", canvas, false);
        editing.panelImageDB.AddComponent<ImagesDBViewController>();
        editing.panelSidePanel = Panel("SidePanel", canvas, false);
        editing.panelSidePanel.AddComponent<SidePanelViewController>();
        editing.panelSaving = Panel("Saving", canvas, false);
        editing.panelWatermark = Panel("Watermark", canvas, false);
        editing.panelShare = Panel("Share", canvas, false);

        editing.prfObjText = Panel("Text", prefabs);
        editing.prfObjText.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 200);
        var text = editing.prfObjText.AddComponent<Text>();
        text.alignment = TextAnchor.MiddleCenter;
        text.font = new Font("Sans");
        editing.prfObjText.AddComponent<InputField>();
        editing.prfObjImage = Panel("Image", prefabs);
        editing.prfObjImage.GetComponent<RectTransform>().sizeDelta = new Vector2(500, 500);
        editing.prfObjImage.AddComponent<Image>();
        editing.prfObjImage.AddComponent<BoxCollider2D>();

        var layers = Manager<LayersHandler>();
        layers.rootLayers = Panel("Layers", canvas).transform;
        layers.prfLayerImage = Panel("LayerImage", prefabs);
        layers.prfLayerImage.AddComponent<Image>();
        layers.prfLayerText = Panel("LayerText", prefabs);
        layers.prfLayerText.AddComponent<Text>();

        Manager<WindowPopupHandler>().panelPopupQuit = Panel("PopupQuit", canvas, false);
        Manager<FontDB>().fonts = new[] { new TMP_FontAsset { name = "Sans" }, new TMP_FontAsset { name = "Serif" } };
        Manager<UIManager>();
        Manager<AdmobHandler>();
        Manager<ImageExportHandler>();
        Engine.Run();
    }

    static GameObject Panel(string _name, Transform _parent, bool _active = true)
    {
        var panel = new GameObject(_name);
        panel.transform.SetParent(_parent);
        panel.SetActive(_active);
        return panel;
    }

    static T Manager<T>() where T : MonoBehaviour, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // One typed line: a tap on what it names, or a key press; then frames run until no coroutine waits.
    public static string Do(string _line)
    {
        var editing = EditingHandler.Instance;
        var popup = WindowPopupHandler.Instance;
        var words = _line.Split(' ');
        string rest = _line.Substring(words[0].Length).Trim();
        Action tap = words[0] switch
        {
            "text" => editing.CreateTextElement,
            "quote" => () => editing.CreateTextElementWithText(rest.Split('|')[0], rest.Contains('|') ? rest.Split('|')[1] : ""),
            "newtext" => editing.BtnNewObjTextPressed,
            "newimage" => editing.BtnNewObjImagePressed,
            "image" => () => editing.CreateImageElementWithSprite(Sprite.Create(Texture(words), new Rect(0, 0, int.Parse(words[1]), int.Parse(words[2])), Vector2.zero), words.Length > 3),
            "photo" => () => editing.CreateImageElementWithTexture2D(words.Length > 1 ? Texture(words) : null),
            "select" => () => editing.SetSelectedElement(editing.rootArtboard.GetChild(int.Parse(rest)).gameObject),
            "left" => editing.BtnTextAlignLeft,
            "center" => editing.BtnTextAlignCenter,
            "right" => editing.BtnTextAlignRight,
            "edit" => editing.BtnEditQuotePressed,
            "type" => () => InputField.focused.text = rest,
            "font" => () => editing.OnChangeFont(new Font(rest)),
            "color" => () => editing.OnPreColorSelected(Swatch(new Color(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3])))),
            "full" => editing.BtnResizeToFullPressed,
            "back" => editing.BtnSendBackToSelectedPressed,
            "front" => editing.BtnSendFrontToSelectedPressed,
            "delete" => editing.BtnDeleteSelectedPressed,
            "clear" => editing.BtnClearAllPressed,
            "load" => editing.SetupArtboardBeforeLoadingProject,
            "share" => editing.BtnSharePressed,
            "menu" => () => editing.panelSidePanel.SetActive(true),
            "escape" => () => Engine.Press(KeyCode.Escape),
            "yes" when popup.panelPopupQuit.activeSelf => () => popup.BtnPopupPressed(POPUP_BUTTONS.btnYes),
            "no" when popup.panelPopupQuit.activeSelf => () => popup.BtnPopupPressed(POPUP_BUTTONS.btnNo),
            _ => () => { },
        };
        try
        {
            tap();
        }
        catch (Exception e)
        {
            // As in Unity, a failing handler is logged and the app goes on.
            Debug.Log(e);
        }
        Engine.Run();
        return Renderer.Draw();
    }

    static Texture2D Texture(string[] _words)
    {
        return new Texture2D(int.Parse(_words[1]), int.Parse(_words[2]));
    }

    static Image Swatch(Color _color)
    {
        var swatch = new GameObject("Swatch").AddComponent<Image>();
        swatch.color = _color;
        return swatch;
    }
}

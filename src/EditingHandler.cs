/*
 * Runs the artboard editor: it creates image and text elements as children of rootArtboard, tracks
 * the selected one in lastSelectedElement, and switches which editor panel is visible. Each change
 * of selection first broadcasts "ybs_OnDeselectElements" so listeners drop their own selection
 * state before the new element is recorded. Each element's local z is set to minus (sibling index
 * + 1), and the create, resize and reorder methods reapply this after changing order. The styling
 * buttons act on lastSelectedElement and assume it carries the matching Image, Text or InputField
 * component. Sharing clears the selection, waits for the end of the frame, then asks
 * ImageExportHandler to save the image.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using SellaBex;
using SimpleFileBrowser;

public class EditingHandler : SellaBex.UnityPersistentSingleton<EditingHandler>
{
    public Transform rootArtboard;
    public GameObject prfObjText;
    public GameObject prfObjImage;

    public GameObject panelImageEditor;
    public GameObject panelTextEditor;
    public GameObject panelArtboardEditor;
    public GameObject panelShare;
    public GameObject panelTabEditor;
    public GameObject panelTabImage;
    public GameObject panelQuotesDB;
    public GameObject panelImageDB;
    public GameObject panelWatermark;
    public GameObject panelSidePanel;
    public GameObject panelSaving;

    /// <summary>
    /// The selected element; rootArtboard's own GameObject stands for "nothing selected", which is
    /// why deletion compares against it.
    /// </summary>
    GameObject lastSelectedElement;
    /// <summary>
    /// Assigned only in SetSelectedElement, from whether the element has an Image.
    /// </summary>
    ELEMENT_TYPE lastSelectedElementType;
    Vector2 _rayPos;
    RaycastHit2D _hit;
    /// <summary>
    /// Set true by SetSelectedElement and false by CleanArtboardSelections; the create and delete
    /// methods leave it unchanged.
    /// </summary>
    bool isElementSelected;

    // Start is called before the first frame update
    void Start()
    {
        // Starting with the root as selection means Delete destroys nothing before an element is
        // chosen.
        lastSelectedElement = rootArtboard.gameObject;
        EnableArtboardEditor();
    }

    // Update is called once per frame
    void Update()
    {
        // All key and touch handling waits until UIManager reports that loading has finished.
        if (!UIManager.Instance.isLoadingCompleted)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("KeyCode.Escape");
            // Escape closes the topmost layer first: the side panel, otherwise the image browser,
            // otherwise it asks about quitting; in every branch the artboard selection is cleared
            // afterwards.
            if (panelSidePanel.GetComponent<SidePanelViewController>().isActive())
            {
                panelSidePanel.GetComponent<SidePanelViewController>().HidePanelSide();
            }
            else
            if (panelImageDB.GetComponent<ImagesDBViewController>().isActive())
            {
                panelImageDB.GetComponent<ImagesDBViewController>().Hide();
            }
            else
            {
                WindowPopupHandler.Instance.ShowPopupQuit(OnResultPopupQuit);
            }
            CleanArtboardSelections();
        }

        UpdateForTouch();

    }

    void UpdateForTouch() { }
    void UpdateForMouse() { }

    public void BtnSharePressed()
    {
        // Runs as a coroutine because the capture has to wait for frame boundaries.
        StartCoroutine(CleanArtboardAndCaptureSceen());
    }

    public void CleanArtboardSelections()
    {
        // DisableTabs hides the share panel too, and EnableArtboardEditor then turns
        // panelTabEditor back on.
        DisableTabs();
        Messenger.Broadcast("ybs_OnDeselectElements");
        lastSelectedElement = rootArtboard.gameObject;
        EnableArtboardEditor();
        panelImageDB.GetComponent<ImagesDBViewController>().Hide();
        isElementSelected = false;
    }

    IEnumerator CleanArtboardAndCaptureSceen()
    {
        CleanArtboardSelections();

        // CleanArtboardSelections has just re-enabled this panel, so it is hidden again before the
        // frame is captured.
        panelArtboardEditor.SetActive(false);

        // Waiting for the end of the frame lets the frame with the panels hidden finish rendering
        // before SaveImage runs.
        yield return new WaitForEndOfFrame();

        ImageExportHandler.Instance.SaveImage();

        // The watermark and share panels appear only after a 0.1 s delay, so they come up after
        // the save call.
        yield return new WaitForSeconds(0.1f);
        panelWatermark.SetActive(true);
        panelShare.SetActive(true);

    }




    /// <summary>
    /// Each Enable method calls DisableTabs first, then shows the tab editor with exactly one of
    /// the three editor panels.
    /// </summary>
    public void EnableImageEditor()
    {
        DisableTabs();
        panelTabEditor.SetActive(true);
        panelImageEditor.SetActive(true);
        panelTextEditor.SetActive(false);
        panelArtboardEditor.SetActive(false);
    }
    public void EnableTextEditor()
    {
        DisableTabs();
        panelTabEditor.SetActive(true);
        panelTextEditor.SetActive(true);
        panelImageEditor.SetActive(false);
        panelArtboardEditor.SetActive(false);
    }
    public void EnableArtboardEditor()
    {
        DisableTabs();
        panelTabEditor.SetActive(true);
        panelArtboardEditor.SetActive(true);
        panelImageEditor.SetActive(false);
        panelTextEditor.SetActive(false);
    }

    /// <summary>
    /// The tab editor that CleanArtboardSelections turned back on is hidden again here; no element
    /// is created in this method.
    /// </summary>
    public void BtnNewObjTextPressed()
    {
        CleanArtboardSelections();
        DisableTabs();
    }

    /// <summary>
    /// Opens only the image tab and the image browser; the element itself is created later by one
    /// of the CreateImageElement methods.
    /// </summary>
    public void BtnNewObjImagePressed()
    {
        CleanArtboardSelections();
        DisableTabs();
        panelTabImage.SetActive(true);
        panelImageDB.GetComponent<ImagesDBViewController>().Show();
    }

    public void DisableTabs()
    {
        panelTabEditor.SetActive(false);
        panelTabImage.SetActive(false);
        panelShare.SetActive(false);
    }

    /// <summary>
    /// The root artboard is never destroyed, and selection always falls back to it.
    /// </summary>
    public void BtnDeleteSelectedPressed()
    {
        Messenger.Broadcast("ybs_OnDeselectElements");
        if (lastSelectedElement != rootArtboard.gameObject)
        {
            Destroy(lastSelectedElement);
        }
        lastSelectedElement = rootArtboard.gameObject;

        EnableArtboardEditor();
    }

    public void BtnClearAllPressed()
    {
        Messenger.Broadcast("ybs_OnDeselectElements");
        // Destroy is deferred to the end of the frame, so childCount and the GetChild indices stay
        // stable and every child gets destroyed.
        for (int i = 0; i < rootArtboard.childCount; i++)
        {
            Destroy(rootArtboard.GetChild(i).gameObject);
        }
        lastSelectedElement = rootArtboard.gameObject;
        EnableArtboardEditor();
    }







    public void OnResultPopupQuit(POPUP_BUTTONS _btn)
    {
        // Only btnYes quits; any other button result does nothing.
        if (_btn == POPUP_BUTTONS.btnYes)
        {
            Application.Quit();
            return;
        }
    }












    /// <summary>
    /// Fits the selected element to the artboard rect at scale 1 and centres it on the artboard;
    /// preserveAspect keeps the sprite's ratio inside that box. It assumes the selection has an
    /// Image.
    /// </summary>
    public void BtnResizeToFullPressed()
    {
        float w = rootArtboard.GetComponent<RectTransform>().rect.width;
        float h = rootArtboard.GetComponent<RectTransform>().rect.height;

        lastSelectedElement.GetComponent<Image>().preserveAspect = true;

        lastSelectedElement.GetComponent<RectTransform>().localScale = Vector3.one;
        lastSelectedElement.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        lastSelectedElement.GetComponent<RectTransform>().position = rootArtboard.GetComponent<RectTransform>().position;


        // Reapplies the z rule: an element at sibling index 2 gets z = -3.
        Vector3 newZ = lastSelectedElement.transform.localPosition;
        newZ.z = -(lastSelectedElement.transform.GetSiblingIndex() + 1);
        lastSelectedElement.transform.localPosition = newZ;
    }

    /// <summary>
    /// Each alignment keeps vertical centring and changes only the horizontal anchor.
    /// </summary>
    public void BtnTextAlignLeft()
    {
        lastSelectedElement.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
    }

    public void BtnTextAlignCenter()
    {
        lastSelectedElement.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
    }

    public void BtnTextAlignRight()
    {
        lastSelectedElement.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
    }


    public void BtnEditQuotePressed()
    {
        // Focusing the InputField lets the user type into the selected text element.
        lastSelectedElement.GetComponent<InputField>().Select();
    }

    public void OnShowFontListPressed()
    {
    }

    public void OnChangeFont(Font _font)
    {
        lastSelectedElement.GetComponent<Text>().font = _font;
    }











    void OnColorChanged(Color newColor)
    {
        // Images are tinted when present; any element without an Image is treated as text.
        if (lastSelectedElement.GetComponent<Image>())
        {
            lastSelectedElement.GetComponent<Image>().color = newColor;
        }
        else
        {
            lastSelectedElement.GetComponent<Text>().color = newColor;
        }
    }


    public void OnPreColorSelected(Image _img)
    {
        // The swatch's own Image colour is copied to the selection, using the same Image-or-Text
        // rule.
        if (lastSelectedElement.GetComponent<Image>())
        {
            lastSelectedElement.GetComponent<Image>().color = _img.color;
        }
        else
        {
            lastSelectedElement.GetComponent<Text>().color = _img.color;
        }
    }









    public void SetSelectedElement(GameObject _element)
    {
        // The broadcast comes before assignment so the previous selection is cleared first; an
        // element without an Image opens the text editor.
        Messenger.Broadcast("ybs_OnDeselectElements");
        lastSelectedElement = _element;
        isElementSelected = true;
        if (_element.GetComponent<Image>())
        {
            lastSelectedElementType = ELEMENT_TYPE.typeImage;
            EnableImageEditor();
        }
        else
        {
            lastSelectedElementType = ELEMENT_TYPE.typeText;
            EnableTextEditor();
        }
    }







    public void CreateImageElementWithTexture2D(Texture2D _image)
    {
        // A null texture is ignored and nothing is created.
        if (_image == null)
        {
            return;
        }

        Messenger.Broadcast("ybs_OnDeselectElements");


        // The new element becomes the last child, that is the front-most sibling, and the
        // selection.
        lastSelectedElement = Instantiate(prfObjImage, rootArtboard);

        Vector3 newZ = lastSelectedElement.transform.localPosition;
        // For example, as the first child (index 0) it gets z = -1.
        newZ.z = -(lastSelectedElement.transform.GetSiblingIndex() + 1);
        lastSelectedElement.transform.localPosition = newZ;

        lastSelectedElement.GetComponent<Image>().color = Color.white;
        lastSelectedElement.GetComponent<Image>().preserveAspect = true;
        // The sprite spans the whole texture, with its pivot at the bottom-left corner.
        lastSelectedElement.GetComponent<Image>().sprite = Sprite.Create(_image, new Rect(0, 0, _image.width, _image.height), Vector2.zero);

        EnableImageEditor();
        panelImageDB.GetComponent<ImagesDBViewController>().Hide();
        // The layer list gets an entry for the new element after the editor panels switch.
        LayersHandler.Instance.CreateLayerImage(lastSelectedElement);
    }


    public void CreateImageElementWithSprite(Sprite _image, bool _fullscreen = false)
    {
        Messenger.Broadcast("ybs_OnDeselectElements");


        lastSelectedElement = Instantiate(prfObjImage, rootArtboard);

        float w = rootArtboard.GetComponent<RectTransform>().rect.width;
        float h = rootArtboard.GetComponent<RectTransform>().rect.height;

        // A new sprite is built over the source sprite's entire texture, not over the source
        // sprite's own rect.
        lastSelectedElement.GetComponent<Image>().sprite = Sprite.Create(_image.texture, new Rect(0, 0, _image.texture.width, _image.texture.height), Vector2.zero);

        // Full-screen images take the artboard size; otherwise the image takes its sprite's native
        // pixel size.
        if (_fullscreen)
        {
            lastSelectedElement.GetComponent<RectTransform>().localScale = Vector3.one;
            lastSelectedElement.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
        }
        else
        {
            lastSelectedElement.GetComponent<Image>().SetNativeSize();
        }

        lastSelectedElement.GetComponent<Image>().color = Color.white;
        lastSelectedElement.GetComponent<Image>().preserveAspect = true;
        lastSelectedElement.GetComponent<RectTransform>().position = rootArtboard.GetComponent<RectTransform>().position;


        // The collider is sized to the artboard in both cases, not to the image.
        lastSelectedElement.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
        Vector3 newZ = lastSelectedElement.transform.localPosition;
        newZ.z = -(lastSelectedElement.transform.GetSiblingIndex() + 1);
        lastSelectedElement.transform.localPosition = newZ;


        EnableImageEditor();
        panelImageDB.GetComponent<ImagesDBViewController>().Hide();
        LayersHandler.Instance.CreateLayerImage(lastSelectedElement);
    }


    public void CreateTextElement()
    {
        // Creates a text element with the default quote and no author.
        EditingHandler.Instance.CreateTextElementWithText("Your Thought", "");
    }

    public void CreateTextElementWithText(string _quote = "Your Thought", string _author = "")
    {
        Messenger.Broadcast("ybs_OnDeselectElements");


        lastSelectedElement = Instantiate(prfObjText, rootArtboard);

        Vector3 newZ = lastSelectedElement.transform.localPosition;
        newZ.z = -(lastSelectedElement.transform.GetSiblingIndex() + 1);
        lastSelectedElement.transform.localPosition = newZ;

        lastSelectedElement.GetComponent<InputField>().text = _quote;
        // With an empty author only the quote is shown; author "A" appends "\n\n \t\t - A" after
        // the quote.
        if (_author != "")
        {
            lastSelectedElement.GetComponent<InputField>().text += "\n\n \t\t - " + _author;
        }

        EnableTextEditor();
        LayersHandler.Instance.CreateLayerText(lastSelectedElement);
    }







    public void BtnSendBackToSelectedPressed()
    {
        // Index 0 stays at 0; otherwise the element moves back one step, for example from index 3
        // to 2, and its z becomes -3.
        int newIndex = lastSelectedElement.transform.GetSiblingIndex() == 0 ? 0 : (lastSelectedElement.transform.GetSiblingIndex() - 1);
        lastSelectedElement.transform.SetSiblingIndex(newIndex);
        Vector3 newZ = lastSelectedElement.transform.localPosition;
        newZ.z = -(newIndex + 1);
        lastSelectedElement.transform.localPosition = newZ;
    }

    public void BtnSendFrontToSelectedPressed()
    {
        // The front-most element, at childCount - 1, stays there; otherwise it moves one step forward.
        int newIndex = lastSelectedElement.transform.GetSiblingIndex() >= rootArtboard.childCount - 1 ? rootArtboard.childCount - 1 : (lastSelectedElement.transform.GetSiblingIndex() + 1);
        // For example, with three children, index 1 moves to 2 and its z becomes -3.
        lastSelectedElement.transform.SetSiblingIndex(newIndex);
        Vector3 newZ = lastSelectedElement.transform.localPosition;
        newZ.z = -(newIndex + 1);
        lastSelectedElement.transform.localPosition = newZ;
    }


    public void SetupArtboardBeforeLoadingProject()
    {
        // Clears the artboard through BtnClearAllPressed; the old children are only removed at the
        // end of the frame.
        BtnClearAllPressed();
    }

    public void SetupArtboardAfterLoadingProject()
    {
    }
}

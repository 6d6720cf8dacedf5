using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The layers list: a row for each element added to the artboard.
/// </summary>
public class LayersHandler : SellaBex.UnityPersistentSingleton<LayersHandler>
{
    public Transform rootLayers;
    public GameObject prfLayerImage;
    public GameObject prfLayerText;

    public void CreateLayerImage(GameObject _element)
    {
        Instantiate(prfLayerImage, rootLayers).GetComponent<Image>().sprite = _element.GetComponent<Image>().sprite;
    }

    public void CreateLayerText(GameObject _element)
    {
        Instantiate(prfLayerText, rootLayers).GetComponent<Text>().text = _element.GetComponent<Text>().text;
    }
}

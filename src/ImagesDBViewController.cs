using UnityEngine;

/// <summary>
/// The image library panel.
/// </summary>
public class ImagesDBViewController : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool isActive()
    {
        return gameObject.activeSelf;
    }
}

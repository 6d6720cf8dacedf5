using UnityEngine;

public class SidePanelViewController : MonoBehaviour
{
    public bool isActive()
    {
        return gameObject.activeSelf;
    }

    public void HidePanelSide()
    {
        gameObject.SetActive(false);
    }
}

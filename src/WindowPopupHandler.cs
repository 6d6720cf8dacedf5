using System;
using UnityEngine;

public enum POPUP_BUTTONS
{
    btnYes,
    btnNo
}

public class WindowPopupHandler : SellaBex.UnityPersistentSingleton<WindowPopupHandler>
{
    public GameObject panelPopupQuit;

    Action<POPUP_BUTTONS> onResult;

    public void ShowPopupQuit(Action<POPUP_BUTTONS> _onResult)
    {
        onResult = _onResult;
        panelPopupQuit.SetActive(true);
    }

    // Both buttons of the popup call this with their own POPUP_BUTTONS.
    public void BtnPopupPressed(POPUP_BUTTONS _btn)
    {
        panelPopupQuit.SetActive(false);
        onResult(_btn);
    }
}

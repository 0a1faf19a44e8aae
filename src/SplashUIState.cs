/*
 * Timed splash state. On open it fades in, schedules Close after timeUp seconds and starts the
 * fade out early enough to end just before then. Close cancels pending invokes and tweens, then
 * opens the main menu or moves to the next UI.
 */
using UnityEngine;

public class SplashUIState : UIState
{
    [SerializeField]
    private CanvasGroupFade fadeIn = null;
    [SerializeField]
    private CanvasGroupFade fadeOut = null;

    [SerializeField]
    private bool loadMainMenu = false;

    [Header("Splash Properties")]
    [SerializeField]
    private float timeUp = 3.0f;

    protected override void UiOpened()
    {
        Invoke("Close", timeUp);
        
        if(null != fadeIn)
        {
            fadeIn.FadeIn(null);
        }

        if(null != fadeOut)
        {
            // With timeUp 3 and FadeOutTime 0.5, the fade starts at 2.45 seconds, 0.05 s before
            // Close.
            Invoke("FadeOut", timeUp - fadeOut.FadeOutTime - 0.05f);
        }
    }

    private void FadeOut()
    {
        fadeOut.FadeOut(null);
    }

    private void Close()
    {
        CancelInvoke();
        iTween.Stop(base.gameObject);

        if (loadMainMenu)
        {
            ObleDor.Core.Data.Singleton<GameManager>.Instance.OpenMainMenu(MainMenuStateType.Default);
        }
        else
        {
            NextUi();
        }
    }
}

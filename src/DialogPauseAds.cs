using UnityEngine;

/// <summary>
/// The panel shown after a revive; its ResumeAds button resumes play.
/// </summary>
public class DialogPauseAds : Singleton<DialogPauseAds>
{
    public GameObject panel;

    public void Show()
    {
        panel.SetActive(true);
    }

    public void Hide()
    {
        panel.SetActive(false);
    }
}

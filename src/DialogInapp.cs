using UnityEngine;

/// <summary>
/// The in-app shop panel, shown at one of its pages.
/// </summary>
public class DialogInapp : Singleton<DialogInapp>
{
    public GameObject panel;
    public GameObject[] pages;

    public void Show(int page)
    {
        panel.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == page);
        }
    }
}

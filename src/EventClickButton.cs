using System;
using UnityEngine;

/// <summary>
/// A button whose click (OnMouseUpAsButton) raises OnClickButton for whoever listens.
/// </summary>
public class EventClickButton : MonoBehaviour
{
    public event Action OnClickButton;

    private void OnMouseUpAsButton()
    {
        if (OnClickButton != null)
        {
            OnClickButton();
        }
    }
}

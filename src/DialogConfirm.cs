using System;
using UnityEngine;

/// <summary>
/// Asks a question; yes and no hide the panel and run their action, which may be null.
/// </summary>
public class DialogConfirm : Singleton<DialogConfirm>
{
    public GameObject panel;
    public TextMesh message;
    public EventClickButton btnYes;
    public EventClickButton btnNo;
    private Action yesAction;
    private Action noAction;

    private void Start()
    {
        btnYes.OnClickButton += HandClickYes;
        btnNo.OnClickButton += HandClickNo;
    }

    public void Show(string mes, Action yes, Action no)
    {
        message.text = mes;
        yesAction = yes;
        noAction = no;
        panel.SetActive(true);
    }

    private void HandClickYes()
    {
        panel.SetActive(false);
        if (yesAction != null)
        {
            yesAction();
        }
    }

    private void HandClickNo()
    {
        panel.SetActive(false);
        if (noAction != null)
        {
            noAction();
        }
    }
}

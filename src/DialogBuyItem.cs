using System;
using UnityEngine;

/// <summary>
/// Offers a booster (0 power, 1 super, 2 life, 3 boom, 4 shield) for gold; yes hides the panel and
/// runs the purchase, no only hides it.
/// </summary>
public class DialogBuyItem : Singleton<DialogBuyItem>
{
    public GameObject panel;
    public ImageChange icon;
    public TextMesh price;
    public EventClickButton btnYes;
    public EventClickButton btnNo;
    private Action buyAction;

    private void Start()
    {
        btnYes.OnClickButton += HandClickYes;
        btnNo.OnClickButton += HandClickNo;
    }

    public void Show(int item, int gold, Action buy)
    {
        icon.ChangeImage(item);
        price.text = gold + string.Empty;
        buyAction = buy;
        panel.SetActive(true);
    }

    private void HandClickYes()
    {
        panel.SetActive(false);
        buyAction();
    }

    private void HandClickNo()
    {
        panel.SetActive(false);
    }
}

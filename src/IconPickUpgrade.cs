/*
 * Drives a ship picker of seven buttons, each with its own panel, plus next and back arrows that
 * step through the ships. Each click handler first resets every button image and hides every panel
 * via DeactiveAll, then highlights its button, shows its panel and points actionNext and
 * actionBack at its neighbours. The arrows only invoke those stored delegates, so the step order
 * lives in the handlers: 1, 2, 3, 5, 4, 6, 7. UpdateCP shows the combat power taken from
 * ItemManager.
 */
using System;
using UnityEngine;

public class IconPickUpgrade : Singleton<IconPickUpgrade>
{
    #region Public properties.

    public EventClickButton spaceship1;

    public EventClickButton spaceship2;
    public EventClickButton spaceship3;
    public EventClickButton spaceship4;
    public EventClickButton spaceship5;
    public EventClickButton spaceship6;
    public EventClickButton spaceship7;

    public GameObject groupSpaceship1;
    public GameObject groupSpaceship2;
    public GameObject groupSpaceship3;
    public GameObject groupSpaceship4;
    public GameObject groupSpaceship5;
    public GameObject groupSpaceship6;
    public GameObject groupSpaceship7;

    public EventClickButton next;
    public EventClickButton back;

    public TextMesh txtCP;

    /// <summary>
    /// Handler the next arrow invokes; set by whichever ship handler ran last.
    /// </summary>
    private Action actionNext;

    /// <summary>
    /// Handler the back arrow invokes; unset until a handler other than ship 1 runs, while the back
    /// arrow starts hidden.
    /// </summary>
    private Action actionBack;

    #endregion

    #region Unity methods.

    private void Start()
    {
        spaceship1.OnClickButton += HandClickSpaceship1;
        spaceship2.OnClickButton += HandClickSpaceship2;
        spaceship3.OnClickButton += HandClickSpaceship3;
        spaceship4.OnClickButton += HandClickSpaceship4;
        spaceship5.OnClickButton += HandClickSpaceship5;
        spaceship6.OnClickButton += HandClickSpaceship6;
        spaceship7.OnClickButton += HandClickSpaceship7;

        back.OnClickButton += HandlerClickBack;
        next.OnClickButton += HandlerClickNext;
        // No panel is activated here; next starts as if ship 1 were current, jumping to ship 2.
        actionNext = HandClickSpaceship2;
        back.gameObject.SetActive(false);

        UpdateCP();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion

    #region Private methods.

    private void HandClickSpaceship1()
    {
        DeactiveAll();
        // Index 1 marks the chosen button; DeactiveAll has just set all seven to index 0.
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship1.SetActive(true);

        // Ship 1 is first in the order, so only actionNext is set and UpdateNextBack hides the
        // back arrow.
        actionNext = HandClickSpaceship2;
        UpdateNextBack();
    }

    private void HandClickSpaceship2()
    {
        DeactiveAll();
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship2.SetActive(true);

        actionNext = HandClickSpaceship3;
        actionBack = HandClickSpaceship1;

        UpdateNextBack();
    }

    private void HandClickSpaceship3()
    {
        DeactiveAll();
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship3.SetActive(true);

        // After ship 3 the order skips to ship 5, not 4.
        actionNext = HandClickSpaceship5;
        actionBack = HandClickSpaceship2;

        UpdateNextBack();
    }

    private void HandClickSpaceship4()
    {
        DeactiveAll();
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship4.SetActive(true);

        actionNext = HandClickSpaceship6;
        actionBack = HandClickSpaceship5;

        UpdateNextBack();
    }

    private void HandClickSpaceship5()
    {
        DeactiveAll();
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship5.SetActive(true);

        // Ship 5 leads to ship 4, which then leads to ship 6.
        actionNext = HandClickSpaceship4;
        actionBack = HandClickSpaceship3;

        UpdateNextBack();
    }

    private void HandClickSpaceship6()
    {
        DeactiveAll();
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship6.SetActive(true);

        actionNext = HandClickSpaceship7;
        actionBack = HandClickSpaceship4;

        UpdateNextBack();
    }

    private void HandClickSpaceship7()
    {
        DeactiveAll();
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(1);
        groupSpaceship7.SetActive(true);

        // Ship 7 is last, so actionNext keeps its previous value and the next arrow is hidden.
        actionBack = HandClickSpaceship6;
        UpdateNextBack();
    }

    private void DeactiveAll()
    {
        spaceship1.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship2.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship3.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship4.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship5.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship6.GetComponent<ImageChange>().ChangeImageUI(0);
        spaceship7.GetComponent<ImageChange>().ChangeImageUI(0);

        groupSpaceship5.SetActive(false);
        groupSpaceship4.SetActive(false);
        groupSpaceship3.SetActive(false);
        groupSpaceship2.SetActive(false);
        groupSpaceship1.SetActive(false);
        groupSpaceship6.SetActive(false);
        groupSpaceship7.SetActive(false);
    }

    #endregion

    public void UpdateCP()
    {
        ItemManager.Instance.UpdateCP();
        // The displayed value is ten times combatPower, e.g. 37 shows as 370.
        txtCP.text = ItemManager.combatPower * 10 + string.Empty;
    }

    /// <summary>
    /// Decides arrow visibility from which panel is active, not from the delegates: both shown,
    /// then back hidden on ship 1 and next hidden on ship 7.
    /// </summary>
    public void UpdateNextBack()
    {
        back.gameObject.SetActive(true);
        next.gameObject.SetActive(true);
        if (groupSpaceship1.activeSelf)
        {
            back.gameObject.SetActive(false);
        }
        if (groupSpaceship7.activeSelf)
        {
            next.gameObject.SetActive(false);
        }
    }

    private void HandlerClickBack()
    {
        // Runs the stored neighbour handler, which itself refreshes the arrows and re-targets both
        // delegates.
        actionBack();
        UpdateNextBack();
    }

    private void HandlerClickNext()
    {
        actionNext();
        UpdateNextBack();
    }
}

/*
 * Runs a shop where gold buys power-ups and spaceships: each button's handler checks the balance
 * through GoldInapp, passes the negated price to UpdateGold, raises one count and redraws every
 * label. Power-up counts live in static ItemManager fields and are pushed through the matching
 * ItemManager update call. Spaceship counts are kept only in PlayerPrefs, under the keys
 * NumSpaceship2 to NumSpaceship7. Handlers are wired once in Start, which also draws the labels,
 * so every button and TextMesh field needs to be assigned before Start runs.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    /// <summary>
    /// Labels showing how many of each item is owned, each written as X followed by the count.
    /// </summary>
    public TextMesh power, super, heath, boom, shied, spaceShip2, spaceShip3, spaceShip4, spaceShip5, spaceShip6, spaceShip7;
    /// <summary>
    /// Buttons paired one to one with the labels above and with the handlers wired in Start.
    /// </summary>
    public EventClickButton btnPower, btnSuper, btnHeath, btnBoom, btnShied, btnSpaceship2, btnSpaceship3, btnSpaceship4, btnSpaceship5, btnSpaceship6, btnSpaceship7;

    /// <summary>
    /// Price in gold of a single item; each click buys exactly one.
    /// </summary>
    private const int goldPower = 1000;
    private const int goldSuper = 2000;
    private const int goldHeath = 5000;
    private const int goldBoom = 4000;
    private const int goldShied = 3000;

    /// <summary>
    /// Spaceship prices rise with the ship number, from 500 for ship 2 to 4000 for ship 7.
    /// </summary>
    private const int goldSpaceship2 = 500;
    private const int goldSpaceship3 = 1000;
    private const int goldSpaceship4 = 1500;
    private const int goldSpaceship5 = 2000;
    private const int goldSpaceship6 = 3000;
    private const int goldSpaceship7 = 4000;

    // Use this for initialization
    private void Start()
    {
        btnPower.OnClickButton += HandClickPower;
        btnSuper.OnClickButton += HandClickSuper;
        btnHeath.OnClickButton += HandClickHeath;
        btnBoom.OnClickButton += HandClickBoom;
        btnShied.OnClickButton += HandClickShied;

        btnSpaceship2.OnClickButton += HandClickSpaceship2;
        btnSpaceship3.OnClickButton += HandClickSpaceship3;
        btnSpaceship4.OnClickButton += HandClickSpaceship4;
        btnSpaceship5.OnClickButton += HandClickSpaceship5;
        btnSpaceship6.OnClickButton += HandClickSpaceship6;
        btnSpaceship7.OnClickButton += HandClickSpaceship7;
        UpdateTextItem();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Rewrites all eleven labels from current values, which is why every handler calls it after a
    /// purchase instead of updating a single label; a spaceship never bought shows X0 because of
    /// the default of 0.
    /// </summary>
    private void UpdateTextItem()
    {
        power.text = "X" + ItemManager.numPower;
        super.text = "X" + ItemManager.numSuper;
        heath.text = "X" + ItemManager.numLife;
        boom.text = "X" + ItemManager.numBoom;
        shied.text = "X" + ItemManager.numShield;

        spaceShip2.text = "X" + PlayerPrefs.GetInt("NumSpaceship2", 0);
        spaceShip3.text = "X" + PlayerPrefs.GetInt("NumSpaceship3", 0);
        spaceShip4.text = "X" + PlayerPrefs.GetInt("NumSpaceship4", 0);
        spaceShip5.text = "X" + PlayerPrefs.GetInt("NumSpaceship5", 0);
        spaceShip6.text = "X" + PlayerPrefs.GetInt("NumSpaceship6", 0);
        spaceShip7.text = "X" + PlayerPrefs.GetInt("NumSpaceship7", 0);
    }

    /// <summary>
    /// Every handler follows this pattern, and nothing changes when CheckGold returns false. With
    /// goldPower at 1000, UpdateGold receives -1000, numPower goes up by one and the label then
    /// shows the new count.
    /// </summary>
    private void HandClickPower()
    {
        if (GoldInapp.Instance.CheckGold(goldPower))
        {
            GoldInapp.Instance.UpdateGold(-goldPower);
            // The static counter is raised before UpdateNumPower is called, so that call sees the
            // new value.
            ItemManager.numPower++;
            ItemManager.Instance.UpdateNumPower();
            UpdateTextItem();
        }
    }

    private void HandClickSuper()
    {
        if (GoldInapp.Instance.CheckGold(goldSuper))
        {
            GoldInapp.Instance.UpdateGold(-goldSuper);
            ItemManager.numSuper++;
            ItemManager.Instance.UpdateNumSuper();
            UpdateTextItem();
        }
    }

    /// <summary>
    /// Heath maps to ItemManager.numLife and is the most expensive power-up at 5000 gold.
    /// </summary>
    private void HandClickHeath()
    {
        if (GoldInapp.Instance.CheckGold(goldHeath))
        {
            GoldInapp.Instance.UpdateGold(-goldHeath);
            ItemManager.numLife++;
            ItemManager.Instance.UpdateNumLife();
            UpdateTextItem();
        }
    }

    private void HandClickBoom()
    {
        if (GoldInapp.Instance.CheckGold(goldBoom))
        {
            GoldInapp.Instance.UpdateGold(-goldBoom);
            ItemManager.numBoom++;
            ItemManager.Instance.UpdateNumBoom();
            UpdateTextItem();
        }
    }

    /// <summary>
    /// Shied maps to ItemManager.numShield and costs 3000 gold.
    /// </summary>
    private void HandClickShied()
    {
        if (GoldInapp.Instance.CheckGold(goldShied))
        {
            GoldInapp.Instance.UpdateGold(-goldShied);
            ItemManager.numShield++;
            ItemManager.Instance.UpdateNumShield();
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship2()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship2))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship2);
            // Reads the stored count with a default of 0 and writes it back plus one, so the first
            // purchase stores 1; the key must match the one UpdateTextItem reads.
            PlayerPrefs.SetInt("NumSpaceship2", PlayerPrefs.GetInt("NumSpaceship2", 0) + 1);
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship3()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship3))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship3);
            PlayerPrefs.SetInt("NumSpaceship3", PlayerPrefs.GetInt("NumSpaceship3", 0) + 1);
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship4()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship4))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship4);
            PlayerPrefs.SetInt("NumSpaceship4", PlayerPrefs.GetInt("NumSpaceship4", 0) + 1);
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship5()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship5))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship5);
            PlayerPrefs.SetInt("NumSpaceship5", PlayerPrefs.GetInt("NumSpaceship5", 0) + 1);
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship6()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship6))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship6);
            PlayerPrefs.SetInt("NumSpaceship6", PlayerPrefs.GetInt("NumSpaceship6", 0) + 1);
            UpdateTextItem();
        }
    }

    private void HandClickSpaceship7()
    {
        if (GoldInapp.Instance.CheckGold(goldSpaceship7))
        {
            GoldInapp.Instance.UpdateGold(-goldSpaceship7);
            // As with the other ships, the count is saved under its own key with no upper limit
            // and no ItemManager call.
            PlayerPrefs.SetInt("NumSpaceship7", PlayerPrefs.GetInt("NumSpaceship7", 0) + 1);
            UpdateTextItem();
        }
    }
}

using UnityEngine;

/// <summary>
/// The player's boosters and settings. The booster stock and combat power are set on waking, and
/// stored by the UpdateNum… methods; the flags pick the boosters of the next run.
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    public const string keyDrag = "Drag";
    public const string keyPositionDrag = "PositionDrag";

    public static int numPower, numSuper, numLife, numBoom, numShield;
    public static bool life, powerUp, superPower, activeBoom, activeInvi;
    public static bool isPause, statusFirstGame;
    public static int startShip;
    // The stake of the current two-player match.
    public static int goldMulti;
    public static int combatPower;
    // loadSuccess: this side has loaded the match scene.
    public static bool loadSuccess, isLoadingMulti;

    public override void Awake()
    {
        base.Awake();
        numPower = PlayerPrefs.GetInt("NumPower", 0);
        numSuper = PlayerPrefs.GetInt("NumSuper", 0);
        numLife = PlayerPrefs.GetInt("NumLife", 0);
        numBoom = PlayerPrefs.GetInt("NumBoom", 0);
        numShield = PlayerPrefs.GetInt("NumShield", 0);
        UpdateCP();
    }

    /// <summary>
    /// save false keeps a booster held for the next run out of the saved stock until the run stores
    /// it.
    /// </summary>
    public void UpdateNumPower(bool save = true)
    {
        Store("NumPower", numPower, save);
    }

    public void UpdateNumSuper(bool save = true)
    {
        Store("NumSuper", numSuper, save);
    }

    public void UpdateNumLife(bool save = true)
    {
        Store("NumLife", numLife, save);
    }

    public void UpdateNumBoom(bool save = true)
    {
        Store("NumBoom", numBoom, save);
    }

    public void UpdateNumShield(bool save = true)
    {
        Store("NumShield", numShield, save);
    }

    private void Store(string key, int count, bool save)
    {
        if (save)
        {
            PlayerPrefs.SetInt(key, count);
        }
    }

    /// <summary>
    /// 100 for each ship owned (three from the start, SpaceShip4 to SpaceShip7 once bought) and 100
    /// for each power level bought (LimitPower1 to LimitPower7).
    /// </summary>
    public void UpdateCP()
    {
        int owned = 3;
        for (int i = 4; i <= 7; i++)
        {
            if (PlayerPrefs.GetInt("SpaceShip" + i, 0) == 1)
            {
                owned++;
            }
        }
        int levels = 0;
        for (int i = 1; i <= 7; i++)
        {
            levels += PlayerPrefs.GetInt("LimitPower" + i, 0);
        }
        combatPower = (owned + levels) * 100;
    }

    /// <summary>
    /// Whole-number win rate of the two-player games, 0 with none played.
    /// </summary>
    public int GetWLPercent()
    {
        int win = PlayerPrefs.GetInt("WinMulti", 0);
        int lose = PlayerPrefs.GetInt("LoseMulti", 0);
        if (win + lose == 0)
        {
            return 0;
        }
        return win * 100 / (win + lose);
    }

    public void ChangeDrag()
    {
        PlayerPrefs.SetInt(keyDrag, 1 - PlayerPrefs.GetInt(keyDrag, 0));
    }

    public void ChangePositionDrag()
    {
        PlayerPrefs.SetInt(keyPositionDrag, 1 - PlayerPrefs.GetInt(keyPositionDrag, 0));
    }
}

using UnityEngine;

/// <summary>
/// The state of the game in the scene that is playing, the revive, and the judging of a two-player
/// match.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum State
    {
        Playing,
        Win,
        WinMulti,
        LoseMulti
    }

    public static State state;
    // The one revive of this level is used.
    public static bool relifeInlevel;
    // The campaign level, 1 to 60.
    public static int levelScene = 1;
    // Gold picked up in this run.
    public static int goldMake;
    public bool bossCampaign;
    // The two-player match scene.
    public bool multi;
    public GameObject goldObj;
    public MultiDialogWinLose winMulti;
    public MultiDialogWinLose loseMulti;

    private void Start()
    {
        state = State.Playing;
        if (multi)
        {
            // The rival's load event (3) starts the match when it comes after this.
            ItemManager.loadSuccess = true;
            SingletonPhoton<MultiPlayerController>.Instance.LoadingSuccess();
            if (SingletonPhoton<MultiPlayerController>.Instance.peerLoadDone)
            {
                StartMulti();
            }
        }
    }

    public void HideGoldObj()
    {
        goldObj.SetActive(false);
    }

    public void Relife()
    {
        relifeInlevel = true;
        Singleton<LifeManager>.Instance.isDie = false;
        state = State.Playing;
    }

    public void StartMulti()
    {
        state = State.Playing;
        Singleton<MultiWinLoseController>.Instance.StartCoutDown();
    }

    /// <summary>
    /// A side is ahead when its wave is higher, or the wave is the same and its time in it longer.
    /// </summary>
    public static bool IsAhead(int wave, int timeInWave, int otherWave, int otherTime)
    {
        return wave > otherWave || (wave == otherWave && timeInWave > otherTime);
    }

    private static bool MatchEnded()
    {
        return state == State.WinMulti || state == State.LoseMulti;
    }

    /// <summary>
    /// The rival's last wave and time, while this player lives: a dead rival left behind loses.
    /// </summary>
    public void CheckWinLose(int wave, int timeInWave)
    {
        if (MatchEnded())
        {
            return;
        }
        if (Singleton<MultiPeerInfo>.Instance.peerDie && IsAhead(SingletonGame<LevelManager>.Instance.GetWave(), Singleton<LifeManager>.Instance.getTimeInWave(), wave, timeInWave))
        {
            WinMulti();
        }
    }

    /// <summary>
    /// This player's own wave and time after dying: a rival ahead wins; with the rival dead too, the
    /// one ahead wins.
    /// </summary>
    public void CheckWinLoseThis(int wave, int timeInWave)
    {
        if (MatchEnded())
        {
            return;
        }
        MultiPeerInfo peer = Singleton<MultiPeerInfo>.Instance;
        if (IsAhead(peer.getWave(), peer.getTimeInWave(), wave, timeInWave))
        {
            ShowLoseMulti();
        }
        else if (peer.peerDie && IsAhead(wave, timeInWave, peer.getWave(), peer.getTimeInWave()))
        {
            WinMulti();
        }
    }

    /// <summary>
    /// The clock has run out: this player wins when ahead of the rival, else loses.
    /// </summary>
    public void CheckEndGame()
    {
        if (MatchEnded())
        {
            return;
        }
        MultiPeerInfo peer = Singleton<MultiPeerInfo>.Instance;
        if (IsAhead(SingletonGame<LevelManager>.Instance.GetWave(), Singleton<LifeManager>.Instance.getTimeInWave(), peer.getWave(), peer.getTimeInWave()))
        {
            WinMulti();
        }
        else
        {
            ShowLoseMulti();
        }
    }

    /// <summary>
    /// The rival left after both sides loaded: the one who stays wins.
    /// </summary>
    public void CheckPeerDisconnect()
    {
        if (MatchEnded())
        {
            return;
        }
        WinMulti();
    }

    public void ShowLoseMulti()
    {
        if (MatchEnded())
        {
            return;
        }
        state = State.LoseMulti;
        ItemManager.loadSuccess = false;
        PlayerPrefs.SetInt("LoseMulti", PlayerPrefs.GetInt("LoseMulti", 0) + 1);
        SingletonPhoton<MultiPlayerController>.Instance.LeaveRoom();
        loseMulti.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pays twice the stake and the gold picked up, tells the rival it lost, and shows the win panel.
    /// </summary>
    public void WinMulti()
    {
        if (MatchEnded())
        {
            return;
        }
        state = State.WinMulti;
        ItemManager.loadSuccess = false;
        PlayerPrefs.SetInt("WinMulti", PlayerPrefs.GetInt("WinMulti", 0) + 1);
        Singleton<GoldInapp>.Instance.ShowGoldUp(ItemManager.goldMulti * 2 + goldMake);
        SingletonPhoton<MultiPlayerController>.Instance.SendLose();
        winMulti.gameObject.SetActive(true);
    }
}

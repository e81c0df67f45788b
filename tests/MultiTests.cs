// The two-player mode: the menu, the Photon session (the rival played through the stand-in),
// the matchmaking screen, the match scene and its judging.
using System;
using System.Linq;
using ExitGames.Client.Photon;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using State = GameManager.State;

public class MultiTests : SceneTest
{
    /// <summary>
    /// Encoded scene name of the offline two-player game, decoded once for all tests.
    /// </summary>
    static readonly string Offline = EncryptManager.decode("LwAMSgoGDiYFASJLABs=");
    /// <summary>
    /// Encoded PlayerPrefs key of the saved offline run that the resume prompt asks about.
    /// </summary>
    static readonly string ResumeKey = EncryptManager.decode("MA4bSyQJBAY=");

    // The two-player menu: buttons offline, 1000, 3000, 5000.
    static EventClickButton[] Menu(int level, int gold, bool online)
    {
        // Level gates the menu buttons, and gold is checked against the stake. online sets
        // isStartMulti, which makes the online buttons go to matchmaking instead of the connection
        // dialog.
        PlayerPrefs.SetInt("Level", level);
        Wallet(gold);
        Confirm();
        Inapp();
        // Index 0 is offline; indices 1 to 3 are the 1000, 3000 and 5000 stakes.
        var b = Enumerable.Range(0, 4).Select(i => Make<EventClickButton>()).ToArray();
        Make<MultiChoseLevel>(m =>
        {
            m.isStartMulti = online;
            m.btnOffline = b[0];
            m.btnOnline1000 = b[1];
            m.btnOnline3000 = b[2];
            m.btnOnline5000 = b[3];
        });
        // Half a second lets the menu set itself up before the first click.
        Run(0.5f);
        return b;
    }

    /// <summary>
    /// Reads as empty when no confirm dialog exists, so StartsWith and Contains checks fail rather
    /// than throw.
    /// </summary>
    static string Message { get { return DialogConfirm.Instance?.message.text ?? ""; } }

    // Connected and in a room of the stake: as guest in the rival's room, or as host of a new one.
    static MultiPlayerController Session(int stake = 1, int gold = 0, bool host = false)
    {
        Wallet(gold);
        // Stake 1, 2 or 3 means 1000, 3000 or 5000 gold, so goldMulti is stake * 1000.
        ItemManager.goldMulti = stake * 1000;
        // A guest needs a waiting rival room with a matching StatusRoom tag and room for 2
        // players. A host finds none and opens its own room, becoming master client.
        if (!host)
            PhotonNetwork.OpenRivalRoom("Rival", new Hashtable { { "StatusRoom", stake } }, 2);
        var mp = SingletonPhoton<MultiPlayerController>.Instance;
        mp.ConnectToServer();
        // Connecting comes first; StartMultiPlayerGame then joins or opens the room and sends the
        // local profile as event 1.
        mp.StartMultiPlayerGame(stake);
        return mp;
    }

    static void Rival(byte code, object content)
    {
        // Delivery must succeed, so an event sent with no handler registered fails the test at
        // once.
        Assert.True(PhotonNetwork.DeliverRivalEvent(code, content));
    }

    static byte[] Profile(int cp, int win, int lose)
    {
        // Profile packet of 14 bytes: tag 'I', then cp, wins and losses as Int32 in BitConverter
        // byte order, then a final byte of 1. ProfilePacketIs14Bytes checks the same layout from
        // the sending side.
        return new[] { (byte)'I' }.Concat(BitConverter.GetBytes(cp)).Concat(BitConverter.GetBytes(win))
            .Concat(BitConverter.GetBytes(lose)).Concat(new byte[] { 1 }).ToArray();
    }

    static MultiPeerProfile Lobby()
    {
        return Make<MultiPeerProfile>(p =>
        {
            p.nameLocal = Label();
            p.cp = Label();
            p.wlPercent = Label();
            p.avata = Make<SpriteRenderer>();
            // Two sprites that the rival's avatar cycles through while searching.
            p.listChange = new[] { new Sprite { name = "a" }, new Sprite { name = "b" } };
            // The image at index 1 is named "icon1", and a profile ending in byte 1 shows that
            // image.
            p.changeIcon = Make<ImageChange>(i => i.images = new[] { new Sprite(), new Sprite { name = "icon1" } });
            p.changeIcon.gameObject.AddComponent<SpriteRenderer>();
            p.titleSearch = Label();
            // The retry panel starts hidden and appears once the search has waited long enough.
            p.uiRefind = Hidden();
            p.refind = Make<EventClickButton>();
        });
    }

    class MatchScene
    {
        public LevelManager Level;
        public LifeManager Me;
        public MultiPeerInfo Info;
        public MultiWinLoseController Clock;
        public MultiDialogWinLose Win, Lose;
    }

    static MatchScene Match(int clock = 90)
    {
        var m = new MatchScene { Level = Make<LevelManager>(), Me = Make<LifeManager>() };
        // timebonus 4200 appears as the time text on the end panel.
        Make<TimeController>(t => t.timebonus = 4200);
        Confirm();
        m.Info = Make<MultiPeerInfo>(p =>
        {
            p.life1 = Make<SpriteRenderer>().gameObject;
            p.life2 = Make<SpriteRenderer>().gameObject;
            p.life3 = Make<SpriteRenderer>().gameObject;
            p.txtWave = Label();
            p.txtTime = Label();
        });
        // clock is the countdown length in seconds; the text shows it with two digits.
        m.Clock = Make<MultiWinLoseController>(c => { c.coutDown = Label(); c.timeCoutDown = clock; });
        m.Win = Panel();
        m.Lose = Panel();
        // multi makes GameManager judge the match and show one of these two panels.
        Make<GameManager>(g => { g.multi = true; g.winMulti = m.Win; g.loseMulti = m.Lose; });
        return m;
    }

    static MultiDialogWinLose Panel()
    {
        // The panel's home object starts hidden; EndPanelShowsTheResultThenHome shows it appearing
        // more than 3 seconds after the result, by 3.25.
        var p = Make<MultiDialogWinLose>(d => { d.time = Label(); d.wave = Label(); d.gold = Label(); d.home = Hidden(); });
        p.gameObject.SetActive(false);
        return p;
    }

    // ---- The jobs ----

    [Theory]
    [InlineData(1, 1000)]
    [InlineData(2, 3000)]
    [InlineData(3, 5000)]
    public void OnlineStakeJoinsARoomOfThatStake(int button, int stake)
    {
        var b = Menu(5, stake, true);
        // Button n matches a room tagged n, so the join finds the rival's room.
        PhotonNetwork.OpenRivalRoom("Rival", new Hashtable { { "StatusRoom", stake / 1000 } }, 2);
        Click(b[button]);
        Assert.Equal("FindMatchMulti", Scene);
        Assert.Equal(stake, ItemManager.goldMulti);
        Assert.NotNull(PhotonNetwork.room);
        // Joining sends only the profile (code 1). The stake is not charged yet, so Gold still
        // equals the stake.
        Assert.Equal(1, PhotonNetwork.RaisedEvents.Single().Code);
        Assert.Equal(stake, Gold);
    }

    [Fact]
    public void SessionExchangesProfilesChargesRelaysAndLeaves()
    {
        PlayGamesPlatform.Instance.localUser.userName = "Ace";
        var peer = Lobby();
        // Host with stake 3: 3000 gold, all of which the match charges.
        var mp = Session(3, 3000, host: true);
        Assert.True(PhotonNetwork.isMasterClient);
        PhotonNetwork.RivalJoins("Rival");
        // The rival's profile triggers the stake charge. Codes 4, 'T' and 5 carry its wave, time
        // in wave and lives.
        Rival(1, Profile(12, 7, 3));
        Rival(4, 6);
        Rival((byte)'T', 15);
        Rival(5, 2);
        var sent = PhotonNetwork.RaisedEvents;
        // The host sends its profile (1), its name ('N', "Ace") and then the wave settings (2).
        Assert.Equal(new[] { 1, 'N', 2 }, sent.Select(e => (int)e.Code).ToArray());
        Assert.Equal("Ace", sent[1].Content);
        Assert.Equal("Rival", peer.nameLocal.text);
        Assert.Equal(0, Gold);
        Assert.Equal((6, 15, 2), (mp.wave, mp.timeInWave, mp.life));
        // The rival leaving closes the room and removes the event handler but keeps the
        // connection.
        PhotonNetwork.RivalLeaves();
        Assert.Null(PhotonNetwork.room);
        Assert.Null(PhotonNetwork.OnEventCall);
        Assert.True(mp.IsConnect());
    }

    [Fact]
    public void MatchmakingShowsBothCardsThenLoads()
    {
        PlayGamesPlatform.Instance.localUser.userName = "Commander1";
        PlayerPrefs.SetInt("WinMulti", 1);
        PlayerPrefs.SetInt("LoseMulti", 3);
        Make<ItemManager>();
        Session();
        var local = Make<MultiLocalProfile>(p =>
        {
            p.nameLocal = Label();
            p.cp = Label();
            p.wlPercent = Label();
            p.avata = Make<SpriteRenderer>();
        });
        var peer = Lobby();
        // After 20.5 seconds of searching the avatar is cycling through listChange and the retry
        // panel has appeared; refind hides it and restores the waiting title.
        Run(20.5f);
        Assert.Contains(peer.avata.sprite, peer.listChange);
        Assert.True(peer.uiRefind.activeSelf);
        Click(peer.refind);
        Assert.False(peer.uiRefind.activeSelf);
        Assert.Equal("Waiting for an opponent...", peer.titleSearch.text);
        Rival((byte)'N', "RivalPilot7");
        Rival(1, Profile(12, 2, 1));
        // Names are cut to 9 characters ("RivalPilot7" becomes "RivalPilo") and cp 12 shows as
        // 12000. The win share is cut down, not rounded: 2 of 3 shows as 66%. The final profile
        // byte 1 shows icon1.
        Assert.Equal(("RivalPilo", "12000", "66%", "icon1"), (peer.nameLocal.text, peer.cp.text, peer.wlPercent.text, peer.changeIcon.GetComponent<SpriteRenderer>().sprite.name));
        // The local card shows 1 win in 4 games as 25%.
        Assert.Equal(("Commander", "3000", "25%", "black"), (local.nameLocal.text, local.cp.text, local.wlPercent.text, local.avata.sprite.name));
        // The match scene loads 3 seconds after the rival's profile: not at 2.75 seconds, but by
        // 3.
        Run(2.75f);
        Assert.NotEqual("LoadingEndLessMulti", Scene);
        Run(0.25f);
        Assert.Equal("LoadingEndLessMulti", Scene);
    }

    [Fact]
    public void RivalPanelShowsTheRivalAndJudgesItsDeath()
    {
        Session();
        var m = Match();
        // The local wave 3 is ahead of the rival's 2, which does not decide the match while the
        // rival is alive.
        m.Level.wave = 3;
        Rival(4, 2);
        Rival((byte)'T', 17);
        Rival(5, 1);
        Run(0.25f);
        // The wave is padded to two digits and the time to three.
        Assert.Equal(("02", "017"), (m.Info.txtWave.text, m.Info.txtTime.text));
        // One rival life shows only the first life icon.
        Assert.Equal(new[] { true, false, false }, new[] { m.Info.life1, m.Info.life2, m.Info.life3 }.Select(l => l.activeSelf));
        GameManager.goldMake = 150;
        // The rival dying wins the match. The prize is twice the 1000 stake plus goldMake: 2000 +
        // 150 = 2150. The last event sent is 'L', telling the rival it lost.
        Rival(5, 0);
        Run(0.25f);
        Assert.Equal(State.WinMulti, GameManager.state);
        Assert.Equal(2150, Gold);
        Assert.Equal('L', (char)PhotonNetwork.RaisedEvents.Last().Code);
        Assert.True(m.Win.gameObject.activeSelf);
    }

    [Fact]
    public void ClockCountsDownAndJudges()
    {
        Session();
        var m = Match(90);
        // The first frame marks this side as loaded, and the rival's code 3 starts the clock.
        UnityHost.Frame(0.25f);
        Rival(3, "");
        Run(3);
        Assert.Equal("87", m.Clock.coutDown.text);
        Assert.Equal(State.Playing, GameManager.state);
        // Being dead while the rival is alive and at wave 2 loses within the next second.
        m.Me.isDie = true;
        Rival(4, 2);
        Run(1);
        Assert.Equal(State.LoseMulti, GameManager.state);
        Assert.True(m.Lose.gameObject.activeSelf);
    }

    [Fact]
    public void EndPanelShowsTheResultThenHome()
    {
        Session(3, 0);
        var m = Match();
        m.Level.wave = 4;
        UnityHost.Frame(0.25f);
        Rival(3, "");
        // The rival leaving mid-match wins. The panel shows timebonus, the local wave and twice
        // the 3000 stake.
        PhotonNetwork.RivalLeaves();
        Run(0.25f);
        Assert.Equal(("4200", "4", "6000"), (m.Win.time.text, m.Win.wave.text, m.Win.gold.text));
        Assert.Equal(6000, Gold);
        // The home object is still hidden 3 seconds after the result and shown by 3.25 seconds.
        Run(2.75f);
        Assert.False(m.Win.home.activeSelf);
        Run(0.25f);
        Assert.True(m.Win.home.activeSelf);
    }

    [Fact]
    public void AfterALossASecondMatchJoinsAndChargesOnce()
    {
        var b = Menu(5, 2000, true);
        PhotonNetwork.OpenRivalRoom("Rival", new Hashtable { { "StatusRoom", 1 } }, 2);
        // Stake 1000 from 2000 gold; the rival's profile below charges it, leaving 1000.
        Click(b[1]);
        Lobby();
        Rival(1, Profile(1, 0, 0));
        var m = Match();
        UnityHost.Frame(0.25f);
        Rival(3, "");
        Rival((byte)'L', "");
        Assert.True(m.Lose.gameObject.activeSelf);
        // HomeNotAds is made as a child of the lose panel, leaving the match.
        Click(Make<ButtonController>(h => h.methodName = ButtonController.Method.HomeNotAds, m.Lose.gameObject));
        b = Menu(5, Gold, true);
        PhotonNetwork.OpenRivalRoom("Rival2", new Hashtable { { "StatusRoom", 1 } }, 2);
        // Counts the events already sent so that only those of the second join are checked.
        int sent = PhotonNetwork.RaisedEvents.Count;
        Click(b[1]);
        Assert.Equal("FindMatchMulti", Scene);
        Assert.Equal(1, PhotonNetwork.RaisedEvents.Skip(sent).Single().Code);
        Lobby();
        Rival(1, Profile(1, 0, 0));
        // The second match charges its 1000 once, taking the remaining 1000 to 0.
        Assert.Equal(0, Gold);
    }

    // ---- The rules ----

    [Theory]
    [InlineData(0, 3, true)]
    [InlineData(0, 4, false)]
    [InlineData(1, 4, true)]
    [InlineData(2, 4, true)]
    [InlineData(3, 4, true)]
    [InlineData(1, 5, false)]
    public void LevelGates(int button, int level, bool refused)
    {
        var b = Menu(level, 0, false);
        Click(b[button]);
        // Offline opens at level 4 and online at level 5. A refused click shows a "Please pass"
        // message and loads nothing.
        Assert.Equal(refused, Message.StartsWith("Please pass"));
        // An allowed offline click loads Offline. An allowed online click loads nothing here,
        // since isStartMulti is false.
        Assert.Equal(button == 0 && !refused ? Offline : "", Scene);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ResumePromptBothAnswers(bool yes)
    {
        var b = Menu(4, 0, false);
        // With a saved run and a used revive, the offline button asks whether to continue.
        PlayerPrefs.SetInt(ResumeKey, 1);
        GameManager.relifeInlevel = true;
        Click(b[0]);
        Assert.Contains("continue", Message);
        Click(yes ? DialogConfirm.Instance.btnYes : DialogConfirm.Instance.btnNo);
        // Both answers load the offline scene. Yes keeps the saved run and the used revive; No
        // clears both and raises DialogItemManager.check.
        Assert.Equal(Offline, Scene);
        Assert.Equal(yes ? 1 : 0, PlayerPrefs.GetInt(ResumeKey));
        Assert.Equal(yes, GameManager.relifeInlevel);
        Assert.Equal(!yes, DialogItemManager.check);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OfflineOnlineClickRetriesTheConnection(bool yes)
    {
        var b = Menu(5, 1000, false);
        // With isStartMulti off, an online button shows the "Check Internet" dialog instead of
        // matchmaking.
        Click(b[1]);
        Assert.StartsWith("Check Internet", Message);
        Click(yes ? DialogConfirm.Instance.btnYes : DialogConfirm.Instance.btnNo);
        // Either answer leaves the client connected, with no room joined and no scene loaded.
        Assert.True(SingletonPhoton<MultiPlayerController>.Instance.IsConnect());
        Assert.Null(PhotonNetwork.room);
        Assert.Equal("", Scene);
    }

    [Fact]
    public void ShortGoldOffersTheInappShop()
    {
        // 999 gold is one short of the 1000 stake.
        var b = Menu(5, 999, true);
        Click(b[1]);
        Assert.StartsWith("Not enough gold", Message);
        // Yes opens the in-app shop on its first page and joins no room.
        Click(DialogConfirm.Instance.btnYes);
        Assert.True(DialogInapp.Instance.panel.activeSelf);
        Assert.Equal(new[] { true, false }, DialogInapp.Instance.pages.Select(p => p.activeSelf));
        Assert.Null(PhotonNetwork.room);
        Assert.Equal("", Scene);
    }

    [Fact]
    public void ProfilePacketIs14Bytes()
    {
        PlayerPrefs.SetInt("WinMulti", 7);
        PlayerPrefs.SetInt("LoseMulti", 3);
        ItemManager.combatPower = 1250;
        Session();
        // The guest's only event is its profile. combatPower 1250 is sent as 12, which is 1250 /
        // 100 with the remainder dropped.
        var p = (byte[])PhotonNetwork.RaisedEvents.Single().Content;
        Assert.Equal(14, p.Length);
        Assert.Equal((byte)'I', p[0]);
        Assert.Equal((12, 7, 3), (BitConverter.ToInt32(p, 1), BitConverter.ToInt32(p, 5), BitConverter.ToInt32(p, 9)));
        Assert.Equal(1, p[13]);
    }

    [Fact]
    public void HostDrawsAndSendsTheWaveSettings()
    {
        Lobby();
        var mp = Session(host: true);
        PhotonNetwork.RivalJoins("Rival");
        Rival(1, Profile(1, 0, 0));
        // The host's last event is the 13-byte wave settings. Byte i (for i from 0 to 3) lies in
        // 1+2i..2+2i, so the ranges are 1-2, 3-4, 5-6 and 7-8. Bytes 4-7 lie in 4..7, and bytes
        // 8-12 lie in 1..2.
        var d = (byte[])PhotonNetwork.RaisedEvents.Last().Content;
        Assert.Equal(13, d.Length);
        for (int i = 0; i < 4; i++)
        {
            Assert.InRange(d[i], 1 + 2 * i, 2 + 2 * i);
            Assert.InRange(d[4 + i], 4, 7);
            Assert.InRange(d[8 + i], 1, 2);
        }
        Assert.InRange(d[12], 1, 2);
        // getDataWave holds the same 13 values as ints.
        Assert.Equal(d.Select(x => (int)x), mp.getDataWave());
    }

    [Fact]
    public void GuestTakesTheHostsWaveSettings()
    {
        var mp = Session();
        var d = new byte[] { 2, 3, 6, 8, 5, 4, 7, 6, 1, 2, 2, 1, 2 };
        // A guest adopts the host's settings unchanged.
        Rival(2, d);
        Assert.Equal(d.Select(x => (int)x), mp.getDataWave());
    }

    [Theory]
    [InlineData(1, 13)]
    [InlineData(2, 12)]
    public void ShortPacketsAreIgnored(byte code, int length)
    {
        var peer = Lobby();
        var mp = Session(1, 5000);
        Run(0.25f);
        // A 13-byte profile or a 12-byte wave packet is dropped. The stake is not charged, the
        // search title stays and the wave data stays empty, so getDataWave throws.
        Rival(code, new byte[length]);
        Assert.Equal(5000, Gold);
        Assert.Equal("Waiting for an opponent...", peer.titleSearch.text);
        Assert.Throws<ArgumentOutOfRangeException>(() => mp.getDataWave());
    }

    [Fact]
    public void StakeChargedOnTheRivalsProfileAndGoldBackRefunds()
    {
        Lobby();
        var mp = Session(3, 5000);
        Assert.Equal(5000, Gold);
        // Stake 3 takes 3000 from 5000 on the rival's profile, and GoldBack returns it.
        Rival(1, Profile(1, 0, 0));
        Assert.Equal(2000, Gold);
        mp.GoldBack();
        Assert.Equal(5000, Gold);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DisconnectLosesOnlyAfterLoading(bool loaded)
    {
        var mp = Session();
        Match();
        // The first frame marks the match scene as loaded.
        if (loaded)
            UnityHost.Frame(0.25f);
        // A drop before loading leaves the game playing. After loading it loses, records one loss
        // and shows the confirm dialog.
        PhotonNetwork.DropConnection();
        Assert.False(mp.IsConnect());
        Assert.Equal(loaded ? State.LoseMulti : State.Playing, GameManager.state);
        Assert.Equal(loaded ? 1 : 0, PlayerPrefs.GetInt("LoseMulti"));
        Assert.Equal(loaded, DialogConfirm.Instance.panel.activeSelf);
    }

    [Fact]
    public void RivalsWinMessageWinsTheMatch()
    {
        Session();
        var m = Match();
        UnityHost.Frame(0.25f);
        Rival(3, "");
        // The rival's 'W' message makes this side win.
        Rival((byte)'W', "");
        Assert.Equal(State.WinMulti, GameManager.state);
        Assert.True(m.Win.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DropAfterAFinishedMatchIsNoLoss(bool lost)
    {
        var mp = Session();
        var m = Match();
        UnityHost.Frame(0.25f);
        Rival(3, "");
        if (lost)
            Rival((byte)'L', "");
        else
            PhotonNetwork.RivalLeaves();
        // Going home from either end panel after a finished match.
        Click(Make<ButtonController>(h => h.methodName = ButtonController.Method.HomeNotAds, (lost ? m.Lose : m.Win).gameObject));
        Assert.Equal(EncryptManager.decode("KwAASw=="), Scene);
        // A fresh confirm dialog shows whether the later drop would open it.
        Confirm();
        PhotonNetwork.DropConnection();
        Assert.False(mp.IsConnect());
        Assert.False(DialogConfirm.Instance.panel.activeSelf);
        // The drop opens no dialog and adds no loss; the only recorded loss is the one from the
        // rival's 'L'.
        Assert.Equal(lost ? 1 : 0, PlayerPrefs.GetInt("LoseMulti"));
    }

    [Theory]
    [InlineData(3, 0, 2, 99, true)]
    [InlineData(2, 10, 2, 9, true)]
    [InlineData(2, 9, 2, 9, false)]
    [InlineData(1, 99, 2, 0, false)]
    public void AheadRule(int wave, int time, int otherWave, int otherTime, bool ahead)
    {
        // A higher wave is ahead whatever the time. On the same wave more time is ahead: 10 beats
        // 9, and a tie is not ahead.
        Assert.Equal(ahead, GameManager.IsAhead(wave, time, otherWave, otherTime));
    }

    [Theory]
    [InlineData("WinLose", false, 3, 2, State.Playing)]
    [InlineData("WinLose", true, 2, 2, State.Playing)]
    [InlineData("WinLose", true, 3, 2, State.WinMulti)]
    [InlineData("This", false, 2, 3, State.LoseMulti)]
    [InlineData("This", false, 3, 2, State.Playing)]
    [InlineData("This", true, 2, 2, State.Playing)]
    [InlineData("This", true, 3, 2, State.WinMulti)]
    [InlineData("EndGame", false, 3, 2, State.WinMulti)]
    [InlineData("EndGame", false, 2, 2, State.LoseMulti)]
    [InlineData("PeerDisconnect", false, 1, 2, State.WinMulti)]
    public void GameManagerChecks(string check, bool rivalDead, int myWave, int rivalWave, State expected)
    {
        Session();
        var m = Match();
        // Sets the rival's wave through its event before the checks read it.
        Rival(4, rivalWave);
        Run(0.25f);
        m.Level.wave = myWave;
        m.Info.peerDie = rivalDead;
        GameManager gm = GameManager.Instance;
        // CheckWinLose only wins when the rival is dead and behind. CheckWinLoseThis loses when
        // the rival is alive and ahead, and wins like CheckWinLose. CheckEndGame wins only when
        // strictly ahead, so a tie loses. CheckPeerDisconnect wins even from behind.
        if (check == "WinLose") gm.CheckWinLose(rivalWave, 0);
        if (check == "This") gm.CheckWinLoseThis(myWave, 0);
        if (check == "EndGame") gm.CheckEndGame();
        if (check == "PeerDisconnect") gm.CheckPeerDisconnect();
        Assert.Equal(expected, GameManager.state);
        Assert.Equal(expected == State.WinMulti, m.Win.gameObject.activeSelf);
        Assert.Equal(expected == State.LoseMulti, m.Lose.gameObject.activeSelf);
        // A win pays twice the 1000 stake.
        Assert.Equal(expected == State.WinMulti ? 2000 : 0, Gold);
    }

    [Fact]
    public void EndedMatchIgnoresLaterCalls()
    {
        Session();
        var m = Match();
        GameManager gm = GameManager.Instance;
        // Once the match is lost, no later check or second ShowLoseMulti changes the state, the
        // win/lose counts or the gold.
        gm.ShowLoseMulti();
        m.Level.wave = 9;
        m.Info.peerDie = true;
        gm.CheckPeerDisconnect();
        gm.CheckEndGame();
        gm.CheckWinLose(1, 0);
        gm.CheckWinLoseThis(9, 0);
        gm.ShowLoseMulti();
        Assert.Equal(State.LoseMulti, GameManager.state);
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("WinMulti"), PlayerPrefs.GetInt("LoseMulti")));
        Assert.False(m.Win.gameObject.activeSelf);
        Assert.Equal(0, Gold);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void MatchStartsInEitherOrder(bool rivalFirst)
    {
        Session();
        if (rivalFirst)
            Rival(3, "");
        var m = Match();
        UnityHost.Frame(0.25f);
        // On its load frame the local side always sends code 3.
        Assert.Equal(3, PhotonNetwork.RaisedEvents.Last().Code);
        // The clock starts only when both sides have sent code 3, whichever comes first.
        Assert.Equal(rivalFirst, m.Clock.isStart);
        if (!rivalFirst)
            Rival(3, "");
        Assert.True(m.Clock.isStart);
    }

    [Theory]
    [InlineData(5, 7, "05", "007")]
    [InlineData(12, 42, "12", "042")]
    [InlineData(10, 100, "10", "100")]
    public void RivalPanelPadding(int wave, int time, string waveText, string timeText)
    {
        Session();
        var m = Match();
        m.Level.wave = wave;
        Rival(4, wave);
        Rival((byte)'T', time);
        Run(0.25f);
        Assert.Equal((waveText, timeText), (m.Info.txtWave.text, m.Info.txtTime.text));
    }

    [Theory]
    [InlineData(10, State.Playing)]
    [InlineData(11, State.LoseMulti)]
    public void TenWavesBehindLoses(int rivalWave, State expected)
    {
        Session();
        Match();
        // A rival 10 waves ahead of the local wave set by Match still lets play go on, and 11
        // waves ahead loses.
        Rival(4, rivalWave);
        Run(0.25f);
        Assert.Equal(expected, GameManager.state);
    }

    [Theory]
    [InlineData(11, "10", false)]
    [InlineData(10, "09", false)]
    [InlineData(1, "00", true)]
    public void ClockPaddingAndEndAtZero(int start, string text, bool ended)
    {
        Session();
        var m = Match(start);
        UnityHost.Frame(0.25f);
        Rival(3, "");
        // After one second the countdown reads 10 from 11 and 09 from 10. From 1 it reaches 00,
        // stops the clock and wins with the waves left as they are.
        Run(1);
        Assert.Equal(text, m.Clock.coutDown.text);
        Assert.Equal(!ended, m.Clock.isStart);
        Assert.Equal(ended ? State.WinMulti : State.Playing, GameManager.state);
    }
}

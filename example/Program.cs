// The start: plays Unity's part for one session with the stand-ins of stubs/. It builds each
// scene's objects with their fields, as the scenes would, runs frames and clicks, and prints what
// the player would see. Every figure comes from the game's scripts; the rival is played through
// the Photon stand-in.
using System;
using ExitGames.Client.Photon;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Builds a named GameObject holding a T through UnityHost.Build, with setup filling the
    /// script's public fields the way a scene would, optionally under a parent.
    /// </summary>
    static T Make<T>(string name, Action<T> setup = null, GameObject parent = null) where T : Component
    {
        return UnityHost.Build(name, setup, parent);
    }

    static TextMesh Label(string name, GameObject parent = null)
    {
        return Make<TextMesh>(name, null, parent);
    }

    /// <summary>
    /// Panels and buttons start inactive here because the scripts reveal them later with
    /// SetActive(true).
    /// </summary>
    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Steps in 0.25 s frames; the 0.001 margin keeps float drift in t from adding a frame, so
    /// Run(1) runs four frames and Run(3) runs twelve.
    /// </summary>
    static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += 0.25f)
            UnityHost.Frame(0.25f);
    }

    static void Show(string what)
    {
        Console.WriteLine(what);
    }

    public static void Main()
    {
        // Home menu, with the ad manager that every scene after it keeps.
        Make<AdmobManager>("AdmobManager", a => a.admobConfig = new AdmobConfig { interShow = true });
        var home = Make<ButtonHomeController>("BtnStart");
        UnityHost.Frame(0.25f);
        Show("Home menu: Start");
        home.StartGame();
        Show("  scene loaded: " + SceneManager.GetActiveScene().name);

        // A saved game that has passed level 5 and holds gold.
        PlayerPrefs.SetInt("Level", 6);
        // The gold is stored under the hidden key through decode, and the last lines read it back
        // through the same key.
        PlayerPrefs.SetInt(EncryptManager.decode("JAABSg=="), 5000);
        PlayGamesPlatform.Instance.localUser.userName = "Ace";
        SceneManager.LoadScene("MultiMenu");
        // Its Awake reads the booster stock and sets combat power: with no SpaceShip or LimitPower
        // keys saved, (3 + 0) × 100 = 300.
        Make<ItemManager>("ItemManager");
        Make<GoldInapp>("Gold", g => g.txtMesh = Label("GoldText"));
        var confirmPanel = Hidden("ConfirmPanel");
        Make<DialogConfirm>("DialogConfirm", d =>
        {
            d.panel = confirmPanel;
            d.message = Label("Message", confirmPanel);
            d.btnYes = Make<EventClickButton>("Yes", null, confirmPanel);
            d.btnNo = Make<EventClickButton>("No", null, confirmPanel);
        });
        // Kept in a variable because it is clicked below to choose the stake.
        var online1000 = Make<EventClickButton>("Online1000");
        Make<MultiChoseLevel>("MultiChoseLevel", m =>
        {
            m.isStartMulti = true;
            m.btnOffline = Make<EventClickButton>("Offline");
            m.btnOnline1000 = online1000;
            m.btnOnline3000 = Make<EventClickButton>("Online3000");
            m.btnOnline5000 = Make<EventClickButton>("Online5000");
        });
        // Two frames, so the scripts' Start methods have run before the gold and the connection
        // are read.
        Run(0.5f);
        Show("Two-player menu: gold " + GoldInapp.Instance.txtMesh.text + ", online " + SingletonPhoton<MultiPlayerController>.Instance.IsConnect());

        // The rival waits in a room of the same stake.
        PhotonNetwork.OpenRivalRoom("Rival Pilot", new Hashtable { { "StatusRoom", 1 } }, 2);
        Show("Click: online, stake 1000");
        UnityHost.Click(online1000.gameObject);
        Show("  joined the rival's room; scene loaded: " + SceneManager.GetActiveScene().name);

        // The matchmaking screen.
        Make<ItemManager>("ItemManager");
        var local = Make<MultiLocalProfile>("LocalProfile", p =>
        {
            p.nameLocal = Label("Name");
            p.cp = Label("CP");
            p.wlPercent = Label("WL");
            p.avata = Make<SpriteRenderer>("Avatar");
        });
        var peer = Make<MultiPeerProfile>("PeerProfile", p =>
        {
            p.nameLocal = Label("PeerName");
            p.cp = Label("PeerCP");
            p.wlPercent = Label("PeerWL");
            p.avata = Make<SpriteRenderer>("PeerAvatar");
            p.listChange = new[] { new Sprite { name = "placeholder1" }, new Sprite { name = "placeholder2" } };
            p.changeIcon = Make<ImageChange>("PeerIcon", i => i.images = new[] { new Sprite(), new Sprite { name = "icon1" } });
            p.changeIcon.gameObject.AddComponent<SpriteRenderer>();
            p.titleSearch = Label("Title");
            p.uiRefind = Hidden("Refind");
            p.refind = Make<EventClickButton>("BtnRefind");
        });
        UnityHost.Frame(0.25f);
        Show("  me: " + local.nameLocal.text + ", CP " + local.cp.text + ", wins " + local.wlPercent.text + "; " + peer.titleSearch.text);
        // A buffer of 14 bytes: the byte 'I', the ints 12, 7 and 3 in BitConverter's byte order,
        // then 1. It is delivered as event 1, and the rival's profile labels are read from
        // PeerProfile after it.
        var profile = new System.Collections.Generic.List<byte> { (byte)'I' };
        profile.AddRange(BitConverter.GetBytes(12));
        profile.AddRange(BitConverter.GetBytes(7));
        profile.AddRange(BitConverter.GetBytes(3));
        profile.Add(1);
        PhotonNetwork.DeliverRivalEvent(1, profile.ToArray());
        PhotonNetwork.DeliverRivalEvent((byte)'N', "Rival Pilot");
        // These 13 bytes come back through getDataWave on the next Show.
        PhotonNetwork.DeliverRivalEvent(2, new byte[] { 2, 3, 6, 8, 5, 4, 7, 6, 1, 2, 2, 1, 2 });
        Show("  rival: " + peer.nameLocal.text + ", CP " + peer.cp.text + ", wins " + peer.wlPercent.text + "; stake taken, gold " + PlayerPrefs.GetInt(EncryptManager.decode("JAABSg==")));
        Show("  wave settings: " + string.Join(" ", SingletonPhoton<MultiPlayerController>.Instance.getDataWave()));
        Run(3);
        Show("  scene loaded: " + SceneManager.GetActiveScene().name);

        // The match scene, once loading is done.
        SceneManager.LoadScene("PlayEndLessMulti");
        var level = Make<LevelManager>("LevelManager");
        Make<LifeManager>("LifeManager");
        Make<TimeController>("TimeController", t => t.timebonus = 4200);
        Make<GoldInapp>("Gold", g => g.txtMesh = Label("GoldText"));
        var info = Make<MultiPeerInfo>("PeerInfo", p =>
        {
            p.life1 = Make<SpriteRenderer>("Life1").gameObject;
            p.life2 = Make<SpriteRenderer>("Life2").gameObject;
            p.life3 = Make<SpriteRenderer>("Life3").gameObject;
            p.txtWave = Label("PeerWave");
            p.txtTime = Label("PeerTime");
        });
        var clock = Make<MultiWinLoseController>("Clock", c =>
        {
            c.coutDown = Label("CountDown");
            c.timeCoutDown = 90;
        });
        MultiDialogWinLose win = null;
        // In Start, multi makes GameManager mark this side loaded and tell the rival (the event
        // code printed next). It starts the clock at once only if the rival had already loaded;
        // here the rival's event 3 comes later.
        Make<GameManager>("GameManager", g =>
        {
            g.multi = true;
            g.winMulti = win = MakePanel("WinPanel");
            g.loseMulti = MakePanel("LosePanel");
        });
        UnityHost.Frame(0.25f);
        Show("Match: loaded, told the rival (" + PhotonNetwork.RaisedEvents[PhotonNetwork.RaisedEvents.Count - 1].Code + ")");
        // Event 3 comes after this side has loaded, so it starts the 90-second countdown.
        PhotonNetwork.DeliverRivalEvent(3, "");
        Show("  the rival has loaded: the clock starts");
        // From here LifeManager counts time in wave 3: after the twenty frames of Run(4) and
        // Run(1), getTimeInWave gives 5.
        level.wave = 3;
        Run(4);
        // The rival's state arrives as these three events; the next Show reads it back from
        // PeerInfo.
        PhotonNetwork.DeliverRivalEvent(4, 2);
        PhotonNetwork.DeliverRivalEvent((byte)'T', 17);
        PhotonNetwork.DeliverRivalEvent(5, 1);
        Run(1);
        Show("  clock " + clock.coutDown.text + " | me: wave " + level.GetWave() + " | rival: wave " + info.txtWave.text + ", time " + info.txtTime.text + ", lives " + (info.life1.activeSelf ? 1 : 0) + (info.life2.activeSelf ? 1 : 0) + (info.life3.activeSelf ? 1 : 0));
        // Gold picked up in this run, added to the prize when this side wins.
        GameManager.goldMake = 150;
        // With the rival dead, IsAhead(3, 5, 2, 17) holds because 3 > 2, so WinMulti ends the
        // match. It counts a win, pays 1000 × 2 + 150 = 2150 and raises the event whose code is
        // printed below.
        PhotonNetwork.DeliverRivalEvent(5, 0);
        Run(0.25f);
        Show("  the rival died behind me: " + GameManager.state + ", gold won " + GoldInapp.Instance.txtMesh.text + " picked up; told the rival '" + (char)PhotonNetwork.RaisedEvents[PhotonNetwork.RaisedEvents.Count - 1].Code + "'");
        // Fourteen more frames before the end panel's figures are read.
        Run(3.5f);
        Show("End panel: time " + win.time.text + ", wave " + win.wave.text + ", prize " + win.gold.text + ", home button " + win.home.activeSelf);
        // WinMulti added 1 to WinMulti; the gold is read back through the same hidden key.
        Show("Gold saved: " + PlayerPrefs.GetInt(EncryptManager.decode("JAABSg==")) + ", wins " + PlayerPrefs.GetInt("WinMulti"));
    }

    /// <summary>
    /// The panel is returned inactive; ShowLoseMulti or WinMulti turns it on when the match ends.
    /// </summary>
    static MultiDialogWinLose MakePanel(string name)
    {
        var panel = Make<MultiDialogWinLose>(name, p =>
        {
            p.time = Label("Time");
            p.wave = Label("Wave");
            p.gold = Label("Prize");
            p.home = Hidden("Home");
        });
        panel.gameObject.SetActive(false);
        return panel;
    }
}

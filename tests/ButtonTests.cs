// The menu and in-game buttons: ButtonHomeController and ButtonController, clicked as a scene holds them.
using GooglePlayGames;
using UnityEngine;
using Xunit;
using M = ButtonController.Method;

public class ButtonTests : SceneTest
{
    /// <summary>
    /// Encoded scene names for the home and level-select scenes; tests pass them through
    /// EncryptManager.decode before comparing them with Scene.
    /// </summary>
    const string Home = "KwAASw==", Levels = "IAcCXQYkDBUOCQ==";

    /// <summary>
    /// Builds a ButtonController whose click runs Method m. gob and gob2 are the objects that
    /// method acts on, and parent places the button in a hierarchy so that tests can check which
    /// ancestor a click hides.
    /// </summary>
    static ButtonController Button(M m, GameObject gob = null, GameObject gob2 = null, GameObject parent = null)
    {
        return Make<ButtonController>(b => { b.methodName = m; b.gob = gob; b.gob2 = gob2; }, parent);
    }

    /// <summary>
    /// Adds an empty object under parent. A button made under it has parent as its grandparent, and
    /// the Replay and ReplayVictory tests assert that this grandparent ends up inactive.
    /// </summary>
    static GameObject Child(GameObject parent)
    {
        var go = new GameObject("Child");
        go.transform.SetParent(parent.transform);
        return go;
    }

    // A booster button: its on/off image and, in gob2, the stock label.
    static ButtonController Booster(M m)
    {
        // gob2 gets a TextMesh label, and the tests read the stock count from it as text such as
        // "x1".
        ButtonController b = Button(m, null, Label().gameObject);
        b.gameObject.AddComponent<SpriteRenderer>();
        // Index 0 is the "off" sprite and index 1 is the "on" sprite, so the sprite name asserted
        // after a click shows whether the booster is active.
        b.gameObject.AddComponent<ImageChange>().images = new[] { new Sprite { name = "off" }, new Sprite { name = "on" } };
        return b;
    }

    static bool Active(M m)
    {
        // Maps each booster method to the ItemManager flag it toggles; any method not named here,
        // ActiveShied included, falls through to activeInvi.
        return m == M.ActiveLife ? ItemManager.life : m == M.ActivePower ? ItemManager.powerUp
            : m == M.ActiveSuper ? ItemManager.superPower : m == M.ActiveBoom ? ItemManager.activeBoom : ItemManager.activeInvi;
    }

    [Fact]
    public void HomeMenuShowsLeaderboardAfterSignInAndStartsTheLevels()
    {
        var home = Make<ButtonHomeController>();
        // LeaderBoard has to leave the local user authenticated and show the leaderboard exactly
        // once.
        home.LeaderBoard();
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.Equal(1, PlayGamesPlatform.Instance.LeaderboardShownCount);
        // StartGame loads the same encoded scene as Levels.
        home.StartGame();
        Assert.Equal(EncryptManager.decode("IAcCXQYkDBUOCQ=="), Scene);
    }

    [Theory]
    [InlineData(M.Home, "KwAASw==", true)]
    [InlineData(M.HomeNotAds, "KwAASw==", true)]
    [InlineData(M.ChoseLevel, "IAcCXQYkDBUOCQ==", true)]
    [InlineData(M.StartGame, "LwAMSgoGDg==", true)]
    [InlineData(M.ShopUpgrade, "Nh8KXAIMDA==", true)]
    [InlineData(M.EndLess, "EndLessChose", false)]
    [InlineData(M.DailyTask, "DailyTask", false)]
    [InlineData(M.Achiverment, "Achivement", false)]
    public void NavigationButtonLoadsItsScene(M method, string scene, bool hidden)
    {
        // Pause, life, volume and time scale start in their "in play" values, so the asserts below
        // reveal which buttons restore them. Only Home and HomeNotAds reset isPause and life to
        // false and volume and timeScale to 1; every other button leaves all four as set here.
        Ads();
        ItemManager.isPause = ItemManager.life = true;
        AudioListener.volume = Time.timeScale = 0;
        Click(Button(method));
        // hidden rows hold encoded scene names that must be decoded first, while EndLess,
        // DailyTask and Achiverment load plain scene names.
        Assert.Equal(hidden ? EncryptManager.decode(scene) : scene, Scene);
        // Only StartGame raises DialogItemManager.check.
        Assert.Equal(method == M.StartGame, DialogItemManager.check);
        bool home = method == M.Home || method == M.HomeNotAds;
        Assert.Equal(!home, ItemManager.isPause);
        Assert.Equal(!home, ItemManager.life);
        Assert.Equal(home ? 1 : 0, AudioListener.volume);
        Assert.Equal(home ? 1 : 0, Time.timeScale);
    }

    [Fact]
    public void PanelButtonsOpenAndCloseAndExitClearsTheRun()
    {
        var inapp = Inapp();
        var settings = Hidden();
        Click(Button(M.Setting, settings));
        Assert.True(settings.activeSelf);
        // ClosePopup is made as a child of the settings panel it closes, with the same panel
        // passed as gob.
        Click(Button(M.ClosePopup, settings, null, settings));
        Assert.False(settings.activeSelf);
        // InApp needs no gob: it opens the in-app dialog made by Inapp(), showing its first page
        // and hiding the second.
        Click(Button(M.InApp));
        Assert.True(inapp.panel.activeSelf);
        Assert.True(inapp.pages[0].activeSelf);
        Assert.False(inapp.pages[1].activeSelf);
        ItemManager.life = true;
        ItemManager.startShip = 3;
        // ExitGame clears the run state (life and startShip) before it quits, and the quit shows
        // up as an entry in UnityHost.log.
        Click(Button(M.ExitGame));
        Assert.False(ItemManager.life);
        Assert.Equal(0, ItemManager.startShip);
        Assert.Contains("Application.Quit", UnityHost.log);
    }

    [Theory]
    [InlineData(true, false)]
    [InlineData(false, true)]
    [InlineData(false, false)]
    public void ReplayReloadsBossOrEndlessAndRestartsAPlainLevelInPlace(bool boss, bool endless)
    {
        Ads();
        GameObject gold = new GameObject("Gold"), game = Hidden(), panel = new GameObject("Panel");
        // Only bossCampaign comes from GameManager. endless is a field of the Replay button
        // itself, set in the Make call below.
        Make<GameManager>(g => { g.goldObj = gold; g.bossCampaign = boss; });
        GameManager.relifeInlevel = true;
        // The button sits under Child(panel), so panel is its grandparent.
        Click(Make<ButtonController>(b => { b.methodName = M.Replay; b.gob = game; b.endless = endless; }, Child(panel)));
        // A boss campaign reloads "BossCampaign" and an endless run reloads an encoded scene. A
        // plain level loads nothing and Scene stays empty.
        Assert.Equal(boss ? "BossCampaign" : endless ? EncryptManager.decode("JgEJYgYbGg==") : "", Scene);
        // Reloading a scene clears relifeInlevel. A plain in-place replay keeps the value set
        // above.
        Assert.Equal(!boss && !endless, GameManager.relifeInlevel);
        if (!boss && !endless)
        {
            // An in-place replay hides the panel and the gold object and shows the game object,
            // which started hidden.
            Assert.False(panel.activeSelf);
            Assert.False(gold.activeSelf);
            Assert.True(game.activeSelf);
        }
    }

    [Fact]
    public void PauseAndResumeByClickAndPauseByEscape()
    {
        var menu = Hidden();
        var pause = Button(M.Pause, menu);
        // Resume is a child of the menu it hides.
        var resume = Button(M.Resume, menu, null, menu);
        // One frame runs before the clicks, so the buttons' per-frame handling is already running
        // when Escape is tested at the end.
        UnityHost.Frame(0.25f);
        Click(pause);
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ItemManager.isPause);
        // Pausing also mutes audio, and resuming restores volume and timeScale to 1.
        Assert.Equal(0, AudioListener.volume);
        Click(resume);
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ItemManager.isPause);
        Assert.Equal(1, AudioListener.volume);
        // Escape counts on release and is read in the next frame, so the key is released before
        // Frame runs. Resume cleared isPause, so this Escape must pause again.
        UnityHost.ReleaseKey(KeyCode.Escape);
        UnityHost.Frame(0.25f);
        Assert.True(menu.activeSelf);
        Assert.True(ItemManager.isPause);
    }

    [Fact]
    public void EscapeDoesNotPauseOutsidePlay()
    {
        // Any state other than playing, Win here, makes Escape do nothing: the menu stays hidden
        // and the time scale is untouched.
        GameManager.state = GameManager.State.Win;
        var menu = Hidden();
        Button(M.Pause, menu);
        UnityHost.ReleaseKey(KeyCode.Escape);
        UnityHost.Frame(0.25f);
        Assert.False(menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(M.Sound, "MAAYQAc=")]
    [InlineData(M.Music, "LhoeRwA=")]
    public void SwitchStoresItsSettingAndShowsItsIndicator(M method, string key)
    {
        var mark = Hidden();
        var b = Button(method, mark);
        // With no setting stored, the first frame shows the indicator.
        UnityHost.Frame(0.25f);
        Assert.True(mark.activeSelf);
        Click(b);
        UnityHost.Frame(0.25f);
        // The pref keys are encoded, so they are decoded before reading. The first click stores 1
        // and hides the mark; the second stores 0 and shows the mark again with no frame in
        // between.
        Assert.Equal(1, PlayerPrefs.GetInt(EncryptManager.decode(key)));
        Assert.False(mark.activeSelf);
        Click(b);
        Assert.Equal(0, PlayerPrefs.GetInt(EncryptManager.decode(key)));
        Assert.True(mark.activeSelf);
    }

    [Theory]
    [InlineData(M.Control, ItemManager.keyDrag)]
    [InlineData(M.PositionDrag, ItemManager.keyPositionDrag)]
    public void ControlSettingSwitchesAndItsLabelShowsIt(M method, string key)
    {
        // ItemManager is made before the label so that UpdateTextValue can show the setting under
        // its plain key.
        Make<ItemManager>();
        var label = Label();
        label.gameObject.AddComponent<UpdateTextValue>().key = key;
        var b = Button(method, label.gameObject);
        UnityHost.Frame(0.25f);
        // An unset pref reads as "OFF"; each click flips the stored int and updates the label at
        // once.
        Assert.Equal("OFF", label.text);
        Click(b);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        Assert.Equal("ON", label.text);
        Click(b);
        Assert.Equal("OFF", label.text);
    }

    [Theory]
    [InlineData(M.ActiveLife, "NumLife")]
    [InlineData(M.ActivePower, "NumPower")]
    [InlineData(M.ActiveSuper, "NumSuper")]
    [InlineData(M.ActiveBoom, "NumBoom")]
    [InlineData(M.ActiveShied, "NumShield")]
    public void BoosterTakesOneFromStockAndGivesItBack(M method, string key)
    {
        // The stock of 2 is written under the plain key before ItemManager exists.
        PlayerPrefs.SetInt(key, 2);
        Make<ItemManager>();
        var buy = BuyItem();
        var b = Booster(method);
        // Using a booster moves one item from stock into play: the flag goes on, the label shows
        // "x1" and the sprite shows "on". A second click gives it back ("x2", "off"). The buy
        // dialog never opens while stock remains.
        Click(b);
        Assert.True(Active(method));
        Assert.Equal("x1", b.gob2.GetComponent<TextMesh>().text);
        Assert.Equal("on", b.GetComponent<SpriteRenderer>().sprite.name);
        Click(b);
        Assert.False(Active(method));
        Assert.Equal("x2", b.gob2.GetComponent<TextMesh>().text);
        Assert.Equal("off", b.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(buy.panel.activeSelf);
    }

    [Theory]
    [InlineData(M.ActivePower, 1000)]
    [InlineData(M.ActiveSuper, 2000)]
    [InlineData(M.ActiveShied, 3000)]
    [InlineData(M.ActiveBoom, 4000)]
    [InlineData(M.ActiveLife, 5000)]
    public void BoosterOutOfStockIsBoughtOnlyWithEnoughGold(M method, int price)
    {
        Make<ItemManager>();
        var buy = BuyItem();
        // With no stock, the click opens the buy dialog with the booster's price; the wallet here
        // is 1 short of it.
        Wallet(price - 1);
        var b = Booster(method);
        UnityHost.Frame(0.25f);
        Click(b);
        Assert.Equal(price.ToString(), buy.price.text);
        // Yes with price - 1 gold keeps the gold and leaves the booster off.
        Click(buy.btnYes);
        Assert.Equal(price - 1, Gold);
        Assert.False(Active(method));
        Wallet(price);
        // With exactly the price, Yes spends all gold down to 0 and activates the booster. The
        // bought item goes straight into play, so the stock reads "x0".
        Click(b);
        Click(buy.btnYes);
        Assert.Equal(0, Gold);
        Assert.True(Active(method));
        Assert.Equal("on", b.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("x0", b.gob2.GetComponent<TextMesh>().text);
    }

    // way: 0 gold, 1 rewarded video, 2 interstitial.
    [Theory]
    [InlineData(M.RelifeGold, 0)]
    [InlineData(M.Relife, 1)]
    [InlineData(M.Relife, 2)]
    public void ReviveThenResumeBringsThePlayerBack(M method, int way)
    {
        var ads = Ads();
        // A loaded rewarded video makes Relife take the video route.
        if (way == 1)
            ads.RequestVideo();
        // Sets the encoded pref that selects the interstitial route for way 2.
        if (way == 2)
            PlayerPrefs.SetInt(EncryptManager.decode("MQoAQRUNKAcY"), 1);
        // 2000 is the gold revive price: way 0 ends with 0 gold, while the ad routes leave the
        // 2000 untouched.
        Wallet(2000);
        var life = Make<LifeManager>(l => l.isDie = true);
        Make<GameManager>(g => g.goldObj = new GameObject("Gold"));
        var pauseAds = PauseAds();
        // ResumeAds is a child of the pause-ads panel, so clicking it closes that panel.
        var resume = Button(M.ResumeAds, null, null, pauseAds.panel);
        GameObject panel = new GameObject("Panel"), lose = new GameObject("Lose"), ship = new GameObject("Ship");
        // gob is the lose screen and gob2 is the ship. The ship is reset to (-2.1, -4.17, 0) and
        // the button's parent panel is hidden.
        Click(Button(method, lose, ship, panel));
        UnityHost.Frame(0.25f);
        Assert.False(panel.activeSelf);
        Assert.False(lose.activeSelf);
        Assert.Equal(new Vector3(-2.1f, -4.17f, 0), ship.transform.localPosition);
        Assert.Equal(way == 0 ? 0 : 2000, Gold);
        // After a revive the pause-ads panel waits for the player, and relifeInlevel stays false
        // until resume is pressed. Resume then marks the level's one revive as used and clears
        // isDie.
        Assert.True(pauseAds.panel.activeSelf);
        Assert.False(GameManager.relifeInlevel);
        Click(resume);
        Assert.False(pauseAds.panel.activeSelf);
        Assert.True(GameManager.relifeInlevel);
        Assert.False(life.isDie);
    }

    [Fact]
    public void OnlyOneReviveALevel()
    {
        // A revive already used this level refuses RelifeGold even with the 2000 gold and a video
        // at hand.
        GameManager.relifeInlevel = true;
        Ads().RequestVideo();
        var confirm = Confirm();
        var pauseAds = PauseAds();
        Wallet(2000);
        var panel = new GameObject("Panel");
        var video = Button(M.Relife, null, null, panel);
        Click(Button(M.RelifeGold, new GameObject("Lose"), new GameObject("Ship"), panel));
        // The video revive button that shares the panel ends up inactive too, while the panel
        // itself stays open.
        Assert.False(video.gameObject.activeSelf);
        Assert.Equal("You can only be \n revived once per game.", confirm.message.text);
        Assert.Equal(2000, Gold);
        Assert.True(panel.activeSelf);
        Assert.False(pauseAds.panel.activeSelf);
    }

    [Theory]
    [InlineData(M.Relife, "Please check your \n internet connection")]
    [InlineData(M.DoubleGold, "Please check your \n internet connection")]
    [InlineData(M.FreeGold, "No Video to show")]
    [InlineData(M.RelifeGold, "Not enough gold.\n Buy more?")]
    public void WithoutAnAdOrGoldTheDialogSaysWhy(M method, string message)
    {
        Ads();
        var confirm = Confirm();
        var inapp = Inapp();
        // 1999 gold is one short of the 2000 gold revive price, and Ads() loads no video. So each
        // button reports its own reason.
        Wallet(1999);
        var b = Button(method, null, null, new GameObject("Panel"));
        UnityHost.Frame(0.25f);
        Click(b);
        Assert.Equal(message, confirm.message.text);
        // Yes only opens the in-app shop for RelifeGold, and no route changes the gold.
        Click(confirm.btnYes);
        Assert.Equal(1999, Gold);
        Assert.Equal(method == M.RelifeGold, inapp.panel.activeSelf);
    }

    [Theory]
    [InlineData(M.HomeVictory, true, Home, 4)]
    [InlineData(M.NextVictory, false, Levels, 5)]
    [InlineData(M.ReplayVictory, true, null, 4)]
    public void VictoryButtonOnFirstGameAsksForARatingThenGoesOn(M method, bool yes, string scene, int level)
    {
        // First game at level 4 is a case in which the rating prompt must appear.
        ItemManager.statusFirstGame = true;
        GameManager.levelScene = 4;
        Ads();
        var confirm = Confirm();
        GameObject gold = new GameObject("Gold"), game = Hidden(), panel = new GameObject("Panel");
        Make<GameManager>(g => g.goldObj = gold);
        var b = Button(method, game, null, Child(panel));
        UnityHost.Frame(0.25f);
        // The click only raises the prompt and loads no scene. Whichever answer is given, the
        // button's own action runs afterwards.
        Click(b);
        Assert.Equal("Do you like our game ? \n Rate it!", confirm.message.text);
        Assert.Equal("", Scene);
        Click(yes ? confirm.btnYes : confirm.btnNo);
        // Only Yes records RateGame as 1.
        Assert.Equal(yes ? 1 : 0, PlayerPrefs.GetInt("RateGame"));
        Assert.Equal(scene == null ? "" : EncryptManager.decode(scene), Scene);
        // NextVictory advances levelScene from 4 to 5, and Home and Replay keep it at 4.
        Assert.Equal(level, GameManager.levelScene);
        if (scene == null)
        {
            // ReplayVictory restarts in place, hiding the grandparent panel and showing the hidden
            // game object.
            Assert.False(panel.activeSelf);
            Assert.True(game.activeSelf);
        }
    }

    [Theory]
    [InlineData(true, 7, 0, true)]
    [InlineData(true, 10, 0, true)]
    [InlineData(true, 5, 0, false)]
    [InlineData(false, 4, 0, false)]
    [InlineData(true, 4, 1, false)]
    public void RatePromptOnlyOnFirstGameAtLevels4_7_10UntilRated(bool first, int level, int rated, bool prompt)
    {
        ItemManager.statusFirstGame = first;
        GameManager.levelScene = level;
        PlayerPrefs.SetInt("RateGame", rated);
        var ads = Ads();
        // A loaded interstitial shows whether the button used it. When the prompt appears the ad
        // is still loaded and no scene loads; otherwise the button goes home and the ad is
        // consumed.
        ads.RequestInterstitial();
        var confirm = Confirm();
        Click(Button(M.HomeVictory));
        Assert.Equal(prompt, confirm.panel.activeSelf);
        // The prompt appears only on a first game at level 4, 7 or 10 while RateGame is not 1.
        // Level 5, a non-first game and a rated game all go straight home.
        Assert.Equal(prompt ? "" : EncryptManager.decode(Home), Scene);
        Assert.Equal(prompt, ads.CheckInterstitial());
    }

    [Theory]
    [InlineData(M.NextLevel, 59, Levels)]
    [InlineData(M.NextLevel, 60, Home)]
    [InlineData(M.NextVictory, 59, Levels)]
    [InlineData(M.NextVictory, 60, Home)]
    public void NextLevelStopsAt60AndGoesHomeWithoutAnAd(M method, int level, string scene)
    {
        GameManager.levelScene = level;
        var ads = Ads();
        ads.RequestInterstitial();
        Click(Button(method));
        // Level 59 advances to 60 and level 60 stays at 60, so 60 is the cap.
        Assert.Equal(60, GameManager.levelScene);
        Assert.Equal(EncryptManager.decode(scene), Scene);
        // At 59 the interstitial is used before level select. At 60 the player goes home and the
        // interstitial is still loaded afterwards.
        Assert.Equal(level == 60, ads.CheckInterstitial());
    }

    [Theory]
    [InlineData(M.DoubleGold, 1250)]
    [InlineData(M.FreeGold, 1100)]
    public void VideoRewardAddsGold(M method, int gold)
    {
        // DoubleGold adds goldMake again, giving 1000 + 250 = 1250; FreeGold adds a flat 100,
        // giving 1100.
        GameManager.goldMake = 250;
        Ads().RequestVideo();
        Wallet(1000);
        Click(Button(method));
        // The reward lands by the next frame.
        UnityHost.Frame(0.25f);
        Assert.Equal(gold, Gold);
    }
}

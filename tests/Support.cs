// What the tests share: a clean stand-in for each test, and scene objects built as the scenes
// hold them. The game keeps its state in statics, so the tests run one at a time.
using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected const string GoldKey = "JAABSg==";

    protected SceneTest()
    {
        UnityHost.Reset();
        UnityEngine.Random.InitState(7);
        GameManager.state = GameManager.State.Playing;
        GameManager.relifeInlevel = false;
        GameManager.levelScene = 1;
        GameManager.goldMake = 0;
        ItemManager.numPower = ItemManager.numSuper = ItemManager.numLife = ItemManager.numBoom = ItemManager.numShield = 0;
        ItemManager.life = ItemManager.powerUp = ItemManager.superPower = ItemManager.activeBoom = ItemManager.activeInvi = false;
        ItemManager.isPause = ItemManager.statusFirstGame = ItemManager.loadSuccess = ItemManager.isLoadingMulti = false;
        ItemManager.startShip = ItemManager.goldMulti = ItemManager.combatPower = 0;
        DialogItemManager.check = false;
        GoldInapp.gold = 0;
    }

    protected static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected static int Gold
    {
        get { return PlayerPrefs.GetInt(EncryptManager.decode(GoldKey)); }
    }

    protected static T Make<T>(Action<T> setup = null, GameObject parent = null) where T : Component
    {
        return UnityHost.Build(typeof(T).Name, setup, parent);
    }

    protected static TextMesh Label(GameObject parent = null)
    {
        return Make<TextMesh>(null, parent);
    }

    protected static GameObject Hidden()
    {
        var go = new GameObject("Hidden");
        go.SetActive(false);
        return go;
    }

    protected static void Run(float seconds, float step = 0.25f)
    {
        for (float t = 0; t < seconds - 0.001f; t += step)
            UnityHost.Frame(step);
    }

    protected static void Click(Component c)
    {
        UnityHost.Click(c.gameObject);
    }

    // The saved gold, and the wallet that shows it.
    protected static GoldInapp Wallet(int gold)
    {
        PlayerPrefs.SetInt(EncryptManager.decode(GoldKey), gold);
        var label = Label();
        GoldInapp wallet = Make<GoldInapp>(g => g.txtMesh = label);
        wallet.gameObject.AddComponent<RollNumber>().txtMesh = label;
        wallet.UpdateTxtGold();
        return wallet;
    }

    protected static AdmobManager Ads(bool interShow = true)
    {
        return Make<AdmobManager>(a => a.admobConfig = new AdmobConfig { interShow = interShow });
    }

    protected static DialogConfirm Confirm()
    {
        GameObject panel = Hidden();
        return Make<DialogConfirm>(d =>
        {
            d.panel = panel;
            d.message = Label(panel);
            d.btnYes = Make<EventClickButton>(null, panel);
            d.btnNo = Make<EventClickButton>(null, panel);
        });
    }

    protected static DialogBuyItem BuyItem()
    {
        GameObject panel = Hidden();
        return Make<DialogBuyItem>(d =>
        {
            d.panel = panel;
            d.icon = Make<ImageChange>(i => i.images = new Sprite[5], panel);
            d.icon.gameObject.AddComponent<SpriteRenderer>();
            d.price = Label(panel);
            d.btnYes = Make<EventClickButton>(null, panel);
            d.btnNo = Make<EventClickButton>(null, panel);
        });
    }

    protected static DialogInapp Inapp()
    {
        GameObject panel = Hidden();
        return Make<DialogInapp>(d =>
        {
            d.panel = panel;
            d.pages = new[] { Hidden(), Hidden() };
        });
    }

    protected static DialogPauseAds PauseAds()
    {
        GameObject panel = Hidden();
        return Make<DialogPauseAds>(d => d.panel = panel);
    }
}

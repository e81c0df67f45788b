/*
 * Handles taps on one UI button: the Method chosen in the inspector is sent by name as a message
 * to this GameObject, which reaches the handler of the same name even when it is private. Handlers
 * read and write static run state on ItemManager and GameManager, spend or grant gold through
 * GoldInapp, show ads through AdmobManager and load scenes. gob and gob2 are inspector links whose
 * role depends on the button: a panel to show or hide, a message target, or a counter label.
 * Rewarded-video handlers queue a coroutine with AddAction and then call ShowVideo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using Facebook.Unity;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using System.Collections;
using GoogleMobileAds.Api;

public class ButtonController : MonoBehaviour {
    public enum Method {
        /// <summary>
        /// Member names must match handler names exactly; a member with no matching method does
        /// nothing, because the message does not require a receiver.
        /// </summary>
        Home,HomeNotAds, Play, Replay, NextLevel, Relife, ExitGame, Resume, Pause, ChoseLevel, Setting, Invite, LeadBoard, Sound, Music, ClosePopup,CrossAds,StartGame,ActiveLife,ActivePower,ActiveSuper,InApp,YesPopup,NoPopup,Control,PositionDrag,EndLess,ShopUpgrade,ResumeAds, HomeVictory, NextVictory, 
        ReplayVictory,RelifeGold,DoubleGold, DailyTask, Achiverment, FreeGold,ActiveShied,ActiveBoom
    };
    [HideInInspector]
    public int level;
    
    public Method methodName;
    /// <summary>
    /// The resting scale is captured in Start and restored on hover exit and on click, so the 1.1x
    /// hover growth never builds up.
    /// </summary>
    private Vector3 saveScale;

    public GameObject gob;
    public SoundFollow sound;
    public bool endless;
    public bool bossLevel;
    public GameObject gob2;
    /// <summary>
    /// goldPower is charged by ActiveSuper and RelifeGold, and goldSuper by ActiveShied; the other
    /// item buttons use literal prices.
    /// </summary>
    public const int goldLife = 8000, goldPower = 2000, goldSuper  = 3000;
    void Start() {
        saveScale = transform.localScale;
    }
    /// <summary>
    /// A Relife button that is reactivated after the level's revive has been used hides itself at
    /// once.
    /// </summary>
    private void OnEnable() {
        if (methodName==Method.Relife)
        {
            if (GameManager.relifeInlevel)
            {
                gameObject.SetActive(false);
            }    
        }
    }
    void Update() {
        // The time scale check stops Escape from pausing again while the game is already paused.
        if (methodName == Method.Pause && Input.GetKeyUp(KeyCode.Escape) && Time.timeScale!=0) {
            Pause();
        }
        // While the stored setting is 0, the Sound and Music buttons switch gob on every frame;
        // the toggles below switch it off only when the setting moves to 1.
        if (methodName == Method.Sound && PlayerPrefs.GetInt(EncryptManager.decode("MAAYQAc="), 0) == 0) {
            gob.SetActive(true);
        }
        if (methodName == Method.Music && PlayerPrefs.GetInt(EncryptManager.decode("LhoeRwA="), 0) == 0) {
            gob.SetActive(true);
        }

    }
    public void OnMouseEnter()
    {
        transform.localScale *= 1.1f;
    }
    public void OnMouseExit()
    {
        transform.localScale = saveScale;
    }
    public void OnMouseUpAsButton() {
        if (sound != null)
            sound.PlaySound();
        transform.localScale = saveScale;
        // Dispatch comes after the sound and scale reset, and the handler runs synchronously
        // inside this call.
        this.gameObject.SendMessage(methodName.ToString(), SendMessageOptions.DontRequireReceiver);
    }

    public void InApp() {
        Singleton<DialogInapp>.Instance.Show(0);
    }
    /// <summary>
    /// RequireReceiver makes Unity report an error if nothing on gob handles the forwarded message.
    /// </summary>
    public void YesPopup() {
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAjoOFg=="),SendMessageOptions.RequireReceiver);
    }
    public void NoPopup() {
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAi0E"), SendMessageOptions.RequireReceiver);
    }
    /// <summary>
    /// Toggles the extra-life item. If it is active, it is switched off and one is returned to the
    /// stock. If it is inactive and stock remains, it is switched on and one is taken. With no
    /// stock, a 5000 gold purchase switches it on without touching the stock, so switching a bought
    /// one off later adds one. With numLife 2, one tap gives active and x1, and a second tap gives
    /// inactive and x2.
    /// </summary>
    public void ActiveLife() {
        ImageChange img = this.GetComponent<ImageChange>();
        if (ItemManager.life) {
            ItemManager.life = false;
            img.ChangeImage(0);
            ItemManager.numLife += 1;
        } else {
            if (ItemManager.numLife > 0) {
                ItemManager.life = true;
                img.ChangeImage(1);
                ItemManager.numLife -= 1;
            } else {
                Singleton<DialogBuyItem>.Instance.Show(2,5000, delegate () {
                    if (Singleton<GoldInapp>.Instance.CheckGold(5000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-5000);
                        ItemManager.life = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        // This runs before any purchase callback, so the label shows the stock at tap time;
        // purchases leave the stock unchanged.
        Singleton<ItemManager>.Instance.UpdateNumLife(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numLife;
    }
    public void ShowDialog(string mes, System.Action YesAction, System.Action NoAction = null)
    {
        Singleton<DialogConfirm>.Instance.Show(mes, YesAction, NoAction);
    }
    /// <summary>
    /// Same toggle as ActiveLife, for powerUp and numPower, priced at 1000 gold.
    /// </summary>
    public void ActivePower() {
        ImageChange img = this.GetComponent<ImageChange>();
        if (ItemManager.powerUp) {
            ItemManager.powerUp = false;
            img.ChangeImage(0);
            ItemManager.numPower += 1;
        } else {
            if (ItemManager.numPower > 0) {
                ItemManager.powerUp = true;
                img.ChangeImage(1);
                ItemManager.numPower -= 1;
            } else {
                Singleton<DialogBuyItem>.Instance.Show(0,1000, delegate () {
                    if (Singleton<GoldInapp>.Instance.CheckGold(1000)) {
                        Singleton<GoldInapp>.Instance.UpdateGold(-1000);
                        ItemManager.powerUp = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }

        Singleton<ItemManager>.Instance.UpdateNumPower(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numPower;
    }
    /// <summary>
    /// Same toggle, for superPower and numSuper, priced at goldPower (2000).
    /// </summary>
    public void ActiveSuper() {
        ImageChange img = this.GetComponent<ImageChange>();
        if (ItemManager.superPower) {
            ItemManager.superPower = false;
            img.ChangeImage(0);
            ItemManager.numSuper += 1;
        } else {
            if (ItemManager.numSuper > 0) {
                ItemManager.superPower = true;
                img.ChangeImage(1);
                ItemManager.numSuper -= 1;
            } else {
                Singleton<DialogBuyItem>.Instance.Show(1,goldPower, delegate () {
                    if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
                        ItemManager.superPower = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        Singleton<ItemManager>.Instance.UpdateNumSuper(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numSuper;
    }
    /// <summary>
    /// Clears the per-run item flags and pause state. Volume and time scale go back to 1 because
    /// Pause sets them to 0. An interstitial is shown before loading.
    /// </summary>
    public void Home() {
        ItemManager.isPause = false;
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.powerUp = false;
        ItemManager.superPower = false;
        AudioListener.volume = 1;
        Time.timeScale = 1;
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
    }
    /// <summary>
    /// Leaves the multiplayer room only when a MultiLocalProfile exists in the scene, then makes
    /// Home's resets and scene load without an interstitial.
    /// </summary>
    public void HomeNotAds() {
        if (FindObjectOfType<MultiLocalProfile>() != null)
        {
            SingletonPhoton<MultiPlayerController>.Instance.LeaveRoom();
        }
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.powerUp = false;
        ItemManager.superPower = false;
        AudioListener.volume = 1;
        Time.timeScale = 1;
        ItemManager.isPause = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
    }
    /// <summary>
    /// Only the boom and shield flags are cleared here; the life, power and super flags stay as
    /// they are.
    /// </summary>
    public void Replay() {
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        Singleton<GameManager>.Instance.HideGoldObj();
        Singleton<AdmobManager>.Instance.ShowInterstitial();
        // Hides this button's grandparent panel before choosing where to go.
        this.transform.parent.parent.gameObject.SetActive(false);
        if (Singleton<GameManager>.Instance.bossCampaign)
        {
            GameManager.relifeInlevel = false;
            SceneManager.LoadScene("BossCampaign");
        }
        else
        {
            if (endless)
            {
                GameManager.relifeInlevel = false;
                UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("JgEJYgYbGg=="));
                return;
            }
            // In the normal campaign no scene is loaded here: gob is shown instead and
            // relifeInlevel is left unchanged.
            gob.SetActive(true);
        }
    }
    public void NextLevel() {
        // Level 60 is the last: at 59 the level becomes 60 and loads; at 60 the player goes home
        // with no ad.
        if (GameManager.levelScene < 60)
        {
            GameManager.levelScene += 1;
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
        }
        else
        {
            HomeNotAds();
        }
    }
    /// <summary>
    /// Paid revive, refused once relifeInlevel is set. It charges goldPower (2000, the same figure
    /// logged to the analytics event), hides the parent panel, moves gob2 to a fixed spot, sets a
    /// stored flag in endless mode, hides gob and opens the pause-ads dialog. ResumeAds is the
    /// handler that hides that dialog and calls GameManager.Relife.
    /// </summary>
    public void RelifeGold()
    {
        if (GameManager.relifeInlevel)
        {
            Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
            return;
        }
        if (Singleton<GoldInapp>.Instance.CheckGold(goldPower))
        {
            Singleton<GoldInapp>.Instance.UpdateGold(-goldPower);
            this.transform.parent.gameObject.SetActive(false);
            gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0);
           
                if (endless)
                {
                    PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
                }
            gob.SetActive(false);
            Singleton<DialogPauseAds>.Instance.Show();
            Dictionary<string, object> dicParams_IntegratedSDK = new Dictionary<string, object>();
            dicParams_IntegratedSDK["fb_content_id"] = "Relife";
            SingletonGame<FBManager>.Instance.PutEventFB("fb_mobile_spent_credits", 2000f, dicParams_IntegratedSDK);
        }
        else
        {
            // Without enough gold, Yes in the confirm dialog opens the in-app store dialog.
            ShowDialog("Not enough gold.\n Buy more?", delegate {
                InApp();
            });
        }
    }
    /// <summary>
    /// Queued through AddAction before ShowVideo. It yields once, then makes the same panel changes
    /// as the success branch of RelifeGold and logs a video event instead of a spend event.
    /// </summary>
    IEnumerator RelifeDone() {
        yield return new WaitForSeconds(0);
        this.transform.parent.gameObject.SetActive(false);
        gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0);
        if (endless)
        {
            PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
        }
        Singleton<DialogPauseAds>.Instance.Show();
        Dictionary<string, object> dicParams_IntegratedSDK = new Dictionary<string, object>();
        dicParams_IntegratedSDK["fb_content_id"] = "Relife";
        SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 1, dicParams_IntegratedSDK);
        gob.SetActive(false);
    }
    /// <summary>
    /// Uses a video revive when a video is ready and falls back to an interstitial otherwise; both
    /// paths check the once-per-game rule before changing anything.
    /// </summary>
    public void Relife() {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            if (GameManager.relifeInlevel)
            {
                Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
                return;
            }
            Singleton<AdmobManager>.Instance.AddAction(RelifeDone());
            Singleton<AdmobManager>.Instance.ShowVideo();
            // The button hides itself so the video cannot be requested twice.
            this.gameObject.SetActive(false);
        }
        else
        {
            // Only the next statement depends on this check: a new interstitial is requested when
            // this stored value is nonzero.
            if (PlayerPrefs.GetInt(EncryptManager.decode("MQoAQRUNKAcY"), 0) != 0)
            Singleton<AdmobManager>.Instance.RequestInterstitial();
            if (Singleton<AdmobManager>.Instance.CheckInterstitial())
            {
                if (GameManager.relifeInlevel)
                {
                    Singleton<DialogConfirm>.Instance.Show("You can only be \n revived once per game.", null, null);
                    return;
                }

                this.transform.parent.gameObject.SetActive(false);
                gob2.transform.localPosition = new Vector3(-2.1f, -4.17f, 0);
                if (endless)
                {
                    PlayerPrefs.SetInt(EncryptManager.decode("MA4bSyQJBAY="), 1);
                }
                gob.SetActive(false);
                Singleton<AdmobManager>.Instance.ShowInterstitial();
                Singleton<DialogPauseAds>.Instance.Show();
            }
            else
            {
                // Reached when neither a video nor an interstitial is ready.
                Singleton<DialogConfirm>.Instance.Show("Please check your \n internet connection", null, null);
            }
        }
    }
    /// <summary>
    /// Clears some run flags and the starting ship index before quitting.
    /// </summary>
    public void ExitGame() {
        ItemManager.activeBoom = false;
        ItemManager.activeInvi = false;
        ItemManager.life = false;
        ItemManager.startShip = 0;
        Application.Quit();
    }
    public void Resume() {
        gob.SetActive(false);
        Time.timeScale = 1;
        ItemManager.isPause = false;
        AudioListener.volume = 1;

    }
    /// <summary>
    /// Ignored unless the state is Playing, and this also applies to the Escape path in Update.
    /// </summary>
    public void Pause() {
        if (GameManager.state != GameManager.State.Playing)
            return;
        gob.SetActive(true);
        Time.timeScale = 0;
        ItemManager.isPause = true;
        AudioListener.volume = 0;
    }
    public void Invite() {
    }

    public void LeadBoard() {
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }
    public void Setting() {
        gob.SetActive(true);
    }
    /// <summary>
    /// bossLevel buttons show an interstitial first; both kinds load the same scene as NextLevel.
    /// </summary>
    public void ChoseLevel() {
        if (bossLevel)
            Singleton<AdmobManager>.Instance.ShowInterstitial();
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
    }
    public void Sound() {
        // Flips the stored flag between 0 and 1; gob is active exactly while the flag is 0, which
        // matches Update.
        if (PlayerPrefs.GetInt(EncryptManager.decode("MAAYQAc="), 0) == 0) {
            PlayerPrefs.SetInt(EncryptManager.decode("MAAYQAc="), 1);
            gob.SetActive(false);
        } else {
            PlayerPrefs.SetInt(EncryptManager.decode("MAAYQAc="), 0);
            gob.SetActive(true);
        }

    }
    public void Music() {
        if (PlayerPrefs.GetInt(EncryptManager.decode("LhoeRwA="), 0) == 0) {
            PlayerPrefs.SetInt(EncryptManager.decode("LhoeRwA="), 1);
            gob.SetActive(false);
        } else {
            PlayerPrefs.SetInt(EncryptManager.decode("LhoeRwA="), 0);
            gob.SetActive(true);

        }
    }

    public void ClosePopup() {
        gob.SetActive(false);
    }
    public void CrossAds() {
        gob.SendMessage(EncryptManager.decode("LAEuQgoLAiUHCg9aMgwc"), SendMessageOptions.RequireReceiver);
    }
    /// <summary>
    /// Set before loading; as a static field it keeps its value in the next scene.
    /// </summary>
    public void StartGame() {
        DialogItemManager.check = true;
        UnityEngine.SceneManagement.SceneManager.LoadScene(EncryptManager.decode("LwAMSgoGDg=="));
    }
    /// <summary>
    /// The setting changes in ItemManager first, so the refreshed text on gob shows the new value.
    /// </summary>
    public void Control() {
        Singleton<ItemManager>.Instance.ChangeDrag();
        gob.GetComponent<UpdateTextValue>().UpdateText();
    }
    public void PositionDrag() {
        Singleton<ItemManager>.Instance.ChangePositionDrag();
        gob.GetComponent<UpdateTextValue>().UpdateText();
    }
    public void ShopUpgrade() {
        SceneManager.LoadScene(EncryptManager.decode("Nh8KXAIMDA=="));
    }
    public void EndLess() {
        SceneManager.LoadScene("EndLessChose");
    }
    /// <summary>
    /// Private, but SendMessage still reaches it. It unpauses, calls GameManager.Relife and hides
    /// the pause-ads dialog; audio volume is not changed here.
    /// </summary>
    private void ResumeAds()
    {
        ItemManager.isPause = false;
        Time.timeScale = 1;
        Singleton<GameManager>.Instance.Relife();
        Singleton<DialogPauseAds>.Instance.Hide();
    }
    void HomeVictory()
    {
        ItemManager.isPause = false;
        AudioListener.volume = 1;
        // The rate prompt appears only on the first game, at levels 4, 7 or 10, and only until
        // RateGame is stored as 1. Either answer loads home without an interstitial; in every
        // other case an interstitial is shown first.
        if (ItemManager.statusFirstGame)
        {
            if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
            {
                if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                {
                    Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", delegate () {
                        PlayerPrefs.SetInt("RateGame", 1);
                        Application.OpenURL("market://details?id=com.example.game");
                        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                    }, delegate () {
                        SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                    });
                }
                else
                {
                    Singleton<AdmobManager>.Instance.ShowInterstitial();
                    SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
                }
            }
            else
            {
                Singleton<AdmobManager>.Instance.ShowInterstitial();
                SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
            }
        }
        else
        {
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            SceneManager.LoadScene(EncryptManager.decode("KwAASw=="));
        }
    }
    /// <summary>
    /// Uses the same rate-prompt gating as HomeVictory. The level is advanced inside each callback,
    /// so it changes only after the player answers; at level 7 either answer moves to 8. At level
    /// 60 the player goes home instead.
    /// </summary>
    void NextVictory()
    {
        if (GameManager.levelScene < 60)
        {
            if (ItemManager.statusFirstGame)
            {
                if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
                {
                    if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                    {
                        Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", delegate () {
                            PlayerPrefs.SetInt("RateGame", 1);
                            Application.OpenURL("market://details?id=com.example.game");
                            GameManager.levelScene += 1;
                            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
                        }, delegate () {
                            GameManager.levelScene += 1;
                            SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
                        });
                    }
                    else
                    {
                        GameManager.levelScene += 1;
                        Singleton<AdmobManager>.Instance.ShowInterstitial();
                        SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
                    }
                }
                else
                {
                    GameManager.levelScene += 1;
                    Singleton<AdmobManager>.Instance.ShowInterstitial();
                    SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
                }
            }
            else
            {
                GameManager.levelScene += 1;
                Singleton<AdmobManager>.Instance.ShowInterstitial();
                SceneManager.LoadScene(EncryptManager.decode("IAcCXQYkDBUOCQ=="));
            }
        }
        else
        {
            HomeNotAds();
        }
    }
    /// <summary>
    /// Uses the same gating again, but every branch ends by hiding the grandparent panel and
    /// showing gob rather than loading a scene.
    /// </summary>
    void ReplayVictory()
    {
        Singleton<GameManager>.Instance.HideGoldObj();
        if (ItemManager.statusFirstGame)
        {
            if (GameManager.levelScene == 4 || GameManager.levelScene == 7 || GameManager.levelScene == 10)
            {
                if (PlayerPrefs.GetInt("RateGame", 0) == 0)
                {
                    Singleton<DialogConfirm>.Instance.Show("Do you like our game ? \n Rate it!", delegate () {
                        PlayerPrefs.SetInt("RateGame", 1);
                        Application.OpenURL("market://details?id=com.example.game");
                        this.transform.parent.parent.gameObject.SetActive(false);
                        gob.SetActive(true);
                    }, delegate () {
                        this.transform.parent.parent.gameObject.SetActive(false);
                        gob.SetActive(true);
                    });
                }
                else
                {
                    Singleton<AdmobManager>.Instance.ShowInterstitial();
                    this.transform.parent.parent.gameObject.SetActive(false);
                    gob.SetActive(true);
                }
            }
            else
            {
                Singleton<AdmobManager>.Instance.ShowInterstitial();
                this.transform.parent.parent.gameObject.SetActive(false);
                gob.SetActive(true);
            }
        }
        else
        {
            Singleton<AdmobManager>.Instance.ShowInterstitial();
            this.transform.parent.parent.gameObject.SetActive(false);
            gob.SetActive(true);
        }
    }
    public void DoubleGold()
    {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            // Hidden before the video starts, so it cannot be tapped again while the reward is
            // pending.
            this.gameObject.SetActive(false);
            Singleton<AdmobManager>.Instance.AddAction(DoubleGoldDone());
            Singleton<AdmobManager>.Instance.ShowVideo();

        }
        else
        {
            Singleton<DialogConfirm>.Instance.Show("Please check your \n internet connection", null, null);
        }
    }
    /// <summary>
    /// Yields once, then grants GameManager.goldMake a second time: if goldMake is 150, another 150
    /// is added.
    /// </summary>
    IEnumerator DoubleGoldDone()
    {
        yield return new WaitForSeconds(0);
        Singleton<GoldInapp>.Instance.UpdateGold(GameManager.goldMake);
        Dictionary<string, object> dicParams_IntegratedSDK = new Dictionary<string, object>();
        dicParams_IntegratedSDK["fb_content_id"] = "x2 Coin";
        SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", GameManager.goldMake, dicParams_IntegratedSDK);
    }

    public void DailyTask()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("DailyTask");
    }
    public void Achiverment()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("Achivement");
    }

    /// <summary>
    /// Unlike DoubleGold, this button stays visible, so each available video can grant another 100
    /// gold.
    /// </summary>
    public void FreeGold()
    {
        if (Singleton<AdmobManager>.Instance.CheckVideo())
        {
            Singleton<AdmobManager>.Instance.AddAction(FreeGoldDone());
            Singleton<AdmobManager>.Instance.ShowVideo();
        }
        else
        {
            Singleton<DialogConfirm>.Instance.Show("No Video to show", null, null);
        }
    }
    IEnumerator FreeGoldDone()
    {
        yield return new WaitForSeconds(0);
        Singleton<GoldInapp>.Instance.UpdateGold(100);
        Dictionary<string, object> dicParams_IntegratedSDK = new Dictionary<string, object>();
        dicParams_IntegratedSDK["fb_content_id"] = "Free Coin";
        SingletonGame<FBManager>.Instance.PutEventFB("TimesShowVideo", 100, dicParams_IntegratedSDK);
    }

    /// <summary>
    /// Same toggle, for activeBoom and numBoom, priced at 4000 gold.
    /// </summary>
    public void ActiveBoom()
    {
        ImageChange img = this.GetComponent<ImageChange>();
        if (ItemManager.activeBoom)
        {
            ItemManager.activeBoom = false;
            img.ChangeImage(0);
            ItemManager.numBoom += 1;
        }
        else
        {
            if (ItemManager.numBoom > 0)
            {
                ItemManager.activeBoom = true;
                img.ChangeImage(1);
                ItemManager.numBoom -= 1;
            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(3, 4000, delegate () {
                    if (Singleton<GoldInapp>.Instance.CheckGold(4000))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-4000);
                        img.ChangeImage(1);
                        ItemManager.activeBoom = true;
                    }
                });
            }
        }
        Singleton<ItemManager>.Instance.UpdateNumBoom(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numBoom;
    }

    /// <summary>
    /// Same toggle for the shield: the flag is activeInvi, the stock is numShield and the price is
    /// goldSuper (3000).
    /// </summary>
    public void ActiveShied()
    {
        ImageChange img = this.GetComponent<ImageChange>();
        if (ItemManager.activeInvi)
        {
            ItemManager.activeInvi = false;
            img.ChangeImage(0);
            ItemManager.numShield += 1;
        }
        else
        {
            if (ItemManager.numShield > 0)
            {
                ItemManager.activeInvi = true;
                img.ChangeImage(1);
                ItemManager.numShield -= 1;
            }
            else
            {
                Singleton<DialogBuyItem>.Instance.Show(4, goldSuper, delegate () {
                    if (Singleton<GoldInapp>.Instance.CheckGold(goldSuper))
                    {
                        Singleton<GoldInapp>.Instance.UpdateGold(-goldSuper);
                        ItemManager.activeInvi = true;
                        img.ChangeImage(1);
                    }
                });
            }
        }
        Singleton<ItemManager>.Instance.UpdateNumShield(false);
        gob2.GetComponentInChildren<TextMesh>().text = "x" + ItemManager.numShield;
    }
}

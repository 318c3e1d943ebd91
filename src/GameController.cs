/*
 * Holds the central game state. The static running flag gates the Update of the other controllers,
 * and Play and EndGame switch it. Play resets score, level, player, map and spawner, then slides
 * the game-over menu off screen. GameOver runs EndGame 0.5 s later, which stops recording, updates
 * scores, slides the menu in and may offer freebies and an ad. Awake keeps a single instance and
 * starts on the menu by taking the game-over path; the remaining methods serve menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Shared position passed to AudioSource.PlayClipAtPoint by the enemies, so their one-shot
    /// sounds play from one point.
    /// </summary>
    public static Vector3 SOUND = new Vector3(0, 0, -6);

    public static bool running = false;

    public GameObject gameoverMenu;
    public GameObject scoreContainer;
    public GameObject player;
    public bool dontDestroyOnLoad;
    public GameObject scorebox;
    public GameObject ratePopup;
    public GameObject promoBox;    
    public GameObject promoBox2;    // magic story

    static GameController _instance;
    LevelController lc;
    SpawnController sc;
    PlayerController pc;
    MapController mc;
    Tweening tweening;
    FreeGift fc;

    Vector3 offscreenRight;
    Vector3 center;
    bool tweenIn;
    bool tweenOut;
    bool showAd = false;
    bool sound = true;
    bool recorded;

    /// <summary>
    /// Finds the scene object on demand if it is read before Awake has run.
    /// </summary>
    public static GameController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameController>();

                if (_instance.dontDestroyOnLoad)
                    DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            lc = GetComponentInParent<LevelController>();
            sc = GetComponentInParent<SpawnController>();
            pc = player.GetComponentInParent<PlayerController>();
            mc = GetComponentInParent<MapController>();
            tweening = gameoverMenu.GetComponent<Tweening>();
            fc = GetComponentInParent<FreeGift>();
            
            offscreenRight = new Vector3(3500, 0, 0);
            center = new Vector3(0, 0, 0);

            // Takes the game-over path without an ad, so the first screen is the menu and running
            // stays false.
            NewGame();

            if (dontDestroyOnLoad)
                DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
            {
                // A second controller, for example one from a reloaded scene while a kept instance
                // exists, is removed along with its GameObject.
                Destroy(this.gameObject);
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Kamcord.SetNotificationsEnabled(true);
        }
    }

    void NewGame()
    {
        GameOver(false);
    }

    void Update()
    {
        if (!running)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Application.Quit();
        }
    }

    void EndGame()
    {
        StopCam();
        ScoreManager.instance.UpdateScores();
        gameoverMenu.SetActive(true);

        tweening.StartTween(gameoverMenu, offscreenRight, center, false);

        scoreContainer.SetActive(false);
        running = false;

        // run freebie options
        if (pc.GetDeathCount() > 0)
        {
            fc.CheckFreeGift();
            fc.CheckEarnCoins();
        }

        if (showAd)
        {
            CBAdManager.instance.ShowAd();
            // Cleared so the ad shows at most once for each GameOver(true).
            showAd = false;
        }
    }

    public void Play()
    {
        ScoreManager.instance.Reset();
        lc.Reset();
        pc.Reset();
        mc.LoadMap();
        sc.Reset();

        // Slides the menu from the center to off screen right; EndGame tweens it the other way.
        tweening.StartTween(gameoverMenu, center, offscreenRight, true);

        scoreContainer.SetActive(true);

        running = true;
        StartCam();
    }

    public void GameOver(bool showAd)
    {
        this.showAd = showAd;
        // showAd is read only when EndGame runs, so a second GameOver call within the 0.5 s
        // overwrites it.
        Invoke("EndGame", 0.5f);
    }

    public void test()
    {
        mc.LoadMap();
    }

    public void ShowRate()
    {
        ratePopup.SetActive(true);
    }

    public void Rate()
    {
        ratePopup.SetActive(false);

        if (Application.platform == RuntimePlatform.Android)
            Application.OpenURL("market://details?id=com.talvoria.crossyheroes");
        else
            Application.OpenURL("itms-apps://itunes.apple.com/app/id963407364");

        // Stored through SecurePlayerPrefs, so it is encrypted with Items.KEY.
        SecurePlayerPrefs.SetString("rated", "1", Items.KEY);
    }

    public void NoRate()
    {
        ratePopup.SetActive(false);
        CBAdManager.instance.ShowVideoAd();
    }

    public void ToggleSound()
    {
        sound = !sound;

        if (sound)
        {
            AudioListener.pause = false;
            AudioListener.volume = 1.0f;
        }
        else
        {
            AudioListener.pause = true;
            AudioListener.volume = 0;
        }
    }

    public void GoPromo()
    {
        Application.OpenURL("market://details?id=com.talvoria.civilization2048");
        CBAdManager.instance.ShowBanner(true);
        PlayerPrefs.SetInt("civ", 1);
    }

    public void GoPromo2()
    {
        Application.OpenURL("market://details?id=com.talvoria.puzzlecastle");
        CBAdManager.instance.ShowBanner(true);
        PlayerPrefs.SetInt("magic", 1);
        PlayerPrefs.SetInt("puzzlecastle_promo", 1);
    }

    public void ClosePromo()
    {
        promoBox.SetActive(false);
    }

    public void ClosePromo2()
    {
        promoBox2.SetActive(false);
    }

    public void StartCam()
    {
        // Marks that a recording exists, which ShowCam uses to pick the view it opens.
        recorded = true;
        Kamcord.StartRecording();
        Kamcord.SetVideoTitle("Crossy Heroes - Finger of Fury");
    }

    public void StopCam()
    {
        Kamcord.StopRecording();
    }

    public void ShowCam()
    {
        if (!recorded)
        {
            Kamcord.ShowWatchView();
        }
        else
        {
            Kamcord.ShowView();
        }
    }
}

/*
 * Runs the between-rounds free coin gift and the offer to earn coins by watching an ad. The time
 * of the last redeem is stored encrypted. lastRedeem holds the seconds from then to now as a
 * negative number, so a gift is due once it drops below interval (-600 s by default).
 * GameController calls the two Check methods when a round ends, and Update hides both panels
 * during play.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGift : MonoBehaviour
{
    private const string kLastGift = "last_free_gift";

    public GameObject freeGifts;
    public Text freeText;
    public Button freeButton;
    public GameObject coinAnimation;
    public Text coinAniamtionText;
    public GameObject earnCoins;
    public int freeCoins = 30;
    public float interval = -600; // 10 mins 

    System.DateTime lasttime;
    float lastRedeem;
    MyAnalytics anal;
    PlayerController pc;

    void Awake()
    {
        anal = GameObject.FindGameObjectWithTag("Managers").GetComponent<MyAnalytics>();
        pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    }

    void Start()
    {
        UpdateLastRedeemed();
    }

    void UpdateLastRedeemed()
    {
        string s = SecurePlayerPrefs.GetString(kLastGift, string.Empty, Items.KEY);

        if (s != string.Empty)
        {
            lasttime = System.DateTime.Parse(s);
            // Stored time minus now; a redeem 4 minutes ago gives -240.
            lastRedeem = (float)lasttime.Subtract(System.DateTime.Now).TotalSeconds;
        }
        else
        {
            lastRedeem = interval;
        }
    }

    void Update()
    {
        if (GameController.running)
        {
            freeGifts.SetActive(false);
            earnCoins.SetActive(false);
            return;
        }
    }

    public void CheckFreeGift()
    {
        // If nothing was ever stored, lasttime keeps its default value, which gives a huge
        // negative number, so the gift shows.
        lastRedeem = (float)lasttime.Subtract(System.DateTime.Now).TotalSeconds;

        // -240 is not below -600, so the else branch runs; a redeem 700 s ago gives -700 and the
        // gift is offered.
        if (lastRedeem < interval)
        {
            freeText.text = "FREE GIFT";
            freeButton.gameObject.SetActive(true);
            freeGifts.SetActive(true);
        }
        else
        {
            int r = Random.Range(0, 3);

            if (r == 1)
            {
                freeGifts.SetActive(true);

                // Minutes left, counting from a 600 s wait: (600 - 240) / 60 rounds to 6, shown as
                // "FREE GIFT IN  00:6".
                string t = Mathf.RoundToInt((600 + lastRedeem) / 60).ToString();
                freeText.text = "FREE GIFT IN  00:" + t;
                freeButton.gameObject.SetActive(false);
            }
            else
            {
                freeGifts.SetActive(false);
            }
        }
    }

    public void CheckEarnCoins()
    {
        int r = Random.Range(0, 6);
        int i = pc.GetDeathCount();

        // Offered on every fifth death or on a 1-in-6 roll, and in both cases only if a video ad
        // is ready.
        if ((i % 5) == 0 && i > 0 || r == 3)
        {
            if (CBAdManager.instance.VideoAdIsReady())
                earnCoins.SetActive(true);
            else
                earnCoins.SetActive(false);
        }
        else
        {
            earnCoins.SetActive(false);
        }
    }

    public void EarnCoins()
    {
        anal.LogClick("earnCoins");
        earnCoins.SetActive(false);
        CBAdManager.instance.RewardCoinsForAd();
    }

    public void Redeem()
    {
        anal.LogClick("freeGift");
        
        freeGifts.SetActive(false);
        lastRedeem = 0;

        lasttime = System.DateTime.Now;
        // Saved with DateTime.ToString and read back with DateTime.Parse in UpdateLastRedeemed.
        SecurePlayerPrefs.SetString(kLastGift, lasttime.ToString(), Items.KEY);

        GiveCoin(freeCoins);
    }

    public void GiveCoin(int coins)
    {
        ScoreManager.instance.AddCoin(coins);
        ScoreManager.instance.SaveCoin();

        coinAniamtionText.text = coins.ToString();

        coinAnimation.GetComponent<Tweening>().StartTween(coinAnimation, new Vector3(3000, 0, 0), new Vector3(-100, 0, 0), true);
    }
}

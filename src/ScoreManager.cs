/*
 * Keeps the run score, the high score and the coin count, loading and saving them as strings
 * through SecurePlayerPrefs with Items.KEY. AddScore counts up during a run. UpdateScores closes
 * the run by showing the result, adding it to a lifetime total, saving and submitting a new high
 * score through HSController, checking Items unlocks and saving coins. Only one instance is kept.
 * Awake on the first one loads the saved values and looks up its helpers in parent objects, and
 * later copies destroy their GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;

public class ScoreManager : MonoBehaviour {

    public Text score;
    public Text coin;
    public bool dontDestroyOnLoad;
    public Text highScoreText;
    public Text currentScoreText;
    public Text nameinput;

    private int lastScore;
    private static ScoreManager _instance;
    private int highScore;
    private int currentScore;
    private int currentCoin;
    private HSController hsc;
    public GameObject highscorebox;
    private GooglePlay gp;

    public static string kHighScore = "high_score";
    public static string kCoins = "current_coins";

	public static ScoreManager instance
	{
		get
		{
			//if the _instance is null, meaning that it hasnt been created already
			//Find it in the game scene
			if (_instance == null )
			{
				// This path is used when a caller asks before any Awake has run. The found object
				// is kept across scene loads if dontDestroyOnLoad is set.
				_instance = FindObjectOfType<ScoreManager> () ;

				if (_instance.dontDestroyOnLoad)
				{
					// make it so this object is not destroyed though different level loads
					DontDestroyOnLoad(_instance.gameObject);
				}
			}

			return _instance;
		}
	}

    void Awake()
    {
        //if this is the first instance, set the _instance to be this object
        if (_instance == null)
        {
            _instance = this;
            highScore = GetHighScore();
            hsc = GetComponentInParent<HSController>();
            GetCoins();

            gp = GetComponentInParent<GooglePlay>();

            if (dontDestroyOnLoad)
            {
                DontDestroyOnLoad(this);
            }
        }
        else if (this != _instance)
        {
            Destroy(gameObject);

        }
    }

    void GetCoins()
    {
        // Stored values are parsed with int.Parse, so a stored string that is not a whole number
        // throws here. A missing key gives 0.
        currentCoin = int.Parse(SecurePlayerPrefs.GetString(kCoins, "0", Items.KEY));
        coin.text = currentCoin.ToString();
    }

    public int GetCurrentCoin()
    {
        return currentCoin;
    }

    public void Reset()
    {
        lastScore = currentScore;
        currentScore = 0;
        score.text = currentScore.ToString();
    }

    public void AddScore()
    {
        currentScore++;
        score.text = currentScore.ToString();
    }

    /// <summary>
    /// Changes only the in-memory count, which is written and shown by the next SaveCoin
    /// (UpdateScores calls it). RemoveCoin, by contrast, saves at once.
    /// </summary>
    public void AddCoin(int value)
    {
        currentCoin += value;
    }

    public void RemoveCoin(int value)
    {
        currentCoin -= value;
        SaveCoin();
    }

    // Saves the current coins to player prefs and shows them
    public void SaveCoin()
    {
        SecurePlayerPrefs.SetString(kCoins, currentCoin.ToString(), Items.KEY);
        coin.text = currentCoin.ToString();
    }

    private int GetHighScore()
    {
        highScore = int.Parse(SecurePlayerPrefs.GetString(kHighScore, "0", Items.KEY));
        return highScore;
    }

    public int Highscore()
    {
        return highScore;
    }

    private void SetHighScore(int score)
    {
            // The save and the submission with the device id happen only when the score beats the
            // stored best. The label below is refreshed either way.
            if (score > highScore)
            {
                highScore = score;
                SecurePlayerPrefs.SetString(kHighScore, score.ToString(), Items.KEY);

            // The value sent is 1 on Android, else 0, plus the stored "civ" integer. On Android
            // with a stored 2, it is 3.
            int civ = 0;
            if (Application.platform == RuntimePlatform.Android)
            {
                civ = 1;
            }
            civ += PlayerPrefs.GetInt("civ");
            string username = SecurePlayerPrefs.GetString("username", "noname", Items.KEY);

            hsc.SubmitScore(username, highScore, civ, SystemInfo.deviceUniqueIdentifier);
            
        }
        highScoreText.text = highScore.ToString();
    }

    // adds to the lifetime score for analytics
    void SetLifeScore(int score)
    {
        int sc = int.Parse(SecurePlayerPrefs.GetString("lifeScore", "0", Items.KEY));
        sc += score;
        SecurePlayerPrefs.SetString("lifeScore", sc.ToString(), Items.KEY);
    }

    public void UpdateScores()
    {
        currentScoreText.text = currentScore.ToString();

        SetLifeScore(currentScore);
        SetHighScore(currentScore);
        Items.instance.CheckUnlock(currentScore);
        SaveCoin();

        gp.HighScore(currentScore);

    }

    public void SaveScoreUsername()
    {
        string username = nameinput.text;
        // Unlike SetHighScore, this adds 1 on every platform before submitting the current best
        // under the new name.
        int civ = 1 + PlayerPrefs.GetInt("civ");
        SecurePlayerPrefs.SetString("username", username, Items.KEY);
        hsc.SubmitScore(username, highScore, civ, SystemInfo.deviceUniqueIdentifier);
        highscorebox.SetActive(false);
    }

    void OnApplicationQuit()
    {
        GameObject.FindGameObjectWithTag("Managers").GetComponent<MyAnalytics>().LogLifeScore(SecurePlayerPrefs.GetString("lifeScore", "0", Items.KEY));
    }
}

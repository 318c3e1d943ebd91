using UnityEngine;
	
public class Items : MonoBehaviour {

	[System.Serializable]
	public class Heroes {
		public int id;
		public string name;
		public int unlockType;
		public int unlockRequirement;
		public string unlockText;
	}
	
	/// <summary>
	/// The array index is the hero index used by every method below and in the
	/// unlock_hero_&lt;index&gt; pref keys.
	/// </summary>
	public Heroes[] heroes;
	
    public static string KEY = "CHANGE_ME_PREFS_PASSWORD";

    public bool dontDestoryOnLoad;

    private static Items _instance;
	public static Items instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<Items>();
				
				// Throws if no Items exists in the scene, since _instance is still null here.
				if(_instance.dontDestoryOnLoad)
					DontDestroyOnLoad(_instance.gameObject);
			}
	
			return _instance;	
		}
	}
	
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;

			if(dontDestoryOnLoad)
				DontDestroyOnLoad(this);
		}
		else
		{
			// Keeps the first instance; later copies from reloaded scenes remove themselves.
			if(this != _instance)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public Heroes GetHero(int heroIndex)
	{
		return heroes[heroIndex];
	}

	public bool HeroLocked(int heroIndex)
	{
		// Hero 0 is always available and never stored.
		if(heroIndex <= 0)
			return false;

		// The stored flag is "1" once unlocked; a missing key reads as "0", meaning locked.
		int unlocked = int.Parse(SecurePlayerPrefs.GetString("unlock_hero_"+heroIndex, "0", KEY));
		return unlocked > 0 ? false : true;
	}
	
	public void UnlockHero(int heroIndex)
	{
		SecurePlayerPrefs.SetString("unlock_hero_"+heroIndex, "1", KEY);
	}
	
	public void CoinUnlock(int heroIndex)
	{
		// take cash
		ScoreManager.instance.RemoveCoin(CoinCost(heroIndex));

		// unlock
		UnlockHero(heroIndex); 
	}
	
	/* unlock types: 1 = score, 2 = coins, 3 = ad, 4 = boss
	check if we can coin unlock this hero
	*/
	public bool CoinUnlockable(int heroIndex)
	{
		if(heroIndex <= 0)
			return false;
		
		return heroes[heroIndex].unlockType == 2;
	}

	public int CoinCost(int heroIndex)
	{
		if(heroIndex <= 0)
			return 0;

		return heroes[heroIndex].unlockRequirement;
	}

	//check if we can unlock the hero
	public void CheckUnlock(int score)
	{
		// Unlocks every score hero (unlockType 1) whose unlockRequirement is at or below the score;
		// re-unlocking just rewrites "1".
		for(int i=0; i < heroes.Length; i++)
		{
			if(heroes[i].unlockType == 1 && score >= heroes[i].unlockRequirement)
				UnlockHero(i);
		}
	}
}

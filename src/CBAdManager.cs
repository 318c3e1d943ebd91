/*
 * Runs one scene-wide ad manager that creates AdMob interstitial and banner objects for the
 * current platform in Awake and reloads and tracks interstitials from Update. Other code calls
 * ShowAd to show a loaded interstitial, or SetAdFreeFor to hide the banner and suppress
 * interstitials for a time. Unity Ads rewarded videos grant a hero unlock or coins through
 * callbacks that look up the store and managers objects by tag. The state shared between Update
 * and ShowAd is needToLoad, readyToShow and the ad-free timer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class CBAdManager : MonoBehaviour {

	public bool enable = true;

	public bool dontDestoryOnLoad;
	
	private static CBAdManager _instance;

	private InterstitialAd interstitial;
	private BannerView banner;

	private bool needToLoad = true;

	private bool readyToShow;

	public string unity_androidID = string.Empty;

	public string unity_iosID = string.Empty;

	private float elaspedTime;
	
	private float adFreeDuration;

	private bool adFree;

	private const string ANDROID_ID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	private const string IOS_ID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
	private const string BANNER_ANDROID_ID = "YOUR_ADMOB_ANDROID_BANNER_ID";
	private const string BANNER_IOS_ID = "YOUR_ADMOB_IOS_BANNER_ID";
	private const string BANNER_ANDROID_LEADBOLT = "YOUR_LEADBOLT_ANDROID_ID";

	private string i_ID;

	private bool TEST_MODE;

	/// <summary>
	/// Falls back to searching the scene when read before any Awake has assigned the singleton.
	/// </summary>
	public static CBAdManager instance
	{
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<CBAdManager>();
				if(_instance.dontDestoryOnLoad){
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			
			return _instance;
		}
	}
	
	void Awake()
	{
		// The first instance becomes the singleton, also when the instance getter found it before
		// Awake. Later copies destroy their whole GameObject.
		if (_instance == null || _instance == this){
			
			//If I am the first instance, make me the Singleton
			_instance = this;	
			
			
			// With enable off, no ad objects exist, so Update and ShowBanner skip their work.
			if(!enable){return;}
			if (Application.platform == RuntimePlatform.Android) {
				interstitial = new InterstitialAd (ANDROID_ID);
				banner = new BannerView (BANNER_ANDROID_ID, AdSize.Banner, AdPosition.Bottom);
				Debug.Log ("ANDROID");
				LoadBanner ();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				interstitial = new InterstitialAd (IOS_ID);
				banner = new BannerView (BANNER_IOS_ID, AdSize.Banner, AdPosition.Bottom);
				Debug.Log ("IOS");
				LoadBanner ();
			}else if (Application.platform == RuntimePlatform.WindowsEditor){
				// No ad objects are made in the Windows editor, and Update returns early on the
				// null interstitial, so this long ad-free span is never counted down.
				adFree = true;
				adFreeDuration = 100000000f;
				Debug.Log ("NO AD");
			}else {
				Debug.Log ("FUCK");
				interstitial = new InterstitialAd (ANDROID_ID);
				banner = new BannerView (BANNER_ANDROID_ID, AdSize.Banner, AdPosition.Bottom);
				Debug.Log ("ANDROID");
				LoadBanner ();
			}
			
			if(dontDestoryOnLoad){
				DontDestroyOnLoad(this);
			}
			
		}else if (this != _instance){
			
			//If a Singleton already exists and you find
			//another reference in scene, destroy it
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// No interstitial exists when ads are disabled or in the editor.
		if(!enable || interstitial == null){return;}
		// The timer counts real seconds. When it runs out, ad-free ends and the banner is shown
		// again in the same frame.
		if (adFree) {
			elaspedTime += Time.deltaTime;
			if (elaspedTime < adFreeDuration) {
				return;
			}
			adFree = false;
			elaspedTime = 0;
			adFreeDuration = 0;
			ShowBanner (true);
		}
		// needToLoad is cleared inside LoadAd, so one request is sent per ShowAd call.
		if(needToLoad){
			LoadAd();
			print ("Loading ad");
		}
		if(interstitial.IsLoaded() && readyToShow == false){
			readyToShow = true;
			print("Ready to show");
		}
	}
	
	public void ShowAd(){
		if(!enable){return;}
		// Whether or not an ad is shown, the flags below request a fresh load and clear readiness.
		// A second call before Update sees the new ad shows nothing.
		if(!adFree && readyToShow == true){
			print ("Showing ad");
			interstitial.Show ();
		}else{
			print("No Ad Bro");
		}
		needToLoad = true;
		readyToShow = false;
	}
	
	void onModuleFailedEvent(){
		LoadBanner ();
	}

	public void LoadBanner(){
		if(!enable){return;}
		AdRequest request = new AdRequest.Builder().Build();
		banner.LoadAd (request);
	}

	public void LoadAd(){
		if(!enable){return;}
		needToLoad = false;

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd (request);
	}

	/// <summary>
	/// duration is in seconds. For example, 300 hides the banner and blocks interstitials for five
	/// minutes of Update time.
	/// </summary>
	public void SetAdFreeFor(float duration){
		adFree = true;
		adFreeDuration = duration;
		ShowBanner (false);
	}

	public void ShowBanner(bool show){
		// No banner exists when ads are disabled or in the editor.
		if (banner == null) {
			return;
		}
		if (show) {
			banner.Show();
		} else {
			banner.Hide();
		}
	}

	public void DestroyAds(){
		banner.Destroy ();
		interstitial.Destroy ();
	}
	
	/// <summary>
	/// Ids of zero or below unlock at once without a video. Positive ids unlock only after a
	/// finished rewarded video, and nothing happens when no video is ready.
	/// </summary>
	public void RewardHeroForAd(int hero_id){
		if (hero_id <= 0) {
			GameObject store = GameObject.FindGameObjectWithTag("Store");
			HorizontalScrollSnap hss = store.GetComponent<HorizontalScrollSnap>();
			Items.instance.UnlockHero(hero_id);
			hss.UpdateHeroName();
			hss.UpdateButtonText();
			return;		
		}
		if (Advertisement.IsReady()) {
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					if(result == ShowResult.Finished){
						GameObject store = GameObject.FindGameObjectWithTag("Store");
						HorizontalScrollSnap hss = store.GetComponent<HorizontalScrollSnap>();
						Items.instance.UnlockHero(hero_id);
						hss.UpdateHeroName();
						hss.UpdateButtonText();
					}
				}
			});
		}
	}

	public bool VideoAdIsReady(){
		return Advertisement.IsReady ();
	}

	public void RewardCoinsForAd(){
		if (Advertisement.IsReady()) {
			Advertisement.Show("rewardedVideoZone", new ShowOptions {
				resultCallback = result => {
					if(result == ShowResult.Finished){
						GameObject go = GameObject.FindGameObjectWithTag("Managers");
						FreeGift fg = go.GetComponent<FreeGift>();
						// A finished rewarded video grants 75 coins, then the store labels are
						// refreshed.
						fg.GiveCoin(75);
						GameObject store = GameObject.FindGameObjectWithTag("Store");
						HorizontalScrollSnap hss = store.GetComponent<HorizontalScrollSnap>();
						hss.UpdateHeroName();
						hss.UpdateButtonText();
					}
				}
			});
		}
	}
	
	public void ShowVideoAd(){
		if (Advertisement.IsReady()) {
			Advertisement.Show("defaultVideoAndPictureZone", new ShowOptions {
				resultCallback = result => {
					// The result is not acted on, so this video grants nothing.
					if(result == ShowResult.Finished){
						
					}
				}
			});
		}
	}
}

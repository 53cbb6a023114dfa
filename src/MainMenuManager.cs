/*
 * Runs the main menu scene. It starts AdMob and StartApp ads, spawns a preview of the saved car,
 * and keeps a loading screen up until timer runs out or, in scene index 0, an interstitial closes.
 * While loading it shows at most one AdMob interstitial, limited by adBool. After loading, Update
 * hides the loading screen and shows the menu each frame. Start hides MainMenu so the menu appears
 * only once loading ends.
 */
using UnityEngine;
using admob;
public class MainMenuManager : MonoBehaviour {
	public int CarID;

	public GameObject car01;
	public GameObject car02;
	public GameObject car03;
	public GameObject car04;

	public GameObject LoadingScreen;
	public GameObject MainMenu;

	/// <summary>
	/// Counts down once per frame while loading, so loading ends after 4 s at timeScale 1.
	/// </summary>
	public float timer =4f;
	public bool adBool=true;
	public bool isLoading =true;

	void Start()
	{


		Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID","YOUR_ADMOB_INTERSTITIAL_ID");
		Admob.Instance().loadInterstitial();

		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("game_large");
		Admob.Instance().removeBanner("game_banner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT, 0,"defaultBanner");

		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
		StartApp.StartAppWrapper.showSplash();
	


		Time.timeScale=1;
		MainMenu.SetActive(false);
			AudioListener.pause=false;
		// Values 0 to 3 each spawn one of four car objects at this transform, and any other value
		// spawns nothing.
		CarID=PlayerPrefs.GetInt("Car");

			if(CarID==0)
			{

			Instantiate(car01, this.transform.position, transform.rotation);
			}

			if(CarID==1)
			{
			
			Instantiate(car02, this.transform.position, transform.rotation);
			}

			if(CarID==2)
			{
			
			Instantiate(car03, this.transform.position, transform.rotation);
			}

			if(CarID==3)
			{
			
			Instantiate(car04, this.transform.position, transform.rotation);
			}
	

	}

	void Update()
	{
		if(isLoading)
		{
			LoadingScreen.SetActive(true);
			timer-=Time.deltaTime;
			
			// Shown on the first loading frame an interstitial is ready; a new one is requested at
			// once for later screens.
			if(adBool)
			{
				if(Admob.Instance().isInterstitialReady())
				{
					
					Admob.Instance().showInterstitial();
					Admob.Instance().loadInterstitial();
					adBool=false;

					
					
				}
			}
			
			if(timer<=0)
			{
				isLoading=false;
			}
		}


		if(!isLoading)
		{
			LoadingScreen.SetActive(false);
			MainMenu.SetActive(true);
		}
	
	}

	public void Play()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("main_medium");
		Application.LoadLevel("ModeSelection");
	}
	public void SelectCar()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("main_medium");
		Application.LoadLevel("CarSelection");
	}

	public void RateUs()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
	}
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID&hl=en");
	}
	public void privacypolicy()
	{
		Application.OpenURL("https://studio.example/privacy-policy/");
	}
	public void Sound()
	{
	
	}
	public void AdsRemove()
	{
		
	}
	
	
	
	public void CoinPurchase()
	{
		
	}
	void onInterstitialEvent(string eventName, string msg)
	{
		
		// Closing the ad in scene index 0 ends loading early, before timer reaches zero.
		if(eventName == AdmobEvent.onAdClosed)
		{
			if(Application.loadedLevel==0)
			{
				isLoading=false;
			}

			Admob.Instance().loadInterstitial();
		}
	}
	/// <summary>
	/// Removes the Start subscription, so closed events after this menu is destroyed do not reach
	/// it.
	/// </summary>
	void OnDestroy()
	{
		Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
	}




}

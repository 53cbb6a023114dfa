/*
 * Runs one gameplay scene. It reads the chosen car and color from PlayerPrefs, spawns that car at
 * this object's transform, starts several ad SDKs and shows a loading panel for timer seconds.
 * After loading, Update checks static mission flags each frame and brings up the failed or
 * complete panel, a banner and an interstitial that adBool limits to one. On completion it stores
 * the level's unlock key and the next level index. Pause, Resume, Continue, Restart and MainMenu
 * change time scale, audio and banners, and load scenes.
 */
using UnityEngine;
using admob;
public class GameManager : MonoBehaviour {
	/// <summary>
	/// Static, so it keeps its value across scene loads; Start clears it and completion sets it
	/// true.
	/// </summary>
	public static bool missionStatus;
	public GameObject[] cars;
	public Texture[] textures;
	/// <summary>
	/// Index into cars, read from the "Car" key that the car selection screen saves; it must lie
	/// within cars, or indexing cars in Start throws.
	/// </summary>
	public int carID;
	public int carColor;
	public GameObject missionComplete;
	public GameObject missionFailed;
	public GameObject pausePanel;
	public GameObject loadingPanel;
	public bool isLoading =true;
	/// <summary>
	/// Seconds the loading panel stays up, counted down with Time.deltaTime, so a timeScale of 0
	/// would stall it; Start sets timeScale to 1 first.
	/// </summary>
	public float timer=7.3f;
	/// <summary>
	/// Allows one interstitial per screen. Every branch that shows an ad after loading clears it, and
	/// only Start and Resume set it again; once1 allows the one on the loading screen.
	/// </summary>
	public bool adBool=true;
	public bool once1 = true;
	void Awake()
	{
		carID=PlayerPrefs.GetInt("Car");
		carColor=PlayerPrefs.GetInt("CarColor");

		// Falls back to a scene object named "Loading" when the inspector field is empty; Update
		// calls SetActive on it every frame.
		if(loadingPanel==null)
		{
			loadingPanel=GameObject.Find("Loading");
		}


	}

	// Use this for initialization
	void Start () 
	{

		// Subscribing before the first load lets the closed event request the next interstitial.
		Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID","YOUR_ADMOB_INTERSTITIAL_ID");
		Admob.Instance().loadInterstitial();
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_RIGHT, 0,"defaultBanner");

		Admob.Instance().removeNativeBanner("game_large");
		Admob.Instance().removeNativeBanner("mode_medium");
		Admob.Instance().removeBanner("defaultBanner");


		
		Heyzap.HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",Heyzap.HeyzapAds.FLAG_NO_OPTIONS); // Start the Heyzap SDK
		Heyzap.HZInterstitialAd.fetch(); // Cache an ad

		adBool=true;
		UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();

		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();



		// Time scale, audio pause and the static missionStatus all survive a scene load, and
		// Restart and Continue load without restoring them, so they are reset here.
		AudioListener.pause = false;
		Time.timeScale=1;
		missionStatus=false;
		once1=true;
		// The car appears at this manager's position and rotation, and its first child renderer
		// gets the chosen color texture.
		var car = Instantiate(cars[carID], this.transform.position, transform.rotation) as GameObject;
		car.GetComponentInChildren<Renderer>().material.mainTexture =textures[carColor];
	
	
	}
	 void Update()
	{
		if(isLoading)
		{
			loadingPanel.SetActive(true);
			timer-=Time.deltaTime;

			// once1 limits the loading-screen interstitial to the first frame an AdMob ad is
			// ready; a new one is requested right after it is shown.
			if(once1)// Admob Interstitials Ad On Loading Screen
			{
				if(Admob.Instance().isInterstitialReady())
				{

					Admob.Instance().showInterstitial();
					Admob.Instance().loadInterstitial();
					once1=false;



				}
			}

			if(timer<=0)
			{
				isLoading=false;
			}
		}

		if(!isLoading)
		{
			loadingPanel.SetActive(false);
			// Runs on every frame while either failure flag is set, so the panel, banner and
			// frozen time are applied again each frame; adBool keeps the interstitial to one.
			if(PointSystem.missionFailed || WaterDestroyer.missionFailed)
			{
				if(adBool)// Ads when Mission is Failed
				{

					Debug.Log("ads");

					// Tries the networks in a fixed order: Heyzap, AdMob, Unity Ads, AppLovin,
					// then StartApp as a fallback with no readiness check.
					if(Heyzap.HZInterstitialAd.isAvailable()) // Heyzap Interstitials Ads
					{

						Heyzap.HZInterstitialAd.Show();
						adBool=false;
						
						
						
					}
					else if(Admob.Instance().isInterstitialReady()) // Admob Interstitials Ads
					{
						
						Admob.Instance().showInterstitial();
						adBool=false;
						
						
						
					}
					else if(UnityEngine.Advertisements.Advertisement.IsReady()) // Unity Ads
					{
						UnityEngine.Advertisements.Advertisement.Show();
						adBool=false;
						
						
						
					}
					else if(AppLovin.HasPreloadedInterstitial()) // AppLovin Ads
					{
						
						AppLovin.ShowInterstitial();
						// AppLovin is preloaded again right after showing, so a later screen finds
						// an ad ready.
						AppLovin.PreloadInterstitial();
						adBool=false;
						
						
						
					}
					else // StartApp Ads
					{
						
						StartApp.StartAppWrapper.showAd();
						adBool=false;
						
						
						
					}


				}
				Time.timeScale=0;
				missionFailed.SetActive(true);
				Admob.Instance().removeBanner("defaultBanner");
				Admob.Instance().removeNativeBanner("gamesmall");
				Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT, 0,"defaultBanner");
				AudioListener.pause=true;
			}
			



			if(BusTrigger.reached)
			{
				if(adBool)// When Mission Is Complete
				{
					// Completion uses a different order: Unity Ads, AdMob, AppLovin, Heyzap, then
					// StartApp.
					if(UnityEngine.Advertisements.Advertisement.IsReady()) // Unity Ads
					{
						UnityEngine.Advertisements.Advertisement.Show();
						adBool=false;
						
						
						
					}
					else if(Admob.Instance().isInterstitialReady()) // Admob Interstitials Ads
					{
						
						Admob.Instance().showInterstitial();
						adBool=false;
						
						
						
					}
					else if(AppLovin.HasPreloadedInterstitial()) // AppLovin Ads
					{
						
						AppLovin.ShowInterstitial();
						AppLovin.PreloadInterstitial();
						adBool=false;
						
						
						
					}
					else if(Heyzap.HZInterstitialAd.isAvailable()) // Heyzap Interstitials Ads
					{
						
						Heyzap.HZInterstitialAd.Show();
						adBool=false;
						
						
						
					}
					else // StartApp Ads
					{
						
						StartApp.StartAppWrapper.showAd();
						adBool=false;
						
						
						
					}
				

				}
				missionComplete.SetActive(true);
				Admob.Instance().removeBanner("defaultBanner");
				Admob.Instance().removeNativeBanner("gamesmall");
				Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT, 0,"defaultBanner");

				missionStatus=true;
				Debug.Log("Status : "+missionStatus);

				AudioListener.pause=true;

				//Unlocking Missions

						if(Application.loadedLevelName=="01")
						{
							
							// Scene "0N" sets key "Level0N" to 1 and leveltoload to N; for
							// example, scene "03" sets Level03 and leveltoload 3. Scenes with
							// other names unlock nothing.
							PlayerPrefs.SetInt("Level01",1);
							loading_Manager.leveltoload=1;
						}

						if(Application.loadedLevelName=="02")
						{
							
							PlayerPrefs.SetInt("Level02",1);
							loading_Manager.leveltoload=2;
						}

						if(Application.loadedLevelName=="03")
						{
							
							PlayerPrefs.SetInt("Level03",1);
							loading_Manager.leveltoload=3;
						}

						if(Application.loadedLevelName=="04")
						{
							
							PlayerPrefs.SetInt("Level04",1);
							loading_Manager.leveltoload=4;
						}
						
						if(Application.loadedLevelName=="05")
						{
							
							PlayerPrefs.SetInt("Level05",1);
							loading_Manager.leveltoload=5;
						}

						if(Application.loadedLevelName=="06")
						{
							
							PlayerPrefs.SetInt("Level06",1);
							loading_Manager.leveltoload=6;
						}
						
						if(Application.loadedLevelName=="07")
						{
							
							PlayerPrefs.SetInt("Level07",1);
							loading_Manager.leveltoload=7;
						}

						if(Application.loadedLevelName=="08")
						{
							
							PlayerPrefs.SetInt("Level08",1);
							loading_Manager.leveltoload=8;
						}

			}
		}
			



		// Holding R resets all eight unlock keys to 0 on every frame it is held, whatever state
		// the scene is in.
		if(Input.GetKey(KeyCode.R))
		{


					PlayerPrefs.SetInt("Level01",0);
					PlayerPrefs.SetInt("Level02",0);
					PlayerPrefs.SetInt("Level03",0);
					PlayerPrefs.SetInt("Level04",0);
					PlayerPrefs.SetInt("Level05",0);
					PlayerPrefs.SetInt("Level06",0);
					PlayerPrefs.SetInt("Level07",0);
					PlayerPrefs.SetInt("Level08",0);
	

		
		

		}
	}

	public void Continue()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("game_large");
		// Floors the run's score and adds it to the saved total; for example, 250.7 with 100 saved
		// stores 350.
		int totalScore = Mathf.FloorToInt(PointTextDisplay.totalScore);

		PlayerPrefs.SetInt("totalScore",totalScore+PlayerPrefs.GetInt("totalScore"));
		Debug.LogError(PlayerPrefs.GetInt("totalScore"));

		Application.LoadLevel("ModeSelection");
	}
	public void MainMenu()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("game_large");
		Application.LoadLevel("MainMenu");
		Time.timeScale=1;
		AudioListener.pause=false;
	}
	public void Restart()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("game_large");
		Application.LoadLevel(Application.loadedLevel);
	}
	/// <summary>
	/// Unlike the mission branches, Pause does not check adBool, so each call tries an interstitial
	/// in the order Unity Ads, Heyzap, AppLovin, AdMob, then StartApp.
	/// </summary>
	public void Pause()
	{
		pausePanel.SetActive(true);
		Time.timeScale=0;
		AudioListener.pause=true;


		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("gamesmall");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT, 0,"defaultBanner");
		
		
		if(UnityEngine.Advertisements.Advertisement.IsReady()) //Unity Ads
		{
			UnityEngine.Advertisements.Advertisement.Show();
			adBool=false;

			
			
		}
		else if(Heyzap.HZInterstitialAd.isAvailable()) // Heyzap Ads
		{
			
			Heyzap.HZInterstitialAd.Show();
			adBool=false;
			
			
			
		}
		else if(AppLovin.HasPreloadedInterstitial()) // AppLovin Ads
		{
			
			AppLovin.ShowInterstitial();
			AppLovin.PreloadInterstitial();
			adBool=false;
			
			
			
		}
		else if(Admob.Instance().isInterstitialReady()) // Admob Interstitial Ads
		{
			
			Admob.Instance().showInterstitial();
			adBool=false;
			
			
			
		}
		else // StartApp Ads
		{
			
			StartApp.StartAppWrapper.showAd();
			StartApp.StartAppWrapper.loadAd();
			adBool=false;
			
			
			
		}

	}
	/// <summary>
	/// Undoes Pause: it restores the top-right banner, time and audio, and sets adBool again for
	/// the next screen.
	/// </summary>
	public void Resume()
	{

		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().removeNativeBanner("game_large");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_RIGHT, 0,"defaultBanner");
		pausePanel.SetActive(false);
		Time.timeScale=1;
		AudioListener.pause=false;
		adBool=true;
	}

	/// <summary>
	/// Requests a fresh AdMob interstitial after each one closes, so isInterstitialReady can
	/// succeed again later.
	/// </summary>
	void onInterstitialEvent(string eventName, string msg)
	{
		if(eventName == AdmobEvent.onAdClosed)
		{
			Admob.Instance().loadInterstitial();
		}
	}
	/// <summary>
	/// Removes the handler added in Start, so interstitial events after this object is destroyed do
	/// not call into it.
	/// </summary>
	void OnDestroy()
	{
		Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
	}
}

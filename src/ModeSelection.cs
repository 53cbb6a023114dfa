/*
 * Drives a menu screen that switches between a mode panel, a loading screen and a level-selection
 * panel, unlocking level buttons from saved progress and showing an interstitial ad during the
 * loading wait. Awake reads the progress flags, Start hides the locked buttons and sets up ads,
 * and Update reapplies unlocks each frame and runs the countdown that CareerMode starts. The wait
 * ends when the timer runs out or the ad is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using admob;

public class ModeSelection : MonoBehaviour {

	public GameObject modeSelection;
	public GameObject levelSelection;
	public GameObject loadingScreen;
	public GameObject level01;
	public GameObject level02;
	public GameObject level03;
	public GameObject level04;
	public GameObject level05;
	public GameObject level06;
	public GameObject level07;
	public GameObject level08;
	public GameObject level09;
	public GameObject level10;

	public bool careermodebool,missionStatus,loading;
	public int lvl01,lvl02,lvl03,lvl04,lvl05,lvl06,lvl07;
	public float timer=8;
	public bool adBool = true;

	/// <summary>
	/// Values are read once per scene load, and GetInt gives 0 for a missing key, so a level
	/// unlocks only when its predecessor's key holds exactly 1.
	/// </summary>
	void Awake() {
		lvl01=PlayerPrefs.GetInt ("Level01");
		lvl02=PlayerPrefs.GetInt ("Level02");
		lvl03=PlayerPrefs.GetInt ("Level03");
		lvl04=PlayerPrefs.GetInt ("Level04");
		lvl05=PlayerPrefs.GetInt ("Level05");
		lvl06=PlayerPrefs.GetInt ("Level06");
		lvl07=PlayerPrefs.GetInt ("Level07");
	}

	// Use this for initialization
	void Start () {
		careermodebool = false;
		// The level01, level09 and level10 buttons keep whatever active state the scene gives
		// them.
		levelSelection.SetActive (false);
		level02.SetActive (false);
		level03.SetActive (false);
		level04.SetActive (false);
		level05.SetActive (false);
		level06.SetActive (false);
		level07.SetActive (false);
		level08.SetActive (false);

		admob.Admob.Instance().interstitialEventHandler += onInterstitialEvent;
		admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000","ca-app-pub-0000000000000000/1111111111");
		admob.Admob.Instance().loadInterstitial();
		admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT , 0 , "defaultBanner");  
	}
	
	// Update is called once per frame
	void Update () {
		// Each flag equal to 1 shows the next level's button, e.g. lvl03 == 1 shows level04;
		// buttons are only turned on here, never off.
		if (lvl01 == 1) {
			level02.SetActive (true);
		}

		if (lvl02 == 1) {
			level03.SetActive (true);
			Debug.Log ("condition Working");
		}

		if (lvl03 == 1) {
			level04.SetActive (true);
		}

		if (lvl04 == 1) {
			level05.SetActive (true);
		}

		if (lvl05 == 1) {
			level06.SetActive (true);
		}

		if (lvl06 == 1) {
			level07.SetActive (true);
		}

		if (lvl07 == 1) {
			level08.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("Level08") == 1) {
			Debug.Log ("Game Completed");
		}

		if (GameManager.missionStatus) {
			levelSelection.SetActive (true);
			modeSelection.SetActive (false);
		}

		if (loading) {
			// adBool limits the interstitial to one showing until the ad-closed event sets it back
			// to true.
			if (adBool && admob.Admob.Instance().isInterstitialReady()) {
				admob.Admob.Instance().showInterstitial();
				admob.Admob.Instance().loadInterstitial();
				adBool = false;
			}
			// Starting from 8, the wait lasts about eight seconds unless closing the ad ends it
			// sooner.
			timer -= Time.deltaTime;
			if (timer <= 0) {
				loading = false;
			}
		}
		// The level panel appears only after the wait, and only if CareerMode set careermodebool.
		if (!loading) {
			loadingScreen.SetActive (false);
			if (careermodebool) {
				levelSelection.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Hides the mode panel and starts the wait, and Update handles the rest.
	/// </summary>
	public void CareerMode() {
		loadingScreen.SetActive (true);
		modeSelection.SetActive (false);
		loading = true;
		careermodebool = true;

	}

	public void FreeMode() {
		Application.LoadLevel ("FreeRoam");
	}

	public void Back() {
		admob.Admob.Instance().removeBanner("defaultBanner");
		admob.Admob.Instance().removeNativeBanner("mode_medium");
		Application.LoadLevel ("MainMenu");
	}
	
	public void Level01() {
		Application.LoadLevel ("01");
	}
	public void Level02() {
		Application.LoadLevel ("02");
	}
	public void Level03() {
		Application.LoadLevel ("03");
	}
	public void Level04() {
		Application.LoadLevel ("04");
	}
	public void Level05() {
		Application.LoadLevel ("05");
	}
	public void Level06() {
		Application.LoadLevel ("06");
	}
	public void Level07() {
		Application.LoadLevel ("07");
	}
	public void Level08() {
		Application.LoadLevel ("08");
	}
	public void Level09() {
		Application.LoadLevel ("09");
	}
	public void Level10() {
		Application.LoadLevel ("10");
	}
	public void Level11() {
		Application.LoadLevel ("11");
	}
	public void Level12() {
		Application.LoadLevel ("12");
	}

	void onInterstitialEvent(string eventName , string msg)
	{
		// Closing the ad ends the wait at once and preloads the next interstitial.
		if(eventName == AdmobEvent.onAdClosed){
			loading = false;
			Admob.Instance().loadInterstitial();
			adBool = true;
		}
	}
	void OnDestroy()
	{
		// Unsubscribing stops the ad singleton from calling back into this destroyed object.
		admob.Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
	}
}

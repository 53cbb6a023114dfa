/*
 * Shows a loading panel while a timer counts down and displays one AdMob interstitial once it is
 * ready, then loads the scene numbered by the static leveltoload; closing the ad in scene 0 ends
 * the wait early.
 */
using UnityEngine;
using admob;

public class loading_Manager : MonoBehaviour
{
	public GameObject loadingPanel;
	public bool isLoading = true;
	public float timer = 5.0f;
	public static int leveltoload = 1;
	public bool adBool = true;

	void Start()
	{
		Admob.Instance ().interstitialEventHandler += onInterstitialEvent;
		Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/1111111111");
		Admob.Instance().loadInterstitial();
	}

	void Update ()
	{
		if (isLoading) 
		{
			loadingPanel.SetActive (true); 
			timer -= Time.deltaTime;
			if (adBool && Admob.Instance ().isInterstitialReady ()) {
				Admob.Instance ().showInterstitial ();
				// Keeps the interstitial to one showing per loading screen.
				adBool = false;
			}
				
			if (timer <= 0f) 
			{
				isLoading = false;
			}

		}

		if (!isLoading) 
		{
			// With the default timer, this happens after about 5 seconds.
			Application.LoadLevel (leveltoload);
		}

	}
	void onInterstitialEvent(string eventName, string msg)
	{
		if (eventName == AdmobEvent.onAdClosed) {
			if (Application.loadedLevel == 0) {
				isLoading = false;
			}
			Admob.Instance ().loadInterstitial();
		}
	}
	void OnDestroy()
	{
		// Detaches the handler so the ad singleton stops calling this destroyed object.
		Admob.Instance ().interstitialEventHandler -= onInterstitialEvent;
	}
}

// Stand-ins for the ad networks (AdMob, Heyzap, Unity Ads, StartApp, AppLovin): no network. An
// interstitial is ready once loaded and used up when shown; each prints what it is asked to show.
using System;

namespace admob
{
	public delegate void AdmobEventHandler(string eventName, string msg);

	public static class AdmobEvent
	{
		public const string onAdClosed = "onAdClosed";
	}

	public enum AdSize { Banner, MediumRectangle }

	public enum AdPosition { TOP_RIGHT, MIDDLE_LEFT }

	public class Admob
	{
		static readonly Admob instance = new Admob();
		public event AdmobEventHandler interstitialEventHandler;
		bool ready;
		string banner;
		public bool showing { get; private set; }

		public static Admob Instance() { return instance; }
		public void initAdmob(string bannerID, string interstitialID) { }
		public void loadInterstitial() { ready = true; }
		public bool isInterstitialReady() { return ready; }

		public void showInterstitial()
		{
			if (!ready) return;
			ready = false;
			showing = true;
			Console.WriteLine("AdMob interstitial");
		}

		// The player closes the interstitial on screen.
		public void closeInterstitial()
		{
			if (!showing) return;
			showing = false;
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}

		// Scripts ask for the same banner every frame: a line is printed only when it differs from the last one.
		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name)
		{
			var line = $"AdMob banner {size} {position}";
			if (line != banner) Console.WriteLine(banner = line);
		}

		public void removeBanner(string name) { }
		public void removeNativeBanner(string name) { }
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		public static void start(string publisherID, int options) { }
	}

	public static class HZInterstitialAd
	{
		static bool available;
		public static void fetch() { available = true; }
		public static bool isAvailable() { return available; }

		public static void Show()
		{
			if (available) Console.WriteLine("Heyzap interstitial");
			available = false;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;
		public static void Initialize(string gameID) { ready = true; }
		public static bool IsReady() { return ready; }

		public static void Show()
		{
			if (ready) Console.WriteLine("Unity Ads interstitial");
			ready = false;
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void init() { }
		public static void loadAd() { }
		public static void showAd() { Console.WriteLine("StartApp interstitial"); }
		public static void showSplash() { Console.WriteLine("StartApp splash"); }
	}
}

public static class AppLovin
{
	static bool preloaded;
	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() { preloaded = true; }
	public static bool HasPreloadedInterstitial() { return preloaded; }

	public static void ShowInterstitial()
	{
		if (preloaded) Console.WriteLine("AppLovin interstitial");
		preloaded = false;
	}
}

// Stand-ins for the phone's services behind PluginManager: ads (banners, full-screen, reward
// video), billing (in-app purchases), sharing, Facebook, the app store's rating page and the
// leaderboard. Not the services themselves: each call prints one line saying what was asked.
// Billing answers unpaid; only a test's own call may make it answer paid.
using System;
using UnityEngine;

namespace PhoneServices
{
	public static class Ads
	{
		public static bool TopBannerShown, BottomBannerShown;
		public static bool RewardVideoReady = true;

		public static void ShowBanner(bool top)
		{
			if (top) TopBannerShown = true; else BottomBannerShown = true;
			Debug.Log("Ads: " + (top ? "top" : "bottom") + " banner shown");
		}

		public static void HideBanner(bool top)
		{
			if (top) TopBannerShown = false; else BottomBannerShown = false;
			Debug.Log("Ads: " + (top ? "top" : "bottom") + " banner hidden");
		}

		public static void ShowFullScreen() { Debug.Log("Ads: full-screen ad shown"); }

		/// <summary>Shows the reward video, which reports itself watched to its caller.</summary>
		public static void ShowRewardVideo(Action watched)
		{
			Debug.Log("Ads: reward video shown and watched");
			watched();
		}
	}

	public static class Billing
	{
		/// <summary>False unless a test sets it: the stand-in takes no payment.</summary>
		public static bool AnswersPaid;

		public static void Purchase(string product, Action<bool> answer)
		{
			Debug.Log("Billing: purchase of " + product + " asked, answered " + (AnswersPaid ? "paid" : "unpaid"));
			answer(AnswersPaid);
		}
	}

	public static class Sharing
	{
		public static void ShareText(string text) { Debug.Log("Sharing: text \"" + text + "\""); }
		public static void ShareImage(string path) { Debug.Log("Sharing: image " + path); }
	}

	public static class Facebook
	{
		public static void Share(string text) { Debug.Log("Facebook: share \"" + text + "\""); }
		public static void OpenPage(string page) { Debug.Log("Facebook: open page " + page); }
	}

	public static class AppStore
	{
		public static void OpenRatingPage() { Debug.Log("App store: rating page opened"); }
	}

	public static class Leaderboard
	{
		public static void Show() { Debug.Log("Leaderboard: shown"); }
	}
}

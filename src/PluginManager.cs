using UnityEngine;
using System;
using System.Globalization;
using PhoneServices;

/// <summary>
/// The bridge to the phone's services: ads, billing, sharing, Facebook, rating and the
/// leaderboard, and the date and network checks the daily missions rest on.
/// </summary>
public class PluginManager : MonoBehaviour
{
	public static PluginManager Instance;

	public int VideoRewardCoins = 100;
	public int PurchasedCoins = 5000;
	public string FacebookPage = "";
	public string ShareText = "";

	private const string DateFormat = "yyyy-MM-dd";

	void Awake()
	{
		Instance = this;
	}

	public string getTodaysDateStr()
	{
		return DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
	}

	public bool isNetwrokAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public bool isDateEquals(string DateStr)
	{
		return DateStr == getTodaysDateStr();
	}

	/// <summary>
	/// True when today is the day after DateStr, so the daily chain goes on; any other date
	/// restarts it.
	/// </summary>
	public bool isDateAfter(string DateStr)
	{
		DateTime Date;
		if (!DateTime.TryParseExact(DateStr, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out Date))
		{
			return false;
		}
		return Date.AddDays(1) == DateTime.Today;
	}

	/// <summary>
	/// The time left until midnight, when the next daily step can start, as HH:mm:ss.
	/// </summary>
	public string remainingTimeForNextMission()
	{
		TimeSpan Left = DateTime.Today.AddDays(1) - DateTime.Now;
		return Left.ToString(@"hh\:mm\:ss");
	}

	public string getScreenShotDirectory()
	{
		return Application.persistentDataPath;
	}

	public void ShowFullScreenAd()
	{
		if (GameManager.Instance.getAdsFree() > 0) return;
		Ads.ShowFullScreen();
	}

	public void ShowTopBannerAd()
	{
		if (GameManager.Instance.getAdsFree() > 0) return;
		Ads.ShowBanner(true);
	}

	public void showBottomBannerAd()
	{
		if (GameManager.Instance.getAdsFree() > 0) return;
		Ads.ShowBanner(false);
	}

	public void HideTopBannerAd()
	{
		Ads.HideBanner(true);
	}

	public bool isVideoRewardReady()
	{
		return Ads.RewardVideoReady;
	}

	public void ShowRewardVideoFreeCoins()
	{
		Ads.ShowRewardVideo(() => Shop_Controller.Instance.AddVideoRewardCoins(VideoRewardCoins));
	}

	/// <summary>
	/// A paid answer saves the ads-free flag, hides the remove-ads button and takes the banners
	/// down.
	/// </summary>
	public void buy_ads_free()
	{
		Billing.Purchase("remove_ads", Paid =>
		{
			if (!Paid) return;
			GameManager.Instance.setAdsFree();
			MainUI_Controller.Instance.Remove_Ads_Button.SetActive(false);
			Ads.HideBanner(true);
			Ads.HideBanner(false);
		});
	}

	public void buy_coins()
	{
		Billing.Purchase("coins_" + PurchasedCoins, Paid =>
		{
			if (Paid) Shop_Controller.Instance.add_purchased_coins(PurchasedCoins);
		});
	}

	public void shareGame()
	{
		Sharing.ShareText(ShareText);
	}

	public void CallFBShare()
	{
		Facebook.Share(ShareText);
	}

	public void shareMyScoreOnFB(int Score)
	{
		Facebook.Share("My best score is " + Score + ". " + ShareText);
	}

	public void shareMyScreenShot(string Path)
	{
		Sharing.ShareImage(Path);
	}

	public void openFacebookLikePage()
	{
		Facebook.OpenPage(FacebookPage);
	}

	public void RateApp()
	{
		AppStore.OpenRatingPage();
	}

	public void OnClickLeaderBoard()
	{
		Leaderboard.Show();
	}
}

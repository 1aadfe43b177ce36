using UnityEngine;

/// <summary>
/// Buy-coins panel, opened from the shop; buying goes through billing.
/// </summary>
public class Buy_Controller : MonoBehaviour
{
	public static Buy_Controller Instance;

	public dfLabel Lbl_NotEnoughCoins;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ShowHide_Buy_Coins(false, false);
	}

	/// <summary>
	/// NotEnoughCoins shows the label that tells why the shop opened the panel.
	/// </summary>
	public void ShowHide_Buy_Coins(bool Show, bool NotEnoughCoins)
	{
		GetComponent<dfPanel>().IsEnabled = Show;
		GetComponent<dfPanel>().IsVisible = Show;

		Lbl_NotEnoughCoins.IsVisible = Show && NotEnoughCoins;
	}

	public void OnClick_BuyCoins()
	{
		PluginManager.Instance.buy_coins();
	}

	public void OnClick_Close()
	{
		ShowHide_Buy_Coins(false, false);
	}
}

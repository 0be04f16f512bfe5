/*
 * Opens the offer wall. For each earned-points event it adds the points to both the Coins and
 * TapjoyEarnedCoins prefs, then sends Callback_TapjoyRewardCoins to m_GameUIController if one is
 * set.
 */
using UnityEngine;

/// <summary>
/// Tapjoy 积分墙：打开积分墙，获得的积分加到金币里
/// </summary>
public class TapjoyManager : MonoBehaviour {
	public static TapjoyManager m_pIns;
	public GameObject m_GameUIController;

	void Awake () {
		m_pIns = this;
		// The handler is static, so removing it first leaves one subscription however many Awakes
		// run.
		TapjoyPlugin.earnedPointsEvent -= EarnedPoints;
		TapjoyPlugin.earnedPointsEvent += EarnedPoints;
	}

	public void OpenOfferwall()
	{
		TapjoyPlugin.ShowOffers();
	}

	static void EarnedPoints(int points)
	{
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + points);
		PlayerPrefs.SetInt("TapjoyEarnedCoins", PlayerPrefs.GetInt("TapjoyEarnedCoins") + points);
		if(m_pIns.m_GameUIController != null)
			m_pIns.m_GameUIController.SendMessage("Callback_TapjoyRewardCoins");
	}
}

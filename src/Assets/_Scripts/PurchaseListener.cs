/*
 * Credits store purchases to the saved Coins or Gems and reports success or failure to any open
 * shop.
 */
using UnityEngine;

/// <summary>
/// 应用商店的购买结果：成功时加上金币或钻石并通知商店，失败时通知商店
/// </summary>
public class PurchaseListener : MonoBehaviour {

	void Awake () {
		// Removing each handler before adding it keeps a repeated Awake from subscribing the
		// static handlers twice.
		IABAndroid.purchaseSucceededEvent -= PurchaseSucceeded;
		IABAndroid.purchaseSucceededEvent += PurchaseSucceeded;
		IABAndroid.purchaseFailedEvent -= PurchaseFailed;
		IABAndroid.purchaseFailedEvent += PurchaseFailed;
	}

	static void PurchaseSucceeded(string productId)
	{
		int i = System.Array.IndexOf(StaticData.IAP_IDs, productId);
		// An unlisted product gets nothing, not even a shop call; indices 0 to 2 of IAP_IDs pay
		// Coins, and later ones pay Gems.
		if(i < 0)
			return;
		string key = i < 3 ? "Coins" : "Gems";
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + StaticData.Purduct_Number[i]);
		if(ShopManager.m_pIns != null)
			ShopManager.m_pIns.PurchaseSuccess(productId);
	}

	static void PurchaseFailed(string productId)
	{
		if(ShopManager.m_pIns != null)
			ShopManager.m_pIns.PurchaseFailed();
	}
}

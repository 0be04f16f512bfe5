/*
 * Runs a two-tab shop screen whose state is kept in nTab and nSeleted. On tab 0, a chosen slot
 * becomes a product id passed to IABAndroid.purchaseProduct. The shared
 * GameRunningData.m_pIns.gLoading flag and the loading group stay on until PurchaseSuccess or
 * PurchaseFailed calls FinishPuchasing, and most handlers do nothing while that flag is set. On
 * tab 1, four weapons are bought from the Coins and Gems balances in PlayerPrefs after a confirm
 * step guarded by bComfirming. FreshUI redraws balances, tab visibility and equip marks from
 * PlayerPrefs after each change.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {
	public GameObject LoadingGroup;
	public GameObject LoadingGroup_Loading;
	public GameObject LoadingGroup_Puchasing;
	public GameObject CoinsIcon;
	public GameObject GemsIcon;
	public GameObject GlodGruop;
	public GameObject WeaponGruop;
	public SpriteText PriceGem;
	public GameObject Equip;
	public GameObject ShopUI;
	/// <summary>
	/// Amounts shown in the confirm labels on tab 0, indexed by nSeleted: slots 0 to 2 use the
	/// coins label and 4 to 6 the meat label.
	/// </summary>
	int[] GoldList = {10000,25000,85000,360000,30,75,250,840};
	public SpriteText ConisNumber;
	public SpriteText GemsNumber;
	public GameObject [] Tabs;
	public GameObject [] Tab_01;
	public GameObject [] Tab_02;
	int nTab ;
	int nSeleted ;
	bool bComfirming ;
	public GameObject ConfirmUI;
	public SpriteText ConfirmDescription;
	public GameObject ConfirmDescription_KR_Coins;
	public GameObject ConfirmDescription_KR_Meat;
	
	public SpriteText ConfirmNumber_Coins;
	public SpriteText ConfirmNumber_Meat;
	int nNumber;
	public UIRadioBtn [] RadioBtn_Tab;
	public GameObject Coins_Discript_KR;
	public GameObject Meat_Discript_KR;
	float PressButtonCounter;
	/// <summary>
	/// Weapon prices indexed by nSeleted on tab 1: slot 1 costs 50000 coins, and slots 0, 2 and 3
	/// cost 100, 250 and 600 gems.
	/// </summary>
	int []GemWeaponPrice = {100,50000,250,600};
	/// <summary>
	/// A Yes press on tab 1, or any No press, within this many seconds of the last item press is
	/// ignored.
	/// </summary>
	float TimeConter = 0.2f;
	// Use this for initialization
	public static ShopManager m_pIns;
	void Start () {
		m_pIns = this;
	}
	
	/// <summary>
	/// Resets to tab 0 with slot 2 selected. Setting PressButtonCounter to 999999.9 keeps Time.time
	/// below PressButtonCounter + TimeConter. Until a Tab_02_Item handler stores a real press time,
	/// Invoke_No and the tab-1 branch of Invoke_Yes return at once.
	/// </summary>
	void Init()
	{
		nTab = 0;
		nSeleted =2;
		bComfirming = false;
		nNumber = 0;
		for(int i = 0;i<RadioBtn_Tab.Length;i++)
		{
			RadioBtn_Tab[i].Value = false;
		}
		RadioBtn_Tab[0].Value = true;
		FreshUI();
		ConfirmUI.SetActive(false);
		
		PressButtonCounter = 999999.9f;
	}
	float PuchasingTime;
	void ShowWeaponShop()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		ShopUI.SetActiveRecursively(true);
		nTab = 1;
		bComfirming = false;
		ConfirmUI.SetActive(false);
		nNumber = 0;
		FreshUI();
		for(int i = 0;i<RadioBtn_Tab.Length;i++)
		{
			RadioBtn_Tab[i].Value = false;
		}
		RadioBtn_Tab[1].Value = true;	
	}
	
	void ShowShop()
	{
		ShopUI.SetActiveRecursively(true);
		Init();
	}
	
	void HideShop()
	{
		ShopUI.SetActiveRecursively(false);
	}
	
	void  Invoke_Buy()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		// For slots 4 and above the amount goes to the meat label, otherwise to the coins label.
		// For example, nSeleted 5 shows GoldList[5] = 75 as meat. Invoke_Yes then starts the
		// purchase with no separate confirm. It calls back into Invoke_Buy only on tab 1, so the
		// two methods do not loop.
		if(nTab == 0)
		{
			PuchasingTime = Time.time;
			nNumber = GoldList[nSeleted];
			if(nSeleted>=4)
			{
				ConfirmNumber_Coins.Text = string.Empty;
				ConfirmNumber_Meat.Text = nNumber+string.Empty;
			}
			else
			{
				ConfirmNumber_Meat.Text = string.Empty;
				ConfirmNumber_Coins.Text = nNumber+string.Empty;
			}
			Invoke_Yes();
			FreshUI();
		}
		else if(nTab == 1)
		{
			// bComfirming is cleared first so that Invoke_Tab_01, called below when funds fall
			// short, gets past its bComfirming guard.
			bComfirming = false;
			ConfirmUI.SetActiveRecursively(false);
			for(int i = 0;i<Tab_02.Length;i++)
			{
				Tab_02[i].SendMessage("HideHalo");
			}
			int gem = PlayerPrefs.GetInt("Gems");
			int coins = PlayerPrefs.GetInt("Coins");
			// Slot 1 is the only weapon paid in coins; owning it is stored as Weapon_98_Level = 1.
			if(nSeleted==1)
			{
				if(coins>=GemWeaponPrice[nSeleted])
				{
					coins-=GemWeaponPrice[nSeleted];
					PlayerPrefs.SetInt("Weapon_98_Level",1);
					SoundController.m_pIns.PlaySoundByName("Buy");
					PlayerPrefs.SetInt("Coins",coins);
					Invoke_Equip();
					FreshUI();
				}
				else
				{
					for (int i = 0; i<RadioBtn_Tab.Length; i++)
					{
						RadioBtn_Tab[i].Value = false;
					}
					RadioBtn_Tab[0].Value = true;
					Invoke_Tab_01();
				}
			}
			else
			{
				// Gem weapons: slot 0 sets Weapon_97_Level, 2 sets Weapon_99_Level and 3 sets
				// Weapon_100_Level. With too few gems the shop falls back to tab 0.
				if(gem>=GemWeaponPrice[nSeleted])
				{
					gem-=GemWeaponPrice[nSeleted];
					if(nSeleted == 0)
					{
						PlayerPrefs.SetInt("Weapon_97_Level",1);
					}
					else if(nSeleted == 2)
					{
						PlayerPrefs.SetInt("Weapon_99_Level",1);
					}
					else if(nSeleted == 3)
					{
						PlayerPrefs.SetInt("Weapon_100_Level",1);
					}
					SoundController.m_pIns.PlaySoundByName("Buy");
					PlayerPrefs.SetInt("Gems",gem);
					Invoke_Equip();
					FreshUI();
				}
				else
				{
					for (int i = 0; i<RadioBtn_Tab.Length; i++)
					{
						RadioBtn_Tab[i].Value = false;
					}
					RadioBtn_Tab[0].Value = true;
					
					Invoke_Tab_01();
				}
			}
		}
	}
	
		
	/// <summary>
	/// Clears the loading state first, then logs an event for whichever product id came back. Ids 0
	/// to 2 are logged under Coins and ids 3 to 5 under Gems, each with the matching Purduct_Number
	/// entry. An id that matches none of them only refreshes and finishes.
	/// </summary>
	public void  PurchaseSuccess(string productId)  {
		FreshUI();
		FinishPuchasing();
		

		if(productId == StaticData.IAP_IDs[0])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Coins",StaticData.Purduct_Number[0]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Coins",articleParams);	
		}
		if(productId == StaticData.IAP_IDs[1])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Coins",StaticData.Purduct_Number[1]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Coins",articleParams);	
		}
		if(productId == StaticData.IAP_IDs[2])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Coins",StaticData.Purduct_Number[2]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Coins",articleParams);	
		}
		if(productId == StaticData.IAP_IDs[3])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Gems",StaticData.Purduct_Number[3]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Gems",articleParams);	
		}
		if(productId == StaticData.IAP_IDs[4])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Gems",StaticData.Purduct_Number[4]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Gems",articleParams);	
		}
		if(productId == StaticData.IAP_IDs[5])
		{
			Dictionary<string,string> articleParams = new Dictionary<string,string>();
			articleParams.Add("Gems",StaticData.Purduct_Number[5]+string.Empty);
			FlurryAndroid.logEvent("PurchaseFinishIAP_Gems",articleParams);	
		}
	}
	
	public void  PurchaseFailed()
	{
		FinishPuchasing();
	}
	
	/// <summary>
	/// On tab 0 the slot maps to a product id: 6, 5 and 4 go to IAP_IDs[5], [4] and [3], and 2, 1
	/// and 0 go to [2], [1] and [0]. Setting gLoading blocks the other shop handlers until
	/// FinishPuchasing clears it.
	/// </summary>
	void Invoke_Yes()
	{
		if(nTab == 0)
		{
			if(GameRunningData.m_pIns.gLoading)
			{
				return ;
			}
			if(nSeleted>=4)
			{
				if(nSeleted == 6)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[5]);
				}
				else if(nSeleted == 5)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[4]);
				}
				else if(nSeleted == 4)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[3]);
				}	
			}
			else
			{
				if(nSeleted == 2)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[2]);
				}
				else if(nSeleted == 1)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[1]);
				}
				else if(nSeleted == 0)
				{
					IABAndroid.purchaseProduct(StaticData.IAP_IDs[0]);
				}	
			}
			LoadingGroup.SetActive(true);
			LoadingGroup_Loading.SetActive(false);
			LoadingGroup_Puchasing.SetActive(true);
			GameRunningData.m_pIns.gLoading = true;
			PuchasingTime = Time.time;
		}
		else if(nTab == 1)
		{
			if(Time.time<PressButtonCounter+TimeConter)
			{
				return ;
			}
			Invoke_Buy();
		}
	}
	
	void FinishPuchasing()
	{
		LoadingGroup.SetActive(false);
		LoadingGroup_Loading.SetActive(true);
		LoadingGroup_Puchasing.SetActive(false);	
		GameRunningData.m_pIns.gLoading = false;
	}
	
	void Invoke_No()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		if(Time.time<PressButtonCounter+TimeConter)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		bComfirming = false;
		ConfirmUI.SetActiveRecursively(false);
		for(int i = 0;i<Tab_02.Length;i++)
		{
			Tab_02[i].SendMessage("HideHalo");
		}
	}
	
	/// <summary>
	/// RadioBtn_Tab and Tabs need an entry at nTab, including 2 and 3, which Invoke_Tab_03 and
	/// Invoke_Tab_04 set. Only Tabs[nTab] is left active.
	/// </summary>
	void FreshUI()
	{
		for(int i = 0;i<RadioBtn_Tab.Length;i++)
		{
			RadioBtn_Tab[i].Value = false;
		}
		RadioBtn_Tab[nTab].Value = true;
		ConisNumber.Text = PlayerPrefs.GetInt("Coins")+string.Empty;
		GemsNumber.Text = PlayerPrefs.GetInt("Gems")+string.Empty;
		if(ConfirmUI.active)
		{
		}
		for(int i = 0;i<Tabs.Length;i++)
		{
			if(i!=nTab)
			{
				Tabs[i].SetActiveRecursively(false);
			}
			else
			{
				Tabs[i].SetActiveRecursively(true);
			}
		}
		if(nTab == 0)
		{
		}
		else if(nTab == 1)
		{
			
			for(int i = 0;i<Tab_02.Length;i++)
			{
				Tab_02[i].SendMessage("HideHalo");
			}
			// CurrentEquip stores the slot plus 19 (see Invoke_Equip), so a stored 21 marks
			// Tab_02[2].
			int current =PlayerPrefs.GetInt("CurrentEquip");
			
			for(int i = 0;i<Tab_02.Length;i++)
			{
				if(current-19 == i)
				{
					Tab_02[i].SendMessage("ShowE");
				}
				else
				{
					Tab_02[i].SendMessage("HideE");
				}
				
			}
			if(PlayerPrefs.GetInt("Weapon_97_Level")==1)
			{
				Tab_02[0].SendMessage("HideGemIcon");
			}
			if(PlayerPrefs.GetInt("Weapon_98_Level")==1)
			{
				Tab_02[1].SendMessage("HideGemIcon");
			}
			if(PlayerPrefs.GetInt("Weapon_99_Level")==1)
			{
				Tab_02[2].SendMessage("HideGemIcon");
			}
			if(PlayerPrefs.GetInt("Weapon_100_Level")==1)
			{
				Tab_02[3].SendMessage("HideGemIcon");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape)|| Input.GetKeyDown("q")) 
		{
			if(GameRunningData.m_pIns.gLoading && GameRunningData.m_pIns.m_State == UI_STATE.UI_SHOP)
			{

			}
		}
	}
	
	/// <summary>
	/// The six tab-0 buttons map to slots: Gem_01 to 6, Gem_02 to 5, Gem_03 to 4, Gold_01 to 2,
	/// Gold_02 to 1 and Gold_03 to 0. Each then goes straight to Invoke_Buy.
	/// </summary>
	void Tab_01_Gem_01()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 6;
		Invoke_Buy();
	}
	
	void Tab_01_Gem_02()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 5;
		Invoke_Buy();
	}
	
	void Tab_01_Gem_03()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 4;
		Invoke_Buy();
	}
	
	void Tab_01_Gold_01()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 2;
		Invoke_Buy();
	}
	
	void Tab_01_Gold_02()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 1;
		Invoke_Buy();
	}
	
	void Tab_01_Gold_03()
	{
		if(GameRunningData.m_pIns.gLoading)
		{
			return ;
		}
		nSeleted = 0;
		Invoke_Buy();
	}

	/// <summary>
	/// FreshUI runs before BuyWeapon, so FreshUI's HideHalo does not clear the halo that BuyWeapon
	/// then shows. The press time is stored for the TimeConter check.
	/// </summary>
	void Tab_02_Item_01()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nSeleted = 0;
		FreshUI();
		BuyWeapon();	
		PressButtonCounter = Time.time;
	}
	
	void Tab_02_Item_02()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nSeleted = 1;
		FreshUI();
		BuyWeapon();
		PressButtonCounter = Time.time;
	}
	
	void Tab_02_Item_03()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nSeleted = 2;
		FreshUI();
		BuyWeapon();
		PressButtonCounter = Time.time;
	}
	
	void Tab_02_Item_04()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nSeleted = 3;
		FreshUI();
		BuyWeapon();
		PressButtonCounter = Time.time;
	}
	
	/// <summary>
	/// A weapon whose level key is 1 is equipped at once. Otherwise the confirm dialog opens with a
	/// halo on that item, and bComfirming blocks item and tab presses until Invoke_No or Invoke_Buy
	/// clears it.
	/// </summary>
	void BuyWeapon()
	{
		if(nSeleted == 0)
		{
			if(PlayerPrefs.GetInt("Weapon_97_Level")==1)
			{
				Invoke_Equip();
			}
			else
			{
				ConfirmUI.SetActiveRecursively(true);
				Tab_02[nSeleted].SendMessage("ShowHalo");
				bComfirming = true;	
			}
		}
		else if(nSeleted == 1)
		{
			if(PlayerPrefs.GetInt("Weapon_98_Level")==1)
			{
				Invoke_Equip();
			}
			else
			{
				ConfirmUI.SetActiveRecursively(true);
				Tab_02[nSeleted].SendMessage("ShowHalo");
				bComfirming = true;	
			}
		}
		else if(nSeleted == 2)
		{
			if(PlayerPrefs.GetInt("Weapon_99_Level")==1)
			{
				Invoke_Equip();
			}
			else
			{
				ConfirmUI.SetActiveRecursively(true);
				Tab_02[nSeleted].SendMessage("ShowHalo");
				bComfirming = true;	
			}
		}
		else if(nSeleted == 3)
		{
			if(PlayerPrefs.GetInt("Weapon_100_Level")==1)
			{
				Invoke_Equip();
			}
			else
			{
				ConfirmUI.SetActiveRecursively(true);
				Tab_02[nSeleted].SendMessage("ShowHalo");
				bComfirming = true;	
			}
		}
	}
	

	
	/// <summary>
	/// Tab switches are refused while a weapon confirm is open. Tab 0 defaults to slot 2 and tab 1
	/// to slot 3.
	/// </summary>
	void Invoke_Tab_01()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nTab = 0;
		nSeleted = 2;
		FreshUI();
		ConfirmUI.SetActiveRecursively(false);
	}
	
	void Invoke_Tab_02()
	{
		if(bComfirming)
		{
			return ;
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		nTab = 1;
		nSeleted=3;
		FreshUI();
		ConfirmUI.SetActiveRecursively(false);
	}
	
	void Invoke_Tab_03()
	{
		if(bComfirming)
		{
			return ;
		}
		
		nTab = 2;
		nSeleted = 0;
		FreshUI();
	}
	
	void Invoke_Tab_04()
	{
		if(bComfirming)
		{
			return ;
		}
		nTab = 3;
		nSeleted = 0;
		FreshUI();
	}
	
	/// <summary>
	/// Saves the equipped weapon as nSeleted + 19, so slot 0 becomes 19 and slot 3 becomes 22, and
	/// moves the E mark to that item.
	/// </summary>
	void Invoke_Equip()
	{
		
		SoundController.m_pIns.PlaySoundByName("Equip");
		PlayerPrefs.SetInt("CurrentEquip",nSeleted+19);
		for(int i = 0;i<Tab_02.Length;i++)
		{
			if(i!=nSeleted)
			{
				
				Tab_02[i].SendMessage("HideE");
				
			}	
			else
			{
				
				Tab_02[i].SendMessage("ShowE");
			}
		}

		if(nSeleted>=0)
		{
			Tab_02[nSeleted].SendMessage("ShowE");
		}
	}
}

/*
 * Prepares the game on scene start. It fixes the time scale, turns off multi-touch and sets the
 * lowest quality level. On a first play it writes default save values to PlayerPrefs and to the
 * shared GameRunningData instance. It then uses SendMessage to tell the UI controller to show
 * either the status screen or the menu, depending on the shared state. InitPrefs runs before that
 * message is sent.
 */
using UnityEngine;

public class MainLogic : MonoBehaviour {
	public GameObject UIController;
	public GameObject m_TalentManager;
	public GameObject TutorialManager;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Input.multiTouchEnabled = false;
		QualitySettings.currentLevel =QualityLevel.Fastest;
		// bClearData resets FirstPlay to 0 so the first-play branch below runs and writes every
		// default again.
		if(bClearData)
		{
			PlayerPrefs.SetInt("FirstPlay", 0);
			DebugInfo.Text = "Debug Mode";
		}
		
		// GetInt returns 0 for a key that was never set, so a fresh install also takes this
		// branch; InitPrefs sets FirstPlay to 1, so later starts skip it.
		if(PlayerPrefs.GetInt("FirstPlay") == 0)
		{
			FlurryAndroid.logEvent("UniquePlayGame");
			InitPrefs();
			GameRunningData.m_pIns.g_TeachStep = -1;
			GameRunningData.m_pIns.g_TeachStep_Talent = -1;
		}

		if(GameRunningData.m_pIns.m_State == UI_STATE.UI_STATUS)
		{
			// SendMessage calls a method by name on the UI controller's object, so these names
			// must match methods there.
			UIController.SendMessage("EnterStatus");
		}
		else
		{
			UIController.SendMessage("ShowMenu");
		}
	}
	
	void StartLevel()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    
	public bool TestTeach = false;
	public SpriteText DebugInfo;
	public bool bClearData = false;
	
	void OnGUI()
	{
	}

    private void InitPrefs()
    {
   
		Debug.Log(":   InitPrefs ");

        PlayerPrefs.SetInt("FirstPlay", 1);
		PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("Coins", 150);

		// Coins earned through Tapjoy before the first play are added to the starting 150 (for
		// example 150 + 40 = 190), and the pending count is cleared so it is added only once.
		PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("TapjoyEarnedCoins"));
		PlayerPrefs.SetInt("TapjoyEarnedCoins", 0);


        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("PlayerLevel", 1);
        PlayerPrefs.SetInt("CurrentEXP", 0);
        PlayerPrefs.SetInt("CurrentMagicEquip_Fire", 0);
        PlayerPrefs.SetInt("CurrentMagicEquip_Ice", -1);
        PlayerPrefs.SetInt("CurrentMagicEquip_Thunder", -1);
        PlayerPrefs.SetInt("CurrentEquip", 0);
        PlayerPrefs.SetInt("MoneyEarned", 0);
        PlayerPrefs.SetInt("MeatUsed", 0);
        PlayerPrefs.SetInt("MonsterKilled", 0);
        PlayerPrefs.SetInt("FireUsed", 0);
        PlayerPrefs.SetInt("IceUsed", 0);
        PlayerPrefs.SetInt("ThunderUsed", 0);

        // Strength, Agility, Mana_01 and Fire_01 start at level 1; every other talent starts at 0.
        PlayerPrefs.SetInt("Talent_01_Strength_Level", 1);
        PlayerPrefs.SetInt("Talent_02_Agility_Level", 1);
        PlayerPrefs.SetInt("Talent_03_PowerShot_Level", 0);
        PlayerPrefs.SetInt("Talent_04_FatalBlow_Level", 0);
        PlayerPrefs.SetInt("Talent_05_PenetrateShot_Level", 0);
        PlayerPrefs.SetInt("Talent_06_StrikeShot_Level", 0);
        PlayerPrefs.SetInt("Talent_07_ExtraGold_Level", 0);
        PlayerPrefs.SetInt("Talent_08_ExtraEXP_Level", 0);
        PlayerPrefs.SetInt("Talent_09_MultiArrow_Level", 0);
        PlayerPrefs.SetInt("Talent_10_Mana_01_Level", 1);
        PlayerPrefs.SetInt("Talent_11_Fire_01_Level", 1);
        PlayerPrefs.SetInt("Talent_12_Fire_02_Level", 0);
        PlayerPrefs.SetInt("Talent_13_Fire_03_Level", 0);
        PlayerPrefs.SetInt("Talent_14_Ice_01_Level", 0);
        PlayerPrefs.SetInt("Talent_15_Ice_02_Level", 0);
        PlayerPrefs.SetInt("Talent_16_Ice_03_Level", 0);
        PlayerPrefs.SetInt("Talent_17_Thunder_01_Level", 0);
        PlayerPrefs.SetInt("Talent_18_Thunder_02_Level", 0);
        PlayerPrefs.SetInt("Talent_19_Thunder_03_Level", 0);

        // Only Weapon_00 starts at level 1.
        PlayerPrefs.SetInt("Weapon_00_Level", 1);
        PlayerPrefs.SetInt("Weapon_01_Level", 0);
        PlayerPrefs.SetInt("Weapon_02_Level", 0);
        PlayerPrefs.SetInt("Weapon_03_Level", 0);
        PlayerPrefs.SetInt("Weapon_04_Level", 0);
        PlayerPrefs.SetInt("Weapon_05_Level", 0);
        PlayerPrefs.SetInt("Weapon_06_Level", 0);
        PlayerPrefs.SetInt("Weapon_07_Level", 0);
        PlayerPrefs.SetInt("Weapon_08_Level", 0);
        PlayerPrefs.SetInt("Weapon_09_Level", 0);
        PlayerPrefs.SetInt("Weapon_10_Level", 0);

        // These values are stored on the shared GameRunningData instance in memory, not in
        // PlayerPrefs.
        GameRunningData.m_pIns.isSkillCD_On = true;

        GameRunningData.m_pIns.TalentHP = 100;
        GameRunningData.m_pIns.WeaponAP = 30;
        GameRunningData.m_pIns.WeaponRate = 0.425f;
        GameRunningData.m_pIns.m_CurrentStage = 1;
        GameRunningData.m_pIns.Fire_01 = 120;
    }
}

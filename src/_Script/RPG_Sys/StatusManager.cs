/*
 * Drives the player status screen: it shows saved stage, level, coins, gems and experience,
 * recomputes each building's level, and opens a detail panel for one building. Start takes the
 * building list from the BuildingData singleton and hooks the name field. OpenStatus refreshes the
 * stats, then CheckLevel runs GetLevel on the buildings and copies their buff values into
 * GameRunningData. The Invoke_Build_ handlers store nSelected and call ProgressLogic, which reads
 * the fields GetLevel filled in, so CheckLevel must run first for current values. bConfriming
 * keeps the panel from reopening until Invoke_CoverOut clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatusManager : MonoBehaviour {
	
	public GameObject	GameUIController;
	public GameObject	TutorialManager;
	public GameObject	StatusGroup;
	public GameObject	BackGroundCover;
	public GameObject	Confirm;
	public UITextField txtField;

	public SpriteText	PlayerLevelNumber;
	public SpriteText	StageNumber;
	public SpriteText	CoinsNumber;
	public SpriteText	GemsNumber;
	
	public SpriteText	CurrentEXP;
	public SpriteText	BuildLevel;
	public SpriteText	Des_01_Number;
	public UIProgressBar	m_EXP;
	public UIProgressBar	m_BuildProgress;
	public SpriteText	CurrentBuild;
	public SpriteText	Des_01;
	public SpriteText	Des_02;
	public SpriteText	Des_03;
	public GameObject[] Icon_WeaponGroup;
	public GameObject[] Icon_ShadowGroup;

	private BuildingData			m_BuildingData;
	private List<BuildingBase>		m_BuildingList;
	private Building_01_BigBoss		m_Building_01_BigBoss; 
	public SpriteText	BuildTittle;
	
	private int[]	RequreList;
	private int		CurrentValue;
	private int		nSelected;
	public GameObject[] BuildUnit;
	
	private bool	bConfriming;
	private float Position_X;
 	private float Position_Y;	
 	private float Size_X;		
 	private float Size_Y;	
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		//進場景等資訊補加載完畢 可以按鈕
		
		//===================================
		//------<Initial>----
		#region Init Stuff
		GameRunningData.m_pIns.gLoading			= false;
		m_BuildingData							= BuildingData.GetSingleton();
		m_BuildingList							= new List<BuildingBase>(); 
		// The list order, positions 0 to 6, fixes which building each Invoke_Build_ handler,
		// BuildUnit entry and bonus in CheckLevel refers to.
		m_BuildingList							= m_BuildingData.GetBuildingList();
		
		txtField.SetCommitDelegate( MyCommitDelegate );
		
		// Shows a previously saved name; with none saved the field keeps its own text.
		if(PlayerPrefs.GetString("PlayerName") != string.Empty)
			txtField.Text = PlayerPrefs.GetString("PlayerName");
		
		bConfriming = false;
		// Hides the panel so it agrees with bConfriming being false.
		if(Confirm.active)
			Confirm.SetActiveRecursively(false);
		
		#endregion
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown ("q"))
		{
			if(!GameRunningData.m_pIns.g_IsTutorial)
			{
				// Back closes an open building panel first and only otherwise sends Invoke_Menu;
				// it does nothing during the tutorial or outside the status state.
				if(GameRunningData.m_pIns.m_State == UI_STATE.UI_STATUS)
				{
					if(Confirm.activeSelf == true)
						Invoke_CoverOut();
					else
						GameUIController.SendMessage("Invoke_Menu");
				}
			}
		}
	}
	
	
	
	
	private void OpenStatus()
	{
		StatusGroup.SetActiveRecursively(true);
		Confirm.SetActiveRecursively(false);
		FreshStatus();
		CheckLevel();
	}
	
	private void FreshStatus()
	{
		BackGroundCover.active = false;
	
		//讀取資訊
		StageNumber.Text			= ""+PlayerPrefs.GetInt("Level");
		PlayerLevelNumber.Text		= ""+PlayerPrefs.GetInt("PlayerLevel");
		CoinsNumber.Text			= ""+PlayerPrefs.GetInt("Coins");
		GemsNumber.Text				= ""+PlayerPrefs.GetInt("Gems");
		
		GameRunningData.m_pIns.g_PlayerLevel	= PlayerPrefs.GetInt("PlayerLevel");
		GameRunningData.m_pIns.g_CurrentEXP		= PlayerPrefs.GetInt("CurrentEXP");
		
		int CurrentLevel	= GameRunningData.m_pIns.g_PlayerLevel;
		float CurrentValue	= GameRunningData.m_pIns.g_CurrentEXP;	
		float BarMaxValue	= GameRunningData.m_pIns.NextLevelEXP(CurrentLevel);
		
		// Bar fill is current experience over the next level's need, e.g. 30 of 120 gives 0.25 and
		// the text "30/120".
		m_EXP.Value			= CurrentValue / BarMaxValue;
		CurrentEXP.Text = "" + (int)CurrentValue + "/" + (int)BarMaxValue;
		
		FreshBowIcon();

	}
	
	private void HideStatus()
	{
		BackGroundCover.active = false;
		StatusGroup.SetActiveRecursively(false);
	}
	
	private void FreshBowIcon()
	{
		//Show Selected
		foreach(GameObject o in Icon_WeaponGroup)
		{
			if(o != null)
				o.SetActiveRecursively(false);
		}
			
		// All icons were hidden above, so only the saved CurrentEquip index stays visible.
		int n = PlayerPrefs.GetInt("CurrentEquip");
		Icon_WeaponGroup[n].SetActiveRecursively(true);
	}
	
	private void ProgressLogic()
	{
		//tutorial
		if(GameRunningData.m_pIns.g_IsTutorial)
		{
			// During the tutorial, building panels open only at teach step 16.
			if(GameRunningData.m_pIns.g_TeachStep != 16)
				return;
		}
		
		if(bConfriming)
			return;
		
		if(GameRunningData.m_pIns.gLoading)
			return;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		BackGroundCover.active	= true;
		bConfriming			= true;
		Confirm.SetActiveRecursively(true);
		
		for(int i = 0; i < BuildUnit.Length; i++)
		{
			BuildUnit[i].SetActiveRecursively(false);
		}
		BuildUnit[nSelected].SetActiveRecursively(true);
		
		BuildTittle.Text = m_BuildingList[nSelected].m_Name;
		// Levels below m_MaxLevel-1, that is 0 to 4, show progress toward NextRequire; level 5
		// shows Max.
		if(m_BuildingList[nSelected].m_Level < (m_BuildingList[nSelected].m_MaxLevel-1))
		{
			BuildUnit[nSelected].SendMessage("SetIsMaxLevel",false);
			CurrentBuild.Text	= ""+ m_BuildingList[nSelected].CurrentProgress 
								+"/"+ m_BuildingList[nSelected].NextRequire;
		}
		else
		{
			BuildUnit[nSelected].SendMessage("SetIsMaxLevel",true);
			CurrentBuild.Text = "Max";
		}	
		
		//==
		BuildUnit[nSelected].SendMessage("FreshDes_01_Number", m_BuildingList[nSelected].NextRequire);
		BuildUnit[nSelected].SendMessage("FreshDes_02_Number", m_BuildingList[nSelected].NextValue);
		BuildUnit[nSelected].SendMessage("FreshNowNumber"	 , m_BuildingList[nSelected].CurrentValue);
		
		BuildUnit[nSelected].SendMessage("FreshNowGroup"	 , m_BuildingList[nSelected].m_Level);
		BuildUnit[nSelected].SendMessage("FreshUnit");

		BuildLevel.Text = "Lv. " + m_BuildingList[nSelected].m_Level + "";
		// Fraction of the current step, e.g. 70 of 100 gives 0.7.
		m_BuildProgress.Value	=  (float)m_BuildingList[nSelected].CurrentProgress 
								/ (float)m_BuildingList[nSelected].NextRequire;
	
	}
	
	private void CheckLevel()
	{
		m_BuildingData = BuildingData.GetSingleton();
		if(m_BuildingList == null)
		{
			m_BuildingList = new List<BuildingBase>();
			m_BuildingList = m_BuildingData.GetBuildingList();	
		}
		
		// The count of seven is fixed, so the list needs at least seven buildings.
		for(int i = 0;i < 7;i++)
			m_BuildingList[i].GetLevel();
	
		for(int i = 0; i < m_BuildingList.Count; i++)
		{
			// A shadow icon is hidden once its building passes level 0; nothing here shows it
			// again.
			if(m_BuildingList[i].m_Level > 0)
			{	
				Icon_ShadowGroup[i].active = false;
			}
		}
		
		// Each list position feeds one bonus, so reordering the list changes which buff a building
		// grants.
		GameRunningData.m_pIns.g_ExtraCoins_Killed 		= m_BuildingList[0].CurrentValue;
		GameRunningData.m_pIns.g_ExtraMana				= m_BuildingList[1].CurrentValue;
		GameRunningData.m_pIns.g_ExtraDamage 			= m_BuildingList[2].CurrentValue;
		GameRunningData.m_pIns.g_ExtraEXP				= m_BuildingList[3].CurrentValue;
		GameRunningData.m_pIns.g_ExtraDamage_Fire		= m_BuildingList[4].CurrentValue;
		GameRunningData.m_pIns.g_ExtraDamage_Ice		= m_BuildingList[5].CurrentValue;
		GameRunningData.m_pIns.g_ExtraDamage_Thunder	= m_BuildingList[6].CurrentValue;
		
	}

//for event
	void Invoke_Build_00()
	{
		// Each Invoke_Build_ handler picks a list position for ProgressLogic.
		nSelected = 0;
		ProgressLogic();
	}
	
	void Invoke_Build_01()
	{
		nSelected = 1;
		ProgressLogic();
	}
	
	void Invoke_Build_02()
	{
		nSelected = 2;
		ProgressLogic();
	}
	
	void Invoke_Build_03()
	{
		nSelected = 3;
		ProgressLogic();
	}	
	
	void Invoke_Build_04()
	{
		nSelected = 4;
		ProgressLogic();
	}
	
	void Invoke_Build_05()
	{
		nSelected = 5;
		ProgressLogic();
	}
	
	void Invoke_Build_06()
	{
		nSelected = 6;
			Debug.Log(": nSelected   " + nSelected);
		ProgressLogic();
	}
	
	void Invoke_CoverOut()
	{
		// Clears the flag ProgressLogic set, letting the next panel open.
		bConfriming = false;
		Confirm.SetActiveRecursively(false);
		BackGroundCover.active	= false;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
	}
	
	void MyCommitDelegate( IKeyFocusable field )
	{
		Debug.Log( "The player pressed the return key or the Done button!" );
		Debug.Log( "Here is what they typed: " + field.Content );
		// Only a non-empty name is saved; at teach step 12 the tutorial is sent FinishInputName,
		// or StartTutorial_Status_ReName for an empty entry.
		if(field.Content != string.Empty)
		{
			if(GameRunningData.m_pIns.g_TeachStep == 12)
			{
				TutorialManager.SendMessage("FinishInputName");
			}
			PlayerPrefs.SetString("PlayerName",field.Content);
		}
		else
		{
			if(GameRunningData.m_pIns.g_TeachStep == 12)
			{
				TutorialManager.SendMessage("StartTutorial_Status_ReName");
			}
		}
	}
}

/*
 * Controls the battle HUD. On start it clears the loading flag and sends BackToGame to the UI
 * controller; in tutorial mode it also starts the battle tutorial and hides every teaching
 * overlay. ShowBattleUI and HideBattleUI toggle the HUD groups, the tutorial methods reveal
 * overlays by fixed index, and Invoke_GameSpeed switches time scale between 1 and 2. The speed
 * value lives on the shared GameRunningData instance and is kept in step with which of the two
 * speed button objects is active.
 */
using UnityEngine;

public class BattleUIManager : MonoBehaviour {
	
	public GameObject GameUIController;
	
	public GameObject TutorialManager;
	public GameObject GameGroupRoot;
	
	public GameObject m_HPMP;
	public GameObject m_UI;
	public GameObject m_Manager;
	public GameObject m_PauseButton;
	public GameObject SkillGroup;
	public GameObject m_PauseUI;
	/// <summary>
	/// Indexes 5, 6 and 7 hold the pause button, HP/MP and speed button overlays, so the array
	/// needs at least eight entries.
	/// </summary>
	public GameObject[] m_TeachGroup;
	
	public GameObject GameSpeedCover;
	public GameObject m_GameSpeed_01;
	public GameObject m_GameSpeed_02;
	
	// Use this for initialization
	void Start () {
		
		// Invoke_GameSpeed ignores taps while this flag is set, so clearing it here enables the
		// speed button.
		GameRunningData.m_pIns.gLoading = false;
		
		//教學模式
		if(PlayerPrefs.GetInt("Tutorial") == 1)
		{
			GameUIController.SendMessage("BackToGame");
			TutorialManager.SendMessage("StartTutorial_Battle");
			Tutorial_Battle();	
		}
		else
		{
			GameUIController.SendMessage("BackToGame");	
		}
		
		
	}
	
	void ShowBattleUI()
	{
		GameGroupRoot.SetActive(true);
		
		m_HPMP.SetActiveRecursively(true);
		m_UI.SetActiveRecursively(true);
		m_PauseButton.active = true;
		SkillGroup.SetActiveRecursively(true);
		
		m_GameSpeed_01.active = true;
		// Resets the button visuals to normal speed without touching Time.timeScale or GameSpeed.
		m_GameSpeed_02.active = false;
		
		GameSpeedCover.active = false;
		
	}
	
	void HideBattleUI()
	{
			
		GameGroupRoot.SetActive(false);
		
		
		m_HPMP.SetActiveRecursively(false);
		m_UI.SetActiveRecursively(false);
		m_PauseButton.active = false;
		SkillGroup.SetActiveRecursively(false);
		// The pause UI is hidden here, but ShowBattleUI does not turn it back on.
		m_PauseUI.SetActiveRecursively(false);
		
	}
	#region 教學
	void Tutorial_Battle()
	{
		for(int i=0; i < m_TeachGroup.Length; i++)
		{
			// Null entries are skipped here.
			if(m_TeachGroup[i] != null)
			{
				m_TeachGroup[i].SetActiveRecursively(false);
			}
		}
		
	}
	
	
	void Tutorial_Battle_ShowHPMP()
	{
		m_TeachGroup[6].SetActiveRecursively(true);	
	}
	
	void Tutorial_Battle_ShowPauseButton()
	{
		m_TeachGroup[5].SetActiveRecursively(true);	
	}
	
	void Tutorial_Battle_ShowGameSpeedButton()
	{
		m_TeachGroup[7].SetActiveRecursively(true);	
	}

	
	
	
	void Tutorial_Battle_TouchScreen()
	{
		
		for(int i=0; i < m_TeachGroup.Length; i++)
		{
			//TouchScreen
			m_TeachGroup[i].SetActiveRecursively(true);
		}
		// Turns everything on and then switches 5 to 7 back off, so only the touch-screen overlays
		// stay visible.
		m_TeachGroup[5].SetActiveRecursively(false);
		m_TeachGroup[6].SetActiveRecursively(false);
		m_TeachGroup[7].SetActiveRecursively(false);
	}
	#endregion 教學
	
	
	
	void ProgressLogic()
	{
		
	}
	
	void FreshUI()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void TechEnemyBattleHideUI()
	{
		for(int i=0; i < m_TeachGroup.Length; i++)
		{
				
			m_TeachGroup[i].SetActiveRecursively(false);
		}
		// Leaves only the pause button overlay showing.
		m_TeachGroup[5].SetActiveRecursively(true);
		GameUIController.SendMessage("HideMonsterProgress");
	}
	
	void Invoke_GameSpeed()
	{
		if(GameRunningData.m_pIns.gLoading)
		return;
		
		SoundController.m_pIns.PlaySoundByName("Button_Menu");	
		//教學模式
		if(GameRunningData.m_pIns.g_IsTutorial)
		{
			Debug.Log(":   GameRunningData.m_pIns.g_TeachStep " + GameRunningData.m_pIns.g_TeachStep);
			// While play is frozen (time scale near zero), step 5 moves to 2x and step 6 moves
			// back to 1x, and each reports its finish to the tutorial.
			if(GameRunningData.m_pIns.g_TeachStep == 5 && Time.timeScale < 0.0001f)
			{
				GameObject oTeach = GameObject.Find("TutorialManager");
				oTeach.SendMessage("TeachGameSpeed01Finish");	
				Time.timeScale = 2;
				GameRunningData.m_pIns.GameSpeed = 2;
				
				m_GameSpeed_01.active = false;
				m_GameSpeed_02.active = true;
				
				return;
			}
			else if(GameRunningData.m_pIns.g_TeachStep == 6 && Time.timeScale < 0.0001f)
			{
				GameObject oTeach = GameObject.Find("TutorialManager");
				oTeach.SendMessage("TeachGameSpeed02Finish");	
				Time.timeScale = 1;
				GameRunningData.m_pIns.GameSpeed = 1;
				
				m_GameSpeed_01.active = true;
				m_GameSpeed_02.active = false;
				return;
			}
			
			Debug.Log(":  GameRunningData.m_pIns.g_TeachStep  " + GameRunningData.m_pIns.g_TeachStep);
			// In the tutorial, any other tap at step 6 or earlier is ignored; after step 6 the
			// normal toggle applies.
			if(GameRunningData.m_pIns.g_TeachStep <= 6)
			return;
		}
		
		
		// Toggles 1 to 2 and 2 to 1; any other GameSpeed value changes nothing.
		if(GameRunningData.m_pIns.GameSpeed == 1)
		{
			Time.timeScale = 2;
			GameRunningData.m_pIns.GameSpeed = 2;
			
			m_GameSpeed_01.active = false;
			m_GameSpeed_02.active = true;
			
			return;
		}
		else if(GameRunningData.m_pIns.GameSpeed == 2)
		{
			Time.timeScale = 1;
			GameRunningData.m_pIns.GameSpeed = 1;
			
			m_GameSpeed_01.active = true;
			m_GameSpeed_02.active = false;
			return;
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
	}
	
	void OnApplicationPause(bool pause)
	{
	}
}

/*
 * Runs the game's screen flow between menu, status, talent, battle, result and game-over. Each new
 * state goes into the shared GameRunningData singleton, and when a scene change is needed the
 * matching scene loads asynchronously. Most transitions first check and then set the shared
 * gLoading flag and show the loading group, so a second press during a load is ignored. The class
 * drives the other managers with SendMessage by method name, so renaming a method on either side
 * breaks the call without a compile error. Update polls keys, taps on the result screen and a
 * timed delay that either advances the tutorial or opens the result scene.
 */
using EasyMotion2D;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	public GameObject BowManager;

	public GameObject LodingGroup;

	public UIPanelManager m_pUIPanelManager;

	public GameObject BattleUIManager;

	public GameObject MenuManager;

	public GameObject TutorialManager;

	public GameObject SkillManager;

	public GameObject SkillGroup;

	public GameObject StagePanel;

	public SpriteText StageNumber;

	public GameObject Fence;

	public GameObject ResultManager;

	public SpriteText CoinsNumber;

	public SpriteText GemsNumber;

	public GameObject EnemyManager;

	public GameObject TalentManager;

	public GameObject StatusManager;

	public GameObject[] Classify;

	public GameObject m_HPMP;

	public GameObject m_UI;

	public GameObject m_Manager;

	public GameObject m_Talent;

	public BitmapFontTextRenderer Coins;

	public UISlider m_MonsterProgress;

	public GameObject m_MonsterProgressObject;

	public GameObject m_GameOverUI;

	public GameObject m_PauseUI;

	public GameObject m_PauseButton;

	public GameObject m_PauseContent;

	public GameObject m_BattleUI;

	public GameObject m_DebugGroup;

	/// <summary>
	/// Set on game over and cleared in BackToGame; while it is set, Invoke_Option will not toggle
	/// pause.
	/// </summary>
	private bool bGameOver;

	/// <summary>
	/// Read only by Invoke_Option, where, like bGameOver, it blocks the pause toggle; reset in
	/// Start.
	/// </summary>
	private bool bShowResult;

	/// <summary>
	/// Mirrors the last PauseGame argument so Invoke_Option can flip between paused and running.
	/// </summary>
	private bool m_pause;

	public GameObject MainLogic;

	private UI_STATE m_State;

	/// <summary>
	/// Time at which BackToGame began the stage; Update brings in PanelTemple once
	/// ShowStageTittleTime seconds have passed since then.
	/// </summary>
	private float ShowStageTittleConuter;

	public float ShowStageTittleTime;

	/// <summary>
	/// True from StartCreateEnemy until EnterTalent or HideBattleUI; while true, Update keeps the
	/// monster bar from falling below 0.05.
	/// </summary>
	private bool bStartCreate;

	public GameObject m_DebugManager;

	public GameObject FenceObject;

	private float ProgressMoveSpeed = 0.05f;

	public int ClassifyNumber = 6;

	/// <summary>
	/// Start time and length of the delay armed by EnterResultDelay or EnterTalentDelay; Update
	/// acts once Time.time passes their sum.
	/// </summary>
	private float m_DelayConter;

	private float m_DelayTime;

	/// <summary>
	/// Arms the delayed check in Update; only EnterResultDelay sets it, and each branch that
	/// handles the delay clears it.
	/// </summary>
	private bool m_EnterResult;

	/// <summary>
	/// Set by SetTurnToTalent; on the result screen a tap, Escape or q then plays a sound and loads
	/// the Talent scene.
	/// </summary>
	private bool bTurnToTalent;

	/// <summary>
	/// Target value for the monster bar, set by SetProgressDes and used by the floor check in
	/// Update.
	/// </summary>
	private float fProgressDes;

	/// <summary>
	/// Set by AllComplete; on the result screen the next tap restarts the tutorial and returns to
	/// the main menu.
	/// </summary>
	private bool m_bAllComplete;

	public void ChangeStage(UI_STATE state)
	{
		GameRunningData.m_pIns.m_State = state;
		switch (state)
		{
		case UI_STATE.UI_MENU:
			ShowMenu();
			HideStatus();
			break;
		case UI_STATE.UI_BATTLE:
			Application.LoadLevelAsync("Battle");
			break;
		case UI_STATE.UI_TALENT:
			// Removes bows, active enemies and effects, hides the game-over UI and restores normal
			// time before the talent screen is shown.
			RestartLogic();
			EnterTalent();
			break;
		case UI_STATE.UI_RESULT:
			// Fence is asked for its HP here, while the battle scene and its fence still exist.
			Fence.SendMessage("GetHP");
			// This case sets gLoading itself, so callers such as OnGUI and EnemyManagerCall do not
			// need to.
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			Application.LoadLevelAsync("Result");
			break;
		case UI_STATE.UI_GAMEOVER:
			// From here OnGUI waits for a click in the game-over state, and Invoke_Option will no
			// longer toggle pause.
			bGameOver = true;
			m_GameOverUI.SetActiveRecursively(true);
			SoundController.m_pIns.PlaySoundByName("Fail");
			AudioManager.m_pIns.UpdateMusicVolume(0f);
			break;
		case UI_STATE.UI_STATUS:
			EnterStatus();
			break;
		}
	}

	private void Load2MainMenu()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			// The menu state is recorded before the MainMenu scene loads.
			GameRunningData.m_pIns.m_State = UI_STATE.UI_MENU;
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			Application.LoadLevelAsync("MainMenu");
		}
	}

	private void Menu2Status()
	{
		// Ignored while PGAdvertise reports that it is showing or a load is running. With the
		// Tutorial pref at 1, progress is reset for the teaching battle; otherwise the status
		// screen opens in place without a scene load.
		if (!PGAdvertise.sharedInstance.IsShowing() && !GameRunningData.m_pIns.gLoading)
		{
			if (PlayerPrefs.GetInt("Tutorial") == 1)
			{
				GameRunningData.m_pIns.gLoading = true;
				LodingGroup.SetActive(true);
				InitBattleTeach();
				MenuManager.SendMessage("StopRoll");
			}
			else
			{
				ChangeStage(UI_STATE.UI_STATUS);
			}
		}
	}

	private void Status2Talent()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			// The Talent scene is loaded with the talent state already recorded.
			GameRunningData.m_pIns.m_State = UI_STATE.UI_TALENT;
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			SoundController.m_pIns.PlaySoundByName("Button_Menu");
			Application.LoadLevelAsync("Talent");
		}
	}

	private void Talent2Status()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			// The status screen is reached by loading the MainMenu scene with the status state
			// recorded.
			GameRunningData.m_pIns.m_State = UI_STATE.UI_STATUS;
			Debug.Log(":    GameRunningData.m_pIns.m_State" + GameRunningData.m_pIns.m_State);
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			Application.LoadLevelAsync("MainMenu");
		}
	}

	private void Battle2Result()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			// Unlike ChangeStage(UI_RESULT), this shows the result in the current scene instead of
			// loading one.
			ShowResult();
		}
	}

	private void Start()
	{
		// The controller registers itself with TapjoyManager only in the Talent scene, so reward
		// callbacks reach this object there.
		if (Application.loadedLevelName == "Talent")
		{
			TapjoyManager.m_pIns.m_GameUIController = gameObject;
		}
		LodingGroup.SetActive(false);
		bGameOver = false;
		bShowResult = false;
		m_bAllComplete = false;
		m_pause = false;
		fProgressDes = 0.0f;
		bTurnToTalent = false;
		// The monster bar starts full and, at the end of Start, is locked against player input.
		if (m_MonsterProgress != null)
		{
			m_MonsterProgress.Value = 1f;
		}
		// If every stage is complete, the all-complete tutorial starts as soon as the scene opens.
		if (GameRunningData.m_pIns.AllComplete)
		{
			AllComplete();
		}
		if (m_MonsterProgress != null)
		{
			m_MonsterProgress.controlIsEnabled = false;
		}
	}

	private void Update()
	{
		// The p and o keys pause and resume directly, with no check of state.
		if (Input.GetKeyDown("p"))
		{
			PauseGame(true);
		}
		if (Input.GetKeyDown("o"))
		{
			PauseGame(false);
		}
		// Escape or q toggles pause only in battle, past stage 1 and outside the tutorial; the
		// return skips every other check for that frame.
		if (GameRunningData.m_pIns.m_CurrentStage > 1 && !GameRunningData.m_pIns.g_IsTutorial && (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("q")) && GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE)
		{
			Invoke_Option();
			return;
		}
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_RESULT)
		{
			// Time is forced back to normal speed on every result frame, so a pause left over from
			// battle cannot freeze this screen.
			Time.timeScale = 1f;
			if (m_bAllComplete && (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("q")))
			{
				// The tutorial restarts at step 17 with the Tutorial pref set, and the flag is
				// cleared so that one tap leads to a single menu load.
				GameRunningData.m_pIns.g_IsTutorial = true;
				GameRunningData.m_pIns.g_TeachStep = 17;
				PlayerPrefs.SetInt("Tutorial", 1);
				m_bAllComplete = false;
				Load2MainMenu();
				return;
			}
			if (bTurnToTalent && (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown("q")))
			{
				SoundController.m_pIns.PlaySoundByName("Button_Menu");
				Status2Talent();
			}
		}
		// Once the stage title time has passed, PanelTemple is brought in on every matching frame,
		// not only once.
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE && Application.loadedLevelName == "Battle" && EnemyManager.active && Time.time > ShowStageTittleConuter + ShowStageTittleTime)
		{
			m_pUIPanelManager.BringIn("PanelTemple");
		}
		// The floor applies only while the value is above the target. With a target of 0, a value
		// of 0.03 becomes 0.05; with a target of 0.04, a value of 0.03 is below the target and is
		// left alone.
		if (bStartCreate && m_MonsterProgress && m_MonsterProgress.Value > fProgressDes && m_MonsterProgress.Value <= 0.05f)
		{
			m_MonsterProgress.Value = 0.05f;
		}
		// For example, EnterResultDelay(2) called at t=10 fires on the first frame after t=12.
		// Steps 7 and 10 send tutorial messages instead of opening the result. If no branch
		// matches, the flag stays set and the check repeats every frame.
		if (Time.time > m_DelayConter + m_DelayTime && m_EnterResult)
		{
			if (GameRunningData.m_pIns.g_TeachStep == 7)
			{
				TutorialManager.SendMessage("StartTeachEnemy_01");
				m_EnterResult = false;
			}
			else if (GameRunningData.m_pIns.g_TeachStep == 10)
			{
				TutorialManager.SendMessage("FinishTechEnemy");
				m_EnterResult = false;
			}
			else if (GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE)
			{
				ChangeStage(UI_STATE.UI_RESULT);
				m_EnterResult = false;
			}
		}
	}

	private void InitBattleTeach()
	{
		// Saved progress is reset to a fresh start, and any TapjoyEarnedCoins are added to the 150
		// starting coins and then zeroed so they are not counted twice; 40 earned coins gives 190.
		PlayerPrefs.SetInt("Level", 1);
		PlayerPrefs.SetInt("Coins", 150);
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + PlayerPrefs.GetInt("TapjoyEarnedCoins"));
		PlayerPrefs.SetInt("TapjoyEarnedCoins", 0);
		PlayerPrefs.SetInt("Gems", 2);
		PlayerPrefs.SetInt("PlayerLevel", 1);
		GameRunningData.m_pIns.m_CurrentStage = 1;
		GameRunningData.m_pIns.g_IsTutorial = true;
		GameRunningData.m_pIns.g_TeachStep = 0;
		GameRunningData.m_pIns.TalentHP = 100;
		GameRunningData.m_pIns.WeaponAP = 31;
		GameRunningData.m_pIns.WeaponRate = 0.45f;
		GameRunningData.m_pIns.CriticalRate = 0;
		GameRunningData.m_pIns.JiTuiTime = 0f;
		GameRunningData.m_pIns.MultiArrowDamage = 100;
		PlayerPrefs.SetInt("TeachTalent", 0);
		PlayerPrefs.SetInt("TeachMagic", 0);
		PlayerPrefs.SetInt("TeachWeapon", 0);
		ChangeStage(UI_STATE.UI_BATTLE);
	}

	private void StartCreateEnemy()
	{
		// The bar is refilled and bStartCreate is set before EnemyManager starts the next wave, so
		// the floor in Update applies from the first frame.
		bStartCreate = true;
		m_MonsterProgress.Value = 1f;
		EnemyManager.SendMessage("NextLevel");
	}

	public void SetProgressDes(float ProgressDes)
	{
		fProgressDes = ProgressDes;
	}

	public void NextLevel()
	{
		// Player level, experience and coins are reloaded from PlayerPrefs into the shared data,
		// and any pending delayed result is cancelled.
		GameRunningData.m_pIns.GameSpeed = 1f;
		GameRunningData.m_pIns.g_PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
		GameRunningData.m_pIns.g_CurrentEXP = PlayerPrefs.GetInt("CurrentEXP");
		GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
		GameRunningData.m_pIns.m_Killed = 0;
		m_DelayConter = 0f;
		m_DelayTime = 0f;
		m_EnterResult = false;
		fProgressDes = 0f;
		int level = PlayerPrefs.GetInt("Level");
		// The stage time grows with level. With level 10 and a MAX_STAGE of 30, 55 + 1050/30 = 90,
		// and the speed is 1/(90*0.95), about 0.0117.
		float progressTime = 55f + level * 105f / GameRunningData.m_pIns.MAX_STAGE;
		ProgressMoveSpeed = 1f / (progressTime * 0.95f);
		GameRunningData.m_pIns.m_Killed = 0;
		FreshCoins();
		// Coins is optional, so the label is updated only when one is assigned.
		if (Coins)
		{
			Coins.text = PlayerPrefs.GetInt("Coins") + string.Empty;
		}
	}

	public void TalentBackToMenu()
	{
		ChangeStage(UI_STATE.UI_MENU);
		// The menu state is set first; MainLogic then reloads its prefs.
		InitPrefsInMainLogic();
	}

	public void InitPrefsInMainLogic()
	{
		MainLogic.SendMessage("InitPrefs");
	}

	public void TalentPlay()
	{
		// Allowed only when no talent tutorial step is active (below zero) and no load is running.
		if (GameRunningData.m_pIns.g_TeachStep_Talent < 0 && !GameRunningData.m_pIns.gLoading)
		{
			GameRunningData.m_pIns.gLoading = true;
			LodingGroup.SetActive(true);
			SoundController.m_pIns.PlaySoundByName("Button_Menu");
			ChangeStage(UI_STATE.UI_BATTLE);
		}
	}

	public void msg_FnishGame(bool finish)
	{
		// The argument is ignored; every call leads to game over.
		ChangeStage(UI_STATE.UI_GAMEOVER);
	}

	public void Invoke_Option()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			SoundController.m_pIns.PlaySoundByName("Button_Menu");
			// Coins are saved on every press that is not blocked by a load, even when pause is not
			// toggled.
			PlayerPrefs.SetInt("Coins", GameRunningData.m_pIns.m_GlobleCoins);
			if (!bGameOver && !bShowResult)
			{
				if (!m_pause)
				{
					PauseGame(true);
				}
				else
				{
					PauseGame(false);
				}
			}
		}
	}

	public void Invoke_Resume()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			PauseGame(false);
			SoundController.m_pIns.PlaySoundByName("Button_Menu");
		}
	}

	private void RestartLogic()
	{
		BowManager.SendMessage("RemoveBow");
		EnemyManager.active = true;
		EnemyManager.SendMessage("DestoryActived");
		EffectFactory.m_pInstance.DestoryAllEffect();
		m_GameOverUI.SetActiveRecursively(false);
		Time.timeScale = 1f;
	}

	public void Invoke_Replay()
	{
		// Tutorial steps 1 to 11 abandon the tutorial (step -1), bank the kills, reset to level 1
		// and go to the menu; any other step banks the kills and loads the Talent scene. Step 11
		// goes to the menu, step 12 to Talent.
		if (GameRunningData.m_pIns.g_TeachStep <= 11 && GameRunningData.m_pIns.g_TeachStep > 0)
		{
			GameRunningData.m_pIns.g_TeachStep = -1;
			PlayerPrefs.SetInt("MonsterKilled", PlayerPrefs.GetInt("MonsterKilled") + GameRunningData.m_pIns.m_Killed);
			GameRunningData.m_pIns.m_Killed = 0;
			PlayerPrefs.SetInt("Level", 1);
			Load2MainMenu();
		}
		else
		{
			PlayerPrefs.SetInt("MonsterKilled", PlayerPrefs.GetInt("MonsterKilled") + GameRunningData.m_pIns.m_Killed);
			GameRunningData.m_pIns.m_Killed = 0;
			Status2Talent();
		}
	}

	public void Invoke_Menu()
	{
		// The same tutorial range as Invoke_Replay, but kills are not banked here.
		if (GameRunningData.m_pIns.g_TeachStep <= 11 && GameRunningData.m_pIns.g_TeachStep > 0)
		{
			GameRunningData.m_pIns.g_TeachStep = -1;
			PlayerPrefs.SetInt("Level", 1);
		}
		ChangeStage(UI_STATE.UI_MENU);
	}

	public void PauseGame(bool bPause)
	{
		m_pause = bPause;
		// Pausing stops time with timeScale 0; resuming leaves timeScale as it is and sends
		// SpeedUp to SkillManager instead.
		if (bPause)
		{
			Time.timeScale = 0f;
			m_PauseButton.active = false;
			m_PauseUI.SetActiveRecursively(true);
			m_DebugGroup.SendMessage("DebugStart");
			AudioManager.m_pIns.SetPause(false);
		}
		else
		{
			m_PauseButton.active = true;
			m_PauseUI.SetActiveRecursively(false);
			SkillManager.SendMessage("SpeedUp");
			m_DebugGroup.SendMessage("DebugFinish");
			AudioManager.m_pIns.SetPause(true);
		}
	}

	private void OnGUI()
	{
		// On game over, a click either abandons tutorial steps 1 to 11 and returns to the menu, or
		// opens the result scene.
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_GAMEOVER && Input.GetButtonDown("Fire1"))
		{
			if (GameRunningData.m_pIns.g_TeachStep <= 11 && GameRunningData.m_pIns.g_TeachStep > 0)
			{
				GameRunningData.m_pIns.g_TeachStep = -1;
				PlayerPrefs.SetInt("MonsterKilled", PlayerPrefs.GetInt("MonsterKilled") + GameRunningData.m_pIns.m_Killed);
				GameRunningData.m_pIns.m_Killed = 0;
				m_PauseContent.SetActiveRecursively(false);
				PlayerPrefs.SetInt("Level", 1);
				Load2MainMenu();
			}
			else
			{
				ChangeStage(UI_STATE.UI_RESULT);
			}
		}
	}

	private void FreshCoins()
	{
		// Coins come from the running data, which may not yet be saved, while gems come from
		// PlayerPrefs.
		CoinsNumber.Text = GameRunningData.m_pIns.m_GlobleCoins + string.Empty;
		GemsNumber.Text = PlayerPrefs.GetInt("Gems") + string.Empty;
	}

	private void EnterTalentDelay(float DelayTime)
	{
		// Only the timer is armed; m_EnterResult is not set, so Update does not act on this delay
		// by itself.
		m_DelayTime = DelayTime;
		m_DelayConter = Time.time;
	}

	private void EnterResultDelay(float DelayTime)
	{
		m_DelayTime = DelayTime;
		m_DelayConter = Time.time;
		m_EnterResult = true;
	}

	private void Invoke_EnterTalent()
	{
		// Allowed outside the tutorial, or at tutorial step 16, which also starts the talent
		// tutorial.
		if (!GameRunningData.m_pIns.g_IsTutorial || GameRunningData.m_pIns.g_TeachStep == 16)
		{
			SoundController.m_pIns.PlaySoundByName("Button_Menu");
			if (GameRunningData.m_pIns.g_IsTutorial && GameRunningData.m_pIns.g_TeachStep == 16)
			{
				GameRunningData.m_pIns.g_IsTutorial = true;
				TutorialManager.SendMessage("StartTutorial_Talent");
			}
			ChangeStage(UI_STATE.UI_TALENT);
		}
	}

	private void EnterTalent()
	{
		if (!EnemyManager.active)
		{
			EnemyManager.active = true;
		}
		HideStatus();
		bStartCreate = false;
		ResultManager.SendMessage("HideResult");
		BowManager.SendMessage("HideBow");
		HideBattleUI();
		TalentManager.SendMessage("ShowTalent");
		m_DebugGroup.SendMessage("DebugFinish");
		MenuManager.SendMessage("ShowBackground");
		MenuManager.SendMessage("StopRoll");
		// An object tagged Debug is expected in the scene; if none exists, this line throws.
		GameObject.FindGameObjectWithTag("Debug").SendMessage("ChangeConter", false);
		Vector3 position = StagePanel.transform.position;
		// The shift is relative, so each call moves StagePanel another 3000 units along x.
		StagePanel.transform.position = new Vector3(position.x + 3000f, position.y, position.z);
	}

	private void HideTalent()
	{
	}

	private void ShowMenu()
	{
		// Music muted at game over is restored, and any positive Tutorial pref turns the tutorial
		// flag on.
		AudioManager.m_pIns.UpdateMusicVolume(1f);
		HideStatus();
		MenuManager.SendMessage("ShowMenu");
		m_DebugManager.SendMessage("SetbControllerDebug", false);
		if (PlayerPrefs.GetInt("Tutorial") > 0)
		{
			GameRunningData.m_pIns.g_IsTutorial = true;
		}
		else
		{
			GameRunningData.m_pIns.g_IsTutorial = false;
		}
	}

	private void HideMenu()
	{
		MenuManager.SendMessage("HideMenu");
	}

	private void HideMonsterProgress()
	{
		// Hiding is relative (+50 on y on each call), while ShowMonsterProgress sets a fixed
		// position, so a show after several hides still puts the bar back.
		Vector3 position = m_MonsterProgressObject.transform.position;
		m_MonsterProgressObject.transform.position = new Vector3(position.x, position.y + 50f, position.z);
	}

	private void ShowMonsterProgress()
	{
		m_MonsterProgressObject.transform.position = new Vector3(-2444.931f, 188.848f, -10.74542f);
	}

	private void HideBattleUI()
	{
		bStartCreate = false;
		BattleUIManager.SendMessage("HideBattleUI");
	}

	private void ShowUI()
	{
	}

	private void BackToGame()
	{
		// The stage is rebuilt in order: UI and enemies, then the fence, then NextLevel reloads
		// prefs before m_CurrentStage is read from Level. The stage banner is skipped in the
		// tutorial, and enemy creation comes last so that the bar refills after NextLevel.
		int level = PlayerPrefs.GetInt("Level");
		StageNumber.Text = level + string.Empty;
		Time.timeScale = 1f;
		BowManager.SendMessage("ShowBow");
		ShowUI();
		bGameOver = false;
		BattleUIManager.SendMessage("ShowBattleUI");
		m_GameOverUI.SetActiveRecursively(false);
		EnemyManager.SendMessage("ResetLogic");
		EnemyManager.SendMessage("GetEnemyInfo");
		Fence.SendMessage("ResetLogic");
		NextLevel();
		GameRunningData.m_pIns.m_CurrentStage = PlayerPrefs.GetInt("Level");
		if (!GameRunningData.m_pIns.g_IsTutorial)
		{
			m_pUIPanelManager.BringIn("StageBegin");
		}
		ShowStageTittleConuter = Time.time;
		SkillManager.SendMessage("InitAll");
		SkillManager.SendMessage("Init");
		SkillManager.SendMessage("RestartAll");
		GameObject.FindGameObjectWithTag("Debug").SendMessage("ChangeConter", true);
		m_DebugManager.SendMessage("SetbControllerDebug", true);
		MusicController.m_pIns.PlayMusicByIndex(2, true);
		StartCreateEnemy();
	}

	private void ShowResult()
	{
		// Coins earned in battle are saved before the result is shown.
		PlayerPrefs.SetInt("Coins", GameRunningData.m_pIns.m_GlobleCoins);
		Time.timeScale = 1f;
		ResultManager.SendMessage("ShowResult");
	}

	private void ClearEffect()
	{
		// An object tagged SkillUIController is expected; every FireBomb-tagged object is
		// destroyed.
		GameObject.FindWithTag("SkillUIController").SendMessage("StopCreate");
		foreach (GameObject fireBomb in GameObject.FindGameObjectsWithTag("FireBomb"))
		{
			Destroy(fireBomb);
		}
	}

	private void Invoke_UseGem()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			// In the tutorial, a gem can be used only at step 4 while time is stopped, which also
			// reports that step as done.
			if (GameRunningData.m_pIns.g_IsTutorial)
			{
				if (GameRunningData.m_pIns.g_TeachStep == 4 && Time.timeScale < 0.0001f)
				{
					GameObject.Find("TutorialManager").SendMessage("TeachUseMeatFinish");
				}
				else
				{
					return;
				}
			}
			int gems = PlayerPrefs.GetInt("Gems");
			// One gem is spent only when fence mana is below its base. The recovered mana is
			// (int)(UseMeatRecoverMana * (1 + g_ExtraMana/100)) + 1; with 50 and 10 this gives 55
			// + 1 = 56.
			if (gems > 0)
			{
				Fence fence = Fence.GetComponent("Fence") as Fence;
				if (fence.m_MP < fence.m_BaseMP)
				{
					MsgRecoverMana msgRecoverMana = new MsgRecoverMana();
					msgRecoverMana.m_Mana = (int)(GameRunningData.m_pIns.UseMeatRecoverMana * (1f + GameRunningData.m_pIns.g_ExtraMana * 0.01f)) + 1;
					Fence.SendMessage("MSG_Game", msgRecoverMana);
					gems--;
					PlayerPrefs.SetInt("Gems", gems);
					PlayerPrefs.SetInt("MeatUsed", PlayerPrefs.GetInt("MeatUsed") + 1);
					FreshCoins();
				}
				else
				{
					Debug.Log(":  Enough Mana  ");
				}
			}
		}
	}

	private void test()
	{
		Debug.Log("test :    ");
	}

	private void EnterStatus()
	{
		AudioManager.m_pIns.UpdateMusicVolume(1f);
		if (GameRunningData.m_pIns.g_TeachStep_Talent >= 0)
		{
			Debug.Log(":   GameRunningData.m_pIns.g_TeachStep_Talent >=0 ");
		}
		SoundController.m_pIns.PlaySoundByName("Button_Menu");
		StatusManager.SendMessage("OpenStatus");
		// Tutorial step 11 starts the status tutorial on top of the opened screen.
		if (GameRunningData.m_pIns.g_TeachStep == 11)
		{
			TutorialManager.SendMessage("StartTutorial_Status");
		}
	}

	private void HideStatus()
	{
		StatusManager.SendMessage("HideStatus");
	}

	private void SetTurnToTalent()
	{
		bTurnToTalent = true;
	}

	private void AllComplete()
	{
		m_bAllComplete = true;
		GameRunningData.m_pIns.g_IsTutorial = true;
		GameRunningData.m_pIns.g_TeachStep = 17;
		// The Tutorial pref is cleared here; the tap handled in Update sets it back to 1.
		PlayerPrefs.SetInt("Tutorial", 0);
		TutorialManager.SendMessage("StartTutorial_AllComplete");
	}

	private void Tutorial_Turn2Status()
	{
		// The tutorial continues from stage 2, reaching status through the MainMenu scene.
		PlayerPrefs.SetInt("Level", 2);
		GameRunningData.m_pIns.m_CurrentStage = 2;
		GameRunningData.m_pIns.g_IsTutorial = true;
		Talent2Status();
	}

	private void OnApplicationFocus(bool focus)
	{
		// In a non-tutorial battle, the game pauses when focus is lost; it never resumes
		// automatically.
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE && !GameRunningData.m_pIns.g_IsTutorial && !focus)
		{
			PauseGame(true);
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// In a non-tutorial battle, the game pauses when the application is paused; the player
		// must resume by hand.
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_BATTLE && !GameRunningData.m_pIns.g_IsTutorial && pause)
		{
			PauseGame(true);
		}
	}

	public void Invoke_OpenOfferwall()
	{
		if (!GameRunningData.m_pIns.gLoading)
		{
			TapjoyManager.m_pIns.OpenOfferwall();
		}
	}

	public void Callback_TapjoyTipGroup_OK()
	{
	}

	public void Callback_TapjoyRewardCoins()
	{
		// The screen that shows coins is refreshed; ShopManager is found by name and skipped if
		// absent.
		if (GameRunningData.m_pIns.m_State == UI_STATE.UI_TALENT)
		{
			TalentManager.SendMessage("FreshState");
		}
		else if (GameRunningData.m_pIns.m_State == UI_STATE.UI_SHOP)
		{
			GameObject shopManager = GameObject.Find("ShopManager");
			if (shopManager != null)
			{
				shopManager.SendMessage("FreshUI");
			}
		}
	}

	public void Callback_TapjoyRewardGroup_OK()
	{
	}

	private void EnemyManagerCall()
	{
		ChangeStage(UI_STATE.UI_RESULT);
		// Clearing the flag keeps a pending delayed result from firing a second result change.
		m_EnterResult = false;
	}
}

/*
 * Shows the end-of-stage result screen, banks its rewards in PlayerPrefs and then counts
 * experience into the bar before moving on. ShowResult runs FreshUI, which picks the defeat or
 * victory branch from CurrentHP and saves coins, gems and the stage number, then FreshEXP, which
 * primes the bar and sets bAddEXP. Update then works in two phases: while bAddEXP is set it adds
 * one experience point every EXP_AddRate + 1 frames, handling level-ups, until the stage's
 * experience is added; it then sets Turn2Talent, and two seconds after ShowResultTime it shows the
 * continue prompt and sends either SetTurnToTalent or Load2MainMenu.
 */
using System;
using UnityEngine;

public class ResultManager : MonoBehaviour {
	
	public GameObject GameUIManager;
	
	public GameObject ResultUI;
	public GameObject TouchToContinue;
	
	public GameObject ResultComplete_CN;
	public GameObject ResultFailed_CN;
	
	public SpriteText KilledNumber;
	public SpriteText StageNumber;
	public SpriteText Result;
	public SpriteText HP;
	public SpriteText TotalCoins;
	public SpriteText StageBonusGems;
	
	public SpriteText StageBounsNumber;
	public SpriteText KillMonsterBounsNumber;
	public SpriteText HpBounsNumber;
	
	public SpriteText StageEXP;
	public SpriteText CurrentEXP;
	
	public GameObject FenceObject;
	
	public UIProgressBar m_EXP;
	
	public SpriteText	 ResultLevel;
	
	float ShowResultTime;
	
	bool Turn2Talent;
	
	public GameObject BossIcon;
	public GameObject PerfectIcon;
	
	public GameObject HPGroup;
	public GameObject StageGroup;
	
	/// <summary>
	/// Coin bonus for a lost stage, zero after a win.
	/// </summary>
	int FailedBouns;
	
	void Start()
	{
		Turn2Talent = false;
		
		TouchToContinue.active = false;
		GameUIManager.SendMessage("ShowResult");
		GameRunningData.m_pIns.gLoading = false;
		ResultLevel.Text = PlayerPrefs.GetInt("PlayerLevel") + "" ;
	}
	
	
	/// <summary>
	/// Frames waited since the last point was added; compared with EXP_AddRate in Update.
	/// </summary>
	int EXP_ADD_Counter;
	bool bAddEXP;
	
	private void ShowResult()
	{	
		// Stop music
		AudioManager.m_pIns.UpdateMusicVolume(0);
		// Start time for the two-second wait that Update applies before offering to continue.
		ShowResultTime = Time.time;
		
		Turn2Talent = false;
		bAddEXP = false;
		
		
		ResultUI.SetActiveRecursively(true);
		FreshUI();
		FreshEXP();
		
		ProgressLogic();
	}
	
	void ProgressLogic()
	{
		// Adds this run's kills to the saved lifetime total.
		PlayerPrefs.SetInt("MonsterKilled" , PlayerPrefs.GetInt("MonsterKilled")+GameRunningData.m_pIns.m_Killed);
	}
	
	private void HideResult()
	{
		ResultUI.SetActiveRecursively(false);
	}
	
	private void ShowTouchScreen()
	{
		TouchToContinue.active = true;
	}
	
	void FreshUI()
	{
		// Percentage of health left, truncated: 45 of 60 HP shows 75%. Zero or negative HP is
		// shown as 0% below.
		HP.Text = ( (int)( 100 * ( (float)GameRunningData.m_pIns.CurrentHP / (float)GameRunningData.m_pIns.BaseHP) ) ) + "%";
		if(GameRunningData.m_pIns.CurrentHP <= 0)
			HP.Text = "0%";
		
		string EventName = string.Empty;
		
		
		if(GameRunningData.m_pIns.CurrentHP <= 0)
		{
			//----FlurrayBeginD 20130813
			EventName = "LevelFail";
			System.Collections.Generic.Dictionary<String,String> map = new System.Collections.Generic.Dictionary<String,String>();
			map.Add("Stage",PlayerPrefs.GetInt("Level").ToString());
			FlurryAndroid.logEvent(EventName,map);
			//----FlurrayEnd


			int CurrentLevel = PlayerPrefs.GetInt("Level");
			// The failure bonus scales the level by the share of an expected monster count, floors
			// it at 30% of the level, doubles it and keeps it at least 10. At level 10 with 18
			// kills: max is 11 + 25 = 36, 10 × 18 / 36 = 5, above the floor of 3, doubled to 10,
			// so 9 kill coins plus 10 gives 19 coins.
			int maxMonsterAmount = (int)((float)(CurrentLevel)*1.15f) + 25;
			FailedBouns = (int)(CurrentLevel*((float)GameRunningData.m_pIns.m_Killed/(float)maxMonsterAmount));
			
			if(FailedBouns < (int)(CurrentLevel*0.3f))
				FailedBouns = (int)(CurrentLevel*0.3f);
			
			FailedBouns *= 2;
			
			if(FailedBouns<10)
				FailedBouns = 10;
			
			Result.Text = "  defeat";
			StageBonusGems.Text = "0";
			TotalCoins.Text = (GameRunningData.m_pIns.m_Killed/2 + FailedBouns)+"";
			
			// Level is not advanced on a defeat, so the same stage is played again.
			PlayerPrefs.SetInt("Coins"  , PlayerPrefs.GetInt("Coins") + GameRunningData.m_pIns.m_Killed/2 + FailedBouns );
			
			StageBounsNumber.Text = "+" + FailedBouns;
			KillMonsterBounsNumber.Text = "+" + GameRunningData.m_pIns.m_Killed/2;
			HpBounsNumber.Text = "+0";
			
			StageNumber.Text = PlayerPrefs.GetInt("Level")+"";
			
			PerfectIcon.SetActiveRecursively(false);
			BossIcon.SetActiveRecursively(false);
			HPGroup.SetActiveRecursively(false);
			StageGroup.SetActiveRecursively(true);
		}
		else
		{
			//----FlurrayBeginD 20130813
			EventName = "LevelComplete";
			System.Collections.Generic.Dictionary<String,String> map = new System.Collections.Generic.Dictionary<String,String>();
			map.Add("Stage",PlayerPrefs.GetInt("Level").ToString());
			FlurryAndroid.logEvent(EventName,map);
			
			FailedBouns = 0;
			HPGroup.SetActiveRecursively(true);
			StageGroup.SetActiveRecursively(true);
			
			// Level is advanced before the rewards are computed, so CurrentStage below is the next
			// stage and the shown stage number subtracts one.
			PlayerPrefs.SetInt("Level" , PlayerPrefs.GetInt("Level")+1 );
			
			Result.Text = "victory";
			SoundController.m_pIns.PlaySoundByName("Win");
			
			int Conis;
			
			int CurrentStage = PlayerPrefs.GetInt("Level");
			
			int HPBounsCoins = 0;
			// A full-health clear pays perfectBonus; otherwise a reduced base is scaled by the
			// fraction of HP left.
			int perfectBonus = (int)((float)(CurrentStage)*4.5f) + 90;
			
			if(GameRunningData.m_pIns.CurrentHP == GameRunningData.m_pIns.BaseHP)	//Perfect
			{
				HPBounsCoins = perfectBonus;
				PerfectIcon.SetActiveRecursively(true);
			}
			else
			{
				float HPRate = (float)GameRunningData.m_pIns.CurrentHP / (float)GameRunningData.m_pIns.BaseHP;
				HPBounsCoins = (int)( (perfectBonus - CurrentStage/2-30) * HPRate );
				PerfectIcon.SetActiveRecursively(false);
			}
			
			
			int StageBonus = (int)((float)(CurrentStage)*2.5) + 45;
			
			int HasBossBonus = 2;
			// (CurrentStage - 1) is the stage just cleared, so every tenth stage counts as a boss
			// stage: 4 gems instead of 2 and a tripled stage bonus. Clearing stage 10 with full HP
			// gives CurrentStage 11, perfect bonus 49 + 90 = 139, stage bonus (27 + 45) × 3 = 216,
			// base 38 + 20 = 58, so 413 coins and 4 gems.
			if((CurrentStage-1)%10 == 0)
			{
				HasBossBonus = 4;
				StageBonus *= 3;
				
				BossIcon.SetActiveRecursively(true);
			}
			else
				BossIcon.SetActiveRecursively(false);
			
			Conis = (int)((float)(CurrentStage) * 3.5)+20+HPBounsCoins+StageBonus;
			
			PlayerPrefs.SetInt("Gems"  , PlayerPrefs.GetInt("Gems") + HasBossBonus );
			
			StageBonusGems.Text = HasBossBonus + "";
			TotalCoins.Text = Conis + "";
			
			StageBounsNumber.Text = "+" + StageBonus;
			KillMonsterBounsNumber.Text = "+" + (int)((float)(CurrentStage)*3.5+20);
			HpBounsNumber.Text = "+" + HPBounsCoins;
			
			PlayerPrefs.SetInt("Coins"  , PlayerPrefs.GetInt("Coins")+Conis);

			StageNumber.Text = (PlayerPrefs.GetInt("Level")-1) + "";
		}
		
		KilledNumber.Text = GameRunningData.m_pIns.m_Killed+"";
		
		TouchToContinue.active = false;
		
		// Stage experience is one point per four kills; the bonus is taken from this undoubled
		// value, 5% per extraEXP and 1% per g_ExtraEXP. With 40 kills and extraEXP 2 the base is
		// 10 and the bonus 1.
		int NowEXP = GameRunningData.m_pIns.m_Killed/4;
		
		BonesEXP = 0;
		
		if(GameRunningData.m_pIns.extraEXP > 0)
		{
			BonesEXP = (int)(NowEXP*( GameRunningData.m_pIns.extraEXP * 0.05f) );
		}
		
		if(GameRunningData.m_pIns.g_ExtraEXP > 0)
		{
			BonesEXP += (int)(NowEXP*( GameRunningData.m_pIns.g_ExtraEXP * 0.01f) );
		}
		
		int _Current = PlayerPrefs.GetInt("Level");
		
		// On a won boss stage the base doubles, as Update's StageMonsterLimit also does, so the
		// example above shows 20 + 1. The CurrentHP check keeps a defeat from doubling, since
		// Level was not advanced there.
		if(GameRunningData.m_pIns.CurrentHP > 0 && (_Current-1)%10 == 0)
		{
			NowEXP *= 2;
		}
		
		if(BonesEXP > 0)
			StageEXP.Text = NowEXP + " + " + BonesEXP;
		else
			StageEXP.Text = NowEXP + "";
		
		// Keeps the in-memory coin total in step with the saved value written above.
		GameRunningData.m_pIns.m_GlobleCoins = PlayerPrefs.GetInt("Coins");
	}
	
	
	void FreshEXP()
	{
		// With fewer than four kills there is nothing to count; bAddEXP is still set so Update
		// ends the count at once and starts the wait.
		if(GameRunningData.m_pIns.m_Killed == 0 || GameRunningData.m_pIns.m_Killed/4 == 0 )
		{
			bAddEXP = true;
			return;
		}
		
		
		// level starts from g_PlayerLevel here and is read from PlayerPrefs after each level-up in
		// Update; NextLevelEXP(level) is where the bar wraps.
		level 	= GameRunningData.m_pIns.g_PlayerLevel;
		float _CurrentEXP = GameRunningData.m_pIns.g_CurrentEXP;
		float _NextEXP = GameRunningData.m_pIns.NextLevelEXP(level);
		
		m_EXP.Value 		= _CurrentEXP/_NextEXP;
		CurrentEXP.Text = (int)_CurrentEXP+"/"+(int)_NextEXP;
		
		bAddEXP = true;
		
		EXP_ADD_Counter = 0;
		
		addedEXP = 0;
		
		ResultLevel.Text = PlayerPrefs.GetInt("PlayerLevel") + "";
	}
	
	
	int addedEXP;
	int BonesEXP;
	int level;
	public int EXP_AddRate;
	void Update()
	{
		// Checked before the experience block, so the wait is first tested on the frame after
		// bAddEXP hands over.
		if(Turn2Talent)
		{
			if(Time.time > ShowResultTime + 2.0f)
			{
				Turn2Talent = false;
				ShowTouchScreen();		
				
				//-------------------------------
				#region AllClear!!!!
				if(PlayerPrefs.GetInt("Level") < GameRunningData.m_pIns.MAX_STAGE)
				{
					// Turn2Talent was cleared above so this runs once. Below MAX_STAGE the game
					// moves on to the talent screen; otherwise AllComplete is set and the main
					// menu is loaded.
					GameUIManager.SendMessage("SetTurnToTalent");
				}
				else
				{
					GameRunningData.m_pIns.AllComplete = true;
					GameUIManager.SendMessage("Load2MainMenu");
				}
				#endregion
				//-------------------------------
			}
		}
		
		if(bAddEXP)
		{
			if(GameRunningData.m_pIns.m_Killed/4 == 0)
			{
				// ShowResultTime is reset only on this path; after a normal count the two-second
				// wait is measured from ShowResult, so a count lasting longer than two seconds
				// moves on the next frame.
				ShowResultTime 	= Time.time;
				bAddEXP			= false;
				Turn2Talent 	= true;			//SHOW DONE
				return;
			}
			
			
			// A point is added when the counter reaches EXP_AddRate, so with EXP_AddRate 3 a point
			// lands every fourth frame.
			if(EXP_ADD_Counter == EXP_AddRate)
			{
				EXP_ADD_Counter = 0;
				GameRunningData.m_pIns.g_CurrentEXP ++;
				addedEXP++;
				
				// Points are added one at a time, so an exact match with NextLevelEXP catches the
				// level boundary; the bar restarts from 0 and the saved PlayerLevel goes up by
				// one.
				if(GameRunningData.m_pIns.g_CurrentEXP == GameRunningData.m_pIns.NextLevelEXP(level) )
				{
					GameRunningData.m_pIns.g_CurrentEXP = 0;
					
					PlayerPrefs.SetInt("PlayerLevel" , PlayerPrefs.GetInt("PlayerLevel")+1);

					ResultLevel.Text = PlayerPrefs.GetInt("PlayerLevel") + "";
					
					level 	= PlayerPrefs.GetInt("PlayerLevel");
					SoundController.m_pIns.PlaySoundByName("LevelUp");
					
					//----FlurrayBeginD 20130813
					string EventName = "PlayerLevelUp";
					System.Collections.Generic.Dictionary<String,String> map = new System.Collections.Generic.Dictionary<String,String>();
					map.Add("Stage_PlayerLevel",PlayerPrefs.GetInt("Level").ToString() + "_" + PlayerPrefs.GetInt("PlayerLevel").ToString());
					FlurryAndroid.logEvent(EventName,map);
				}
				
				float _CurrentEXP 	= GameRunningData.m_pIns.g_CurrentEXP;
				
				float _NextEXP 		= GameRunningData.m_pIns.NextLevelEXP(level);
				m_EXP.Value			= _CurrentEXP/_NextEXP;
				CurrentEXP.Text 	= (int)_CurrentEXP+"/"+(int)_NextEXP;
				
				
				int StageMonsterLimit;
				
				int tempLEVEL = PlayerPrefs.GetInt("Level");
				// The target is recomputed the same way as FreshUI's NowEXP, halving kills instead
				// of quartering them on a won boss stage.
				if(GameRunningData.m_pIns.CurrentHP > 0 && (tempLEVEL - 1) % 10 == 0)
				{
					StageMonsterLimit = GameRunningData.m_pIns.m_Killed/2;
				}
				else
					StageMonsterLimit = GameRunningData.m_pIns.m_Killed/4;
				
				// Once the stage and bonus experience are added, the current experience is saved
				// and the wait phase begins.
				if(StageMonsterLimit + BonesEXP <= addedEXP)
				{
					PlayerPrefs.SetInt("CurrentEXP" , GameRunningData.m_pIns.g_CurrentEXP);
					bAddEXP			= false;
					Turn2Talent 	= true;			//SHOW DONE
				}	
			}
			else
			{
				EXP_ADD_Counter ++;
			}
		}	
	}
}

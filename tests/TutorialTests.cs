/*
 * Tutorial tests play a new player through the teaching steps. They read dialogs with Next, press
 * skill, gem and speed buttons, and hold fingers on enemies through Defend. After each move they
 * check the step counters in the shared running data. The battle and status parts are helpers that
 * later tests chain, so the talent test starts exactly where the status part ends and the call
 * order matters. Other tests start from a prepared save to reach the last stage or the re-teach
 * buttons.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TutorialTests : Stage
	{
		int Step { get { return GameRunningData.m_pIns.g_TeachStep; } }

		/// <summary>Reads the dialog, then touches the screen.</summary>
		void Next()
		{
			Game.Wait(2.5f);
			Game.Tap(480, 600);
		}

		/// <summary>A new player through the battle part of the tutorial, to the status screen.</summary>
		void PlayTheTutorialBattle()
		{
			Start();
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Assert.Equal(0, Step);
			Assert.True(Shows("Dialog_00"));
			Next();
			Assert.Equal(1, Step);
			Next();
			Assert.Equal(2, Step);
			Next();
			Assert.Equal(3, Step);
			// Each such loop waits in half-second steps, at most 40 times, until the game pauses
			// itself with timeScale 0 for the next dialog.
			for (int i = 0; i < 40 && Time.timeScale > 0; i++) Game.Wait(0.5f);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Shows("Dialog_03"));
			Game.Press("SkillManager", "InvokeSkill_01");
			// Once the fire skill is chosen, a 0.3-second hold at (700, 325) uses it, which moves
			// to step 4 and counts one FireUsed.
			Game.Hold(700, 325, 0.3f);
			Assert.Equal(4, Step);
			Assert.Equal(1, Pref("FireUsed"));
			for (int i = 0; i < 40 && Time.timeScale > 0; i++) Game.Wait(0.5f);
			Assert.True(Shows("Dialog_04"));
			Game.Press("UIController", "Invoke_UseGem");
			Game.Frames(1);
			Assert.Equal(5, Step);
			Assert.Equal(1, Pref("Gems"));
			for (int i = 0; i < 40 && Time.timeScale > 0; i++) Game.Wait(0.5f);
			Game.Press("BattleUIManager", "Invoke_GameSpeed");
			Game.Frames(1);
			Assert.Equal(6, Step);
			// The first speed press runs the game at timeScale 2, and the next pause is waited for
			// at that speed.
			Assert.Equal(2f, Time.timeScale);
			for (int i = 0; i < 40 && Time.timeScale > 0; i++) Game.Wait(0.5f);
			Game.Press("BattleUIManager", "Invoke_GameSpeed");
			Game.Frames(1);
			Assert.Equal(7, Step);
			// Defend runs in half-second slices so the loop stops as soon as Dialog_07 shows or
			// the step changes, with 400 slices as the bound.
			for (int i = 0; i < 400 && Step == 7 && !Shows("Dialog_07"); i++) { Defend(0.5f); }
			Assert.True(Shows("Dialog_07"));
			Next();
			Assert.Equal(8, Step);
			Next();
			Assert.Equal(9, Step);
			Assert.NotNull(GameObject.Find("Bow_22(Clone)"));
			// Each time Dialog_09 shows during the defence it is dismissed with Next, until the
			// step leaves 9.
			for (int i = 0; i < 400 && Step == 9; i++) { Defend(0.5f); if (Shows("Dialog_09")) Next(); }
			Assert.Equal(10, Step);
			for (int i = 0; i < 400 && !Shows("Dialog_10"); i++) Defend(0.5f);
			Next();
			Game.Frames(3);
			Assert.Equal("MainMenu", Game.Level);
			// Winning the tutorial battle ends on the main menu level with Level saved as 2.
			Assert.Equal(2, Pref("Level"));
		}

		[Fact]
		public void TheBattlePartLeadsToTheStatusScreen()
		{
			PlayTheTutorialBattle();
		}
	
		/// <summary>The status part: the dialogs, the name, the buildings, and on to the talent screen.</summary>
		void PlayTheTutorialStatus()
		{
			Assert.Equal(11, Step);
			Assert.True(Shows("StatusGroup"));
			Assert.True(Shows("Dialog_11"));
			Next();
			Assert.Equal(12, Step);
			// An empty name keeps the step at 12; only a real name moves it to 13 and is saved.
			Game.Type("txtField", "");
			Assert.Equal(12, Step);
			Game.Type("txtField", "Robin");
			Assert.Equal(13, Step);
			Assert.Equal("Robin", PlayerPrefs.GetString("PlayerName"));
			Next();
			Assert.Equal(14, Step);
			Next();
			Assert.Equal(15, Step);
			Next();
			Assert.Equal(16, Step);
			// By step 16 the tutorial has ended, both in the save and in the running data.
			Assert.Equal(0, Pref("Tutorial"));
			Assert.False(GameRunningData.m_pIns.g_IsTutorial);
			Game.Press("StatusManager", "Invoke_Build_00");
			Assert.True(Shows("Confirm"));
			Game.Press("StatusManager", "Invoke_CoverOut");
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
			Assert.Equal("Talent", Game.Level);
		}

		[Fact]
		public void TheStatusPartTakesTheNameAndLeadsToTheTalentScreen()
		{
			PlayTheTutorialBattle();
			PlayTheTutorialStatus();
		}
	
		int TalentStep { get { return GameRunningData.m_pIns.g_TeachStep_Talent; } }

		/// <summary>From the talent screen: the next stage, won, and on to the talent screen again.</summary>
		void WinTheNextStage()
		{
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Defend(200);
			Assert.Equal("Result", Game.Level);
			Game.Wait(6);
			Game.Tap(480, 320);
			Game.Frames(3);
			Assert.Equal("Talent", Game.Level);
		}

		[Fact]
		public void TheTalentPartTeachesATalentAMagicLevelAndABowThenPlayGoesOnWithoutTeaching()
		{
			PlayTheTutorialBattle();
			PlayTheTutorialStatus();
			// The talent counter is -1 while no talent lesson runs, and winning the next stage
			// starts it at 0.
			Assert.Equal(-1, TalentStep);
			WinTheNextStage();
			Assert.Equal(3, Pref("Level"));
			Assert.Equal(0, TalentStep);
			Next();
			Assert.Equal(1, TalentStep);
			Assert.True(Shows("DailyGroup"));
			Game.Press("TalentManager", "Invoke_DayliyDone");
			int strength = Pref("Talent_01_Strength_Level");
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(2, TalentStep);
			Assert.Equal(strength + 1, Pref("Talent_01_Strength_Level"));
			Game.Press("TalentManager", "ShowShop");
			// Opening the shop at step 2 ends the talent lesson and marks TeachTalent as done.
			Assert.Equal(-1, TalentStep);
			Assert.Equal(1, Pref("TeachTalent"));
			Game.Press("TalentManager", "ShowTalent");

			WinTheNextStage();
			Assert.Equal(3, TalentStep);
			Next();
			Assert.Equal(4, TalentStep);
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(-1, TalentStep);
			Assert.Equal(1, Pref("TeachMagic"));

			// LevelAdd raises the player level, and the trip out and back to the talent screen
			// then starts the bow lesson at step 5.
			Game.Press("TalentManager", "LevelAdd");
			Game.Key("escape");
			Game.Frames(3);
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
			Assert.Equal(5, TalentStep);
			Next();
			Assert.Equal(6, TalentStep);
			Game.Press("TalentManager", "Invoke_Equip_Teach");
			Assert.Equal(-1, TalentStep);
			Assert.Equal(1, Pref("TeachWeapon"));
			// The bow lesson equips bow 1 and marks TeachWeapon. After that, a fresh visit to the
			// talent screen starts no lesson, and the battle runs outside the tutorial on stage 4.
			Assert.Equal(1, Pref("CurrentEquip"));

			Game.Key("escape");
			Game.Frames(3);
			Game.Key("escape");
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(1);
			Assert.True(Shows("StatusGroup"));
			Assert.Equal("MainMenu", Game.Level);
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
			Assert.Equal(-1, TalentStep);
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Assert.False(GameRunningData.m_pIns.g_IsTutorial);
			Assert.True(Shows("StageNumber \"4\""));
		}
	
		[Fact]
		public void TheLastStageWonEndsWithTheAllCompleteStepsThenFreePlay()
		{
			// These talent levels let the Defend loop win stage 800 within its bound of 100 rounds
			// of 5 seconds.
			StartPastTheTutorial(("Talent_01_Strength_Level", 199), ("Talent_02_Agility_Level", 24), ("Talent_05_PenetrateShot_Level", 20),
				("Talent_09_MultiArrow_Level", 20), ("Level", 800));
			GoToTalent();
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			for (int i = 0; i < 100 && Game.Level == "Battle"; i++) Defend(5);
			Assert.Equal("Result", Game.Level);
			Assert.Equal("victory", Text("Result"));
			// The result screen is waited out in half-second steps, up to 120 seconds, until the
			// game leaves it by itself.
			for (int i = 0; i < 240 && Game.Level == "Result"; i++) Game.Wait(0.5f);
			Game.Frames(3);
			Assert.Equal("MainMenu", Game.Level);
			Assert.Equal(17, Step);
			Assert.True(Shows("Dialog_17"));
			Next();
			Assert.Equal(18, Step);
			Next();
			// After Dialog_18 the step becomes -1, Level is reset to 2, and the main panel shows
			// with the tutorial off.
			Assert.Equal(-1, Step);
			Assert.Equal(2, Pref("Level"));
			Assert.Equal(0, Pref("Tutorial"));
			Assert.False(GameRunningData.m_pIns.g_IsTutorial);
			Assert.True(Shows("MainPanel"));
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(1);
			Assert.True(Shows("StatusGroup"));
		}
	
		[Fact]
		public void TheReTeachButtonsStartTheTutorialAgain()
		{
			StartPastTheTutorial(("Level", 7));
			Game.Tap(480, 320);
			Game.Press("MenuManager", "ReTeach");
			// ReTeach on the menu sets Tutorial and Level back to 1, so Play enters the battle at
			// step 0.
			Assert.Equal(1, Pref("Tutorial"));
			Assert.Equal(1, Pref("Level"));
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Assert.True(GameRunningData.m_pIns.g_IsTutorial);
			Assert.Equal(0, Step);

			// StartPastTheTutorial reuses the running host and restarts on the same save, so each
			// part of this test begins from its own prepared state.
			StartPastTheTutorial(("Level", 7), ("Coins", 600));
			GoToTalent();
			Game.Press("TalentManager", "ReTeach");
			Game.Frames(3);
			Assert.Equal("MainMenu", Game.Level);
			Assert.Equal(1, Pref("Tutorial"));
			Assert.Equal(1, Pref("Level"));
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Assert.Equal(0, Step);

			StartPastTheTutorial(("Coins", 600));
			GoToTalent();
			Assert.Equal(-1, GameRunningData.m_pIns.g_TeachStep_Talent);
			// ReTeach_Talent only clears TeachTalent. The lesson starts at step 0 on the next
			// visit to the talent screen.
			Game.Press("TalentManager", "ReTeach_Talent");
			Assert.Equal(0, Pref("TeachTalent"));
			Game.Key("escape");
			Game.Frames(3);
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
			Assert.Equal(0, GameRunningData.m_pIns.g_TeachStep_Talent);
		}
	}
}

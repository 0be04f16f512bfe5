/*
 * Status screen tests write a save past the tutorial with the numbers each test needs, restart on
 * it, leave the logo and press Play. They then check labels, screen lines and the shared running
 * data. OpenStatus holds that path, and one frame after Play the status group is up. Shows matches
 * whole lines of the host's screen dump, so a line such as "m_EXP value=0.2" must appear exactly,
 * with only leading spaces allowed.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StatusTests : Play
	{
		/// <summary>A save past the tutorial with these numbers, started, and Play pressed on the menu.</summary>
		void OpenStatus(params (string key, int value)[] save)
		{
			StartPastTheTutorial(save);
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(1);
		}

		[Fact]
		public void PlayOnTheMenuOpensTheStatusWithItsNumbers()
		{
			// With 30 experience the label reads 30/150 and the bar value 0.2, which is 30 divided
			// by 150.
			OpenStatus(("Coins", 300), ("Gems", 5), ("Level", 4), ("PlayerLevel", 3), ("CurrentEXP", 30), ("CurrentEquip", 2));
			Assert.True(Shows("StatusGroup"));
			Assert.Equal("4", Text("StageNumber"));
			Assert.Equal("3", Text("PlayerLevelNumber"));
			Assert.Equal("300", Text("CoinsNumber"));
			Assert.Equal("5", Text("GemsNumber"));
			Assert.Equal("30/150", Text("CurrentEXP"));
			Assert.True(Shows("m_EXP value=0.2"));
			Assert.True(Shows("Icon_Weapon_02"));
			Assert.False(Shows("Icon_Weapon_00"));
			Assert.Equal(UI_STATE.UI_STATUS, GameRunningData.m_pIns.m_State);
		}

		[Fact]
		public void TheBuildingsLevelFromThePlayStatisticsAndGiveTheirBonuses()
		{
			// By the time the status screen shows, the bonus fields already hold values worked out
			// from this save, and the coin and ice bonuses stay at 0.
			OpenStatus(("MeatUsed", 40), ("MonsterKilled", 2500), ("Level", 60), ("FireUsed", 60), ("MoneyEarned", 100));
			Assert.Equal(10, GameRunningData.m_pIns.g_ExtraMana);
			Assert.Equal(5, GameRunningData.m_pIns.g_ExtraDamage);
			Assert.Equal(5, GameRunningData.m_pIns.g_ExtraEXP);
			Assert.Equal(10, GameRunningData.m_pIns.g_ExtraDamage_Fire);
			Assert.Equal(0, GameRunningData.m_pIns.g_ExtraCoins_Killed);
			Assert.Equal(0, GameRunningData.m_pIns.g_ExtraDamage_Ice);
			Assert.True(Shows("Icon_Shadow_00"));
			Assert.False(Shows("Icon_Shadow_01"));

			Game.Press("StatusManager", "Invoke_Build_01");
			Assert.True(Shows("BuildUnit_01"));
			Assert.False(Shows("BuildUnit_00"));
			Assert.Equal("Archmage", Text("BuildTittle"));
			Assert.Equal("Lv. 1", Text("BuildLevel"));
			// The progress label reads 10/60 and the bar 0.17, which is 10 divided by 60 to two
			// places.
			Assert.Equal("10/60", Text("CurrentBuild"));
			Assert.True(Shows("m_BuildProgress value=0.17"));
			Assert.True(Shows("Des_01_Number \"60\""));
			Assert.True(Shows("Des_02_Number \"20\""));
			Assert.True(Shows("Des_05 \"10\""));
			Game.Press("StatusManager", "Invoke_CoverOut");
			Assert.False(Shows("Confirm"));
			Game.Press("StatusManager", "Invoke_Build_03");
			Assert.Equal("Conqueror", Text("BuildTittle"));
			// Escape closes the open building card and stays on the status screen rather than
			// going back to the menu.
			Game.Key("escape");
			Assert.False(Shows("Confirm"));
			Assert.True(Shows("StatusGroup"));
		}

		[Fact]
		public void ATypedNameIsKeptAndAnEmptyOneIsNot()
		{
			OpenStatus();
			Game.Type("txtField", "Robin");
			Assert.Equal("Robin", PlayerPrefs.GetString("PlayerName"));
			// An empty name is ignored, and after the restart the text field shows the kept name
			// read from the save.
			Game.Type("txtField", "");
			Assert.Equal("Robin", PlayerPrefs.GetString("PlayerName"));
			Restart();
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Frames(1);
			Assert.True(Shows("txtField \"Robin\""));
		}

		[Fact]
		public void EscapeBringsTheMenuBackAndATouchLeadsOn()
		{
			OpenStatus();
			Game.Key("escape");
			Assert.False(Shows("StatusGroup"));
			Assert.True(Shows("TouchScreen"));
			Game.Tap(480, 320);
			Assert.True(Shows("MainPanel"));
		}
	
		[Fact]
		public void Status2TalentLeavesForTheTalentLevel()
		{
			OpenStatus();
			Game.Press("UIController", "Status2Talent");
			// The loading group shows at once, but the talent level itself arrives only after two
			// more frames.
			Assert.True(Shows("LodingGroup"));
			Game.Frames(2);
			Assert.Equal("Talent", Game.Level);
			Assert.Equal(UI_STATE.UI_TALENT, GameRunningData.m_pIns.m_State);
		}
	}
}

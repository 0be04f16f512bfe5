/*
 * Talent screen tests start from a save past the tutorial and go through the status screen to the
 * talent level. There they press the talent, shop and test buttons by handler name. They check the
 * saved prefs, the shown labels and the shared running data. Several then press TalentPlay and
 * inspect what the battle level built from the new numbers. Store purchases and offer-wall points
 * are answered by the test itself, through calls on the plugin classes.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TalentTests : Stage
	{
		/// <summary>A save past the tutorial with these numbers, and the talent screen opened from the status screen.</summary>
		void OpenTalent(params (string key, int value)[] save)
		{
			StartPastTheTutorial(save);
			GoToTalent();
			// The level is asserted here, so a broken path to the talent screen fails at once
			// rather than in a later check.
			Assert.Equal("Talent", Game.Level);
		}

		[Fact]
		public void TheTalentScreenOpensWithTheNumbersAndItsMusic()
		{
			OpenTalent(("Coins", 700), ("Gems", 4), ("Level", 6));
			Assert.Equal("700", Text("CoinsNumber"));
			Assert.Equal("4", Text("GemsNumber"));
			Assert.Equal("6", Text("LevelNumber"));
			Assert.True(Shows("Table_00"));
			// FindLast takes the newest entry starting with Music, so menu music played earlier
			// into the shared list does not matter.
			Assert.Equal("Music_1", AudioSource.Played.FindLast(n => n.StartsWith("Music")));
		}

		[Fact]
		public void ATalentBoughtWithCoinsMakesTheNextStagesArrowsHitHarder()
		{
			OpenTalent(("Coins", 700));
			Game.Press("TalentManager", "Table_01_PowerShot");
			Assert.False(Shows("CurrentAndNext"));
			Game.Press("TalentManager", "Table_01_Strength");
			Assert.True(Shows("CurrentAndNext"));
			Assert.Equal("500", Text("CostCoinsNumber"));
			// 700 coins less the 500 cost leaves 200, and the spent 500 is also added to
			// MoneyEarned.
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(200, Pref("Coins"));
			Assert.Equal(500, Pref("MoneyEarned"));
			Assert.Equal(2, Pref("Talent_01_Strength_Level"));
			Assert.Equal("200", Text("CoinsNumber"));
			// The attack value 38 is checked on the talent screen and again after the battle level
			// has run frames, so the upgrade carries into the stage.
			int ap = GameRunningData.m_pIns.WeaponAP;
			Assert.Equal("38", ap.ToString());
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
			Game.Frames(3);
			Assert.Equal(38, GameRunningData.m_pIns.WeaponAP);
		}

		[Fact]
		public void AStrikeShotUpgradeIsLoggedAsTheOthersAre()
		{
			OpenTalent(("Coins", 5000), ("Talent_02_Agility_Level", 5));
			System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
			// Engine.Log is wrapped to copy each line into a list while still passing it on, then
			// restored after the two presses.
			System.Action<string> write = Engine.Log;
			Engine.Log = line => { log.Add(line); write(line); };
			Game.Press("TalentManager", "Table_01_StrikeShot");
			Game.Press("TalentManager", "UpgradeButton");
			Engine.Log = write;
			Assert.Equal(1, Pref("Talent_06_StrikeShot_Level"));
			Assert.Contains("Flurry event UpgradeTalent Talent_TalentLv_Stage=StrikeShot_1_1", log);
		}

		[Fact]
		public void TheBashTalentsFirstLevelKnocksBackForATenthOfASecond()
		{
			OpenTalent(("Talent_03_PowerShot_Level", 1));
			// The last argument compares to four decimal places.
			Assert.Equal(0.1f, GameRunningData.m_pIns.JiTuiTime, 4);
		}

		[Fact]
		public void TooFewCoinsAskAndYesOpensTheShop()
		{
			OpenTalent(("Coins", 100));
			Game.Press("TalentManager", "Table_01_Agility");
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(1, Pref("Talent_02_Agility_Level"));
			Assert.True(Shows("ConfrimUI"));
			// While the coin dialog is open, pressing another table keeps the selection, so the
			// title still reads Agility.
			Game.Press("TalentManager", "Table_01_FatalBlow");
			Assert.Equal("Agility", Text("Tittle"));
			Game.Press("TalentManager", "Invoke_No");
			Assert.False(Shows("ConfrimUI"));
			Game.Press("TalentManager", "UpgradeButton");
			// Pressing Upgrade again brings the dialog back, and Yes replaces the talent UI with
			// the shop one frame later.
			Game.Press("TalentManager", "Invoke_Yes");
			Game.Frames(1);
			Assert.True(Shows("ShopUI"));
			Assert.False(Shows("TalentUI"));
		}
	
		[Fact]
		public void AMagicLevelIsBoughtWithGemsEquippedAndUsedByTheBattle()
		{
			// Magic sits on the third tab. The gem count is only checked to have dropped, not by
			// an exact price.
			OpenTalent(("Gems", 50), ("Level", 8));
			Game.Press("TalentManager", "ShowTab_03");
			Game.Press("TalentManager", "Table_03_Ice_01");
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(1, Pref("Talent_14_Ice_01_Level"));
			Assert.True(Pref("Gems") < 50);
			Game.Press("TalentManager", "Invoke_MagicEquip");
			Assert.Equal(0, Pref("CurrentMagicEquip_Ice"));
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.False(GameObject.Find("Skill_02").GetComponent<SkillUI>().Lock.activeSelf);
		}

		[Fact]
		public void ABowUnlockedByThePlayerLevelIsBoughtEquippedAndGivenByTheNextStage()
		{
			// With PlayerLevel 30, bow 02 can be bought for 500 of the 100000 coins; after Equip,
			// the battle level holds a Bow_02 clone.
			OpenTalent(("Coins", 100000), ("PlayerLevel", 30));
			Game.Press("TalentManager", "ShowTab_02");
			Game.Press("TalentManager", "Invoke_Weapon_02");
			Game.Press("TalentManager", "Invoke_BuyWeapon");
			Assert.Equal(1, Pref("Weapon_02_Level"));
			Assert.Equal(100000 - 500, Pref("Coins"));
			Game.Press("TalentManager", "Invoke_Equip");
			Assert.Equal(2, Pref("CurrentEquip"));
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.NotNull(GameObject.Find("Bow_02(Clone)"));
		}

		[Fact]
		public void ABowShowsItsPriceAndATapWhileAskingForCoinsChangesNoChoice()
		{
			OpenTalent(("Coins", 1000), ("PlayerLevel", 30));
			Game.Press("TalentManager", "ShowTab_02");
			Game.Press("TalentManager", "Invoke_Weapon_03");
			// Bow 03 is priced in gems, so its coin label is empty rather than missing.
			Assert.Equal("5", Text("WeaponGemsNumber"));
			Assert.Equal("", Text("WeaponCoinssNumber"));
			Game.Press("TalentManager", "Invoke_Weapon_05");
			// Buying bow 05 with 1000 coins opens the coin dialog. Pressing bow 02 while it is
			// open, then buying after No, leaves bow 02 unbought and the coins at 1000.
			Game.Press("TalentManager", "Invoke_BuyWeapon");
			Assert.True(Shows("ConfrimUI"));
			Game.Press("TalentManager", "Invoke_Weapon_02");
			Game.Press("TalentManager", "Invoke_No");
			Game.Press("TalentManager", "Invoke_BuyWeapon");
			Assert.Equal(0, Pref("Weapon_02_Level"));
			Assert.Equal(1000, Pref("Coins"));
		}

		[Fact]
		public void ALockedBowCannotBeBought()
		{
			OpenTalent(("Coins", 100000), ("PlayerLevel", 1));
			Game.Press("TalentManager", "ShowTab_02");
			Game.Press("TalentManager", "Invoke_Weapon_18");
			Game.Press("TalentManager", "Invoke_BuyWeapon");
			Assert.Equal(0, Pref("Weapon_18_Level"));
			Assert.Equal(100000, Pref("Coins"));
		}

		[Fact]
		public void AGemBowIsBoughtInTheShopAndTooFewGemsLeadToThePacks()
		{
			OpenTalent(("Gems", 150));
			Game.Press("TalentManager", "ShowShop");
			Game.Press("ShopManager", "Invoke_Tab_02");
			Game.Press("ShopManager", "Tab_02_Item_01");
			Game.Wait(0.5f);
			Game.Press("ShopManager", "Invoke_Yes");
			// 150 gems less 100 leaves 50, and the new bow becomes CurrentEquip 19 straight away.
			Assert.Equal(1, Pref("Weapon_97_Level"));
			Assert.Equal(50, Pref("Gems"));
			Assert.Equal(19, Pref("CurrentEquip"));
			Game.Press("ShopManager", "Tab_02_Item_03");
			Game.Wait(0.5f);
			Game.Press("ShopManager", "Invoke_Yes");
			// With 50 gems left the third item is not bought, and the shop switches to ShopTab_00
			// instead.
			Assert.Equal(0, Pref("Weapon_99_Level"));
			Assert.True(Shows("ShopTab_00"));
		}

		[Fact]
		public void APackIsRefusedByTheStoreAndTheShopIsUsableAgain()
		{
			OpenTalent(("Coins", 10));
			Game.Press("TalentManager", "ShowShop");
			Game.Press("ShopManager", "Tab_01_Gold_01");
			Game.Press("ShopManager", "Invoke_Yes");
			// gLoading and the purchasing group stay up until the store answers. Two frames later
			// the refusal clears both and leaves the coins unchanged.
			Assert.True(GameRunningData.m_pIns.gLoading);
			Assert.True(Shows("LoadingGroup_Puchasing"));
			Game.Frames(2);
			Assert.False(GameRunningData.m_pIns.gLoading);
			Assert.False(Shows("LoadingGroup"));
			Assert.Equal(10, Pref("Coins"));
			Game.Press("ShopManager", "Tab_01_Gem_01");
			Game.Press("ShopManager", "Invoke_Yes");
			// AnswerPaid answers for the pack at index 3 of IAP_IDs, and the gems then equal the
			// count at the same index of Purduct_Number.
			IABAndroid.AnswerPaid(StaticData.IAP_IDs[3]);
			Assert.Equal(StaticData.Purduct_Number[3], Pref("Gems"));
			Assert.False(GameRunningData.m_pIns.gLoading);
		}

		[Fact]
		public void TheDailyRewardShowsOnTheFirstVisitOnlyAndGivesThreeGemsOnce()
		{
			OpenTalent(("Gems", 1));
			// An old login date and a cleared bExchange, followed by a reload of the talent
			// screen, make the daily reward due on the next visit.
			PlayerPrefs.SetString("LastLoginDateTime", "01/01/0001");
			SetPref("bExchange", 0);
			Game.Key("escape");
			Game.Frames(3);
			Game.Press("UIController", "Status2Talent");
			Game.Wait(3);
			Assert.True(Shows("DailyGroup"));
			Game.Press("TalentManager", "Invoke_DayliyDone");
			// One gem plus the reward of three gives 4. The second visit neither shows the group
			// nor adds gems.
			Assert.Equal(4, Pref("Gems"));
			Assert.False(Shows("DailyGroup"));
			Game.Key("escape");
			Game.Frames(3);
			Game.Press("UIController", "Status2Talent");
			Game.Wait(3);
			Assert.False(Shows("DailyGroup"));
			Assert.Equal(4, Pref("Gems"));
		}

		[Fact]
		public void OfferWallPointsRaiseTheCoinsAndTheLabels()
		{
			OpenTalent(("Coins", 10));
			Game.Press("UIController", "Invoke_OpenOfferwall");
			Assert.Equal(10, Pref("Coins"));
			// Opening the offer wall adds nothing by itself. The award of 40 points adds 40 coins,
			// is counted in TapjoyEarnedCoins and updates the coin label.
			TapjoyPlugin.AwardPoints(40);
			Assert.Equal(50, Pref("Coins"));
			Assert.Equal(40, Pref("TapjoyEarnedCoins"));
			Assert.Equal("50", Text("CoinsNumber"));
		}

		[Fact]
		public void EscapeLeadsToTheStatusAndBackToMenuThroughLoadingToTheMenu()
		{
			OpenTalent();
			Game.Key("escape");
			Game.Frames(2);
			Assert.Equal("MainMenu", Game.Level);
			Assert.True(Shows("StatusGroup"));
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
			// BackToMenu passes through loading and, four frames later, lands on the touch screen
			// of the main menu.
			Game.Press("TalentManager", "BackToMenu");
			Game.Frames(4);
			Assert.Equal("MainMenu", Game.Level);
			Assert.True(Shows("TouchScreen"));
		}
	
		[Fact]
		public void TheTestButtonsDoWhatTheirCodeSays()
		{
			OpenTalent(("Coins", 10), ("Gems", 1), ("Level", 5), ("PlayerLevel", 3), ("Weapon_97_Level", 1), ("CurrentEquip", 19));
			Game.Press("TalentManager", "GetGem");
			// GetGem adds 10000 gems and 1000000 coins to the saved 1 and 10.
			Assert.Equal(10001, Pref("Gems"));
			Assert.Equal(1000010, Pref("Coins"));
			Assert.Equal("1000010", Text("CoinsNumber"));
			Game.Press("TalentManager", "ResetGemWeapon");
			Assert.Equal(0, Pref("Weapon_97_Level"));
			Assert.Equal(0, Pref("CurrentEquip"));
			// StageAdd takes Level from 5 to 6, two reductions give 4, StageInit resets it to 1,
			// and a reduction at 1 keeps it at 1.
			Game.Press("TalentManager", "StageAdd");
			Assert.Equal("6", Text("LevelNumber"));
			Game.Press("TalentManager", "StageReduce");
			Game.Press("TalentManager", "StageReduce");
			Assert.Equal(4, Pref("Level"));
			Game.Press("TalentManager", "StageInit");
			Assert.Equal(1, Pref("Level"));
			Game.Press("TalentManager", "StageReduce");
			Assert.Equal(1, Pref("Level"));
			Game.Press("TalentManager", "LevelAdd");
			Assert.Equal(4, Pref("PlayerLevel"));
			Game.Press("TalentManager", "LevelReduce");
			Assert.Equal(3, Pref("PlayerLevel"));
			Game.Press("TalentManager", "CD_off");
			Assert.False(GameRunningData.m_pIns.isSkillCD_On);
			Game.Press("TalentManager", "CD_on");
			Assert.True(GameRunningData.m_pIns.isSkillCD_On);
			Game.Press("TalentManager", "Table_01_Strength");
			Game.Press("TalentManager", "UpgradeButton");
			Assert.Equal(2, Pref("Talent_01_Strength_Level"));
			// After ResetTalent, Strength is back at 1, Ice_01 reads 45 and Thunder_03 reads 200.
			Game.Press("TalentManager", "ResetTalent");
			Assert.Equal(1, Pref("Talent_01_Strength_Level"));
			Assert.Equal(45, GameRunningData.m_pIns.Ice_01);
			Assert.Equal(200, GameRunningData.m_pIns.Thunder_03);
			Game.Press("TalentManager", "ResetGold");
			Assert.Equal(150, Pref("Coins"));
			Assert.Equal(2, Pref("Gems"));
			// Two frames after DeleteAllData the game is back on the main menu, with Tutorial at 1
			// again.
			Game.Press("TalentManager", "DeleteAllData");
			Game.Frames(2);
			Assert.Equal(1, Pref("Tutorial"));
			Assert.Equal("MainMenu", Game.Level);
		}
	}
}

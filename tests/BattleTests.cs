/*
 * Plays whole battles through the Stage base class and checks what they leave behind: the level
 * that follows, the result texts, the saved prefs (Level, Coins, Gems, PlayerLevel, CurrentEXP)
 * and the stage's spawn data. The EXP checks tie the stage EXP to kills divided by 4 with integer
 * division. That amount is doubled after a won boss stage and not after a lost one.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleTests : Stage
	{
		[Fact]
		public void ShootingEveryWaveClearsTheStage()
		{
			EnterStage(1);
			Defend(150);
			Assert.Equal("Result", Game.Level);
			int exp = GameRunningData.m_pIns.g_CurrentEXP;
			Game.Frames(4);
			// Four frames into the Result level, the in-memory EXP must have risen by exactly 2
			// for a won first stage.
			Assert.Equal(exp + 2, GameRunningData.m_pIns.g_CurrentEXP);
			Assert.Equal("victory", Text("Result"));
			Assert.Equal(2, Pref("Level"));
			Assert.True(Pref("Coins") > 150);
		}

		[Fact]
		public void WithoutShootingTheFenceFallsAndATouchOpensTheResult()
		{
			EnterStage(1);
			Game.Wait(90);
			Assert.True(Shows("GameOverUI"));
			Assert.Equal(0, Time.timeScale);
			Game.Tap(480, 320);
			Game.Frames(2);
			Assert.Equal("Result", Game.Level);
			Assert.Equal("  defeat", Text("Result"));
			// A lost stage leaves the Level pref at 1, where a win raises it to 2.
			Assert.Equal(1, Pref("Level"));
		}
	
		[Fact]
		public void TheBossWaveFollowsTheLastWaveOfATenthStage()
		{
			EnterStage(10, ("Talent_01_Strength_Level", 12));
			bool bossCame = false;
			// Runs up to 40 rounds of five seconds, stopping once the level leaves Battle. The
			// boss clone counts if it is seen after any round, since it may be gone by the end.
			for (int i = 0; i < 40 && Game.Level == "Battle"; i++)
			{
				Defend(5);
				bossCame |= GameObject.Find("EnemyYuanshirenBoss1(Clone)") != null;
			}
			Assert.True(bossCame, Game.Show());
			Assert.Equal("Result", Game.Level);
			Assert.Equal("victory", Text("Result"));
			Assert.True(Shows("BossIcon"));
			Assert.Equal(11, Pref("Level"));
			Game.Wait(10);
			// A won boss stage doubles the kill EXP after the integer division: 37 kills give 37 /
			// 4 = 9, which is shown and saved as 18.
			Assert.Equal((GameRunningData.m_pIns.m_Killed / 4 * 2).ToString(), Text("StageEXP"));
			Assert.Equal(GameRunningData.m_pIns.m_Killed / 4 * 2, Pref("CurrentEXP"));
		}

		[Fact]
		public void EachKindReachesTheFenceAttacksAndCanBeKilled()
		{
			EnterStage(45, ("Talent_01_Strength_Level", 30));
			System.Collections.Generic.HashSet<string> attacked = new System.Collections.Generic.HashSet<string>();
			System.Collections.Generic.HashSet<string> died = new System.Collections.Generic.HashSet<string>();
			System.Collections.Generic.HashSet<EnemyBase> seen = new System.Collections.Generic.HashSet<EnemyBase>();
			// Runs up to 200 half-second rounds until seven enemy names have died. attacked
			// gathers the names seen attacking or waiting, and died gathers the names whose HP
			// reached zero.
			for (int i = 0; i < 200 && died.Count < 7 && Game.Level == "Battle"; i++)
			{
				Defend(0.5f, e => attacked.Count == 7 || e.GetComponent<EnemyBase>().m_CurrentState != ENEMY_STATE.ENEMY_MOVE, e => died.Contains(e.name));
				foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
				{
					EnemyBase enemy = e.GetComponent<EnemyBase>();
					seen.Add(enemy);
					if (enemy.m_CurrentState == ENEMY_STATE.ENEMY_ATTACK || enemy.m_CurrentState == ENEMY_STATE.ENEMY_WAITING) attacked.Add(e.name);
				}
				foreach (EnemyBase enemy in seen)
					if (enemy && enemy.m_HP <= 0) died.Add(enemy.name);
			}
			Assert.True(attacked.Count == 7, string.Join(",", attacked) + " died " + string.Join(",", died) + " " + Game.Level);
			Assert.True(died.Count == 7, string.Join(",", died) + " " + Game.Level + " " + Text("Result") + string.Join(";", seen.Where(x => x && x.name.Contains("Che")).Select(x => x.m_HP + "@" + x.transform.position + x.m_CurrentState)));
			Assert.True(TheFence.m_HP < TheFence.m_BaseHP);
		}
	
		[Fact]
		public void FromStage33OnlyTheXingXingGroupsAreSmaller()
		{
			EnterStage(45);
			LevelLogicInfo info = (LevelLogicInfo)typeof(EnemyManager).GetField("m_LevelLogicInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(EnemyManager.m_pInstance);
			SpawnInfo[] groups = info.m_SpawnInfo.Where(s => s.m_bSuperWave).ToArray();
			// At stage 45 each super-wave group expects (int)(2.5 + 6.75) = 9 enemies, and type 23
			// expects (int)(9 × 0.6) = 5. Each group may be up to 2 below its figure, and at least
			// one group of another type must be below 9.
			int size = (int)(2.5f + 45 * 0.15f);
			Assert.True(groups.Count(s => s.m_Type == 23) > 1);
			Assert.All(groups, s => Assert.InRange(s.m_EnemyCount - (s.m_Type == 23 ? (int)(size * 0.6f) : size), -2, 0));
			Assert.Contains(groups, s => s.m_Type != 23 && s.m_EnemyCount < size);
		}

		[Fact]
		public void FromStage8TheBaoZiHasTheStageBonusHP()
		{
			EnterStage(8);
			for (int i = 0; i < 60 && GameObject.Find("EnemyBaoZi(Clone)") == null; i++) Game.Wait(1);
			EnemyBase baoZi = GameObject.Find("EnemyBaoZi(Clone)").GetComponent<EnemyBase>();
			// For example, an m_HPAddRate of 3.7 and a BaseHP_BaoZi of 100 would give (int)((3 +
			// 100 + 20) × 0.35) = 43.
			Assert.Equal((int)(((int)baoZi.m_HPAddRate + EnemyData.BaseHP_BaoZi + 20) * 0.35f), baoZi.m_BaseHP);
		}

		[Fact]
		public void AWonStageRewardsCoinsGemsAndEXPAndLevelsThePlayerUp()
		{
			EnterStage(1, ("CurrentEXP", 48));
			int gems = Pref("Gems");
			Defend(150);
			Assert.Equal("Result", Game.Level);
			int coins = Pref("Coins");
			Game.Wait(10);
			Assert.Equal(gems + 2, Pref("Gems"));
			Assert.Equal(coins, Pref("Coins"));
			Assert.Equal(2, Pref("PlayerLevel"));
			Assert.Equal("2", Text("ResultLevel"));
			Assert.Contains("LevelUp", AudioSource.Played);
			// 48 EXP plus kills / 4 passes 50, so one level is gained and 50 is taken off: 12
			// kills leave 48 + 3 − 50 = 1.
			Assert.Equal(48 + GameRunningData.m_pIns.m_Killed / 4 - 50, Pref("CurrentEXP"));
			Assert.True(Shows("TouchToContinue"));
		}

		[Fact]
		public void TheExtraEXPTalentsBonusIsAddedAfterTheBase()
		{
			EnterStage(1, ("Talent_08_ExtraEXP_Level", 19), ("CurrentEXP", 40));
			Defend(150);
			Game.Wait(10);
			// With the ExtraEXP talent the stage EXP reads as base + bonus. The base is still
			// kills / 4, and both parts are saved.
			string[] shown = Text("StageEXP").Split(" + ");
			Assert.Equal(2, shown.Length);
			Assert.Equal(GameRunningData.m_pIns.m_Killed / 4, int.Parse(shown[0]));
			Assert.Equal(2, Pref("PlayerLevel"));
			Assert.Equal(40 + int.Parse(shown[0]) + int.Parse(shown[1]) - 50, Pref("CurrentEXP"));
		}

		[Fact]
		public void ALostEleventhStageGetsNoBossEXP()
		{
			EnterStage(11);
			Defend(20);
			for (int i = 0; i < 40 && !Shows("GameOverUI"); i++) Game.Wait(5);
			Game.Tap(480, 320);
			Game.Wait(10);
			// On a lost eleventh stage the kill EXP is not doubled.
			int exp = GameRunningData.m_pIns.m_Killed / 4;
			Assert.True(exp > 0);
			Assert.Equal("  defeat", Text("Result"));
			Assert.Equal(exp.ToString(), Text("StageEXP"));
			Assert.Equal(exp, Pref("CurrentEXP"));
		}
	}
}

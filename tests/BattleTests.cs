using System.Linq;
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
			Assert.Equal(1, Pref("Level"));
		}
	
		[Fact]
		public void TheBossWaveFollowsTheLastWaveOfATenthStage()
		{
			EnterStage(10, 12);
			bool bossCame = false;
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
		}

		[Fact]
		public void EachKindReachesTheFenceAttacksAndCanBeKilled()
		{
			EnterStage(45, 60);
			System.Collections.Generic.HashSet<string> attacked = new System.Collections.Generic.HashSet<string>();
			System.Collections.Generic.HashSet<string> died = new System.Collections.Generic.HashSet<string>();
			System.Collections.Generic.HashSet<EnemyBase> seen = new System.Collections.Generic.HashSet<EnemyBase>();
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
		public void AWonStageRewardsCoinsGemsAndEXPAndLevelsThePlayerUp()
		{
			EnterStage(1, 1, 48);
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
			Assert.Equal(48 + GameRunningData.m_pIns.m_Killed / 4 - 50, Pref("CurrentEXP"));
			Assert.True(Shows("TouchToContinue"));
		}
	}
}

/*
 * Drives the battle controls as a player would: skill buttons followed by a held touch, the gem,
 * game-speed, option, resume and replay buttons, keys, and the debug panel. Each test reads the
 * outcome from the fence's mana, enemy states and speeds, Time.timeScale, the usage prefs, which
 * objects are shown, or the sounds recorded in AudioSource.Played.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ControlTests : Stage
	{
		/// <summary>
		/// Presses the skill's button, then holds for 0.3 s at the given point offset by (480,
		/// 320), so (0, 0) is held at (480, 320).
		/// </summary>
		void Cast(string skill, float x, float y)
		{
			Game.Press("SkillManager", skill);
			Game.Hold(x + 480, y + 320, 0.3f);
		}

		[Fact]
		public void AFireSpellHurtsTheGroupLowersTheManaAndWaitsForItsCooldown()
		{
			EnterStage(1);
			Game.Wait(14);
			int killed = GameRunningData.m_pIns.m_Killed;
			GameObject target = GameObject.FindGameObjectsWithTag("Enemy")[0];
			Cast("InvokeSkill_01", target.transform.position.x, target.transform.position.y);
			Transform fireBall = GameObject.Find("EffectFireBall(Clone)").transform;
			Vector3 from = fireBall.position;
			Game.Frames(1);
			// The fireball's rotated up axis must lie within one degree of the direction it moved
			// over one frame.
			Assert.InRange(Vector3.Angle(fireBall.rotation * Vector3.up, fireBall.position - from), 0f, 1f);
			Game.Wait(2);
			Assert.True(GameRunningData.m_pIns.m_Killed > killed);
			// The first fire cast costs between 25 and 30 mana.
			Assert.InRange(TheFence.m_MP, TheFence.m_BaseMP - 30, TheFence.m_BaseMP - 25);
			Assert.Equal(1, Pref("FireUsed"));
			int mana = TheFence.m_MP;
			Cast("InvokeSkill_01", 0, 0);
			Game.Wait(0.5f);
			// A second cast half a second later spends no mana, because the skill is still cooling
			// down.
			Assert.True(TheFence.m_MP >= mana);
			Game.Wait(8);
			Assert.Contains("CD", AudioSource.Played);
		}

		[Fact]
		public void WithTooLittleManaNothingIsCast()
		{
			EnterStage(1);
			Game.Wait(3);
			TheFence.m_MP = 10;
			Cast("InvokeSkill_01", 0, 0);
			// With 10 mana, aiming leaves the time scale at 1, adds no FireUsed count and leaves
			// bSpellSkill false.
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, Pref("FireUsed"));
			Assert.True(GameRunningData.m_pIns.bSpellSkill == false);
		}

		[Fact]
		public void AGemRaisesTheManaAndAtFullManaNoneIsSpent()
		{
			EnterStage(1, ("Gems", 3));
			Game.Press("UIController", "Invoke_UseGem");
			// At full mana the gem button spends no gem. From 20 mana it spends one gem, counts it
			// in MeatUsed and leaves the mana above 70.
			Assert.Equal(3, Pref("Gems"));
			TheFence.m_MP = 20;
			Game.Press("UIController", "Invoke_UseGem");
			Assert.Equal(2, Pref("Gems"));
			Assert.Equal(1, Pref("MeatUsed"));
			Assert.True(TheFence.m_MP > 70);
		}

		[Fact]
		public void GameSpeedDoublesAndSwapsItsIcons()
		{
			EnterStage(1);
			Game.Press("BattleUIManager", "Invoke_GameSpeed");
			Assert.Equal(2f, Time.timeScale);
			Assert.True(Shows("GameSpeed_02"));
			Assert.False(Shows("GameSpeed_01"));
			Game.Press("BattleUIManager", "Invoke_GameSpeed");
			Game.Frames(1);
			Assert.Equal(1f, Time.timeScale);
			Game.Frames(450);
			int normal = GameRunningData.m_pIns.g_CurrentWave;
			EnterStage(1);
			Game.Press("BattleUIManager", "Invoke_GameSpeed");
			Game.Frames(450);
			// 450 frames at double speed must reach about twice the wave of 450 normal frames: 5
			// normal waves allow anything from 8 to 12.
			Assert.InRange(GameRunningData.m_pIns.g_CurrentWave, normal * 2 - 2, normal * 2 + 2);
		}

		[Fact]
		public void PauseStopsEverythingAndResumeGoesOn()
		{
			EnterStage(1);
			Game.Wait(5);
			Game.Press("UIController", "Invoke_Option");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Shows("PauseUI"));
			AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
			Assert.False(music.isPlaying);
			float x = GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position.x;
			Game.Frames(30);
			// Paused enemies keep the same x over 30 frames.
			Assert.Equal(x, GameObject.FindGameObjectsWithTag("Enemy")[0].transform.position.x);
			Game.Key("o");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Shows("PauseUI"));
			Assert.True(music.isPlaying);
		}
	
		EnemyBase Walking()
		{
			foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				EnemyBase enemy = e.GetComponent<EnemyBase>();
				// Picks only an enemy that is still walking with x between 0 and 400, and gives
				// null if there is none.
				if (enemy.m_CurrentState == ENEMY_STATE.ENEMY_MOVE && e.transform.position.x > 0 && e.transform.position.x < 400) return enemy;
			}
			return null;
		}

		[Fact]
		public void IceSlowsAndWindStopsTheEnemiesInRangeForTheirTimes()
		{
			EnterStage(35, ("Talent_14_Ice_01_Level", 1), ("CurrentMagicEquip_Ice", 0), ("Talent_17_Thunder_01_Level", 1), ("CurrentMagicEquip_Thunder", 0));
			Game.Wait(12);
			EnemyBase enemy = Walking();
			Cast("InvokeSkill_02", enemy.transform.position.x, enemy.transform.position.y);
			Game.Wait(1);
			Assert.True(enemy.bSlowDown);
			// Ice halves the move speed, which returns to its base value after
			// EnemyData.IceDeltaTime more seconds.
			Assert.Equal(enemy.m_BaseMoveSpeed / 2, enemy.m_MoveSpeed);
			Assert.Equal(1, Pref("IceUsed"));
			Game.Wait(EnemyData.IceDeltaTime);
			Assert.False(enemy.bSlowDown);
			Assert.Equal(enemy.m_BaseMoveSpeed, enemy.m_MoveSpeed);

			enemy = Walking();
			Cast("InvokeSkill_03", enemy.transform.position.x, enemy.transform.position.y);
			Game.Wait(1);
			float x = enemy.transform.position.x;
			Assert.True(enemy.bStun);
			Game.Wait(2);
			// A stunned enemy keeps its x for two seconds and is free again two seconds after
			// that.
			Assert.Equal(x, enemy.transform.position.x);
			Assert.Equal(1, Pref("ThunderUsed"));
			Game.Wait(2);
			Assert.False(enemy.bStun);
		}
	
		[Fact]
		public void ALockedSkillStaysLockedAndAtLevelTwoATapCastsAtOnce()
		{
			EnterStage(1);
			Assert.True(Shows("Lock"));
			Game.Press("SkillManager", "InvokeSkill_02");
			Game.Frames(2);
			Assert.Equal(0, Pref("IceUsed"));
			Assert.Equal(1f, Time.timeScale);
			EnterStage(1, ("Talent_13_Fire_03_Level", 1), ("CurrentMagicEquip_Fire", 2));
			Game.Wait(10);
			// With Talent_13_Fire_03_Level at 1 and CurrentMagicEquip_Fire at 2, one press casts
			// without a held touch. Starting from 200 mana it leaves 80, so that cast costs 120.
			TheFence.m_MP = TheFence.m_BaseMP = 200;
			Game.Press("SkillManager", "InvokeSkill_01");
			Assert.Equal(1, Pref("FireUsed"));
			Assert.Equal(80, TheFence.m_MP);
		}

		[Fact]
		public void TheSkillShadowsFollowTheMana()
		{
			EnterStage(1, ("Gems", 1));
			Game.Wait(10);
			TheFence.m_MP = 50;
			Assert.False(Shows("LowMana"));
			Cast("InvokeSkill_01", 0, 0);
			// Casting from 50 mana brings up the LowMana shadow, and the gem's mana removes it by
			// the next frame.
			Assert.True(Shows("LowMana"));
			Game.Press("UIController", "Invoke_UseGem");
			Game.Frames(1);
			Assert.False(Shows("LowMana"));
		}

		[Fact]
		public void EscapePausesAStageAfterTheFirst()
		{
			EnterStage(1);
			// Escape does nothing on the first stage and pauses the game from the second stage on.
			Game.Key("escape");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Shows("PauseUI"));
			EnterStage(2);
			Game.Key("escape");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Shows("PauseUI"));
			Game.Press("UIController", "Invoke_Resume");
			Game.Frames(1);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void TheDebugPanelShowsTheStageAndTheSpeedKeysWork()
		{
			EnterStage(3);
			Game.Wait(20);
			Assert.Matches(@"^\d+\.\d\d$", Text("TimeNumber"));
			Assert.Matches(@"^\d+ / \d+$", Text("WaveNumber"));
			// The panel's frame rate must read 30 or 31.
			Assert.Matches("^FPS:3[01]$", Text("FPS_Text"));
			Assert.Equal(GameRunningData.m_pIns.WeaponAP.ToString(), Text("APNumber"));
			Assert.Equal("92", Text("HPNumber"));
			Game.Key("3");
			Assert.Equal(3f, Time.timeScale);
			Game.Key("`");
			Assert.Equal(0.5f, Time.timeScale);
			// In each of the thirty rounds, 2 must set double speed again after the backtick has
			// set 0.5.
			for (int i = 0; i < 30; i++)
			{
				Game.Key("2");
				Assert.Equal(2f, Time.timeScale);
				Game.Key("`");
			}
		}

		[Fact]
		public void ABossAttackShakesTheCamera()
		{
			EnterStage(10, ("Talent_01_Strength_Level", 12));
			Animation shake = GameObject.Find("MainCamera").GetComponent<Animation>();
			for (int i = 0; i < 60 && GameObject.Find("EnemyYuanshirenBoss1(Clone)") == null; i++)
				Defend(5);
			EnemyBase boss = GameObject.Find("EnemyYuanshirenBoss1(Clone)").GetComponent<EnemyBase>();
			// Stopping the shake first means it can only be playing again because of a later boss
			// attack, which is waited for up to 30 s.
			shake.Stop();
			for (int i = 0; i < 60 && !shake.isPlaying; i++) Game.Wait(0.5f);
			Assert.True(shake.isPlaying);
			Assert.Equal(WrapMode.Once, shake.wrapMode);
			Assert.Contains("BossYuanShiRenAttack", AudioSource.Played);
		}
	
		[Fact]
		public void ReplayAddsTheKillsAndOpensTheTalentScreen()
		{
			EnterStage(1);
			Defend(20);
			int killed = GameRunningData.m_pIns.m_Killed;
			Assert.True(killed > 0);
			Game.Press("UIController", "Invoke_Option");
			Game.Press("UIController", "Invoke_Replay");
			Game.Frames(2);
			Assert.Equal("Talent", Game.Level);
			// Replay from the pause menu loads Talent and saves this stage's kills as
			// MonsterKilled.
			Assert.Equal(killed, Pref("MonsterKilled"));
		}
	}
}

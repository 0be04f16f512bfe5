using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class BattleTests : Play
	{
		/// <summary>A save past the tutorial at the given stage, and the stage entered.</summary>
		protected void EnterStage(int level)
		{
			Start();
			SetPref("Tutorial", 0);
			SetPref("Level", level);
			Game.Frames(1);
			Restart();
			Game.Press("UIController", "TalentPlay");
			Game.Frames(2);
			Assert.Equal("Battle", Game.Level);
		}

		/// <summary>The player holds a finger on the nearest enemy, again and again.</summary>
		protected void Defend(float seconds)
		{
			for (float t = 0; t < seconds && Game.Level == "Battle"; t += 0.5f)
			{
				GameObject target = GameObject.FindGameObjectsWithTag("Enemy")
					.Where(e => e.transform.position.x > -300 && e.transform.position.x < 480)
					.OrderBy(e => e.transform.position.x).FirstOrDefault();
				if (target == null) { Game.Wait(0.5f); continue; }
				Vector3 p = target.transform.position;
				Game.Hold(p.x + 480 - 20, p.y + 320, 0.5f);
			}
		}

		protected static Fence TheFence { get { return GameObject.Find("Fence").GetComponent<Fence>(); } }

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
	}
}

// Drives the game through the start, as a player does, with a save of its own.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test gets a new instance, so every test has its own save file, deleted in Dispose.
	/// PlayerPrefs, the engine counters and the scene are shared statics, so the assembly runs its
	/// tests one at a time.
	/// </summary>
	public abstract class Play : IDisposable
	{
		/// <summary>
		/// A fresh GUID per instance keeps the save files of different tests apart, even when a run
		/// is cut short.
		/// </summary>
		readonly string m_Save = Path.Combine(Path.GetTempPath(), "bow-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		protected GameHost Game;

		protected GameHost Start(int seed = 1)
		{
			// Every start builds a new host on the same save path. That is how Restart sees the
			// values written before it.
			Game = new GameHost(m_Save, seed);
			return Game;
		}

		/// <summary>A new start on the same save.</summary>
		protected GameHost Restart() { return Start(); }

		/// <summary>The save as a player past the tutorial leaves it, with these numbers, and a new start on it.</summary>
		protected void StartPastTheTutorial(params (string key, int value)[] save)
		{
			// Starts the game only when none is running. A second call in the same test rewrites
			// the save of the running game.
			if (Game == null) Start();
			// Marks every teaching step as done and the tutorial as over, so menus and the talent
			// screen open without tutorial dialogs.
			foreach (string key in new[] { "TeachTalent", "TeachMagic", "TeachWeapon", "bExchange" }) SetPref(key, 1);
			SetPref("Tutorial", 0);
			// A login time of now keeps the daily reward from showing. The daily reward test sets
			// an old date to get it.
			PlayerPrefs.SetString("LastLoginDateTime", DateTime.Now.ToString());
			// The caller's values are set after the defaults above, so they override them.
			foreach ((string key, int value) in save) SetPref(key, value);
			// One frame passes before the restart. The first menu test checks that a value set
			// this way survives the restart.
			Game.Frames(1);
			Restart();
		}

		/// <summary>From the menu through the status screen to the talent screen.</summary>
		protected void GoToTalent()
		{
			Game.Tap(480, 320);
			Game.Press("MenuManager", "Invoke_Start");
			Game.Press("UIController", "Status2Talent");
			Game.Frames(3);
		}

		protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

		protected static void SetPref(string key, int value) { PlayerPrefs.SetInt(key, value); }

		/// <summary>
		/// The whole line must match, apart from leading spaces, so "m_EXP value=0.2" does not
		/// match "m_EXP value=0.25". Escape makes dots and quotes literal.
		/// </summary>
		protected bool Shows(string line) { return Regex.IsMatch(Game.Show(), "^ *" + Regex.Escape(line) + "$", RegexOptions.Multiline); }

		protected static string Text(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			return go == null ? null : go.GetComponent<SpriteText>().Text;
		}

		public void Dispose()
		{
			// Fails the test if the engine recorded any exception during it, even when every
			// assert passed.
			Assert.Equal(0, Engine.ExceptionCount);
			File.Delete(m_Save);
		}
	}

	/// <summary>A player in a stage.</summary>
	public abstract class Stage : Play
	{
		/// <summary>A save past the tutorial at the given stage, with these numbers, and the stage entered from the talent screen.</summary>
		protected void EnterStage(int level, params (string key, int value)[] save)
		{
			// "Level" goes first, so a "Level" in the caller's save still wins.
			StartPastTheTutorial(save.Prepend(("Level", level)).ToArray());
			GoToTalent();
			Game.Press("UIController", "TalentPlay");
			Game.Frames(3);
			Assert.Equal("Battle", Game.Level);
		}

		/// <summary>The player holds a finger on the nearest enemy, again and again.</summary>
		protected void Defend(float seconds, System.Func<GameObject, bool> aimAt = null, System.Func<GameObject, bool> later = null)
		{
			// Works in half-second turns and stops as soon as the battle level is left, for
			// example on a win or a loss.
			for (float t = 0; t < seconds && Game.Level == "Battle"; t += 0.5f)
			{
				// Only enemies with x between -300 and 480 count. Ordering by the bool puts those
				// matching "later" last (false sorts first), then the smallest x first.
				GameObject target = GameObject.FindGameObjectsWithTag("Enemy")
					.Where(e => e.transform.position.x > -300 && e.transform.position.x < 480 && (aimAt == null || aimAt(e)))
					.OrderBy(e => later != null && later(e)).ThenBy(e => e.transform.position.x).FirstOrDefault();
				// With no target the half second still passes, so the loop always ends within its
				// time.
				if (target == null) { Game.Wait(0.5f); continue; }
				Vector3 p = target.transform.position;
				// Maps the world position to a touch point. An enemy at (100, 0) is held at (560,
				// 320), 20 to the left of a plain +480 offset.
				Game.Hold(p.x + 480 - 20, p.y + 320, 0.5f);
			}
		}

		protected static Fence TheFence { get { return GameObject.Find("Fence").GetComponent<Fence>(); } }

	}
}

// Drives the game through the start, as a player does, with a save of its own.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class Play : IDisposable
	{
		readonly string m_Save = Path.Combine(Path.GetTempPath(), "bow-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		protected GameHost Game;

		protected GameHost Start(int seed = 1)
		{
			Game = new GameHost(m_Save, seed);
			return Game;
		}

		/// <summary>A new start on the same save.</summary>
		protected GameHost Restart() { return Start(); }

		protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }

		protected static void SetPref(string key, int value) { PlayerPrefs.SetInt(key, value); }

		protected bool Shows(string line) { return Regex.IsMatch(Game.Show(), "^ *" + Regex.Escape(line) + "$", RegexOptions.Multiline); }

		protected static string Text(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			return go == null ? null : go.GetComponent<SpriteText>().Text;
		}

		public void Dispose()
		{
			Assert.Equal(0, Engine.ExceptionCount);
			File.Delete(m_Save);
		}
	}
}

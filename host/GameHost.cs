// The start: plays Unity's part. It registers the levels, loads the boot level, runs frames of a fixed
// length and carries out the player's commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using EasyMotion2D;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Drives the engine for one run, in the order the constructor needs: reset, open the prefs
	/// file, seed Random, register every level builder, then load "boot". Every command after that
	/// moves the game forward only through Engine.Step.
	/// </summary>
	public class GameHost
	{
		public GameHost(string saveFile, int seed)
		{
			Engine.Reset();
			PlayerPrefs.Open(saveFile);
			// Seeding before any level is built means the same seed gives the same sequence of
			// Random values.
			UnityEngine.Random.seed = seed;
			Engine.RegisterLevel("boot", Boot.Build);
			Engine.RegisterLevel("MainMenu", MainMenuLevel.Build);
			Engine.RegisterLevel("Battle", BattleLevel.Build);
			Engine.RegisterLevel("Result", ResultLevel.Build);
			Engine.RegisterLevel("Talent", TalentLevel.Build);
			// "Loading" has no class of its own; its builder sits in TalentLevel.
			Engine.RegisterLevel("Loading", TalentLevel.BuildLoading);
			Engine.LoadLevel("boot");
			// Steps twice before returning, so the first command sees the boot level after two
			// frames.
			Frames(2);
		}

		/// <summary>
		/// Reads Application.loadedLevelName, so this is the level current after the last frame
		/// that was stepped.
		/// </summary>
		public string Level { get { return Application.loadedLevelName; } }

		public void Frames(int count)
		{
			for (int i = 0; i < count; i++) Engine.Step();
		}

		/// <summary>Runs S seconds of game time (real time where the game is paused).</summary>
		public void Wait(float seconds) { RunFor(seconds, null); }

		/// <summary>
		/// Stops when game time reaches the end, or, while timeScale is 0 and Time.time cannot
		/// advance, when real time does. Example: Wait(2) at Time.time 10 with the game paused
		/// keeps stepping until realtimeSinceStartup has moved 2 seconds; at timeScale 0.5 only the
		/// 2 seconds of game time count.
		/// </summary>
		static void RunFor(float seconds, Action beforeFrame)
		{
			float end = Time.time + seconds;
			float realEnd = Time.realtimeSinceStartup + seconds;
			while (Time.time < end && (Time.timeScale > 0 || Time.realtimeSinceStartup < realEnd))
			{
				// The callback runs before each step, so Hold can set input again for every frame
				// of the wait.
				if (beforeFrame != null) beforeFrame();
				Engine.Step();
			}
		}

		/// <summary>
		/// Sets a touch at (x, y) and steps, then sets the release at the same point and steps
		/// again, so one tap costs two frames.
		/// </summary>
		public void Tap(float x, float y)
		{
			Engine.SetInput(true, true, false, new Vector3(x, y, 0), null);
			Engine.Step();
			Engine.SetInput(false, false, true, new Vector3(x, y, 0), null);
			Engine.Step();
		}

		/// <summary>
		/// The first and last calls match Tap. Between them, every frame of the wait re-sets a held
		/// touch at the same point, so the whole hold lasts the given seconds plus two frames.
		/// </summary>
		public void Hold(float x, float y, float seconds)
		{
			Vector3 at = new Vector3(x, y, 0);
			Engine.SetInput(true, true, false, at, null);
			Engine.Step();
			RunFor(seconds, () => Engine.SetInput(true, false, false, at, null));
			Engine.SetInput(false, false, true, at, null);
			Engine.Step();
		}

		public void Key(string key)
		{
			// Passes the current Input.mousePosition so that the key frame leaves the pointer
			// where it is.
			Engine.SetInput(false, false, false, Input.mousePosition, key);
			Engine.Step();
		}

		/// <summary>What a UI button does the moment the finger touches it: the method on the scripts of the
		/// active object of that name. The frames run with the next command.</summary>
		public void Press(string objectName, string method, string arg = null)
		{
			GameObject go = GameObject.Find(objectName);
			// GameObject.Find returns only active objects, so a hidden button is reported here and
			// no message is sent.
			if (go == null) { Engine.Log("press: no active object " + objectName); return; }
			// The argument is tried as an int first, then as a float, then sent as a string: "3"
			// sends int 3, "0.5" sends float 0.5, and "abc" sends "abc". The float is parsed in
			// the invariant culture, so it needs a dot.
			if (arg == null) go.SendMessage(method);
			else if (int.TryParse(arg, out int i)) go.SendMessage(method, i);
			else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) go.SendMessage(method, f);
			else go.SendMessage(method, arg);
		}

		public void Type(string objectName, string text)
		{
			GameObject go = GameObject.Find(objectName);
			UITextField field = go == null ? null : go.GetComponent<UITextField>();
			// The text field must be on an active object; otherwise only a log line is written and
			// no frame runs.
			if (field == null) { Engine.Log("type: no active text field " + objectName); return; }
			field.Commit(text);
			Engine.Step();
		}

		public string Show()
		{
			StringBuilder sb = new StringBuilder();
			// The speed is shown only when it is not 1, for example "level Battle  (speed 0.5)".
			sb.AppendLine("level " + Level + (Time.timeScale == 1 ? "" : "  (speed " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture) + ")"));
			Dictionary<string, int> pooled = new Dictionary<string, int>();
			// Only root objects that Engine.IsKept rejects are walked. Children are reached
			// through ShowTree.
			foreach (GameObject go in Engine.Objects)
				if (go.transform.parent == null && !Engine.IsKept(go)) ShowTree(go, 0, sb, pooled);
			// Tallies of pooled clones come after the tree, one line each, such as "Arrow(Clone)
			// x3".
			foreach (KeyValuePair<string, int> kv in pooled) sb.AppendLine(kv.Key + " x" + kv.Value);
			return sb.ToString();
		}

		static void ShowTree(GameObject go, int depth, StringBuilder sb, Dictionary<string, int> pooled)
		{
			// An inactive object hides its whole subtree.
			if (!go.activeSelf) return;
			// Clones are counted rather than listed, and their children are not visited. Enemy
			// clones are the exception and print with their position and hp.
			if (go.name.EndsWith("(Clone)") && go.tag != "Enemy")
			{
				pooled[go.name] = pooled.TryGetValue(go.name, out int n) ? n + 1 : 1;
				return;
			}
			sb.Append(new string(' ', depth * 2)).Append(go.name).Append(Describe(go)).AppendLine();
			for (int i = 0; i < go.transform.childCount; i++) ShowTree(go.transform.GetChild(i).gameObject, depth + 1, sb, pooled);
		}

		static string Describe(GameObject go)
		{
			string s = "";
			foreach (SpriteText t in go.GetComponents<SpriteText>()) s += " \"" + t.Text + "\"";
			foreach (BitmapFontTextRenderer t in go.GetComponents<BitmapFontTextRenderer>()) s += " \"" + t.text + "\"";
			foreach (AutoSpriteControlBase c in go.GetComponents<AutoSpriteControlBase>())
			{
				// Bars and sliders are checked before Text, so they show their value instead of
				// their label.
				if (c is UIProgressBar bar) s += " value=" + F(bar.Value);
				else if (c is UISlider slider) s += " value=" + F(slider.Value);
				else if (c.Text != "") s += " \"" + c.Text + "\"";
			}
			if (go.tag == "Enemy")
			{
				Vector3 p = go.transform.position;
				s += " at " + F(p.x) + "," + F(p.y);
				EnemyBase enemy = go.GetComponent<EnemyBase>();
				if (enemy != null) s += " hp=" + enemy.m_HP;
			}
			return s;
		}

		/// <summary>
		/// Keeps at most two decimals and drops trailing zeros: 2.0 gives "2" and 0.333 gives
		/// "0.33".
		/// </summary>
		static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

		public string Prefs()
		{
			StringBuilder sb = new StringBuilder();
			// One "key value" line per pref, in the order PlayerPrefs.All yields them.
			foreach (KeyValuePair<string, string> kv in PlayerPrefs.All) sb.AppendLine(kv.Key + " " + kv.Value);
			return sb.ToString();
		}
	}
}

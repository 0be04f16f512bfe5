// Stand-in for the Unity engine: Input, Time, Screen, Random and Debug. The start sets the input for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		internal static bool s_Held, s_Down, s_Up;
		internal static Vector3 s_Position;
		internal static readonly HashSet<string> s_Keys = new HashSet<string>();

		public static bool multiTouchEnabled;

		public static Vector3 mousePosition { get { return s_Position; } }

		public static Touch[] touches
		{
			get { return s_Held || s_Up ? new[] { new Touch { position = s_Position } } : new Touch[0]; }
		}

		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && s_Down; }

		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

		/// <summary>
		/// Keys stay set only for the frame they were given in, so GetKey acts like GetKeyDown; in
		/// Unity, GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(string name) { return s_Keys.Contains(name); }

		public static bool GetKeyDown(string name) { return s_Keys.Contains(name); }

		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key.ToString().ToLowerInvariant()); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 0 gives the same numbers on every run, unlike Unity's random starting
		/// seed.
		/// </summary>
		static System.Random s_Random = new System.Random(0);

		public static int seed { set { s_Random = new System.Random(value); } }

		public static float value { get { return (float)s_Random.NextDouble(); } }

		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(Convert.ToString(message)); }

		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }

		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}
}

// Stand-in for the Unity editor's scenes: helpers that build a level's objects in code, the way the
// scene file would hold them (objects, components, the fields set in the inspector, blank art).
using System;
using System.Collections.Generic;
using System.Reflection;
using EasyMotion2D;
using UnityEngine;

namespace Host
{
	static class Scene
	{
		public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			if (tag != null) go.tag = tag;
			go.SetActive(active);
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		/// <summary>A new object that carries one script.</summary>
		public static T Script<T>(string name, GameObject parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		public static GameObject[] Objs(string prefix, int count, GameObject parent)
		{
			GameObject[] list = new GameObject[count];
			for (int i = 0; i < count; i++) list[i] = Obj(prefix + "_" + i.ToString("00"), parent);
			return list;
		}

		/// <summary>Fills each public object or component field still empty with a new object named
		/// after the field, under the given parent (the script's own object by default).</summary>
		public static void Wire(Component script, GameObject parent = null)
		{
			parent = parent ?? script.gameObject;
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				bool component = typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType != typeof(Transform);
				if ((f.FieldType == typeof(GameObject) || component) && !(UnityEngine.Object)f.GetValue(script)) New(script, f, parent);
			}
		}

		/// <summary>Fills the named fields the way Wire does, under the given parent.</summary>
		public static void WireFields(Component script, GameObject parent, params string[] fields)
		{
			foreach (string field in fields) New(script, script.GetType().GetField(field), parent);
		}

		static void New(Component script, FieldInfo f, GameObject parent)
		{
			GameObject go = Obj(f.Name, parent);
			f.SetValue(script, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
		}

		/// <summary>A blank animation clip: its length and the events its code waits for.</summary>
		public static SpriteAnimationClip Clip(string name, float length, bool loop, params (float time, string evt)[] events)
		{
			SpriteAnimationClip clip = new SpriteAnimationClip { name = name, length = length, loop = loop };
			foreach ((float time, string evt) e in events)
				clip.events.Add(new SpriteAnimationEvent { time = e.time, stringParameter = e.evt });
			return clip;
		}

		public static AudioClip Sound(string name, float length)
		{
			return new AudioClip { name = name, length = length };
		}

		public static T[] Array<T>(int count, Func<int, T> make)
		{
			T[] list = new T[count];
			for (int i = 0; i < count; i++) list[i] = make(i);
			return list;
		}
	}
}

// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool IsDead { get { return m_Destroyed || gameObject == null || gameObject.m_Destroyed; } }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public Animation animation { get { return gameObject.animation; } }

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
	}

	public class Transform : Component
	{
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_Local;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// World position is the parent's position plus the local offset, and rotation is a
			// separate field of its own; Unity applies the parent's rotation and scale to both.
			get { return m_Parent == null ? m_Local : m_Parent.position + m_Local; }
			set { m_Local = m_Parent == null ? value : value - m_Parent.position; }
		}

		public Vector3 localPosition { get { return m_Local; } set { m_Local = value; } }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = p;
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>
		/// Searches direct children by exact name only; Unity's Find also follows paths joined by
		/// slashes.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in m_Children)
				if (child.name == name) return child;
			return null;
		}

		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}

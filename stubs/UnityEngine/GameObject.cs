// Stand-in for the Unity engine: GameObject with its name, tag, active flag, components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool m_ActiveSelf = true;
		internal bool m_IsPrefab;
		internal bool m_Kept;
		internal readonly List<Component> m_Components = new List<Component>();
		readonly Transform m_Transform;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when a tag is not defined in the
		/// project, and its tag searches below do the same.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.gameObject = this;
			m_Components.Add(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			if (value) Engine.Activated(this);
		}

		public void SetActiveRecursively(bool state)
		{
			m_ActiveSelf = state;
			foreach (Transform child in m_Transform.m_Children)
				child.gameObject.SetActiveRecursively(state);
			if (state) Engine.Activated(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			m_Components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
				if (c is T t && !c.m_Destroyed) found.Add(t);
			return found.ToArray();
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.m_Destroyed) return c;
			return null;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }

		/// <summary>
		/// Matches the whole name only, while Unity's Find also takes a path, such as a parent and
		/// child joined by a slash.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Live())
				if (go.name == name) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.Live())
				if (go.tag == tag) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.Live())
				if (go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}

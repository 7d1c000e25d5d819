// Stand-in for the game engine's object model: game objects holding components, run by EngineHost's frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Base of everything the engine names.
	public class Object
	{
		string object_name = "";

		public virtual string name
		{
			get { return object_name; }
			set { object_name = value ?? ""; }
		}
	}

	// A thing in the world: a name, a transform and the components added to it.
	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		readonly Transform object_transform;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			object_transform = new Transform();
			Attach(object_transform);
		}

		public Transform transform
		{
			get { return object_transform; }
		}

		// Render layer number (0..31).
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return active; }
		}

		// Adds a new component; its Awake runs at once when the object is active.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			EngineHost.Register(c);
			EngineHost.AwakeIfNeeded(c);
			return c;
		}

		// First component of type T (or derived from it), null when there is none.
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null)
					return t;
			}
			return null;
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}
	}

	// A part of a game object.
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner == null ? null : owner.transform; }
		}

		// The renderer on the same object (null when it has none).
		public Renderer renderer
		{
			get { return owner == null ? null : owner.GetComponent<Renderer>(); }
		}

		// A component shares its object's name.
		public override string name
		{
			get { return owner == null ? base.name : owner.name; }
			set
			{
				if (owner == null)
					base.name = value;
				else
					owner.name = value;
			}
		}
	}

	// A component that can be switched off.
	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	// Base of script components: Awake, Start, Update and LateUpdate are found by name and run by EngineHost.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	// Place and size of a game object (no rotation or parenting here).
	public sealed class Transform : Component
	{
		internal Transform()
		{
		}

		public Vector3 position { get; set; } = Vector3.zero;
		public Vector3 localScale { get; set; } = Vector3.one;
	}
}

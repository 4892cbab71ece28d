// Stand-in for the Unity engine (not the engine): its object model, Object, GameObject,
// Component, Behaviour, MonoBehaviour and Transform, with only what the game's scripts call.
// EngineHost runs the scripts on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) {
			if (o is GameObject g) {
				EngineHost.scene.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		// A live copy in the scene, with components of the same types; their Awake runs.
		public static Object Instantiate(Object original) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = source.transform.position;
			foreach (Component c in source.components) copy.AddComponent(c.GetType());
			return copy;
		}

		public static void DontDestroyOnLoad(Object o) => EngineHost.kept.Add(o as GameObject ?? ((Component)o).gameObject);
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public GameObject(string name) : this(name, true) { }

		// A prefab, loaded by Resources, is not in the scene.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform.gameObject = this;
			if (inScene) EngineHost.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Awake();
			return c;
		}

		// Awake runs once, when a component is on an active object of the scene.
		void Awake() {
			if (!activeSelf || !EngineHost.scene.Contains(this)) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
				b.awoken = true;
				EngineHost.Call(b, "Awake");
			}
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) {
			activeSelf = value;
			Awake();
		}

		public void SendMessage(string methodName) => Send(methodName, null);

		internal void Send(string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) EngineHost.Call(b, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag) => EngineHost.scene.Find(g => g.activeSelf && g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// The first step runs now, the rest each frame after Update (see EngineHost).
		public void StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
	}

	// No parents here, so local and world values are the same.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Vector3 euler;

		public Vector3 localPosition { get => position; set => position = value; }

		// Read back in 0..360, as Unity gives it.
		public Vector3 localEulerAngles {
			get => euler;
			set => euler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
		}

		// The scripts turn about z alone.
		public Quaternion localRotation => new Quaternion(0, 0, MathF.Sin(euler.z / Mathf.Rad2Deg / 2), MathF.Cos(euler.z / Mathf.Rad2Deg / 2));
	}
}

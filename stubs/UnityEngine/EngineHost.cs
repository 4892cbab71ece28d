// Host side of the Unity stand-in, used only by the example and the tests: it holds the scene,
// feeds input and runs frames in Unity's order. Its state is static; Reset clears it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		public const float FixedStep = 0.02f;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<Renderer> visible = new HashSet<Renderer>();
		static int frames;

		public static void Reset() {
			kept.Clear();
			Application.LoadLevel(null);
			routines.Clear();
			visible.Clear();
			Physics.touching.Clear();
			PlayerPrefs.values.Clear();
			Input.touches.Clear();
			Input.mouseButtonDown = false;
			Time.time = frames = 0;
		}

		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseButtonDown = true;
		}

		public static void Touch(float x, float y, TouchPhase phase) => Input.touches.Add(new Touch { position = new Vector2(x, y), phase = phase });

		public static void Step(int count = 1) {
			for (int i = 0; i < count; i++) {
				Time.time = ++frames * FixedStep;
				Run("Start");
				Run("FixedUpdate");
				Physics.Simulate(FixedStep);
				Run("Update");
				Run("LateUpdate");
				foreach (Routine r in routines.ToList())
					if (!r.owner || !r.owner.gameObject.activeSelf) routines.Remove(r);
					else if (Time.time >= r.resume) Advance(r);
				CheckVisibility();
				Input.touches.Clear();
				Input.mouseButtonDown = false;
			}
		}

		internal static List<T> All<T>() where T : Component => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

		// Only enabled behaviours of active objects run; Start once, before all else.
		static void Run(string method) {
			foreach (MonoBehaviour b in All<MonoBehaviour>())
				if (b && b.enabled && b.gameObject.activeSelf && b.started == (method != "Start")) {
					b.started = true;
					Call(b, method);
				}
		}

		// Found by name whatever its access, as Unity does.
		internal static void Call(MonoBehaviour target, string method, object value = null) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length > 0 ? new[] { value } : null, null);
		}

		class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal float resume;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r) {
			if (!r.body.MoveNext()) routines.Remove(r);
			else r.resume = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		// OnBecameInvisible goes to an object whose renderer no camera sees any more.
		static void CheckVisibility() {
			List<Camera> cameras = All<Camera>().Where(c => c.enabled).ToList();
			var now = All<Renderer>().Where(r => r.enabled && cameras.Any(c => c.Sees(r.transform))).ToHashSet();
			foreach (Renderer r in visible.Except(now)) if (r) r.gameObject.Send("OnBecameInvisible", null);
			visible = now;
		}
	}
}

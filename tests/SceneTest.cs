using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene on an 800x480 screen.
public abstract class SceneTest {
	protected SceneTest() {
		EngineHost.Reset();
		Screen.SetResolution(800, 480, true);
	}

	protected static Transform Point(string name, float x = 0, float y = 0) {
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, 0);
		return t;
	}

	protected static T Add<T>(string name, float x = 0, float y = 0, float size = 1) where T : Component {
		Transform t = Point(name, x, y);
		t.localScale = new Vector3(size, size, 1);
		return t.gameObject.AddComponent<T>();
	}

	protected static GameObject Hidden(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}
}

// Stand-in for the Unity engine (not the engine): camera, renderers and sound, with nothing
// drawn or heard.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		float halfWidth => orthographicSize * Screen.width / Screen.height;

		// Orthographic, looking along +z.
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 offset = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * orthographicSize, 0);
			return new Ray(transform.position + offset, new Vector3(0, 0, 1));
		}

		// Whether an object, sized by its scale, lies in the view.
		internal bool Sees(Transform t) {
			Vector3 d = t.position - transform.position;
			return Mathf.Abs(d.x) < halfWidth + Mathf.Abs(t.localScale.x) / 2
				&& Mathf.Abs(d.y) < orthographicSize + Mathf.Abs(t.localScale.y) / 2;
		}
	}

	public class Renderer : Behaviour { }

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}

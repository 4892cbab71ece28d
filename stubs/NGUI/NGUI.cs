// Stand-in for the NGUI plug-in: a small working replacement of the widgets and tools that the
// game's scripts call.
using UnityEngine;

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) => go.SetActive(state);

	// Both ends are included.
	public static int RandomRange(int min, int max) => Random.Range(min, max + 1);
}

public class UIButton : MonoBehaviour {
	// The tint shown: the normal colour when true, the disabled one when false.
	public bool tintEnabled = true;

	public void UpdateColor(bool shouldBeEnabled, bool immediate) => tintEnabled = shouldBeEnabled;
}

public class UILabel : MonoBehaviour {
	public string text;
}

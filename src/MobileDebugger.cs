using UnityEngine;

/// <summary>
/// Debug output for the device; writes to the log.
/// </summary>
public class MobileDebugger : MonoBehaviour {

	public static MobileDebugger Instance;

	void Awake() {
		Instance = this;
	}

	public void debug(string text) {
		Debug.Log(text);
	}
}

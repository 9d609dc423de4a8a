// Stand-in for the iTween tweening library (not iTween's code): MoveTo, ScaleTo, PunchScale, Stop and the
// camera fade overlay. Each running tween is an iTween component on the tweened object; it runs in game time
// (Time.deltaTime), every ease is linear, and at the end its oncomplete is sent as a message to
// oncompletetarget, or else to the tweened object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	const string cameraFadeName = "iTween Camera Fade";

	// "move", "scale", "punchscale" or "camerafade".
	public string type;
	// On the camera fade overlay: its current amount (0 clear, 1 covered).
	public float amount;

	bool running;
	float time;
	float elapsed;
	bool islocal;
	Vector3 from;
	Vector3 to;
	float fromAmount;
	float toAmount;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = start(target, "move", args);
		Vector3 current = tween.islocal ? target.transform.localPosition : target.transform.position;
		tween.from = current;
		tween.to = current;
		if (args.Contains("position")) {
			tween.to = (Vector3)args["position"];
		}
		else {
			if (args.Contains("x")) tween.to.x = floatArg(args, "x", 0f);
			if (args.Contains("y")) tween.to.y = floatArg(args, "y", 0f);
			if (args.Contains("z")) tween.to.z = floatArg(args, "z", 0f);
		}
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = start(target, "scale", args);
		tween.from = target.transform.localScale;
		tween.to = args.Contains("scale") ? (Vector3)args["scale"] : tween.from;
	}

	// A pulse out by amount and back to the start scale.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		iTween tween = start(target, "punchscale", args);
		tween.from = target.transform.localScale;
		tween.to = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
	}

	// The target's tweens end without their oncomplete.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in tweensOn(target)) {
			tween.stop();
		}
	}

	// The fade overlay, at amount 0 when it is new; an existing one is reused.
	public static GameObject CameraFadeAdd(Texture2D texture, int depth)
	{
		GameObject overlay = GameObject.Find(cameraFadeName);
		if (overlay != null) {
			return overlay;
		}
		overlay = new GameObject(cameraFadeName);
		iTween fade = overlay.AddComponent<iTween>();
		fade.type = "camerafade";
		fade.amount = 0f;
		return overlay;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		GameObject overlay = GameObject.Find(cameraFadeName);
		if (overlay == null) {
			Debug.LogWarning("iTween: CameraFadeTo without a camera fade overlay (call CameraFadeAdd first)");
			return;
		}
		iTween fade = overlay.GetComponent<iTween>();
		fade.setUp(args);
		fade.elapsed = 0f;
		fade.fromAmount = fade.amount;
		fade.toAmount = floatArg(args, "amount", fade.amount);
		fade.running = true;
	}

	public static void CameraFadeDestroy()
	{
		GameObject overlay = GameObject.Find(cameraFadeName);
		if (overlay != null) {
			Destroy(overlay);
		}
	}

	// Adds a tween of that kind to target, ending the older one of the same kind.
	static iTween start(GameObject target, string type, Hashtable args)
	{
		foreach (iTween old in tweensOn(target)) {
			if (old.type == type) {
				old.stop();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.setUp(args);
		tween.running = true;
		return tween;
	}

	static System.Collections.Generic.List<iTween> tweensOn(GameObject target)
	{
		System.Collections.Generic.List<iTween> tweens = new System.Collections.Generic.List<iTween>();
		foreach (Component c in target.components) {
			iTween tween = c as iTween;
			if (tween != null && tween.running) {
				tweens.Add(tween);
			}
		}
		return tweens;
	}

	static float floatArg(Hashtable args, string key, float missing)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : missing;
	}

	void setUp(Hashtable args)
	{
		time = floatArg(args, "time", 1f);
		islocal = args.Contains("islocal") && (bool)args["islocal"];
		oncomplete = args.Contains("oncomplete") ? (string)args["oncomplete"] : null;
		oncompletetarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : null;
	}

	void stop()
	{
		running = false;
		if (type == "punchscale") {
			transform.localScale = from;
		}
		if (type != "camerafade") {
			Destroy(this);
		}
	}

	void Update()
	{
		if (!running) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		apply(t);
		if (t < 1f) {
			return;
		}
		running = false;
		if (type != "camerafade") {
			Destroy(this);
		}
		if (!string.IsNullOrEmpty(oncomplete)) {
			GameObject receiver = oncompletetarget != null ? oncompletetarget : gameObject;
			// As iTween does, the message needs no receiver.
			Host.SendToObject(receiver, oncomplete, null, false);
		}
	}

	void apply(float t)
	{
		if (type == "move") {
			Vector3 position = from + (to - from) * t;
			if (islocal) {
				transform.localPosition = position;
			}
			else {
				transform.position = position;
			}
		}
		else if (type == "scale") {
			transform.localScale = from + (to - from) * t;
		}
		else if (type == "punchscale") {
			transform.localScale = from + to * Mathf.Sin(Mathf.PI * t);
		}
		else if (type == "camerafade") {
			amount = fromAmount + (toAmount - fromAmount) * t;
		}
	}
}

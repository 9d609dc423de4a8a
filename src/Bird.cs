using UnityEngine;

/// <summary>
/// Flies up and away, then its object is destroyed.
/// </summary>
public class Bird : MonoBehaviour {

	public float flyHeight = 20f;
	public float flyTime = 3f;

	public void flyAway() {
		Debug.Log(name + " flies away");
		Vector3 flyTarget = transform.position + Vector3.up * flyHeight + transform.forward * flyHeight;
		iTween.MoveTo(gameObject, iTween.Hash("position", flyTarget, "time", flyTime, "easetype", "easeInQuad", "oncomplete", "finishedFlying"));
	}

	void finishedFlying() {
		Destroy(gameObject);
	}
}

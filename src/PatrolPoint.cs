using UnityEngine;

/// <summary>
/// A point NPCs patrol to, with its own random waiting time. Zero min or max means the Settings
/// default.
/// </summary>
public class PatrolPoint : MonoBehaviour {

	public float timeToWaitThereMin;
	public float timeToWaitThereMax;

	void Awake() {
		if(timeToWaitThereMin == 0) {
			timeToWaitThereMin = Settings.timeToWaitThereDefaultMin;
		}
		if(timeToWaitThereMax == 0) {
			timeToWaitThereMax = Settings.timeToWaitThereDefaultMax;
		}
	}

	public Vector3 pos {
		get {
			return transform.position;
		}
	}

	public float giveTimeToWaitHere() {
		return Random.Range(timeToWaitThereMin, timeToWaitThereMax);
	}
}

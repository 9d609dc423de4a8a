using UnityEngine;

/// <summary>
/// Keeps its object one unit above objectToFollow every frame, so it is carried along.
/// </summary>
public class FollowSomething : MonoBehaviour {

	public GameObject objectToFollow;

	void Update() {
		transform.position = objectToFollow.transform.position + Vector3.up;
	}
}

using UnityEngine;

/// <summary>
/// Follows the player on X and Z and keeps its own height; looks up "playerchar" by name every
/// frame.
/// </summary>
public class FollowPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(GameObject.Find("playerchar").transform.position.x,
		                                this.transform.position.y,
		                                GameObject.Find("playerchar").transform.position.z);
	}
}

using UnityEngine;

/// <summary>
/// A plant that grows to its full size when a grow spell solves its puzzle.
/// </summary>
public class Plant : MonoBehaviour {

	public float grownScale = 1f;
	public float growTime = 2f;

	public void grow() {
		Debug.Log(name + " is growing");
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(grownScale, grownScale, grownScale), "time", growTime, "easetype", "easeOutBack"));
	}
}

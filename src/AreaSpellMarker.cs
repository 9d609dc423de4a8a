/*
 * Singleton that shows and hides a marker with scale tweens: showing grows it from 0.6 to full
 * size, and hiding shrinks it to 0.9, then resets and deactivates it.
 */
using UnityEngine;

public class AreaSpellMarker : MonoBehaviour {

	public static AreaSpellMarker Instance;

	public GameObject marker;
	public float scaleUpTime;
	public float scaleDownTime;
	private bool isVisible;
	private float smallSize = 0.6f;
	private float animateAwaySize = 0.9f;
	private float endSize = 1.0f;

	void Start () {
		Instance = this;
		marker.transform.localScale = new Vector3(smallSize, smallSize, smallSize);
		marker.SetActive(false);
		isVisible = false;


	}

	public void showIt()
	{
		// The isVisible guard ignores repeated show or hide calls, so a running tween is not
		// restarted.
		if(!isVisible)
		{
		isVisible = true;
			marker.SetActive (true);
			iTween.ScaleTo(marker,iTween.Hash("scale",new Vector3 (endSize,endSize,endSize), "time", scaleUpTime, "easetype", "easeOutBack", "islocal",true));
		}
	}

	public void hideIt(){
		if (isVisible)
		{
			isVisible = false;
			iTween.ScaleTo(marker,iTween.Hash("scale", new Vector3 (animateAwaySize,animateAwaySize,animateAwaySize), "time", scaleDownTime, "easetype", "easeInBack", "oncomplete", "finishedAnimateOut", "islocal",true,"oncompletetarget", gameObject));
		}

	}

	/// <summary>
	/// Called by the hide tween when it completes; resetting to 0.6 lets the next show start small
	/// again.
	/// </summary>
	public void finishedAnimateOut(){

		marker.transform.localScale = new Vector3 (smallSize,smallSize,smallSize);
		marker.SetActive (false);
	}
}

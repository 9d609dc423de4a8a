/*
 * Remembers its offset from its parent at Start, tweens to the parent's origin on moveIn, and
 * snaps back to the stored offset on resetToStartPos.
 */
using UnityEngine;

public class WayMarker : MonoBehaviour {
	[HideInInspector]
	public Vector3 startPos;
	
	void Start () {
		
		// The offset is taken in world space and needs a parent. Example: marker at (5,2,0),
		// parent at (3,0,0) gives (2,2,0).
		startPos = new Vector3(transform.position.x - transform.parent.position.x,
							   transform.position.y - transform.parent.position.y,
							   transform.position.z - transform.parent.position.z);
	}
	
	public void moveIn()
	{
		
		// With islocal set, zero is the parent's origin.
		iTween.MoveTo (gameObject, iTween.Hash("position",new Vector3(0f, 0f, 0f), "time", 1f, "easetype", "easeOutQuint", "oncomplete", "finishedMovingIn", "islocal", true));
		
	}
	void finishedMovingIn()
	{
	}
	
	public void resetToStartPos()
	{
		// Stopping the tween first keeps a running moveIn from pulling the marker away again after
		// the reset.
		iTween.Stop(gameObject);
		transform.position = new Vector3(startPos.x + transform.parent.position.x,
		                                                                                 startPos.y + transform.parent.position.y,
		                                                                                 startPos.z + transform.parent.position.z);
	}
	
	public void hide()
	{
		transform.renderer.enabled = false;
	}
	public void show()
	{
		transform.renderer.enabled = true;
	}
	
}

/*
 * A singleton that passes move-in, reset, show and hide to every marker in waymarkers, and hides
 * them all in Start.
 */
using UnityEngine;

public class WayMarkerManager : MonoBehaviour {
	
	public static WayMarkerManager Instance;
	/// <summary>
	/// Every entry must be set, because each loop calls into all of them without a null check.
	/// </summary>
	public WayMarker[] waymarkers = new WayMarker[4];
	// Use this for initialization
	void Start () {
		Instance = this;
		hide();
	}
	
	public void moveThemIn()
	{
		for (int i = 0; i < waymarkers.Length; i++) {
			waymarkers[i].moveIn();
		}
	}
	
	public void resetToStartPos()
	{
		iTween.Stop(gameObject);
		for (int i = 0; i < waymarkers.Length; i++) {
			waymarkers[i].resetToStartPos();
		}
	}
	public void hide()
	{
		for (int i = 0; i < waymarkers.Length; i++) {
			waymarkers[i].renderer.enabled = false;
		}
	}
	public void show()
	{
		for (int i = 0; i < waymarkers.Length; i++) {
			waymarkers[i].renderer.enabled = true;
		}
	}
}

using UnityEngine;

/// <summary>
/// Villager that says a line and then cannot talk for timeUntilReadyAgain seconds.
/// </summary>
public class TalkyVillager : MonoBehaviour {

	private float timeToSaySomething; // time to wait before the NPC tries to comment the situation

	[HideInInspector]
	public bool isReady = false;
	[HideInInspector]
	public int readyInSeconds = 0;
	private int timeUntilReadyAgain = 5;

	// Use this for initialization
	void Start () {
		isReady = true;
		readyInSeconds = 0;
	}

	public virtual void sayIt(string textToSay){
		Dialogue.Instance.showDialogueText(textToSay, this.gameObject, false, false);

		isReady = false;
		readyInSeconds = timeUntilReadyAgain;
		// Counts down once a second until setReady cancels it at zero.
		this.InvokeRepeating("setReady",0,1f);
	}

	void setReady(){
		readyInSeconds = readyInSeconds-1;
		if(readyInSeconds == 0){
			isReady = true;
			CancelInvoke("setReady");
		}
	}
	

	
}

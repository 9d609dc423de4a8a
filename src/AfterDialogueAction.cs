/*
 * At Start, adds a component by type name to objToAddScriptTo, or to its own GameObject when none
 * is assigned.
 */
using UnityEngine;

public class AfterDialogueAction : MonoBehaviour {

	public string actionIdentifierString;
	
	
	public string scriptToAddAndExecute;
	
	public GameObject objToAddScriptTo;
	// Use this for initialization
	void Start () {
	
		if (objToAddScriptTo != null) {
			objToAddScriptTo.AddComponent(scriptToAddAndExecute);
		}
		else {
			gameObject.AddComponent(scriptToAddAndExecute);
		}
	}
	

}

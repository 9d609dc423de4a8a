/*
 * Shows the spoken text through Dialogue and registers itself as the watcher for it;
 * finishedSaying then loads a fixed scene through SceneChanger.
 */
using UnityEngine;

public class AuthorityVillager : TalkyVillager {

	public override void sayIt(string textToSay) {
		Debug.Log(name + " is saying the last words");
		
		
		Dialogue.Instance.showDialogueText(textToSay, gameObject, false, false);
		
		
		Dialogue.Instance.setWatcher(this, textToSay);	
	}
	
	public void finishedSaying() {
		
		Debug.LogWarning("finished saying!");
		SceneChanger.Instance.changeScene("island_of_moribound");
		
	}
}

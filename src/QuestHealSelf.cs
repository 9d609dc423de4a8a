using UnityEngine;

/// <summary>
/// The opening quest on the player: healing oneself solves it, once.
/// </summary>
public class QuestHealSelf : MonoBehaviour {

	public void puzzleSolved() {
		Debug.Log("heal quest solved");
		GetComponent<Animator>().SetBool("hurtQuestSolved", true);
		TutorialManager.Instance.removeCurrentlyShownMessage();
		Destroy(this);
	}
}

/*
 * On start, marks the hurt quest as solved in the player's animator.
 */
using UnityEngine;

public class SettingsActionLevel : MonoBehaviour {

	public Animator playerAnimator;
    
	void Start () {
		Debug.LogWarning ("starting settings, healquest sovled");
		playerAnimator.SetBool("hurtQuestSolved", true);
        
	}
}

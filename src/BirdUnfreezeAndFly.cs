/*
 * On Start it clears the current tutorial message and drops any Rigidbody. After 1 s the bird
 * flies, thaws, and gets its Animator speed set back to 1, since unfreeze leaves it at 0. After 2
 * s it shows the inventory tutorial.
 */
using UnityEngine;

public class BirdUnfreezeAndFly : MonoBehaviour {

	private Bird bird;
	
	private Bespellable bespellable;
	
	private Animator animator;
	
	public void Start() {
		TutorialManager.Instance.removeCurrentlyShownMessage();
		
		bird = GetComponent<Bird>();
		
		if (GetComponent<Rigidbody>() != null) {
			Destroy(GetComponent<Rigidbody>());
		}
		
		bespellable = GetComponent<Bespellable>();
		
		animator = GetComponent<Animator>();
		
		Invoke("showInventoryTut", 2f);
		
		Invoke("flyAway", 1f);
	}
	
	
	public void flyAway() {
		
		
	
		bird.flyAway();
		
		bespellable.unfreeze();
		
		animator.SetBool("isFlying", true);
        
		animator.speed = 1;
		
	}
	
	private void showInventoryTut() {

		TutorialManager.Instance.showMessage("openinventory", 0);
	}
}

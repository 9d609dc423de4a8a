/*
 * Recasts a stored element chain. Pressing hands the saved list to CastController; releasing marks
 * the spell ready, dims the circle and sets the player's ready-to-cast animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavedSpell : MonoBehaviour {

    public List<Element> currentlySavedSpell = new List<Element>();

	void OnMouseDown() {
		CastController.Instance.currentSpell = currentlySavedSpell;
	}

	void OnMouseUp() {
		CastController.Instance.spellReady = true;
		CastController.Instance.spellCircle.changeState(false);
		Player.Instance.animator.SetBool("spellReleased",false);
		Player.Instance.animator.SetBool("spellReady",true);
		ThirdPersonController.Instance.mouseDownForSpellReactivation = true;
	}
}

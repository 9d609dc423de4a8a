/*
 * A spell circle that plays the "spellactive" or "nospellactive" animation through changeState and
 * mirrors this in its own spellReady flag, kept apart from CastController's.
 */
using UnityEngine;

public class SavedSpellInCircle : SavedSpell {
	private tk2dAnimatedSprite spellCircleAnim;

	private bool spellReady;

	// Use this for initialization
	void Start () {
		spellCircleAnim = GetComponent<tk2dAnimatedSprite>();

	}
	
	public void changeState(bool glow) {
		if(!glow ) {
			spellCircleAnim.Play("nospellactive");
			spellReady = false;
		}
		else {
			spellCircleAnim.Play("spellactive");
			spellReady = true;
		}

	}

}

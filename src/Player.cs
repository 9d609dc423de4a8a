/*
 * Player character. Start publishes the static Instance and fills unset DoT and resistance values
 * from Settings. doSpellEffect splits spells into a healing path, which can start a heal-over-time
 * and arm reflection charges, and a hostile path whose effects are scaled by
 * friendlyFireWeakenedInPercent. Armed charges are spent in OnTriggerEnter when an enemy weapon
 * hits, freezing or throwing back the weapon's owner. Freezing also blocks ThirdPersonController
 * input until resumeAction releases it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Player : Character {

	public static Player Instance;

	[HideInInspector]
	public Transform playerTransform; // to be accessible from other scripts on runtime, to move patrols etc to the playerchar

	public float regenerationRate; // HP standard addition per turn; 
	public float regenerationInterval; // base time to regenerateHP to make it independant from multiplier
	
	public float playerDoTduration;
	public float playerDoTInterval;
	
	public float friendlyFireWeakenedInPercent = 0f;

	public bool takenDamageRecently = false;
	private int freezeChargeNum = 0; // number of attacks that will be reflected
	private float reflectingFreezeChance;
	public bool isIceReflecting = false;
	private int throwBackChargeNum = 0; // number of attacks that will be reflected
	private float reflectingThrowBackChance;
	private float reflectingThrowBackAmount;
	private bool isThrowBackReflecting = false;

	[HideInInspector]
	public bool isInFight = false;

	void Start(){
		Instance = this;

		animator.SetLayerWeight(1,1f);
		animator.SetLayerWeight(2,2f);
		
		playerTransform = this.transform;

		if (playerDoTInterval == 0) {
			playerDoTInterval = Settings.playerDoTDefaultInterval;
		}
		
		if (playerDoTduration == 0) {
			playerDoTduration = Settings.playerDoTDefaultDuration;
		}
		if (basicResistanceInPercent == 0) {
			basicResistanceInPercent = Settings.playerResistenceLuck;
		}
		
	}
	
	public override void doSpellEffect(Dictionary<string, float> spellEffects, Vector3 spellOrigin, SpellEffect additionalEffect = null){ 
		if (isDead == false) {
			// Only crit is rolled here; resistance is rolled inside takeDamage.
			calcCritModifier ();

			Debug.Log("Calculating Player Damage----------------------------------------------------------------------------------------------------------------");
			Debug.Log("MULTIPLIER: "+spellEffects ["multiplyRate"]);
			Debug.Log("FREEZING");
			Debug.Log("freezeChance in Dictionary: "+spellEffects["freezeChance"]);
			Debug.Log("freezeChance: "+spellEffects ["freezeChance"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent);
			Debug.LogWarning("should be healed: "+spellEffects["directHeal"]);

			// Any directHeal sends the whole spell to healing, unlike Enemy, so its freeze and
			// knock-over values only arm reflection instead of hurting the player.
			if (spellEffects ["directHeal"] > 0) {
				if (this.GetComponent<QuestHealSelf>() != null){
					print("questhealself not 0");
					this.GetComponent<QuestHealSelf>().puzzleSolved();
				}
				if (spellEffects ["freezeChance"] > 0) { // for equipment-reaction: allow reflect freeze becaus of the spellEffect in the dictionary
					// One charge lets the next weapon hit freeze its owner with this percentage
					// chance.
					reflectingFreezeChance = spellEffects ["freezeChance"] * spellEffects ["multiplyRate"];
					freezeChargeNum = 1;
				}
				if (spellEffects ["knockOverChance"] > 0) { // for equipment-reaction: allow reflect knockback becaus of the spellEffect in the dictionary
					reflectingThrowBackChance = spellEffects ["knockOverChance"] * spellEffects ["multiplyRate"];
					reflectingThrowBackAmount = spellEffects ["throwBack"] * spellEffects ["multiplyRate"];
					throwBackChargeNum = 1;
				}

				if (spellEffects ["ignite"] > 0) {
					healSelfoT (spellEffects ["ignite"] * spellEffects ["multiplyRate"], playerDoTduration, playerDoTInterval);
					// While a HoT is running, these flags keep charges from being spent, so
					// reflection lasts until HoTTriggers clears them at the end of the HoT.
					if (spellEffects ["freezeChance"] > 0) { // for equipment-reaction on runtime: allow reflect freeze becaus of additiveHOT
						isIceReflecting = true; 
						
					} if (spellEffects ["knockOverChance"] > 0) { // for equipment-reaction on runtime: allow reflect knockback becaus of additiveHOT
						isThrowBackReflecting = true;
						
					}
				} else {
					healSelf (spellEffects ["directHeal"]);
				}
			} else {

				// Friendly-fire scaling is value × multiplyRate / 100 ×
				// friendlyFireWeakenedInPercent: directDamage 20, multiplyRate 1 and weakening 50
				// give 10. At the default of 0, the freeze chance, slow amount, ignite and direct
				// damage all become zero.
				if (checkIfChanceTriggers (spellEffects ["freezeChance"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent)) {
					Debug.Log ("freeze for " + standardFreezeTime * spellEffects ["multiplyRate"] + " seconds");
					freeze (standardFreezeTime * spellEffects ["multiplyRate"]);
					Debug.LogWarning("freezeChance: "+standardFreezeTime * spellEffects ["multiplyRate"]);
				}


				// Slow runs on every hostile spell; with a zero amount the speed stays at
				// startSpeed, but a resetSpeed is still scheduled.
				slow (standardSlowTime * spellEffects ["multiplyRate"], 
							spellEffects ["slowRate"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent);
				
				// Knock-over chance is used raw and throw-back is scaled only by multiplyRate, so
				// neither is weakened by friendly fire.
				if (checkIfChanceTriggers (spellEffects ["knockOverChance"])) {
					knockOver (standardKnockOverTime);
				}
				
				if (spellEffects ["ignite"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent > 0) {
					takeDoT (spellEffects ["ignite"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent, playerDoTduration, playerDoTInterval);
				}
				
				if (spellEffects ["throwBack"] > 0) {
					throwBack (spellEffects ["throwBack"] * spellEffects ["multiplyRate"], spellOrigin);
				}
				
				if (spellEffects ["directDamage"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent > 0) {
					takeDamage (spellEffects ["directDamage"] * spellEffects ["multiplyRate"]/100*friendlyFireWeakenedInPercent);
				}
			}	
		}
	}

	IEnumerator waitForHoTTrigger () {
		yield return new WaitForSeconds(HoTintervalSeconds);
		HoTTriggers ();
	}
	void HoTTriggers(){
		if (isDead == false) {

			HoTtimeDone = HoTtimeDone + HoTintervalSeconds;
			
			Debug.LogWarning ("hottimedone: " + HoTtimeDone + " / "+ HoTtotalTime );
			
			print ("HoTtimeDone: " + HoTtimeDone);
			
			// healSelf multiplies by critModifier again, so each tick adds Ceil(HotAmount ×
			// critModifier²) using whatever crit was last rolled; for example 5 × 1.2² = 7.2 heals
			// 8.
			healSelf (HotAmount * critModifier);
			
			
			// Ticks continue until the summed intervals reach the total, so interval 1 and total 3
			// give three heals. A dead player ends the chain without resetting HoTTicking.
			if (HoTtimeDone < HoTtotalTime) {
				StartCoroutine(waitForHoTTrigger());
			} else {
				HoTtimeDone = 0;
				HoTTicking = false;
				Debug.LogWarning("HoT is running out...");
				isIceReflecting = false;
				freezeChargeNum = 0;
				isThrowBackReflecting = false;
				throwBackChargeNum = 0;
			}
		}
	}

	public void healSelfoT(float hotamount, float totalTimeInSeconds, float intervalInSeconds){
		// Only the first call sets amount and interval. A repeat while ticking restarts the timer,
		// which extends the HoT at the old amount, and drops ice reflection.
		if (HoTTicking==false) {
			HotAmount = hotamount;
			HoTtimeDone = 0;
			HoTtotalTime = totalTimeInSeconds;
			HoTintervalSeconds = intervalInSeconds;
			StartCoroutine(waitForHoTTrigger());
			HoTTicking = true;
			freezeChargeNum = 1;
			throwBackChargeNum = 1;
		} else {
			HoTtimeDone = 0;
			isIceReflecting = false;
			freezeChargeNum= 0;
		}
	}

	public void makeIceReflecting (int chargeNum){
		freezeChargeNum = 1;
	}
	public void makeThrowBackReflecting () {
		throwBackChargeNum = 1;
	}
	
	public override void freeze(float seconds){
		base.freeze (seconds);
		// Input is unblocked in resumeAction, which unfreeze calls, so every freeze that ends
		// through unfreeze releases input.
		ThirdPersonController.Instance.blocked = true; // block palyer's actions
	}
	public override void resumeAction(){
		base.resumeAction ();
		ThirdPersonController.Instance.blocked = false; // unblock palyer's actions
	}

	void OnTriggerEnter (Collider other){ // if a weapon touches the playerChar, reflection can happen
		if(other.transform.tag == "weapon"){
			DamageDealer enemyweapon = other.gameObject.GetComponent<DamageDealer>();
			// The weapon's own damage is applied first; reflection then affects only the weapon's
			// owner.
			enemyweapon.dealDamage();
			if(freezeChargeNum>0 && checkIfChanceTriggers(reflectingFreezeChance )){
				enemyweapon.damageDealerOwner.freeze(enemyweapon.damageDealerOwner.standardFreezeTime);
				// Without an active HoT, a single successful reflection uses up the charge.
				if(isIceReflecting == false){ // only one charge for ice and one for throwback unless there is an additiveHoT active
					freezeChargeNum =0;
				}
			} 
			if(throwBackChargeNum>0 && checkIfChanceTriggers(reflectingThrowBackChance)){ 
				// Passing the player's position makes throwBack push the owner straight away from
				// the player.
				enemyweapon.damageDealerOwner.throwBack(reflectingThrowBackAmount, transform.position);
				if(isThrowBackReflecting ==false){
					throwBackChargeNum =0;
				}
			} 
		}
	}
	void OnTriggerExit (Collider other){
		
	}

	public void goAndLoot(Vector3 target, Item itemToLoot, ActionHandler objToGiveFBAfterLoot){
		Debug.Log("Playerscript: GOANDLOOT");
		ThirdPersonController.Instance.goAndLoot(target, itemToLoot, objToGiveFBAfterLoot); // delegate to move and loot to thirdpersoncontroller
	}

}

/*
 * Enemy behaviour built on the NPC patrol base. After start-up defaults and registration with
 * SpawnController, each unfrozen frame chases the player when close or once damaged, halts to
 * circle inside cirlceRadius, and reports leaving that radius to EnemyAttackController.
 * doSpellEffect turns the spell dictionary into heal, freeze or slow, knock-over, DoT, throw-back
 * and damage calls on Character, and doDeadStuff stops updates and unregisters the enemy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : NPC {

	public AudioSource attack;
	public bool eventBasedAttraction = false;
	public float attractionRadius;
	public float cirlceRadius;
	protected bool attackedByPlayer = false;
	protected bool isOutOfCircleRadius = false;

	protected Player playerChar;

	public float distanceToPlayer;

	public float enemyDoTInterval;
	public float enemyDoTDuration;

	public bool isAttacking = false;
	
	static int getAttackState = Animator.StringToHash("Fight.attack");

	public bool isInAttackAnimation;
	
	bool lastframeAttackAnimState;
	bool newFrameAttackAnimState;

	public override void Awake () {
		base.Awake ();
	}

	protected override void FixedUpdate () {
		base.FixedUpdate ();
		// This is checked only while the fight layer shows the attack state and the base layer is
		// not mid-transition; otherwise isInAttackAnimation keeps its last value.
		if(currentFightState.nameHash == getAttackState && !animator.IsInTransition(0)){
			if(animator.GetFloat("isAttacking")==1){
				isInAttackAnimation = true;
			} else {
				isInAttackAnimation = false;
			}
		}
	}

	protected override void doStartStuff () {
		base.doStartStuff ();
		
		// A zero means unset, so each of these stats falls back to its Settings default, and a
		// deliberate zero cannot be kept.
		if (cirlceRadius == 0) {
			cirlceRadius = Settings.enemyCircleRadius;
		}

		if (enemyDoTInterval == 0) {
			enemyDoTInterval = Settings.enemyDoTDefaultInterval;
		}

		if (enemyDoTDuration == 0) {
			enemyDoTDuration = Settings.enemyDoTDefaultDuration;
		}

		if (critRisk == 0) {
			critRisk = Settings.enemyDefaultCritRisk;
		}
		
		if (critDamageInPercent == 0) {
			critDamageInPercent = Settings.enemyDefaultCritDamagePercent;
		}
		
		if (basicResistanceInPercent == 0) { // resistance is always 0 for enemies per default; every enemy has the chance to take reduced damage (max 50% reduction)
			basicResistanceInPercent = Settings.enemyResistenceLuck;
		}

		playerChar = GameManager.Instance.PlayerChar;

		// register on SpawnController
		if (SpawnController.Instance != null) {
			SpawnController.Instance.addEnemy(this);
		}
		animator.SetLayerWeight(2,2f);
	}
	
	
	public override void doSpellEffect(Dictionary<string, float> spellEffects, Vector3 spellOrigin, SpellEffect additionalEffect = null){ 
		if (isDead == false) {
			// Crit and resistance are rolled once here and reused below, so freeze, slow and
			// knock-over share the same roll; takeDamage rolls both again for itself.
			calcCritModifier ();
			calcdamageInclBasicResistance();

			Debug.Log ("chance to trigger freeze: "+(spellEffects["freezeChance"] * spellEffects["multiplyRate"]));

			// Only pure healing takes this path: any freeze, ignite, throw-back or damage value
			// sends the spell down the hostile branch, and directHeal is then ignored.
			if (spellEffects ["directHeal"] > 0 && spellEffects ["freezeChance"] <= 0 && spellEffects ["ignite"] <= 0 && spellEffects ["throwBack"] <= 0 && spellEffects ["directDamage"] <= 0) {
				healSelf (spellEffects ["directHeal"]);
			} else {

				// The chance is a percentage against a 0–99 roll, so freezeChance 10 with
				// multiplyRate 2 freezes on 20 of 100 rolls; when it fails, the target is slowed
				// instead.
				if (checkIfChanceTriggers (spellEffects ["freezeChance"] * spellEffects ["multiplyRate"])) {
					Debug.LogWarning("freeze triggered");
					// For example, standardFreezeTime 4, multiplyRate 1, crit 1.2 and a resistance
					// factor of 0.8 give 3.84 seconds.
					freeze (standardFreezeTime * spellEffects ["multiplyRate"] * critModifier*damageInclBasicResistance);
					Debug.LogWarning("freezeChance: "+standardFreezeTime * spellEffects ["multiplyRate"] * critModifier*damageInclBasicResistance);
				} else {
					slow (standardSlowTime * spellEffects ["multiplyRate"] * critModifier, 
						spellEffects ["slowRate"] * spellEffects ["multiplyRate"]
					* critModifier*damageInclBasicResistance);
				}
			
				if (checkIfChanceTriggers (spellEffects ["knockOverChance"]*critModifier)) {
					knockOver (standardKnockOverTime); 
				}
			
				if (spellEffects ["ignite"] > 0) {
					takeDoT (spellEffects ["ignite"] * spellEffects ["multiplyRate"], enemyDoTDuration, enemyDoTInterval);
					// This is set after takeDoT has started the chain, and each later DoT tick
					// rolls this chance to freeze; the chance is cleared when the DoT ends.
					if (spellEffects ["freezeChance"] > 0) { // if freezechance was lowered by resistance in equipment spellEffects don't pass set the freeze after the dot
						activeFreezeChance = spellEffects ["freezeChance"] * spellEffects ["multiplyRate"];
						freezeTime = standardFreezeTime * spellEffects ["multiplyRate"];
					}
				}
			
				if (spellEffects ["throwBack"] > 0) {
					throwBack (spellEffects ["throwBack"] * spellEffects ["multiplyRate"], spellOrigin);
				}
			
				if (spellEffects ["directDamage"] * spellEffects ["multiplyRate"] > 0) {
					takeDamage (spellEffects ["directDamage"] * spellEffects ["multiplyRate"]);
				}
			}
		}	
	}

	public override void takeDamage(float damage){
		base.takeDamage (damage);
		// Any damage, DoT ticks included, makes the enemy chase the player from then on, whatever
		// attractionRadius is.
		attackedByPlayer = true;
	}


	// Update is called once per frame
	void Update () {
		if (stopped==false) {
			base.Update ();

			distanceToPlayer = Vector3.Distance (playerChar.playerTransform.position, this.transform.position);
			if(playerChar.healthManager.isDead){
				animator.SetBool("playerDead",true);
			}

			if (distanceToPlayer < attractionRadius || attackedByPlayer) {
				navMeshAgent.SetDestination (playerChar.playerTransform.position);
			}

		
			// Inside the radius a non-attacking enemy halts and circles; once resetToAttack sets
			// isAttacking, this stop no longer happens.
			if (distanceToPlayer <= cirlceRadius && isAttacking == false) {
				// circle animation
				isOutOfCircleRadius = false;
				animator.SetBool ("circling", true);
				navMeshAgent.Stop();
			} else {
				animator.SetBool ("circling", false);
			}

			// This fires on the edge: the attack controller is told once per exit, and
			// isOutOfCircleRadius is cleared again only by re-entering the circle while not
			// attacking.
			if (distanceToPlayer > cirlceRadius && isOutOfCircleRadius == false) {
				isOutOfCircleRadius = true;
				isAttacking = false;
				EnemyAttackController.Instance.enemyMovedOutOfDefRange(this);
			}

		

			animator.SetFloat ("PlayerDistance", distanceToPlayer);
		}
	}

	public void resetToAttack(){
		isAttacking = true;
		navMeshAgent.Resume();
	}

	public void doDeadStuff(){
		stopped = true;
		
		if (SpawnController.Instance != null) {
			SpawnController.Instance.removeEnemy(this);
		}
		if(EnemyAttackController.Instance!=null){
			EnemyAttackController.Instance.removeEnemyFromList(this);
		}
	}
}

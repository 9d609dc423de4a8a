using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base for every fighting character: holds resistances, crit settings, spell effect state (freeze,
/// burn, slow, DoT/HoT) and the NavMeshAgent and Animator it needs in Awake.
/// </summary>
public class Character : MonoBehaviour {
	public float iceResistance = 0f; 
	public float fireResistance = 0f; 
	public float airResistance = 0f; 
	public float healResistance = 0f; 
	public float basicResistanceInPercent = 0f;
	/// <summary>
	/// Multiplier, not a percentage: 1 means full damage. Recomputed by
	/// calcdamageInclBasicResistance on each use.
	/// </summary>
	protected float damageInclBasicResistance = 1f;

	public float damageVariation = 0f;
	/// <summary>
	/// Percent chance on a 0-100 scale, compared in checkIfChanceTriggers.
	/// </summary>
	public float critRisk = 10f;
	/// <summary>
	/// Extra damage on a crit, e.g. 20 gives a modifier of 1.2.
	/// </summary>
	public float critDamageInPercent = 20f;
	
	/// <summary>
	/// Indexed in step with affectedObjects; when it is shorter, index 0 is used instead.
	/// </summary>
	public List<Material> defaultMaterial = new List<Material>(); // set and managed in editor
	/// <summary>
	/// Same index rule as defaultMaterial: shorter lists fall back to index 0, so an empty list
	/// throws once a renderer is found.
	/// </summary>
	public List<Material> frozenMaterial = new List<Material>(); // set and managed in editor
	public List<GameObject> affectedObjects = new List<GameObject>(); // set in editor param is visible for the playerchar so that VFX can be applied
	public GameObject sizeReferenceObject; // just needed, so the unity project could be converted to WebPlayer. there, the standard methods to determine the bounds of a GameObject were not functional

	public float standardFreezeTime = 4.0f; // could be overwritten in editor in Spellvalues or Prefab of the character 
	public float standardSlowTime = 4.0f; // could be overwritten in editor in Spellvalues or Prefab of the character 
	public float standardKnockOverTime = 3.0f; // could be overwritten in editor in Spellvalues or Prefab of the character 

	// this variable tells if the objects was updated because of an entered trigger by a spell
	public bool frozen = false;
	public bool isBurning = false;
	/// <summary>
	/// Set by burn and never cleared here.
	/// </summary>
	protected bool wasBurnt = false;

	public float sizeX; // public, because it should be visible in editor, but is assigned in code later on
	public float sizeY; // public, because it should be visible in editor, but is assigned in code later on
	public float sizeZ; // public, because it should be visible in editor, but is assigned in code later on

	// SFX
	public AudioSource effectSoundFire; // public, because it should be visible in editor 
	public AudioSource effectSoundIce; // public, because it should be visible in editor
	public AudioSource effectSoundAir; // public, because it should be visible in editor
	public AudioSource effectSoundHeal; // public, because it should be visible in editor

	/// <summary>
	/// Holds the last roll from calcCritModifier; healSelf, throwBack and knockOver read it without
	/// rolling again.
	/// </summary>
	protected float critModifier;

	// navmes/animations
	// we dont try to change all this data again and again for freeze/unfreeze
	// when updating, we use different methods, none of those should overwrite values given in editor

	protected float DoTtimeDone;
	protected float HoTtimeDone;
	
	protected float DoTtotalTime; 
	protected float HoTtotalTime; 
	
	protected float DoTdamage; // for DoT-Effects, that are taken from dictionary and passed to takeDoT 
	protected float HotAmount; // for HoT-Effects, that are taken from dictionary and passed to healSelfoT
	
	protected float DoTintervalSeconds; //interval of hp-removal, given in seconds
	protected float HoTintervalSeconds; //interval of hp-addition, given in seconds

	/// <summary>
	/// Guards against a second DoT coroutine chain; a new DoT while ticking only restarts the
	/// timer.
	/// </summary>
	protected bool DoTTicking;
	protected bool HoTTicking;
	
	protected DamageDealer damageDealer;

	public bool stopped = false; // this is true while freeze is active
	protected NavMeshAgent navMeshAgent;
	public Animator animator; // public, so the animator Component can be called by child classes without use of GetComponent

	protected SpellEffect additionalSpellEffect;

	public HealthManager healthManager;
	
	protected AnimatorStateInfo currentFightState;

	/// <summary>
	/// Reads layer 1 (Fight) and clears getHit once the hit animation has started, so the trigger
	/// plays only once.
	/// </summary>
	protected virtual void FixedUpdate () {
		if(animator.layerCount>=2){
			currentFightState = animator.GetCurrentAnimatorStateInfo(1);
		}
		if(currentFightState.nameHash == getHitState){
			animator.SetBool("getHit",false);
		}
	}

	static int getHitState = Animator.StringToHash("Fight.gethit");

	protected float activeFreezeChance;
	protected float freezeTime;

	public bool isDead = false;

	protected float startSpeed; // store speed before slow spells, so it can be set back after slow() in resetSpeed()

	public virtual void Awake(){
		healthManager = GetComponent<HealthManager>();
		navMeshAgent = GetComponent<NavMeshAgent>();
		// Enabled here because stopAction may leave the agent disabled.
		navMeshAgent.enabled = true;
		// Base speed for slow and resetSpeed; later changes to the agent speed are not picked up.
		startSpeed = navMeshAgent.speed;
		animator = GetComponent<Animator>();

		// Fight layer at full weight so hit and attack states on layer 1 are played.
		animator.SetLayerWeight(1,1f);
							
		if (sizeReferenceObject==null){
			Debug.LogWarning("sizeReferenceObject on "+this.name+ " needs to be assigned");
			} else {
				sizeX = sizeReferenceObject.transform.renderer.bounds.size.x;
				sizeY = sizeReferenceObject.transform.renderer.bounds.size.y;
				sizeZ = sizeReferenceObject.transform.renderer.bounds.size.z;
			}
		// all stats could be set manually in editor
		// otherwise, the values will be set by default on start in the script of the derived object (Player/Enemy)
	}
	public virtual void doSpellEffect(Dictionary<string, float> spellEffects, Vector3 spellOrigin, SpellEffect additionalEffect = null){
		print ("doSpellEffectBaseClass");
	}

	/// <summary>
	/// Rolls critRisk; e.g. 20 percent crit damage gives 1.2, otherwise 1. The result is also
	/// cached in critModifier.
	/// </summary>
	protected float calcCritModifier()
	{
		if (checkIfChanceTriggers(critRisk))
			{
				critModifier = 1f+(critDamageInPercent/100);
		}else{
				critModifier = 1;
			}
		return critModifier;
		}
	/// <summary>
	/// Random reduction: with basicResistanceInPercent 5 the roll lies in 0.1..5, giving a
	/// multiplier between 0.99 and 0.5. Ranges above 10 can make it negative.
	/// </summary>
	protected float calcdamageInclBasicResistance()
	{
	damageInclBasicResistance = 1f-(Random.Range(0.1f,basicResistanceInPercent)/10);
		return damageInclBasicResistance;
	}

	/// <summary>
	/// The integer Random.Range overload returns 0..99, so a chance of 100 or more always triggers
	/// and 0 or less never does.
	/// </summary>
	protected bool checkIfChanceTriggers(float chance){
		float randomValue = Random.Range(0,100);
		if (randomValue<chance){
			return true;
		}
		return false;
	}
	public virtual void takeDamage(float damage){
		animator.SetBool("getHit",true); 
		// Crit and resistance are rolled again here, so callers that already applied them roll a
		// second time; the result is rounded up.
		healthManager.removeHP(Mathf.Ceil(damage*calcCritModifier()*calcdamageInclBasicResistance()));
	}

	// Dot & Hot

	public void takeDoT(float damage, float totalTimeInSeconds, float intervalInSeconds){
		Debug.LogWarning("starting DoT ticking with: "+damage);
		if (isBurning == false) {
			burn ();
		} 
		if (DoTTicking==false) {
			DoTdamage = damage;
			DoTtimeDone = 0;
			DoTtotalTime = totalTimeInSeconds;
			DoTintervalSeconds = intervalInSeconds;
			StartCoroutine(waitForDoTTrigger());
			DoTTicking = true;
		}else{
			DoTtimeDone = 0;
		}
	}

	/// <summary>
	/// Each tick schedules the next one, so the chain runs until DoTtotalTime is reached or the
	/// character dies.
	/// </summary>
	IEnumerator waitForDoTTrigger () {
		yield return new WaitForSeconds(DoTintervalSeconds);
		DoTTriggers ();
	}
	/// <summary>
	/// A dead character stops the chain without clearing DoTTicking.
	/// </summary>
	void DoTTriggers(){
		if (isDead == false) {
			DoTtimeDone = DoTtimeDone + DoTintervalSeconds;
			print ("DoTtimeDone: " + DoTtimeDone);
			// Freeze chance stored by Enemy when a spell both ignites and freezes; it is tried
			// again on every tick.
			if (activeFreezeChance>0 && checkIfChanceTriggers (activeFreezeChance)) {
				freeze(freezeTime * calcCritModifier()*calcdamageInclBasicResistance()); // bereits erhöhter debuff soll nicht öfter erhöht werden, falls er mehrfach in kurzer zeit taucht
			}
			takeDamage (DoTdamage * calcCritModifier()*calcdamageInclBasicResistance());
			if (DoTtimeDone < DoTtotalTime) {
				StartCoroutine(waitForDoTTrigger());
			} else {
				// Resets burn and stored freeze data so the next DoT starts clean.
				DoTtimeDone = 0;
				endBurning();
				if (activeFreezeChance>0) {
					activeFreezeChance = 0;
					freezeTime = 0;
				}
				DoTTicking = false;
			}
		}
	}

	public void healSelf(float healAmount){
		if (effectSoundHeal != null) { // play only if audiosource is available
			if (!effectSoundHeal.isPlaying){ // avoid cracsk by playing simultaneously
				 effectSoundHeal.Play();
			}
		}
		// Uses the cached critModifier from the last roll; the amount is rounded up.
		healthManager.addHP (Mathf.CeilToInt (healAmount*critModifier));
	}
	public void throwBack(float units, Vector3 spellOrigin){ // throws back relative to the direction where the spell came from
		if (effectSoundAir != null) { // play only if audiosource is available
			if (!effectSoundAir.isPlaying){ // avoid cracsk by playing simultaneously
				effectSoundAir.Play();
			}
		}
		if (navMeshAgent != null && navMeshAgent.enabled==true) {
			navMeshAgent.ResetPath();
		}
		Debug.Log("throwing back "+this.name+ ", navmeshagent settings: updateposition: "+navMeshAgent.updatePosition+" updaterotation: "+navMeshAgent.updateRotation);
		Debug.Log("thrown back "+units*critModifier +" units");
		// Pushes directly away from spellOrigin by units, e.g. origin 2 units ahead and units 3
		// gives a point 3 units behind.
		Vector3 knockBackDirection = spellOrigin-this.transform.position;
		Vector3 normalizedknockBackDirection = knockBackDirection.normalized;
		Vector3 thrownBackPosition = normalizedknockBackDirection*(-units) + this.transform.position;
		Debug.Log ("throwback "+name+" to "+thrownBackPosition);
		// Tween moves the transform itself; the NavMeshAgent path was reset first so it does not
		// pull the character back.
		iTween.MoveTo(this.gameObject, iTween.Hash("position", thrownBackPosition, "time",1f,"easetype","easeOutQuint","oncomplete", "finishedThrowingBack","islocal",true));
	}
	void finishedThrowingBack(){
	}
	public void knockOver(float seconds){
		Debug.LogWarning(name+" is knocked over and unable to move for "+seconds*critModifier);
	}

	public virtual void freeze(float seconds){
		Debug.Log("is freezing for "+seconds);
		stopAction();
		frozen = true;
		endBurning ();

		if (effectSoundIce != null) { // play only if audiosource is available
			if (!effectSoundIce.isPlaying){ // avoid cracsk by playing simultaneously
				effectSoundIce.Play();
			}
		}
		// Zero seconds leaves the character frozen until unfreeze is called elsewhere. An unfreeze
		// still pending from an earlier freeze is dropped.
		CancelInvoke("unfreeze");
		if(seconds!=0){
			Invoke ("unfreeze", seconds);
        }		
		for (int i=0; i<affectedObjects.Count; i++) {
			if(affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) { // look for materials only if there is the possibility
				Debug.LogWarning(name+"looking for frozenmats.count");
				
				//	change color to blue
				if (frozenMaterial.Count <= i) {
					affectedObjects [i].renderer.material = frozenMaterial [0];
				} 
				else {
					Debug.Log("change frozenmat to "+frozenMaterial[i]);
					affectedObjects [i].renderer.material = frozenMaterial [i];
				}
			}
			
		}		
	}
	/// <summary>
	/// Restores movement and default materials; called by Invoke after freeze or by burn.
	/// </summary>
	public void unfreeze(){		
		frozen = false;
		resumeAction ();
		for (int i=0; i<affectedObjects.Count; i++) {
			if(affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) { // look for materials only if there is the possibility

				if (defaultMaterial.Count <= i) {
					affectedObjects[i].renderer.material = defaultMaterial[0];
				} 
				else {
					affectedObjects[i].renderer.material = defaultMaterial[i];
				}
			}
		}
	}
	/// <summary>
	/// Fire cancels an active freeze before the flames start.
	/// </summary>
	public void burn(){
		isBurning = true;
		wasBurnt = true;
		if (frozen == true) {
			unfreeze ();
		}

		if (effectSoundFire != null) { // play only if audiosource is available
			if (!effectSoundFire.isPlaying){ // avoid cracsk by playing simultaneously
				effectSoundFire.Play();
			}
		}
		for (int i=0; i<affectedObjects.Count; i++) {
			if(affectedObjects[i].particleEmitter != null){
			affectedObjects [i].particleEmitter.emit = true;
			}
		}
	}
	public void endBurning(){
		isBurning = false;

		if (effectSoundFire != null) { // play only if audiosource is available
			if (effectSoundFire.isPlaying){ // avoid cracsk by playing simultaneously
				effectSoundFire.Stop();
			}
		}

		for (int i=0; i<affectedObjects.Count; i++) {
			Debug.Log("affected Objects: "+affectedObjects[i].name+ " witch particleemiter: " + (affectedObjects[i].particleEmitter != null));
			if(affectedObjects[i].particleEmitter != null){
				affectedObjects [i].particleEmitter.emit = false;
			}
		}
	}
	/// <summary>
	/// amount is a percent of startSpeed, e.g. 30 on speed 5 gives 3.5. Each call adds another
	/// resetSpeed Invoke, and the first one to fire restores full speed.
	/// </summary>
	public void slow(float seconds, float amount){ // amount is percentage speed reduced
		Debug.Log("startspeed: "+startSpeed);
		float newWalkSpeed = startSpeed * ((100-amount)/100);
		
		Debug.Log("new speed: "+newWalkSpeed);
		navMeshAgent.speed = newWalkSpeed;
		
		Invoke("resetSpeed",seconds);
		Debug.Log("slow "+amount+" for "+seconds+" seconds");
	}
	
	protected void resetSpeed(){
		navMeshAgent.speed = startSpeed;
	}

	/// <summary>
	/// The agent is disabled so it cannot move while frozen; animator speed 0 pauses the pose.
	/// </summary>
	public void stopAction(){
		Debug.LogWarning(name+" is freezing now");
		Debug.Log("stopping "+name);

		stopped = true;
		if (navMeshAgent.enabled == true) {
			navMeshAgent.Stop();
			navMeshAgent.enabled = false;
		}
		animator.speed = 0f;
	}

	public virtual void resumeAction(){
		navMeshAgent.enabled = true;
		Debug.LogWarning("navmeshagent is activated");
		navMeshAgent.Resume();
		animator.speed = 1f;
		stopped = false;
	}

	public void registerDamageDealer(DamageDealer damagedealer){
		damageDealer = damagedealer;
	}
}

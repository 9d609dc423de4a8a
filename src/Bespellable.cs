/*
 * Applies spell results to a scene object: push-back, timed burning and timed freezing, each
 * enabled by its own inspector setting. doSpellEffect reads the spell's values from a dictionary
 * keyed by string and routes them to throwBack, burn and freeze. Burning and freezing exclude each
 * other. Each one clears the other's pending timer with CancelInvoke, which drops every pending
 * Invoke on this component, and ends the other state at once. Materials are swapped per entry of
 * affectedObjects by matching index in the relevant list, falling back to entry 0 when the list is
 * shorter.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bespellable : MonoBehaviour {

	public bool markAsBespellable = false;
	
	public float burnForSeconds = 0;
	
	public float freezeForSeconds = 0;
	
	public bool pushable = false;

	public bool growable;
	
	
	
	public AudioSource freezeSound;
	public AudioSource burnSound;
	
	
	public StandardElement showElementObject;
	
	public string diaologueText;
	
	public GameObject dialogueOriginObj;
	
	public bool removeCurrentTutorialMsg;
	
	private bool isBurning;
	
	private bool isFrozen;
	
	private bool wasBurnt;
	
	public List<Material> defaultMaterial = new List<Material>();
	
	public List<Material> frozenMaterial = new List<Material>();
	
	public List<Material> burntMaterial = new List<Material>();
	
	public List<GameObject> affectedObjects = new List<GameObject>();
	
	void Awake() {
		if (markAsBespellable) {
			tag = "bespellable";
		}
	}
	
	void Start() {
		// With no affected objects assigned, the object itself is the only one whose materials and
		// emitters change.
		if (affectedObjects.Count == 0) {
			affectedObjects.Add(gameObject);
		}
	}

	public void doSpellEffect(Dictionary<string, float> spellEffects, Vector3 spellOrigin, SpellEffect additionalEffect = null) {
		
		if (pushable) {
			// When pushable, the dictionary must contain "throwBack" and "multiplyRate", and the
			// push distance is their product; for example, 2 × 1.5 = 3 units.
			throwBack(spellEffects["throwBack"] * spellEffects["multiplyRate"], spellOrigin);
		}
		
		if (burnForSeconds > 0) {
			
			// The "ignite" key is optional, and the burn duration comes from burnForSeconds alone,
			// without scaling.
			if (spellEffects.ContainsKey("ignite") && spellEffects["ignite"] > 0) {
				burn(burnForSeconds);
			}
		}
		
		
		if (freezeForSeconds > 0) {
			// Here "freezeChance" must be present, but only whether it is positive matters. The
			// duration is scaled, e.g. 3 s × multiplyRate 2 = 6 s.
			if (spellEffects["freezeChance"] > 0) {
				freeze(freezeForSeconds * spellEffects["multiplyRate"]);
			}
			
			
		}
		
		
	}
	
	public void freeze(float seconds) {
		// A second freeze while already frozen is ignored and does not extend the timer.
		if (!isFrozen) {
			isFrozen = true;
		
			if (freezeSound != null) {
				Debug.Log("freezesound should be started. is it already playing? " + freezeSound.isPlaying);
				// A freeze sound that is already playing is restarted from the beginning.
				if (!freezeSound.isPlaying) {
					freezeSound.Play();
				}
				else {
					freezeSound.Stop();
					freezeSound.Play();
				}
			}
		
			if (isBurning) {
				CancelInvoke();
				endBurning();
				
			}
		
			if (isBurning) {
				endBurning();
			}
		
			// With seconds 0 no unfreeze is scheduled, so the object stays frozen until unfreeze
			// or burn is called.
			if (seconds != 0) {
				Invoke("unfreeze", seconds);
			}
		
			if (GetComponent<Animator>() != null) {
				// Speed 0 pauses the Animator, and unfreeze does not restore it.
				GetComponent<Animator>().speed = 0;
			}
		
			Debug.LogWarning(name + "is freezing now. affectedobjects.count is " + affectedObjects.Count);
			for (int i = 0; i < affectedObjects.Count; i++) {
			
			
				Debug.LogWarning("meshrenderer? " + affectedObjects[i].GetComponent<MeshRenderer>());
			
				if (affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) {
				
				
					Debug.LogWarning(name + "looking for frozenmats.count");
					// Index fallback: with three affected objects and one frozen material, all
					// three get frozenMaterial[0].
					if (frozenMaterial.Count <= i) {
						affectedObjects[i].renderer.material = frozenMaterial[0];
					}
				
					else {
						Debug.Log("change frozenmat to " + frozenMaterial[i]);
						affectedObjects[i].renderer.material = frozenMaterial[i];
					}
				}
			}
		}
		
		
	}
	
	public void unfreeze() {
		
		Debug.LogWarning("is unfreezing");
		
		isFrozen = false;
		
		for (int i = 0; i < affectedObjects.Count; i ++) {
			// Once burnt, thawing restores the burnt material, when one is set, instead of the
			// default one.
			if (wasBurnt && burntMaterial.Count > 0) {
				if (affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) {
					
					if (burntMaterial.Count <= i) {
						affectedObjects[i].renderer.material = burntMaterial[0];
					}
					
					else {
						affectedObjects[i].renderer.material = burntMaterial[i];
					}
					
				}
				
			}
			
			else if (affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) {
				if (defaultMaterial.Count <= i) {
					affectedObjects[i].renderer.material = defaultMaterial[0];
				}
				
				else {
					affectedObjects[i].renderer.material = defaultMaterial[i];
				}
			}
		}
		
	}
	
	
	
	public void burn(float secondsToBurn) {
		
		if (burnSound != null && !burnSound.isPlaying) {
			burnSound.Play();
		}
		
		// Burning thaws first: CancelInvoke drops the pending unfreeze timer, then unfreeze runs
		// immediately.
		if (isFrozen) {
			CancelInvoke();
			unfreeze();
		}
		
		// Burning again while already burning replays nothing but the sound check, and the end
		// time is not extended.
		if (!isBurning) {
			
			isBurning = true;
			
			wasBurnt = true;
			
			for (int i = 0; i < affectedObjects.Count; i ++) {
				if (affectedObjects[i].particleEmitter != null) {
					affectedObjects[i].particleEmitter.emit = true;
				}
			}
			
			Invoke("endBurning", secondsToBurn);
		}
		
		
	}
	
	public void endBurning() {
		isBurning = false;
		
		if (burnSound != null && burnSound.isPlaying) {
			burnSound.Stop();
		}
		
		// Emitters and materials are changed only when burntMaterial has entries.
		if (burntMaterial.Count > 0) {
			for (int i = 0; i < affectedObjects.Count; i ++) {
				if (affectedObjects[i].particleEmitter != null) {
					affectedObjects[i].particleEmitter.emit = false;
				}
				if (affectedObjects[i].GetComponent<MeshRenderer>() != null || affectedObjects[i].GetComponent<SkinnedMeshRenderer>() != null) {
					if (burntMaterial.Count <= i) {
						affectedObjects[i].renderer.material = burntMaterial[0];
					}
					
					else {
						affectedObjects[i].renderer.material = burntMaterial[i];
					}
				}
			}
		}
	}
	
	//test behaviours
	public void throwBack(float units, Vector3 spellOrigin) {
		
		// Pushes straight away from the spell origin. With origin (0,0,0), position (3,0,4) and
		// units 5, the direction toward the origin is (-0.6,0,-0.8); negated and scaled it becomes
		// (3,0,4), so the target is (6,0,8).
		Vector3 dir = spellOrigin - transform.position;
		Vector3 normalDir = dir.normalized;
		Vector3 newWP = (normalDir * -units) + transform.position;
		
		// When the 2 s tween ends, iTween calls finishedAnim on this GameObject.
		iTween.MoveTo(gameObject, iTween.Hash("position", newWP, "time", 2f, "easetype", "easeOutQuart", "oncomplete", "finishedAnim"));
		
		
	}
	
	
	public void finishedAnim() {
		
		if (showElementObject != null) {
			showElement();
		}
		// A dialogue is shown only when both the text and its origin object are set.
		if (diaologueText != string.Empty && dialogueOriginObj != null) {
			
			showDialogue();
		}
		if (removeCurrentTutorialMsg) {
			TutorialManager.Instance.removeCurrentlyShownMessage();
		}
	}
	
	public void showElement() {

		showElementObject.gameObject.SetActive(true);
	}
	public void showDialogue() {
		
		Dialogue.Instance.showDialogueText(diaologueText, dialogueOriginObj, false, false);
		
	}
}

/*
 * Gives a scene object scripted reactions: fetching, burning, freezing, growing, dropping, looting
 * and tutorial prompts. Fetching is a polled trip with two legs. goAndFetch sends the SimpleNPC to
 * the item, and checkForDestination then runs every 0.1 s. On the first arrival it picks the item
 * up and heads for releaseAtTransform; on the second it releases the item, and carriedObject tells
 * the two legs apart. Looting needs makeLootAvailable first, after which a click sends the Player,
 * and hasBeenLooted then locks both looting and fetching. On destruction the object can unlock an
 * OffMeshLink and show or clear tutorial messages.
 */
using UnityEngine;
using System.Collections;

public class ActionHandler : MonoBehaviour {
	
	[HideInInspector]
	protected Vector3 startPos;
	
	protected SimpleNPC npcCharacter;
	
	
	
	//MAIN
	public string ActionIdentifier;
	
	public string showTutorialMsgAfterDestruction;
	
	public float showTutorialMsgAfterDestructionDelay = 0;
	
	public bool destroyCurrentTutMsgAfterDestruction;
	
	
	//TUT/MSGS
	public string showTutorialMessage;
	
	public float showTutorialMessageDelay = 0; 
	
	public StandardElement showElementObject;
	
	//FETCHABLE
	public GameObject objToFollow;
	
	private GameObject ObjToFetch;
	
	private Transform fetchDestination;
	
	private Transform releaseAtTransform;
	
	private GameObject carriedObject;
	
	private Item itemToLoot;
	
	public string doAfterLooting;
	
	private bool hasAlreadyBeenLooted;

	//BURNABLE
	
	public ParticleEmitter BurnParticleSystem;
	
	public float burnTime = 0;
	
	
	//FREEZABLE
	
	public ParticleEmitter FreezeParticleSystem;
	
	public bool unlockOffmeshLinkOnDestroy;
	
	/// <summary>
	/// Caches the SimpleNPC used by the fetch methods, which need one on the same GameObject.
	/// </summary>
	void Awake() {
		npcCharacter = GetComponent<SimpleNPC>();
	}
	
	//fetchable
	public void goAndFetch(Transform destination, GameObject itemToFetch, Transform parReleaseAtTransform) {
		
		Debug.Log("go and fetch!");
		// Nothing happens once hasBeenLooted has run. Polling starts after 0.2 s and repeats every
		// 0.1 s until a CancelInvoke.
		if (!hasAlreadyBeenLooted) {
			
			fetchDestination = destination;
		
			ObjToFetch = itemToFetch;
		
			releaseAtTransform = parReleaseAtTransform;
		
			npcCharacter.moveTo(destination);
			
			InvokeRepeating("checkForDestination", 0.2f, 0.1f);
		}
    	
	}
	
	void checkForDestination() {
		Debug.Log("ActionHandler checks for destinationreached...");
		if (npcCharacter.checkIfDestinationReached()) {
			Debug.Log(name + " has reached Destination. Carried Obj: " + carriedObject);
			// A non-null carriedObject means the pickup leg is done, so this arrival is at
			// releaseAtTransform.
			if (carriedObject != null) {
				Debug.Log(name + "releasing Object " + ObjToFetch);
				releaseObj(carriedObject);
			}
			else {
				pickUpObjectAndBringHome(ObjToFetch);
			}
		}
	}
	
	public void pickUpObjectAndBringHome(GameObject objToPickUp) {
		// Stops the first leg's polling before starting a new loop; without this, both loops would
		// run side by side.
		CancelInvoke();
		pickUpObject(objToPickUp);
		
		Debug.Log("picked up, starting for home");
		
		npcCharacter.moveTo(releaseAtTransform);
    	
		InvokeRepeating("checkForDestination", 0.2f, 0.1f);
		
	}
	
	public void pickUpObject(GameObject objToPickUp) {
		// The item follows this GameObject through an added FollowSomething component rather than
		// by parenting, and releaseObj removes that component again.
		FollowSomething follow = objToPickUp.AddComponent<FollowSomething>();
		
		follow.objectToFollow = gameObject;
		
		carriedObject = objToPickUp;
		
	}
	
	public void releaseObj(GameObject objToRelease) {
		// Ends polling, so the trip is over once the item is let go.
		CancelInvoke();
		
		carriedObject = null;
			
		
		FollowSomething follow = objToRelease.GetComponent<FollowSomething>();
		
		if (follow != null) {
			Destroy(follow);
		}
		
		
	}
	
	//burnable
	
	public void burn() {
		particleEmitter.emit = true;
	}
	
	public void burnAndDestroy() {
		burn();
		
		StartCoroutine(DestroySelf());
	}
	
	public IEnumerator DestroySelf() {
		 
		// Waits burnTime seconds (0 by default) and then destroys this GameObject, which also runs
		// OnDestroy.
		yield return new WaitForSeconds(burnTime);
		

		Destroy(gameObject);
	}
	
	//freezable
	
	public void freeze() {
		// Prefers Bespellable over Character. With a duration of 0, Bespellable schedules no
		// unfreeze, so the object stays frozen.
		if (GetComponent<Bespellable>() != null) {
			GetComponent<Bespellable>().freeze(0);
		}
		else if (GetComponent<Character>() != null) {
			GetComponent<Character>().freeze(0);
		}
		
	}
	
	public void grow() {
		if (gameObject.GetComponent<Plant>() != null) {
				gameObject.GetComponent<Plant>().grow();
			}
		if (destroyCurrentTutMsgAfterDestruction) {
			TutorialManager.Instance.removeCurrentlyShownMessage();
		}
	}
	
	public void spawnSomething(GameObject objToSpawn) {
		
	}
	
	//MAIN
	
	public void makeLootAvailable(Item loot) {
		
		itemToLoot = loot;
	}
	
	public void dropToFloor() {
		Debug.Log("droping to floor: " + showTutorialMessage);
		// The tutorial message is shown only while the object is still unlooted.
		if (showTutorialMessage != string.Empty && !hasAlreadyBeenLooted) {
			showTutorial();
		}
		
		
		Debug.LogWarning("adding rigidbody on: " + gameObject.name);
		
		// Stops running tweens so iTween no longer moves the object, then adds a Rigidbody with
		// every position and rotation axis frozen.
		iTween.Stop(gameObject);
		
		gameObject.AddComponent<Rigidbody>();
		
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	public void moveDown() {
		// Unparents first so the move happens in world space with no parent carrying the object.
		// The tween lowers it by its renderer's height over 2 s; for example, y 5 with a height of
		// 2 ends at y 3.
		transform.parent = null;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - renderer.bounds.size.y, transform.position.z), "time", 2f, "easetype", "easeOutQuint"));
		
		
	}
	
	//shared behaviours
	
	public void OnMouseDown() {
		Debug.Log("Onmousedown on " + name + " itemtoloot: " + itemToLoot);
		// Clicks do nothing until makeLootAvailable has set an item, and nothing after
		// hasBeenLooted has cleared it. This handler is passed along with the position and the
		// item.
		if (!hasAlreadyBeenLooted && itemToLoot != null) {
			
			Player.Instance.goAndLoot(gameObject.transform.position, itemToLoot, this);
		}
	}
	
	public void showTutorial() {
		TutorialManager.Instance.showMessage(showTutorialMessage, showTutorialMessageDelay);
	}
	
	public void showDialogue() {
		
	}
	
	public void showElement() {
		
		showElementObject.gameObject.SetActive(true);
	}
	
	//and then comes feedback!
	public void hasBeenLooted() {
		Debug.LogWarning("has been looted feedback has arrived!");
		// Blocks further looting and fetching. doAfterLooting is a component type name added by
		// string; an empty one adds nothing.
		hasAlreadyBeenLooted = true;
		itemToLoot = null;
		if (doAfterLooting != string.Empty) {
			gameObject.AddComponent(doAfterLooting);
		}
	}
	
	void OnDestroy() {
		// Needs an OffMeshLink on this GameObject whenever the flag is set.
		if (unlockOffmeshLinkOnDestroy) {
			GetComponent<OffMeshLink>().activated = true;
			
			
		}
		if (showTutorialMsgAfterDestruction != string.Empty) {
			TutorialManager.Instance.showMessage(showTutorialMsgAfterDestruction, showTutorialMsgAfterDestructionDelay);
		}
		if (destroyCurrentTutMsgAfterDestruction) {
			TutorialManager.Instance.removeCurrentlyShownMessage();
		}

	}
}

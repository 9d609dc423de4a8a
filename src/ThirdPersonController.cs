using UnityEngine;

/// <summary>
/// On the player. A pointer release finishes a chain, ends a button or saved-spell click, casts a
/// ready spell, or else walks the player to the point under the pointer. Also walks to loot and
/// picks it up on arrival.
/// </summary>
public class ThirdPersonController : MonoBehaviour {

	public static ThirdPersonController Instance;
	[HideInInspector]
	public bool blocked;
	[HideInInspector]
	public bool mouseDownForAction;
	[HideInInspector]
	public bool mouseDownForSpellReactivation;
	public float lootDistance = 1f;

	private NavMeshAgent navMeshAgent;
	private Vector3 lootTarget;
	private Item itemToLoot;
	private ActionHandler lootFeedbackObj;

	void Awake() {
		Instance = this;
		navMeshAgent = GetComponent<NavMeshAgent>();
	}

	void Update() {
		if(!blocked && Input.GetMouseButtonUp(0)) {
			if(CastController.Instance.spellCraftingStarted) {
				Debug.Log("finishing the spell chain");
				CastController.Instance.finishSpell();
			}
			else if(mouseDownForAction) {
				mouseDownForAction = false;
			}
			else if(mouseDownForSpellReactivation) {
				mouseDownForSpellReactivation = false;
			}
			else if(CastController.Instance.spellReady) {
				CastController.Instance.createSpell();
			}
			else {
				walkToPointer();
			}
		}
		if(itemToLoot != null) {
			checkForLoot();
		}
	}

	private void walkToPointer() {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit, 100)) {
			Debug.Log("walking to " + hit.point);
			navMeshAgent.SetDestination(hit.point);
		}
	}

	public void goAndLoot(Vector3 target, Item item, ActionHandler objToGiveFBAfterLoot) {
		Debug.Log("going to loot " + item.name);
		lootTarget = target;
		itemToLoot = item;
		lootFeedbackObj = objToGiveFBAfterLoot;
		navMeshAgent.SetDestination(target);
	}

	/// <summary>
	/// Loots once the player is within lootDistance of the target, measured on the ground.
	/// </summary>
	private void checkForLoot() {
		Vector3 playerPos = new Vector3(transform.position.x, 0, transform.position.z);
		Vector3 targetPos = new Vector3(lootTarget.x, 0, lootTarget.z);
		if(Vector3.Distance(playerPos, targetPos) <= lootDistance) {
			Item item = itemToLoot;
			ActionHandler feedbackObj = lootFeedbackObj;
			itemToLoot = null;
			lootFeedbackObj = null;
			if(Inventory.Instance.addInventoryItem(item)) {
				feedbackObj.hasBeenLooted();
			}
		}
	}
}

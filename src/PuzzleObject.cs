using UnityEngine;

/// <summary>
/// A puzzle solved by the spell whose code matches solution: it runs its ActionHandler's action
/// and makes its loot available.
/// </summary>
public class PuzzleObject : MonoBehaviour {

	public bool areaSpellActivated;
	public string solution;
	public Item loot;

	private ActionHandler actionHandler;

	void Awake() {
		actionHandler = GetComponent<ActionHandler>();
	}

	public void checkSpellCode(string code) {
		if(code == solution) {
			Debug.Log(name + " solved with " + code + ", doing " + actionHandler.ActionIdentifier);
			gameObject.SendMessage(actionHandler.ActionIdentifier);
			if(loot != null) {
				actionHandler.makeLootAvailable(loot);
			}
		}
		else {
			Debug.Log(name + ": spellcode " + code + " does not solve this puzzle");
		}
	}
}

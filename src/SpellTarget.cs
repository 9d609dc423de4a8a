using UnityEngine;

/// <summary>
/// Where a spell aimed at this object flies to; its own object when nothing else is set.
/// </summary>
public class SpellTarget : MonoBehaviour {

	public GameObject spellTargetObj;

	void Awake() {
		if(spellTargetObj == null) {
			spellTargetObj = gameObject;
		}
	}
}

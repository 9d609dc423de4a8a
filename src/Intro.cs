using UnityEngine;

/// <summary>
/// The start menu's intro, whose villager says the texts thrown at it.
/// </summary>
public class Intro : MonoBehaviour {

	public static Intro Instance;
	public TalkyVillager villager;

	void Awake() {
		Instance = this;
	}

	public void throwThisText(string text) {
		villager.sayIt(text);
	}
}

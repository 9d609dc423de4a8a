/*
 * Tutorial hook: solved ends the spell circle tutorial through its singleton.
 */
using UnityEngine;

public class SpellMixingTutorial : MonoBehaviour {

    void Start()
    {
		Debug.LogWarning ("added spellmixing tutorial to castcontroller");
    }

    public void solved()
    {
        Debug.Log("solved spellmixing tutorial");
        SpellCircleTutorial.Instance.endTutorial();
    }
}

/*
 * Stores a spell effect's nine attributes and exposes them as a name-keyed dictionary, which
 * CastController copies and sums. It can also link one additional effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellEffect : MonoBehaviour {

	public float ignite;
	public float freezeChance;
	public float slowRate;
	public float knockOverChance;
	public float reach;
	public float throwBack;
    public float multiplyRate;
    public float directDamage;
    public float directHeal;
	public SpellEffect additionalSpellEffect;

	public Dictionary<string, float> spellAttributes = new Dictionary<string, float>();

	// Use this for initialization
	void Start () {
	
	}
    
    /// <summary>
    /// Built once, on the first call, from the field values and then cached, so later field changes
    /// are not reflected. Callers receive the cached instance itself and must copy it before
    /// changing values.
    /// </summary>
    public Dictionary<string, float> getSpellEffect() {
        if(spellAttributes.Count == 0) {
            spellAttributes.Add("ignite", ignite);
            spellAttributes.Add("freezeChance", freezeChance);
            spellAttributes.Add("slowRate", slowRate);
            spellAttributes.Add("knockOverChance", knockOverChance);
            spellAttributes.Add("reach", reach);
            spellAttributes.Add("throwBack", throwBack);
			Debug.LogWarning(name + "    SPELLEFFECT MULTIPLYRATE: " + multiplyRate);
            spellAttributes.Add("multiplyRate", multiplyRate);
            spellAttributes.Add("directDamage", directDamage);
            spellAttributes.Add("directHeal", directHeal);
        }
        return spellAttributes;
    }
	public SpellEffect getAdditionalSpellEffect() {
		if(additionalSpellEffect!=null) {
			return additionalSpellEffect;
		}
		else {
			return null;
		}
	}

	
}

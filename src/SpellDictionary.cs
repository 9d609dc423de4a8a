/*
 * Maps special element combinations to their containers. Start indexes each listed object's
 * SpecialSpellContainer by spellReference, and lookUpSpell joins the given identifiers and returns
 * the match or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellDictionary : MonoBehaviour {
	public SpellContainer steam;
	public SpellContainer rain;
	public static SpellDictionary Instance;
	public List<GameObject> specialSpellGO = new List<GameObject>();

	private Dictionary<string,SpecialSpellContainer> specialSpells = new Dictionary<string,SpecialSpellContainer>();

	void Awake() {
		Instance = this;
	}

	void Start() {
		// Dictionary.Add throws on a duplicate spellReference, and an object without a
		// SpecialSpellContainer fails on the null component.
		for(int i = 0 ; i < specialSpellGO.Count ; i++) {
			print ("------------ spellreference: " + specialSpellGO[i].GetComponent<SpellContainer>());
			specialSpells.Add(specialSpellGO[i].GetComponent<SpecialSpellContainer>().spellReference, specialSpellGO[i].GetComponent<SpecialSpellContainer>());
		}
	}

	/// <summary>
	/// Keys must match CastController's sorted join; for example, identifiers A and F form "AF".
	/// </summary>
	public SpecialSpellContainer lookUpSpell(List <string> castSpell) {
		string spellIdentifier = string.Empty;
		for (int i = 0; i < castSpell.Count; ++i)
		{
			spellIdentifier += castSpell[i];	
		}
		if(specialSpells.ContainsKey(spellIdentifier)) {
			print ("Looked up key: " + spellIdentifier + ": " + specialSpells[spellIdentifier]);
			return specialSpells[spellIdentifier];
		}
		return null;
	}
}

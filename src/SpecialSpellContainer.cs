/*
 * A spell container keyed by spellReference, the sorted element identifier string.
 */
using UnityEngine;

public class SpecialSpellContainer : SpellContainer {

	public string spellReference;
}

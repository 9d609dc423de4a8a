using UnityEngine;

/// <summary>
/// Effect prefabs for each kind of target.
/// </summary>
public class SpellContainer : MonoBehaviour {
		public GameObject PlayerSpell;
		public GameObject EnemySpell;
		public GameObject AreaSpell;
		public GameObject PuzzleSpell;	
}

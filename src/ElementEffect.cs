/*
 * Holds the particle explosion object for a spell effect prefab.
 */
using UnityEngine;

public class ElementEffect : MonoBehaviour {

	public GameObject particleExplosion;
}

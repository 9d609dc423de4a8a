/*
 * An element effect with a transparent child whose mesh createSpell replaces.
 */
using UnityEngine;

public class ObjectElementEffect : ElementEffect {

	public GameObject transparentMeshObject;
}

using UnityEngine;

/// <summary>
/// Explosion that removes a given object before emitting.
/// </summary>
public class ObjectParticleExplosion : ParticleExplosion {

	public GameObject objToDestroy;

	public override void explode () {
		Destroy(objToDestroy);
		particleEmitter.emit = true;
	}

	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Switches its particle emitter on when explode is called, and destroys its parent object when it
 * is itself destroyed.
 */
using UnityEngine;

public class ParticleExplosion : MonoBehaviour {
	
	protected ParticleEmitter particleEmitter;

	// Use this for initialization
	void Start () {
		particleEmitter = GetComponent<ParticleEmitter>();
	}

	public virtual void explode() {

			particleEmitter.emit = true;
	}

	void OnDestroy() {
		Destroy(transform.parent.gameObject);
	}
}

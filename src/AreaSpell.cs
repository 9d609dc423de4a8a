/*
 * Moves an area spell toward its target each frame and, once it arrives, plays the explosion and
 * applies the spell to everything inside a sphere around the impact point. Objects are handled by
 * tag: enemies and players get the spell effects, puzzle objects that accept area spells get the
 * spell code, and bespellable objects get the effects.
 */
using UnityEngine;

public class AreaSpell : Spell {
	
	protected override void Update()
	{
		if(moveIt)
		{
			// Re-aiming before each step keeps the spell homing on a moving target; at speed 10
			// and a 0.02 s frame it advances 0.2 units.
			transform.LookAt(target);
			transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);
			if(Vector3.Distance(transform.position, target.position)<0.2)
			{
				spellImpactPosition = transform.position;
				particleEmitter.emit = false;
			    ElementEffect renderEffects = GetComponent<ElementEffect>();
				ParticleAnimator particleAnim = renderEffects.particleExplosion.GetComponent<ParticleAnimator>();
				particleAnim.colorAnimation = modifiedColors;
                renderEffects.particleExplosion.GetComponent<ParticleExplosion>().explode();
                renderEffects.particleExplosion.audio.Play();
                // Clearing the flag makes the impact and hit handling below run only once.
                moveIt = false;
				 // Radius is 2 units, so anything with a collider within that distance of the
				 // impact is hit.
				 Collider[] hitColliders = Physics.OverlapSphere(transform.position, 2f);
				 foreach( Collider hitCollider in hitColliders)
				 {
				 	if(hitCollider)
				 	{
				 		if((hitCollider.gameObject.tag == "enemy") && (hitCollider.gameObject.GetComponent<Enemy>() != null))
				 		{
				 			hitCollider.gameObject.GetComponent<Enemy>().doSpellEffect(spellEffects,spellImpactPosition,null);
				 		}
                        if (hitCollider.gameObject.tag == "Player")
                        {
                            Debug.LogWarning("Player " + hitCollider.gameObject.name + " has been hit!");
                            if (hitCollider.gameObject.GetComponent<Player>() != null)
                            {
                                hitCollider.gameObject.GetComponent<Player>().doSpellEffect(spellEffects, spellImpactPosition, null);
                            }
                        }
				 		if((hitCollider.gameObject.tag == "puzzle") && (hitCollider.gameObject.GetComponent<PuzzleObject>() != null) && (hitCollider.gameObject.GetComponent<PuzzleObject>().areaSpellActivated == true))
						{
							hitCollider.collider.GetComponent<PuzzleObject>().checkSpellCode(spellCode);
						}
						if(hitCollider.gameObject.tag == "bespellable")
						{
							Debug.Log("bespellable");
							hitCollider.collider.GetComponent<Bespellable>().doSpellEffect(spellEffects,spellImpactPosition,null);
						}
				 	}
				 }
					
			}
		}
	}
	
	void OnDestroy()
	{
		
	}
}

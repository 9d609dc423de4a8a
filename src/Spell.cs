/*
 * A launched spell that, once launchIt sets it moving, turns toward target each frame and flies at
 * speed. Within 0.2 units it stops emitting and applies itself by the target's tag: it checks
 * spellCode against a puzzle, or hands spellEffects to an enemy, the player or a bespellable
 * object. It then destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spell : MonoBehaviour {
	public SpellEffect additionalSpellEffect;

	protected Vector3 spellImpactPosition;

	protected bool moveIt = false;
	protected float speed;

	public string spellCode;
	[HideInInspector]
	public Color[] modifiedColors;
    [HideInInspector]
    public Transform target;
    [HideInInspector]
    public GameObject targetCharacter;

    /// <summary>
    /// CastController replaces this with its own copy before launch.
    /// </summary>
    public Dictionary<string, float> spellEffects = new Dictionary<string, float>();

    // Use this for initialization
    void Start() {
		
    }

    protected virtual void Update() {
        if(moveIt) {
			//move to target
			transform.LookAt(target);
			transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);

			Vector3 playerPos = GameManager.Instance.PlayerChar.transform.position;
			if(Vector3.Distance(transform.position,target.position) < 0.2) {
				particleEmitter.emit = false;
				if(target.tag == "puzzle") {
					print ("checking spellcode: " + spellCode);
					target.GetComponent<PuzzleObject>().checkSpellCode(spellCode);
					moveIt = false;

				}
				else if(target.tag == "enemy") {
					targetCharacter.GetComponent<Enemy>().doSpellEffect(spellEffects,playerPos,null);
					moveIt = false;
				}
				else if(target.tag == "Player") {
					
					targetCharacter.GetComponent<Player>().doSpellEffect(spellEffects,playerPos,null);
					moveIt = false;
				}
				else if(target.tag == "bespellable") {
				    targetCharacter.GetComponent<Bespellable>().doSpellEffect(spellEffects,playerPos,null);
				}
				Destroy(gameObject);
            }
        }
    }
    /// <summary>
    /// targetPos is not stored; the flight follows target, which must be set before the next
    /// Update.
    /// </summary>
    public void launchIt(Vector3 targetPos, float parSpeed) {
        moveIt = true;
        speed = parSpeed;
    }
}

/*
 * A Spell subtype that adds no behaviour of its own.
 */
using UnityEngine;

public class EnemySpell : Spell {
}

using UnityEngine;

/// <summary>
/// Marks an NPC's agent; NPC looks it up in Start.
/// </summary>
public class NPCAgent : MonoBehaviour {
}

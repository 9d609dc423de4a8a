using UnityEngine;

/// <summary>
/// A plain rune without an object slot. A hidden one is revealed by switching its object on.
/// </summary>
public class StandardElement : Element {
}

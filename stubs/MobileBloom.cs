// Stand-in for the MobileBloom image effect (not its code): a component with nothing of its own;
// the game only finds it and switches it on and off.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}

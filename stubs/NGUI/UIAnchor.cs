// Stand-in for NGUI's UIAnchor: screen-edge anchoring is not simulated; only the runOnlyOnce flag the game toggles.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
}

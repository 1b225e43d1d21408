// Stand-in for NGUI's UIButton. A disabled button takes no taps (UICamera.Tap skips it), as NGUI turns its collider off.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

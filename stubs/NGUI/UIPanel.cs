// Stand-in for NGUI's UIPanel: groups widgets; depth orders panels when drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
}

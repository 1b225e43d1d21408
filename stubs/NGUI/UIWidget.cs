// Stand-in for NGUI's UIWidget: the base of drawn UI elements (colour and draw depth only; nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

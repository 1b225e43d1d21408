// Stand-in for NGUI's UITooltip: nothing is drawn; the text on show is kept in UITooltip.shownText (null when hidden).
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	public static string shownText;

	// A null or empty text hides the tooltip.
	public static void Show(string text)
	{
		shownText = string.IsNullOrEmpty(text) ? null : text;
	}

	public static void ShowText(string text)
	{
		Show(text);
	}
}

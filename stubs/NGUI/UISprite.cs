// Stand-in for NGUI's UISprite: an atlas sprite widget, named by spriteName, with a fill ratio (bars)
// that NGUI keeps between 0 and 1.
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
	float fill = 1f;

	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}
}

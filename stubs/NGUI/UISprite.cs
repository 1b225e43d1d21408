// Stand-in for NGUI's UISprite: an atlas sprite widget, named by spriteName, with a fill ratio (bars).
public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

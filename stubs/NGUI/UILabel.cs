// Stand-in for NGUI's UILabel: a text widget. printedSize is estimated from the text and font size.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
	public Font trueTypeFont;

	// Each glyph is taken as half the font size wide; each line as one font size high.
	public Vector2 printedSize
	{
		get
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				if (line.Length > longest)
				{
					longest = line.Length;
				}
			}
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
		}
	}
}

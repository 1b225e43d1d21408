// Stand-in for NGUI's Localization: Assets holds no "Localization" table, so Get(key) returns the
// key itself; the language is kept and changing it broadcasts OnLocalize.
using UnityEngine;

public static class Localization
{
	static string mLanguage = "English";

	// Changing the language re-localizes live UILocalize labels, as NGUI broadcasts OnLocalize.
	public static string language
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage != value)
			{
				mLanguage = value;
				Engine.Broadcast("OnLocalize");
			}
		}
	}

	public static string Get(string key)
	{
		return key;
	}
}

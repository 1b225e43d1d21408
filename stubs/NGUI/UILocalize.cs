// Stand-in for NGUI's UILocalize: sets the UILabel on its object to Localization.Get(key) when it starts,
// when re-enabled and when the language changes (OnLocalize). NotSet (added by the game) stops it from
// overwriting the label again, so text the game wrote itself (e.g. "MAX") stays.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;
	public bool NotSet;

	bool started;

	void OnEnable()
	{
		if (started)
		{
			OnLocalize();
		}
	}

	void Start()
	{
		started = true;
		OnLocalize();
	}

	void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (NotSet || label == null)
		{
			return;
		}
		// As in NGUI, an empty key is taken from the label's text.
		if (string.IsNullOrEmpty(key))
		{
			key = label.text;
		}
		if (!string.IsNullOrEmpty(key))
		{
			label.text = Localization.Get(key);
		}
	}
}

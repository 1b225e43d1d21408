/*
 * Shows a localized tooltip while the object is held down and hides it on release. The text is
 * looked up again on every press, keyed by the GameObject's name.
 */
using UnityEngine;

public class CharacterTooltip : MonoBehaviour
{
    string description = string.Empty;
	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPress(bool isDown)
    {
        if (isDown)
        {
            SetDescription();
            UITooltip.Show(description);
        }
        else
        {
            UITooltip.Show(null);
        }
    }

    void SetDescription()
    {
        // The lookup key is the object's scene name, so renaming the object changes which text
        // appears.
        description = Localization.Get(gameObject.name);
    }
}

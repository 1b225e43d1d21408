/*
 * Writes the app version and the Android version code set in the Inspector into a label, for
 * example "Ver 1.2 (15)". It adds "!" unless the app identifier equals a fixed one.
 */
using UnityEngine;

public class VersionInfo : MonoBehaviour
{
    [SerializeField]
    private UILabel versionLabel;

    [SerializeField]
    private int androidVersionCode;

	void Start ()
    {
        string version = Application.version;
        string identifier = Application.identifier;
        string OnlyDev = "com.dravitix.bka";
        string alert = "!";


        if (OnlyDev == identifier)
            alert = string.Empty;

        versionLabel.text = string.Format("Ver {0} ({1}){2}", version, androidVersionCode, alert);
    }
}

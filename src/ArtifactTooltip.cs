/// <summary>
/// Builds and shows a tooltip for the artifact icon this component sits on, in two ways. Holding Z
/// while the equip panel is open works for the slot whose parent name matches the panel's current
/// object. A press event works anywhere except in the shop. Both paths call SetDescription. It
/// reads the icon texture's numeric name, looks up a localized text and fills its placeholders with
/// values computed from the saved level of that artifact.
/// </summary>
public class ArtifactTooltip : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Key prefix copied once from GameManager in Start and put in front of every level key read in
	/// AddDescription.
	/// </summary>
	private string saveTempString;

	private string description = string.Empty;

	public ArtifactTooltip() //constructor
	{
	}


	private void Start()
	{
		saveTempString =  GameManager.Instance.saveTempString;
	}


	private void Update()
	{
		// While the panel is closed, the else branch sends null to the tooltip on every frame.
		if (ArtifactEquipManager.Instance.IsOpened() == true)
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Z) == true)
			{
				// Every tooltip instance runs this Update, so the parent-name check keeps only the
				// currently selected slot reacting to Z.
				if (gameObject.transform.parent.gameObject.name ==  ArtifactEquipManager.Instance.GetCurrentObject().name)
				{
				    SetDescription();
				    UITooltip.Show(description);
				}
			}
			else
			{
				if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Z) == true)
				{
				    if (gameObject.transform.parent.gameObject.name == ArtifactEquipManager.Instance.GetCurrentObject().name)
					    UITooltip.Show( null);
				}
			}
		}
		else
		{
		    UITooltip.Show( null);
		}
	}


	public void OnPress(bool isDown)
	{
	    // The null check on Instance lets presses work even when no GameManager exists.
	    if (GameManager.Instance && GameManager.Instance.GetState() == GameManager.GameState.SHOP)
		    return;

	    if (isDown)
	    {
	        SetDescription();
	        UITooltip.ShowText(description);
	    }
	    else
	    {
	        UITooltip.ShowText(null);
	    }
	}


	private void SetDescription()
	{
	    // An empty slot has no texture, so it gets an empty description, and the int parse below
	    // is never reached.
	    if (gameObject.GetComponent<UITexture>().mainTexture == null)
	    {
	        description = string.Empty;
	        return;
	    }
	    // The texture name must be a plain integer, since int.Parse throws on anything else. For
	    // example, a texture named "15" gives the key "Artifact15_Desc".
	    int id = int.Parse(gameObject.GetComponent<UITexture>().mainTexture.name);
	    description = Localization.Get("Artifact"+id.ToString()+"_Desc");
	    AddDescription(id);
	}

    private void AddDescription(int num)
    {
        // Each case fills [%1], and some also fill [%2], using base + (level - 1) * step, so level
        // 1 shows the base value. Ids outside 1 to 20 leave the localized text unchanged.
        switch (num)
        {
            // At saved level 3 this gives 5 + (3 - 1) * 2 = 9.
            case 1: description = description.Replace("[%1]", (5+(EncryptedPlayerPrefs.GetInt(saveTempString+"SkullRingLevel")-1) * 2).ToString()); break;
            case 2: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"HeartStoneLevel")-1) * 3).ToString()); break;
            case 3: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"RingStrengthLevel")-1) * 2).ToString() ); break;
            case 4: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"MagicBookLevel")-1) * 2).ToString()); break;
            case 5: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"NecklaceDefenceLevel")-1) * 2).ToString()); break;
            case 6: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"MushroomLifeLevel")-1) * 2).ToString()); break;
            case 7: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"EyeTreaureLevel")-1) * 2).ToString()); break;
            case 8: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"SkullAccessoryLevel")-1) * 2).ToString()); break;
            case 9: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"ManaMarbleLevel")-1) * 2).ToString()); break;
            case 10 : description = description.Replace("[%1]",(10+(EncryptedPlayerPrefs.GetInt(saveTempString+"MushroomManaLevel")-1) * 2).ToString()); break;
            // Both placeholders use the same level but different bases. At level 2, [%1] = 7 and
            // [%2] = 12.
            case 11: description = description.Replace("[%1]", (5+(EncryptedPlayerPrefs.GetInt(saveTempString+"NecklaceManaLevel")-1) * 2).ToString());
                    description = description.Replace("[%2]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"NecklaceManaLevel")-1) * 2).ToString());
                    break;
            case 12: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"NecklaceTreasureLevel")-1) * 3).ToString()); break;
            case 13: description = description.Replace("[%1]", (5+(EncryptedPlayerPrefs.GetInt(saveTempString+"JewelProtectectionLevel")-1) * 2).ToString()); break;
            case 14: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"SpellBookRecluseLevel")-1) * 2).ToString()); break;
            // compute is level - 1. At level 4, compute = 3, so [%1] = 10 + 6 = 16 and [%2] =
            // CeilToInt(3 * 0.5 + 1) = CeilToInt(2.5) = 3.
            case 15: int compute = EncryptedPlayerPrefs.GetInt(saveTempString+"SpellBookDestroyerLevel")-1;
                    description = description.Replace("[%1]", (10+compute * 2).ToString());
                    description = description.Replace("[%2]", (UnityEngine.Mathf.CeilToInt(compute * 0.5f + 1f)).ToString());
                    break;
            case 16: description = description.Replace("[%1]", (5+(EncryptedPlayerPrefs.GetInt(saveTempString+"RingHealthLevel")-1) * 2).ToString());
                    description = description.Replace("[%2]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"RingHealthLevel")-1) * 2).ToString());
                    break;
            case 17: description = description.Replace("[%1]", (10+(EncryptedPlayerPrefs.GetInt(saveTempString+"RingManaLevel")-1) * 3).ToString()); break;
            case 18: description = description.Replace("[%1]", (20+(EncryptedPlayerPrefs.GetInt(saveTempString+"FeatherGriffonLevel")-1) * 4).ToString()); break;
            case 19: description = description.Replace("[%1]", (20+(EncryptedPlayerPrefs.GetInt(saveTempString+"CandlestickLuckLevel")-1) * 4).ToString()); break;
            case 20: description = description.Replace("[%1]", (5+(EncryptedPlayerPrefs.GetInt(saveTempString+"LampMagicLevel")-1) * 2).ToString()); break;
        }
    
    }
}

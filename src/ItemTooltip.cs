/*
 * Builds and shows a stat tooltip for an item icon while the icon is held down. On press, the
 * icon's texture name is used to look up the item in the shop data. The item's base attack or
 * defense line goes into the description. Unless the icon sits under a parent named UpgradeItem,
 * up to two option bonuses from the character's current option fields are appended with grade
 * color tags. Release hides the tooltip.
 */
using UnityEngine;

public class ItemTooltip : MonoBehaviour 
{
	/// <summary>
	/// Reset to empty by SetDescription on each press, so text from an earlier item never carries
	/// over.
	/// </summary>
	private string description=string.Empty;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Press passes true and shows the freshly built text; release passes false and sends null to
	/// UITooltip.Show, which is how the tooltip is cleared here.
	/// </summary>
	public void OnPress (bool isDown)
	{
		if(isDown)
		{		
			SetDescription();
			UITooltip.Show(description);
		}
		else
			UITooltip.Show(null);
	}

	void SetDescription()
	{
		// The texture name is the lookup key, so the icon's texture must be named exactly like the
		// item entry.
		ITEM item=ShopManager.Instance.FindItem(gameObject.GetComponent<UITexture>().mainTexture.name);
		description=string.Empty;

		// Types 1 to 7 each write one base line, and any other type leaves the description empty.
		// For a weapon with data1 10 and data2 15, the line reads Atk : 10 - 15 with the localized
		// label.
		switch(item.type)
		{
			case 1:	// Weapon
			{
				description+=Localization.Get("Atk")+" : "+item.data1+" - "+item.data2;
				// Icons under an UpgradeItem parent stop after the base stat, so option lines
				// appear only in other places.
				if(transform.parent.name=="UpgradeItem")
					return;
				// Each option line opens with a newline and [-], which closes the previous color,
				// then adds the grade tag. For example, option value 5 at grade 3 appends
				// Knockback[6699ff] +5%, while a value of 0 or less adds nothing.
				if(CharacterManager.Instance.weaponOption1>0)	// Weapon Option 1
					description+="\n[-]"+Localization.Get("Knockback")+GetColorItemGrade(CharacterManager.Instance.gradeWeaponOpt1)+" +"+CharacterManager.Instance.weaponOption1+"%";		
				if(CharacterManager.Instance.weaponOption2>0)	// Weapon Option 2
					description+="\n[-]"+Localization.Get("CriticalChance")+GetColorItemGrade(CharacterManager.Instance.gradeWeaponOpt2)+" +"+CharacterManager.Instance.weaponOption2+"%";		
				break;
			}

			case 2:	// Armor
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				if(CharacterManager.Instance.armorOption1>0)	// Armor Option 1
					description+="\n[-]"+Localization.Get("Health")+GetColorItemGrade(CharacterManager.Instance.gradeArmorOpt1)+" +"+CharacterManager.Instance.armorOption1+"%";		
				if(CharacterManager.Instance.armorOption2>0)	// Armor Option 2
					description+="\n[-]"+Localization.Get("Mana")+GetColorItemGrade(CharacterManager.Instance.gradeArmorOpt2)+" +"+CharacterManager.Instance.armorOption2+"%";		
				break;
			}

			case 3:	// Helmet
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				if(CharacterManager.Instance.helmetOption1>0)	// Helmet Option 1
					description+="\n[-]"+Localization.Get("SkillAttack")+GetColorItemGrade(CharacterManager.Instance.gradeHelmetOpt1)+" +"+CharacterManager.Instance.helmetOption1+"%";		
				if(CharacterManager.Instance.helmetOption2>0)	// Helmet Option 2
					description+="\n[-]"+Localization.Get("DamageAbsorption")+GetColorItemGrade(CharacterManager.Instance.gradeHelmetOpt2)+" +"+CharacterManager.Instance.helmetOption2+"%";		
				break;
			}

			case 4:	// Pants
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				if(CharacterManager.Instance.pantsOption1>0)	// Pants Option 1
					description+="\n[-]"+Localization.Get("Knockback")+GetColorItemGrade(CharacterManager.Instance.gradePantsOpt1)+" +"+CharacterManager.Instance.pantsOption1+"%";		
				if(CharacterManager.Instance.pantsOption2>0)	// Pants Option 2
					description+="\n[-]"+Localization.Get("SkillAttack")+GetColorItemGrade(CharacterManager.Instance.gradePantsOpt2)+" +"+CharacterManager.Instance.pantsOption2+"%";		
				break;
			}

			case 5:	// Shield
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				if(CharacterManager.Instance.shieldOption1>0)	// Shield Option 1
					description+="\n[-]"+Localization.Get("CriticalChance")+GetColorItemGrade(CharacterManager.Instance.gradeShieldOpt1)+" +"+CharacterManager.Instance.shieldOption1+"%";		
				if(CharacterManager.Instance.shieldOption2>0)	// Shield Option 2
					description+="\n[-]"+Localization.Get("Mana")+GetColorItemGrade(CharacterManager.Instance.gradeShieldOpt2)+" +"+CharacterManager.Instance.shieldOption2+"%";		
				break;
			}

			case 6:	// Shoes
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				if(CharacterManager.Instance.shoesOption1>0)	// Shoes Option 1
					description+="\n[-]"+Localization.Get("Health")+GetColorItemGrade(CharacterManager.Instance.gradeShoesOpt1)+" +"+CharacterManager.Instance.shoesOption1+"%";		
				if(CharacterManager.Instance.shoesOption2>0)	// Shoes Option 2
					description+="\n[-]"+Localization.Get("DamageAbsorption")+GetColorItemGrade(CharacterManager.Instance.gradeShoesOpt2)+" +"+CharacterManager.Instance.shoesOption2+"%";		
				break;
			}

			case 7:	// Gloves
			{
				description+=Localization.Get("Def")+" : "+item.data1;
				if(transform.parent.name=="UpgradeItem")
					return;
				// Unlike the other slots, glove options get no grade color tag.
				if(CharacterManager.Instance.glovesOption1>0)	// Gloves Option 1
					description+="\n[-]"+Localization.Get("Knockback")+" +"+CharacterManager.Instance.glovesOption1+"%";
				if(CharacterManager.Instance.glovesOption2>0)	// Gloves Option 2
					description+="\n[-]"+Localization.Get("SkillAttack")+" +"+CharacterManager.Instance.glovesOption2+"%";

				break;
			}


		}
	}

	/// <summary>
	/// Maps grades 2 to 5 to their own color tags; any other grade, including 0, 1 or anything
	/// above 5, gets the default tag.
	/// </summary>
	string GetColorItemGrade(int grade)
	{
		switch(grade)
		{
			case 2:		return "[66ff00]";			
			case 3:		return "[6699ff]";
			case 4:		return "[942894]";
			case 5:		return "[ff9900]";
			default:	return "[ffffff]";
		}
	}
}

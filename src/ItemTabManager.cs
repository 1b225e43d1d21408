/*
 * Runs the equipment tab of a shop with seven slots: armor, helmet, pants, gloves, shield, shoes
 * and weapon. Each Select method highlights one slot's label, stores that slot in selectedType,
 * builds its stat text and passes that text to ShopManager. ClickUp and AddOption act on whichever
 * slot selectedType names. ClickUp spends money to move the slot to the next item ID, and
 * AddOption spends gems to add an option; each success re-runs the matching Select method to
 * refresh the panel. AutoItemSelect picks a slot by what the player can afford. The component
 * registers itself as a static singleton in Awake and expects the ShopManager, CharacterManager,
 * GameManager and SoundManager singletons to exist whenever its public methods run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTabManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake to the instance that woke most recently. It stays null until some
	/// ItemTabManager has run Awake, so Instance returns null before then.
	/// </summary>
	private static ItemTabManager instance;
	/// <summary>
	/// Holds the slot name the tab acts on. The Select methods store ItemType names here, and
	/// ClickUp and AddOption compare against those names. The "weapon" default equals what
	/// SelectWeapon stores, so the tab acts on the weapon slot even before any Select call.
	/// </summary>
	private string selectedType = "weapon";
	/// <summary>
	/// Output buffer for SetDescription. Each Select method fills it and then hands it straight to
	/// ShopManager.SetItemInfo, so that order must be kept.
	/// </summary>
	private string description;
	static Dictionary<string, int> requireItem = null;
	static Dictionary<string, int> requireGradeCount = null;

	public ItemTabManager()
	{
	}
	
	public static ItemTabManager Instance 
	{
		get 
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Unity runs Awake before any Start, so registering here lets other scripts reach this tab
	/// through Instance from their own Start.
	/// </summary>
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{

		// The Select methods use ShopManager.Instance and its item panel without null checks, so
		// the first weapon selection is skipped when no shop exists. selectedType then keeps its
		// "weapon" default with no highlight and no description.
		if (ShopManager.Instance != null)
		{
			SelectWeapon();
		}
		
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Shows the armor label's SelectedBox and hides the SelectedBox of the other six labels, so
	/// one box is visible at a time. Labels and their SelectedBox and Texture children are found by
	/// name under objItemPanel. If a name is missing, Transform.Find returns null and the
	/// .gameObject access that follows throws.
	/// </summary>
	public void SelectArmor()
	{
		// Panel
		GameObject go;

		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);

		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// ShopManager is notified before selectedType changes. SetDescription has to run before
		// SetItemInfo because SetDescription is what fills description from the label's Texture.
		ShopManager.Instance.SelectedItemUpdate(ItemType.armor.ToString());
		selectedType = ItemType.armor.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("armorLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.armor.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the helmet label's SelectedBox as the only one shown and
	/// helmet stored as the selected slot.
	/// </summary>
	public void SelectHelmet()
	{
		// Panel
		GameObject go;

		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		// The helmet name passed here is the same string stored in selectedType, so ClickUp and
		// AddOption will take their helmet branch.
		ShopManager.Instance.SelectedItemUpdate(ItemType.helmet.ToString());
		selectedType = ItemType.helmet.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.helmet.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the pants label's box shown and pants stored as the selected
	/// slot.
	/// </summary>
	public void SelectPants()
	{
		// Panel
		GameObject go;
		
		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		ShopManager.Instance.SelectedItemUpdate(ItemType.pants.ToString());
		selectedType = ItemType.pants.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.pants.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the gloves label's box shown and gloves stored as the
	/// selected slot.
	/// </summary>
	public void SelectGloves()
	{
		// Panel
		GameObject go;
		
		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		ShopManager.Instance.SelectedItemUpdate(ItemType.gloves.ToString());
		selectedType = ItemType.gloves.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.gloves.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the shield label's box shown and shield stored as the
	/// selected slot.
	/// </summary>
	public void SelectShield()
	{
		// Panel
		GameObject go;
		
		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		ShopManager.Instance.SelectedItemUpdate(ItemType.shield.ToString());
		selectedType = ItemType.shield.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.shield.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the shoes label's box shown and shoes stored as the selected
	/// slot.
	/// </summary>
	public void SelectShoes()
	{
		// Panel
		GameObject go;
		
		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);

		ShopManager.Instance.SelectedItemUpdate(ItemType.shoes.ToString());
		selectedType = ItemType.shoes.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.shoes.ToString());	//for option
	}
	
	/// <summary>
	/// Same steps as SelectArmor, with the weapon label's box shown and weapon stored. Start calls
	/// this, and AutoItemSelect tries this slot first.
	/// </summary>
	public void SelectWeapon()
	{
		// Panel
		GameObject go;
		
		// Panel
		// == armorLabel ==
		go = ShopManager.Instance.objItemPanel.transform.Find("armorLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// helmetLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("helmetLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// pantsLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("pantsLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// glovesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("glovesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shieldLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shieldLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// shoesLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("shoesLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(false);
		
		// weaponLabel
		go = ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").gameObject;
		go = go.transform.Find("SelectedBox").gameObject;
		go.SetActive(true);

		ShopManager.Instance.SelectedItemUpdate(ItemType.weapon.ToString());
		selectedType = ItemType.weapon.ToString();
		SetDescription(ShopManager.Instance.objItemPanel.transform.Find("weaponLabel").Find("Texture").gameObject);
		ShopManager.Instance.SetItemInfo(description);
		ShopManager.Instance.SelectedOptionMoney(ItemType.weapon.ToString());	//for option
	}

	/// <summary>
	/// Buys the next tier of the selected slot, taking the next tier to be the current item ID plus
	/// one. IsSameType decides whether that ID still belongs to the same slot, and FindRequireMoney
	/// gives its price.
	/// </summary>
	public void ClickUp()
	{
		// cost also serves as a flag. It stays 0 when IsSameType rejects the next ID or when
		// selectedType matches no case, and a 0 here triggers the NoMoreItem message at the end.
		int cost = 0;
		int nCurrentID =0;
		switch (selectedType) 
		{
			case "armor":
				nCurrentID = CharacterManager.Instance.GetArmorID();
				// Example: armor ID 2510. If IsSameType(2510, 2511) is false, the case breaks with
				// cost still 0, no money is spent, and the error is shown.
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				// When SpendMoney returns false nothing changes here, and because cost is non-zero
				// the NoMoreItem message is not shown either.
				if (GameManager.Instance.SpendMoney(cost))
				{
					// The new ID is stored before ItemUpdate and SelectedItemUpdate so both
					// refresh from the upgraded item. SelectArmor runs last so the highlight and
					// description are rebuilt after the option reset.
					CharacterManager.Instance.SetArmorID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.armor.ToString());
					// Called once per successful purchase, in every slot's branch.
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitArmorOption();
					SelectArmor();
				}
				break;
			case "helmet":
				nCurrentID = CharacterManager.Instance.GetHelmetID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch: store the ID, refresh the shop,
					// count the grade, play the sound, reset options, reselect.
					CharacterManager.Instance.SetHelmetID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.helmet.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitHelmetOption();
					SelectHelmet();
				}
				break;
			case "pants":
				nCurrentID = CharacterManager.Instance.GetPantsID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch, applied to the pants ID.
					CharacterManager.Instance.SetPantsID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.pants.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitPantstOption();
					SelectPants();
				}
				break;
			case "gloves":
				nCurrentID = CharacterManager.Instance.GetGlovesID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch, applied to the gloves ID.
					CharacterManager.Instance.SetGlovesID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.gloves.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitGlovesOption();
					SelectGloves();
				}
				break;
			case "shield":
				nCurrentID = CharacterManager.Instance.GetShieldID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch, applied to the shield ID.
					CharacterManager.Instance.SetShieldID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.shield.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitShieldOption();
					SelectShield();
				}
				break;
			case "shoes":
				nCurrentID = CharacterManager.Instance.GetShoesID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch, applied to the shoes ID.
					CharacterManager.Instance.SetShoesID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.shoes.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitShoesOption();
					SelectShoes();
				}
				break;
			case "weapon":
				nCurrentID = CharacterManager.Instance.GetWeaponID();
				if (!ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1))
					break;
				cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
				if (GameManager.Instance.SpendMoney(cost))
				{
					// Same purchase order as the armor branch, applied to the weapon ID.
					CharacterManager.Instance.SetWeaponID(nCurrentID+1);
					ShopManager.Instance.ItemUpdate();
					ShopManager.Instance.SelectedItemUpdate(ItemType.weapon.ToString());
					GameManager.Instance.AddGradeCount();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_spend_money_01", false, 0.65f);
					CharacterManager.Instance.InitWeaponOption();
					SelectWeapon();
				}
				break;
		}
		// Shown whenever cost is still 0. That covers every case where IsSameType rejected the
		// next ID and every unmatched selectedType.
		if (cost == 0)
			GameManager.Instance.DisplayError(Localization.Get("NoMoreItem"), 1f, 0);
	}

	/// <summary>
	/// Selects the first slot that has a next tier whose price passes CheckMoney, in the fixed order
	/// weapon, shield, helmet, armor, pants, shoes. Gloves are never chosen. If nothing is
	/// affordable, the selection stays unchanged. CheckMoney only tests the balance; nothing is spent.
	/// </summary>
	public void AutoItemSelect()
	{
		int cost = 0;
		int nCurrentID =0;
		nCurrentID = CharacterManager.Instance.GetWeaponID();
		// The price is looked up before IsSameType is checked, so FindRequireMoney is also asked
		// about an ID one past the slot's last tier. The && then skips CheckMoney for that slot.
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			// Returning here means later slots are never considered, even if one of them is
			// cheaper.
			SelectWeapon();
			return;
		}
		nCurrentID = CharacterManager.Instance.GetShieldID();
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			SelectShield();
			return;
		}
		nCurrentID = CharacterManager.Instance.GetHelmetID();
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			SelectHelmet();
			return;
		}
		nCurrentID = CharacterManager.Instance.GetArmorID();
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			SelectArmor();
			return;
		}
		nCurrentID = CharacterManager.Instance.GetPantsID();
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			SelectPants();
			return;
		}
		nCurrentID = CharacterManager.Instance.GetShoesID();
		cost = ShopManager.Instance.FindRequireMoney(nCurrentID+1);
		if (ShopManager.Instance.IsSameType(nCurrentID, nCurrentID+1) && GameManager.Instance.CheckMoney(cost) == true)
		{
			SelectShoes();
			return;
		}
	}
	
	/// <summary>
	/// Builds an NGUI-formatted stat string for the item behind objTexture. The base stat line always
	/// appears. The bonus lines appear only when this tab is not under a parent named
	/// "UpgradeItem", and only for bonuses greater than 0.
	/// </summary>
	void SetDescription(GameObject objTexture)
	{
		// find item
		ITEM item = ShopManager.Instance.FindItem(objTexture.GetComponent<UITexture>().mainTexture.name);
		// Cleared first because every branch appends with +=. Without this, the previous
		// selection's text would stay in front of the new one.
		description = string.Empty;

		// item.type chooses the layout, following the case comments below; any type outside 1 to 7
		// leaves description empty. Weapons show a range from data1 and data2: data1 12 and data2
		// 18 give the Atk text followed by " : 12 - 18". Every other type shows data1 alone after
		// the Def text.
		switch (item.type) 
		{
			//Weapon
			case 1:
			
				description += Localization.Get("Atk") + " : " + item.data1 + " - " + item.data2;
				// Under a parent named UpgradeItem only the base line is kept. This check uses the
				// tab's own parent, not the label that was clicked.
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// Each bonus line opens with NGUI's [-], which ends the previous colour, then the
				// localized stat name, then a colour tag from GetColorItemGrade that tints the
				// amount. Example: weaponOption1 5 with gradeWeaponOpt1 3 appends a newline, [-],
				// the Knockback text, [6699ff] and " +5%".
				if (CharacterManager.Instance.weaponOption1 > 0)
					description += "\n[-]" + Localization.Get("Knockback") + GetColorItemGrade(CharacterManager.Instance.gradeWeaponOpt1) + " +" + CharacterManager.Instance.weaponOption1 + "%";
				if (CharacterManager.Instance.weaponOption2 > 0)
					description += "\n[-]" + Localization.Get("CriticalChance") + GetColorItemGrade(CharacterManager.Instance.gradeWeaponOpt2) + " +" + CharacterManager.Instance.weaponOption2 + "%";
				break;
				
			//Armor
			case 2:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// The armor bonuses are Health and Mana, each graded by its own gradeArmorOpt
				// field.
				if (CharacterManager.Instance.armorOption1 > 0)
					description += "\n[-]" + Localization.Get("Health") + GetColorItemGrade(CharacterManager.Instance.gradeArmorOpt1) + " +" + CharacterManager.Instance.armorOption1 + "%";
				if (CharacterManager.Instance.armorOption2 > 0)
					description += "\n[-]" + Localization.Get("Mana") + GetColorItemGrade(CharacterManager.Instance.gradeArmorOpt2) + " +" + CharacterManager.Instance.armorOption2 + "%";
				
				break;
				
			//Helmet
			case 3:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// The helmet bonuses are SkillAttack and DamageAbsorption.
				if (CharacterManager.Instance.helmetOption1 > 0)
					description += "\n[-]" + Localization.Get("SkillAttack") + GetColorItemGrade(CharacterManager.Instance.gradeHelmetOpt1) + " +" + CharacterManager.Instance.helmetOption1 + "%";
				if (CharacterManager.Instance.helmetOption2 > 0)
					description += "\n[-]" + Localization.Get("DamageAbsorption") + GetColorItemGrade(CharacterManager.Instance.gradeHelmetOpt2) + " +" + CharacterManager.Instance.helmetOption2 + "%";
				
				break;
				
			//Pants
			case 4:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// The pants bonuses reuse the Knockback and SkillAttack names, but read the pants
				// option and grade fields.
				if (CharacterManager.Instance.pantsOption1 > 0)
					description += "\n[-]" + Localization.Get("Knockback") + GetColorItemGrade(CharacterManager.Instance.gradePantsOpt1) + " +" + CharacterManager.Instance.pantsOption1 + "%";
				if (CharacterManager.Instance.pantsOption2 > 0)
					description += "\n[-]" + Localization.Get("SkillAttack") + GetColorItemGrade(CharacterManager.Instance.gradePantsOpt2) + " +" + CharacterManager.Instance.pantsOption2 + "%";
				
				break;
				
			//Shield
			case 5:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// The shield bonuses are CriticalChance and Mana.
				if (CharacterManager.Instance.shieldOption1 > 0)
					description += "\n[-]" + Localization.Get("CriticalChance") + GetColorItemGrade(CharacterManager.Instance.gradeShieldOpt1) + " +" + CharacterManager.Instance.shieldOption1 + "%";
				if (CharacterManager.Instance.shieldOption2 > 0)
					description += "\n[-]" + Localization.Get("Mana") + GetColorItemGrade(CharacterManager.Instance.gradeShieldOpt2) + " +" + CharacterManager.Instance.shieldOption2 + "%";
				
				break;
				
			//Shoes
			case 6:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// The shoes bonuses are Health and DamageAbsorption.
				if (CharacterManager.Instance.shoesOption1 > 0)
					description += "\n[-]" + Localization.Get("Health") + GetColorItemGrade(CharacterManager.Instance.gradeShoesOpt1) + " +" + CharacterManager.Instance.shoesOption1 + "%";
				if (CharacterManager.Instance.shoesOption2 > 0)
					description += "\n[-]" + Localization.Get("DamageAbsorption") + GetColorItemGrade(CharacterManager.Instance.gradeShoesOpt2) + " +" + CharacterManager.Instance.shoesOption2 + "%";
				
				break;
				
			//Gloves
			case 7:
				
				description += Localization.Get("Def") + " : " + item.data1;
				if (this.transform.parent.name == "UpgradeItem") 
				{
					break;
				}
				// Gloves bonus lines add no grade colour tag, so no grade field is read for this
				// slot.
				if (CharacterManager.Instance.glovesOption1 > 0)
					description += "\n[-]" + Localization.Get("Knockback") + " +" + CharacterManager.Instance.glovesOption1 + "%";
				if (CharacterManager.Instance.glovesOption2 > 0)
					description += "\n[-]" + Localization.Get("SkillAttack") + " +" + CharacterManager.Instance.glovesOption2 + "%";
				
				break;
		}
	}

	/// <summary>
	/// Turns an option grade into an NGUI colour tag. Grades 2 to 5 get the colours noted beside
	/// them, and any other value, such as 0, 1 or 6, falls through to white.
	/// </summary>
	string GetColorItemGrade(int grade)
	{
		switch(grade)
		{
		case 2:	// green
			return "[66ff00]";
		case 3:	// cyan
			return "[6699ff]";
		case 4:	// purple
			return "[942894]";
		case 5:	// orange
			return "[ff9900]";
		}
		return "[ffffff]";	//none
	}

	/// <summary>
	/// Spends gems to add an option to the selected slot's current item. On success it re-runs that
	/// slot's Select method so the new bonus shows in the description, then plays a sound.
	/// </summary>
	public void AddOption()
	{
		// Starts at 1 gem. The gloves case keeps this value, and every other case replaces it with
		// a price derived from the item ID.
		int cost = 1;
		int nCurrentID =0;
		switch (selectedType) 
		{
			case "armor":
				nCurrentID = CharacterManager.Instance.GetArmorID();
			
				// The gem price rises by one for every six IDs above a base. For armor, helmet and
				// weapon the base depends on the character: BATTLEMAGE uses the lower base and any
				// other character a base 1000 higher. Example: BATTLEMAGE armor ID 2513 costs (13
				// / 6) + 1 = 2 + 1 = 3 gems, and IDs 2500 to 2505 cost 1.
				if (GameManager.Instance.selectedChar == g_SelectedCharacter.BATTLEMAGE)
					cost = ((nCurrentID-2500)/6)+1;
				else
					cost = ((nCurrentID-3500)/6)+1;
			
				// SpendGem's result gates the option. When it returns false, nothing is added and
				// the panel is not refreshed.
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionArmor(nCurrentID);
					SelectArmor();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "helmet":
				nCurrentID = CharacterManager.Instance.GetHelmetID();
			
				// Same formula as armor, with bases 2520 and 3520. Example: BATTLEMAGE helmet ID
				// 2532 gives (12 / 6) + 1 = 3 gems.
				if (GameManager.Instance.selectedChar == g_SelectedCharacter.BATTLEMAGE)
					cost = ((nCurrentID-2520)/6)+1;
				else
					cost = ((nCurrentID-3520)/6)+1;
			
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionHelmet(nCurrentID);
					SelectHelmet();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "pants":
				nCurrentID = CharacterManager.Instance.GetPantsID();
				// Pants, shield and shoes use one base for every character. Integer division
				// truncates toward zero, so an ID up to five below the base still costs 1, and one
				// six or more below gives 0 or less.
				cost = ((nCurrentID-2538)/6)+1;
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionPants(nCurrentID);
					SelectPants();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "gloves":
				nCurrentID = CharacterManager.Instance.GetGlovesID();
				// Gloves have no ID-based price, so every gloves option costs the initial 1 gem.
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionGloves(nCurrentID);
					SelectGloves();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "shield":
				nCurrentID = CharacterManager.Instance.GetShieldID();
				// Example: shield ID 2570 gives (12 / 6) + 1 = 3 gems.
				cost = ((nCurrentID-2558)/6)+1;
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionShield(nCurrentID);
					SelectShield();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "shoes":
				nCurrentID = CharacterManager.Instance.GetShoesID();
				// Example: shoes ID 2585 gives (5 / 6) + 1 = 0 + 1 = 1 gem.
				cost = ((nCurrentID-2580)/6)+1;
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionShoes(nCurrentID);
					SelectShoes();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
			case "weapon":
				nCurrentID = CharacterManager.Instance.GetWeaponID();
			
				// Weapon uses the lowest bases, 2000 and 3000. Example: a non-BATTLEMAGE weapon ID
				// 3006 gives (6 / 6) + 1 = 2 gems.
				if (GameManager.Instance.selectedChar == g_SelectedCharacter.BATTLEMAGE)
					cost = ((nCurrentID-2000)/6)+1;
				else
					cost = ((nCurrentID-3000)/6)+1;
			
				if (GameManager.Instance.SpendGem(cost))
				{
					CharacterManager.Instance.AddOptionWeapon(nCurrentID);
					SelectWeapon();
					SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_addoption_01", false, 0.65f);
				}
				break;
		}

		// Runs on every call, even when no gems were spent or selectedType matched no case. It
		// passes AchievementsManager's current countAddOption as it stands.
		SocialManager.Instance.UnlockProgressOptionAchievements(AchievementsManager.Instance.countAddOption);
		
	}
	
	/// <summary>
	/// Returns the slot name last stored by a Select method, or "weapon" if none has run.
	/// </summary>
	public string GetSelectedType()
	{
		return selectedType;
	}
}

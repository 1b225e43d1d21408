/*
 * Runs a four-tab shop screen (character stats, items, potions and gems) by switching panels and
 * filling labels and textures from data held by GameManager and CharacterManager. Awake registers
 * a static instance so other scripts can reach it, and Start then shows the equipped item textures
 * and the weapon slot's upgrade preview. Tab clicks and left/right steps set tabType and route
 * through ChangeTab, which recolors the tab sprites, shows one panel and resets that tab's cursor.
 * Nearly every lookup finds children by fixed names under the panel fields, so those hierarchy
 * names must match the scene. PotionUpdate writes potion prices into labels, and the
 * GetRequiredValue methods read them back from there.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	/// <summary>
	/// Returns the object registered in Awake. It is null until some ShopManager has run Awake, and
	/// if several exist, the one whose Awake ran last is returned.
	/// </summary>
	public static ShopManager Instance
	{
		get
		{
			return ShopManager.instance;
		}
	}

	private void Awake()
	{
		ShopManager.instance = this;
	}

	private void Start()
	{
		// Slot textures are filled first, then the preview is set to the weapon slot, which
		// matches InitItemPanel marking only the weapon's SelectedBox.
		this.ItemUpdate();
		this.SelectedItemUpdate("weapon");
		// Any system language other than English switches the item info label to GameManager's
		// pickupFont.
		if (Application.systemLanguage.ToString() != "English")
		{
			this.LocalizeProceed();
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Tab indices used throughout the class are 0 character, 1 item, 2 potion and 3 gem, and
	/// ChangeTab handles only these four.
	/// </summary>
	public void ClickCharTab()
	{
		this.tabType = 0;
		this.ChangeTab(this.tabType);
	}

	public void ClickItemTab()
	{
		this.tabType = 1;
		this.ChangeTab(this.tabType);
	}

	public void ClickGemTab()
	{
		this.tabType = 3;
		this.ChangeTab(this.tabType);
	}

	public void ClickPotionTab()
	{
		this.tabType = 2;
		this.ChangeTab(this.tabType);
	}

	/// <summary>
	/// Steps one tab left and clamps at 0, so from the gem tab (3) this lands on the potion tab
	/// (2). At the left edge tabType is restored and ChangeTab is not called, so no menu sound
	/// plays.
	/// </summary>
	public void ChangeLeftTab()
	{
		this.tabType--;
		if (this.tabType < 0)
		{
			this.tabType = 0;
			return;
		}
		this.ChangeTab(this.tabType);
	}

	public void ChangeRightTab()
	{
		this.tabType++;
		// Stepping right stops at the potion tab (2). The gem tab (3) can only be reached by
		// clicking it directly, and stepping right from it stays there.
		if (this.tabType > 2)
		{
			this.tabType--;
			return;
		}
		this.ChangeTab(this.tabType);
	}

	/// <summary>
	/// Gives the chosen tab activeColor and the others disableColor, shows only the matching panel,
	/// then resets that tab's cursor through its Init method. The gem tab has no cursor to reset. A
	/// value outside 0 to 3 changes no tab or panel, but the menu sound still plays.
	/// </summary>
	private void ChangeTab(int tab)
	{
		switch (tab)
		{
		case 0:
			this.objCharTab.GetComponent<UISprite>().color = this.activeColor;
			this.objItemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objPotionTab.GetComponent<UISprite>().color = this.disableColor;
			this.objGemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objCharPanel.SetActive(true);
			this.objItemPanel.SetActive(false);
			this.objPotionPanel.SetActive(false);
			this.objGemPanel.SetActive(false);
			this.InitCharacterTab();
			break;
		case 1:
			this.objCharTab.GetComponent<UISprite>().color = this.disableColor;
			this.objItemTab.GetComponent<UISprite>().color = this.activeColor;
			this.objPotionTab.GetComponent<UISprite>().color = this.disableColor;
			this.objGemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objCharPanel.SetActive(false);
			this.objItemPanel.SetActive(true);
			this.objPotionPanel.SetActive(false);
			this.objGemPanel.SetActive(false);
			this.InitItemTab();
			break;
		case 2:
			this.objCharTab.GetComponent<UISprite>().color = this.disableColor;
			this.objItemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objPotionTab.GetComponent<UISprite>().color = this.activeColor;
			this.objGemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objCharPanel.SetActive(false);
			this.objItemPanel.SetActive(false);
			this.objPotionPanel.SetActive(true);
			this.objGemPanel.SetActive(false);
			this.InitPotionTab();
			break;
		case 3:
			this.objCharTab.GetComponent<UISprite>().color = this.disableColor;
			this.objItemTab.GetComponent<UISprite>().color = this.disableColor;
			this.objPotionTab.GetComponent<UISprite>().color = this.disableColor;
			this.objGemTab.GetComponent<UISprite>().color = this.activeColor;
			this.objCharPanel.SetActive(false);
			this.objItemPanel.SetActive(false);
			this.objPotionPanel.SetActive(false);
			this.objGemPanel.SetActive(true);
			break;
		}
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_03", false, 0.65f);
	}

	/// <summary>
	/// Builds one grid entry per monsterArray element by editing monsterPrefab in place and cloning
	/// it under gridMonster. Every clone therefore starts with its texture and button label hidden.
	/// Clones are found later by the name id + "(Clone)", which is the name Unity gives an
	/// instantiated copy of an object named id.
	/// </summary>
	public void InitMonster()
	{
		int monsterCount = GameManager.Instance.monsterArray.Length;
		for (int i = 0; i < monsterCount; i++)
		{
			GameObject child = this.monsterPrefab.transform.Find("MonsterTexture").gameObject;
			child.GetComponent<UITexture>().mainTexture = GameManager.Instance.monsterArray[i].texture1;
			child.SetActive(false);
			child = this.monsterPrefab.transform.Find("Money").gameObject;
			child = child.transform.Find("Label").gameObject;
			child.GetComponent<UILabel>().text = GameManager.Instance.monsterArray[i].up_money.ToString() + " G";
			child = this.monsterPrefab.transform.Find("Button").gameObject;
			child = child.transform.Find("Label").gameObject;
			child.SetActive(false);
			// The prefab is renamed before cloning so that each clone's name carries this
			// monster's id.
			this.monsterPrefab.name = GameManager.Instance.monsterArray[i].id.ToString();
			NGUITools.AddChild(this.gridMonster, this.monsterPrefab);
		}
		// For each of the first monsterLevel monsters, this hides its up button, shows its texture
		// and reveals the next monster's button label. For example, level 3 enables monsters 0 to
		// 2 and unlocks monster 3. The j < 29 test keeps j + 1 at 29 or below, and monsterLevel
		// must not exceed monsterArray.Length.
		int monsterLevel = GameManager.Instance.GetMonsterLevel();
		for (int j = 0; j < monsterLevel; j++)
		{
			this.DisableUpButton(GameManager.Instance.monsterArray[j].id.ToString());
			this.EnableMonster(GameManager.Instance.monsterArray[j].id.ToString());
			if (j < 29)
			{
				this.UnlockMonster(GameManager.Instance.monsterArray[j + 1].id.ToString());
			}
		}
	}

	/// <summary>
	/// Each of the six grid helpers finds a clone by id + "(Clone)" and toggles one part: the
	/// Button object, the MonsterTexture/Undefined pair, or the Button's Label/Texture pair. If no
	/// clone has that name, Find returns null and the .gameObject access throws.
	/// </summary>
	private void EnableUpButton(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject button = monster.transform.Find("Button").gameObject;
		button.SetActive(true);
	}

	public void DisableUpButton(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject button = monster.transform.Find("Button").gameObject;
		button.SetActive(false);
	}

	/// <summary>
	/// Shows the monster's texture and hides its Undefined placeholder. DisableMonster does the
	/// reverse.
	/// </summary>
	public void EnableMonster(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject child = monster.transform.Find("MonsterTexture").gameObject;
		child.SetActive(true);
		child = monster.transform.Find("Undefined").gameObject;
		child.SetActive(false);
	}

	private void DisableMonster(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject child = monster.transform.Find("MonsterTexture").gameObject;
		child.SetActive(false);
		child = monster.transform.Find("Undefined").gameObject;
		child.SetActive(true);
	}

	/// <summary>
	/// An unlocked button shows its Label and hides its Texture. LockMonster swaps them back.
	/// </summary>
	public void UnlockMonster(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject button = monster.transform.Find("Button").gameObject;
		GameObject buttonLabel = button.transform.Find("Label").gameObject;
		buttonLabel.SetActive(true);
		GameObject buttonTexture = button.transform.Find("Texture").gameObject;
		buttonTexture.SetActive(false);
	}

	private void LockMonster(string id)
	{
		GameObject monster = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject button = monster.transform.Find("Button").gameObject;
		GameObject buttonLabel = button.transform.Find("Label").gameObject;
		buttonLabel.SetActive(false);
		GameObject buttonTexture = button.transform.Find("Texture").gameObject;
		buttonTexture.SetActive(true);
	}

	/// <summary>
	/// Resets the grid to a starting state. Every clone gets its up button shown, its texture
	/// hidden and its button locked. Then monster 0 is shown with its button hidden, and monster 1
	/// is unlocked. This needs at least two monsters and a clone for each id, as built by
	/// InitMonster.
	/// </summary>
	public void MonsterInit()
	{
		int monsterCount = GameManager.Instance.monsterArray.Length;
		for (int i = 0; i < monsterCount; i++)
		{
			this.EnableUpButton(GameManager.Instance.monsterArray[i].id.ToString());
			this.DisableMonster(GameManager.Instance.monsterArray[i].id.ToString());
			this.LockMonster(GameManager.Instance.monsterArray[i].id.ToString());
		}
		this.DisableUpButton(GameManager.Instance.monsterArray[0].id.ToString());
		this.EnableMonster(GameManager.Instance.monsterArray[0].id.ToString());
		this.UnlockMonster(GameManager.Instance.monsterArray[1].id.ToString());
	}

	/// <summary>
	/// For each of the four stats, shows the cost of the next level from charArray[current + 1]. At
	/// the cap it writes 0 and changes the button text to MAX. For example, with maxLevel 10 and
	/// str 4 it shows charArray[5].strMoney; with str 10, nextLevel is 11, so the cost reads 0 and
	/// the button reads MAX. charArray therefore needs entries up to maxLevel.
	/// </summary>
	public void CharacterUpdate()
	{
		int maxLevel = CharacterManager.Instance.GetMaxLevel();
		GameObject strLabel = this.objCharPanel.transform.Find("strLabel").gameObject;
		GameObject dexLabel = this.objCharPanel.transform.Find("dexLabel").gameObject;
		GameObject intLabel = this.objCharPanel.transform.Find("intLabel").gameObject;
		GameObject hpLabel = this.objCharPanel.transform.Find("hpLabel").gameObject;
		GameObject child = strLabel.transform.Find("Money").gameObject;
		child = child.transform.Find("Label").gameObject;
		int nextLevel = CharacterManager.Instance.GetStr() + 1;
		if (nextLevel <= maxLevel)
		{
			child.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].strMoney.ToString();
		}
		else
		{
			child.GetComponent<UILabel>().text = "0";
			UILabel buttonLabel = strLabel.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			buttonLabel.GetComponent<UILocalize>().NotSet = true;
			buttonLabel.text = "MAX";
		}
		child = dexLabel.transform.Find("Money").gameObject;
		child = child.transform.Find("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetDex() + 1;
		if (nextLevel <= maxLevel)
		{
			child.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].dexMoney.ToString();
		}
		else
		{
			child.GetComponent<UILabel>().text = "0";
			UILabel buttonLabel = dexLabel.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			buttonLabel.GetComponent<UILocalize>().NotSet = true;
			buttonLabel.text = "MAX";
		}
		child = intLabel.transform.Find("Money").gameObject;
		child = child.transform.Find("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetInt() + 1;
		if (nextLevel <= maxLevel)
		{
			child.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].intMoney.ToString();
		}
		else
		{
			child.GetComponent<UILabel>().text = "0";
			UILabel buttonLabel = intLabel.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			buttonLabel.GetComponent<UILocalize>().NotSet = true;
			buttonLabel.text = "MAX";
		}
		child = hpLabel.transform.Find("Money").gameObject;
		child = child.transform.Find("Label").gameObject;
		nextLevel = CharacterManager.Instance.GetEnd() + 1;
		if (nextLevel <= maxLevel)
		{
			child.GetComponent<UILabel>().text = GameManager.Instance.charArray[nextLevel].hpMoney.ToString();
		}
		else
		{
			child.GetComponent<UILabel>().text = "0";
			UILabel buttonLabel = hpLabel.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			buttonLabel.GetComponent<UILocalize>().NotSet = true;
			buttonLabel.text = "MAX";
		}
		// Colors the pips named 1 up to the current level with LvUpColor; for example, str 4
		// colors pips 1 to 4. Pips above the level are left as they are, so this only adds
		// highlighted pips.
		for (int i = 0; i < CharacterManager.Instance.GetStr(); i++)
		{
			child = strLabel.transform.Find((i + 1).ToString()).gameObject;
			child.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int j = 0; j < CharacterManager.Instance.GetDex(); j++)
		{
			child = dexLabel.transform.Find((j + 1).ToString()).gameObject;
			child.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int k = 0; k < CharacterManager.Instance.GetInt(); k++)
		{
			child = intLabel.transform.Find((k + 1).ToString()).gameObject;
			child.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int l = 0; l < CharacterManager.Instance.GetEnd(); l++)
		{
			child = hpLabel.transform.Find((l + 1).ToString()).gameObject;
			child.GetComponent<UISprite>().color = this.LvUpColor;
		}
	}

	/// <summary>
	/// Clears every slot's SelectedBox and then marks the weapon slot. Only one of pants and gloves
	/// stays visible: endless mode hides pants and other modes hide gloves, which matches the slot
	/// that ItemUpdate fills.
	/// </summary>
	public void InitItemPanel()
	{
		GameObject selectedBox = this.objItemPanel.transform.Find("armorLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		selectedBox = this.objItemPanel.transform.Find("helmetLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		selectedBox = this.objItemPanel.transform.Find("pantsLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		selectedBox = this.objItemPanel.transform.Find("glovesLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		if (GameManager.Instance.isEndlessMode)
		{
			this.objItemPanel.transform.Find("pantsLabel").gameObject.SetActive(false);
		}
		else
		{
			this.objItemPanel.transform.Find("glovesLabel").gameObject.SetActive(false);
		}
		selectedBox = this.objItemPanel.transform.Find("shieldLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		selectedBox = this.objItemPanel.transform.Find("shoesLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(false);
		selectedBox = this.objItemPanel.transform.Find("weaponLabel").gameObject;
		selectedBox = selectedBox.transform.Find("SelectedBox").gameObject;
		selectedBox.SetActive(true);
	}

	/// <summary>
	/// Scans itemArray linearly and returns the texture of the first matching id. An unknown id
	/// logs a message and returns null, which leaves that UITexture empty.
	/// </summary>
	public Texture FindItemTexture(int id)
	{
		int itemCount = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < itemCount; i++)
		{
			if (id == GameManager.Instance.itemArray[i].id)
			{
				return GameManager.Instance.itemArray[i].itemTexture;
			}
		}
		Debug.Log("Item Texture is Nullid : " + id);
		return null;
	}

	/// <summary>
	/// Decides whether two item ids belong to the same line, which is how id + 1 is accepted as an
	/// upgrade of id. Unfound ids keep different placeholder values (98 and 99), so when neither id
	/// is found the result is false.
	/// </summary>
	public bool IsSameType(int id1, int id2)
	{
		int itemCount = GameManager.Instance.itemArray.Length;
		int type1 = 98;
		int type2 = 99;
		int subtype1 = 98;
		int subtype2 = 99;
		for (int i = 0; i < itemCount; i++)
		{
			if (id1 == GameManager.Instance.itemArray[i].id)
			{
				type1 = GameManager.Instance.itemArray[i].type;
				subtype1 = GameManager.Instance.itemArray[i].subtype;
			}
			if (id2 == GameManager.Instance.itemArray[i].id)
			{
				type2 = GameManager.Instance.itemArray[i].type;
				subtype2 = GameManager.Instance.itemArray[i].subtype;
			}
			// Early exit once both ids are found. The test only checks type1 against 98 and type2
			// against 99, so an item whose real type equals the sentinel keeps the loop scanning
			// to the end.
			if (type1 != 98 && type2 != 99)
			{
				break;
			}
		}
		// Outside endless mode both type and subtype must match. In endless mode, type alone
		// decides.
		if (!GameManager.Instance.isEndlessMode)
		{
			return type1 == type2 && subtype1 == subtype2;
		}
		return type1 == type2;
	}

	/// <summary>
	/// Returns the price of the first item with this id, or 0 when none matches.
	/// </summary>
	public int FindRequireMoney(int id)
	{
		int itemCount = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < itemCount; i++)
		{
			if (id == GameManager.Instance.itemArray[i].id)
			{
				return GameManager.Instance.itemArray[i].price;
			}
		}
		return 0;
	}

	/// <summary>
	/// Names are compared exactly and case-sensitively. With no match, the result is default(ITEM).
	/// </summary>
	public ITEM FindItem(string name)
	{
		int itemCount = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < itemCount; i++)
		{
			if (name == GameManager.Instance.itemArray[i].name)
			{
				return GameManager.Instance.itemArray[i];
			}
		}
		return default(ITEM);
	}

	/// <summary>
	/// Puts each equipped item's texture into its slot, filling gloves instead of pants in endless
	/// mode. Ids not found in itemArray leave that slot's texture null.
	/// </summary>
	public void ItemUpdate()
	{
		GameObject itemTexture = this.objItemPanel.transform.Find("armorLabel").gameObject;
		itemTexture = itemTexture.transform.Find("Texture").gameObject;
		itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID);
		itemTexture = this.objItemPanel.transform.Find("helmetLabel").gameObject;
		itemTexture = itemTexture.transform.Find("Texture").gameObject;
		itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID);
		if (!GameManager.Instance.isEndlessMode)
		{
			itemTexture = this.objItemPanel.transform.Find("pantsLabel").gameObject;
			itemTexture = itemTexture.transform.Find("Texture").gameObject;
			itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.pantsID);
		}
		else
		{
			itemTexture = this.objItemPanel.transform.Find("glovesLabel").gameObject;
			itemTexture = itemTexture.transform.Find("Texture").gameObject;
			itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.glovesID);
		}
		itemTexture = this.objItemPanel.transform.Find("shoesLabel").gameObject;
		itemTexture = itemTexture.transform.Find("Texture").gameObject;
		itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID);
		itemTexture = this.objItemPanel.transform.Find("shieldLabel").gameObject;
		itemTexture = itemTexture.transform.Find("Texture").gameObject;
		itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID);
		itemTexture = this.objItemPanel.transform.Find("weaponLabel").gameObject;
		itemTexture = itemTexture.transform.Find("Texture").gameObject;
		itemTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID);
	}

	/// <summary>
	/// For the named slot, shows the equipped item with id n. If n + 1 passes IsSameType, it also
	/// shows item n + 1 as the upgrade along with its price. Otherwise the upgrade texture is
	/// cleared and the price reads 0 G. Unknown slot names change nothing.
	/// </summary>
	public void SelectedItemUpdate(string type)
	{
		GameObject selectedTexture = this.objItemPanel.transform.Find("SelectedItem").gameObject;
		selectedTexture = selectedTexture.transform.Find("Texture").gameObject;
		GameObject upgradeTexture = this.objItemPanel.transform.Find("UpgradeItem").gameObject;
		upgradeTexture = upgradeTexture.transform.Find("Texture").gameObject;
		GameObject moneyLabel = this.objItemPanel.transform.Find("Money").gameObject;
		moneyLabel = moneyLabel.transform.Find("Label").gameObject;
		switch (type)
		{
		case "armor":
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID);
			if (this.IsSameType(CharacterManager.Instance.armorID, CharacterManager.Instance.armorID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID + 1);
				// The #,### format groups thousands with the current culture's separator, so 12500
				// becomes "12,500 G" under English settings. A price of 0 formats as an empty
				// number, so the label reads just " G".
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.armorID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		case "helmet":
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID);
			if (this.IsSameType(CharacterManager.Instance.helmetID, CharacterManager.Instance.helmetID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.helmetID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		case "pants":
		{
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.pantsID);
			int currentID = CharacterManager.Instance.pantsID;
			if (this.IsSameType(currentID, currentID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(currentID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(currentID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		}
		case "gloves":
		{
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.glovesID);
			int currentID = CharacterManager.Instance.glovesID;
			if (this.IsSameType(currentID, currentID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(currentID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(currentID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		}
		case "shield":
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID);
			if (this.IsSameType(CharacterManager.Instance.shieldID, CharacterManager.Instance.shieldID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.shieldID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		case "shoes":
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID);
			if (this.IsSameType(CharacterManager.Instance.shoesID, CharacterManager.Instance.shoesID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.shoesID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		case "weapon":
			selectedTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID);
			if (this.IsSameType(CharacterManager.Instance.weaponID, CharacterManager.Instance.weaponID + 1))
			{
				upgradeTexture.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID + 1);
				moneyLabel.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.weaponID + 1));
				return;
			}
			upgradeTexture.GetComponent<UITexture>().mainTexture = null;
			moneyLabel.GetComponent<UILabel>().text = "0 G";
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Derives a base price from the number of cleared stages and rounds it. Each potion's price
	/// then follows from how many of that potion the player holds. The held counts are written into
	/// labels first and then parsed back from those same labels.
	/// </summary>
	public void PotionUpdate()
	{
		int clearStageCount = GameManager.Instance.GetClearStageCount();
		// Adds a growth term, whose float result is truncated by the int cast, to a linear term.
		// For example, 1 cleared stage gives 1.16^(10/1.16), about 3.6, which truncates to 3;
		// adding 20 gives 23. With 0 stages the result is 1 + 0 = 1.
		int basePrice = (int)Mathf.Pow(1.16f, clearStageCount * 10f / 1.16f) + clearStageCount * 20;
		int roundDigits = 0;
		// Prices of up to 3 digits stay exact. Longer prices are rounded down to a power of ten
		// that is half their digit count (integer division). For example, 12345 has 5 digits, so
		// roundDigits is 2 and the price becomes 12300.
		if (basePrice.ToString().Length > 3)
		{
			roundDigits = basePrice.ToString().Length / 2;
		}
		int roundUnit = (int)Mathf.Pow(10f, roundDigits);
		basePrice = basePrice / roundUnit * roundUnit;
		GameObject hpLabel = this.objPotionPanel.transform.Find("hpLabel").gameObject;
		GameObject manaLabel = this.objPotionPanel.transform.Find("manaLabel").gameObject;
		GameObject label = hpLabel.transform.Find("HPPotion").Find("Label").gameObject;
		label.GetComponent<UILabel>().text = CharacterManager.Instance.GetHPPotion().ToString();
		label = manaLabel.transform.Find("ManaPotion").Find("Label").gameObject;
		label.GetComponent<UILabel>().text = CharacterManager.Instance.GetManaPotion().ToString();
		label = hpLabel.transform.Find("HPPotion").Find("Label").gameObject;
		int hpHeld = int.Parse(label.GetComponent<UILabel>().text);
		label = hpLabel.transform.Find("Money").Find("Label").gameObject;
		// The HP price is (held + 1) times the base, so every potion held raises the next one's
		// price. For example, base 23 with 2 held gives 69.
		label.GetComponent<UILabel>().text = ((hpHeld + 1) * basePrice).ToString();
		label = manaLabel.transform.Find("ManaPotion").Find("Label").gameObject;
		int manaHeld = int.Parse(label.GetComponent<UILabel>().text);
		label = manaLabel.transform.Find("Money").Find("Label").gameObject;
		// Mana costs 80% of the HP formula, and integer division truncates the result. For
		// example, base 23 with 2 held gives 3 * 23 * 8 = 552, then 55.
		label.GetComponent<UILabel>().text = ((manaHeld + 1) * basePrice * 8 / 10).ToString();
	}

	/// <summary>
	/// Returns the HP price as last written into the label by PotionUpdate. int.Parse throws if the
	/// label text is not an integer.
	/// </summary>
	public int GetRequiredValueHPPotion()
	{
		GameObject hpLabel = this.objPotionPanel.transform.Find("hpLabel").gameObject;
		GameObject priceLabel = hpLabel.transform.Find("Money").Find("Label").gameObject;
		return int.Parse(priceLabel.GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Reads the mana price label under the same parsing rule.
	/// </summary>
	public int GetRequiredValueManaPotion()
	{
		GameObject manaLabel = this.objPotionPanel.transform.Find("manaLabel").gameObject;
		GameObject priceLabel = manaLabel.transform.Find("Money").Find("Label").gameObject;
		return int.Parse(priceLabel.GetComponent<UILabel>().text);
	}

	/// <summary>
	/// Hides the normal character panel and repoints objCharPanel to objChar2Panel, so later
	/// ChangeTab and CharacterUpdate calls act on the second panel. After this call the class holds
	/// no reference to the first panel.
	/// </summary>
	public void ChangePanelForEndless()
	{
		this.objCharPanel.SetActive(false);
		this.objCharPanel = this.objChar2Panel;
	}

	private void LocalizeProceed()
	{
		this.objItemPanel.transform.Find("ItemInfo").Find("Label").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
	}

	/// <summary>
	/// Writes into the same ItemInfo label whose font LocalizeProceed may have replaced.
	/// </summary>
	public void SetItemInfo(string infoText)
	{
		this.objItemPanel.transform.Find("ItemInfo").Find("Label").GetComponent<UILabel>().text = infoText;
	}

	/// <summary>
	/// Computes a level from the equipped item's id as (id minus a per-slot base) / 6 + 1 and shows
	/// it in the OptionMoney label. For example, weapon id 2013 with selectedChar 1 gives 13 / 6 =
	/// 2, plus 1, which is 3. For armor, helmet and weapon, the base depends on whether
	/// selectedChar is 1. Pants, shield and shoes use a single base. Gloves and unknown types leave
	/// the level at 0.
	/// </summary>
	public void SelectedOptionMoney(string type)
	{
		GameObject optionLabel = this.objItemPanel.transform.Find("OptionMoney").gameObject;
		optionLabel = optionLabel.transform.Find("Label").gameObject;
		int itemID = 0;
		int optionLevel = 0;
		switch (type)
		{
		case "armor":
			itemID = CharacterManager.Instance.GetArmorID();
			if (GameManager.Instance.selectedChar == 1)
			{
				optionLevel = (itemID - 2500) / 6 + 1;
			}
			else
			{
				optionLevel = (itemID - 3500) / 6 + 1;
			}
			break;
		case "helmet":
			itemID = CharacterManager.Instance.GetHelmetID();
			if (GameManager.Instance.selectedChar == 1)
			{
				optionLevel = (itemID - 2520) / 6 + 1;
			}
			else
			{
				optionLevel = (itemID - 3520) / 6 + 1;
			}
			break;
		case "pants":
			itemID = CharacterManager.Instance.GetPantsID();
			optionLevel = (itemID - 2538) / 6 + 1;
			break;
		case "gloves":
			itemID = CharacterManager.Instance.GetGlovesID();
			break;
		case "shield":
			itemID = CharacterManager.Instance.GetShieldID();
			optionLevel = (itemID - 2558) / 6 + 1;
			break;
		case "shoes":
			itemID = CharacterManager.Instance.GetShoesID();
			optionLevel = (itemID - 2580) / 6 + 1;
			break;
		case "weapon":
			itemID = CharacterManager.Instance.GetWeaponID();
			if (GameManager.Instance.selectedChar == 1)
			{
				optionLevel = (itemID - 2000) / 6 + 1;
			}
			else
			{
				optionLevel = (itemID - 3000) / 6 + 1;
			}
			break;
		}
		optionLabel.GetComponent<UILabel>().text = optionLevel.ToString();
	}

	public int GetTabType()
	{
		return this.tabType;
	}

	/// <summary>
	/// Moves the stat cursor down, clamped at 3 to match the four cases in UpCharacterStat. At the
	/// edge the position is restored and ChangeCharacterStat is not called.
	/// </summary>
	public void DownInCharacterTab()
	{
		this.posCharacter++;
		if (this.posCharacter > 3)
		{
			this.posCharacter = 3;
			return;
		}
		this.ChangeCharacterStat(this.posCharacter);
	}

	public void UpInCharacterTab()
	{
		this.posCharacter--;
		if (this.posCharacter < 0)
		{
			this.posCharacter = 0;
			return;
		}
		this.ChangeCharacterStat(this.posCharacter);
	}

	/// <summary>
	/// Horizontal moves treat the item slots as a small grid. Left from shield goes to armor, and
	/// left from any other slot goes to weapon.
	/// </summary>
	public void LeftInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "shield")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		ItemTabManager.Instance.SelectWeapon();
	}

	/// <summary>
	/// Mirrors the left move: right from weapon goes to armor, and right from any other slot goes
	/// to shield.
	/// </summary>
	public void RightInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "weapon")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		ItemTabManager.Instance.SelectShield();
	}

	/// <summary>
	/// Vertical moves depend on the current slot. Helmet goes to armor, pants go to shoes, shoes
	/// stay on shoes, and every other slot (armor, weapon, shield, gloves) goes to pants.
	/// </summary>
	public void DownInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "helmet")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		if (ItemTabManager.Instance.GetSelectedType() == "pants")
		{
			ItemTabManager.Instance.SelectShoes();
			return;
		}
		if (ItemTabManager.Instance.GetSelectedType() == "shoes")
		{
			ItemTabManager.Instance.SelectShoes();
			return;
		}
		ItemTabManager.Instance.SelectPants();
	}

	/// <summary>
	/// Shoes go up to pants and pants go to armor. Every other slot goes to helmet, including
	/// helmet itself.
	/// </summary>
	public void UpInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "shoes")
		{
			ItemTabManager.Instance.SelectPants();
			return;
		}
		if (ItemTabManager.Instance.GetSelectedType() == "pants")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		ItemTabManager.Instance.SelectHelmet();
	}

	/// <summary>
	/// The potion cursor runs from 0 (HP) to 1 (mana), matching BuyPotion. Stepping past either end
	/// restores the position without calling ChangePotion.
	/// </summary>
	public void DownInPotionTab()
	{
		this.posPotion++;
		if (this.posPotion > 1)
		{
			this.posPotion = 1;
			return;
		}
		this.ChangePotion(this.posPotion);
	}

	public void UpInPotionTab()
	{
		this.posPotion--;
		if (this.posPotion < 0)
		{
			this.posPotion = 0;
			return;
		}
		this.ChangePotion(this.posPotion);
	}

	/// <summary>
	/// ChangeTab calls this every time the character tab opens, so the cursor always starts on the
	/// first stat.
	/// </summary>
	public void InitCharacterTab()
	{
		this.posCharacter = 0;
		this.ChangeCharacterStat(0);
	}

	public void InitItemTab()
	{
		ItemTabManager.Instance.SelectWeapon();
	}

	public void InitPotionTab()
	{
		this.posPotion = 0;
		this.ChangePotion(0);
	}

	private void ChangeCharacterStat(int pos)
	{
	}

	private void ChangePotion(int pos)
	{
	}

	/// <summary>
	/// Raises the stat under the cursor: 0 is str, 1 dex, 2 int and 3 end, matching the clamp in
	/// DownInCharacterTab.
	/// </summary>
	public void UpCharacterStat()
	{
		switch (this.posCharacter)
		{
		case 0:
			CharacterManager.Instance.UpStr();
			return;
		case 1:
			CharacterManager.Instance.UpDex();
			return;
		case 2:
			CharacterManager.Instance.UpInt();
			return;
		case 3:
			CharacterManager.Instance.UpEnd();
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Delegates to ItemTabManager, which reports the selected slot through GetSelectedType.
	/// </summary>
	public void BuyItem()
	{
		ItemTabManager.Instance.ClickUp();
	}

	/// <summary>
	/// Position 0 buys an HP potion and position 1 a mana potion. Any other value does nothing.
	/// </summary>
	public void BuyPotion()
	{
		int num = this.posPotion;
		if (num != 0)
		{
			if (num != 1)
			{
				return;
			}
			CharacterManager.Instance.BuyManaPotion();
		}
		else
		{
			CharacterManager.Instance.BuyHPPotion();
			return;
		}
	}

	/// <summary>
	/// Copies a store price string into the label of the matching gem panel entry, with the five
	/// product ids mapped to Inapp1 through Inapp5 in order. A null or unrecognized id is ignored.
	/// </summary>
	public void UpdateLocalPrice(string id, string price)
	{
		if (id != null)
		{
			if (!(id == "sku_bka_inapp1"))
			{
				if (!(id == "sku_bkafree_inapp2"))
				{
					if (!(id == "sku_bka_inapp3"))
					{
						if (!(id == "sku_bkafree_inapp4"))
						{
							if (!(id == "sku_bka_inapp5"))
							{
								return;
							}
							this.objGemPanel.transform.Find("Inapp5").Find("Money").Find("Label").gameObject.GetComponent<UILabel>().text = price;
							return;
						}
						else
						{
							this.objGemPanel.transform.Find("Inapp4").Find("Money").Find("Label").gameObject.GetComponent<UILabel>().text = price;
						}
					}
					else
					{
						this.objGemPanel.transform.Find("Inapp3").Find("Money").Find("Label").gameObject.GetComponent<UILabel>().text = price;
					}
				}
				else
				{
					this.objGemPanel.transform.Find("Inapp2").Find("Money").Find("Label").gameObject.GetComponent<UILabel>().text = price;
				}
			}
			else
			{
				this.objGemPanel.transform.Find("Inapp1").Find("Money").Find("Label").gameObject.GetComponent<UILabel>().text = price;
			}
		}
	}

	/// <summary>
	/// Backing field for Instance, assigned in Awake.
	/// </summary>
	private static ShopManager instance;

	public GameObject objShopUI;

	/// <summary>
	/// ChangePanelForEndless reassigns this field, after which it points to the same object as
	/// objChar2Panel.
	/// </summary>
	public GameObject objCharPanel;

	public GameObject objChar2Panel;

	public GameObject objItemPanel;

	public GameObject objPotionPanel;

	public GameObject objGemPanel;

	public GameObject objCharTab;

	public GameObject objItemTab;

	public GameObject objGemTab;

	public GameObject objPotionTab;

	/// <summary>
	/// InitMonster clones monster entries under this parent. The monster helpers search only its
	/// direct children by name.
	/// </summary>
	public GameObject gridMonster;

	/// <summary>
	/// InitMonster edits this object on every iteration, so afterwards it keeps the last monster's
	/// texture, price and name.
	/// </summary>
	public GameObject monsterPrefab;

	/// <summary>
	/// Holds the current tab index, 0 to 3. Because it is public, other code or the inspector can
	/// change it without going through ChangeTab.
	/// </summary>
	public int tabType;

	private int posCharacter;

	private int posPotion;

	/// <summary>
	/// ChangeTab gives the selected tab sprite this color and the unselected ones disableColor.
	/// </summary>
	private Color activeColor = new Color32(83, 167, 171, byte.MaxValue);

	private Color disableColor = new Color32(98, 95, 95, byte.MaxValue);

	/// <summary>
	/// CharacterUpdate applies this color to the pips of earned stat levels.
	/// </summary>
	private Color32 LvUpColor = new Color32(19, 249, 0, byte.MaxValue);

	private Color activeColor2 = new Color32(byte.MaxValue, 185, 0, byte.MaxValue);

	private Color disableColor2 = new Color32(218, 218, 218, byte.MaxValue);
}

using UnityEngine;

// Token: 0x02000023 RID: 35
public class ShopManager : MonoBehaviour
{
	// Token: 0x17000001 RID: 1
	// (get) Token: 0x0600006F RID: 111 RVA: 0x00009C0E File Offset: 0x00007E0E
	public static ShopManager Instance
	{
		get
		{
			return ShopManager.instance;
		}
	}

	// Token: 0x06000073 RID: 115 RVA: 0x00009C35 File Offset: 0x00007E35
	private void Awake()
	{
		ShopManager.instance = this;
	}

	// Token: 0x06000074 RID: 116 RVA: 0x00009C3D File Offset: 0x00007E3D
	private void Start()
	{
		// ItemUpdate runs before the selected-item view, so the equipped slot textures are filled
		// first.
		this.ItemUpdate();
		this.SelectedItemUpdate("weapon");
		// Any system language other than English switches the item info label to the pickup font.
		if (Application.systemLanguage.ToString() != "English")
		{
			this.LocalizeProceed();
		}
	}

	private void Update()
	{
	}

	// Token: 0x06000076 RID: 118 RVA: 0x00009CA8 File Offset: 0x00007EA8
	public void ClickCharTab()
	{
		this.tabType = 0;
		this.ChangeTab(this.tabType);
	}

	// Token: 0x06000077 RID: 119 RVA: 0x00009CBC File Offset: 0x00009CBC
	public void ClickItemTab()
	{
		this.tabType = 1;
		this.ChangeTab(this.tabType);
	}

	// Token: 0x06000078 RID: 120 RVA: 0x00009CD0 File Offset: 0x00007ED0
	public void ClickGemTab()
	{
		this.tabType = 3;
		this.ChangeTab(this.tabType);
	}

	// Token: 0x06000079 RID: 121 RVA: 0x00009CE4 File Offset: 0x00007EE4
	public void ClickPotionTab()
	{
		this.tabType = 2;
		this.ChangeTab(this.tabType);
	}

	// Token: 0x0600007A RID: 122 RVA: 0x00009CF8 File Offset: 0x00007EF8
	public void ChangeLeftTab()
	{
		// Stepping left stops at the character tab (0). At the boundary the tab is not re-applied,
		// so no sound plays.
		this.tabType--;
		if (this.tabType < 0)
		{
			this.tabType = 0;
			return;
		}
		this.ChangeTab(this.tabType);
	}

	// Token: 0x0600007B RID: 123 RVA: 0x00009D26 File Offset: 0x00007F26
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

	// Token: 0x0600007C RID: 124 RVA: 0x00009D58 File Offset: 0x00007F58
	private void ChangeTab(int temp)
	{
		// Exactly one tab is highlighted and one panel is active. The gem tab has no init step.
		switch (temp)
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
		// The menu sound plays on every tab change, including clicks on the tab that is already
		// active.
		SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_03", false, 0.65f);
	}

	// Token: 0x0600007D RID: 125 RVA: 0x0000A0B0 File Offset: 0x000082B0
	public void InitMonster()
	{
		int num = GameManager.Instance.monsterArray.Length;
		for (int i = 0; i < num; i++)
		{
			// The same prefab object is edited in place before each AddChild. The clone captures
			// the values at that moment, and the prefab keeps the last monster's data afterwards.
			GameObject gameObject = this.monsterPrefab.transform.Find("MonsterTexture").gameObject;
			gameObject.GetComponent<UITexture>().mainTexture = GameManager.Instance.monsterArray[i].texture1;
			gameObject.SetActive(false);
			gameObject = this.monsterPrefab.transform.Find("Money").gameObject;
			gameObject = gameObject.transform.Find("Label").gameObject;
			gameObject.GetComponent<UILabel>().text = GameManager.Instance.monsterArray[i].up_money.ToString() + " G";
			gameObject = this.monsterPrefab.transform.Find("Button").gameObject;
			gameObject = gameObject.transform.Find("Label").gameObject;
			gameObject.SetActive(false);
			// The prefab is named by monster id. NGUI clones get a "(Clone)" suffix, which
			// Enable/Disable/Lock/Unlock rely on when they look children up by id + "(Clone)".
			this.monsterPrefab.name = GameManager.Instance.monsterArray[i].id.ToString();
			NGUITools.AddChild(this.gridMonster, this.monsterPrefab);
		}
		// The first monsterLevel entries count as owned. Their up buttons are hidden and their
		// textures shown.
		int monsterLevel = GameManager.Instance.GetMonsterLevel();
		for (int j = 0; j < monsterLevel; j++)
		{
			this.DisableUpButton(GameManager.Instance.monsterArray[j].id.ToString());
			this.EnableMonster(GameManager.Instance.monsterArray[j].id.ToString());
			// Each owned monster unlocks the next one. The bound of 29 assumes monsterArray holds
			// at least 30 entries, so j + 1 stays in range.
			if (j < 29)
			{
				this.UnlockMonster(GameManager.Instance.monsterArray[j + 1].id.ToString());
			}
		}
	}

	// Token: 0x0600007E RID: 126 RVA: 0x0000A258 File Offset: 0x00008458
	private void EnableUpButton(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Button").gameObject;
		gameObject2.SetActive(true);
	}

	// Token: 0x0600007F RID: 127 RVA: 0x0000A2A0 File Offset: 0x000084A0
	public void DisableUpButton(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Button").gameObject;
		gameObject2.SetActive(false);
	}

	// Token: 0x06000080 RID: 128 RVA: 0x0000A2E8 File Offset: 0x000084E8
	public void EnableMonster(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("MonsterTexture").gameObject;
		gameObject2.SetActive(true);
		gameObject2 = gameObject.transform.Find("Undefined").gameObject;
		gameObject2.SetActive(false);
	}

	// Token: 0x06000081 RID: 129 RVA: 0x0000A34C File Offset: 0x0000854C
	private void DisableMonster(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("MonsterTexture").gameObject;
		gameObject2.SetActive(false);
		gameObject2 = gameObject.transform.Find("Undefined").gameObject;
		gameObject2.SetActive(true);
	}

	// Token: 0x06000082 RID: 130 RVA: 0x0000A3B0 File Offset: 0x000085B0
	public void UnlockMonster(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Button").gameObject;
		GameObject gameObject3 = gameObject2.transform.Find("Label").gameObject;
		gameObject3.SetActive(true);
		GameObject gameObject4 = gameObject2.transform.Find("Texture").gameObject;
		gameObject4.SetActive(false);
	}

	// Token: 0x06000083 RID: 131 RVA: 0x0000A420 File Offset: 0x00008620
	private void LockMonster(string id)
	{
		GameObject gameObject = this.gridMonster.transform.Find(id + "(Clone)").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Button").gameObject;
		GameObject gameObject3 = gameObject2.transform.Find("Label").gameObject;
		gameObject3.SetActive(false);
		GameObject gameObject4 = gameObject2.transform.Find("Texture").gameObject;
		gameObject4.SetActive(true);
	}

	// Token: 0x06000084 RID: 132 RVA: 0x0000A490 File Offset: 0x00008690
	public void MonsterInit()
	{
		int num = GameManager.Instance.monsterArray.Length;
		for (int i = 0; i < num; i++)
		{
			this.EnableUpButton(GameManager.Instance.monsterArray[i].id.ToString());
			this.DisableMonster(GameManager.Instance.monsterArray[i].id.ToString());
			this.LockMonster(GameManager.Instance.monsterArray[i].id.ToString());
		}
		// Reset state: only the first monster is owned and only the second is purchasable. This
		// needs at least 2 monsters.
		this.DisableUpButton(GameManager.Instance.monsterArray[0].id.ToString());
		this.EnableMonster(GameManager.Instance.monsterArray[0].id.ToString());
		this.UnlockMonster(GameManager.Instance.monsterArray[1].id.ToString());
	}

	// Token: 0x06000085 RID: 133 RVA: 0x0000A59C File Offset: 0x0000879C
	public void CharacterUpdate()
	{
		int maxLevel = CharacterManager.Instance.GetMaxLevel();
		GameObject gameObject = this.objCharPanel.transform.Find("strLabel").gameObject;
		GameObject gameObject2 = this.objCharPanel.transform.Find("dexLabel").gameObject;
		GameObject gameObject3 = this.objCharPanel.transform.Find("intLabel").gameObject;
		GameObject gameObject4 = this.objCharPanel.transform.Find("hpLabel").gameObject;
		GameObject gameObject5 = gameObject.transform.Find("Money").gameObject;
		gameObject5 = gameObject5.transform.Find("Label").gameObject;
		// charArray is indexed by the next level. The cost shown is for reaching level stat + 1,
		// and above maxLevel the label switches to "MAX".
		int num = CharacterManager.Instance.GetStr() + 1;
		if (num <= maxLevel)
		{
			gameObject5.GetComponent<UILabel>().text = GameManager.Instance.charArray[num].strMoney.ToString();
		}
		else
		{
			gameObject5.GetComponent<UILabel>().text = "0";
			UILabel component = gameObject.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			// NotSet presumably keeps UILocalize from overwriting the literal "MAX" text.
			component.GetComponent<UILocalize>().NotSet = true;
			component.text = "MAX";
		}
		gameObject5 = gameObject2.transform.Find("Money").gameObject;
		gameObject5 = gameObject5.transform.Find("Label").gameObject;
		num = CharacterManager.Instance.GetDex() + 1;
		if (num <= maxLevel)
		{
			gameObject5.GetComponent<UILabel>().text = GameManager.Instance.charArray[num].dexMoney.ToString();
		}
		else
		{
			gameObject5.GetComponent<UILabel>().text = "0";
			UILabel component2 = gameObject2.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			component2.GetComponent<UILocalize>().NotSet = true;
			component2.text = "MAX";
		}
		gameObject5 = gameObject3.transform.Find("Money").gameObject;
		gameObject5 = gameObject5.transform.Find("Label").gameObject;
		num = CharacterManager.Instance.GetInt() + 1;
		if (num <= maxLevel)
		{
			gameObject5.GetComponent<UILabel>().text = GameManager.Instance.charArray[num].intMoney.ToString();
		}
		else
		{
			gameObject5.GetComponent<UILabel>().text = "0";
			UILabel component3 = gameObject3.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			component3.GetComponent<UILocalize>().NotSet = true;
			component3.text = "MAX";
		}
		gameObject5 = gameObject4.transform.Find("Money").gameObject;
		gameObject5 = gameObject5.transform.Find("Label").gameObject;
		num = CharacterManager.Instance.GetEnd() + 1;
		if (num <= maxLevel)
		{
			gameObject5.GetComponent<UILabel>().text = GameManager.Instance.charArray[num].hpMoney.ToString();
		}
		else
		{
			gameObject5.GetComponent<UILabel>().text = "0";
			UILabel component4 = gameObject4.transform.Find("Button").Find("Label").GetComponent<UILabel>();
			component4.GetComponent<UILocalize>().NotSet = true;
			component4.text = "MAX";
		}
		// Level pips are child objects named "1".."n". Only pips up to the current level are
		// colored. Pips are never reset here, so a lowered stat keeps its old color.
		for (int i = 0; i < CharacterManager.Instance.GetStr(); i++)
		{
			gameObject5 = gameObject.transform.Find((i + 1).ToString()).gameObject;
			gameObject5.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int j = 0; j < CharacterManager.Instance.GetDex(); j++)
		{
			gameObject5 = gameObject2.transform.Find((j + 1).ToString()).gameObject;
			gameObject5.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int k = 0; k < CharacterManager.Instance.GetInt(); k++)
		{
			gameObject5 = gameObject3.transform.Find((k + 1).ToString()).gameObject;
			gameObject5.GetComponent<UISprite>().color = this.LvUpColor;
		}
		for (int l = 0; l < CharacterManager.Instance.GetEnd(); l++)
		{
			gameObject5 = gameObject4.transform.Find((l + 1).ToString()).gameObject;
			gameObject5.GetComponent<UISprite>().color = this.LvUpColor;
		}
	}

	// Token: 0x06000086 RID: 134 RVA: 0x0000A910 File Offset: 0x00008B10
	public void InitItemPanel()
	{
		GameObject gameObject = this.objItemPanel.transform.Find("armorLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		gameObject = this.objItemPanel.transform.Find("helmetLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		gameObject = this.objItemPanel.transform.Find("pantsLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		gameObject = this.objItemPanel.transform.Find("glovesLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		// Endless mode shows gloves instead of pants. ItemUpdate and SelectedItemUpdate follow the
		// same split.
		if (GameManager.Instance.isEndlessMode)
		{
			this.objItemPanel.transform.Find("pantsLabel").gameObject.SetActive(false);
		}
		else
		{
			this.objItemPanel.transform.Find("glovesLabel").gameObject.SetActive(false);
		}
		gameObject = this.objItemPanel.transform.Find("shieldLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		gameObject = this.objItemPanel.transform.Find("shoesLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		gameObject.SetActive(false);
		gameObject = this.objItemPanel.transform.Find("weaponLabel").gameObject;
		gameObject = gameObject.transform.Find("SelectedBox").gameObject;
		// The weapon is highlighted by default, matching Start calling
		// SelectedItemUpdate("weapon").
		gameObject.SetActive(true);
	}

	// Token: 0x06000087 RID: 135 RVA: 0x0000AAF0 File Offset: 0x00008CF0
	public Texture FindItemTexture(int id)
	{
		int num = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < num; i++)
		{
			if (id == GameManager.Instance.itemArray[i].id)
			{
				return GameManager.Instance.itemArray[i].itemTexture;
			}
		}
		// Returns null for unknown ids. UITexture then shows nothing rather than throwing.
		Debug.Log("Item Texture is Nullid : " + id);
		return null;
	}

	// Token: 0x06000088 RID: 136 RVA: 0x0000AB5C File Offset: 0x00008D5C
	public bool IsSameType(int id1, int id2)
	{
		int num = GameManager.Instance.itemArray.Length;
		// The sentinels differ (98 vs 99, and 98 vs 99 for subtypes). An id that is missing from
		// itemArray therefore never compares equal to anything, and IsSameType returns false.
		int num2 = 98;
		int num3 = 99;
		int num4 = 98;
		int num5 = 99;
		for (int i = 0; i < num; i++)
		{
			if (id1 == GameManager.Instance.itemArray[i].id)
			{
				num2 = GameManager.Instance.itemArray[i].type;
				num4 = GameManager.Instance.itemArray[i].subtype;
			}
			if (id2 == GameManager.Instance.itemArray[i].id)
			{
				num3 = GameManager.Instance.itemArray[i].type;
				num5 = GameManager.Instance.itemArray[i].subtype;
			}
			// Early exit once both ids are found. The test only checks num2 against 98 and num3
			// against 99, so an item whose real type equals the sentinel keeps the loop scanning
			// to the end.
			if (num2 != 98 && num3 != 99)
			{
				break;
			}
		}
		// Outside endless mode, both type and subtype must match. In endless mode, type alone
		// decides.
		if (!GameManager.Instance.isEndlessMode)
		{
			return num2 == num3 && num4 == num5;
		}
		return num2 == num3;
	}

	// Token: 0x06000089 RID: 137 RVA: 0x0000AC1C File Offset: 0x00008E1C
	public int FindRequireMoney(int id)
	{
		int num = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < num; i++)
		{
			if (id == GameManager.Instance.itemArray[i].id)
			{
				return GameManager.Instance.itemArray[i].price;
			}
		}
		// A price of 0 also stands for an unknown id.
		return 0;
	}

	// Token: 0x0600008A RID: 138 RVA: 0x0000AC64 File Offset: 0x00008E64
	public ITEM FindItem(string name)
	{
		int num = GameManager.Instance.itemArray.Length;
		for (int i = 0; i < num; i++)
		{
			if (name == GameManager.Instance.itemArray[i].name)
			{
				return GameManager.Instance.itemArray[i];
			}
		}
		// Returns default(ITEM) when no name matches, so callers cannot tell a missing item from a
		// zeroed one.
		return default(ITEM);
	}

	// Token: 0x0600008B RID: 139 RVA: 0x0000ACB4 File Offset: 0x00008EB4
	public void ItemUpdate()
	{
		GameObject gameObject = this.objItemPanel.transform.Find("armorLabel").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID);
		gameObject = this.objItemPanel.transform.Find("helmetLabel").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID);
		if (!GameManager.Instance.isEndlessMode)
		{
			gameObject = this.objItemPanel.transform.Find("pantsLabel").gameObject;
			gameObject = gameObject.transform.Find("Texture").gameObject;
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.pantsID);
		}
		else
		{
			gameObject = this.objItemPanel.transform.Find("glovesLabel").gameObject;
			gameObject = gameObject.transform.Find("Texture").gameObject;
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.glovesID);
		}
		gameObject = this.objItemPanel.transform.Find("shoesLabel").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID);
		gameObject = this.objItemPanel.transform.Find("shieldLabel").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID);
		gameObject = this.objItemPanel.transform.Find("weaponLabel").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID);
	}

	// Token: 0x0600008C RID: 140 RVA: 0x0000AEF0 File Offset: 0x000090F0
	public void SelectedItemUpdate(string type)
	{
		GameObject gameObject = this.objItemPanel.transform.Find("SelectedItem").gameObject;
		gameObject = gameObject.transform.Find("Texture").gameObject;
		GameObject gameObject2 = this.objItemPanel.transform.Find("UpgradeItem").gameObject;
		gameObject2 = gameObject2.transform.Find("Texture").gameObject;
		GameObject gameObject3 = this.objItemPanel.transform.Find("Money").gameObject;
		gameObject3 = gameObject3.transform.Find("Label").gameObject;
		string text = type;
		switch (text)
		{
		case "armor":
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID);
			// The next upgrade is assumed to be id + 1. It is only shown if that id exists and has
			// the same type (and subtype outside endless mode). Otherwise the upgrade slot is
			// cleared and the price shows "0 G".
			if (this.IsSameType(CharacterManager.Instance.armorID, CharacterManager.Instance.armorID + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.armorID + 1);
				// With the "#,###" pattern, 1234567 formats as "1,234,567 G". A price of 0 formats
				// as " G" with no digit, because '#' emits nothing for zero.
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.armorID + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		case "helmet":
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID);
			if (this.IsSameType(CharacterManager.Instance.helmetID, CharacterManager.Instance.helmetID + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.helmetID + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.helmetID + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		case "pants":
		{
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.pantsID);
			int num = CharacterManager.Instance.pantsID;
			if (this.IsSameType(num, num + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(num + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(num + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		}
		case "gloves":
		{
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.glovesID);
			int num = CharacterManager.Instance.glovesID;
			if (this.IsSameType(num, num + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(num + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(num + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		}
		case "shield":
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID);
			if (this.IsSameType(CharacterManager.Instance.shieldID, CharacterManager.Instance.shieldID + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shieldID + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.shieldID + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		case "shoes":
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID);
			if (this.IsSameType(CharacterManager.Instance.shoesID, CharacterManager.Instance.shoesID + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.shoesID + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.shoesID + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		case "weapon":
			gameObject.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID);
			if (this.IsSameType(CharacterManager.Instance.weaponID, CharacterManager.Instance.weaponID + 1))
			{
				gameObject2.GetComponent<UITexture>().mainTexture = this.FindItemTexture(CharacterManager.Instance.weaponID + 1);
				gameObject3.GetComponent<UILabel>().text = string.Format("{0:#,###} G", this.FindRequireMoney(CharacterManager.Instance.weaponID + 1));
				return;
			}
			gameObject2.GetComponent<UITexture>().mainTexture = null;
			gameObject3.GetComponent<UILabel>().text = "0 G";
			return;
		default:
			return;
		}
	}

	// Token: 0x0600008D RID: 141 RVA: 0x0000B420 File Offset: 0x00009620
	public void PotionUpdate()
	{
		int clearStageCount = GameManager.Instance.GetClearStageCount();
		// Base potion price grows exponentially with cleared stages and adds 20 per stage. With 0
		// stages, Pow(1.16, 0) is 1, so the base is 1. With 1 stage, Pow(1.16, 10/1.16) is about
		// 3.6, which truncates to 3, plus 20, giving 23.
		int num = (int)Mathf.Pow(1.16f, (float)clearStageCount * 10f / 1.16f) + clearStageCount * 20;
		int num2 = 0;
		// Prices of up to 3 digits stay exact. Longer prices are rounded down to a power of ten
		// that is half their digit count (integer division). For example, 12345 has 5 digits, so
		// num2 is 2 and the price becomes 12300.
		if (num.ToString().Length > 3)
		{
			num2 = num.ToString().Length / 2;
		}
		int num3 = (int)Mathf.Pow(10f, (float)num2);
		// Integer division followed by multiplication truncates the lower digits. It never rounds
		// up.
		num = num / num3 * num3;
		GameObject gameObject = this.objPotionPanel.transform.Find("hpLabel").gameObject;
		GameObject gameObject2 = this.objPotionPanel.transform.Find("manaLabel").gameObject;
		GameObject gameObject3 = gameObject.transform.Find("HPPotion").Find("Label").gameObject;
		gameObject3.GetComponent<UILabel>().text = CharacterManager.Instance.GetHPPotion().ToString();
		gameObject3 = gameObject2.transform.Find("ManaPotion").Find("Label").gameObject;
		gameObject3.GetComponent<UILabel>().text = CharacterManager.Instance.GetManaPotion().ToString();
		// The HP count is read back from the label just written, so the label text must stay a
		// plain integer. int.Parse throws if a localizer or format string changes it.
		gameObject3 = gameObject.transform.Find("HPPotion").Find("Label").gameObject;
		int num4 = int.Parse(gameObject3.GetComponent<UILabel>().text);
		gameObject3 = gameObject.transform.Find("Money").Find("Label").gameObject;
		// The HP price scales with how many potions are already held: (held + 1) * base. With 2
		// held and a base of 23, the price is 69.
		gameObject3.GetComponent<UILabel>().text = ((num4 + 1) * num).ToString();
		gameObject3 = gameObject2.transform.Find("ManaPotion").Find("Label").gameObject;
		int num5 = int.Parse(gameObject3.GetComponent<UILabel>().text);
		gameObject3 = gameObject2.transform.Find("Money").Find("Label").gameObject;
		// The mana price is 80% of the HP formula, computed in integers. The multiply comes before
		// the divide, so (0 + 1) * 23 * 8 / 10 = 18 rather than 0.
		gameObject3.GetComponent<UILabel>().text = ((num5 + 1) * num * 8 / 10).ToString();
	}

	// Token: 0x0600008E RID: 142 RVA: 0x0000B67C File Offset: 0x0000987C
	public int GetRequiredValueHPPotion()
	{
		GameObject gameObject = this.objPotionPanel.transform.Find("hpLabel").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Money").Find("Label").gameObject;
		// This parses the price text set by PotionUpdate. It relies on that method writing an
		// unformatted integer with no " G" suffix or thousands separator, and on PotionUpdate
		// having run first.
		return int.Parse(gameObject2.GetComponent<UILabel>().text);
	}

	// Token: 0x0600008F RID: 143 RVA: 0x0000B6E0 File Offset: 0x000098E0
	public int GetRequiredValueManaPotion()
	{
		GameObject gameObject = this.objPotionPanel.transform.Find("manaLabel").gameObject;
		GameObject gameObject2 = gameObject.transform.Find("Money").Find("Label").gameObject;
		// The same dependency applies here: it expects PotionUpdate's plain integer text on the
		// mana price label.
		return int.Parse(gameObject2.GetComponent<UILabel>().text);
	}

	// Token: 0x06000090 RID: 144 RVA: 0x0000B744 File Offset: 0x00009944
	public void ChangePanelForEndless()
	{
		this.objCharPanel.SetActive(false);
		// After this call, objCharPanel refers to the second panel, so every later character
		// update and tab switch uses it. The first panel stays hidden.
		this.objCharPanel = this.objChar2Panel;
	}

	// Token: 0x06000091 RID: 145 RVA: 0x0000B760 File Offset: 0x00009960
	private void LocalizeProceed()
	{
		this.objItemPanel.transform.Find("ItemInfo").Find("Label").GetComponent<UILabel>().trueTypeFont = GameManager.Instance.pickupFont;
	}

	// Token: 0x06000092 RID: 146 RVA: 0x0000B799 File Offset: 0x00009999
	public void SetItemInfo(string infoText)
	{
		this.objItemPanel.transform.Find("ItemInfo").Find("Label").GetComponent<UILabel>().text = infoText;
	}

	// Token: 0x06000093 RID: 147 RVA: 0x0000B7C0 File Offset: 0x00009BC0
	public void SelectedOptionMoney(string type)
	{
		GameObject gameObject = this.objItemPanel.transform.Find("OptionMoney").gameObject;
		gameObject = gameObject.transform.Find("Label").gameObject;
		int num = 0;
		int num2 = 0;
		string text = type;
		switch (text)
		{
		case "armor":
			num = CharacterManager.Instance.GetArmorID();
			if (GameManager.Instance.selectedChar == 1)
			{
				// Option level comes from the offset inside a 6-id block starting at a
				// per-character base id. For example, armor id 2512 for character 1 gives (2512 -
				// 2500) / 6 + 1 = 3.
				num2 = (num - 2500) / 6 + 1;
			}
			else
			{
				num2 = (num - 3500) / 6 + 1;
			}
			break;
		case "helmet":
			num = CharacterManager.Instance.GetHelmetID();
			if (GameManager.Instance.selectedChar == 1)
			{
				num2 = (num - 2520) / 6 + 1;
			}
			else
			{
				num2 = (num - 3520) / 6 + 1;
			}
			break;
		case "pants":
			num = CharacterManager.Instance.GetPantsID();
			num2 = (num - 2538) / 6 + 1;
			break;
		case "gloves":
			num = CharacterManager.Instance.GetGlovesID();
			// Gloves set no level, so the label shows 0.
			break;
		case "shield":
			num = CharacterManager.Instance.GetShieldID();
			num2 = (num - 2558) / 6 + 1;
			break;
		case "shoes":
			num = CharacterManager.Instance.GetShoesID();
			num2 = (num - 2580) / 6 + 1;
			break;
		case "weapon":
			num = CharacterManager.Instance.GetWeaponID();
			if (GameManager.Instance.selectedChar == 1)
			{
				num2 = (num - 2000) / 6 + 1;
			}
			else
			{
				num2 = (num - 3000) / 6 + 1;
			}
			break;
		}
		gameObject.GetComponent<UILabel>().text = num2.ToString();
	}

	// Token: 0x06000094 RID: 148 RVA: 0x0000B964 File Offset: 0x00009B64
	public int GetTabType()
	{
		return this.tabType;
	}

	// Token: 0x06000095 RID: 149 RVA: 0x0000B96C File Offset: 0x00009B6C
	public void DownInCharacterTab()
	{
		// The cursor is clamped to the four stats 0..3, in the same order as UpCharacterStat's
		// switch.
		this.posCharacter++;
		if (this.posCharacter > 3)
		{
			this.posCharacter = 3;
			return;
		}
		this.ChangeCharacterStat(this.posCharacter);
	}

	// Token: 0x06000096 RID: 150 RVA: 0x0000B99C File Offset: 0x00009B9C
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

	// Token: 0x06000097 RID: 151 RVA: 0x0000B9CA File Offset: 0x00009BCA
	public void LeftInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "shield")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		ItemTabManager.Instance.SelectWeapon();
	}

	// Token: 0x06000098 RID: 152 RVA: 0x0000B9EE File Offset: 0x00009BEE
	public void RightInItemTab()
	{
		if (ItemTabManager.Instance.GetSelectedType() == "weapon")
		{
			ItemTabManager.Instance.SelectArmor();
			return;
		}
		ItemTabManager.Instance.SelectShield();
	}

	// Token: 0x06000099 RID: 153 RVA: 0x0000BA12 File Offset: 0x00009C12
	public void DownInItemTab()
	{
		// From shoes, pressing down stays on shoes. From any slot not listed, it goes to pants.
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

	// Token: 0x0600009A RID: 154 RVA: 0x0000BA52 File Offset: 0x00009C52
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

	// Token: 0x0600009B RID: 155
	public void DownInPotionTab()
	{
		// The potion cursor is limited to 0 (HP) and 1 (mana), matching BuyPotion.
		this.posPotion++;
		if (this.posPotion > 1)
		{
			this.posPotion = 1;
			return;
		}
		this.ChangePotion(this.posPotion);
	}

	// Token: 0x0600009C RID: 156 RVA: 0x0000BA9A File Offset: 0x00009C9A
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

	// Token: 0x0600009D RID: 157 RVA: 0x0000BAC8 File Offset: 0x00009CC8
	public void InitCharacterTab()
	{
		this.posCharacter = 0;
		this.ChangeCharacterStat(0);
	}

	// Token: 0x0600009E RID: 158 RVA: 0x0000BAD8 File Offset: 0x00009CD8
	public void InitItemTab()
	{
		ItemTabManager.Instance.SelectWeapon();
	}

	// Token: 0x0600009F RID: 159 RVA: 0x0000BAE4 File Offset: 0x00009CE4
	public void InitPotionTab()
	{
		this.posPotion = 0;
		this.ChangePotion(0);
	}

	// Token: 0x060000A0 RID: 160 RVA: 0x00002CAA File Offset: 0x00000EAA
	private void ChangeCharacterStat(int pos)
	{
	}

	// Token: 0x060000A1 RID: 161 RVA: 0x00002CAA File Offset: 0x00000EAA
	private void ChangePotion(int pos)
	{
	}

	// Token: 0x060000A2 RID: 162 RVA: 0x0000BAF4 File Offset: 0x00009CF4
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

	// Token: 0x060000A3 RID: 163 RVA: 0x0000BB48 File Offset: 0x00009D48
	public void BuyItem()
	{
		ItemTabManager.Instance.ClickUp();
	}

	// Token: 0x060000A4 RID: 164 RVA: 0x0000BB54 File Offset: 0x00009D54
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

	// Token: 0x060000A5 RID: 165 RVA: 0x0000BB88 File Offset: 0x00009D88
	public void UpdateLocalPrice(string id, string price)
	{
		string text = id;
		// A null id is ignored, as is any unknown product id. Each known product id fills the
		// price label of its matching Inapp panel.
		if (text != null)
		{
			if (!(text == "sku_bka_inapp1"))
			{
				if (!(text == "sku_bkafree_inapp2"))
				{
					if (!(text == "sku_bka_inapp3"))
					{
						if (!(text == "sku_bkafree_inapp4"))
						{
							if (!(text == "sku_bka_inapp5"))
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

	// Token: 0x0400027D RID: 637
	private static ShopManager instance;

	// Token: 0x0400027E RID: 638
	public GameObject objShopUI;

	// Token: 0x0400027F RID: 639
	public GameObject objCharPanel;

	// Token: 0x04000280 RID: 640
	public GameObject objChar2Panel;

	// Token: 0x04000281 RID: 641
	public GameObject objItemPanel;

	// Token: 0x04000282 RID: 642
	public GameObject objPotionPanel;

	// Token: 0x04000283 RID: 643
	public GameObject objGemPanel;

	// Token: 0x04000284 RID: 644
	public GameObject objCharTab;

	// Token: 0x04000285 RID: 645
	public GameObject objItemTab;

	// Token: 0x04000286 RID: 646
	public GameObject objGemTab;

	// Token: 0x04000287 RID: 647
	public GameObject objPotionTab;

	// Token: 0x04000288 RID: 648
	public GameObject gridMonster;

	// Token: 0x04000289 RID: 649
	public GameObject monsterPrefab;

	// Token: 0x0400028A RID: 650
	public int tabType;

	// Token: 0x0400028B RID: 651
	private int posCharacter;

	// Token: 0x0400028C RID: 652
	private int posPotion;

	// Token: 0x0400028D RID: 653
	private Color activeColor = new Color32(83, 167, 171, byte.MaxValue);

	// Token: 0x0400028E RID: 654
	private Color disableColor = new Color32(98, 95, 95, byte.MaxValue);

	// Token: 0x0400028F RID: 655
	private Color32 LvUpColor = new Color32(19, 249, 0, byte.MaxValue);

	// Token: 0x04000290 RID: 656
	private Color activeColor2 = new Color32(byte.MaxValue, 185, 0, byte.MaxValue);

	// Token: 0x04000291 RID: 657
	private Color disableColor2 = new Color32(218, 218, 218, byte.MaxValue);
}

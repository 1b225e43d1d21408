// MainScene's shop: ShopManager and ItemTabManager, the shop window (objShop) with its character, item,
// potion and gem tabs and panels and the monster grid.
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		/// <summary>
		/// The order matters: Shop hands indexes 0, 1, 2, 4, 5 and 6 to GameManager's slot labels,
		/// and gloves (3) gets none. Each name gives a child "&lt;name&gt;Label" and an
		/// ItemTabManager method "Select&lt;Name&gt;"; for example, "pants" gives "pantsLabel" and
		/// "SelectPants".
		/// </summary>
		static readonly string[] itemSlots = { "armor", "helmet", "pants", "gloves", "shield", "shoes", "weapon" };

		/// <summary>
		/// Stat and potion purchases are sent to hero, and the monster grid uses shopMonster, so
		/// MakePrefabs and Hero must run before this.
		/// </summary>
		static void Shop(GameObject panel, GameManager gm, GameObject gmGo, GameObject hero)
		{
			GameObject smGo = B.Go(null, "ShopManager");
			ShopManager sm = B.C<ShopManager>(smGo);
			// ItemTabManager reads its parent's name, so it lives on a child.
			GameObject itm = B.Go(smGo, "ItemTabManager");
			B.C<ItemTabManager>(itm);

			// B.Go deactivates only the last object of the path, so just the Shop window starts
			// hidden.
			GameObject shop = gm.objShop = B.Go(panel, "Shop", false);
			B.Button(shop, "CloseButton", gmGo, "CloseShop", "Close");
			B.Button(shop, "CloseButtonNoPad", gmGo, "CloseShop", "Close");
			B.Button(shop, "FreeGems1", gmGo, "ClickOfferwall1", "Free Gems");
			B.Button(shop, "FreeGems2", gmGo, "ClickOfferwall2", "Free Gems");
			// The arrows send their tab changes to the ShopManager object, not to GameManager.
			B.C<UITexture>(B.Button(shop, "Left", smGo, "ChangeLeftTab"), "Texture");
			B.C<UITexture>(B.Button(shop, "Right", smGo, "ChangeRightTab"), "Texture");
			gm.labelTooltip = B.Label(shop, "Tooltip", "Press and hold an icon to see it");
			sm.objCharTab = Tab(shop, "CharTab", smGo, "ClickCharTab", "Character", out gm.labelCharacter);
			sm.objItemTab = Tab(shop, "ItemTab", smGo, "ClickItemTab", "Item", out gm.labelItem);
			sm.objPotionTab = Tab(shop, "PotionTab", smGo, "ClickPotionTab", "Potion", out gm.labelPotion);
			// The gem tab's label is not kept.
			sm.objGemTab = Tab(shop, "GemTab", smGo, "ClickGemTab", "Gem", out _);

			// The four Find calls depend on the row names StatPanel uses. If one is renamed, Find
			// returns null and GetComponent throws.
			GameObject stats = gm.objCharPanel = sm.objCharPanel = StatPanel(shop, "CharPanel", hero);
			gm.labelStr = stats.transform.Find("strLabel").GetComponent<UILabel>();
			gm.labelDex = stats.transform.Find("dexLabel").GetComponent<UILabel>();
			gm.labelInt = stats.transform.Find("intLabel").GetComponent<UILabel>();
			gm.labelEnd = stats.transform.Find("hpLabel").GetComponent<UILabel>();
			// Both stat panels are built the same way, but only the first feeds GameManager's stat
			// labels; the second starts hidden.
			gm.objChar2Panel = sm.objChar2Panel = StatPanel(shop, "Char2Panel", hero);
			sm.objChar2Panel.SetActive(false);

			GameObject items = gm.objItemPanel = sm.objItemPanel = B.Go(shop, "ItemPanel", false);
			UILabel[] slotLabels = new UILabel[itemSlots.Length];
			for (int i = 0; i < itemSlots.Length; i++)
			{
				string n = itemSlots[i];
				// Capitalises the first letter, so "helmet" becomes "Helmet". It serves as both
				// the label text and the method suffix.
				string title = char.ToUpper(n[0]) + n.Substring(1);
				slotLabels[i] = B.Label(items, n + "Label", title);
				B.Go(items, n + "Label/SelectedBox");
				// Tapping an icon selects that slot on the ItemTabManager child, whose parent name
				// ItemTabManager reads.
				GameObject icon = B.Button(items, n + "Label/Texture", itm, "Select" + title);
				B.C<UITexture>(icon);
				B.C<ItemTooltip>(icon);
			}
			gm.labelArmor = slotLabels[0];
			gm.labelHelmet = slotLabels[1];
			gm.labelPatns = slotLabels[2];
			// Only the pants label gets a localization key.
			B.C<UILocalize>(slotLabels[2].gameObject).key = "pantsLabel";
			gm.labelShield = slotLabels[4];
			gm.labelShoes = slotLabels[5];
			gm.labelWeapon = slotLabels[6];
			// The chosen item and its upgrade preview also show tooltips on press.
			foreach (string n in new[] { "SelectedItem", "UpgradeItem" })
			{
				B.C<UITexture>(items, n + "/Texture");
				B.C<ItemTooltip>(items, n + "/Texture");
			}
			B.Label(items, "Money/Label", "0 G");
			B.Label(items, "OptionMoney/Label", "0");
			B.Label(items, "ItemInfo/Label");
			B.Label(items, "UpgradeItemLabel", "Upgrade");
			B.Label(items, "AddOptionLabel", "Enchant");
			B.C<UITexture>(B.Button(items, "BuyButton", itm, "ClickUp", "Buy"), "Texture");
			B.C<UITexture>(B.Button(items, "EnchantButton", itm, "AddOption", "Enchant"), "Texture");

			GameObject potions = gm.objPotionPanel = sm.objPotionPanel = B.Go(shop, "PotionPanel", false);
			gm.labelHPPotion = B.Label(potions, "hpLabel", "HP Potion");
			B.Label(potions, "hpLabel/HPPotion/Label", "0");
			B.Label(potions, "hpLabel/Money/Label", "0");
			B.Button(potions, "hpLabel/Button", hero, "BuyHPPotion", "Buy");
			gm.labelManaPotion = B.Label(potions, "manaLabel", "Mana Potion");
			B.Label(potions, "manaLabel/ManaPotion/Label", "0");
			B.Label(potions, "manaLabel/Money/Label", "0");
			B.Button(potions, "manaLabel/Button", hero, "BuyManaPotion", "Buy");

			GameObject gems = gm.objGemPanel = sm.objGemPanel = B.Go(shop, "GemPanel", false);
			B.C<GemTabManager>(gems);
			// The loop counts 1 to 5, so amounts is read at i - 1; for example, Inapp3 shows "350
			// Gems".
			int[] amounts = { 25, 120, 350, 800, 2250 };
			for (int i = 1; i <= 5; i++)
			{
				B.Label(gems, "Inapp" + i + "/Gem/Bonus", amounts[i - 1] + " Gems");
				// Purchases go to the GemPanel itself, where GemTabManager sits.
				B.Button(gems, "Inapp" + i + "/Button", gems, "BuyInapp" + i, "Buy");
				B.Label(gems, "Inapp" + i + "/Money/Label", "-");
			}
			B.Label(gems, "Ment", "Any purchase also removes the ads");

			// The monster levels for sale: ShopManager.InitMonster fills the grid from monsterPrefab.
			gm.objMonsterTab = B.Go(shop, "MonsterTab");
			B.C<MonsterTabManager>(gm.objMonsterTab);
			B.C<CharTabManager>(sm.objCharTab);
			gm.labelMonster = B.Label(gm.objMonsterTab, "Label", "Monster");
			// MonsterPanel and its Grid stay active, unlike the other panels.
			sm.gridMonster = B.Go(shop, "MonsterPanel/Grid");
			sm.monsterPrefab = shopMonster;
		}

		static GameObject Tab(GameObject shop, string name, GameObject target, string method, string text, out UILabel label)
		{
			// Every call passes text, so B.Button always creates the "Label" child that the next
			// Find needs.
			GameObject tab = B.Button(shop, name, target, method, text);
			B.C<UISprite>(tab);
			label = tab.transform.Find("Label").GetComponent<UILabel>();
			return tab;
		}

		/// <summary>A stat panel: per stat a title label with its price, buy button, 20 level pips and a tooltip
		/// object named after its localization key.</summary>
		static GameObject StatPanel(GameObject shop, string name, GameObject hero)
		{
			GameObject p = B.Go(shop, name);
			// Each row holds the child name, its title text, the hero method its Up button sends,
			// and the tooltip object's name.
			string[,] rows = { { "strLabel", "STR", "UpStr", "Atk" }, { "dexLabel", "DEX", "UpDex", "CriticalChance" },
				{ "intLabel", "INT", "UpInt", "SkillAttack" }, { "hpLabel", "END", "UpEnd", "Health" } };
			for (int r = 0; r < 4; r++)
			{
				GameObject row = B.Label(p, rows[r, 0], rows[r, 1]).gameObject;
				B.Label(row, "Money/Label", "0");
				B.Button(row, "Button", hero, rows[r, 2], "Up");
				B.C<UILocalize>(row, "Button/Label").key = "Up";
				// The pips are named "1" to "20" under their row.
				for (int i = 1; i <= 20; i++)
					B.C<UISprite>(row, i.ToString());
				B.C<CharacterTooltip>(row, rows[r, 3]);
				// Each tooltip object gets a collider so NGUI can deliver its presses.
				B.C<BoxCollider>(row, rows[r, 3]);
			}
			return p;
		}
	}
}

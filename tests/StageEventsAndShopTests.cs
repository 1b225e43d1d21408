using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using Xunit;
using static Play;

/// <summary>Stage events, bosses, death, the shop and the pause menu in MainScene, driven as a player taps, then the rules they rest on.</summary>
public class StageEventsAndShopTests
{
	static readonly string[] artifactNames = { "SkullRing", "HeartStone", "RingStrength", "MagicBook", "NecklaceDefence",
		"MushroomLife", "EyeTreaure", "SkullAccessory", "ManaMarble", "MushroomMana", "NecklaceMana", "NecklaceTreasure",
		"JewelProtectection", "SpellBookRecluse", "SpellBookDestroyer", "RingHealth", "RingMana", "FeatherGriffon",
		"CandlestickLuck", "LampMagic" };

	/// <summary>Takes an object from a pool and stands it on the ground at x, as the spawners do.</summary>
	static GameObject Spawn(ObjectPool<GameObject> pool, float x)
	{
		GameObject go = pool.pop();
		go.transform.localPosition = new Vector3(x, -155, 0);
		go.SetActive(true);
		return go;
	}

	static bool MonsterBefore(float x)
	{
		return Play.Obj("StagePool").GetComponentsInChildren<MonsterManager>().Any(m => m.gameObject.activeSelf
			&& m.GetState() != MonsterManager.MonState.DEAD && m.transform.localPosition.x < x);
	}

	static int Kills() { return EncryptedPlayerPrefs.GetInt("Slot0_killTotal"); }

	/// <summary>Every artifact owned at level 10 except those listed, which are unowned at level 0.</summary>
	static void Artifacts(params int[] missing)
	{
		char[] owned = new char[20];
		for (int i = 0; i < 20; i++)
		{
			bool miss = missing.Contains(i + 1);
			owned[i] = miss ? '0' : '1';
			EncryptedPlayerPrefs.SetInt("Slot0_" + artifactNames[i] + "Level", miss ? 0 : 10);
		}
		EncryptedPlayerPrefs.SetString("Slot0_artifact", new string(owned));
	}


	[Fact]
	public void ChestOpensWithAKeyAndDropsGold()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("Slot0_key", 1)))
		{
			Assert.Equal("1", Play.Text("MainUI/Key"));
			GameObject chest = Spawn(GameManager.Instance.treasurePool, 200);
			p.Do("tap StagePool/Treasure(Clone)");
			Assert.Equal("0", Play.Text("MainUI/Key"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Slot0_key", -1));
			Assert.Equal("chest_open", chest.GetComponent<Renderer>().material.mainTexture.name);
			p.Do("wait 3");
			Assert.NotEqual("0 G", Play.Text("MainUI/GoldLabel"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void BonfireHealsInABreakAndKeepOnRunsOn()
	{
		using (Play p = Play.Game(mode: "Endless"))
		{
			CharacterManager.Instance.Hitted(100);
			Assert.NotEqual("300/300", Play.Text("MainUI/HP/Value"));
			Spawn(GameManager.Instance.bonfirePool, 200);
			p.Do("wait 1");
			Assert.True(Active("MainUI/BreakTime"));
			Assert.Equal("300/300", Play.Text("MainUI/HP/Value"));
			string distance = Play.Text("MainUI/Distance");
			p.Do("wait 1");
			Assert.Equal(distance, Play.Text("MainUI/Distance"));
			p.Do("tap MainUI/BreakTime/KeeponButton", "wait 1");
			Assert.False(Active("MainUI/BreakTime"));
			Assert.NotEqual(distance, Play.Text("MainUI/Distance"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Bombs thrown at a monster ahead and meteors falling on one at the hero each kill it;
	/// a boss's fire that reaches the hero burns his life away.</summary>
	[Fact]
	public void BombsAndMeteorsKillMonstersBossFireHurtsTheHero()
	{
		using (Play p = Play.Game())
		{
			UnityEngine.Random.InitState(1);
			for (int i = 0; i < 100 && !MonsterBefore(260); i++) p.Do("wait 0.05");
			p.Do("tap MainUI/GoButton");
			GameManager.Instance.SetSpecialItem("item6_bomb");
			p.Do("tap MainUI/SpecialButton", "wait 1.5");
			Assert.Equal(1, Kills());
			p.Do("tap MainUI/GoButton");
			for (int i = 0; i < 200 && !MonsterBefore(0); i++) p.Do("wait 0.05");
			p.Do("tap MainUI/GoButton");
			GameManager.Instance.SetSpecialItem("item2_meteor");
			p.Do("tap MainUI/SpecialButton", "wait 1.5");
			Assert.Equal(2, Kills());

			GameManager.Instance.PickupBossFire(CharacterManager.Instance.transform.position + Vector3.right * 0.5f);
			p.Do("wait 0.5");
			Assert.Equal("0/100", Play.Text("MainUI/HP/Value"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The only artifact left to find is found at a stage's end and shown; found again it goes up a
	/// level; equipped from the pause menu's inventory it shows on the HUD and is described on a press.</summary>
	[Fact]
	public void ArtifactIsFoundUpgradedEquippedAndDescribed()
	{
		using (Play p = Saved(() => Artifacts(1)))
		{
			p.Do("tap MainUI/GoButton", "wait 1.2");
			GameManager.Instance.GetArtifactForEndless();
			p.Do("wait 3.5");
			Assert.True(Active("ArtifactPopup"));
			Assert.Equal("1", Play.Obj("ArtifactPopup/Texture").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("11111111111111111111", EncryptedPlayerPrefs.GetString("Slot0_artifact"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_SkullRingLevel"));
			p.Do("tap ArtifactPopup");
			Assert.False(Active("ArtifactPopup"));

			GameManager.Instance.GetArtifactForEndless();
			p.Do("wait 3.5", "tap ArtifactPopup", "wait 2.2");
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("Slot0_SkullRingLevel"));
			Assert.Contains("Message(Clone)/Label: UpgradeArtifactMsg", p.Screen());

			p.Do("key Escape", "tap Pause/ArtifactButton", "tap ArtifactPanel/Cell1/Texture");
			Assert.Equal("1", Play.Obj("ArtifactPanel/Slot1/Texture").GetComponent<UITexture>().mainTexture.name);
			p.Do("send ArtifactPanel/Cell1/Texture OnPress true");
			Assert.Equal("Artifact1_Desc", UITooltip.shownText);
			p.Do("tap ArtifactPanel/CloseButton");
			Assert.False(Active("ArtifactPanel"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_charArtifact1"));
			Assert.Equal("1", Play.Obj("MainUI/Artifact/1").GetComponent<UITexture>().mainTexture.name);
			Assert.True(Active("MainUI/Artifact/Label"));

			// The HUD packs the equipped ones left: slot 3 alone shows once, in icon 1; slots 2 and 3 in icons 1 and 2.
			string icons = "";
			foreach (int second in new[] { 0, 4 })
			{
				EncryptedPlayerPrefs.SetInt("Slot0_charArtifact1", 0);
				EncryptedPlayerPrefs.SetInt("Slot0_charArtifact2", second);
				EncryptedPlayerPrefs.SetInt("Slot0_charArtifact3", 5);
				Engine.LoadScene("MainScene");
				p.Do("wait 0.1");
				icons += string.Join(",", new[] { "1", "2", "3" }.Select(i => Play.Obj("MainUI/Artifact/" + i).GetComponent<UITexture>().mainTexture?.name ?? "-")) + " ";
			}
			Assert.Equal("5,-,- 4,5,- ", icons);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The boss button summons the stage's boss; its death clears the stage, and Next Stage unlocks
	/// and starts stage 2. A strong sorceress ends the fight early.</summary>
	[Fact]
	public void CalledBossDiesStageClearsAndNextStageUnlocksStage2()
	{
		using (Play p = Saved(() =>
		{
			EncryptedPlayerPrefs.SetInt("Slot0_0bCallBoss", 1);
			EncryptedPlayerPrefs.SetInt("Slot0_RebirthCount", 99);
			EncryptedPlayerPrefs.SetInt("Slot0_str", 20);
		}, "Sorceress"))
		{
			UnityEngine.Random.InitState(1);
			Assert.True(Active("MainUI/BossButton"));
			p.Do("tap MainUI/GoButton", "tap MainUI/AutoButton", "tap MainUI/BossButton");
			Assert.False(Active("MainUI/BossButton"));
			for (int i = 0; i < 25 && !Active("ClearPanel"); i++) p.Do("wait 1");
			Assert.True(Active("ClearPanel"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Slot0_0bCallBoss"));
			p.Do("tap ClearPanel/Button", "wait 0.5");
			Assert.Equal("110000000000", EncryptedPlayerPrefs.GetString("Slot0_StateStage"));
			Assert.Equal("STAGE 2", Play.Text("MainUI/Stage"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>On stage 2 the boss button calls that stage's boss, the level-20 one whose death ends the stage.</summary>
	[Fact]
	public void BossButtonOnStage2CallsTheLevel20Boss()
	{
		using (Play p = Saved(() =>
		{
			EncryptedPlayerPrefs.SetInt("StagePos", 1);
			EncryptedPlayerPrefs.SetInt("Slot0_1bCallBoss", 1);
		}))
		{
			p.Do("tap MainUI/BossButton");
			Assert.Equal(20, Play.Obj("StagePool/Monster(Clone)").GetComponent<MonsterManager>().lv);
		}
	}

	/// <summary>The twelfth stage's end plays the ending; taps go on to the credits, then to the menu.</summary>
	[Fact]
	public void LastStageEndsInTheEndingThenCreditsThenMenu()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("StagePos", 11)))
		{
			GameManager.Instance.StartCoroutine(GameManager.Instance.EndGame(0));
			p.Do("wait 9");
			Assert.True(Active("Ending"));
			Assert.False(Active("MainUI"));
			p.Do("wait 1", "tap Ending");
			Assert.True(Active("Credit"));
			p.Do("tap Credit", "wait 0.5");
			Assert.Equal("MenuScene", Engine.CurrentScene);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Death opens the game-over menu; its videos pay 6 gems and half the run's gold; Retry starts over.</summary>
	[Fact]
	public void DeathOffersVideosForGemsAndGoldThenRetryStartsOver()
	{
		using (Play p = Play.Game())
		{
			GameManager.Instance.AddGold(1000);
			Die(p);
			Assert.True(Active("MainUI/GameOver"));
			Assert.Equal("+500 G", Play.Text("MainUI/GameOver/WatchButton2/Label"));
			p.Do("tap MainUI/GameOver/WatchButton");
			Assert.Equal("6", Play.Text("MainUI/Gem"));
			Assert.Equal(6, EncryptedPlayerPrefs.GetInt("Slot0_gem"));
			Assert.False(Active("MainUI/GameOver/WatchButton"));
			p.Do("tap MainUI/GameOver/WatchButton2");
			Assert.Equal("1,500 G", Play.Text("MainUI/GoldLabel"));
			Assert.Equal(1500, EncryptedPlayerPrefs.GetLong("Slot0_gold", 0));
			p.Do("tap MainUI/GameOver/RetryButton", "wait 0.5");
			Assert.False(Active("MainUI/GameOver"));
			Assert.Equal("100/100", Play.Text("MainUI/HP/Value"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_deathCount"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The shop closes back to where it was opened: from the HUD to the run (Escape pauses, the
	/// run's gold is saved at death), from game over to game over.</summary>
	[Fact]
	public void ShopClosesBackToTheStateItWasOpenedFrom()
	{
		using (Play p = Play.Game(go: false).Do("tap MainUI/ShopButton", "tap Shop/CloseButtonNoPad", "tap MainUI/GoButton", "wait 0.6", "key Escape"))
		{
			Assert.True(Active("Pause"));
			p.Do("key Escape");
			GameManager.Instance.AddGold(110);
			Die(p);
			Assert.Equal(GameManager.Instance.GetHaveGold(), EncryptedPlayerPrefs.GetLong("Slot0_gold", 0));
			p.Do("tap MainUI/GameOver/ShopButton", "tap Shop/CloseButtonNoPad");
			Assert.Equal(GameManager.GameState.GAMEOVER, GameManager.Instance.GetState());
		}
	}

	/// <summary>Rebirth after death spends its gems, resets the stages and restarts 20 % stronger.</summary>
	[Fact]
	public void RebirthSpendsGemsResetsStagesAndRestartsStronger()
	{
		using (Play p = Saved(() =>
		{
			EncryptedPlayerPrefs.SetInt("Slot0_gem", 25);
			EncryptedPlayerPrefs.SetString("Slot0_StateStage", "111000000000");
		}))
		{
			Die(p);
			p.Do("tap MainUI/GameOver/Rebirth");
			Assert.Equal("20", Play.Text("Rebirth/Gem/Label"));
			p.Do("tap Rebirth/Yes");
			Assert.Equal("5", Play.Text("MainUI/Gem"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_RebirthCount"));
			Assert.Equal("100000000000", EncryptedPlayerPrefs.GetString("Slot0_StateStage"));
			p.Do("wait 8.5");
			Assert.Equal("120/120", Play.Text("MainUI/HP/Value"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>From the game-over menu: the shop's tabs, a weapon upgrade for gold and the next monster level.</summary>
	[Fact]
	public void ShopUpgradesTheWeaponAndBuysTheNextMonsterLevelWithGold()
	{
		using (Play p = Play.Game())
		{
			GameManager.Instance.AddGold(1000);
			Die(p);
			p.Do("tap MainUI/GameOver/ShopButton");
			Assert.True(Active("Panel/Shop"));
			Assert.True(Active("Shop/CharPanel"));
			p.Do("tap Shop/ItemTab");
			Assert.True(Active("Shop/ItemPanel"));
			Assert.False(Active("Shop/CharPanel"));
			Assert.Equal("200 G", Play.Text("Shop/ItemPanel/Money/Label"));
			p.Do("tap Shop/ItemPanel/BuyButton");
			Assert.Equal(2001, EncryptedPlayerPrefs.GetInt("Slot0_weapon"));
			Assert.Equal("800 G", Play.Text("MainUI/GoldLabel"));
			Assert.Equal("400 G", Play.Text("Shop/ItemPanel/Money/Label"));
			p.Do("tap Shop/MonsterPanel/Grid/1001(Clone)/Button");
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("Slot0_monLv"));
			Assert.Equal("600 G", Play.Text("MainUI/GoldLabel"));
			Assert.False(Active("Shop/MonsterPanel/Grid/1001(Clone)/Button"));
			p.Do("tap Shop/CloseButtonNoPad");
			Assert.False(Active("Panel/Shop"));
			Assert.True(Active("MainUI/GameOver"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Stat upgrades and enchants cost gems.</summary>
	[Fact]
	public void ShopSpendsGemsOnStatsAndEnchantsAndRefusesWhenShort()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("Slot0_gem", 2)))
		{
			p.Do("tap MainUI/ShopButton", "tap Shop/CharPanel/strLabel/Button");
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("Slot0_str"));
			Assert.Equal("1", Play.Text("MainUI/Gem"));
			p.Do("tap Shop/ItemTab", "tap Shop/ItemPanel/EnchantButton");
			Assert.Equal("0", Play.Text("MainUI/Gem"));
			Assert.Contains("Message(Clone)/Label: CompleteAdd", p.Screen());
			p.Do("tap Shop/ItemPanel/EnchantButton");
			Assert.Equal("0", Play.Text("MainUI/Gem"));
			Assert.Contains("Message(Clone)/Label: NoGem", p.Screen());
		}
		// In endless mode the gloves take the pants' place, and their enchant raises the skill attack.
		using (Play p = Saved(() => { EncryptedPlayerPrefs.SetInt("Slot0_int", 20); EncryptedPlayerPrefs.SetInt("Slot0_gem", 1); }, mode: "Endless"))
		{
			int skillAttack = CharacterManager.Instance.skillAtk;
			p.Do("tap MainUI/ShopButton", "tap Shop/ItemTab", "tap Shop/ItemPanel/glovesLabel/Texture", "tap Shop/ItemPanel/EnchantButton");
			Assert.Contains("Message(Clone)/Label: CompleteAdd", p.Screen());
			Assert.True(CharacterManager.Instance.skillAtk > skillAttack);
		}
	}

	/// <summary>Gem packs are refused while the store answers unpaid; a paid one adds its gems and ends the ads.</summary>
	[Fact]
	public void GemPacksPayOnlyWhenPaid()
	{
		using (Play p = Play.Game(go: false).Do("tap MainUI/ShopButton", "tap Shop/GemTab"))
		{
			Assert.True(Active("Shop/GemPanel"));
			for (int i = 1; i <= 5; i++) p.Do("tap Shop/GemPanel/Inapp" + i + "/Button");
			Assert.Equal("0", Play.Text("MainUI/Gem"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("RemoveAds"));
			UnityPurchasing.TestPaid = true;
			try { p.Do("tap Shop/GemPanel/Inapp1/Button"); }
			finally { UnityPurchasing.TestPaid = false; }
			Assert.Equal("25", Play.Text("MainUI/Gem"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("RemoveAds"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void PauseStopsTimeOptionsHideTheHudQuitGoesToTheMenu()
	{
		using (Play p = Play.Game().Do("wait 1.2", "key Escape"))
		{
			Assert.True(Active("Pause"));
			Assert.Equal(0f, Time.timeScale);
			p.Do("tap Pause/OptionButton");
			Assert.True(Active("OptionWindow"));
			Assert.False(Active("MainUI"));
			p.Do("tap OptionWindow/WeatherOffButton", "tap OptionWindow/CloseButton");
			Assert.True(Active("MainUI"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("optionWeather", 1));
			p.Do("tap Pause/ResumeButton");
			Assert.False(Active("Pause"));
			Assert.Equal(1f, Time.timeScale);
			p.Do("wait 1.2", "key Escape", "tap Pause/QuitButton", "wait 0.5");
			Assert.Equal("MenuScene", Engine.CurrentScene);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The first time HP falls under 100 the potion tip pauses the game; Yes drinks and plays on.</summary>
	[Fact]
	public void PotionTipPausesAndYesDrinksAndResumes()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("tutorialTipPotion", 0)).Do("tap MainUI/GoButton"))
		{
			CharacterManager.Instance.Hitted(95);
			p.Do("wait 0.1");
			Assert.True(Active("TipPotion"));
			Assert.Equal(0f, Time.timeScale);
			p.Do("tap TipPotion/Yes");
			Assert.False(Active("TipPotion"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal("0", Play.Text("MainUI/HPPotionButton/Label"));
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("tutorialTipPotion"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void HundredthKillReportsTheKillAchievement()
	{
		using (Play p = Saved(() =>
		{
			EncryptedPlayerPrefs.SetInt("Slot0_killTotal", 99);
			EncryptedPlayerPrefs.SetInt("Slot0_RebirthCount", 99);
		}, "Sorceress"))
		{
			UnityEngine.Random.InitState(1);
			Local social = (Local)Social.Active;
			social.achievements.Clear();
			p.Do("tap MainUI/GoButton", "tap MainUI/AutoButton");
			for (int i = 0; i < 20 && Kills() < 100; i++) p.Do("wait 0.5");
			Assert.Equal(100, Kills());
			Assert.Equal(100.0, Assert.Single(social.achievements).Value);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Pause shows the banner and resume hides it; the second retry shows the interstitial the first asked for.</summary>
	[Fact]
	public void PauseShowsTheBannerAndRetryShowsAnInterstitial()
	{
		const string banner = "YOUR_MOPUB_AD_UNIT_ID", retry = "YOUR_MOPUB_RETRY_INTERSTITIAL_AD_UNIT_ID";
		MoPubAndroid.interstitialRequested.Clear();
		MoPubAndroid.interstitialsShown.Clear();
		using (Play p = Play.Game().Do("wait 1.2", "key Escape"))
		{
			Assert.True(MoPubAndroid.bannerShown[banner]);
			p.Do("tap Pause/ResumeButton");
			Assert.False(MoPubAndroid.bannerShown[banner]);
			Die(p);
			p.Do("tap MainUI/GameOver/RetryButton", "wait 0.5");
			Assert.Empty(MoPubAndroid.interstitialsShown);
			Die(p);
			p.Do("tap MainUI/GameOver/RetryButton", "wait 0.5");
			Assert.Equal(new[] { retry }, MoPubAndroid.interstitialsShown);
			Assert.Empty(Engine.Exceptions);
		}
	}

	// ---- rules ----

	/// <summary>No key, no gold or too few gems: the chest stays shut, gear and monster stay, no rebirth.</summary>
	[Fact]
	public void ShortOfKeysGoldOrGemsIsRefused()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("Slot0_gem", 19)))
		{
			GameObject chest = Spawn(GameManager.Instance.treasurePool, 200);
			p.Do("tap StagePool/Treasure(Clone)");
			Assert.Null(chest.GetComponent<Renderer>().material.mainTexture);
			Assert.Contains("Message(Clone)/Label: NoKey", p.Screen());

			Die(p);
			p.Do("tap MainUI/GameOver/ShopButton", "tap Shop/ItemTab", "tap Shop/ItemPanel/BuyButton");
			Assert.Equal(2000, EncryptedPlayerPrefs.GetInt("Slot0_weapon"));
			Assert.Contains("Message(Clone)/Label: NoGold", p.Screen());
			p.Do("tap Shop/MonsterPanel/Grid/1002(Clone)/Button");
			Assert.Contains("Message(Clone)/Label: Locked", p.Screen());
			p.Do("tap Shop/MonsterPanel/Grid/1001(Clone)/Button");
			Assert.Equal(1, GameManager.Instance.GetMonsterLevel());

			p.Do("tap Shop/CloseButtonNoPad", "tap MainUI/GameOver/Rebirth", "tap Rebirth/Yes");
			Assert.Contains("Message(Clone)/Label: MoreGem", p.Screen());
			Assert.Equal("19", Play.Text("MainUI/Gem"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Slot0_RebirthCount"));
			Assert.True(Active("MainUI/GameOver"));
		}
	}

	/// <summary>Rebirth n costs the table's nth price, 500 from the tenth on, and none is offered past 100.</summary>
	[Fact]
	public void RebirthCostFollowsTheTableUpToTheLimit()
	{
		using (Play p = new Play())
		{
			foreach (int[] c in new[] { new[] { 1, 40 }, new[] { 9, 500 } })
			{
				EncryptedPlayerPrefs.SetInt("Slot0_RebirthCount", c[0]);
				Engine.LoadScene("MainScene");
				p.Do("wait 0.1");
				GameManager.Instance.ClickRebirth();
				Assert.Equal(c[1].ToString(), Play.Text("Rebirth/Gem/Label"));
			}
			EncryptedPlayerPrefs.SetInt("Slot0_RebirthCount", 100);
			Engine.LoadScene("MainScene");
			p.Do("wait 0.1");
			GameManager.Instance.ClickRebirth();
			Assert.False(Active("Panel/Rebirth"));
			Assert.Contains("Message(Clone)/Label: LimitRebirth", p.Screen());
		}
	}

	/// <summary>An artifact stops at level 10 with a message; with all at 10 a stage's end finds nothing.</summary>
	[Fact]
	public void ArtifactLevelStopsAtTen()
	{
		using (Play p = Saved(() => Artifacts()))
		{
			GameManager.Instance.UpgradeArtifact(3);
			p.Do("wait 5.6");
			Assert.Equal(10, EncryptedPlayerPrefs.GetInt("Slot0_RingStrengthLevel"));
			Assert.Contains("Message(Clone)/Label: NoMoreUpgradeArtifact", p.Screen());
			GameManager.Instance.GetArtifactForEndless();
			p.Do("wait 3.5");
			Assert.False(Active("ArtifactPopup"));
			Assert.DoesNotContain("GetArtifact", p.Screen());
		}
	}
}

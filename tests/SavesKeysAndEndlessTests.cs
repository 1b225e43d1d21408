using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Saved slots, grade, sharing, keys, language, tips and endless mode in MainScene, and the Escape and save-key rules they rest on.</summary>
public class SavesKeysAndEndlessTests
{
	/// <summary>Gold and gems picked up, a stat and a weapon bought: after a restart the slot's
	/// Continue (Play, stage 1) brings them all back.</summary>
	[Fact]
	public void ContinuedSlotKeepsGoldGemsStatsAndItems()
	{
		using (Play p = Play.Game(go: false))
		{
			GameManager.Instance.AddGold(5000);
			CharacterManager.Instance.AddGem(50);
			p.Do("tap MainUI/ShopButton", "tap Shop/CharPanel/strLabel/Button", "tap Shop/ItemTab",
				"tap Shop/ItemPanel/weaponLabel/Texture", "tap Shop/ItemPanel/BuyButton", "tap Shop/CloseButtonNoPad");
			string gold = Play.Text("MainUI/GoldLabel"), gems = Play.Text("MainUI/Gem"), str = Play.Text("Shop/CharPanel/strLabel/Money/Label");
			Assert.Equal("4,800 G", gold);
			Engine.LoadScene("MenuScene");
			p.Do("wait 0.1", "tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/Slot1", "tap UIRoot/SlotMenuPanel/PlayLabel",
				"tap UIRoot/MapPanel/1", "wait 0.5");
			Assert.Equal("MainScene", Engine.CurrentScene);
			Assert.Equal(gold, Play.Text("MainUI/GoldLabel"));
			Assert.Equal(gems, Play.Text("MainUI/Gem"));
			Assert.Equal(str, Play.Text("Shop/CharPanel/strLabel/Money/Label"));
			Assert.Equal("Sword 2", Play.Obj("Character/Weapon").GetComponent<Renderer>().material.mainTexture.name);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The grade shows at start; ten stat buys raise it, which is saved and shown when the shop closes.</summary>
	[Fact]
	public void StatBuysRaiseTheGradeShownWhenTheShopCloses()
	{
		using (Play p = Play.Game(go: false))
		{
			Assert.Contains("Message(Clone)/Label: Grade1", p.Screen());
			CharacterManager.Instance.AddGem(100);
			p.Do("tap MainUI/ShopButton");
			for (int i = 0; i < 10; i++) p.Do("tap Shop/CharPanel/strLabel/Button");
			Assert.Equal(10, EncryptedPlayerPrefs.GetInt("gradeCount"));
			Assert.DoesNotContain("Grade2", p.Screen());
			p.Do("tap Shop/CloseButtonNoPad");
			Assert.Contains("Message(Clone)/Label: Grade2", p.Screen());
		}
	}

	[Fact]
	public void ShakeMovesTheCameraThenPutsItBack()
	{
		using (Play p = Play.Game(go: false))
		{
			Transform cam = UICamera.mainCamera.transform;
			Vector3 origin = cam.position;
			Random.InitState(1);
			GameManager.Instance.Shake(0.3f, 0.01f);
			p.Do("wait 0.1");
			Assert.NotEqual(origin, cam.position);
			p.Do("wait 0.5");
			Assert.Equal(origin, cam.position);
		}
	}

	[Fact]
	public void RecordButtonsToggle()
	{
		using (Play p = Play.Game(go: false).Do("tap EveryplayPanel/RecordStart"))
		{
			Assert.True(Active("EveryplayPanel/Recording"));
			Assert.False(Active("EveryplayPanel/RecordStart"));
			p.Do("tap EveryplayPanel/Recording");
			Assert.True(Active("EveryplayPanel/RecordReplay"));
			Assert.True(Active("EveryplayPanel/RecordStart"));
			Assert.False(Active("EveryplayPanel/Recording"));
		}
	}

	/// <summary>The clear panel's share button opens the share popup over a stopped game; cancel resumes.</summary>
	[Fact]
	public void SharePausesAndCancelResumes()
	{
		using (Play p = Play.Game(go: false).Do("send GameManager ActiveShare"))
		{
			Assert.True(Active("Share"));
			Assert.Equal(0f, Time.timeScale);
			p.Do("tap Share/Cancel");
			Assert.False(Active("Share"));
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(GameManager.GameState.PLAY, GameManager.Instance.GetState());
		}
	}

	/// <summary>Gold edited in memory (its checksum left behind) is caught at the next purchase.</summary>
	[Fact]
	public void EditedGoldIsCaughtAndTheGameQuits()
	{
		using (Play p = Play.Game(go: false))
		{
			typeof(GameManager).GetField("coinAmount", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(GameManager.Instance, 999999L);
			p.Do("tap MainUI/ShopButton", "tap Shop/PotionTab", "tap Shop/PotionPanel/hpLabel/Button");
			Assert.Contains("You are cheater!! gold", p.Screen());
			Assert.False(Engine.QuitRequested);
			p.Do("wait 1.1");
			Assert.True(Engine.QuitRequested);
		}
	}

	/// <summary>V casts the skill, S uses the held special item, Z shows the artifact under the inventory cursor.</summary>
	[Fact]
	public void KeysCastSkillUseSpecialAndShowArtifactTooltip()
	{
		using (Play p = Play.Game(go: false))
		{
			p.Do("key V");
			Assert.Contains("Message(Clone)/Label: NoEnemy", p.Screen());
			GameManager.Instance.SetSpecialItem("item1_power");
			p.Do("key S");
			Assert.True(Active("Character/PowerEffect"));
			Assert.Null(Play.Obj("MainUI/SpecialButton/Texture").GetComponent<UITexture>().mainTexture);
			// A speed buff taken again while the power buff runs leaves the power buff's 5 s.
			foreach (string wait in new[] { "1", "4.5" })
			{
				GameManager.Instance.SetSpecialItem("item4_speed");
				p.Do("key S", "wait " + wait);
			}
			Assert.False(Active("Character/PowerEffect"));

			EncryptedPlayerPrefs.SetString("Slot0_artifact", "10000000000000000000");
			Engine.LoadScene("MainScene");
			p.Do("wait 1.1", "key Escape", "tap Pause/ArtifactButton", "key Z");
			Assert.Equal("Artifact1_Desc", UITooltip.shownText);
			p.Do("wait 0.1");
			Assert.Null(UITooltip.shownText);
		}
	}

	[Fact]
	public void GameFollowsTheSystemLanguage()
	{
		SystemLanguage was = Engine.Language;
		try
		{
			Engine.Language = SystemLanguage.Japanese;
			using (Play p = Play.Game(go: false))
			{
				Assert.Equal("Japanese", Localization.language);
				UILabel shop = Play.Obj("MainUI/ShopButton/Label").GetComponent<UILabel>();
				Assert.Equal("jaFont", shop.trueTypeFont.name);
				Assert.Equal(40, shop.fontSize);
			}
		}
		finally { Engine.Language = was; }
	}

	/// <summary>Escape closes the option window over the pause, then the artifact inventory, then the
	/// pause; then the shop; at game over it goes to the main menu.</summary>
	[Fact]
	public void EscapeClosesTheTopmostLayerFirst()
	{
		using (Play p = Play.Game(go: false).Do("wait 0.6", "key Escape", "tap Pause/OptionButton"))
		{
			Assert.True(Active("OptionWindow"));
			p.Do("key Escape");
			Assert.False(Active("OptionWindow"));
			Assert.True(Active("Pause"));
			p.Do("tap Pause/ArtifactButton");
			Assert.True(Active("ArtifactInven/ArtifactPanel"));
			p.Do("key Escape");
			Assert.False(Active("ArtifactInven/ArtifactPanel"));
			Assert.True(Active("Pause"));
			p.Do("key Escape");
			Assert.False(Active("Pause"));
			Assert.Equal(1f, Time.timeScale);
			p.Do("tap MainUI/ShopButton", "key Escape");
			Assert.False(Active("Panel/Shop"));
			Die(p);
			Assert.True(Active("MainUI/GameOver"));
			p.Do("key Escape", "wait 0.1");
			Assert.Equal("MenuScene", Engine.CurrentScene);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The Info button's tip opens with the tap's release and stays until the next touch.</summary>
	[Fact]
	public void InfoTipStaysOpenUntilTheNextTouch()
	{
		using (Play p = Play.Game().Do("wait 1", "key Escape", "tap Pause/ArtifactButton", "tap ArtifactPanel/InfoButton", "wait 0.5"))
		{
			Assert.True(Active("TipTooltip"));
			p.Do("tap ArtifactPanel/Title");
			Assert.False(Active("TipTooltip"));
		}
	}

	/// <summary>The first game over shows the shop tip once its clip has played; Accept opens the shop.</summary>
	[Fact]
	public void FirstGameOverTipOpensTheShop()
	{
		using (Play p = Saved(() => EncryptedPlayerPrefs.SetInt("tutorialTipShop", 0)).Do("tap MainUI/GoButton"))
		{
			CharacterManager.Instance.Hitted(99999);
			p.Do("wait 2.7", "tap TipShop/Accept");
			Assert.True(Play.Obj("Shop/CharTab").activeInHierarchy);
			Assert.False(Active("TipShop"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>Endless starts at monster level 31 of 63 and shows the slot's saved distance, which counts on.</summary>
	[Fact]
	public void EndlessStartsAtLevel31AndCountsTheDistance()
	{
		using (Play p = Play.Game(mode: "Endless"))
		{
			Assert.Equal("Progress : 47%", Play.Text("MainUI/Progress"));
			Assert.Equal(31, EncryptedPlayerPrefs.GetInt("Slot0_monLv"));
			EncryptedPlayerPrefs.SetFloat("Slot0_distance", 500);
			Engine.LoadScene("MainScene");
			p.Do("wait 0.1");
			Assert.Equal("100m", Play.Text("MainUI/Distance"));
			p.Do("tap MainUI/GoButton", "wait 1");
			Assert.NotEqual("100m", Play.Text("MainUI/Distance"));
		}
	}

	/// <summary>The endless kit alone, with auto attack, gets past the level 31 and 32 monsters to the
	/// first bonfire (400 m), though they hurt it on the way: break time shows and its shop opens.</summary>
	[Fact]
	public void EndlessKitWithAutoAttackReachesTheBonfireAndItsShop()
	{
		Random.InitState(1);
		using (Play p = Play.Game("Sorceress", false, "Endless"))
		{
			p.Do("tap MainUI/AutoButton", "tap MainUI/GoButton");
			int lowest = 300;
			for (int i = 0; i < 120 && !Active("MainUI/BreakTime"); i++)
			{
				p.Do("wait 0.25");
				lowest = System.Math.Min(lowest, CharacterManager.Instance.GetCurHP());
			}
			Assert.True(Active("MainUI/BreakTime"));
			Assert.Equal("422m", Play.Text("MainUI/Distance"));
			Assert.InRange(lowest, 1, 250);
			p.Do("tap MainUI/BreakTime/ShopButton");
			Assert.True(Play.Obj("Shop/CharTab").activeInHierarchy);
			Assert.Empty(Engine.Exceptions);
		}
	}

	/// <summary>The save keys are the slot's own: an endless game over marks Slot0_GameState "new" and
	/// zeroes Slot0_distance, keeping level 31.</summary>
	[Fact]
	public void EndlessGameOverResetsTheSlotsOwnKeys()
	{
		using (Play p = Play.Game(mode: "Endless"))
		{
			EncryptedPlayerPrefs.SetFloat("Slot0_distance", 500);
			Die(p);
			Assert.True(Active("MainUI/GameOver"));
			Assert.Equal("new", EncryptedPlayerPrefs.GetString("Slot0_GameState"));
			Assert.Equal(0f, EncryptedPlayerPrefs.GetFloat("Slot0_distance", -1));
			Assert.Equal(31, EncryptedPlayerPrefs.GetInt("Slot0_monLv"));
		}
	}
}

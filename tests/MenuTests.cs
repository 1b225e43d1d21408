/*
 * Drives the menu scene through Play, which gives each test a fresh engine and its own save
 * folder. Tests send tap, wait and key lines through Do and then check objects by path, label
 * text, saved EncryptedPlayerPrefs values and engine flags such as QuitRequested and Exceptions.
 * Where a test needs saved state before the menu reads it, it writes the prefs and then loads
 * MenuScene again. Slots are numbered from 1 on screen but from 0 in save keys, so Slot1 is saved
 * under Slot0_ and Slot3 under Slot2_.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;
using static Play;

/// <summary>The menu's jobs (MenuScene), driven as a player taps.</summary>
public class MenuTests
{
	/// <summary>Start, slot 1, a character, stage 1 and the prologue: the game scene loads.</summary>
	public static Play NewGame(string character = "Knight")
	{
		// Do returns the same Play, so the caller owns the result and must dispose it; the taps
		// stop at the prologue, and the scene change needs a wait afterwards.
		return new Play().Do("tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/Slot1",
			"tap UIRoot/CharacterPanel/" + character, "tap UIRoot/MapPanel/1", "tap UIRoot/Prologue");
	}

	[Fact]
	public void TitleFadesAndMapScrolls()
	{
		using (Play p = new Play())
		{
			Color before = Play.Obj("UIRoot/Menu/Title").GetComponent<UILabel>().color;
			float x = Play.Obj("UIRoot/MapManager/Map1").transform.localPosition.x;
			// x is read before the wait, so the later comparison shows that the map really moved
			// during that one second.
			p.Do("wait 1");
			Assert.StartsWith("oryx_16bit_background_0", Play.Obj("UIRoot/MapManager/Map1").GetComponent<Renderer>().material.mainTexture.name);
			Assert.NotEqual(x, Play.Obj("UIRoot/MapManager/Map1").transform.localPosition.x);
			Assert.NotEqual(before, Play.Obj("UIRoot/Menu/Title").GetComponent<UILabel>().color);
			Assert.Contains("UIRoot/Menu/StartButton/NewGame: Start", p.Screen());
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void StartShowsEmptySlotsAndCancelReturns()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/StartButton"))
		{
			// Active reads activeSelf, the object's own flag, not whether its parents are shown.
			Assert.True(Active("UIRoot/SlotPanel"));
			Assert.False(Active("UIRoot/Menu"));
			Assert.True(Active("UIRoot/SlotPanel/Slot1/EmptyLabel"));
			p.Do("tap UIRoot/SlotPanel/CloseButton");
			Assert.True(Active("UIRoot/Menu"));
		}
	}

	/// <summary>A slot saved as "continue" opens Play/Delete; Delete then Yes empties it.</summary>
	[Fact]
	public void SavedSlotOffersPlayAndDelete()
	{
		using (Play p = new Play())
		{
			EncryptedPlayerPrefs.SetString("Slot0_GameState", "continue");
			EncryptedPlayerPrefs.SetLong("Slot0_gold", 1234);
			// Prefs written after Play has started reach the menu only when the scene loads again;
			// the short wait lets it load before the tap.
			Engine.LoadScene("MenuScene");
			p.Do("wait 0.1", "tap UIRoot/Menu/StartButton");
			Assert.True(Active("UIRoot/SlotPanel/Slot1/Character"));
			Assert.Equal("1234", Play.Obj("UIRoot/SlotPanel/Slot1/Info/Gold/Data").GetComponent<UILabel>().text);
			p.Do("tap UIRoot/SlotPanel/Slot1");
			Assert.True(Active("UIRoot/SlotMenuPanel"));
			p.Do("tap UIRoot/SlotMenuPanel/DeleteLabel", "tap UIRoot/DialogNew/Yes");
			Assert.Equal("new", EncryptedPlayerPrefs.GetString("Slot0_GameState"));
			// The -1 default shows that the key was written back as 0 and not merely removed.
			Assert.Equal(0, EncryptedPlayerPrefs.GetLong("Slot0_gold", -1));
			Assert.True(Active("UIRoot/SlotPanel/Slot1/EmptyLabel"));
		}
	}

	[Fact]
	public void EndlessModeIsSavedWithTheNewGame()
	{
		// The mode route skips the slot choice and opens the character panel; the mode is saved
		// under GameMode, a key with no slot prefix.
		using (Play p = new Play().Do("tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/ModeButton", "tap UIRoot/ModePanel/EndlessMode"))
		{
			Assert.True(Active("UIRoot/CharacterPanel"));
			p.Do("tap UIRoot/CharacterPanel/Knight", "tap UIRoot/MapPanel/1", "tap UIRoot/Prologue");
			Assert.Equal("Endless", EncryptedPlayerPrefs.GetString("GameMode"));
		}
	}

	[Fact]
	public void SorceressIsSavedForTheSlot()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/Slot3", "tap UIRoot/CharacterPanel/Sorceress"))
		{
			// Slot3 on screen is stored under Slot2_, and the Sorceress is stored as 2.
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("Slot2_SelectCharacter"));
			Assert.True(Active("UIRoot/MapPanel"));
			Assert.False(Active("UIRoot/CharacterPanel"));
		}
	}

	[Fact]
	public void LockedStageRefusesUnlockedStageShowsPrologue()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/Slot1", "tap UIRoot/CharacterPanel/Knight"))
		{
			// On a fresh save only stage 1 is unlocked; tapping stage 2 shows a Message instead of
			// the prologue.
			Assert.True(Active("UIRoot/MapPanel/2/Locked"));
			Assert.False(Active("UIRoot/MapPanel/1/Locked"));
			p.Do("tap UIRoot/MapPanel/2");
			Assert.True(Active("UIRoot/Message"));
			Assert.False(Active("UIRoot/Prologue"));
			p.Do("tap UIRoot/MapPanel/1");
			Assert.True(Active("UIRoot/Prologue"));
		}
	}

	[Fact]
	public void NewGameLoadsTheGameScene()
	{
		using (Play p = NewGame())
		{
			p.Do("wait 0.5");
			Assert.Equal("MainScene", Engine.CurrentScene);
			// Both indexes start at 0, so Slot1 and stage 1 are saved as 0.
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("SlotPos"));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("StagePos"));
			Assert.Empty(Engine.Exceptions);
		}
	}

	[Fact]
	public void OptionsAreSavedOnClose()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/Option"))
		{
			Assert.True(Active("UIRoot/OptionPanel"));
			p.Do("tap UIRoot/OptionPanel/Window/BGMOffButton", "tap UIRoot/OptionPanel/Window/SFXOffButton", "tap UIRoot/OptionPanel/Window/CloseButton");
			Assert.False(Active("UIRoot/OptionPanel"));
			// The default of 1 makes the check fail if nothing was saved, so the 0 must have been
			// written on close.
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("optionBGM", 1));
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("optionSFX", 1));
			Assert.True(Play.Obj("UIRoot/Camera").GetComponent<AudioSource>().mute);
		}
	}

	[Fact]
	public void CreditsOpenAndCloseByTouch()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/CreditButton"))
		{
			Assert.True(Active("UIRoot/CreditPanel"));
			p.Do("tap UIRoot/CreditPanel");
			Assert.False(Active("UIRoot/CreditPanel"));
			Assert.True(Active("UIRoot/Menu"));
		}
	}

	/// <summary>Exit on the free build shows the exit ad, whose close quits.</summary>
	[Fact]
	public void ExitQuitsAfterTheExitAd()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/ExitButton"))
		{
			Assert.True(Active("UIRoot/DialogExit"));
			// No closes the dialog without quitting, so the next step has to tap ExitButton again
			// before Yes.
			p.Do("tap UIRoot/DialogExit/No");
			Assert.False(Engine.QuitRequested);
			p.Do("tap UIRoot/Menu/ExitButton", "tap UIRoot/DialogExit/Yes");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void RankingPostsTheHighscore()
	{
		using (Play p = new Play())
		{
			EncryptedPlayerPrefs.SetInt("Slot0_highscore", 4321);
			Engine.LoadScene("MenuScene");
			p.Do("wait 0.1", "tap UIRoot/Menu/GooglePlay", "tap UIRoot/GooglePanel/Ranking");
			// The posted score is read back from the scores dictionary of the active social
			// platform.
			Assert.Contains(4321L, ((UnityEngine.SocialPlatforms.Local)Social.Active).scores.Values);
		}
	}

	[Fact]
	public void CheatedHighscoreQuits()
	{
		using (Play p = new Play())
		{
			// Sets the private highscore of the live MainMenuManager by reflection, with nothing
			// matching it in the save, so Ranking has to show ErrorCheat and quit.
			typeof(MainMenuManager).GetField("highscore", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(MainMenuManager.Instance, 999999);
			p.Do("tap UIRoot/Menu/GooglePlay", "tap UIRoot/GooglePanel/Ranking");
			Assert.True(Active("UIRoot/ErrorCheat"));
			Assert.True(Engine.QuitRequested);
		}
	}

	/// <summary>Cloud save keeps the slots; after the slot changes, cloud load gives it back.</summary>
	[Fact]
	public void CloudSaveThenLoadGivesBackTheSlot()
	{
		using (Play p = new Play())
		{
			EncryptedPlayerPrefs.SetString("Slot0_GameState", "continue");
			EncryptedPlayerPrefs.SetInt("Slot0_gem", 77);
			p.Do("tap UIRoot/Menu/Cloud", "tap UIRoot/CloudPanel/Save", "tap UIRoot/DialogSaveCloud/Accept");
			Assert.Equal("SaveCompleted", Play.Obj("UIRoot/Message").GetComponent<UILabel>().text);
			// Lowering the gem count after the cloud save means only a restore from the cloud can
			// bring 77 back.
			EncryptedPlayerPrefs.SetInt("Slot0_gem", 1);
			p.Do("wait 2", "tap UIRoot/Menu/Cloud", "tap UIRoot/CloudPanel/Load");
			Assert.Equal(77, EncryptedPlayerPrefs.GetInt("Slot0_gem"));
			Assert.Equal("continue", EncryptedPlayerPrefs.GetString("Slot0_GameState"));
		}
	}

	/// <summary>Play time saved to the cloud under a comma-decimal locale loads back the same under a period one.</summary>
	[Fact]
	public void CloudPlayTimeSurvivesAChangeOfLocale()
	{
		using (Play p = new Play())
		{
			EncryptedPlayerPrefs.SetFloat("Slot0_playTime", 9.583359f);
			// The culture is de-DE only while the save runs, so the stored play time is formatted
			// with a comma; finally puts en-US back even if the save throws, and the load then
			// parses under en-US.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try { p.Do("tap UIRoot/Menu/Cloud", "tap UIRoot/CloudPanel/Save", "tap UIRoot/DialogSaveCloud/Accept"); }
			finally { CultureInfo.CurrentCulture = new CultureInfo("en-US"); }
			p.Do("wait 2", "tap UIRoot/Menu/Cloud", "tap UIRoot/CloudPanel/Load");
			Assert.Equal(9.583359f, EncryptedPlayerPrefs.GetFloat("Slot0_playTime"));
		}
	}

	[Fact]
	public void LanguageFollowsTheSystem()
	{
		// Engine.Language is static and outlives a Play, so it is set before each Play is built
		// and restored in finally for the tests that follow.
		SystemLanguage was = Engine.Language;
		try
		{
			Engine.Language = SystemLanguage.Korean;
			using (Play p = new Play()) Assert.Equal("Korean", Localization.language);
			Engine.Language = SystemLanguage.Chinese;
			using (Play p = new Play())
			{
				// Chinese alone makes the menu ask which script to use; Traditional selects
				// ChineseTraditional and closes the dialog.
				Assert.True(Active("UIRoot/DialogSelectFont"));
				p.Do("tap UIRoot/DialogSelectFont/Traditional");
				Assert.Equal("ChineseTraditional", Localization.language);
				Assert.False(Active("UIRoot/DialogSelectFont"));
			}
		}
		finally { Engine.Language = was; }
	}

	[Fact]
	public void LinksOpenTheirAddresses()
	{
		TextWriter was = Console.Out;
		StringWriter w = new StringWriter();
		// OpenURL is seen only as a line on Console.Out, so the output goes to a StringWriter;
		// finally restores the console before the asserts read it.
		Console.SetOut(w);
		try
		{
			using (Play p = new Play().Do("tap UIRoot/Menu/Nanoo", "tap UIRoot/Menu/MoreGames", "tap UIRoot/Menu/Share"))
				Assert.Empty(Engine.Exceptions);
		}
		finally { Console.SetOut(was); }
		Assert.Contains("OpenURL: https://", w.ToString());
		Assert.Contains("OpenURL: market://search", w.ToString());
	}

	[Fact]
	public void BannerShowsOverTheSlots()
	{
		using (Play p = new Play())
		{
			// The banner flag is off at the title and on once the slot panel opens.
			Assert.False(MoPubAndroid.bannerShown["MOPUB_AD_UNIT_ID_PLACEHOLDER"]);
			p.Do("tap UIRoot/Menu/StartButton");
			Assert.True(MoPubAndroid.bannerShown["MOPUB_AD_UNIT_ID_PLACEHOLDER"]);
		}
	}

	/// <summary>Escape closes the innermost layer first: the exit dialog over nothing, then the slot panel.</summary>
	[Fact]
	public void EscapeClosesTheTopmostPanelFirst()
	{
		using (Play p = new Play().Do("tap UIRoot/Menu/StartButton", "tap UIRoot/SlotPanel/Slot1"))
		{
			// Each Escape closes one layer: the character panel first, then the slot panel; with
			// only the menu left, Escape opens the exit dialog.
			p.Do("key Escape");
			Assert.False(Active("UIRoot/CharacterPanel"));
			Assert.True(Active("UIRoot/SlotPanel"));
			p.Do("key Escape");
			Assert.False(Active("UIRoot/SlotPanel"));
			Assert.True(Active("UIRoot/Menu"));
			p.Do("key Escape");
			Assert.True(Active("UIRoot/DialogExit"));
		}
	}
}

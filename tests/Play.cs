using System;
using System.Globalization;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game through the host, with its own save folder.</summary>
public sealed class Play : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter Out = new StringWriter();

	/// <summary>The tests read English, with English number formats, whatever the machine's locale;
	/// language tests set their own. Set when the test assembly loads, before any test runs, so a
	/// language a test sets before its first Play is not undone.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void EnglishByDefault()
	{
		Engine.Language = SystemLanguage.English;
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
	}

	public Play()
	{
		Engine.Reset();
		Engine.Verbose = false;
		Engine.DataPath = data;
		PlayerPrefs.Reload();
		Commands.Start();
	}

	public Play Do(params string[] lines)
	{
		foreach (string l in lines) Commands.Execute(l, Out);
		return this;
	}

	public string Screen()
	{
		StringWriter w = new StringWriter();
		Commands.Show(w);
		return w.ToString();
	}

	public static GameObject Obj(string path) { return Commands.Find(path); }

	/// <summary>A new game from the menu (slot 1, stage 1) with the one-time tips already seen,
	/// run started when go is true.</summary>
	public static Play Game(string character = "Knight", bool go = true, string mode = null)
	{
		Play p = new Play();
		foreach (string t in new[] { "Start", "Character", "Item", "TipAbility", "TipPotion", "TipAngel", "TipAir", "TipChest",
			"TipTooltip", "TipShop", "TipDeco", "Viral1", "Viral2", "Viral3", "Viral4", "TipCharge", "TipSpecial" })
			EncryptedPlayerPrefs.SetInt("tutorial" + t, 1);
		p.Do("tap UIRoot/Menu/StartButton");
		if (mode != null) p.Do("tap UIRoot/SlotPanel/ModeButton", "tap UIRoot/ModePanel/" + mode + "Mode");
		else p.Do("tap UIRoot/SlotPanel/Slot1");
		p.Do("tap UIRoot/CharacterPanel/" + character, "tap UIRoot/MapPanel/1", "tap UIRoot/Prologue", "wait 0.5");
		if (go) p.Do("tap MainUI/GoButton");
		return p;
	}

	/// <summary>A story game of slot 1 whose save is then changed by set and the game scene loaded again.</summary>
	public static Play Saved(Action set, string character = "Knight", string mode = null)
	{
		Play p = Game(character, false, mode);
		set();
		Engine.LoadScene("MainScene");
		return p.Do("wait 0.1");
	}

	/// <summary>A monster's blow the hero can't survive, then the game-over menu once its clip has played.</summary>
	public static void Die(Play p)
	{
		CharacterManager.Instance.Hitted(99999);
		p.Do("wait 2.7");
	}

	public static bool Active(string path) { return Obj(path).activeSelf; }

	public static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(data)) Directory.Delete(data, true);
	}
}

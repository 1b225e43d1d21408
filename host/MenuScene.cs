// MenuScene as its scene file would hold it, built in code: the title menu, the save slots and their
// submenu, mode and character select, the stage map, the dialogs, options, Google and cloud panels,
// credits, prologue and loading cover, with MainMenuManager's and OptionManager's inspector fields.
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class MenuScene
	{
		/// <summary>
		/// Every button made here targets the MainMenuManager object except the eight on/off
		/// toggles and the two button-type choices, which target the OptionManager object. Fields
		/// of m are filled as their objects are made, so each assignment belongs with its object.
		/// </summary>
		public static void Build()
		{
			GameObject root = Scenes.UIRoot();
			GameObject mm = B.Go(null, "MainMenuManager");
			MainMenuManager m = B.C<MainMenuManager>(mm);
			// Each of the six fonts is a new Font with only its name set.
			m.itemDB = B.Table("itemDB");
			m.krFont = new Font { name = "krFont" };
			m.enFont = new Font { name = "enFont" };
			m.jaFont = new Font { name = "jaFont" };
			m.chFont = new Font { name = "chFont" };
			m.ruFont = new Font { name = "ruFont" };
			m.commonFont = new Font { name = "commonFont" };
			// The OptionManager object gets its component only in the options section, once the
			// option panel exists to give it.
			GameObject om = B.Go(null, "OptionManager");
			B.C<MyTnkHandler>(B.Go(null, "testhandler"));
			// Signs in at start; it then stays across scenes (DontDestroyOnLoad).
			if (Object.FindObjectOfType(typeof(SocialManager)) == null) B.C<SocialManager>(B.Go(null, "SocialManager"));

			// The scrolling background: two quads one screen wide, turned so that their +x (the
			// direction MapManager moves them) points left.
			GameObject maps = B.Go(root, "MapManager");
			MapManager mapManager = B.C<MapManager>(maps);
			// Each map goes to both managers through one chained assignment; Map2 is built with
			// Screen.width where Map1 has 0, matching the two quads described above.
			mapManager.Map1 = m.objMap1 = B.Map(maps, "Map1", 0);
			mapManager.Map2 = m.objMap2 = B.Map(maps, "Map2", Screen.width);
			B.Scenery(root, m.objMap1);

			GameObject menu = m.objMenu = B.Go(root, "Menu");
			m.labelTitle = B.Label(menu, "Title", "Game Title");
			B.C<Rotation_Ani>(menu, "Title/Emblem");
			// Start and Credit pass the returned button as the parent of their label, while the
			// LabelButton rows put label and button on one path.
			B.Label(B.Button(menu, "StartButton", mm, "ClickStart"), "NewGame", "Start");
			B.Label(B.Button(menu, "CreditButton", mm, "ClickCredit"), "Credit", "Credits");
			LabelButton(menu, "MoreGames", mm, "MoreGames", "More Games");
			B.Button(menu, "MyOasisBanner", mm, "ClickOasis", "Featured Game");
			LabelButton(menu, "Option", mm, "OpenOption", "Options");
			B.Button(menu, "Cloud", mm, "OpenCloud", "Cloud");
			B.Button(menu, "GooglePlay", mm, "OpenGooglePlay", "Google Play");
			B.Button(menu, "Nanoo", mm, "OpenNanoo", "Community");
			B.Button(menu, "Share", mm, "ClickShare", "Share");
			B.Button(menu, "ExitButton", mm, "ClickExit", "Exit");
			GameObject version = B.Go(menu, "VersionInfo");
			// VersionInfo's versionLabel is non-public, so it is set by reflection; if that field
			// is renamed or removed, GetField returns null and SetValue throws a
			// NullReferenceException.
			typeof(VersionInfo).GetField("versionLabel", BindingFlags.NonPublic | BindingFlags.Instance)
				.SetValue(B.C<VersionInfo>(version), B.Label(version, "Label"));

			GameObject slots = m.objSlotPanel = B.Go(root, "SlotPanel", false);
			GameObject[] slot = new GameObject[3];
			// Slots are numbered from one in names and handlers: i = 0 gives "Slot1" calling
			// "SelectedSlot1", and i = 2 gives "Slot3" calling "SelectedSlot3".
			for (int i = 0; i < 3; i++)
			{
				GameObject s = slot[i] = B.Button(slots, "Slot" + (i + 1), mm, "SelectedSlot" + (i + 1));
				B.C<UISprite>(s);
				B.Label(s, "StartLabel", "Start");
				B.Go(s, "Character", false);
				B.Label(s, "Character/ClassLabel");
				B.C<UITexture>(s, "Character/Texture");
				B.C<UITexture>(s, "Character/Texture/weapon/Texture");
				B.C<UITexture>(s, "Character/Texture/shield/Texture");
				B.Label(s, "EmptyLabel", "Empty");
				// Each stat gets two paths, for example "Info/Gold/Label" with the text Gold and
				// "Info/Gold/Data" with none, so each slot has ten of these labels.
				foreach (string n in new[] { "Gold", "Gem", "Key", "Artifact", "Rebirth" })
				{
					B.Label(s, "Info/" + n + "/Label", n);
					B.Label(s, "Info/" + n + "/Data");
				}
			}
			m.objSlot1 = slot[0];
			m.objSlot2 = slot[1];
			m.objSlot3 = slot[2];
			B.Button(slots, "ModeButton", mm, "ActiveSelectMode", "Mode");
			B.Button(slots, "CloseButton", mm, "CancelSlot", "Close");

			GameObject slotMenu = m.objSlotMenuPanel = B.Go(root, "SlotMenuPanel", false);
			LabelButton(slotMenu, "PlayLabel", mm, "ActiveSelectMap", "Play");
			LabelButton(slotMenu, "DeleteLabel", mm, "ActiveDeleteConfirm", "Delete");
			m.objPlayMenu = B.Go(slotMenu, "PlayMenu");
			m.objDeleteMenu = B.Go(slotMenu, "DeleteMenu", false);
			B.Button(slotMenu, "CloseButton", mm, "CancelSlotCharacterMenu", "Close");
			// The plain close button and the NoPad one both call CancelSlotCharacterMenu.
			B.Button(slotMenu, "CloseButtonNoPad", mm, "CancelSlotCharacterMenu", "Close");

			GameObject mode = m.objModePanel = B.Go(root, "ModePanel", false);
			B.Label(mode, "Label", "Select a mode");
			LabelButton(mode, "StoryMode", mm, "StoryNewGame", "Story");
			LabelButton(mode, "EndlessMode", mm, "EndlessNewGame", "Endless");
			B.Button(mode, "CloseButton", mm, "CloseMode", "Close");

			GameObject chars = m.objCharacterPanel = B.Go(root, "CharacterPanel", false);
			B.Label(chars, "SelectLabel", "Select a character");
			m.objKnight = B.Button(chars, "Knight", mm, "SelectKnight", "Knight");
			m.objSorceress = B.Button(chars, "Sorceress", mm, "SelectSorcerer", "Sorceress");
			B.Button(chars, "CloseButton", mm, "CloseSelectCharacter", "Close");

			GameObject map = m.objMapPanel = B.Go(root, "MapPanel", false);
			B.Label(map, "Label", "Select a stage");
			// Stages run 1..12 and use k unchanged: k = 12 makes a child named "12" that calls
			// "SelectStage12" and shows "Stage 12", with its own Locked, Data and Empty parts.
			for (int k = 1; k <= 12; k++)
			{
				GameObject stage = B.Button(map, k.ToString(), mm, "SelectStage" + k, "Stage " + k);
				B.Label(stage, "Locked", "Locked");
				B.Label(stage, "Data");
				B.C<UISprite>(stage, "Empty");
			}
			B.Button(map, "PlayButton", mm, "PlayStage", "Play");
			B.Button(map, "CloseButton", mm, "CancelSelectMap", "Close");

			// The new-game and exit dialogs are each stored in two fields, which then hold the
			// same object; the new-game dialog's Yes calls DeleteCharacter.
			m.objDialogNew = m.newGame = Dialog(root, "DialogNew", "Delete this slot?", "Yes", "DeleteCharacter", "No", "CancelNewGame", mm);
			m.objDialogExit = m.exitGame = Dialog(root, "DialogExit", "Quit the game?", "Yes", "AcceptExit", "No", "CancelExit", mm);
			m.objDialogSaveCloud = Dialog(root, "DialogSaveCloud", "Save to the cloud?", "Accept", "AcceptSaveCloud", "Cancel", "DeactiveSaveCloudDialog", mm);
			m.objDialogSelectFont = Dialog(root, "DialogSelectFont", "Chinese script", "Simplified", "SelectSimplified", "Traditional", "SelectTraditional", mm);

			// Options: each on/off pair is recoloured through its "Background" sprite.
			GameObject options = m.objOptionPanel = B.Go(root, "OptionPanel", false);
			// The component added to om here gets the same panel object as m.objOptionPanel.
			B.C<OptionManager>(om).objOptionPanel = options;
			GameObject window = m.objOptionWindow = B.Go(options, "Window");
			B.Label(window, "Label", "Options");
			// The array holds pairs: the even entry names the row and its label, and the odd one
			// is the stem of the buttons and handlers. Its length must stay even, or rows[i + 1]
			// runs past the end. With i = 0 the label is "labelMusic", and "BGMOnButton" and
			// "BGMOffButton" call OnBGM and OffBGM.
			string[] rows = { "Music", "BGM", "Sound", "SFX", "Weather", "Weather", "Vibrate", "Vibrate" };
			for (int i = 0; i < rows.Length; i += 2)
			{
				B.Label(window, "label" + rows[i], rows[i]);
				B.Go(window, "label" + rows[i] + "/Texture", false);
				B.C<UISprite>(B.Button(window, rows[i + 1] + "OnButton", om, "On" + rows[i + 1], "On"), "Background");
				B.C<UISprite>(B.Button(window, rows[i + 1] + "OffButton", om, "Off" + rows[i + 1], "Off"), "Background");
			}
			B.Label(window, "labelButton", "Buttons");
			B.Button(window, "TypeOneButton", om, "TypeOne", "Type 1");
			B.Button(window, "TypeTwoButton", om, "TypeTwo", "Type 2");
			B.Button(window, "CloseButton", mm, "CloseOption", "Close");

			GameObject google = m.objGooglePanel = B.Go(root, "GooglePanel", false);
			B.Button(google, "Ranking", mm, "ClickRanking", "Ranking");
			B.Button(google, "Achievement", mm, "ClickAchivement", "Achievements");
			B.Button(google, "CloseButton", mm, "CloseGooglePlay", "Close");

			GameObject cloud = m.objCloudPanel = B.Go(root, "CloudPanel", false);
			LabelButton(cloud, "Save", mm, "ActiveSaveCloudDialog", "Save");
			LabelButton(cloud, "Load", mm, "LoadFromCloud", "Load");
			B.Button(cloud, "CloseButton", mm, "CloseCloud", "Close");

			// The credit panel and the prologue are deactivated only after their fields and child
			// labels are set.
			m.objCredit = B.Button(root, "CreditPanel", mm, "OnClick", "Credits");
			m.objCredit.SetActive(false);
			GameObject prologue = m.objPrologue = B.Button(root, "Prologue", mm, "NewGame");
			m.labelPrologue = B.Label(prologue, "Label", "Prologue");
			m.labelTouch = B.Label(prologue, "Touch", "Touch to start");
			prologue.SetActive(false);
			m.objProgressPanel = B.Go(root, "ProgressPanel", false);
			B.Label(m.objProgressPanel, "Label", "Loading...");

			m.labelTooltip = B.Label(root, "Tooltip");
			m.labelEquip = B.Label(root, "EquipLabel");
			// Message starts with empty text, and the three errors start with fixed texts.
			m.labelMessage = Hidden(root, "Message", "");
			m.labelErrorLock = Hidden(root, "ErrorLock", "Locked");
			m.labelErrorEndless = Hidden(root, "ErrorEndless", "Endless mode is locked");
			m.labelErrorCheat = Hidden(root, "ErrorCheat", "Cheat detected");
		}

		/// <summary>A button that is itself a label.</summary>
		static GameObject LabelButton(GameObject parent, string path, GameObject target, string method, string text)
		{
			// The label is made first and the button second, on the same parent and path; callers
			// get the button's result.
			B.Label(parent, path, text);
			return B.Button(parent, path, target, method);
		}

		/// <summary>
		/// The yes and no strings are both object name and text, so each dialog has children such
		/// as "Yes" and "No" under its own root d, which is returned.
		/// </summary>
		static GameObject Dialog(GameObject parent, string name, string text, string yes, string yesMethod, string no, string noMethod, GameObject target)
		{
			GameObject d = B.Go(parent, name, false);
			B.Label(d, "Label", text);
			B.C<UISprite>(B.Button(d, yes, target, yesMethod, yes));
			B.C<UISprite>(B.Button(d, no, target, noMethod, no));
			return d;
		}

		/// <summary>
		/// The label call gets the new object and a null path, and its UILabel is returned.
		/// </summary>
		static UILabel Hidden(GameObject parent, string path, string text)
		{
			return B.Label(B.Go(parent, path, false), null, text);
		}
	}
}

// MainScene as its scene file would hold it, built in code: one NGUI panel in pixel units holding the
// background, the land, the stage and object pools, the hero and the HUD (so pickups and their targets
// share one parent space), the game's popups and panels, and the managers with their inspector fields.
using UnityEngine;

namespace Host
{
	public static partial class MainScene
	{
		const float Ground = -155f;

		public static void Build()
		{
			MakePrefabs();
			GameObject root = Scenes.UIRoot();
			B.C<TouchListener>(root.transform.Find("Camera").gameObject);
			GameObject panel = B.Go(root, "Panel");
			B.C<UIPanel>(panel);

			GameObject gmGo = B.Go(null, "GameManager");
			GameManager gm = B.C<GameManager>(gmGo);
			gm.monDB = B.Table("monDB");
			gm.itemDB = B.Table("itemDB");
			gm.characterDB = B.Table("characterDB");
			gm.foodDB = B.Table("foodDB");
			gm.pickupFont = gm.enFont = new Font { name = "enFont" };
			gm.krFont = new Font { name = "krFont" };
			gm.jaFont = new Font { name = "jaFont" };
			gm.chFont = new Font { name = "chFont" };
			gm.ruFont = new Font { name = "ruFont" };
			gm.commonFont = new Font { name = "commonFont" };
			gm.objDamage = damage;
			gm.objDeco = deco;
			gm.objMonster = monster;
			gm.objCoin = coin;
			gm.objGem = gem;
			gm.objKey = key;
			gm.objPotion = potion;
			gm.objManaPotion = manaPotion;
			gm.objTreasure = treasure;
			gm.objUsedKey = usedKey;
			gm.objSpecial = special;
			gm.objMessage = message;
			gm.objBonfire = bonfire;
			gm.objFireball = fireball;
			gm.objBomb = bomb;
			gm.objMeteo = meteo;
			gm.objHornshot = hornshot;
			gm.objBossFire = bossFire;
			gm.objFood = food;

			// The background scrolls by MapManager: two screen-wide quads turned so that their +x points left.
			GameObject maps = B.Go(panel, "MapManager");
			MapManager mapManager = B.C<MapManager>(maps);
			mapManager.Map1 = B.Map(maps, "Map1", 0);
			mapManager.Map2 = B.Map(maps, "Map2", Screen.width);
			B.Scenery(panel, mapManager.Map1);
			GameObject lands = B.Go(panel, "LandManager");
			LandManager landManager = B.C<LandManager>(lands);
			landManager.Land1 = At(B.C<UISprite>(lands, "Land1"), 0, -250).gameObject;
			landManager.Land2 = At(B.C<UISprite>(lands, "Land2"), 1295, -250).gameObject;
			// Below the monsters' feet: meteors and bombs burst on it, pickups fall through it to y -200.
			GameObject ground = At(B.Go(panel, "Ground"), 0, -260);
			ground.tag = "land";
			Box(ground, 3000, 120);
			GameObject weather = B.Go(panel, "WeatherPanel");
			B.Go(weather, "Rainfall", false);
			B.Go(weather, "Snowfall", false);
			gm.stagePool = B.Go(panel, "StagePool");

			CharacterManager cm = Hero(panel, out GameObject hero);
			gm.objectPool = B.Go(panel, "ObjectPool");

			Hud(panel, gm, gmGo, cm, hero);
			Panels(panel, gm, gmGo);
			Shop(panel, gm, gmGo, hero);

			GameObject options = gm.objOptionWindow = B.Go(panel, "OptionWindow", false);
			GameObject om = B.Go(null, "OptionManager");
			B.C<OptionManager>(om).objOptionPanel = options;
			B.Label(options, "Label", "Options");
			string[] rows = { "Music", "BGM", "Sound", "SFX", "Weather", "Weather", "Vibrate", "Vibrate" };
			for (int i = 0; i < rows.Length; i += 2)
			{
				B.Label(options, "label" + rows[i], rows[i]);
				B.C<UISprite>(B.Button(options, rows[i + 1] + "OnButton", om, "On" + rows[i + 1], "On"), "Background");
				B.C<UISprite>(B.Button(options, rows[i + 1] + "OffButton", om, "Off" + rows[i + 1], "Off"), "Background");
			}
			B.Label(options, "labelButton", "Buttons");
			B.Button(options, "TypeOneButton", om, "TypeOne", "Type 1");
			B.Button(options, "TypeTwoButton", om, "TypeTwo", "Type 2");
			B.C<UITexture>(B.Button(options, "CloseButton", gmGo, "CloseOption", "Close"), "Texture");

			// The artifact inventory: its manager must wake with the scene, its panel starts closed.
			GameObject inven = B.Go(panel, "ArtifactInven");
			ArtifactEquipManager aem = B.C<ArtifactEquipManager>(inven);
			GameObject ap = aem.objPanel = gm.objArtifactPanel = B.Go(inven, "ArtifactPanel", false);
			B.Label(ap, "Title", "Artifacts");
			B.Label(ap, "Ment", "Tap an artifact to equip it, tap a slot to take it off");
			B.C<UITexture>(B.Button(ap, "InfoButton", gmGo, "ActiveTutorialTipTooltip", "Info"), "Texture");
			B.C<UITexture>(B.Button(ap, "CloseButton", gmGo, "CloseArtifactInven", "Close"), "Texture");
			for (int i = 0; i < 20; i++)
				aem.textureCell[i] = ArtifactCell(ap, "Cell" + (i + 1), inven);
			for (int i = 0; i < 3; i++)
				aem.textureSlot[i] = ArtifactCell(ap, "Slot" + (i + 1), inven);
			aem.objCursor = B.Go(ap, "Cursor");

			GameObject every = B.Go(panel, "EveryplayPanel");
			B.C<EveryplayManager>(every);
			B.Button(every, "RecordStart", every, "StartRecord", "Record");
			B.Button(every, "Recording", every, "StopRecord", "Stop").SetActive(false);
			B.Button(every, "RecordReplay", every, "ReplayRecord", "Replay").SetActive(false);

			B.C<MyTnkHandler>(B.Go(null, "testhandler"));
			B.C<InAppPurchaser>(B.Go(null, "InAppPurchaser"));
		}

		/// <summary>The hero "Character" at x -130 on the ground, 128 px, with its weapon, shield, bars and effects.</summary>
		static CharacterManager Hero(GameObject panel, out GameObject hero)
		{
			hero = At(B.Go(panel, "Character"), -130, Ground);
			hero.transform.localScale = new Vector3(128, 128, 1);
			hero.tag = "Character";
			B.C<MeshRenderer>(hero);
			// The stage intro clip plays on load; at its end it opens the first-run tutorial or a dialogue bubble.
			Animation anim = B.Anim(hero, true, "hero_start", "hero_move", "hero_die");
			anim["hero_move"].wrapMode = WrapMode.Loop;
			anim.clip.AddEvent(new AnimationEvent { time = 0.9f, functionName = "ActiveDialogue" });
			anim.clip.AddEvent(new AnimationEvent { time = 0.9f, functionName = "ActiveTutorialStart" });
			Box(hero, 0.3f, 1f);
			B.Body(hero, false, true);
			CharacterManager cm = B.C<CharacterManager>(hero);
			// The hero waits (idle animation) until the Go button starts the run.
			cm.charState = CharacterManager.CharState.READY;
			cm.objWeapon = Child<MeshRenderer>(hero, "Weapon", 0.3f, 0).gameObject;
			cm.objShield = Child<MeshRenderer>(hero, "Shield", -0.2f, 0.23f).gameObject;
			GameObject mini = cm.objMiniHpBar = B.Go(hero, "MiniHp", false);
			Pixels(mini, 0.6f);
			cm.miniHpBar = B.C<UISprite>(mini, "Bar");
			GameObject dialogue = cm.objCharacterDialogue = B.Go(hero, "Dialogue", false);
			Pixels(dialogue, 1f);
			B.Label(dialogue, "text");
			cm.objShieldEffect = B.Go(hero, "ShieldEffect", false);
			cm.objPowerEffect = B.Go(hero, "PowerEffect", false);
			cm.objSpeedEffect = B.Go(hero, "SpeedEffect", false);
			cm.objRunEffect = B.Go(hero, "RunEffect", false);
			cm.objChargeEffect = B.Go(hero, "ChargeEffect", false);
			cm.objReviveEffect = B.Go(hero, "ReviveEffect", false);
			return cm;
		}

		/// <summary>The HUD (objMainUI): counters the pickups fly to, bars, the hero's buttons, the game-over
		/// and break-time menus. It sits at the panel's origin so its children share the stage's space.</summary>
		static void Hud(GameObject panel, GameManager gm, GameObject gmGo, CharacterManager cm, GameObject hero)
		{
			GameObject ui = gm.objMainUI = B.Go(panel, "MainUI");
			// Counters first: GameObject.Find("Gem"/"Key") must meet these before any other "Gem"/"Key".
			gm.coinLabel = At(B.Label(ui, "GoldLabel", "0 G"), -500, 320);
			cm.gemLabel = At(B.Label(ui, "Gem", "0"), -500, 280);
			cm.keyLabel = At(B.Label(ui, "Key", "0"), -500, 240);
			gm.labelHp = At(B.Label(ui, "HP/Label", "HP"), -300, 320);
			cm.hpBar = B.C<UISprite>(ui, "HP/Bar");
			cm.valueHP = B.Label(ui, "HP/Value");
			gm.labelMp = At(B.Label(ui, "MP/Label", "MP"), -300, 280);
			cm.mpBar = B.C<UISprite>(ui, "MP/Bar");
			cm.valueMP = B.Label(ui, "MP/Value");
			GameObject art = At(B.Go(ui, "Artifact"), -300, 240);
			gm.labelArtifact = B.Label(art, "Label", "Artifact");
			GameObject[] effects = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				B.C<UITexture>(art, (i + 1).ToString());
				effects[i] = B.Go(art, (i + 1) + "/Effect", false);
			}
			gm.objEffectArtifact1 = effects[0];
			gm.objEffectArtifact2 = effects[1];
			gm.objEffectArtifact3 = effects[2];
			gm.labelStage = At(B.Label(ui, "Stage", "STAGE"), 0, 200);
			B.Anim(gm.labelStage.gameObject, true, "stage_start");
			gm.labelProgress = At(B.Label(ui, "Progress"), 450, 320);
			gm.labelScore = At(B.Label(ui, "Score", "0"), 450, 280);
			gm.objDistance = At(B.Label(ui, "Distance", "0m"), 450, 240).gameObject;
			gm.objDistance.SetActive(false);
			gm.killLabel = At(B.Label(ui, "Kill"), 0, 120);
			gm.killLabel.gameObject.SetActive(false);
			gm.hitLabel = B.Label(ui, "Hit");
			gm.hitLabel.gameObject.SetActive(false);
			gm.objChargeBar = At(B.Go(ui, "ChargeBar"), -130, -60);
			gm.sprChargeBar = B.C<UISprite>(gm.objChargeBar, "Bar");
			gm.objChargeBar.SetActive(false);

			// The four layout-swapped buttons (OptionManager TypeOne/TypeTwo), each with pad and key hints.
			GameObject hp = HudButton(ui, "HPPotionButton", hero, "ClickHPPotion", -560, -290);
			cm.hpPotionLabel = B.Label(hp, "Label", "1");
			GameObject mp = HudButton(ui, "ManaPotionButton", hero, "ClickManaPotion", -440, -290);
			cm.manaPotionLabel = B.Label(mp, "Label", "1");
			// A quick tap on the attack button: press (swing or fireball, charge bar) then release.
			GameObject attack = gm.objFireballButton = HudButton(ui, "WSkillButton", gmGo, "LeftSkillButtonDown", 560, -290);
			attack.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
			UIButtonMessage release = attack.AddComponent<UIButtonMessage>();
			release.target = gmGo;
			release.functionName = "LeftSkillButtonUp";
			release.trigger = UIButtonMessage.Trigger.OnRelease;
			B.C<UITexture>(attack, "Texture");
			GameObject skill = cm.objCoolTime = HudButton(ui, "SkillButton", null, "ClickSkill", 440, -290);
			B.C<SkillManager>(skill);
			B.C<UIButton>(skill);
			GameObject specialButton = At(B.Button(ui, "SpecialButton", gmGo, "UseSpecialItem"), 320, -290);
			B.Go(specialButton, "Button");
			B.Go(specialButton, "Key");
			gm.textureSpecailItem = B.C<UITexture>(specialButton, "Texture");

			GameObject go = gm.objGoButton = At(B.Button(ui, "GoButton", hero, "ClickGoStop"), 0, -290);
			cm.goStop = B.Label(go, "Label", "GO");
			B.Anim(go, false, "GoButton_Close");
			GameObject shop = At(B.Button(ui, "ShopButton", gmGo, "OpenShop"), 130, -290);
			gm.labelShop = B.Label(shop, "Label", "Shop");
			B.Anim(shop, false, "ShopButton_Close");
			GameObject boss = gm.objBossButton = At(B.Button(ui, "BossButton", null, null), 560, 0);
			B.C<CallNextBoss>(boss).target = gm;
			B.C<UITexture>(boss, "Texture");
			gm.labelBoss = B.Label(boss, "Label", "Boss");
			boss.SetActive(false);
			B.Label(B.Button(ui, "AutoButton", gmGo, "AutoCheck"), "Label", "Auto");
			B.Go(ui, "AutoButton/Check", false);
			gm.objSpeedCheck = B.Button(ui, "SpeedButton", gmGo, "SpeedCheck", "Fast");
			B.Go(gm.objSpeedCheck, "Check", false);
			gm.objSpeedCheck.SetActive(false);
			GameObject speed = B.Go(ui, "SpeedPanel");
			B.Label(speed, "Label", "Speed");
			for (int i = 1; i <= 3; i++)
				B.C<UISprite>(B.Button(speed, i + "xButton", hero, "ClickSpeed" + i + "x", i + "x"));

			GameObject over = gm.objGameover = B.Go(ui, "GameOver", false);
			B.C<GameOverManager>(over);
			// Opening plays the game-over clip (buttons wait for it); at its end the first-time shop tip shows.
			B.Anim(over, true, "gameover").clip.AddEvent(new AnimationEvent { time = 1f, functionName = "ActiveTutorialTipShop" });
			B.C<UISprite>(B.Button(over, "ShopButton", gmGo, "OpenShop", "Shop"));
			B.C<UISprite>(B.Button(over, "RetryButton", gmGo, "Retry", "Retry"));
			B.C<UISprite>(B.Button(over, "MainMenuButton", gmGo, "GotoMainMenu", "Main Menu"));
			B.Button(over, "WatchButton", gmGo, "ClickVideoForGem", "+6 Gems").SetActive(false);
			B.Button(over, "WatchButton2", gmGo, "ClickVideoForGold", "+0 G").SetActive(false);
			B.Button(over, "Rebirth", gmGo, "ClickRebirth", "Rebirth");
			GameObject rest = gm.objBreaktime = B.Go(ui, "BreakTime", false);
			B.Anim(rest, true, "breaktime");
			B.Button(rest, "MainMenuButton", gmGo, "GotoMainMenu", "Main Menu");
			B.Button(rest, "ShopButton", gmGo, "OpenShop", "Shop");
			B.Button(rest, "KeeponButton", gmGo, "Keepon", "Keep On");
		}

		/// <summary>Popups, tips, pause, end screens, the angel and the princess.</summary>
		static void Panels(GameObject panel, GameManager gm, GameObject gmGo)
		{
			GameObject pause = gm.objPause = B.Go(panel, "Pause", false);
			B.C<UISprite>(B.Button(pause, "ResumeButton", gmGo, "DisablePause", "Resume"));
			B.C<UISprite>(B.Button(pause, "ArtifactButton", gmGo, "OpenArtifactInven", "Artifact"));
			B.C<UISprite>(B.Button(pause, "OptionButton", gmGo, "OpenOption", "Option"));
			B.C<UISprite>(B.Button(pause, "QuitButton", gmGo, "GotoMainMenu", "Quit"));

			GameObject tutorial = gm.objTutorial = B.Go(panel, "Tutorial", false);
			B.Label(tutorial, "Move/Label", "Press GO to run");
			B.C<UITexture>(B.Button(tutorial, "Move/Accept", gmGo, "DeactiveTutorialStart", "OK"), "Texture");
			B.Label(tutorial, "Potion/Label", "Potions heal you");
			B.Label(tutorial, "Shop/Label", "Upgrade in the shop");
			B.Label(tutorial, "Skill/Label", "Skills hit every monster near the front");
			B.Label(tutorial, "Key/Label", "Keys open chests");
			B.Label(tutorial, "Record/Label", "Go as far as you can");

			gm.objTipAbility = Dialog(panel, "TipAbility", "Ability tip", gmGo, "Accept", "DeactiveTutorialTipAbility");
			gm.objTipPotion = Dialog(panel, "TipPotion", "Low HP: drink a potion?", gmGo, "Yes", "AcceptTutorialPotion", "No", "DeactiveTutorialTipPotion");
			gm.objTipAngel = Dialog(panel, "TipAngel", "Touch the angel", gmGo, "Accept", "DeactiveTutorialTipAngel");
			gm.objTipAir = Dialog(panel, "TipAir", "Tap monsters in the air", gmGo, "Accept", "DeactiveTutorialTipAir");
			gm.objTipChest = Dialog(panel, "TipChest", "Keys open chests", gmGo, "Accept", "DeactiveTutorialTipChest");
			gm.objTipShop = Dialog(panel, "TipShop", "Grow stronger in the shop", gmGo, "Accept", "DeactiveTutorialShop");
			gm.objTipDeco = Dialog(panel, "TipDeco", "Break pots for gold", gmGo, "Accept", "DeactiveTutorialDeco");
			gm.objTipCharge = Dialog(panel, "TipCharge", "Hold attack to charge", gmGo, "Accept", "DeactiveTutorialTipCharge");
			gm.objTipSpecial = Dialog(panel, "TipSpecial", "Use the special item", gmGo, "Accept", "DeactiveTutorialTipSpecial");
			B.C<UITexture>(gm.objTipShop, "Accept/Texture");
			B.C<UITexture>(gm.objTipAir, "Accept/Texture");
			B.C<UITexture>(gm.objTipPotion, "Yes/Texture");
			B.C<UITexture>(gm.objTipPotion, "No/Texture");
			gm.objTipTooltip = B.Button(panel, "TipTooltip", gmGo, "DeactiveTutorialTipTooltip");
			B.Label(gm.objTipTooltip, "Label", "Press and hold an icon to see what it does");
			gm.objTipTooltip.SetActive(false);
			gm.objCharacterUp = Dialog(panel, "CharacterUp", "Raise your stats?", gmGo, "Accept", "AcceptTutorialCharacter", "Cancel", "CancelTutorialCharacter");
			gm.objItemUp = Dialog(panel, "ItemUp", "Upgrade your gear?", gmGo, "Accept", "AcceptTutorialItem", "Cancel", "CancelTutorialItem");
			gm.objViral1 = Dialog(panel, "Viral1", "A gift", gmGo, "Accept", "AcceptTutorialViral1", "Cancel", "DeactiveTutorialViral1");
			gm.objViral2 = Dialog(panel, "Viral2", "A gift", gmGo, "Accept", "AcceptTutorialViral2", "Cancel", "DeactiveTutorialViral2");
			gm.objViral3 = Dialog(panel, "Viral3", "Rate the game?", gmGo, "Accept", "AcceptTutorialViral3", "Cancel", "DeactiveTutorialViral3");
			gm.objViral4 = Dialog(panel, "Viral4", "A gift", gmGo, "Accept", "AcceptTutorialViral4", "Cancel", "DeactiveTutorialViral4");
			gm.objViral5 = Dialog(panel, "Viral5", "A gift", gmGo, "Accept", "AcceptTutorialViral5", "Cancel", "DeactiveTutorialViral5");
			gm.objShare = Dialog(panel, "Share", "Share", gmGo, "Facebook", "ShareFacebook", "Twitter", "ShareTwitter", "Cancel", "DeactiveShare");
			gm.objBuyPotion = Dialog(panel, "BuyPotion", "Buy a potion for 2 gems?", gmGo, "Accept", "AcceptBuyPotion", "Cancel", "CancelBuyPotion");
			gm.objGotoMenu = Dialog(panel, "GotoMenu", "Back to the main menu?", gmGo, "Yes", "GotoMainMenu", "No", "CancelMainMenu");
			gm.objRebirth = Dialog(panel, "Rebirth", "Rebirth?", gmGo, "Yes", "Rebirth", "No", "CancelRebirth");
			B.Label(gm.objRebirth, "Gem/Label", "0");
			gm.objMark = B.Go(panel, "Mark", false);
			B.Label(gm.objMark, "Label", "Mark");
			gm.objWarning = B.Go(panel, "Warning", false);
			B.Label(gm.objWarning, "Label", "WARNING");

			// The artifact reward popup: tapping it dismisses it.
			GameObject reward = gm.objArtifact = B.Go(panel, "ArtifactPopup");
			B.C<ArtifactManager>(reward);
			B.Anim(reward, true, "artifact");
			B.C<UITexture>(reward, "Texture");
			B.Button(panel, "ArtifactPopup", reward, "StopArtifact");
			reward.SetActive(false);

			GameObject clear = gm.objClearPanel = B.Go(panel, "ClearPanel", false);
			B.Label(clear, "Label", "STAGE CLEAR");
			B.C<UITexture>(B.Button(clear, "Button", gmGo, "NextStage", "Next Stage"));
			B.Button(clear, "ShareButton", gmGo, "ActiveShare", "Share");

			// End screens: each tap goes on (GameManager.OnClick) from the ending to the credits to the menu.
			GameObject ending = gm.objEnding = B.Button(panel, "Ending", gmGo, "OnClick");
			B.Anim(ending, false, "ending");
			gm.objBadEnding = B.Label(ending, "BadEnding", "The kingdom is lost").gameObject;
			B.Label(gm.objBadEnding, "Label");
			gm.objRealEnding = B.Label(ending, "RealEnding", "The princess is saved").gameObject;
			gm.objRealEnding.SetActive(false);
			ending.SetActive(false);
			gm.objCredit = B.Button(panel, "Credit", gmGo, "OnClick", "Credits");
			gm.objCredit.SetActive(false);
			GameObject result = gm.objResult = B.Button(panel, "Result", gmGo, "OnClick");
			foreach (string n in new[] { "Title", "Save Kingdom", "Clear Time", "Kill Monster", "Acquired Gold", "Max Kill", "Death" })
				B.Label(result, "Result/" + n, n);
			result.SetActive(false);

			// The angel crosses the sky on one of its four clips; touching it gives an artifact.
			GameObject angel = gm.objAngel = At(B.Go(panel, "Angel"), 0, 200);
			angel.transform.localScale = new Vector3(128, 128, 1);
			B.C<MeshRenderer>(angel);
			B.Anim(angel, false, "angel_pattern_1", "angel_pattern_2", "angel_pattern_3", "angel_pattern_4");
			B.Box(angel, 1, 1, false);
			B.C<AngelManager>(angel);
			angel.SetActive(false);

			// The princess of the good ending: her entrance clip ends in Jump, whose hearts hide themselves.
			GameObject princess = gm.objPrincess = At(B.Go(panel, "Princess"), 130, Ground);
			princess.transform.localScale = new Vector3(128, 128, 1);
			B.C<MeshRenderer>(princess);
			B.Anim(princess, true, "princess_enter", "princess_jump").clip.AddEvent(new AnimationEvent { time = 0.9f, functionName = "Jump" });
			GameObject heart = B.Go(princess, "Heart", false);
			B.C<HeartManager>(heart);
			B.Anim(heart, true, "heart").clip.AddEvent(new AnimationEvent { time = 0.9f, functionName = "DisableHeart" });
			B.C<PrincessManager>(princess).objHeart1 = heart;
			princess.SetActive(false);
		}

		static T At<T>(T c, float x, float y) where T : Component
		{
			c.transform.localPosition = new Vector3(x, y, 0);
			return c;
		}

		/// <summary>The boss button's binding with its argument: ClickCallBoss(0), the boss of the next stage.</summary>
		class CallNextBoss : MonoBehaviour
		{
			public GameManager target;
			void OnClick() { target.ClickCallBoss(0); }
		}

		static GameObject At(GameObject go, float x, float y)
		{
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>A trigger box of w × h local units, deep in z so that it meets boxes at the other depths
		/// the code puts things at (z 0 to -10).</summary>
		static void Box(GameObject go, float w, float h)
		{
			B.Box(go, w, h).size = new Vector3(w, h, 100);
		}

		static T Child<T>(GameObject parent, string name, float x, float y) where T : Component
		{
			return At(B.C<T>(parent, name), x, y);
		}

		/// <summary>Puts NGUI pixel units back under the 128 px hero, at the given height above it.</summary>
		static void Pixels(GameObject go, float y)
		{
			go.transform.localPosition = new Vector3(0, y, 0);
			go.transform.localScale = new Vector3(1 / 128f, 1 / 128f, 1);
		}

		/// <summary>A HUD button with its NGUI anchor and its pad ("Button") and keyboard ("Key") hints.</summary>
		static GameObject HudButton(GameObject ui, string name, GameObject target, string method, float x, float y)
		{
			GameObject b = At(B.Go(ui, name), x, y);
			B.Button(ui, name, target ?? b, method);
			B.C<UIAnchor>(b);
			B.Go(b, "Button");
			B.Go(b, "Key");
			return b;
		}

		/// <summary>A popup that starts hidden: a "Label" and buttons given as name, method pairs.</summary>
		static GameObject Dialog(GameObject parent, string name, string text, GameObject target, params string[] buttons)
		{
			GameObject d = B.Go(parent, name, false);
			B.Label(d, "Label", text);
			for (int i = 0; i + 1 < buttons.Length; i += 2)
				B.Button(d, buttons[i], target, buttons[i + 1], buttons[i]);
			return d;
		}

		/// <summary>An artifact icon in its own uniquely named container: tooltip on press, equip on tap.</summary>
		static UITexture ArtifactCell(GameObject panel, string name, GameObject manager)
		{
			GameObject t = B.Button(panel, name + "/Texture", manager, "ClickArtifact");
			B.C<ArtifactTooltip>(t);
			return B.C<UITexture>(t);
		}
	}
}

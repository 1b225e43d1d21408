/*
 * Picks the display language and its UI font, then applies that font, and for most languages fixed
 * label sizes, to the HUD and menu labels. It also resets and saves per-run result data and
 * artifact data. SetLanguage maps the device's system language, and LanguageChange steps through a
 * fixed cycle of twelve languages. Both write Localization.language and the shared pickupFont
 * field, then call LocalizeProceed, which reads pickupFont. Result and artifact values live in
 * GameManager fields and are stored through EncryptedPlayerPrefs under keys prefixed with
 * saveTempString, so whatever reads them back must use the same key names.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Xml.Serialization;

using AssetBundles;

public partial class GameManager : MonoBehaviour
{
	#region SetLanguage
	/// <summary>
	/// Maps the device language onto a Localization key and a font; any language not listed falls
	/// back to English with enFont. Portuguese, German, Spanish, Italian and English share enFont,
	/// Vietnamese and Turkish share commonFont, and both Chinese variants share chFont, so only
	/// Localization.language tells those groups apart.
	/// </summary>
	private void SetLanguage()
	{
		// The switch runs on the enum's string name, which lets each case also list a lowercase
		// label next to the capitalized enum name; string cases match only on exact,
		// case-sensitive text.
		switch(Application.systemLanguage.ToString())
		{
			// Korean : 한국어
			case "koreana" :
			case "Korean" :
				Localization.language = "Korean";
				pickupFont = krFont;
				LocalizeProceed();
				break;
			// Japanese : 일본어
			case "japanese" :
			case "Japanese" :
				Localization.language = "Japanese";
				pickupFont = jaFont;
				LocalizeProceed();
				break;
			// Traditional Chinese : 중국어
			case "tchinese" :
			case "ChineseTraditional" :
				Localization.language = "ChineseTraditional";
				pickupFont = chFont;
				LocalizeProceed();
				break;
			// Simplified Chinese : 중국어
			case "schinese" :
			case "ChineseSimplified" :
				Localization.language = "ChineseSimplified";
				pickupFont = chFont;
				LocalizeProceed();
				break;
			// Chinese : 중국어
			// 설정언어 선택하기 전에는 전부 Simplified Chinese를 사용하도록 한다.
			case "Chinese" :
				// Plain Chinese is settled by a saved preference: only the exact value
				// "Traditional" selects traditional script, while the empty default or any other
				// stored text gives simplified.
				string sChineseFont = EncryptedPlayerPrefs.GetString("ChineseFont", string.Empty);
				if(sChineseFont == "Traditional")
				{
					Localization.language = "ChineseTraditional";
					pickupFont = chFont;
					LocalizeProceed();
				}
				else
				{
					Localization.language = "ChineseSimplified";
					pickupFont = chFont;
					LocalizeProceed();
				}
				break;
			// Portuguese : 포르투갈어
			case "portuguese" :
			case "Portuguese" :
				Localization.language = "Portuguese";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// German : 독일어
			case "german" :
			case "German" :
				Localization.language = "German";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// Russia : 러시아어
			case "russian" :
			case "Russian" :
				Localization.language = "Russian";
				pickupFont = ruFont;
				LocalizeProceed();
				break;
			// Vietnameses : 베트남어
			case "vietnamese" :
			case "Vietnamese" :
				Localization.language = "Vietnamese";
				pickupFont = commonFont;
				LocalizeProceed();
				break;
			// Spanish : 스페인어
			case "spanish" :
			case "Spanish" :
				Localization.language = "Spanish";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// Italian : 이탈리아어
			case "italian" :
			case "Italian" :
				Localization.language = "Italian";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// Turkish : 터키어
			case "turkish" :
			case "Turkish" :
				Localization.language = "Turkish";
				pickupFont = commonFont;
				LocalizeProceed();
				break;
			// 다른 언어는 모두 영어
			default :
				Localization.language = "English";
				pickupFont = enFont;
				LocalizeProceed();
				break;
		}
	}

	/// <summary>
	/// Moves numLang to the next of twelve slots and applies that language, wrapping past 11 back
	/// to 0; for example numLang 11 becomes 12, is reset to 0 and selects Korean. The slot order is
	/// fixed by the cases below and SetLanguage in this file never writes numLang, so the first
	/// call steps from whatever value numLang already holds.
	/// </summary>
	private void LanguageChange()
	{
		numLang++;
		
		// Only values 0 to 11 have a case below; a numLang outside that range after the increment
		// matches no case, so language and font stay unchanged while UpdateProgress still runs.
		if(numLang > 11)
		{
			numLang = 0;
		}	
			
		switch(numLang)
		{
			// 한국어
			case 0 :
				Localization.language = "Korean";
				pickupFont = krFont;
				LocalizeProceed();
				break;
			// 일본어
			case 1 :
				Localization.language = "Japanese";
				pickupFont = jaFont;
				LocalizeProceed();
				break;
			// 중국어
			case 2 :
				Localization.language = "ChineseTraditional";
				pickupFont = chFont;
				LocalizeProceed();
				break;
			case 3 :
				Localization.language = "ChineseSimplified";
				pickupFont = chFont;
				LocalizeProceed();
				break;
			// 포르투칼어
			case 4 :
				Localization.language = "Portuguese";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// 독일어
			case 5 :
				Localization.language = "German";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// 러시아어
			case 6 :
				Localization.language = "Russian";
				pickupFont = ruFont;
				LocalizeProceed();
				break;
			// 베트남
			case 7 :
				Localization.language = "Vietnamese";
				pickupFont = commonFont;
				LocalizeProceed();
				break;
			// 스페인어
			case 8 :
				Localization.language = "Spanish";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// 이태리
			case 9 :
				Localization.language = "Italian";
				pickupFont = enFont;
				LocalizeProceed();
				break;
			// 터키
			case 10 :
				Localization.language = "Turkish";
				pickupFont = commonFont;
				LocalizeProceed();
				break;
			// 영어
			case 11 :
				Localization.language = "English";
				pickupFont = enFont;
				LocalizeProceed();
				break;
		}

		UpdateProgress(false);		// 클리어 정보 강제로 다시 갱신 해주자.
	}

	/// <summary>
	/// Pushes pickupFont onto every listed label, so the caller must set pickupFont first, as both
	/// methods above do. Most labels are reached by walking fixed child names with Transform.Find;
	/// a renamed or missing child makes Find return null, the following GetComponent call throws,
	/// and every assignment after it is skipped. The method runs again on each language change, so
	/// every step here must give the same result when repeated.
	/// </summary>
	private void LocalizeProceed()
	{
		// 폰트 사이즈를 랭귀지에 따라 조절해 주자.
		labelHp.trueTypeFont = pickupFont;
		labelMp.trueTypeFont = pickupFont;
		// Sizes are written only for languages other than "English"; the English path leaves every
		// size as it is, so switching to English after another language keeps the sizes that
		// language set.
		if(Localization.language != "English")
		{
			// These numbers apply to every non-English language alike: HP and MP labels 30, shop
			// and boss 40, tooltip 35, artifact 30, and tutorial labels 35.
			labelHp.fontSize = 30;
			labelMp.fontSize = 30;

			labelShop.fontSize = 40;
			labelBoss.fontSize = 40;
			
			labelTooltip.fontSize = 35;
			
			labelArtifact.fontSize = 30;
			
			// Transform.Find also returns inactive children, so these tutorial labels are found
			// even while the tutorial is hidden, as long as the six named children exist under
			// objTutorial.
			objTutorial.transform.Find("Move").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.Find("Potion").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.Find("Shop").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.Find("Skill").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.Find("Key").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
			objTutorial.transform.Find("Record").Find("Label").gameObject.GetComponent<UILabel>().fontSize = 35;
		}
			

		// 동적 사이즈 조절 필요 UI
		labelArtifact.trueTypeFont = pickupFont;
		
		// GameObject.Find searches only active objects, so the Artifact object must be active when
		// this runs, or objArtifact is null and the next line throws.
		GameObject objArtifact = GameObject.Find("Artifact");
		// The three icons are placed from the label's printed width. With a width of 120, icon 1
		// moves to x 140, and icons 2 and 3 follow 80 units apart at 220 and 300. Only x changes,
		// so all three take icon 1's current y and z.
		Vector2 vecLabelArtifact = objArtifact.transform.Find("Label").GetComponent<UILabel>().printedSize;
		Vector3 vecObjArtifact = objArtifact.transform.Find("1").transform.localPosition;
		// The label's font and the non-English sizes are assigned above this measurement, so the
		// width read here reflects this call's settings for those labels.
		vecObjArtifact.x = vecLabelArtifact.x + 20f;
		objArtifact.transform.Find("1").transform.localPosition = vecObjArtifact;
		vecObjArtifact.x = vecObjArtifact.x + 80f;
		objArtifact.transform.Find("2").transform.localPosition = vecObjArtifact;
		vecObjArtifact.x = vecObjArtifact.x + 80f;
		objArtifact.transform.Find("3").transform.localPosition = vecObjArtifact;

		labelShop.trueTypeFont = pickupFont;
		labelBoss.trueTypeFont = pickupFont;
		labelCharacter.trueTypeFont = pickupFont;
		labelItem.trueTypeFont = pickupFont;
		labelMonster.trueTypeFont = pickupFont;
		labelPotion.trueTypeFont = pickupFont;
		
		labelTooltip.trueTypeFont = pickupFont;
		
		labelArmor.trueTypeFont = pickupFont;
		labelHelmet.trueTypeFont = pickupFont;
		labelPatns.trueTypeFont = pickupFont;
		// In endless mode this label's localization key is swapped; nothing in this method sets it
		// back, so the swapped key stays until other code changes it.
		if(isEndlessMode)
		{
			labelPatns.gameObject.GetComponent<UILocalize>().key = "glovesLabel";// in English it appear as gloves and not as pants
		}	
		labelShield.trueTypeFont = pickupFont;
		labelWeapon.trueTypeFont = pickupFont;
		labelShoes.trueTypeFont = pickupFont;

		labelStr.trueTypeFont = pickupFont;
		labelDex.trueTypeFont = pickupFont;
		labelInt.trueTypeFont = pickupFont;
		labelEnd.trueTypeFont = pickupFont;

		labelHPPotion.trueTypeFont = pickupFont;
		labelManaPotion.trueTypeFont = pickupFont;

		objItemPanel.transform.Find("UpgradeItemLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.Find("AddOptionLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.Find("BuyButton").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemPanel.transform.Find("EnchantButton").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objPotionPanel.transform.Find("hpLabel").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPotionPanel.transform.Find("manaLabel").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objCharPanel.transform.Find("strLabel").transform.Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.Find("intLabel").transform.Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.Find("hpLabel").transform.Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharPanel.transform.Find("dexLabel").transform.Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 유료 상점
		objGemPanel.transform.Find("Inapp1").Find("Gem").Find("Bonus").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		// Each of the five in-app entries repeats the same Gem/Bonus and Button/Label layout, so
		// adding an entry means adding both of its paths here.
		objGemPanel.transform.Find("Inapp1").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGemPanel.transform.Find("Inapp2").Find("Gem").Find("Bonus").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGemPanel.transform.Find("Inapp2").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGemPanel.transform.Find("Inapp3").Find("Gem").Find("Bonus").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGemPanel.transform.Find("Inapp3").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGemPanel.transform.Find("Inapp4").Find("Gem").Find("Bonus").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGemPanel.transform.Find("Inapp4").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objGemPanel.transform.Find("Inapp5").Find("Gem").Find("Bonus").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGemPanel.transform.Find("Inapp5").Find("Button").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGemPanel.transform.Find("Ment").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		// The Ment label gets its font first and is then hidden when isAdmob is false; nothing
		// here re-enables it, so a later call with isAdmob true leaves it hidden.
		if(!isAdmob)
		{
			objGemPanel.transform.Find("Ment").gameObject.SetActive(false);				// 광고 UI가 없을 때 Off
		}

		// 엔딩
		objBadEnding.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBadEnding.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objRealEnding.GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 결과창
		GameObject objResultResult = objResult.transform.Find("Result").gameObject;
		// The results window's labels sit under objResult's Result child, looked up once above and
		// reused for all seven; some child names contain spaces and must match exactly.
		objResultResult.transform.Find("Title").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Save Kingdom").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Clear Time").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Kill Monster").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Acquired Gold").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Max Kill").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objResultResult.transform.Find("Death").GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 튜토리얼
		objTutorial.transform.Find("Move").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Move").Find("Accept").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Potion").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Shop").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Skill").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Key").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTutorial.transform.Find("Record").Find("Label").gameObject.GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 메시지창
		objMainUI.transform.Find("GameOver").Find("MainMenuButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.Find("GameOver").Find("RetryButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.Find("GameOver").Find("ShopButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objMainUI.transform.Find("BreakTime").Find("MainMenuButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.Find("BreakTime").Find("ShopButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.Find("BreakTime").Find("KeeponButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objMainUI.transform.Find("SpeedPanel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objMainUI.transform.Find("AutoButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objGotoMenu.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGotoMenu.transform.Find("Yes").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objGotoMenu.transform.Find("No").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objGoButton.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("ResumeButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("ArtifactButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("OptionButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objPause.transform.Find("QuitButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objShop.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objShop.transform.Find("CloseButtonNoPad").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objShop.transform.Find("FreeGems1").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;		
		objShop.transform.Find("FreeGems2").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;		

		objCharacterUp.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterUp.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objCharacterUp.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objItemUp.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemUp.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objItemUp.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipAbility.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAbility.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipPotion.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipPotion.transform.Find("Yes").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipPotion.transform.Find("No").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipAngel.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAngel.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipAir.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipAir.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipChest.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipChest.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipTooltip.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objTipShop.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipShop.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipDeco.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipDeco.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipCharge.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipCharge.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objTipSpecial.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objTipSpecial.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		// All five viral dialogs share the same Label, Accept and Cancel children, so a layout
		// change to one must be mirrored in the paths for the others.
		objViral1.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral1.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral1.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral2.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral3.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral4.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral5.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral5.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objViral5.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objShare.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont; 
		objShare.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		objBuyPotion.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBuyPotion.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objBuyPotion.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objOptionWindow.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("labelWeather").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("labelMusic").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("labelSound").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("labelVibrate").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("labelButton").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objOptionWindow.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 도우미 메시지
		CharacterManager.Instance.objCharacterDialogue.transform.Find("text").GetComponent<UILabel>().trueTypeFont = pickupFont;

		//유물
		objArtifactPanel.transform.Find("Title").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objArtifactPanel.transform.Find("Ment").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objArtifactPanel.transform.Find("InfoButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objArtifactPanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		// 유물 획득 표시
		objMark.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		
		objGameover.transform.Find("Rebirth").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objRebirth.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objRebirth.transform.Find("Yes").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objRebirth.transform.Find("No").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
		objRebirth.transform.Find("Gem").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

		// 제일 코너에 있는 스피드 클리어 체크
		labelProgress.trueTypeFont = pickupFont;
		// The speed-clear marker turns on for one specific application identifier, or when
		// IsClearedStage returns true. This method only ever activates it, so once shown it is
		// never hidden here.
		if(Application.identifier == "com.dravitix.bka" || IsClearedStage())
		{
			objSpeedCheck.SetActive(true);
		}
	}
	#endregion
	
	#region Result, Des, & Artifact 초기화

	/// <summary>
	/// Zeroes the per-run counters held in resultData in memory only; saveKingdom, which
	/// SaveResultData also writes, is not touched here.
	/// </summary>
	private void InitResultData()
	{
		resultData.deathCount = 0;
		resultData.goldAmount = 0;
		resultData.maxKill = 0;
		resultData.killTotal = 0;
		resultData.playTime = 0;
	}

	/// <summary>
	/// Sets each artifact-driven bonus rate and chance in artifactAbility back to zero. Only the
	/// in-memory fields change, and nothing is written to storage.
	/// </summary>
	private void InitArtifactAbility()
	{
		artifactAbility.chanceHPPotionRecover = 0;
		artifactAbility.criticalRate = 0;
		artifactAbility.meleeAttackRate = 0;
		artifactAbility.skillAttackRate = 0;
		artifactAbility.defenceRate = 0;
		artifactAbility.hpMaxRate = 0;
		artifactAbility.getGoldRate = 0;
		artifactAbility.kockbackRate = 0;
		artifactAbility.manaRecoverRate = 0;
		artifactAbility.manaMaxRate = 0;
		artifactAbility.chanceManaRecover = 0;
		artifactAbility.rateManaRecover = 0;
		artifactAbility.chanceDropGem = 0;
		artifactAbility.chanceProtect = 0;
		artifactAbility.chanceAirSkill = 0;
		artifactAbility.chanceAddSkill = 0;
		artifactAbility.numAddSkill = 0;
		artifactAbility.chanceHPRecover = 0;
		artifactAbility.rateHPRecover = 0;
		artifactAbility.chanceManaPotionRecover = 0;
		artifactAbility.chanceCriticalKnockback = 0;
		artifactAbility.rateTreasureReward = 0;
		artifactAbility.chanceExplosion =0;
	}
	
	/// <summary>
	/// Puts every artifact level field back to 0 in memory only; the levels stored in
	/// EncryptedPlayerPrefs keep their values.
	/// </summary>
	private void InitArtifactLevel()
	{
		artifactLevel.SkullRingLevel = 0;
		artifactLevel.HeartStoneLevel = 0;
		artifactLevel.RingStrengthLevel = 0;
		artifactLevel.MagicBookLevel = 0;
		artifactLevel.NecklaceDefenceLevel = 0;
		artifactLevel.MushroomLifeLevel = 0;
		artifactLevel.EyeTreaureLevel = 0;
		artifactLevel.SkullAccessoryLevel = 0;
		artifactLevel.ManaMarbleLevel = 0;
		artifactLevel.MushroomManaLevel = 0;
		artifactLevel.NecklaceManaLevel = 0;
		artifactLevel.NecklaceTreasureLevel = 0;
		artifactLevel.JewelProtectectionLevel = 0;
		artifactLevel.SpellBookRecluseLevel = 0;
		artifactLevel.SpellBookDestroyerLevel = 0;
		artifactLevel.RingHealthLevel = 0;
		artifactLevel.RingManaLevel = 0;
		artifactLevel.FeatherGriffonLevel = 0;
		artifactLevel.CandlestickLuckLevel = 0;
		artifactLevel.LampMagicLevel = 0;
	}
	
	/// <summary>
	/// Grants every artifact at level 10 by writing straight to storage, then calls
	/// LoadArtifactLevel so the in-memory levels pick up the new values. The writes must come
	/// before the load, or the load would read the old values. Key names keep their spellings as
	/// written, such as EyeTreaure and JewelProtectection, and must match the names used when the
	/// levels are read back.
	/// </summary>
	public void InitArtifactLevel_Cheat()
	{
		// The artifact string is replaced with all '1' characters, kept in the field and saved
		// under the same saveTempString prefix as the levels.
		artifact = "11111111111111111111";
		EncryptedPlayerPrefs.SetString(saveTempString + "artifact", artifact);
		
		EncryptedPlayerPrefs.SetInt(saveTempString + "SkullRingLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "HeartStoneLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "RingStrengthLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "MagicBookLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceDefenceLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "MushroomLifeLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "EyeTreaureLevel", 10);
		
		EncryptedPlayerPrefs.SetInt(saveTempString + "SkullAccessoryLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "ManaMarbleLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "MushroomManaLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceManaLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceTreasureLevel", 10);
		
		EncryptedPlayerPrefs.SetInt(saveTempString + "JewelProtectectionLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "SpellBookRecluseLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "SpellBookDestroyerLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "RingHealthLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "RingManaLevel", 10);
		
		EncryptedPlayerPrefs.SetInt(saveTempString + "FeatherGriffonLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "CandlestickLuckLevel", 10);
		EncryptedPlayerPrefs.SetInt(saveTempString + "LampMagicLevel", 10);

		LoadArtifactLevel();
	}
	
	/// <summary>
	/// Saves the current run's result fields under saveTempString-prefixed keys, each with the
	/// setter that matches its type: goldAmount uses SetLong and playTime uses SetFloat, while the
	/// counters use SetInt. saveKingdom is saved here although InitResultData does not reset it, so
	/// it carries whatever value it last held.
	/// </summary>
	private void SaveResultData()
	{
		EncryptedPlayerPrefs.SetInt(saveTempString + "deathCount", resultData.deathCount);
		EncryptedPlayerPrefs.SetLong(saveTempString + "goldAmount", resultData.goldAmount);
		EncryptedPlayerPrefs.SetInt(saveTempString + "maxKill", resultData.maxKill);
		EncryptedPlayerPrefs.SetInt(saveTempString + "killTotal", resultData.killTotal);
		EncryptedPlayerPrefs.SetInt(saveTempString + "saveKingdom", resultData.saveKingdom);
		EncryptedPlayerPrefs.SetFloat(saveTempString + "playTime", resultData.playTime);
	}
	#endregion
}

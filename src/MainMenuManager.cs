/*
 * Runs the title screen of a Unity game built on NGUI widgets. It picks a UI language and font,
 * shows three save slots and lets the player create, continue or delete a character in a slot,
 * then choose one of twelve stages before MainScene is loaded. The fields posSlot, posCharacter
 * and posStage hold the current selection and are shared by the button handlers, the keyboard
 * handling in Update and the arrow-key helpers. Save data goes through EncryptedPlayerPrefs under
 * keys prefixed "Slot" plus the slot index. A typical path is ClickStart, a slot choice, a
 * character choice for an empty slot, ActiveSelectMap and PlayStage. It then ends in NewGame or
 * ContinueGame, which store the slot, stage string and stage index before the asynchronous scene
 * load.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MainMenuManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and returned by the static Instance property, so whichever MainMenuManager ran
    /// Awake last is the one other classes reach.
    /// </summary>
    static MainMenuManager instance;

    public UILabel labelTitle;

    public GameObject objMap1;
    public GameObject objMap2;
    public GameObject objDialogNew;
    public GameObject objDialogExit;
    public GameObject objDialogSaveCloud;
    public GameObject objDialogSelectFont;
    public GameObject objCredit;
    public GameObject objMenu;
    public GameObject objPrologue;
    public GameObject objOptionWindow;
    public GameObject objOptionPanel;

    public GameObject objCloudPanel;
    public GameObject objCloudIcon;

    public GameObject objCharacterPanel;


    public GameObject objProgressPanel;

    public UILabel labelTooltip;
    public UILabel labelErrorLock;
    public UILabel labelErrorEndless;
    public UILabel labelErrorCheat;
    public UILabel labelMessage;

    /// <summary>
    /// Working state for the title colour drift in FixedUpdate: lerpedColor moves from originColor
    /// toward targetColor as colorOffset grows from 0 by 0.01 per fixed step.
    /// </summary>
    Color32 lerpedColor;
    Color32 originColor;
    Color32 targetColor;
    float colorOffset;

    /// <summary>
    /// gameState is written to the current slot by SaveGameState; the value "continue" marks a slot
    /// that holds a character, and "new" marks an empty one.
    /// </summary>
    public string gameState = "new";
    /// <summary>
    /// gameMode is stored under a single "GameMode" key shared by all slots, not per slot;
    /// StoryNewGame and EndlessNewGame copy the old value into prevGameMode before changing it.
    /// </summary>
    public string gameMode = "Story";
    public string prevGameMode;
    /// <summary>
    /// One state string per slot, indexed by posSlot (0 to 2). It is filled by LoadGameState, which
    /// falls back to "new" when a slot has no stored value.
    /// </summary>
    public string[] stateSlot = new string[3];

    public UILabel gameStateLabel;

    Texture mapTexture;

    public Font krFont;
    public Font enFont;
    public Font jaFont;
    public Font chFont;
    public Font ruFont;
    public Font commonFont;
    public Font pickupFont;
    public Font unicodeFont;

    public UILabel labelEquip;
    public UILabel labelPrologue;
    public UILabel labelTouch;

    public GameObject exitGame;
    public GameObject newGame;

    public GameObject objModePanel;
    public GameObject objGooglePanel;

    /// <summary>
    /// When ticked in the Inspector, Awake deletes every PlayerPrefs entry on each launch before
    /// anything is read.
    /// </summary>
    public bool bInit;

    /// <summary>
    /// highscore is only changed through SetHighscore, which also stores an XOR-masked copy in
    /// highscoreCheckSum; GetHighscore recomputes the mask and compares the two values before
    /// returning the score.
    /// </summary>
    int highscore;
    int highscoreCheckSum;

    int clickType;

    /// <summary>
    /// Decides whether banner and interstitial ad calls are made. Awake sets it from the package
    /// identifier and from the stored RemoveAds flag.
    /// </summary>
    public bool isAdmob;


    public GameObject objSlotPanel;
    public GameObject objSlotMenuPanel;
    public GameObject objPlayMenu;
    public GameObject objDeleteMenu;

    public GameObject objMapPanel;



    /// <summary>
    /// These two colours both highlight widgets and record a choice. Update compares a dialog's Yes
    /// sprite colour with activeColor to decide whether Return accepts, so changing how
    /// highlighting is done also changes what Return does.
    /// </summary>
    Color activeColor = new Color32(102, 201, 253, 255);
    Color disableColor = new Color32(218, 218, 218, 255);

    public GameObject objKnight;
    public GameObject objSorceress;

    public GameObject objSlot1;
    public GameObject objSlot2;
    public GameObject objSlot3;

    /// <summary>
    /// Selection indexes: posSlot runs from 0 to 2, posCharacter from 0 to 1 (0 is the knight) and
    /// posStage from 0 to 11, laid out as three rows of four stages.
    /// </summary>
    public int posSlot;
    public int posCharacter;
    public int posStage;

    /// <summary>
    /// One character per stage, '1' unlocked and '0' locked. The default unlocks only stage 1, and
    /// LoadStateStage reloads it from the current slot.
    /// </summary>
    string stateStage = "100000000000";

    public TextAsset itemDB;

    /// <summary>
    /// Built by LoadItemData from the itemDB CSV; FindItemTexture searches it by id.
    /// </summary>
    public ITEM[] itemArray;

    bool padFlag;

    public enum Dpad { None, Right, Left, Up, Down };

    Dpad control = Dpad.None;

    bool flagX = true;
    bool flagY = true;

    void Awake()
    {

        // Assigned first so later code reaches this component through the Instance property.
        instance = this;

        // The key list is set before the first EncryptedPlayerPrefs call below; every read and
        // write of EncryptedPlayerPrefs in this class comes after this point.
        EncryptedPlayerPrefs.keys = new string[5] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };

        // Runs before any read in this method, so with bInit set every value read afterward comes
        // back as its default.
        if (bInit)
        {
            PlayerPrefs.DeleteAll();
        }

        // Ads are off for one package identifier and on for any other. A stored RemoveAds value of
        // 1 then switches them off whatever the identifier is.
        if (Application.identifier == "com.dravitix.bka")
        {
            isAdmob = false;
        }
        else
        {
            isAdmob = true;
        }

        int removeAdsFlag = EncryptedPlayerPrefs.GetInt("RemoveAds", 0);

        if (removeAdsFlag == 1)
        {
            isAdmob = false;
        }

        // The item table has to exist before any slot panel is filled, because LoadSlotInfo
        // resolves weapon and shield textures through FindItemTexture. A non-numeric cell in a
        // numeric column makes int.Parse throw and stops Awake at this point.
        LoadItemData(CSVReader.SplitCsvGrid(itemDB.text));

        SetUIforJoyPad();
    }

    void Start()
    {

        // The origin and target colours are random, and the title starts at the target.
        // FixedUpdate therefore begins its first fade from a different random colour toward that
        // target.
        originColor = new Color32(GetRandColor(), GetRandColor(), GetRandColor(), 255);
        targetColor = new Color32(GetRandColor(), GetRandColor(), GetRandColor(), 255);
        labelTitle.color = targetColor;

        // Slot states must be loaded here so that the first Return or slot click can tell an empty
        // slot from an occupied one.
        LoadMap();

        LoadGameState();

        SetLanguage();

        // Reads the score key for whatever posSlot holds at startup; this key has no stage number
        // in it, unlike the per-stage keys read in UpdateStageHighscore.
        UpdateHighscore();

        OptionManager.Instance.LoadOption();

        SoundManager.Instance.ApplySFXOption();

        SoundManager.Instance.PlayBGM("sfx_bgm_title", 0.35f);

        // The banner call passes false here and in the handlers that return to the main menu
        // (CancelSlot, CloseOption, CancelSelectMap); ClickStart and OpenOption pass true.
        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", false);
        }

    }

    void Update()
    {

        // Escape closes the topmost open layer, tested in this fixed order, so when two panels are
        // open the one earlier in the chain is closed first. The prologue case starts the game
        // instead of closing it. Only when none of the listed panels is open does Escape open the
        // exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (objPrologue.activeSelf)
            {
                NewGame();
            }
            else if (objMapPanel.activeSelf)
            {
                CancelSelectMap();
            }
            else if (objDialogNew.activeSelf)
            {
                CancelNewGame();
            }
            else if (objCharacterPanel.activeSelf)
            {
                objCharacterPanel.SetActive(false);
            }
            else if (objSlotMenuPanel.activeSelf)
            {
                CancelSlotCharacterMenu();
            }
            else if (objSlotPanel.activeSelf)
            {
                CancelSlot();
            }
            else if (objDialogExit.activeSelf)
            {
                CancelExit();
            }
            else if (objCredit.activeSelf)
            {
                CloseCredit();
            }
            else if (objOptionPanel.activeSelf)
            {
                CloseOption();
            }
            else if (objModePanel.activeSelf)
            {
                objModePanel.SetActive(false);
            }
            else if (objGooglePanel.activeSelf)
            {
                objGooglePanel.SetActive(false);
            }
            else if (objCloudPanel.activeSelf)
            {
                objCloudPanel.SetActive(false);
            }
            else
            {
                objDialogExit.SetActive(true);
            }
        }

        // Return confirms the current selection. The branch order matters: the map panel is tested
        // before the dialogs, and the slot grid only reacts while its Play/Delete sub-menu is
        // closed.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (objPrologue.activeSelf)
            {
                NewGame();
            }
            else if (objMapPanel.activeSelf)
            {
                PlayStage();
            }
            else if (objDialogExit.activeSelf)
            {
                // The choice is read back from the Yes sprite's colour. ChangeLeftMenu paints Yes
                // with activeColor and ChangeRightMenu paints No, so whatever sprite colour is
                // current when Return is pressed decides the action.
                if (objDialogExit.transform.Find("Yes").GetComponent<UISprite>().color == activeColor)
                {
                    AcceptExit();
                }
                else
                {
                    CancelExit();
                }
            }
            else if (objDialogNew.activeSelf)
            {
                // The New dialog works as the delete confirmation here: Yes wipes the current slot
                // through DeleteCharacter.
                if (objDialogNew.transform.Find("Yes").GetComponent<UISprite>().color == activeColor)
                {
                    DeleteCharacter();
                }
                else
                {
                    CancelNewGame();
                }
            }
            else if (objPrologue.activeSelf)
            {
                NewGame();
            }
            else if (objCharacterPanel.activeSelf)
            {
                Debug.Log("objCharacterPanel.activeSelf");
                // posCharacter is reset to 0 when the character panel opens and is kept between 0
                // and 1 by the left and right helpers, so any value other than 0 means the
                // sorcerer.
                if (posCharacter == 0)
                {
                    SelectKnight();
                }
                else
                {
                    SelectSorcerer();
                }
            }
            else if (objSlotPanel.activeSelf && objSlotMenuPanel.activeSelf == false)
            {
                // Follows the same rule as SelectedSlot1 to SelectedSlot3: an occupied slot opens
                // the Play/Delete sub-menu, and an empty one goes straight to character selection.
                if (stateSlot[posSlot] == "continue")
                {
                    ActiveSlotCharacterMenu();
                }
                else
                {
                    ActiveSelectCharacter();
                }
            }
            else if (objSlotMenuPanel.activeSelf)
            {
                // Which child is active records the choice. ChangeUpMenu turns on objPlayMenu and
                // ChangeDownMenu turns on objDeleteMenu.
                if (objPlayMenu.activeSelf)
                {
                    ActiveSelectMap();
                }
                else
                {
                    ActiveDeleteConfirm();
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Color32.Lerp clamps its factor to 0..1, so after about 100 fixed steps the factor
        // reaches 1 and the result equals targetColor. At the default fixed step of 0.02 s that is
        // about two seconds per fade. For example, with origin red 0 and target red 200, the red
        // channel is 100 at offset 0.5.
        lerpedColor = Color32.Lerp(originColor, targetColor, colorOffset);
        colorOffset += 0.01f;
        labelTitle.color = lerpedColor;

        // When the colours match, the finished colour becomes the new origin and a fresh random
        // target is drawn. A match can also happen early if every channel of origin and target is
        // already equal.
        if (IsSameColor(lerpedColor, targetColor))
        {
            colorOffset = 0f;
            originColor = lerpedColor;
            targetColor = new Color32(GetRandColor(), GetRandColor(), GetRandColor(), 255);
        }
    }

    public static MainMenuManager Instance
    {
        get { return instance; }
    }

    private void SetLanguage()
    {
        // The key is the SystemLanguage enum name. Each matched case sets the NGUI language and a
        // font, then applies that font through LocalizeProceed; any language not listed falls to
        // English with enFont.
        switch (Application.systemLanguage.ToString())
        {
            case "koreana":
            case "Korean":
                Localization.language = "Korean";
                pickupFont = krFont;
                LocalizeProceed();
                break;
            case "japanese":
            case "Japanese":
                Localization.language = "Japanese";
                pickupFont = jaFont;
                LocalizeProceed();
                break;
            case "tchinese":
            case "ChineseTraditional":
                Localization.language = "ChineseTraditional";
                pickupFont = chFont;
                LocalizeProceed();
                break;
            case "schinese":
            case "ChineseSimplified":
                Localization.language = "ChineseSimplified";
                pickupFont = chFont;
                LocalizeProceed();
                break;
            case "Chinese":
                // Plain "Chinese" does not say which script to use, so the stored choice decides.
                // An empty value opens the font dialog without applying any font, which blocks the
                // menu through CanUseMenu until a choice is made. A stored "Simplified" or
                // "Traditional" value reapplies that choice, and any other stored value applies
                // nothing.
                string chineseFont = EncryptedPlayerPrefs.GetString("ChineseFont", string.Empty);

                if (chineseFont == string.Empty)
                {
                    objDialogSelectFont.SetActive(true);
                }
                else if (chineseFont == "Simplified")
                {
                    SelectSimplified();
                }
                else if (chineseFont == "Traditional")
                {
                    SelectTraditional();
                }
                break;
            case "portuguese":
            case "Portuguese":
                Localization.language = "Portuguese";
                pickupFont = enFont;
                LocalizeProceed();
                break;
            case "german":
            case "German":
                Localization.language = "German";
                pickupFont = enFont;
                LocalizeProceed();
                break;
            case "russian":
            case "Russian":
                Localization.language = "Russian";
                pickupFont = ruFont;
                LocalizeProceed();
                break;
            case "vietnamese":
            case "Vietnamese":
                Localization.language = "Vietnamese";
                pickupFont = commonFont;
                LocalizeProceed();
                break;
            case "spanish":
            case "Spanish":
                Localization.language = "Spanish";
                pickupFont = enFont;
                LocalizeProceed();
                break;
            case "italian":
            case "Italian":
                Localization.language = "Italian";
                pickupFont = enFont;
                LocalizeProceed();
                break;
            case "turkish":
            case "Turkish":
                Localization.language = "Turkish";
                pickupFont = commonFont;
                LocalizeProceed();
                break;
            default:
                Localization.language = "English";
                pickupFont = enFont;
                LocalizeProceed();
                break;
        }
    }

    private void LocalizeProceed()
    {
        // GameObject.Find only returns active objects, so these top-level labels must be active
        // when this runs; a name that is not found throws NullReferenceException here. The
        // transform.Find calls below search only direct children but include inactive ones, so
        // panels that start hidden are reached through their serialized roots.
        GameObject.Find("Title").GetComponent<UILabel>().trueTypeFont = pickupFont;
        GameObject.Find("NewGame").GetComponent<UILabel>().trueTypeFont = pickupFont;
        GameObject.Find("Credit").GetComponent<UILabel>().trueTypeFont = pickupFont;
        GameObject.Find("MoreGames").GetComponent<UILabel>().trueTypeFont = pickupFont;
		GameObject.Find("MyOasisBanner").transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objModePanel.transform.Find("StoryMode").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objModePanel.transform.Find("EndlessMode").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objModePanel.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objModePanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objCharacterPanel.transform.Find("SelectLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objCharacterPanel.transform.Find("Knight").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objCharacterPanel.transform.Find("Sorceress").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objCharacterPanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        labelTooltip.trueTypeFont = pickupFont;
        // The tooltip size is fixed at 35 for every language.
        labelTooltip.fontSize = 35;
        labelEquip.trueTypeFont = pickupFont;
        labelPrologue.trueTypeFont = pickupFont;
        labelTouch.trueTypeFont = pickupFont;
        labelErrorLock.trueTypeFont = pickupFont;
        labelErrorEndless.trueTypeFont = pickupFont;

        exitGame.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        exitGame.transform.Find("Yes").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        exitGame.transform.Find("No").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        newGame.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        newGame.transform.Find("Yes").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        newGame.transform.Find("No").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objDialogSaveCloud.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objDialogSaveCloud.transform.Find("Accept").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objDialogSaveCloud.transform.Find("Cancel").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objOptionWindow.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("labelWeather").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("labelMusic").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("labelSound").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("labelButton").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("labelVibrate").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objOptionWindow.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objGooglePanel.transform.Find("Ranking").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objGooglePanel.transform.Find("Achievement").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objGooglePanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objCloudPanel.transform.Find("Save").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objCloudPanel.transform.Find("Load").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objCloudPanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objMenu.transform.Find("Cloud").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objMenu.transform.Find("Option").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objMenu.transform.Find("Nanoo").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objMenu.transform.Find("Share").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        // Each slot has the same child layout, and both close buttons of the slot sub-menu get the
        // font, because SetUIforJoyPad may show either one.
        objSlot1.transform.Find("Character").Find("ClassLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot2.transform.Find("Character").Find("ClassLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot3.transform.Find("Character").Find("ClassLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objSlot1.transform.Find("Info").Find("Gold").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot1.transform.Find("Info").Find("Gem").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot1.transform.Find("Info").Find("Key").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot1.transform.Find("Info").Find("Artifact").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot1.transform.Find("Info").Find("Rebirth").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objSlot2.transform.Find("Info").Find("Gold").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot2.transform.Find("Info").Find("Gem").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot2.transform.Find("Info").Find("Key").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot2.transform.Find("Info").Find("Artifact").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot2.transform.Find("Info").Find("Rebirth").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objSlot3.transform.Find("Info").Find("Gold").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot3.transform.Find("Info").Find("Gem").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot3.transform.Find("Info").Find("Key").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot3.transform.Find("Info").Find("Artifact").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlot3.transform.Find("Info").Find("Rebirth").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objSlotMenuPanel.transform.Find("PlayLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlotMenuPanel.transform.Find("DeleteLabel").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlotMenuPanel.transform.Find("CloseButton").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;
        objSlotMenuPanel.transform.Find("CloseButtonNoPad").Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

        objMapPanel.transform.Find("Label").GetComponent<UILabel>().trueTypeFont = pickupFont;

    }

    /// <summary>
    /// Only the RGB channels are compared; alpha is ignored, and every colour built in this class
    /// has alpha 255 anyway.
    /// </summary>
    private bool IsSameColor(Color32 a, Color32 b)
    {
        if (a.r == b.r && a.g == b.g && a.b == b.b)
        {
            return true;
        }

        return false;
    }

    private byte GetRandColor()
    {
        // The integer overload of Random.Range excludes its upper bound, so the result covers the
        // full byte range 0 to 255.
        return (byte)UnityEngine.Random.Range(0, 256);
    }
    private void LoadMap()
    {
        // The result is 1 to 12, padded to three digits: 7 becomes "007" and 12 becomes "012". A
        // missing resource makes the cast yield null, and both map renderers then get no texture.
        int mapNum = UnityEngine.Random.Range(1, 13);

        string mapName = "oryx_16bit_background_";

        if (mapNum < 10)
        {
            mapName += "00" + mapNum.ToString();
        }
        else
        {
            mapName += "0" + mapNum.ToString();
        }

        mapTexture = Resources.Load("texture/map_nocolor/" + mapName) as Texture;

        // Both background objects get the same texture.
        objMap1.GetComponent<Renderer>().material.mainTexture = mapTexture;
        objMap2.GetComponent<Renderer>().material.mainTexture = mapTexture;
    }

    public void ClickStart()
    {
        // The main-menu buttons do nothing while any dialog or overlay listed in CanUseMenu is
        // open.
        if (!CanUseMenu())
        {
            return;
        }

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        objMenu.SetActive(false);

        objSlotPanel.SetActive(true);
        // The slot cursor always restarts at the first slot when the slot panel is opened.
        posSlot = 0;

        UpdateCharacterSlot();

        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", true);
        }
    }

    /// <summary>
    /// Shows the character view and its saved data for each slot whose state is "continue", and the
    /// empty label for any other state. Call it after stateSlot changes, as DeleteCharacter does
    /// after reloading the states.
    /// </summary>
    private void UpdateCharacterSlot()
    {
        for (int i = 0; i < 3; i++)
        {
            if (stateSlot[i] == "continue")
            {
                switch (i)
                {
                    case 0:
                        objSlot1.transform.Find("Character").gameObject.SetActive(true);
                        objSlot1.transform.Find("EmptyLabel").gameObject.SetActive(false);

                        LoadSlotInfo(i);
                        break;
                    case 1:
                        objSlot2.transform.Find("Character").gameObject.SetActive(true);
                        objSlot2.transform.Find("EmptyLabel").gameObject.SetActive(false);

                        LoadSlotInfo(i);
                        break;
                    case 2:
                        objSlot3.transform.Find("Character").gameObject.SetActive(true);
                        objSlot3.transform.Find("EmptyLabel").gameObject.SetActive(false);

                        LoadSlotInfo(i);
                        break;
                }
            }
            else
            {
                switch (i)
                {
                    case 0:
                        objSlot1.transform.Find("Character").gameObject.SetActive(false);
                        objSlot1.transform.Find("EmptyLabel").gameObject.SetActive(true);
                        break;
                    case 1:
                        objSlot2.transform.Find("Character").gameObject.SetActive(false);
                        objSlot2.transform.Find("EmptyLabel").gameObject.SetActive(true);
                        break;
                    case 2:
                        objSlot3.transform.Find("Character").gameObject.SetActive(false);
                        objSlot3.transform.Find("EmptyLabel").gameObject.SetActive(true);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// After a character is chosen for an empty slot, flow continues straight to stage selection.
    /// </summary>
    void RunNewGame()
    {
        ActiveSelectMap();
    }

    public void EquipArtifactOK()
    {

    }

    /// <summary>
    /// The three slot button handlers differ only in the index they assign; the branch matches the
    /// Return handling in Update.
    /// </summary>
    public void SelectedSlot1()
    {

        Debug.Log("SelectedSlot1");
        posSlot = 0;
        if (stateSlot[posSlot] == "continue")
        {
            ActiveSlotCharacterMenu();
        }
        else
        {
            ActiveSelectCharacter();
        }


    }

    public void SelectedSlot2()
    {

        posSlot = 1;
        if (stateSlot[posSlot] == "continue")
        {
            ActiveSlotCharacterMenu();
        }
        else
        {
            ActiveSelectCharacter();
        }
    }

    public void SelectedSlot3()
    {

        posSlot = 2;
        if (stateSlot[posSlot] == "continue")
        {
            ActiveSlotCharacterMenu();
        }
        else
        {
            ActiveSelectCharacter();
        }
    }



    /// <summary>
    /// Marks the slot as "new" and saves the slot index, stage string and stage index for the next
    /// scene before loading. StartCoroutine looks the coroutine up by its name string, so renaming
    /// StartLoad breaks this call without a compile error.
    /// </summary>
    public void NewGame()
    {
        gameState = "new";
        SaveGameState();

        EncryptedPlayerPrefs.SetInt("SlotPos", posSlot);
        EncryptedPlayerPrefs.SetString("StateStage", stateStage);
        EncryptedPlayerPrefs.SetInt("StagePos", posStage);
        StartCoroutine("StartLoad");
    }

    IEnumerator StartLoad()
    {
        objProgressPanel.gameObject.SetActive(true);

        // The loop yields once per frame until the load reports isDone; any non-null value that is
        // not a yield instruction, such as true, waits one frame.
        AsyncOperation async = Application.LoadLevelAsync("MainScene");
        while (!async.isDone)
        {
            yield return (true);
        }
        objProgressPanel.gameObject.SetActive(false);
        Debug.Log("Loading complete");
    }

    /// <summary>
    /// Same as NewGame, except that the slot is stored as "continue"; PlayStage calls this for
    /// occupied slots and skips the prologue.
    /// </summary>
    public void ContinueGame()
    {
        gameState = "continue";
        SaveGameState();

        EncryptedPlayerPrefs.SetInt("SlotPos", posSlot);
        EncryptedPlayerPrefs.SetString("StateStage", stateStage);
        EncryptedPlayerPrefs.SetInt("StagePos", posStage);
        StartCoroutine("StartLoad");
    }

    public void ClickContinue()
    {

    }

    public void ClickCredit()
    {
        if (!CanUseMenu())
        {
            return;
        }

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        objCredit.SetActive(true);
        objMenu.SetActive(false);
    }

    public void ClickExit()
    {
        objDialogExit.SetActive(true);
    }

    /// <summary>
    /// Does nothing unless the credits are showing; when they are, it hides them and brings back
    /// the menu.
    /// </summary>
    public void OnClick()
    {
        if (objCredit.activeSelf)
        {
            objCredit.SetActive(false);
            objMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Records the mode that was active before switching; the new mode is only written to prefs
    /// when SaveGameState runs later.
    /// </summary>
    public void StoryNewGame()
    {
        gameState = "new";
        prevGameMode = gameMode;
        gameMode = "Story";

        ActiveSelectCharacter();
    }

    public void EndlessNewGame()
    {
        gameState = "new";
        prevGameMode = gameMode;
        gameMode = "Endless";

        ActiveSelectCharacter();
    }

    public void CancelNewGame()
    {
        objDialogNew.SetActive(false);
    }

    /// <summary>
    /// With ads enabled, the dialog closes and an interstitial is prepared instead of quitting
    /// here. Without ads, the application quits at once.
    /// </summary>
    public void AcceptExit()
    {
        if (isAdmob)
        {
            objDialogExit.SetActive(false);

            TnkAd.Plugin.Instance.prepareInterstitialAd("exit_full_banner", "testhandler");
        }
        else
        {
            Application.Quit();
        }
    }

    public void CancelExit()
    {
        objDialogExit.SetActive(false);
    }

    void SaveGameState()
    {
        // The key depends on posSlot, e.g. slot 1 writes "Slot1_GameState", so posSlot must
        // already point at the right slot. GameMode is written to one shared key.
        EncryptedPlayerPrefs.SetString("Slot" + posSlot.ToString() + "_GameState", gameState);
        EncryptedPlayerPrefs.SetString("GameMode", gameMode);
    }

    void LoadGameState()
    {
        for (int i = 0; i < 3; i++)
        {
            // Missing entries default to "new", so a fresh install shows three empty slots. The
            // stored GameMode falls back to the current field value, and prevGameMode is synced to
            // it.
            stateSlot[i] = EncryptedPlayerPrefs.GetString("Slot" + i.ToString() + "_GameState", "new");
        }

        gameMode = EncryptedPlayerPrefs.GetString("GameMode", gameMode);
        prevGameMode = gameMode;
    }

    public void LoadArtifact(int num)
    {

    }



    private void UpdateHighscore()
    {
        SetHighscore(EncryptedPlayerPrefs.GetInt("Slot" + posSlot.ToString() + "_highscore"));
    }



    #region EnyPlay
    public void ConnectEveryplay()
    {
    }

    #endregion

    /// <summary>
    /// Hides the main menu and hands the option window to OptionManager; CloseOption reverses this
    /// and also hides objOptionPanel.
    /// </summary>
    public void OpenOption()
    {
        if (!CanUseMenu())
        {
            return;
        }

        objMenu.SetActive(false);

        OptionManager.Instance.OpenOption();

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", true);
        }

    }

    public void CloseOption()
    {
        OptionManager.Instance.CloseOption();

        objOptionPanel.SetActive(false);
        objMenu.SetActive(true);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01");

        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", false);
        }
    }

    private int GetIntClearTime(float data)
    {
        // Converts seconds to whole milliseconds by truncating the cast; for example, 1.5f gives
        // 1500.
        return (int)TimeSpan.FromSeconds(data).TotalMilliseconds;
    }

    private void CheckEveryPlay()
    {
    }

    /// <summary>
    /// Shows the label and restarts a 1.5 s timer, so repeated calls keep it visible until 1.5 s
    /// after the last call. Invoke and CancelInvoke find the method by its name string.
    /// </summary>
    public void DisplayErrorLock()
    {
        labelErrorLock.gameObject.SetActive(true);
        CancelInvoke("DisableErrorLock");
        Invoke("DisableErrorLock", 1.5f);
    }

    private void DisableErrorLock()
    {
        labelErrorLock.gameObject.SetActive(false);
    }

    public void DisplayErrorEndless()
    {
        labelErrorEndless.gameObject.SetActive(true);
        CancelInvoke("DisableErrorEndless");
        Invoke("DisableErrorEndless", 1.5f);
    }

    private void DisableErrorEndless()
    {
        labelErrorEndless.gameObject.SetActive(false);
    }

    public void ActiveSelectMode()
    {
        objDialogNew.SetActive(false);
        objModePanel.SetActive(true);
    }

    public void CloseMode()
    {
        objModePanel.SetActive(false);
    }


    /// <summary>
    /// Always writes the score and its masked copy together; GetHighscore fails the check if either
    /// one is changed without the other.
    /// </summary>
    void SetHighscore(int data)
    {
        highscore = data;
        highscoreCheckSum = highscore ^ 0x37983578;
    }

    int GetHighscore()
    {
        // A mismatch runs ProceedCheatUser, which shows the cheat label and quits, and 0 is
        // returned instead of the score.
        if ((highscore ^ 0x37983578) != highscoreCheckSum)
        {
            ProceedCheatUser("highscore");
            return 0;
        }
        return highscore;
    }

    void ProceedCheatUser(string temp)
    {
        labelErrorCheat.gameObject.SetActive(true);
        Application.Quit();
    }

    public void OpenGooglePlay()
    {
        if (!CanUseMenu())
        {
            return;
        }

        objGooglePanel.SetActive(true);
    }

    public void CloseGooglePlay()
    {
        objGooglePanel.SetActive(false);
    }

    public void ClickRanking()
    {
        // The score is passed through GetHighscore, so the integrity check runs before anything is
        // posted. The second argument is always 0.
        SocialManager.Instance.PostToLeaderboardHighscore(GetHighscore(), 0);
        SocialManager.Instance.ShowRanking();
    }

    public void ClickAchivement()
    {
        SocialManager.Instance.ShowAchievementsUI();
    }

    public void OpenCloud()
    {
        if (!CanUseMenu())
        {
            return;
        }

        Debug.Log("OpenCloud");

        objCloudPanel.SetActive(true);
    }

    public void CloseCloud()
    {
        Debug.Log("CloseCloud");

        objCloudPanel.SetActive(false);
    }

    public void SaveToCloud()
    {
        Debug.Log("SaveToCloud");

        CloudManager.Instance.SaveToCloud();
    }

    /// <summary>
    /// The panel closes right after the request; the outcome is reported through OnCloudLoadState.
    /// </summary>
    public void LoadFromCloud()
    {
        Debug.Log("LoadFromCloud");

        CloudManager.Instance.LoadFromCloud(false);

        objCloudPanel.SetActive(false);
    }

    /// <summary>
    /// A successful load reloads MenuScene so that everything on this screen is read again from the
    /// loaded data. Both outcomes hide the progress panel.
    /// </summary>
    public void OnCloudLoadState(bool bResult)
    {
        if (bResult)
        {
            DisplayMessage(Localization.Get("LoadCompleted"));
            Application.LoadLevel("MenuScene");
        }
        else
        {
            DisplayMessage(Localization.Get("LoadFailed"));
        }

        OffLoadingProgress();
    }

    public void OnCloudSaveState(bool bResult)
    {
        if (bResult)
        {
            DisplayMessage(Localization.Get("SaveCompleted"));
        }
        else
        {
            DisplayMessage(Localization.Get("SaveFailed"));
        }

        OffLoadingProgress();
    }

    /// <summary>
    /// The font is set on every call because LocalizeProceed does not cover this label. Like the
    /// error labels, the message hides 1.5 s after the last call.
    /// </summary>
    public void DisplayMessage(string text)
    {
        labelMessage.trueTypeFont = pickupFont;
        labelMessage.text = text;
        labelMessage.gameObject.SetActive(true);
        CancelInvoke("DisableMessage");
        Invoke("DisableMessage", 1.5f);
    }

    private void DisableMessage()
    {
        labelMessage.gameObject.SetActive(false);

    }

    /// <summary>
    /// The confirmation dialog closes before the save request is made.
    /// </summary>
    public void AcceptSaveCloud()
    {
        DeactiveSaveCloudDialog();
        SaveToCloud();
    }

    public void ActiveSaveCloudDialog()
    {
        objCloudPanel.SetActive(false);

        objDialogSaveCloud.SetActive(true);
    }

    public void DeactiveSaveCloudDialog()
    {
        objDialogSaveCloud.SetActive(false);
    }

    bool CanUseMenu()
    {
        // Returns false while any of these eight overlays is open; the guarded main-menu handlers
        // use it to ignore clicks that would stack another screen on top of them.
        if (objDialogNew.activeSelf || objDialogExit.activeSelf || objGooglePanel.activeSelf || objModePanel.activeSelf || objCloudPanel.activeSelf || objDialogSaveCloud.activeSelf || objCharacterPanel.activeSelf || objDialogSelectFont.activeSelf)
        { return false; }
        return true;
    }

    public void SelectKnight()
    {
        // Writes 1 for the knight and 2 for the sorcerer under "Slot{n}_SelectCharacter";
        // LoadSlotInfo treats 1, and a missing value, as the knight and anything else as the
        // sorceress.
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SelectCharacter", 1);

        CloseSelectCharacter();
        RunNewGame();
    }

    public void SelectSorcerer()
    {
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SelectCharacter", 2);
        CloseSelectCharacter();
        RunNewGame();
    }

    public void CloseSelectCharacter()
    {
        Debug.Log("CloseSelectCharacter");

        objCharacterPanel.SetActive(false);
    }

    public void ActiveSelectCharacter()
    {
        Debug.Log("ActiveSelectCharacter");

        // Character selection cannot open over the prologue. Otherwise the cursor is reset to the
        // knight, so Return selects the knight unless the player moves it.
        if (objPrologue.activeSelf)
            return;

        posCharacter = 0;
        ChangeCharacter(posCharacter);
        objCharacterPanel.SetActive(true);
    }

    public void OpenNanoo()
    {
        Application.OpenURL("https://game.nanoo.so/buffknight");
    }

    public void ClickShare()
    {
        if (!CanUseMenu())
        {
            return;
        }
        // Gets the current Android activity through the UnityPlayer Java class and passes it to
        // the Java plugin's constructor. The localized title is sent twice, followed by the
        // message with a link that depends on isAdmob.
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivityObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (isAdmob == false)
                {
                    AndroidJavaObject androidManager =
    new AndroidJavaObject("com.dravitix.ontheherofree.BuffPluginClass", currentActivityObject);

                    androidManager.Call("OpenShared", Localization.Get("ShareTitle"), Localization.Get("ShareTitle"), Localization.Get("ShareMent") + " http://bit.ly/bkapaid");
                }
                else
                {
                    AndroidJavaObject androidManager =
    new AndroidJavaObject("com.dravitix.ontheherofree.BuffPluginClass", currentActivityObject);

                    androidManager.Call("OpenShared", Localization.Get("ShareTitle"), Localization.Get("ShareTitle"), Localization.Get("ShareMent") + " http://bit.ly/bkafree");
                }
            }
        }
    }

    /// <summary>
    /// Highlights exactly one of the three slot sprites; any pos outside 0 to 2 changes nothing.
    /// </summary>
    public void ChangeSlot(int pos)
    {
        switch (pos)
        {
            case 0:
                objSlot1.GetComponent<UISprite>().color = activeColor;
                objSlot2.GetComponent<UISprite>().color = disableColor;
                objSlot3.GetComponent<UISprite>().color = disableColor;
                break;
            case 1:
                objSlot1.GetComponent<UISprite>().color = disableColor;
                objSlot2.GetComponent<UISprite>().color = activeColor;
                objSlot3.GetComponent<UISprite>().color = disableColor;
                break;
            case 2:
                objSlot1.GetComponent<UISprite>().color = disableColor;
                objSlot2.GetComponent<UISprite>().color = disableColor;
                objSlot3.GetComponent<UISprite>().color = activeColor;
                break;
        }
    }

    void ChangeUpMenu()
    {
        // The slot grid is a single row, so up and down do nothing while only the grid is showing.
        if (objSlotPanel.activeSelf && objSlotMenuPanel.activeSelf == false && objMapPanel.activeSelf == false)
        {
            return;
        }


        if (objMapPanel.activeSelf)
        {
            int oldPosStage = posStage;
            // Stages form three rows of four, so moving up subtracts 4, and a step past the top
            // row is undone. For example, 6 moves to 2, while 2 gives -2 and goes back to 2.
            posStage = posStage - 4;
            if (posStage < 0)
            {
                posStage = posStage + 4;
            }

            // Runs even when the index did not change; ChangeStage dims the old cell before
            // lighting the new one, so with prev equal to cur the cell ends up highlighted.
            ChangeStage(oldPosStage, posStage);

            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }


        if (objSlotMenuPanel.activeSelf)
        {
            // Up selects Play in the slot sub-menu; Return reads which child is active.
            objPlayMenu.SetActive(true);
            objDeleteMenu.SetActive(false);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02");
            return;
        }
    }

    void ChangeDownMenu()
    {
        if (objSlotPanel.activeSelf && objSlotMenuPanel.activeSelf == false && objMapPanel.activeSelf == false)
        {
            return;
        }

        if (objMapPanel.activeSelf)
        {
            int oldPosStage = posStage;
            // Moving down adds 4, and a step past stage 11 is undone. For example, 5 moves to 9,
            // while 9 gives 13 and goes back to 9.
            posStage = posStage + 4;
            if (posStage > 11)
            {
                posStage = posStage - 4;
            }

            ChangeStage(oldPosStage, posStage);


            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }

        if (objSlotMenuPanel.activeSelf)
        {
            objPlayMenu.SetActive(false);
            objDeleteMenu.SetActive(true);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02");
            return;
        }
    }

    void ChangeLeftMenu()
    {
        if (objMapPanel.activeSelf)
        {
            int oldPosStage = posStage;
            // Left clamps at 0 but does not stop at row edges, so 4 moves to 3, the last cell of
            // the row above.
            posStage--;
            if (posStage < 0)
            {
                posStage = 0;
            }
            ChangeStage(oldPosStage, posStage);

            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        if (objDialogExit.activeSelf)
        {
            // Left paints Yes as active and No as inactive; Update reads this colour when Return
            // is pressed.
            objDialogExit.transform.Find("Yes").GetComponent<UISprite>().color = activeColor;
            objDialogExit.transform.Find("No").GetComponent<UISprite>().color = disableColor;
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objDialogNew.activeSelf)
        {
            objDialogNew.transform.Find("Yes").GetComponent<UISprite>().color = activeColor;
            objDialogNew.transform.Find("No").GetComponent<UISprite>().color = disableColor;
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objCharacterPanel.activeSelf)
        {
            // The character cursor is clamped to 0 and 1, the same two values Update's Return
            // branch accepts.
            posCharacter--;
            if (posCharacter < 0)
            {
                posCharacter = 0;
            }

            ChangeCharacter(posCharacter);

            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objSlotPanel.activeSelf)
        {
            if (objSlotMenuPanel.activeSelf == false)
            {
                // The slot cursor only moves while the Play/Delete sub-menu is closed, and it is
                // clamped to 0 to 2.
                posSlot--;
                if (posSlot < 0)
                {
                    posSlot = 0;
                }
                SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            }
            return;
        }
        else if (objOptionPanel.activeSelf)
        {
            // With the option panel open, left and right go to OptionManager as direction 0 or 1.
            OptionManager.Instance.ChangeOption(0);
            return;
        }
    }

    void ChangeRightMenu()
    {
        if (objMapPanel.activeSelf)
        {
            int oldPosStage = posStage;
            // Right clamps at 11, so 11 stays 11; like left, it crosses row edges, so 3 moves to
            // 4.
            posStage++;
            if (posStage > 11)
            {
                posStage = 11;
            }
            ChangeStage(oldPosStage, posStage);

            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        if (objDialogExit.activeSelf)
        {
            objDialogExit.transform.Find("Yes").GetComponent<UISprite>().color = disableColor;
            objDialogExit.transform.Find("No").GetComponent<UISprite>().color = activeColor;
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objDialogNew.activeSelf)
        {
            objDialogNew.transform.Find("Yes").GetComponent<UISprite>().color = disableColor;
            objDialogNew.transform.Find("No").GetComponent<UISprite>().color = activeColor;
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objCharacterPanel.activeSelf)
        {
            posCharacter++;
            if (posCharacter > 1)
            {
                posCharacter = 1;
            }

            ChangeCharacter(posCharacter);

            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            return;
        }
        else if (objSlotPanel.activeSelf)
        {
            if (objSlotMenuPanel.activeSelf == false)
            {
                posSlot++;
                if (posSlot > 2)
                {
                    posSlot = 2;
                }

                SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
            }

            return;
        }
        else if (objOptionPanel.activeSelf)
        {
            OptionManager.Instance.ChangeOption(1);
            return;
        }
    }

    /// <summary>
    /// Goes back from the slot panel to the main menu.
    /// </summary>
    public void CancelSlot()
    {
        objSlotPanel.SetActive(false);
        objMenu.SetActive(true);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01");

        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", false);
        }
    }

    void ChangeCharacter(int pos)
    {

    }

    /// <summary>
    /// Sets sixteen per-slot tutorial flags to 0 under keys such as "Slot0_tutorialStart".
    /// </summary>
    void ResetTutorialState(int pos)
    {
        string tempSlot = "Slot" + pos.ToString() + "_";

        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialStart", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialCharacter", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialItem", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipAbility", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipPotion", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipAngel", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipAir", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipChest", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipTooltip", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipShop", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialTipDeco", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialViral1", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialViral2", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialViral3", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialViral4", 0);
        EncryptedPlayerPrefs.SetInt(tempSlot + "tutorialViral5", 0);
    }

    /// <summary>
    /// Resets the stored progress of slot pos: equipment, currencies and rebirth count, the stage
    /// string with only stage 1 unlocked, counters, and the twelve per-stage high scores keyed 1 to
    /// 12 (e.g. "Slot2_5highscore"). It then clears the slot's labels. A pos outside 0 to 2 leaves
    /// the widget references null, and the first label write throws.
    /// </summary>
    void InitSlotInfo(int pos)
    {
        GameObject objGold = null;
        GameObject objGem = null;
        GameObject objKey = null;
        GameObject objArtifact = null;
        GameObject objRebirth = null;
        GameObject objClassLabel = null;

        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_weapon", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_shield", 0);
        EncryptedPlayerPrefs.SetLong("Slot" + pos.ToString() + "_gold", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_gem", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_key", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_RebirthCount", 0);

        EncryptedPlayerPrefs.SetString("Slot" + pos.ToString() + "_StateStage", "100000000000");


        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_deathCount", 0);

        EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_killTotal", 0);
        for (int i = 1; i <= 12; i++)
        {
            EncryptedPlayerPrefs.SetInt("Slot" + pos.ToString() + "_" + i.ToString() + "highscore", 0);
        }

        // Artifact data is keyed by the posSlot field rather than by pos.
        InitArtifact();

        switch (pos)
        {
            case 0:
                objGold = objSlot1.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot1.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot1.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot1.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot1.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot1.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
            case 1:
                objGold = objSlot2.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot2.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot2.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot2.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot2.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot2.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
            case 2:
                objGold = objSlot3.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot3.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot3.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot3.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot3.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot3.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
        }
        objGold.GetComponent<UILabel>().text = string.Empty;
        objGem.GetComponent<UILabel>().text = string.Empty;
        objKey.GetComponent<UILabel>().text = string.Empty;
        objArtifact.GetComponent<UILabel>().text = string.Empty;
        objRebirth.GetComponent<UILabel>().text = string.Empty;
        objClassLabel.GetComponent<UILabel>().text = string.Empty;

    }

    void LoadSlotInfo(int pos)
    {
        // Reads each stored value with a default for a missing key. The weapon and shield defaults
        // are item ids looked up in itemArray, and the artifact default is twenty '0' flags.
        int selectCharacter = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_SelectCharacter", 1);
        GameObject objTexture = null;
        GameObject objWeaponTexture = null;
        GameObject objShieldTexture = null;
        GameObject objGold = null;
        GameObject objGem = null;
        GameObject objKey = null;
        GameObject objArtifact = null;
        GameObject objRebirth = null;
        GameObject objClassLabel = null;
        int weaponID = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_weapon", 2000);
        int shieldID = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_shield", 2558);
        long gold = EncryptedPlayerPrefs.GetLong("Slot" + pos.ToString() + "_gold", 0);
        int gem = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_gem", 0);
        int key = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_key", 0);
        int rebirthCount = EncryptedPlayerPrefs.GetInt("Slot" + pos.ToString() + "_RebirthCount", 0);
        string artifactState = EncryptedPlayerPrefs.GetString("Slot" + pos.ToString() + "_artifact", "00000000000000000000");
        switch (pos)
        {
            case 0:
                objTexture = objSlot1.transform.Find("Character").Find("Texture").gameObject;
                objWeaponTexture = objSlot1.transform.Find("Character").Find("Texture").Find("weapon").Find("Texture").gameObject;
                objShieldTexture = objSlot1.transform.Find("Character").Find("Texture").Find("shield").Find("Texture").gameObject;
                objGold = objSlot1.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot1.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot1.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot1.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot1.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot1.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
            case 1:
                objTexture = objSlot2.transform.Find("Character").Find("Texture").gameObject;
                objWeaponTexture = objSlot2.transform.Find("Character").Find("Texture").Find("weapon").Find("Texture").gameObject;
                objShieldTexture = objSlot2.transform.Find("Character").Find("Texture").Find("shield").Find("Texture").gameObject;
                objGold = objSlot2.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot2.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot2.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot2.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot2.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot2.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
            case 2:
                objTexture = objSlot3.transform.Find("Character").Find("Texture").gameObject;
                objWeaponTexture = objSlot3.transform.Find("Character").Find("Texture").Find("weapon").Find("Texture").gameObject;
                objShieldTexture = objSlot3.transform.Find("Character").Find("Texture").Find("shield").Find("Texture").gameObject;
                objGold = objSlot3.transform.Find("Info").Find("Gold").Find("Data").gameObject;
                objGem = objSlot3.transform.Find("Info").Find("Gem").Find("Data").gameObject;
                objKey = objSlot3.transform.Find("Info").Find("Key").Find("Data").gameObject;
                objArtifact = objSlot3.transform.Find("Info").Find("Artifact").Find("Data").gameObject;
                objRebirth = objSlot3.transform.Find("Info").Find("Rebirth").Find("Data").gameObject;
                objClassLabel = objSlot3.transform.Find("Character").Find("ClassLabel").gameObject;
                break;
        }

        // 1 means the knight; any other stored value shows the sorceress.
        if (selectCharacter == 1)
        {
            objTexture.GetComponent<UITexture>().mainTexture = Resources.Load("texture/character/Knight M_1") as Texture;
            objClassLabel.GetComponent<UILabel>().text = Localization.Get("Knight");
        }
        else
        {
            objTexture.GetComponent<UITexture>().mainTexture = Resources.Load("texture/character/Sorcerer_1") as Texture;
            objClassLabel.GetComponent<UILabel>().text = Localization.Get("Sorceress");
        }

        // FindItemTexture returns null for an id that is not in the item table, which leaves the
        // texture empty.
        objWeaponTexture.GetComponent<UITexture>().mainTexture = FindItemTexture(weaponID);
        objShieldTexture.GetComponent<UITexture>().mainTexture = FindItemTexture(shieldID);
        objGold.GetComponent<UILabel>().text = gold.ToString();
        objGem.GetComponent<UILabel>().text = gem.ToString();
        objKey.GetComponent<UILabel>().text = key.ToString();
        // Counts '1' flags in the artifact string against a fixed total of 20; for example,
        // "10100000000000000000" shows "2/20".
        objArtifact.GetComponent<UILabel>().text = GetCountArtifact(artifactState).ToString() + "/20";
        objRebirth.GetComponent<UILabel>().text = rebirthCount.ToString();
    }



    private void LoadItemData(string[,] grid)
    {
        // The grid is indexed [column, row]. The array length is GetUpperBound(1), the last row
        // index, so rows 0 to upper-1 are read; an upper bound of 5 gives five items from rows 0
        // to 4. Each row needs eleven cells, with column 1 a name and the others integers.
        itemArray = new ITEM[grid.GetUpperBound(1)];

        int index = 0;

        for (int i = 0; i < grid.GetUpperBound(1); i++)
        {
            index = 0;
            itemArray[i].id = int.Parse(grid[index++, i]);
            itemArray[i].name = grid[index++, i];
            itemArray[i].type = int.Parse(grid[index++, i]);
            itemArray[i].subtype = int.Parse(grid[index++, i]);
            itemArray[i].data1 = int.Parse(grid[index++, i]);
            itemArray[i].data2 = int.Parse(grid[index++, i]);
            itemArray[i].data3 = int.Parse(grid[index++, i]);
            itemArray[i].data4 = int.Parse(grid[index++, i]);
            itemArray[i].data5 = int.Parse(grid[index++, i]);
            itemArray[i].data6 = int.Parse(grid[index++, i]);
            itemArray[i].price = int.Parse(grid[index++, i]);
            // The item name doubles as the texture path under texture/item; a name with no
            // matching resource gives a null texture.
            itemArray[i].itemTexture = Resources.Load("texture/item/" + itemArray[i].name) as Texture;
        }
    }

    public Texture FindItemTexture(int id)
    {
        // Linear search that returns the first item whose id matches, or null when none does.
        int n = itemArray.Length;
        for (int i = 0; i < n; i++)
        {
            if (id == itemArray[i].id)
            {
                return itemArray[i].itemTexture;
            }
        }
        return null;
    }

    /// <summary>
    /// Opens the Play/Delete sub-menu for an occupied slot.
    /// </summary>
    void ActiveSlotCharacterMenu()
    {
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        objSlotMenuPanel.SetActive(true);
    }

    public void CancelSlotCharacterMenu()
    {
        objSlotMenuPanel.SetActive(false);
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01");
    }

    /// <summary>
    /// Reuses the New dialog as the delete confirmation; its Yes choice leads to DeleteCharacter.
    /// </summary>
    public void ActiveDeleteConfirm()
    {
        objDialogNew.SetActive(true);
    }

    /// <summary>
    /// Resets the twenty artifact flags, their levels and the character artifact slots for posSlot.
    /// </summary>
    void InitArtifact()
    {
        EncryptedPlayerPrefs.SetString("Slot" + posSlot.ToString() + "_artifact", "00000000000000000000");
        InitArtifactLevel();
        InitCharArtifact();
    }

    void InitCharArtifact()
    {
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_charArtifact1", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_charArtifact2", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_charArtifact3", 0);
    }

    /// <summary>
    /// Resets twenty artifact level keys for posSlot. The key strings are used exactly as spelled,
    /// so changing a name here points at a different stored key.
    /// </summary>
    void InitArtifactLevel()
    {
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SkullRingLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_HeartStoneLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_RingStrengthLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_MagicBookLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_NecklaceDefenceLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_MushroomLifeLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_EyeTreaureLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SkullAccessoryLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_ManaMarbleLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_MushroomManaLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_NecklaceManaLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_NecklaceTreasureLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_JewelProtectectionLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SpellBookRecluseLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_SpellBookDestroyerLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_RingHealthLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_RingManaLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_FeatherGriffonLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_CandlestickLuckLevel", 0);
        EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_LampMagicLevel", 0);
    }

    /// <summary>
    /// Closes both dialogs, then saves "new" for posSlot and reloads all slot states so
    /// stateSlot[posSlot] is "new" before UpdateCharacterSlot redraws the slot as empty. Swapping
    /// SaveGameState and LoadGameState would leave the slot drawn as occupied. LoadGameState also
    /// syncs prevGameMode to gameMode.
    /// </summary>
    public void DeleteCharacter()
    {
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        objDialogNew.SetActive(false);
        objSlotMenuPanel.SetActive(false);
        gameState = "new";
        SaveGameState();
        LoadGameState();
        InitSlotInfo(posSlot);
        InitArtifact();
        UpdateCharacterSlot();

        // Retry and boss flags use 0-based stage indexes 0 to 11, unlike the high score keys,
        // which use 1 to 12.
        for (int i = 0; i < 12; i++)
        {
            EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_" + i.ToString() + "retryCount", 0);
            EncryptedPlayerPrefs.SetInt("Slot" + posSlot.ToString() + "_" + i.ToString() + "bCallBoss", 0);
        }
    }

    /// <summary>
    /// Opening the map always reloads the stage string and lock icons for the current slot, so
    /// posSlot must be set before this is called.
    /// </summary>
    public void ActiveSelectMap()
    {
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_main_menu_select_01");

        objMapPanel.SetActive(true);

        LoadStateStage();
    }

    public void CancelSelectMap()
    {
        objMapPanel.SetActive(false);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01");
        if (isAdmob)
        {
            MoPubAndroid.ShowBanner("MOPUB_AD_UNIT_ID_PLACEHOLDER", false);
        }
    }

    void ChangeStage(int prev, int cur)
    {
        GameObject objPrev;
        GameObject objCur;

        // Map cells are named "1" to "12", one more than the 0-based index; for example, prev 0
        // and cur 4 dim cell "1" and light cell "5".
        objPrev = objMapPanel.transform.Find((prev + 1).ToString()).Find("Empty").gameObject;
        objCur = objMapPanel.transform.Find((cur + 1).ToString()).Find("Empty").gameObject;

        objPrev.GetComponent<UISprite>().color = disableColor;
        objCur.GetComponent<UISprite>().color = activeColor;

    }

    void LoadStateStage()
    {
        // A stored string of all zeros or an empty one falls back to only stage 1 unlocked. The
        // null test comes after the string comparisons, but string == in C# handles null, so the
        // order causes no exception.
        stateStage = EncryptedPlayerPrefs.GetString("Slot" + posSlot.ToString() + "_StateStage", "100000000000");
        if (stateStage == "000000000000" || stateStage == string.Empty || stateStage == null)
        {
            stateStage = "100000000000";
        }
        Debug.Log("Slot" + posSlot.ToString() + "_StateStage : " + stateStage);

        // Walks cells 1 to Length by name, so the string must be exactly as long as the map has
        // cells. Each cell's lock icon follows its flag, and its score label is refreshed.
        for (int i = 1; i < stateStage.Length + 1; i++)
        {
            if (IsUnlockedStage(i))
            {
                objMapPanel.transform.Find(i.ToString()).Find("Locked").gameObject.SetActive(false);

            }
            else
            {
                objMapPanel.transform.Find(i.ToString()).Find("Locked").gameObject.SetActive(true);
            }

            UpdateStageHighscore(objMapPanel.transform.Find(i.ToString()).Find("Data").gameObject, i);
        }
    }

    void UpdateStageHighscore(GameObject objScoreLabel, int stage)
    {
        // Shows the stage's stored score, and raises the running highscore through SetHighscore
        // when the stage score is higher. After the map loads, the field holds the largest of
        // these values.
        int tempHighscore = EncryptedPlayerPrefs.GetInt("Slot" + posSlot.ToString() + "_" + stage.ToString() + "highscore", 0);
        objScoreLabel.GetComponent<UILabel>().text = tempHighscore.ToString();

        if (tempHighscore > highscore)
        {
            SetHighscore(tempHighscore);
        }
    }

    int GetStageState(int index)
    {
        // Reads one character of stateStage as a digit, so any non-digit character there makes
        // int.Parse throw. index is 0-based: with "100000000000", GetStageState(0) is 1 and
        // GetStageState(1) is 0.
        return int.Parse(stateStage.Substring(index, 1));
    }

    /// <summary>
    /// pos is 1-based; for example, IsUnlockedStage(1) reads character 0 of stateStage.
    /// </summary>
    bool IsUnlockedStage(int pos)
    {
        if (GetStageState(pos - 1) == 1)
        {
            return true;
        }
        return false;
    }

    public void PlayStage()
    {
        // posStage is 0-based, hence the +1. An occupied slot loads straight away, while an empty
        // slot shows the prologue first, where Escape or Return calls NewGame.
        if (IsUnlockedStage(posStage + 1))
        {
            if (stateSlot[posSlot] == "continue")
            {
                ContinueGame();
            }
            else
            {
                objPrologue.SetActive(true);
            }
        }
        else
        {
            DisplayMessage(Localization.Get("LockedStage"));
        }
    }

    /// <summary>
    /// Map cell handlers; each sets the 0-based stage index for cell n to n-1 and then tries to
    /// play it.
    /// </summary>
    public void SelectStage1()
    {
        posStage = 0;
        PlayStage();
    }

    public void SelectStage2()
    {
        posStage = 1;
        PlayStage();
    }

    public void SelectStage3()
    {
        posStage = 2;
        PlayStage();
    }

    public void SelectStage4()
    {
        posStage = 3;
        PlayStage();
    }

    public void SelectStage5()
    {
        posStage = 4;
        PlayStage();
    }

    public void SelectStage6()
    {
        posStage = 5;
        PlayStage();
    }

    public void SelectStage7()
    {
        posStage = 6;
        PlayStage();
    }

    public void SelectStage8()
    {
        posStage = 7;
        PlayStage();
    }

    public void SelectStage9()
    {
        posStage = 8;
        PlayStage();
    }

    public void SelectStage10()
    {
        posStage = 9;
        PlayStage();
    }

    public void SelectStage11()
    {
        posStage = 10;
        PlayStage();
    }

    public void SelectStage12()
    {
        posStage = 11;
        PlayStage();
    }

    bool CheckJoyPad()
    {
        return false;
    }

    /// <summary>
    /// Both branches show the three StartLabel objects; they differ only in which of the two slot
    /// sub-menu close buttons stays visible.
    /// </summary>
    private void SetUIforJoyPad()
    {
        if (CheckJoyPad())
        {
            Debug.Log("JOY");

            objSlot1.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlot2.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlot3.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlotMenuPanel.transform.Find("CloseButton").gameObject.SetActive(true);
            objSlotMenuPanel.transform.Find("CloseButtonNoPad").gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("KEY");

            objSlot1.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlot2.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlot3.transform.Find("StartLabel").gameObject.SetActive(true);
            objSlotMenuPanel.transform.Find("CloseButton").gameObject.SetActive(false);
            objSlotMenuPanel.transform.Find("CloseButtonNoPad").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Counts characters equal to "1"; any other character, including '0', counts as not owned.
    /// </summary>
    private int GetCountArtifact(string artifactState)
    {
        int n = artifactState.Length;
        int count = 0;
        for (int i = 0; i < n; i++)
        {
            if (artifactState.Substring(i, 1) == "1")
            {
                count++;
            }
        }
        return count;
    }

    private void CloseCredit()
    {
        objCredit.SetActive(false);
        objMenu.SetActive(true);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01");
    }

    /// <summary>
    /// Returns the stage string last loaded by LoadStateStage, or the single-stage default if it
    /// has not run yet.
    /// </summary>
    public string GetStageState()
    {
        return stateStage;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("go to Background");
        }
        else
        {
            Debug.Log("go to Foreground");
        }
    }

    public void OnLoadingProgress()
    {
        objProgressPanel.gameObject.SetActive(true);
    }

    public void OffLoadingProgress()
    {
        objProgressPanel.gameObject.SetActive(false);
    }
    public void MoreGames()
    {
        if (!CanUseMenu())
        {
            return;
        }
        Application.OpenURL("market://search?q=pub:DraviTix Co.,Ltd.");
    }

    /// <summary>
    /// Applies the language and font and stores the choice under "ChineseFont", so SetLanguage
    /// applies it at the next launch without the dialog. Closing the dialog also releases the
    /// CanUseMenu block.
    /// </summary>
    public void SelectSimplified()
    {
        Localization.language = "ChineseSimplified";
        pickupFont = chFont;
        LocalizeProceed();

        EncryptedPlayerPrefs.SetString("ChineseFont", "Simplified");
        objDialogSelectFont.SetActive(false);
    }

    public void SelectTraditional()
    {
        Localization.language = "ChineseTraditional";
        pickupFont = chFont;
        LocalizeProceed();

        EncryptedPlayerPrefs.SetString("ChineseFont", "Traditional");
        objDialogSelectFont.SetActive(false);
    }

	public void ClickOasis()
	{
		if (!CanUseMenu ()) {
			return;
		}
		Application.OpenURL("market://details?id=com.dravitix.myoasis");
	}
}

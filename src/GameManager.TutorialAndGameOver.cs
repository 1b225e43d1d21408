/*
 * Runs GameManager's one-time tutorial and tip popups, the artifact pickup sequence, the game
 * over, ending and rebirth resets, the pause, option and potion-purchase panels, weather effects
 * and the hit combo label. Most popups follow one pattern: an Active method shows a panel, sets
 * its flag to 1, writes that flag to EncryptedPlayerPrefs, then sets the state to PAUSE and
 * Time.timeScale to 0. The matching Deactive method hides the panel and restores PLAY and a time
 * scale of 1. Keys are mostly prefixed with saveTempString, but the tutorial flags, GameMode and
 * StagePos are stored without it. Many popups check GetState() so they do not open over a pause,
 * game over or break time, and isGetArtifact keeps the pause menu shut while an artifact is on
 * screen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Returns the 1-based position of the first artifact, in the fixed order below, whose level is
    /// not 10, or 0 when every listed level is 10. For example, with SkullRingLevel at 10 and
    /// HeartStoneLevel at 7, the first check passes and the second returns 2. Any level other than
    /// exactly 10 counts, including values above 10.
    /// </summary>
    private int GetArtfactNotMaxNum() {
        if (artifactLevel.SkullRingLevel != 10) {
            return 1;
        }
        if (artifactLevel.HeartStoneLevel != 10) {
            return 2;
        }
        if (artifactLevel.RingStrengthLevel != 10) {
            return 3;
        }
        if (artifactLevel.MagicBookLevel != 10) {
            return 4;
        }
        if (artifactLevel.NecklaceDefenceLevel != 10) {
            return 5;
        }
        if (artifactLevel.MushroomLifeLevel != 10) {
            return 6;
        }
        if (artifactLevel.EyeTreaureLevel != 10) {
            return 7;
        }
        if (artifactLevel.SkullAccessoryLevel != 10) {
            return 8;
        }
        if (artifactLevel.ManaMarbleLevel != 10) {
            return 9;
        }
        if (artifactLevel.MushroomManaLevel != 10) {
            return 10;
        }
        if (artifactLevel.NecklaceManaLevel != 10) {
            return 11;
        }
        if (artifactLevel.NecklaceTreasureLevel != 10) {
            return 12;
        }
        if (artifactLevel.JewelProtectectionLevel != 10) {
            return 13;
        }
        if (artifactLevel.SpellBookRecluseLevel != 10) {
            return 14;
        }
        if (artifactLevel.SpellBookDestroyerLevel != 10) {
            return 15;
        }
        if (artifactLevel.RingHealthLevel != 10) {
            return 16;
        }
        if (artifactLevel.RingManaLevel != 10) {
            return 17;
        }
        if (artifactLevel.FeatherGriffonLevel != 10) {
            return 18;
        }
        if (artifactLevel.CandlestickLuckLevel != 10) {
            return 19;
        }
        if (artifactLevel.LampMagicLevel != 10) {
            return 20;
        }

        // Reached only when all twenty artifact levels equal 10.
        return 0;
    }

    /// <summary>
    /// Each flag is only ever raised here, never cleared: a stored value other than 1, or a missing
    /// key, leaves the in-memory bool as it already was.
    /// </summary>
    private void LoadFindArtifactState() {
        int savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HaveDecoArtifact");

        if (savedFlag == 1) {
            bHaveDecoArtifact = true;
        }

        savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HaveDeathArtifact");

        if (savedFlag == 1) {
            bHaveDeathArtifact = true;
        }

        savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HaveChestArtifact");

        if (savedFlag == 1) {
            bHaveChestArtifact = true;
        }

        savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HavePotionArtifact");

        if (savedFlag == 1) {
            bHavePotionArtifact = true;
        }

        savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HaveTechnicArtifact");

        if (savedFlag == 1) {
            bHaveTechnicArtifact = true;
        }

        savedFlag = EncryptedPlayerPrefs.GetInt(saveTempString + "HaveSkyArtifact");

        if (savedFlag == 1) {
            bHaveSkyArtifact = true;
        }
    }

    private void FindArtifactMessage() {
        // temp is a shared scratch vector, so it is reset before every use to avoid carrying a
        // position over from an earlier call.
        temp.Set(0f, 0f, 0f);
        PickupMessage(temp, Localization.Get("GetArtifact"), 0, 3.0f);
    }

    /// <summary>
    /// num is 1-based, so num 1 shows artifactTexture[0]. The panel only becomes visible 3.3 s
    /// later through MoveArtifact, just before the effect is handed back to FxManager at 3.4 s.
    /// Setting isGetArtifact first keeps ActivePause from opening during that wait.
    /// </summary>
    private void GetArtifactEffect(int num) {
        isGetArtifact = true;

        objArtifact.transform.Find("Texture").GetComponent<UITexture>().mainTexture = artifactTexture[num - 1] as Texture;

        temp.Set(0f, 0f, -3f);
        // The effect is spawned at one position and then moved to local (0, 100, -5), so the final
        // placement is relative to its parent rather than the spawn point.
        GameObject artifactFx = FxManager.Instance.Play_Fx("FX_Artifact", temp);


        temp.Set(0f, 100f, -5f);
        artifactFx.transform.localPosition = temp;

        StartCoroutine(FxManager.Instance.PushGO("FX_Artifact", artifactFx, 3.4f));
        // Invoke runs on scaled time, so a time scale of 0 would hold the panel back until time
        // resumes.
        Invoke("MoveArtifact", 3.3f);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_get_artifact_event_01", false, 0.65f);
    }

    private void MoveArtifact() {
        objArtifact.SetActive(true);
    }

    /// <summary>
    /// Closes the artifact panel and clears isGetArtifact so pausing works again. Play resumes only
    /// when the run has not ended, so a game over reached while the panel was open is kept.
    /// </summary>
    public void DisableArtifact() {
        isGetArtifact = false;
        Vibrate(1f, 0.1f);
        if (GetState() != GameState.GAMEOVER) {
            SetState(GameState.PLAY);
        }
        objArtifact.SetActive(false);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_get_artifact_01", false, 0.65f);
    }

    public void GameOverSetData() {
        // Autosave runs before the state becomes GAMEOVER because its gold save is skipped in that
        // state; swapping these two lines would drop the final gold save.
        Autosave();

        SetState(GameState.GAMEOVER);
        objGameover.SetActive(true);

        if (isAdmob) {
            MoPubAndroid.ShowBanner("YOUR_MOPUB_AD_UNIT_ID", true);
        }

        // The rewarded-video buttons appear only when a video is already loaded. tempLastGold
        // records the gold held at that moment.
        if (rewardBasedVideo.IsLoaded()) {
            tempLastGold = GetHaveGold();

            objGameover.transform.Find("WatchButton").gameObject.SetActive(true);

            // WatchButton2 offers the extra gold and is shown only when GetRewardGold() is
            // positive. Its label is filled in even when it stays hidden.
            if (GetRewardGold() > 0) {
                objGameover.transform.Find("WatchButton2").gameObject.SetActive(true);
            }
            else {
                objGameover.transform.Find("WatchButton2").gameObject.SetActive(false);
            }

            objGameover.transform.Find("WatchButton2").Find("Label").GetComponent<UILabel>().text = "+" + GetRewardGold() + " G";
        }
        else {
            objGameover.transform.Find("WatchButton").gameObject.SetActive(false);
            objGameover.transform.Find("WatchButton2").gameObject.SetActive(false);
        }

        // Endless mode marks the saved run as new with zero distance. Other modes clear score and
        // keys and reset both potions to 1, saving them and refreshing the shop's potion display.
        if (instance.isEndlessMode) {
            EncryptedPlayerPrefs.SetString(saveTempString + "GameState", "new");
            EncryptedPlayerPrefs.SetFloat(saveTempString + "distance", 0);
        }
        else {
            EncryptedPlayerPrefs.SetInt(saveTempString + "curscore", 0);
            EncryptedPlayerPrefs.SetInt(saveTempString + "key", 0);

            CharacterManager.Instance.SetHPPotion(1);
            EncryptedPlayerPrefs.SetInt(saveTempString + "hpPotion", CharacterManager.Instance.GetHPPotion());
            CharacterManager.Instance.SetManaPotion(1);
            EncryptedPlayerPrefs.SetInt(saveTempString + "manaPotion", CharacterManager.Instance.GetManaPotion());
            ShopManager.Instance.PotionUpdate();
        }

        //레벨 하락폭
        if (Instance.isLevelupMode) {
            // The monster level drops by 2 and is then clamped. In endless mode the floor is 31,
            // so 32 becomes 30 and is raised to 31; otherwise the floor is 1, so 2 becomes 0 and
            // is raised to 1.
            SetMonsterLevel(GetMonsterLevel() - 2);

            if (isEndlessMode) {
                if (GetMonsterLevel() < 31) {
                    SetMonsterLevel(31);
                }
            }
            else {
                if (GetMonsterLevel() < 1) {
                    SetMonsterLevel(1);
                }
            }

            EncryptedPlayerPrefs.SetInt(saveTempString + "monLv", GetMonsterLevel());
        }
    }

    /// <summary>
    /// Resets the saved run to a starting state: score, keys and gold to 0, one potion of each
    /// kind, items reinitialised and saved, and monster level 1. Gems and stats are not written
    /// here.
    /// </summary>
    private void EndingSetData() {
        EncryptedPlayerPrefs.SetInt(saveTempString + "curscore", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "key", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "hpPotion", 1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "manaPotion", 1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gold", 0);
        CharacterManager.Instance.ItemInit();
        CharacterManager.Instance.SaveItemAll();

        EncryptedPlayerPrefs.SetInt(saveTempString + "monLv", 1);
    }

    private void RebirthSetData() {
        // The 10-gem bonus applies only under one specific application identifier, and it is added
        // before the gem count is saved below so it persists.
        if (Application.identifier == "com.dravitix.bka") {
            CharacterManager.Instance.AddGem(10);
        }

        // Rebirth goes further than EndingSetData: it also zeroes the four stats, rewrites the
        // saved gem count and resets the stage progress string and the unprefixed StagePos key.
        EncryptedPlayerPrefs.SetInt(saveTempString + "str", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "dex", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "int", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "end", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "key", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "hpPotion", 1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "manaPotion", 1);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gold", 0);
        EncryptedPlayerPrefs.SetInt(saveTempString + "gem", CharacterManager.Instance.gemCount);
        CharacterManager.Instance.ItemInit();
        CharacterManager.Instance.SaveItemAll();
        EncryptedPlayerPrefs.SetInt(saveTempString + "monLv", 1);
        EncryptedPlayerPrefs.SetString(saveTempString + "StateStage", "100000000000");
        EncryptedPlayerPrefs.SetInt("StagePos", 0);
    }

    private void GameContinueGetData() {
        // When no gold has been saved, coinAmount is used as the starting amount. Character data
        // is loaded after gold is set.
        SetHaveGold(EncryptedPlayerPrefs.GetLong(saveTempString + "gold", coinAmount));
        CharacterManager.Instance.LoadData();
    }

    private void LoadMode() {
        // Endless mode always turns elite mode on as well. Any other stored value, or none at all,
        // turns both off.
        if (EncryptedPlayerPrefs.GetString("GameMode") == "Endless") {
            isEndlessMode = true;
            isEliteMode   = true;
        }
        else {
            isEndlessMode = false;
            isEliteMode   = false;
        }
    }

    private void LoadTutorialState() {
        // Each field's current value is passed as the default, so a missing key keeps whatever the
        // field already holds instead of resetting it.
        tutorialStart = EncryptedPlayerPrefs.GetInt("tutorialStart", tutorialStart);
        tutorialCharacter = EncryptedPlayerPrefs.GetInt("tutorialCharacter", tutorialCharacter);
        tutorialItem = EncryptedPlayerPrefs.GetInt("tutorialItem", tutorialItem);
        tutorialTipAbility = EncryptedPlayerPrefs.GetInt("tutorialTipAbility", tutorialTipAbility);
        tutorialTipPotion = EncryptedPlayerPrefs.GetInt("tutorialTipPotion", tutorialTipPotion);
        tutorialTipAngel = EncryptedPlayerPrefs.GetInt("tutorialTipAngel", tutorialTipAngel);
        tutorialTipAir = EncryptedPlayerPrefs.GetInt("tutorialTipAir", tutorialTipAir);
        tutorialTipChest = EncryptedPlayerPrefs.GetInt("tutorialTipChest", tutorialTipChest);
        tutorialTipTooltip = EncryptedPlayerPrefs.GetInt("tutorialTipTooltip", tutorialTipTooltip);
        tutorialTipShop = EncryptedPlayerPrefs.GetInt("tutorialTipShop", tutorialTipShop);
        tutorialTipDeco = EncryptedPlayerPrefs.GetInt("tutorialTipDeco", tutorialTipDeco);
        tutorialViral1 = EncryptedPlayerPrefs.GetInt("tutorialViral1", tutorialViral1);
        tutorialViral2 = EncryptedPlayerPrefs.GetInt("tutorialViral2", tutorialViral2);
        tutorialViral3 = EncryptedPlayerPrefs.GetInt("tutorialViral3", tutorialViral3);
        tutorialViral4 = EncryptedPlayerPrefs.GetInt("tutorialViral4", tutorialViral4);
        tutorialTipCharge = EncryptedPlayerPrefs.GetInt("tutorialTipCharge", tutorialTipCharge);
        tutorialTipSpecial = EncryptedPlayerPrefs.GetInt("tutorialTipSpecial", tutorialTipSpecial);
    }

    /// <summary>
    /// Unlike most tip methods, this one has no state guard, so it can open over any state. It
    /// forces PAUSE and freezes time with a time scale of 0.
    /// </summary>
    public void ActiveTutorialStart() {
        objTutorial.SetActive(true);
        tutorialStart = 1;
        EncryptedPlayerPrefs.SetInt("tutorialStart", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialCharacter() {
        // Refuses to open over a pause, game over or break time, so two modal popups never stack
        // and a finished run is not turned into a pause.
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objCharacterUp.SetActive(true);
        tutorialCharacter = 1;
        // The flag is saved as soon as the popup shows, so it will not appear again even if the
        // player quits before dismissing it.
        EncryptedPlayerPrefs.SetInt("tutorialCharacter", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialItem() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objItemUp.SetActive(true);
        tutorialItem = 1;
        EncryptedPlayerPrefs.SetInt("tutorialItem", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipAbility() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipAbility.SetActive(true);
        tutorialTipAbility = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipAbility", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipPotion() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipPotion.SetActive(true);
        tutorialTipPotion = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipPotion", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipAngel() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipAngel.SetActive(true);
        tutorialTipAngel = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipAngel", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipAir() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipAir.SetActive(true);
        tutorialTipAir = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipAir", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipChest() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipChest.SetActive(true);
        tutorialTipChest = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipChest", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipTooltip() {
        // This tip neither changes the state nor freezes time, so play continues behind it.
        objTipTooltip.SetActive(true);
        tutorialTipTooltip = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipTooltip", 1);
    }

    /// <summary>
    /// There is no state guard here, and its close handler returns to GAMEOVER rather than PLAY.
    /// </summary>
    public void ActiveTutorialTipShop() {
        objTipShop.SetActive(true);
        tutorialTipShop = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipShop", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipDeco() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipDeco.SetActive(true);
        tutorialTipDeco = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipDeco", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipCharge() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipCharge.SetActive(true);
        tutorialTipCharge = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipCharge", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    public void ActiveTutorialTipSpecial() {
        if (GetState() == GameState.PAUSE || GetState() == GameState.GAMEOVER || GetState() == GameState.BREAKTIME) {
            return;
        }

        objTipSpecial.SetActive(true);
        tutorialTipSpecial = 1;
        EncryptedPlayerPrefs.SetInt("tutorialTipSpecial", 1);

        SetState(GameState.PAUSE);
        CancelVibration();

        Time.timeScale = 0;
    }

    /// <summary>
    /// The viral popups pause and freeze time but, unlike the tip popups, do not call
    /// CancelVibration and have no state guard.
    /// </summary>
    public void ActiveTutorialViral1() {
        objViral1.SetActive(true);
        tutorialViral1 = 1;
        EncryptedPlayerPrefs.SetInt("tutorialViral1", 1);

        SetState(GameState.PAUSE);

        Time.timeScale = 0;
    }

    public void ActiveTutorialViral2() {
        objViral2.SetActive(true);
        tutorialViral2 = 1;
        EncryptedPlayerPrefs.SetInt("tutorialViral2", 1);

        SetState(GameState.PAUSE);

        Time.timeScale = 0;
    }

    /// <summary>
    /// Only shows the panel and records the flag; the game is neither paused nor frozen.
    /// </summary>
    public void ActiveTutorialViral3() {
        objViral3.SetActive(true);
        tutorialViral3 = 1;
        EncryptedPlayerPrefs.SetInt("tutorialViral3", 1);
    }

    public void ActiveTutorialViral4() {
        // Shown only when isAdmob is set; otherwise nothing happens and the flag stays unset, so
        // it can be offered again later.
        if (!isAdmob) {
            return;
        }

        objViral4.SetActive(true);
        tutorialViral4 = 1;
        EncryptedPlayerPrefs.SetInt("tutorialViral4", 1);

        SetState(GameState.PAUSE);

        Time.timeScale = 0;
    }

    public void ActiveTutorialViral5() {
        if (!isAdmob) {
            return;
        }

        objViral5.SetActive(true);
        tutorialViral5 = 1;
        EncryptedPlayerPrefs.SetInt("tutorialViral5", 1);

        SetState(GameState.PAUSE);

        Time.timeScale = 0;
    }

    public void DeactiveTutorialStart() {
        objTutorial.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;

        // Closing the start tutorial chains straight into the charge tip when it has not been
        // seen. The state was just set to PLAY, so that tip's state guard lets it through.
        if (Instance.tutorialTipCharge == 0) {
            Instance.ActiveTutorialTipCharge();
        }
    }

    public void DeactiveTutorialCharacter() {
        objCharacterUp.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialItem() {
        objItemUp.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipAbility() {
        objTipAbility.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipPotion() {
        objTipPotion.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipAngel() {
        objTipAngel.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
        // GameObject.Find only finds active objects, so an object named Angel carrying
        // AngelManager must be active in the scene when this tip closes.
        GameObject.Find("Angel").GetComponent<AngelManager>().ActiveSpeed(0.5f);
    }

    public void DeactiveTutorialTipAir() {
        objTipAir.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipChest() {
        objTipChest.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipTooltip() {
        objTipTooltip.SetActive(false);
    }

    public void DeactiveTutorialShop() {
        objTipShop.SetActive(false);
        // The state goes back to GAMEOVER, not PLAY, and time is unfrozen before OpenShop runs.
        SetState(GameState.GAMEOVER);
        Time.timeScale = 1;

        OpenShop();
    }

    public void DeactiveTutorialDeco() {
        objTipDeco.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipCharge() {
        objTipCharge.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialTipSpecial() {
        objTipSpecial.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialViral1() {
        objViral1.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialViral2() {
        objViral2.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialViral3() {
        objViral3.SetActive(false);
    }

    public void DeactiveTutorialViral4() {
        objViral4.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void DeactiveTutorialViral5() {
        objViral5.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
    }

    public void AcceptTutorialCharacter() {
        // The tutorial is closed first so the state and time scale are restored before the shop
        // opens on its character tab.
        DeactiveTutorialCharacter();
        OpenShop();
        ShopManager.Instance.ClickCharTab();
    }

    public void CancelTutorialCharacter() {
        DeactiveTutorialCharacter();
    }

    public void AcceptTutorialItem() {
        DeactiveTutorialItem();
        OpenShop();
        ShopManager.Instance.ClickItemTab();
        // After switching to the item tab, an item is picked automatically.
        ItemTabManager.Instance.AutoItemSelect();
    }

    public void CancelTutorialItem() {
        DeactiveTutorialItem();
    }

    public void AcceptTutorialPotion() {
        DeactiveTutorialTipPotion();
        // Closing the potion tip and then calling ClickHPPotion uses a health potion as if the
        // button had been pressed.
        CharacterManager.Instance.ClickHPPotion();
    }

    public void AcceptTutorialViral1() {
        DeactiveTutorialViral1();
        temp.Set(0f, 0f, 0f);
        // Closing first restores PLAY and a time scale of 1, then one gem is dropped at the
        // origin; AcceptTutorialViral2 drops 3 and AcceptTutorialViral4 drops 200 coins the same
        // way.
        DropGem(1, temp);
    }

    public void AcceptTutorialViral2() {
        DeactiveTutorialViral2();
        temp.Set(0f, 0f, 0f);
        DropGem(3, temp);
    }

    public void AcceptTutorialViral3() {
        // Opens the store page through a market link, picking a different package depending on
        // isAdmob, then closes the popup.
        if (isAdmob) {
            Application.OpenURL("market://details?id=com.dravitix.bkafree");
        }
        else {
            Application.OpenURL("market://details?id=com.dravitix.bka");
        }
        DeactiveTutorialViral3();
    }

    public void AcceptTutorialViral4() {
        DeactiveTutorialViral4();
        temp.Set(0f, 0f, 0f);
        DropCoin(200, temp);
    }

    public void AcceptTutorialViral5() {
        DeactiveTutorialViral5();
    }

    public void DisableAngel() {
    }

    /// <summary>
    /// Acts only at game over and shows at most one popup per call because of the else-if. At level
    /// 12 with neither flag set, Viral1 comes first and Viral2 waits for a later call.
    /// </summary>
    private void CheckTutorialViral() {
        if (GetState() == GameState.GAMEOVER) {
            if (GetMonsterLevel() >= 5 && tutorialViral1 == 0) {
                ActiveTutorialViral1();
            }
            else if (GetMonsterLevel() >= 12 && tutorialViral2 == 0) {
                ActiveTutorialViral2();
            }
        }
    }

    private void Autosave() {
        // Gold is written only when it changed since the last save and the run is neither over nor
        // on a break. prevGold then records the saved amount so unchanged gold is not written
        // again.
        if (prevGold != GetHaveGold() && GetState() != GameState.GAMEOVER && GetState() != GameState.BREAKTIME) {
            SaveGold();
            SaveAcquiredGold();
            prevGold = GetHaveGold();
        }

        // Only prevScore is tracked here; the score itself is not written to storage by this
        // method.
        if (prevScore != GetCurScore() && GetState() != GameState.GAMEOVER && GetState() != GameState.BREAKTIME && GetState() != GameState.SHOP) {
            prevScore = GetCurScore();
        }

        // Play time and the high score are written on every call, whatever the state.
        EncryptedPlayerPrefs.SetFloat(saveTempString + "playTime", resultData.playTime);

        EncryptedPlayerPrefs.SetInt(saveTempString + "highscore", GetHighscore());
    }

    public void OpenOption() {
        // Options cannot open over a game over, the shop or a break time. The main UI is hidden
        // while the option screen is shown, and CloseOption brings it back.
        if (GetState() == GameState.GAMEOVER || GetState() == GameState.SHOP || GetState() == GameState.BREAKTIME) {
            return;
        }
        objMainUI.SetActive(false);
        OptionManager.Instance.OpenOption();
    }

    public void CloseOption() {
        OptionManager.Instance.CloseOption();
        objMainUI.SetActive(true);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01", false, 0.65f);
    }

    public void ActiveBuyPotion() {
        SetState(GameState.PAUSE);
        objBuyPotion.SetActive(true);
        Time.timeScale = 0;
    }

    public void AcceptBuyPotion() {
        // The state and panel are restored before the gem spend. The potion is granted only when
        // SpendGem(2) succeeds, and time is unfrozen either way.
        SetState(GameState.PLAY);
        objBuyPotion.SetActive(false);

        if (SpendGem(2)) {
            temp.Set(0f, 0f, 0f);
            PickupPotion(temp);
        }

        Time.timeScale = 1;
    }

    public void CancelBuyPotion() {
        SetState(GameState.PLAY);
        objBuyPotion.SetActive(false);
        Time.timeScale = 1;
    }

    public void EnablePlauButton() {
        objGoButton.SetActive(true);
    }

    public void DisablePlayButton() {
        objGoButton.SetActive(false);
    }

    /// <summary>
    /// The shop button is the parent object of labelShop, so the label's parent is what gets shown
    /// or hidden.
    /// </summary>
    public void EnableShopButton() {
        labelShop.transform.parent.gameObject.SetActive(true);
    }

    public void DisableShopButton() {
        labelShop.transform.parent.gameObject.SetActive(false);
    }

    public void ActivePause() {
        // Pausing is refused in every non-play screen and while an artifact is being shown.
        if (GetState() == GameState.GAMEOVER || GetState() == GameState.SHOP || GetState() == GameState.BREAKTIME || GetState() == GameState.CLEAR || isGetArtifact) {
            return;
        }

        //If the monster is dead and the next stage begins, the pause button is not working.
        if (labelStage.gameObject.GetComponent<Animation>().isPlaying) {
            return;
        }

        CancelVibration();
        // A full garbage collection is forced as the game pauses, while the pause panel covers the
        // frame time it takes.
        GC.Collect();
        objPause.SetActive(true);
        SetState(GameState.PAUSE);
        Time.timeScale = 0;

        if (isAdmob) {
            MoPubAndroid.ShowBanner("YOUR_MOPUB_AD_UNIT_ID", true);
        }
    }

    public void DisablePause() {
        objPause.SetActive(false);
        Time.timeScale = 1;
        SetState(GameState.PLAY);

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01", false, 0.65f);

        if (isAdmob) {
            // The banner shown when the pause opened is hidden again on resume.
            MoPubAndroid.ShowBanner("YOUR_MOPUB_AD_UNIT_ID", false);
        }
    }

    private void CheckEveryPlay() {}

    public void CloseGoAndShop() {
        // The close animations are started first and the objects are deactivated 0.5 s later, so
        // the animations can play before the buttons disappear.
        objGoButton.GetComponent<Animation>().Play("GoButton_Close");
        labelShop.transform.parent.gameObject.GetComponent<Animation>().Play("ShopButton_Close");
        Invoke("DisablePlayButton", 0.5f);
        Invoke("DisableShopButton", 0.5f);
    }

    public void OnWeather() {
        // weatherState 1 means rain and also starts the ambient rain sound at volume 0.35; 2 means
        // snow and has no sound. Any other value does nothing, and OffWeather mirrors the same
        // cases.
        if (weatherState == 1) {
            GameObject.Find("WeatherPanel").transform.Find("Rainfall").gameObject.SetActive(true);
            SoundManager.Instance.PlayAmbient("sfx_se_ambient_rain", 0.35f);
        }
        else if (weatherState == 2) {
            GameObject.Find("WeatherPanel").transform.Find("Snowfall").gameObject.SetActive(true);
        }
    }

    public void OffWeather() {
        if (weatherState == 1) {
            GameObject.Find("WeatherPanel").transform.Find("Rainfall").gameObject.SetActive(false);
            SoundManager.Instance.StopAmbient();
        }
        else if (weatherState == 2) {
            GameObject.Find("WeatherPanel").transform.Find("Snowfall").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// buttonPos1 to buttonPos4 hold the four button positions. Each layout places the buttons, then reads
    /// the positions back so the next switch starts from the current layout.
    /// </summary>
    public void TypeOne() {
        objMainUI.transform.Find("HPPotionButton").localPosition = buttonPos1;
        objMainUI.transform.Find("ManaPotionButton").localPosition = buttonPos2;
        objMainUI.transform.Find("WSkillButton").localPosition = buttonPos3;
        objMainUI.transform.Find("SkillButton").localPosition = buttonPos4;

        buttonPos1 = objMainUI.transform.Find("HPPotionButton").localPosition;
        buttonPos2 = objMainUI.transform.Find("ManaPotionButton").localPosition;
        buttonPos3 = objMainUI.transform.Find("WSkillButton").localPosition;
        buttonPos4 = objMainUI.transform.Find("SkillButton").localPosition;
    }

    public void TypeTwo() {
        // Swaps the pairs: the potion buttons take slots 3 and 4 and the skill buttons take slots
        // 1 and 2.
        objMainUI.transform.Find("HPPotionButton").localPosition = buttonPos3;
        objMainUI.transform.Find("ManaPotionButton").localPosition = buttonPos4;
        objMainUI.transform.Find("WSkillButton").localPosition = buttonPos1;
        objMainUI.transform.Find("SkillButton").localPosition = buttonPos2;

        // Reading back gives each slot its own value again, since WSkillButton was just placed at
        // slot 1. So buttonPos1 to buttonPos4 keep their values, and TypeOne and TypeTwo can be
        // called repeatedly in any order.
        buttonPos1 = objMainUI.transform.Find("WSkillButton").localPosition;
        buttonPos2 = objMainUI.transform.Find("SkillButton").localPosition;
        buttonPos3 = objMainUI.transform.Find("HPPotionButton").localPosition;
        buttonPos4 = objMainUI.transform.Find("ManaPotionButton").localPosition;
    }

    public void ScreenshotPause() {
        // Toggles between 1 and 0: 1 becomes 0 and 0 becomes 1. A fractional scale such as 0.3
        // would become 0.7 rather than toggling.
        Time.timeScale = 1 - Time.timeScale;
    }

    public void DisplayHitCombo(Transform objTrans) {
        // sb is a reused StringBuilder, so it is cleared before each label is built.
        sb.Length = 0;

        tempHitCount = GetMonsterHitCount();
        hitLabel.text = sb.AppendFormat("{0}HIT", tempHitCount.ToString()).ToString();

        // The label is placed 300 units to the right of the hit object. tempPos keeps that
        // position for DisappearHitCount, which shifts it again.
        tempPos = objTrans.transform.localPosition;
        hitLabel.gameObject.transform.localPosition = tempPos;
        tempPos.x += 300f;
        hitLabel.gameObject.transform.localPosition = tempPos;

        // A combo already on screen is hidden and its pending DisappearHitCount cancelled, so each
        // new hit restarts the 1 s timer instead of stacking timers.
        if (hitLabel.gameObject.activeSelf) {
            hitLabel.gameObject.SetActive(false);
            CancelInvoke("DisappearHitCount");
        }

        hitLabel.gameObject.SetActive(true);

        Invoke("DisappearHitCount", 1f);

        SocialManager.Instance.UnlockProgressAirAchievements(tempHitCount);
    }

    private void DisappearHitCount() {
        // Below 10 hits the score is 100 per hit, so 7 hits give 700. From 10 hits on it is 100
        // times the count rounded down to tens times the count, so 23 hits give 100 × 20 × 23 =
        // 46000.
        int comboScore = 100 * hitCount;

        if (hitCount >= 10) {
            comboScore = 100 * (hitCount / 10 * 10) * hitCount;
        }

        // tempPos was 300 to the right of the hit object, so moving it 500 to the left places the
        // score popup 200 to the left of that object.
        tempPos.x -= 500f;
        AddScore(comboScore, tempPos);

        // Resetting hitCount starts the next combo from zero once the label times out.
        hitCount = 0;

        hitLabel.gameObject.SetActive(false);
    }

    public void Vibrate(float power = 1f, float time = 0.1f, bool bStroke = true) {
        // Nothing happens while paused. Otherwise, when the vibrate option is 1 and bStroke is
        // true, CancelVibration is scheduled after time seconds.
        if (GetState() == GameState.PAUSE) {
            return;
        }

        if (OptionManager.Instance.GetVibrateOption() == 1 && bStroke == true) {
            Invoke("CancelVibration", time);
        }
    }

    public void CancelVibration() {
    }
}

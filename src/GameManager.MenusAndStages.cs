/*
 * Holds the partial GameManager logic for stage flow, menus, rewards and input routing.
 * Getter/setter pairs keep gold, score, monster level and high score beside a shifted copy, and
 * any mismatch ends the session through ProceedCheatUser. Stage unlocks live in a saved
 * 12-character string of '0'/'1' flags per slot; UnlockStage, GetClearStageCount and
 * IsClearedStage all read or write it. Directional key handlers send input to whichever panel or
 * GameState is active, in a fixed priority order. Ad, purchase and offerwall callbacks grant gems
 * and control the banner, while share and snapshot methods freeze the game with Time.timeScale.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Does anything only in endless mode. Monster level starts at 31 and the cap rises to 63, so
    /// UpdateProgress and SetStageMonsterMaxLevel see those values instead of the per-stage range.
    /// </summary>
    private void SetDataMode(){
        if(isEndlessMode){
            SetMonsterLevel(31);
            MonsterMaxLevel = 63;
            objDistance.SetActive(true);
            // Reloads the distance saved under the save prefix, so an endless run resumes its
            // meter count.
            varDistance = EncryptedPlayerPrefs.GetFloat(saveTempString + "distance");
            // Adding 0 leaves varDistance unchanged and only redraws the label from the value just
            // loaded.
            DistanceProceed(0);         
        }
    }    


    /// <summary>
    /// Enters the rest screen between stages. It stops the character and scrolling, switches state,
    /// shows the panel, refills HP and mana, and swaps the background music.
    /// </summary>
    public void ActiveBreakTime(){
        System.GC.Collect();
        CharacterManager.Instance.Stop();
        Instance.SetScroll(false);
        SetState(GameState.BREAKTIME);
        objBreaktime.SetActive(true);   
        CharacterManager.Instance.HealHP(100, true);
        CharacterManager.Instance.HealMana(100, true);
        SoundManager.Instance.PlayBGM("sfx_bgm_breaktime", 0.35f);
    }
  
    #region LAYER SUPPORT
    private void DisableSpeedLock(){

    }
    #endregion

    #region ARTIFACT USE EFFECT
    /// <summary>
    /// Scans all three equipped slots, so an artifact number held in more than one slot flashes
    /// every matching slot's effect. A number in no slot shows nothing.
    /// </summary>
    public void PlayEffectUseArtifact(int num){
        for(int i=0;i<3;i++){
            if(charArtifact[i]==num){
                if(i==0){
                    objEffectArtifact1.SetActive(true);
                    // Invoke looks the method up by its string name, so renaming
                    // DisableEffectUseArtifact1 to 3 without changing these strings stops the
                    // effects from turning off.
                    Invoke("DisableEffectUseArtifact1", 1.0f);
                }else if(i==1){
                    objEffectArtifact2.SetActive(true);
                    Invoke("DisableEffectUseArtifact2", 1.0f);
                }else{
                    objEffectArtifact3.SetActive(true);
                    Invoke("DisableEffectUseArtifact3", 1.0f);
                }
            }
        }
    }
    private void DisableEffectUseArtifact1(){
        objEffectArtifact1.SetActive(false);
    }
    private void DisableEffectUseArtifact2(){
        objEffectArtifact2.SetActive(false);
    }
    private void DisableEffectUseArtifact3(){
        objEffectArtifact3.SetActive(false);
    }
    #endregion

    #region CHEAT USER
    /// <summary>
    /// Shows the cheat message with the tag of the value that failed its check, then quits one
    /// second later.
    /// </summary>
    public void ProceedCheatUser(string temp){
        DisplayError("You are cheater!! " + temp, 1.0f, 0);
        // Invoke runs on scaled time, so while Time.timeScale is 0 (as ActiveShare sets it) the
        // quit waits until time resumes.
        Invoke("Quit", 1.0f);
    }

    private void Quit(){
        Application.Quit();
    }
    #endregion



    #region GET,SET DATA FUNCTION
    /// <summary>
    /// Stores gold and a copy shifted by a fixed offset. For example, SetHaveGold(500) stores a
    /// checksum of 9317502. Always change gold through this method, or the next GetHaveGold sees a
    /// mismatch.
    /// </summary>
    public void SetHaveGold(long amount){
        coinAmount = amount;
        coinAmountCheckSum = coinAmount + 9317002;
    }

    /// <summary>
    /// If coinAmount was changed without its checksum, say to 9999, then 9999 + 9317002 no longer
    /// equals 9317502. The call reports a cheater and returns 0 instead of the altered value.
    /// </summary>
    public long GetHaveGold(){
        if(coinAmount + 9317002 != coinAmountCheckSum){
            ProceedCheatUser("gold");
            return 0;   
        }

        return coinAmount;
    }

    /// <summary>
    /// Same scheme with int. In C#'s default unchecked context a score near int.MaxValue wraps
    /// identically here and in GetCurScore, so the comparison still holds.
    /// </summary>
    public void SetCurScore(int score){
        curScore = score;
        curScoreCheckSum = score + 9317002;
    }

    public int GetCurScore(){
        if(curScore + 9317002 != curScoreCheckSum){
            ProceedCheatUser("curScore");
            return 0;   
        }
        return curScore;
    }

    /// <summary>
    /// Keeps the checksum for the monster level. UpdateProgress reads the MonsterLevel field
    /// directly, so that path does not run this check.
    /// </summary>
    public void SetMonsterLevel(int lv){
        MonsterLevel = lv;
        MonsterLevelCheckSum = MonsterLevel + 9317002;
    }

    public int GetMonsterLevel(){
        if(MonsterLevel + 9317002 != MonsterLevelCheckSum){
            ProceedCheatUser("monLevel");
            return 0;   
        }
        return MonsterLevel;
    }

    public void SetHighscore(int data){
        highScore = data;
        highScoreCheckSum = highScore + 9317002;
    }

    public int GetHighscore(){
        if(highScore + 9317002 != highScoreCheckSum){
            ProceedCheatUser("highscore");
            return 0;   
        }
        return highScore;
    }

    /// <summary>
    /// True whenever resultData.saveKingdom is positive; zero or negative gives false.
    /// </summary>
    public bool IsItBeginning(){
        if(resultData.saveKingdom > 0){
            return true;   
        }
        return false;
    }
    #endregion

    #region ANGEL STONE
    public bool IsGoldStone(){
        return bFirstOpenChest;
    }

    public bool IsAngelStone(){
        return bAngelStone;
    }
    
    /// <summary>
    /// Adds to the running distance and shows it as whole meters at five distance units per meter.
    /// </summary>
    private void  DistanceProceed(float dist){
        varDistance += dist;
        // The int cast truncates, e.g. varDistance 1234 gives 246m.
        int meters = (int)(varDistance/5);
        objDistance.GetComponent<UILabel>().text = meters.ToString() + "m";   
    }

    public void DisableAngelStone(){
        bAngelStone = false;
    }
    #endregion ANGEL STONE

    #region AD HANDLER
    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus){
            Debug.Log("go to Background");
            // Pauses only if the game-over panel is not showing, so that screen is not covered by
            // the pause menu.
            if(!objGameover.activeSelf){
                ActivePause();  
            }
            // Lets the four button anchors run again, so they can reposition after the app
            // resumes.
            objMainUI.transform.Find("HPPotionButton").GetComponent<UIAnchor>().runOnlyOnce = false;
            objMainUI.transform.Find("ManaPotionButton").GetComponent<UIAnchor>().runOnlyOnce = false;
            objMainUI.transform.Find("WSkillButton").GetComponent<UIAnchor>().runOnlyOnce = false;
            objMainUI.transform.Find("SkillButton").GetComponent<UIAnchor>().runOnlyOnce = false;
        }else{
            Debug.Log("go to Foreground");
            TnkAd.Plugin.Instance.queryPoint("testhandler");
            // Reads the current button positions into buttonPos1 to 4. In layout 1 the potions
            // fill slots 1–2 and the skills 3–4; in any other layout the pairs are swapped before
            // TypeTwo is called.
            if(OptionManager.Instance.GetButtonOption()==1){
                buttonPos1=objMainUI.transform.Find("HPPotionButton").localPosition;
                buttonPos2=objMainUI.transform.Find("ManaPotionButton").localPosition;
                buttonPos3=objMainUI.transform.Find("WSkillButton").localPosition;
                buttonPos4=objMainUI.transform.Find("SkillButton").localPosition;

                TypeOne();
            }else{
                buttonPos3=objMainUI.transform.Find("HPPotionButton").localPosition;
                buttonPos4=objMainUI.transform.Find("ManaPotionButton").localPosition;
                buttonPos1=objMainUI.transform.Find("WSkillButton").localPosition;
                buttonPos2=objMainUI.transform.Find("SkillButton").localPosition;

                TypeTwo();
              
            }
            // Locks the anchors again so they do not keep overriding the positions just applied.
            objMainUI.transform.Find("HPPotionButton").GetComponent<UIAnchor>().runOnlyOnce = true;
            objMainUI.transform.Find("ManaPotionButton").GetComponent<UIAnchor>().runOnlyOnce = true;
            objMainUI.transform.Find("WSkillButton").GetComponent<UIAnchor>().runOnlyOnce = true;
            objMainUI.transform.Find("SkillButton").GetComponent<UIAnchor>().runOnlyOnce = true;
            // Shows the banner on return only when the artifact panel is open and ads are still
            // enabled.
            if(objArtifactPanel.activeSelf&&isAdmob){
                MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
            }
            DoShowMessageRewardVideoRewarded();
        }
    }

    public void ClickRemoveAds(){
    }

    public void DisableRemoveAds(){
        if(isAdmob){
            MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
        }
    }
    public void SuccessRemoveAds(){
        DisableRemoveAds();
        isAdmob = false;
        EncryptedPlayerPrefs.SetInt("RemoveAds",1);
    }
    

    /// <summary>
    /// Plays a rewarded video unless the shop is open, a game-over or break-time animation is
    /// running, or the rebirth panel is visible. rewardType records which reward the result belongs
    /// to.
    /// </summary>
    public void ShowVideoAds(int type){     
        if(GetState()==GameState.SHOP) return;

        if(objGameover.GetComponent<Animation>().isPlaying)return;
        if(objBreaktime.GetComponent<Animation>().isPlaying)return;

        if(objRebirth.activeSelf)return;

        // With no video loaded it shows a loading message and returns before rewardType or any
        // button changes.
        if(!rewardBasedVideo.IsLoaded()){
            DisplayError(Localization.Get("LoadingVideo"), 2.0f, 0);
            return;
        }

        rewardType = type;

        // Type 1 hides WatchButton and type 2 hides WatchButton2 on the game-over panel, so each
        // reward can be requested only once. Other types hide neither.
        if(rewardType == 1){
            objGameover.transform.Find("WatchButton").gameObject.SetActive(false);
        }else if(rewardType == 2){
            objGameover.transform.Find("WatchButton2").gameObject.SetActive(false);
        }

        if(rewardBasedVideo.IsLoaded()){
            // Clears the reward flag before showing, so only a VideoFinish during this video marks
            // it rewarded.
            _isRewardVideoRewarded = false;
            rewardBasedVideo.Show();
        }
    }

    /// <summary>
    /// Sets the flag that marks the current video as rewarded; it is cleared again each time
    /// ShowVideoAds shows a video.
    /// </summary>
    public void VideoFinish()
    {
         _isRewardVideoRewarded = true;
        Debug.Log("Video Finish");
    }
    #endregion

    /// <summary>
    /// Grants 20 gems with a message only inside the fixed calendar window coded in these nested
    /// checks, using the device's local clock. Outside it, nothing happens.
    /// </summary>
    private void ProceedLunarNewYearEvent(){
        if(System.DateTime.Now.Year == 2015){
            if(System.DateTime.Now.Month == 2){
                if(System.DateTime.Now.Day >=16 && System.DateTime.Now.Day <=23){
                    // On the window's first day the reward is given only from hour 15 onward.
                    if(System.DateTime.Now.Day == 16){
                        if(System.DateTime.Now.Hour < 15){
                            return;
                        }
                    }
                    CharacterManager.Instance.AddGem(20);
                    DisplayError(Localization.Get("LunarEventReward"), 2.0f, 0);
                }
            }
        }
    }

    #region MANAGE KEY
    /// <summary>
    /// Routes an up key by priority: an animating game-over panel blocks it, then the artifact
    /// panel, shop tab, game-over menu and pause menu. During play it triggers an air attack
    /// instead.
    /// </summary>
    private void ChangeUpMenu(){
        if(objGameover.GetComponent<Animation>().isPlaying)return;
        if(ArtifactEquipManager.Instance.IsOpened()){
            ArtifactEquipManager.Instance.UpMenu();
        }else if(GetState()==GameState.SHOP){
            switch(ShopManager.Instance.GetTabType()){
            case 0: ShopManager.Instance.UpInCharacterTab();break;
            case 1: ShopManager.Instance.UpInItemTab();break;
            case 2: ShopManager.Instance.UpInPotionTab();break;
            }
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false,0.65f);
        }else if(GetState()==GameState.GAMEOVER){
            // Moves the game-over highlight up, stopping at 0 rather than wrapping.
            posOverMenu--;
            if(posOverMenu<0) posOverMenu = 0;
            ChangeOverMenu(posOverMenu);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02",false,0.65f);
        }else if(GetState()==GameState.PAUSE){
            posPauseMenu--;
            if(posPauseMenu<0) posPauseMenu = 0;
            ChangePauseMenu(posPauseMenu);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02",false,0.65f);
        }else if(GetState()==GameState.PLAY){
            CharacterManager.Instance.AttackMonsterAir();
        }
    }

    /// <summary>
    /// Mirrors ChangeUpMenu with the same priority order, moving selections down.
    /// </summary>
    private void ChangeDownMenu(){
        if(objGameover.GetComponent<Animation>().isPlaying)return;
        if(ArtifactEquipManager.Instance.IsOpened()){
            ArtifactEquipManager.Instance.DownMenu();
        }else if(GetState()==GameState.SHOP){
            switch(ShopManager.Instance.GetTabType()){
            case 0: ShopManager.Instance.DownInCharacterTab();break;
            case 1: ShopManager.Instance.DownInItemTab();break;
            case 2: ShopManager.Instance.DownInPotionTab();break;
            }
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false,0.65f);
        }else if(GetState()==GameState.GAMEOVER){
            // The game-over menu has three entries, so the index stops at 2.
            posOverMenu++;
            if(posOverMenu>2) posOverMenu = 2;
            ChangeOverMenu(posOverMenu);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02",false,0.65f);
        }else if(GetState()==GameState.PAUSE){
            // The pause menu has four entries, so the index stops at 3.
            posPauseMenu++;
            if(posPauseMenu>3) posPauseMenu = 3;
            ChangePauseMenu(posPauseMenu);
            SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_02",false,0.65f);
        }else if(GetState()==GameState.PLAY){
            CharacterManager.Instance.AttackMonsterAir();
        }
    }

    /// <summary>
    /// Checks shop first, then play, then the option window, then the artifact panel. Unlike
    /// up/down, it has no game-over animation guard.
    /// </summary>
    private void ChangeLeftMenu(){
        if(GetState()==GameState.SHOP){
            // Only the item tab (type 1) moves left or right; other shop tabs ignore the key.
            if(ShopManager.Instance.GetTabType()==1){
                ShopManager.Instance.LeftInItemTab();
                SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false,0.65f);
            }
        }else if(GetState()==GameState.PLAY){
            CharacterManager.Instance.AttackMonsterAir();
        }else if(OptionManager.Instance.IsOpend()){
            OptionManager.Instance.ChangeOption(0); 
        }else if(ArtifactEquipManager.Instance.IsOpened()){
            ArtifactEquipManager.Instance.LeftMenu();
        }
    }

    private void ChangeRightMenu(){
        if(GetState()==GameState.SHOP){
            if(ShopManager.Instance.GetTabType()==1){
                ShopManager.Instance.RightInItemTab();
                SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01",false,0.65f);
            }   
        }else if(GetState()==GameState.PLAY){
            CharacterManager.Instance.AttackMonsterAir();
        }else if(OptionManager.Instance.IsOpend()){
            OptionManager.Instance.ChangeOption(1);     
        }else if(ArtifactEquipManager.Instance.IsOpened()){
            ArtifactEquipManager.Instance.RightMenu();
        }
    }

    /// <summary>
    /// Uses the special item only during play; other states ignore it.
    /// </summary>
    private void PressedRT(){
        if(GetState()==GameState.PLAY){
            UseSpecialItem();
        }
    }

    /// <summary>
    /// Highlights the selected game-over button and dims the other two. Values outside 0–2 leave
    /// the colors unchanged.
    /// </summary>
    private void ChangeOverMenu(int pos){
        switch(pos){
        case 0:
            objGameover.transform.Find("ShopButton").GetComponent<UISprite>().color =  activeColor;
            objGameover.transform.Find("RetryButton").GetComponent<UISprite>().color =  disableColor;
            objGameover.transform.Find("MainMenuButton").GetComponent<UISprite>().color =  disableColor;
            break;
        case 1:
            objGameover.transform.Find("ShopButton").GetComponent<UISprite>().color =  disableColor;
            objGameover.transform.Find("RetryButton").GetComponent<UISprite>().color =  activeColor;
            objGameover.transform.Find("MainMenuButton").GetComponent<UISprite>().color =  disableColor;
            break;
        case 2:
            objGameover.transform.Find("ShopButton").GetComponent<UISprite>().color =  disableColor;
            objGameover.transform.Find("RetryButton").GetComponent<UISprite>().color =  disableColor;
            objGameover.transform.Find("MainMenuButton").GetComponent<UISprite>().color =  activeColor;
            break;
        }
    }

    /// <summary>
    /// Same as ChangeOverMenu for the four pause buttons, indexes 0–3.
    /// </summary>
    private void ChangePauseMenu(int pos){
        switch(pos){
        case 0:
            objPause.transform.Find("ResumeButton").GetComponent<UISprite>().color =  activeColor;
            objPause.transform.Find("ArtifactButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("OptionButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("QuitButton").GetComponent<UISprite>().color =  disableColor;
            break;      
        case 1:
            objPause.transform.Find("ResumeButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("ArtifactButton").GetComponent<UISprite>().color =  activeColor;
            objPause.transform.Find("OptionButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("QuitButton").GetComponent<UISprite>().color =  disableColor;
            break;
        case 2:
            objPause.transform.Find("ResumeButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("ArtifactButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("OptionButton").GetComponent<UISprite>().color =  activeColor;
            objPause.transform.Find("QuitButton").GetComponent<UISprite>().color =  disableColor;
            break;
        case 3:
            objPause.transform.Find("ResumeButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("ArtifactButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("OptionButton").GetComponent<UISprite>().color =  disableColor;
            objPause.transform.Find("QuitButton").GetComponent<UISprite>().color =  activeColor;
            break;
        }
    }
    #endregion
    #region DEACTIVE FUNCTION

    /// <summary>
    /// Closes only the first visible tip, in this fixed order, one per call. It returns true after
    /// closing, except for the chest tip, and false when nothing was open.
    /// </summary>
    private bool DeactivePopup(){
        if(objTutorial.activeSelf){
            DeactiveTutorialStart();
            return true;
        }else if(objTipDeco.activeSelf){
            DeactiveTutorialDeco();
            return true;
        }else if(objTipAngel.activeSelf){
            DeactiveTutorialTipAngel();
            return true;
        }else if(objTipAir.activeSelf){
            DeactiveTutorialTipAir();
            return true;
        }else if(objTipChest.activeSelf){
            // The chest tip is closed, but the call still returns false.
            DeactiveTutorialTipChest();
            return false;
        }else if(objTipShop.activeSelf){
            DeactiveTutorialShop();
            return true;
        }else if(objTipTooltip.activeSelf){
            DeactiveTutorialTipTooltip();
            return true;
        }
        return false;
    }
    #endregion


    #region JOYPAD
    /// <summary>
    /// Always returns false, so every caller takes its no-joypad branch.
    /// </summary>
    public bool CheckJoyPad(){
        return false;
    }

    /// <summary>
    /// Sets the skill icon by character (1 uses the sword texture, any other the fire texture),
    /// then configures prompts for joypad or keypad.
    /// </summary>
    private void SetUIforJoyPad(){
        if(selectedChar==1){
            objFireballButton.transform.Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/sk_sword") as Texture;
        }else{
            objFireballButton.transform.Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/sk_fire") as Texture;
        }

        // With CheckJoyPad returning false, only the else branch runs. It shows the touch close
        // button and hides the pad-button graphics on the main HUD.
        if(CheckJoyPad()){
            objShop.transform.Find("CloseButton").gameObject.SetActive(true);
            objShop.transform.Find("CloseButtonNoPad").gameObject.SetActive(false);
            objShop.transform.Find("Right").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/pad_rb") as Texture;
            objShop.transform.Find("Left").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/pad_lb") as Texture;
            objItemPanel.transform.Find("BuyButton").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_a") as Texture;
            objItemPanel.transform.Find("EnchantButton").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_y") as Texture;

            objClearPanel.transform.Find("Button").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_a") as Texture;

            objMainUI.transform.Find("HPPotionButton").Find("Button").gameObject.SetActive(true);
            objMainUI.transform.Find("HPPotionButton").Find("Key").gameObject.SetActive(false);
            objMainUI.transform.Find("ManaPotionButton").Find("Button").gameObject.SetActive(true);
            objMainUI.transform.Find("ManaPotionButton").Find("Key").gameObject.SetActive(false);
            objMainUI.transform.Find("WSkillButton").Find("Button").gameObject.SetActive(true);
            objMainUI.transform.Find("WSkillButton").Find("Key").gameObject.SetActive(false);
            objMainUI.transform.Find("SkillButton").Find("Button").gameObject.SetActive(true);
            objMainUI.transform.Find("SkillButton").Find("Key").gameObject.SetActive(false);
            objMainUI.transform.Find("SpecialButton").Find("Button").gameObject.SetActive(true);
            objMainUI.transform.Find("SpecialButton").Find("Key").gameObject.SetActive(false);

            objTutorial.transform.Find("Move").Find("Accept").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_x") as Texture;
            objTipShop.transform.Find("Accept").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_x") as Texture;
            objTipPotion.transform.Find("Yes").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_x") as Texture;
            objTipPotion.transform.Find("No").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_y") as Texture;
            objTipAir.transform.Find("Accept").Find("Texture").GetComponent<UITexture>().mainTexture = Resources.Load("texture/xbox_x") as Texture;

            ArtifactEquipManager.Instance.SetJoyPad();
        }else{
            objShop.transform.Find("CloseButton").gameObject.SetActive(false);
            objShop.transform.Find("CloseButtonNoPad").gameObject.SetActive(true);

            objMainUI.transform.Find("HPPotionButton").Find("Button").gameObject.SetActive(false);
            objMainUI.transform.Find("ManaPotionButton").Find("Button").gameObject.SetActive(false);
            objMainUI.transform.Find("WSkillButton").Find("Button").gameObject.SetActive(false);
            objMainUI.transform.Find("SkillButton").Find("Button").gameObject.SetActive(false);
            objMainUI.transform.Find("SpecialButton").Find("Button").gameObject.SetActive(false);
            objOptionWindow.transform.Find("CloseButton").Find("Texture").gameObject.SetActive(false);
            ArtifactEquipManager.Instance.SetKeyPad();
        }
    }
    #endregion
    #region ARTIFACT MANAGE
    /// <summary>
    /// Opens the artifact panel and, with ads enabled, calls the banner with false.
    /// </summary>
    public void OpenArtifactInven(){
        ArtifactEquipManager.Instance.Open();
        if(isAdmob){
            MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
        }
    }
    /// <summary>
    /// After closing, it rebuilds the artifact abilities and reloads the character's artifacts, so
    /// equipment changes apply before play resumes.
    /// </summary>
    public void CloseArtifactInven(){
        ArtifactEquipManager.Instance.Close();
        InitArtifactAbility();
        LoadCharArtifact(1);
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01",false,0.65f);
        if(isAdmob){
            MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", true);
        }
    }
    /// <summary>
    /// A boss forces 100%. Otherwise the percentage is the monster level's position within the
    /// current stage's ten-level band.
    /// </summary>
    public void UpdateProgress(bool isBoss=false){
        Debug.Log("******** UpdateProgress");
        // Example: posStage 1, MonsterLevel 15, MonsterMaxLevel 20 gives (15-1-10)/(20-10)*100 =
        // 40. The int cast truncates.
        int percent = (int)((float)(MonsterLevel-1-posStage*10)/(MonsterMaxLevel-posStage*10)*100.0f);
        if(isBoss){
            labelProgress.text = Localization.Get("Progress") + " : 100%";
        }else{
            labelProgress.text = Localization.Get("Progress") + " : " + percent.ToString() + "%";
        }
    }
    /// <summary>
    /// num is 1-based. It replaces that character of the slot's stage string with '1'. The default
    /// string has only stage 1 unlocked.
    /// </summary>
    private void UnlockStage(int num){
        string stateStage = EncryptedPlayerPrefs.GetString("Slot" + posSlot.ToString() + "_StateStage", "100000000000");
        // Example: num 3 on "100000000000" removes index 2 and inserts '1' there, giving
        // "101000000000". A num outside 1–12 makes Remove throw.
        string unlockedState = stateStage.Remove(num-1, 1);
        unlockedState = unlockedState.Insert(num-1, "1");
        EncryptedPlayerPrefs.SetString("Slot" + posSlot.ToString() + "_StateStage", unlockedState);
    }

    /// <summary>
    /// Stage caps are multiples of ten: posStage 2 gives 30. Endless mode keeps the cap from
    /// SetDataMode.
    /// </summary>
    private void SetStageMonsterMaxLevel(){
        if(!isEndlessMode) MonsterMaxLevel = (posStage+1)*10;
    }

    /// <summary>
    /// Saves before switching to CLEAR. The first clear of stage 0 unlocks the newbie achievement
    /// once, guarded by bNewbie.
    /// </summary>
    private void ClearStage(){
        objClearPanel.SetActive(true);
        Autosave();
        SetState(GameState.CLEAR);
        if(!bNewbie && posStage == 0){
            SocialManager.Instance.UnlockProgressNewbiegAchievement();
            bNewbie = true;
        }
    }

    /// <summary>
    /// Saves the next stage index, unlocks it, and restarts through Retry(2).
    /// </summary>
    public void NextStage(){
        EncryptedPlayerPrefs.SetInt("StagePos",posStage+1);
        // posStage is 0-based and UnlockStage is 1-based, so the next stage is posStage + 2. For
        // example, stage 0 unlocks string index 1.
        UnlockStage(posStage+2);
        Retry(2);
    }

    /// <summary>
    /// Converts the 0-based posStage to a 1-based stage number.
    /// </summary>
    public int GetStage(){
        return posStage+1;
    }
    #endregion

    #region SPECIAL ITEM
    /// <summary>
    /// The fifth character of itemName must be a digit from 1 up to the number of special textures.
    /// It chooses both the icon and typeSpecial.
    /// </summary>
    public void SetSpecialItem(string itemName){
        // Example: a fifth character '3' gives index 2, texture specialTexture[2] and typeSpecial
        // 3 (Run). A non-digit throws FormatException, and a name shorter than five characters
        // throws ArgumentOutOfRangeException.
        int specialIndex = int.Parse(itemName.Substring(4,1))-1;
        textureSpecailItem.mainTexture = specialTexture[specialIndex] as Texture;
        typeSpecial = specialIndex+1;
        // The item display is shown only when tutorialTipSpecial is nonzero.
        if(Instance.tutorialTipSpecial!=0){
            DisplaySpecialItem(typeSpecial);
        }
    }

    /// <summary>
    /// Does nothing unless playing and the character is alive. Otherwise it fires the stored item
    /// and empties the slot.
    /// </summary>
    public void UseSpecialItem(){
        if(GetState()!=GameState.PLAY || CharacterManager.Instance.GetState() == CharacterManager.CharState.DEAD) return;

        switch(typeSpecial){
        case 1: //Power
            CharacterManager.Instance.OnPowerEffect();
            break;
        case 2: //Meteor
            PickupMeteo();
            break;
        case 3: //Run
            CharacterManager.Instance.OnRunEffect();
            break;
        case 4: //Speed
            CharacterManager.Instance.OnSpeedEffect();
            break;
        case 5: //Super Jump
            CharacterManager.Instance.UseSpecialItem5();
            break;  
        // Type 6 triggers three bomb pickups in a row.
        case 6:
            PickupBomb();
            PickupBomb();
            PickupBomb();
            break;
        }
        // Runs for every type, including 0 or unknown ones, so the slot is cleared even when no
        // case matched.
        textureSpecailItem.mainTexture = null;
        typeSpecial = 0;
    }
    #endregion SPECIAL ITEM

    #region BUTTON LEFT
    /// <summary>
    /// On release, a visible charge effect means the hold reached full charge. That releases a
    /// power attack for the selected character and resets bCharge.
    /// </summary>
    public void LeftSkillButtonUp(){
        if(CharacterManager.Instance.objChargeEffect.activeSelf){
            CharacterManager.Instance.OffChargeEffect();
            CharacterManager.Instance.PowerAttack(selectedChar);
            Debug.Log("PowerAttack!!");
            bCharge = false;
        }
        // LeftSkillButtonDown turned auto attack off, so it is turned back on 0.6 seconds after
        // release if the option is set.
        if(bAutoAttack){
            Invoke("OnAutoAttack", 0.6f);
        }

        objChargeBar.SetActive(false);
    }

    private void OnAutoAttack()
    {
        CharacterManager.Instance.OnAutoAttack();
    }

    private void OffAutoAttack()
    {
        CharacterManager.Instance.OffAutoAttack();
    }

    /// <summary>
    /// Character 1 uses SkillAttack3 and any other uses SkillAttack2. The press time is recorded
    /// for the charge bar.
    /// </summary>
    public void LeftSkillButtonDown(){
        if(GetState()==GameState.PLAY){
            if(selectedChar == 1){
                CharacterManager.Instance.SkillAttack3();
            }else{
                CharacterManager.Instance.SkillAttack2();
            }
            // Auto attack stays off for the hold so it does not interfere with charging.
            CharacterManager.Instance.OffAutoAttack();
            timeButtonA = Time.time;
            objChargeBar.SetActive(true);

            UpdateChargeBar();
        }
    }

    /// <summary>
    /// Fills the bar from the time since the press. bCharge starts the charge effect only once per
    /// hold.
    /// </summary>
    public void UpdateChargeBar(){
        // Simplifies to elapsed / chargeSpeed. With a charge speed of 2, one second gives 0.5 and
        // two seconds gives 1.0.
        sprChargeBar.fillAmount = (Time.time-timeButtonA)*100f*(0.01f/CharacterManager.Instance.GetChargeAttackSpeed());
        // The effect starts only when fillAmount equals exactly 1 while the bar is visible.
        if(!bCharge&&objChargeBar.activeSelf){
            if(sprChargeBar.fillAmount==1){
                bCharge = true;
                CharacterManager.Instance.OnChargeEffect();
            }
        }
    }
    #endregion

    /// <summary>
    /// Counts '1' flags in the slot's 12-character stage string. A blank or all-zero value counts
    /// as the default, with only stage 1 unlocked.
    /// </summary>
    public int GetClearStageCount(){
        string stateStage = EncryptedPlayerPrefs.GetString("Slot" + posSlot.ToString() + "_StateStage", "100000000000");
        // Falls back so a reset save still reports one stage instead of zero.
        if(stateStage=="000000000000" || stateStage==string.Empty || stateStage==null){
            stateStage = "100000000000";
        }
        int count=0;
        for(int i=0;i<12;i++){
            if(stateStage.Substring(i,1)=="1"){
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The stage counts as cleared when the next stage's flag is set. For example, posStage 0
    /// checks index 1.
    /// </summary>
    public bool IsClearedStage(){
        string stateStage = EncryptedPlayerPrefs.GetString("Slot" + posSlot.ToString() + "_StateStage", "100000000000");

        // The last stage (posStage 11) has no following flag, so it always returns false.
        if(posStage < 11){
            if(stateStage.Substring(posStage+1,1) == "1"){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Toggles auto attack, updates the check mark and saves the choice as 1 or 0.
    /// </summary>
    public void AutoCheck(){
        bAutoAttack = !bAutoAttack;
        if(bAutoAttack){
            OnAutoAttack();
            objMainUI.transform.Find("AutoButton").Find("Check").gameObject.SetActive(true);
            EncryptedPlayerPrefs.SetInt("AutoAttack",1);
        }else{
            OffAutoAttack();
            objMainUI.transform.Find("AutoButton").Find("Check").gameObject.SetActive(false);
            EncryptedPlayerPrefs.SetInt("AutoAttack",0);
        }
    }

    /// <summary>
    /// Each known product id adds its gem amount, shows a success message and removes ads. An
    /// unknown id does nothing.
    /// </summary>
    public void InappConfirm(string id){
        switch(id){
            case "sku_bka_inapp1":
            DisplayError(Localization.Get("PurchaseSucceed"), 1.0f, 0);
            CharacterManager.Instance.AddGem(25);
            SuccessRemoveAds();
            break;
            case "sku_bkafree_inapp2":
            DisplayError(Localization.Get("PurchaseSucceed"), 1.0f, 0);
            CharacterManager.Instance.AddGem(120);
            SuccessRemoveAds();
            break;
            case "sku_bka_inapp3":
            DisplayError(Localization.Get("PurchaseSucceed"), 1.0f, 0);
            CharacterManager.Instance.AddGem(350);
            SuccessRemoveAds();
            break;
            case "sku_bkafree_inapp4":
            DisplayError(Localization.Get("PurchaseSucceed"), 1.0f, 0);
            CharacterManager.Instance.AddGem(800);
            SuccessRemoveAds();
            break;
            case "sku_bka_inapp5":
            DisplayError(Localization.Get("PurchaseSucceed"), 1.0f, 0);
            CharacterManager.Instance.AddGem(2250);
            SuccessRemoveAds();
            break;
        }        
    }

    public void ClickOfferwall1(){
         TnkAd.Plugin.Instance.showAdList();
    }

    public void ClickOfferwall2(){
        Debug.Log("ClickOfferwall2");
    }

    /// <summary>
    /// Offerwall reward callback. The quantity string is added as gems.
    /// </summary>
    void mOnGetRewardInfo (string campaignkey, string campaignname, string quantity, string cv, string rewardkey) {
        Debug.Log("****** mOnGetRewardInfo");

        // int.Parse throws on a non-numeric quantity, and then no gems are added.
        CharacterManager.Instance.AddGem(int.Parse(quantity));
    }
    
    /// <summary>
    /// Shows the gem message whether isSuccess is true or false.
    /// </summary>
    void mOnDidGiveRewardItemRequestResult (bool isSuccess, string rewardkey)
    {
        Debug.Log("****** mOnDidGiveRewardItemRequestResult");

        DisplayError(Localization.Get("GetGems"), 1.0f, 0);
    }
    void mOnClosedOfferwall()
    {
        Debug.Log("****** mOnClosedOfferwallPage");
    }
    #region SHARE
    public void ShareFacebook(){
        Debug.Log("ShareFacebook");
    }
    public void ShareTwitter(){
        Debug.Log("ShareTwitter");
    }
    /// <summary>
    /// Coroutine that captures the full screen into playScrShot; start it with StartCoroutine.
    /// </summary>
    public IEnumerator TakeSnapshot(){
        // Waits until rendering finishes, so ReadPixels copies the completed frame.
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // Each call allocates a new texture, which DeactiveShare destroys.
        playScrShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Read screen contents into the texture
        playScrShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        playScrShot.Apply();
    }

    /// <summary>
    /// Freezes the game while the share panel is open by setting timeScale to 0 and the state to
    /// PAUSE.
    /// </summary>
    public void ActiveShare(){
        objShare.SetActive(true);
        SetState(GameState.PAUSE);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Always returns to PLAY with normal time, whatever state was active before.
    /// </summary>
    public void DeactiveShare(){
        objShare.SetActive(false);
        SetState(GameState.PLAY);
        Time.timeScale = 1;
        // Frees the snapshot texture. Call this only after TakeSnapshot has run, or there is no
        // texture to free.
        DestroyImmediate(playScrShot);
        // The third viral tutorial is shown after sharing only on the first stage, and only if it
        // has not been shown yet.
        if(posStage==0 && tutorialViral3==0) {
            ActiveTutorialViral3();
        }
    }
    #endregion
}

/*
 * Handles several parts of the run: floating pickup messages, the gold, gem and key balances,
 * opening and closing the shop, finding targets on the stage, saving and loading, leaving or
 * restarting the scene with ads, and applying equipped artifacts. All gold changes go through
 * AddGold, which SpendMoney and UpMonster use, and AddGold saves gold at once only while the state
 * is SHOP. OpenShop remembers the state it replaced in stateBeforeShop, and CloseShop restores it.
 * The target queries scan StagePool's children by clone name and return the shared objList, so
 * each query overwrites the previous result. LoadData applies the saved artifacts before it
 * branches on the saved "GameState" string.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections.Generic;

public partial class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Takes a message object from messagePool and places it at pos, with z forced to -3 and y
	/// forced to 75 for type 4. It writes data into the child "Label", styles the label by type,
	/// and schedules PushGO to return the object to the pool after t seconds. Type 3 runs int.Parse
	/// on data, so data must be an integer string.
	/// </summary>
	public void PickupMessage(Vector3 pos, string data, int type = 0, float t = 1f){

        Debug.Log("----------- VideoFinish 004");

		objTempMessage = messagePool.pop();
        Debug.Log("----------- VideoFinish 001 objTempMessage >> " + objTempMessage );

		// temp is a shared scratch field. Vector3 is a struct, so changing temp leaves the
		// caller's pos unchanged.
		temp = pos;
		temp.z = -3f;
		
		if(type == 4){ temp.y = 75f; }
		
        objTempMessage.transform.localPosition = temp;
        // Pooled objects can keep velocity from an earlier use (type 3 pushes them upward), so
        // velocity is cleared before the object is shown again.
        objTempMessage.GetComponent<Rigidbody>().velocity = Vector3.zero;
        objTempMessage.SetActive(true);
        UILabel tempLabel = objTempMessage.transform.Find("Label").GetComponent<UILabel>();

        Debug.Log("----------- VideoFinish 005");
        Debug.Log("----------- VideoFinish 005 tempLabel >> " + tempLabel);
        Debug.Log("----------- VideoFinish 005 data >> " + data);
        Debug.Log("----------- VideoFinish 005 tempLabel.text >> " + tempLabel.text);

        tempLabel.text = data;

        Debug.Log("----------- VideoFinish 005 - 1");

        Debug.Log("----------- VideoFinish 005 tempLabel.fontSize >> " + tempLabel.fontSize);

        // The size is reset to 30 every time because a pooled label keeps whatever size it had
        // before. Types 2 and 3 enlarge it below.
        tempLabel.fontSize = 30;
        
        Debug.Log("----------- VideoFinish 006");

        objTempMessage.GetComponent<UIPanel>().depth = 7;
		Debug.Log("----------- VideoFinish 007");
		
		//데미지
		if(type == 0 || type == 4) {
			// Types 0 and 4 pick the font from the current localization language and show the
			// background. They differ only in colour: white for type 0, green for type 4.
			if(Localization.language == "Korean")
                tempLabel.trueTypeFont = krFont;
			else
                tempLabel.trueTypeFont = pickupFont;
			if(type == 0)
                tempLabel.color = whiteColor;
			else
                tempLabel.color = greenColor;
			objTempMessage.transform.Find("background").gameObject.SetActive(true);
		}
		//슬로우
		else if(type == 1){
            tempLabel.color = orangeColor;
            tempLabel.trueTypeFont = enFont;
			objTempMessage.transform.Find("background").gameObject.SetActive(false);
		}
		//독데미지
		else if(type == 2){
            tempLabel.color = redColor;
            tempLabel.fontSize = 40;
            tempLabel.trueTypeFont = enFont;
			objTempMessage.transform.Find("background").gameObject.SetActive(false);
		}
		//보물 획득량 (양에 따라 글자 크기 조절하도록)
		else if(type == 3){
			// Font size and jump force grow with the amount. Data "12500" gives size 50 and force
			// 30, "1500" gives 40 and 20, and "500" keeps 30 and 10.
			int jumpPower = 10;
            tempLabel.depth = 4;
            tempLabel.trueTypeFont = enFont;
            objTempMessage.transform.localPosition = temp;
			
			if(int.Parse(data) >= 10000){
                tempLabel.fontSize = 50;
				jumpPower = 30;
			}else if(int.Parse(data) >= 1000){
                tempLabel.fontSize = 40;
				jumpPower = 20;
			}

            tempLabel.color = greenColor;
			objTempMessage.transform.Find("background").gameObject.SetActive(false);
			
			objTempMessage.GetComponent<Rigidbody>().AddForce(Vector3.up * jumpPower);
		}
	
		// A type outside 0–4 skips every branch, so the label keeps the colour, font and
		// background it had from its previous use.
		StartCoroutine(PushGO(messagePool, objTempMessage, t));
	}
	
	/// <summary>
	/// Every change to the gold balance goes through here, and a negative amount is a spend. Only
	/// positive amounts are added to the acquired-gold total. The format "#,###" prints zero as an
	/// empty string, which is why zero is handled separately; 1234567 shows as "1,234,567 G". Gold
	/// is saved at once only in the SHOP state; elsewhere SaveData writes it.
	/// </summary>
	public void AddGold(long amount) {
		SetHaveGold(GetHaveGold() + amount);
		
		if(amount > 0){
			AddAcquiredGold(amount);
		}
		
		if(GetHaveGold() == 0) {
            coinLabel.text = "0 G";
		} else {
            coinLabel.text = string.Format("{0:#,###} G", GetHaveGold());	
		}
		
		if(GetState() == GameManager.GameState.SHOP) {
			SaveGold();
		}
	}
	
	/// <summary>
	/// A cost of zero returns false and shows nothing. Not enough gold shows the NoGold error for 1
	/// second. For example, with 500 held, a cost of 300 leaves 200 and returns true.
	/// </summary>
	public bool SpendMoney(long money) {
		if(GetHaveGold() - money >= 0 && money != 0) {
			AddGold(-money);
            return true;
		} 
		else if(money != 0) {
		    DisplayError(Localization.Get("NoGold"), 1f);
			return false;
		}
        return false;
	}
	
	/// <summary>
	/// Runs the same test as SpendMoney but neither spends gold nor shows an error.
	/// </summary>
	public bool CheckMoney(int money) {
		if(GetHaveGold() - money >= 0 && money != 0) {
			return true;
		} 
		else if(money != 0) {
			return false;
		}
        return false;
	}
	
	public bool SpendGem(int amount) {
        // Callers pass the positive cost; it is spent only when enough gems are held.
        if (CharacterManager.Instance.GetGem() - amount >= 0) {
            CharacterManager.Instance.AddGem(-amount);
            return true;
        } else {
            DisplayError(Localization.Get("NoGem"), 1f);
            return false;
        }
	}
	
	public bool SpendKey(int amount) {
		// Like SpendGem, this takes a positive amount and subtracts it. On failure it shows no
		// error.
		if(CharacterManager.Instance.GetKey() - amount >= 0) {
			CharacterManager.Instance.AddKey(-amount);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Ids start at 1000, so id 1003 costs monsterArray[3].up_money. On success it enables this id,
	/// disables its up button and unlocks id+1 if that index is still inside monsterArray. The
	/// monster level then goes up by exactly one, whichever id was passed, and is saved.
	/// </summary>
	public bool UpMonster(int id) {
		if(SpendMoney(monsterArray[id - 1000].up_money)) {
			ShopManager.Instance.EnableMonster(id.ToString());
			ShopManager.Instance.DisableUpButton(id.ToString());
			if(id - 1000 + 1 < monsterArray.Length)	ShopManager.Instance.UnlockMonster((id + 1).ToString());
			
			SetMonsterLevel(GetMonsterLevel() + 1);
            SaveMonsterLv();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Holds the state that CloseShop restores.
	/// </summary>
	private GameState stateBeforeShop;
	public void OpenShop() {
		if(GetState() == GameState.GETARTIFACT) return;
        if (objGameover.GetComponent<Animation>().isPlaying) return;
		if(objTipShop.activeSelf) return;
        if (objRebirth.activeSelf) return;
        objShop.SetActive(true);

		ShopManager.Instance.CharacterUpdate();
		// If the shop is already open, this check stops SHOP from overwriting the remembered
		// state. Without it, CloseShop would restore SHOP.
		if(GetState() != GameState.SHOP) stateBeforeShop = GetState();
		SetState(GameState.SHOP);
	}
	
	public void CloseShop() {
		objShop.SetActive(false);
		SetState(stateBeforeShop);
		
		// A grade-change message held back while the shop was open is shown here, after the shop
		// closes.
		if(isChangedGrade){
			isChangedGrade = false;
			GradeChangedMessage();
		}
		
		if(objPause.activeSelf)	objPause.SetActive(false);
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_menu_01", false, 0.65f);
	}
	
	/// <summary>
	/// Linear search by id. If no item matches, a freshly constructed ITEM is returned, not null.
	/// </summary>
	public ITEM FindItem(int id) {
		for(int i = 0; i < itemArray.Length; i++) {
			if(id == itemArray[i].id) {
				return itemArray[i];
			}
		}
		return new ITEM();
	}
	
	public void UpdateSpeed() {
		// GetComponentsInChildren also returns StagePool's own transform. It includes only active
		// children, so pooled objects that are inactive are skipped.
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)") tp.GetComponent<MonsterManager>().UpdateSpeed();
			if(tp.name == "Deco(Clone)") tp.GetComponent<DecoManager>().UpdateSpeed();
			if(tp.name == "Treasure(Clone)") tp.GetComponent<TreasureManager>().UpdateSpeed();
			if(tp.name == "Food(Clone)") tp.GetComponent<FoodManager>().UpdateSpeed();
		}
		
		// updateUnit is read from LandManager after the stage objects have updated.
		updateUnit = GameObject.Find("LandManager").GetComponent<LandManager>().GetSpeed();
	}
	
	/// <summary>
	/// Deactivates only monsters and decos; treasures and food are left as they are.
	/// </summary>
	private void DeactiveAll() {
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)") tp.GetComponent<MonsterManager>().DeactiveMonster();
			if(tp.name == "Deco(Clone)") tp.GetComponent<DecoManager>().DeactiveDeco();
		}
	}
	
	/// <summary>
	/// First finds the front monster, the one with the smallest local x. It then collects non-dead
	/// monsters within 100 units of it whose x is below 630, or below 700 when BossType &gt; 0,
	/// plus any decos within 100 units.
	/// </summary>
	public List<GameObject> GetSkillTargetMonster() {
		GameObject objFront = null;
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)") {
				objFront = tp.gameObject;
				break;
			}
		}
		
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)") {
				if(tp.localPosition.x < objFront.transform.localPosition.x) objFront = tp.gameObject;
			}
		}
		
		// objList is shared by all three target queries. A caller that keeps the result past the
		// next query must copy it.
		objList.Clear();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)" && Vector3.Distance(tp.localPosition, objFront.transform.localPosition) < 100f && tp.gameObject.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD) {
				if(tp.localPosition.x < 630f) objList.Add(tp.gameObject);
				else if(tp.localPosition.x < 700f && tp.gameObject.GetComponent<MonsterManager>().BossType > 0) objList.Add(tp.gameObject);
			}
			if(objFront == null) break;
			
			if(tp.name == "Deco(Clone)" && Vector3.Distance(tp.localPosition, objFront.transform.localPosition) < 100f) {
				objList.Add(tp.gameObject);
			}
		}
		return objList;
	}
	
	/// <summary>
	/// Collects non-dead monsters within 100 units of objTmp whose x is below 630. A distance of
	/// exactly 0 is excluded, which leaves out anything at objTmp's own position. Decos within 100
	/// units are added with no x limit.
	/// </summary>
	public List<GameObject> GetExplosionTargetMonster(GameObject objTmp) {
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		objList.Clear();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)" && Vector3.Distance(tp.localPosition, objTmp.transform.localPosition) < 100f && tp.gameObject.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD) {
				if(tp.localPosition.x < 630f && Vector3.Distance(tp.localPosition, objTmp.transform.localPosition) != 0f) objList.Add(tp.gameObject);
			}
			if(objTmp == null) break;
			
			if(tp.name == "Deco(Clone)" && Vector3.Distance(tp.localPosition, objTmp.transform.localPosition) < 100f) {
				objList.Add(tp.gameObject);
			}
		}
		return objList;
	}
	
	/// <summary>
	/// Gathers monsters in the AIR state with x below 630, then keeps only the one with the
	/// smallest x. The result holds one object, or none if no such monster exists.
	/// </summary>
	public List<GameObject> GetAirTargetMonster() {
		GameObject objFront = null;
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		objList.Clear();
		foreach(Transform tp in stageChildren) {
			if(tp.name == "Monster(Clone)" && tp.gameObject.GetComponent<MonsterManager>().GetState() == MonsterManager.MonState.AIR) {
				if(tp.localPosition.x < 630f) objList.Add(tp.gameObject);
			}
		}
		
		foreach(GameObject tp in objList) {
			if(tp.name == "Monster(Clone)") {
				objFront = tp;
				break;
			}
		}
		
		foreach(GameObject tp in objList) {
			if(tp.name == "Monster(Clone)") {
				if(tp.transform.localPosition.x < objFront.transform.localPosition.x) objFront = tp;
			}
		}
		objList.Clear();
		if(objFront != null) objList.Add(objFront);
		return objList;
	}
	
	public bool IsThereDragon() {
		Transform[] stageChildren = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();
		foreach(Transform tp in stageChildren) {
			// Returns true as soon as any non-dead monster with lv of 60 or more is found.
			if(tp.name == "Monster(Clone)" && tp.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD && tp.GetComponent<MonsterManager>().lv >= 60) {
				return true;
			}
		}
		return false;
	}
	
	private void SaveMonsterLv() {
        // Every save key in this file is prefixed with saveTempString.
        EncryptedPlayerPrefs.SetInt(saveTempString + "monLv", GetMonsterLevel());
	}
	
	private void SaveGold() {
        EncryptedPlayerPrefs.SetLong(saveTempString + "gold", GetHaveGold());
	}
	
	private void LoadData() {
        // The "new" default is returned when no state has been saved. This branch also runs after
        // InitArtifactAbility and LoadCharArtifact, so the artifact bonuses are applied in both
        // cases.
        string state = EncryptedPlayerPrefs.GetString(saveTempString + "GameState", "new");
        LoadResultData();
        
        InitArtifactAbility();
        LoadCharArtifact();
        
        // For a new run: distance is zeroed, result data is reset and saved, items are set up for
        // the current mode and saved, then potions are set to 3 each in endless mode or 1 each
        // otherwise.
        if(state == "new") {
			varDistance = 0f;
			DistanceProceed(0f);
			
			InitResultData();
			SaveResultData();
            SaveMonsterLv();
			
			if(isEndlessMode) {
				CharacterManager.Instance.InitEndlessMode();
			} else {
				CharacterManager.Instance.ItemInit();
			}
            
			CharacterManager.Instance.SaveItemAll();
			CharacterManager.Instance.SaveCharacterAll();
			
			if(isEndlessMode) {
				CharacterManager.Instance.SetHPPotion(3);
				CharacterManager.Instance.SetManaPotion(3);
			} else {
				CharacterManager.Instance.SetHPPotion(1);
				CharacterManager.Instance.SetManaPotion(1);
			}
			// Runs last in the new-run branch, after items, character data and potions have been
			// set.
			CharacterManager.Instance.LoadData();
		}else{
			if(isEndlessMode) {
				ShopManager.Instance.ChangePanelForEndless();
				// A continued endless run gets a random bonfire countdown between 2000 and 7000,
				// and the same value is stored as its maximum.
				bonfireUpdateCount = Random.Range(2000f, 7000f);
				bonfireMaxCount = bonfireUpdateCount;
			}
            LoadGradeCount();
            GameContinueGetData();
		}
        // The high score is loaded in both branches.
        LoadHighscore();

	}
	
	private void SaveData() {
		SaveGold();
        SaveMonsterLv();
		CharacterManager.Instance.SaveCharacterAll();
	}
	
	
	public void SetState(GameState state) {
		gameState = state;
	}
	
	public GameState GetState() {
		return gameState;
	}
	
	public void DropTreasure(Vector3 pos) {
		PickupUsedKey(pos);
		
		// Indexes monsterArray with level minus 1, so the monster level must be at least 1. With
		// drop_money 100, highGold is 151 and gold falls in 151–302; then rateTreasureReward 20
		// turns 200 into 240.
		int highGold = (int)(monsterArray[GetMonsterLevel() - 1].drop_money * 1.5f) + 1;
		int gold = Random.Range(highGold, highGold * 2 + 1);
		gold += (int)(gold * artifactAbility.rateTreasureReward / 100f);
		
		// Keeps the two leading digits: 12345 has 5 digits, so multiple = 1000 and the result is
		// 12000; 1234 becomes 1200.
		if(gold > 999) {
			int multiple = (int)Mathf.Pow(10, (gold.ToString().Length - 2));
			gold = gold / multiple * multiple;
		}
		
		DropCoin(gold, pos);
		
		// The three drops are rolled separately: a gem at 40% (MonsterLevel 30 gives 3 gems), then
		// a potion and a mana potion at 10% each.
		if(IsChance(40) == true) {
			DropGem(MonsterLevel / 15 + 1, pos);
		}
		
		if(IsChance(10) == true) {
			PickupPotion(pos);
		}
		
		if(IsChance(10) == true) {
			PickupManaPotion(pos);
		}
	}
	
	public bool IsChance(int rate, int type = 0) {
		// The integer Random.Range excludes its upper bound and yields 0–99, so rate 40 succeeds
		// 40% of the time. A rate of 100 or more always succeeds; 0 or less never does.
		if(Random.Range(0, 100) < rate) {
			return true;
		}
		return false;
	}
	
	public Texture GetTreasureTexure(int t) {
		return treasureTexture[t] as Texture;
	}
	
	public int GetDecoDropRate() {
		// Counts calls that come within 0.5 s of the previous call. Calls at 0, 0.3 and 0.7 return
		// 1, 2, 3, and a call at 1.5 returns 1. Each gap is measured from the last call, so a
		// steady stream keeps counting up.
		if(Time.time - timeDrop < 0.5f) countDecoDrop++;
		else countDecoDrop = 1;
		timeDrop = Time.time;

		return countDecoDrop;
	}
	
	public int GetMonsterKillCount() {
		// Same chain counter as GetDecoDropRate, with a 1-second window between kills.
		if(Time.time - timeKill < 1f) killCount++;
		else killCount = 1;

		timeKill = Time.time;

		return killCount;
	}


	public int GetMonsterHitCount() {
		// Same chain counter with a 1-second window between hits.
		if(Time.time - timeHit < 1f) hitCount++;
		else hitCount = 1;
		timeHit = Time.time;

		return hitCount;
	}
	
	public void GotoMainMenu() {
		// Uses the same guards as OpenShop, and is also refused while the shop is open.
		if(GetState() == GameState.SHOP) return;
		if(objGameover.GetComponent<Animation>().isPlaying) return;
		if(objTipShop.activeSelf) return;
        if (objRebirth.activeSelf) return;
		System.GC.Collect();
		// Progress is autosaved before the menu scene replaces this one.
		Autosave();
		DisablePause();
		SoundManager.Instance.StopAmbient();
        
        if(isAdmob){
            MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
            ShowTitleInterstitialAd();
        }
        
        // The rewarded-video handlers are detached so they are not left attached to this manager
        // once the scene is replaced.
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		Application.LoadLevel("MenuScene");
	}

    public void ShowPauseInterstitialAd(){
        // Shows the interstitial for this unit, then requests the next one right away so it is
        // ready for a later call.
        MoPubAndroid.ShowInterstitialAd( "YOUR_MOPUB_PAUSE_INTERSTITIAL_AD_UNIT_ID" );
        MoPubAndroid.RequestInterstitialAd( "YOUR_MOPUB_PAUSE_INTERSTITIAL_AD_UNIT_ID"  ,string.Empty, string.Empty  ); 
    }
	
    public void ShowRetryInterstitialAd(){
        MoPubAndroid.ShowInterstitialAd( "YOUR_MOPUB_RETRY_INTERSTITIAL_AD_UNIT_ID" );
        MoPubAndroid.RequestInterstitialAd( "YOUR_MOPUB_RETRY_INTERSTITIAL_AD_UNIT_ID"  ,string.Empty, string.Empty  );     
    }
	
    public void ShowTitleInterstitialAd(){
        MoPubAndroid.ShowInterstitialAd( "YOUR_MOPUB_TITLE_INTERSTITIAL_AD_UNIT_ID" );
        MoPubAndroid.RequestInterstitialAd( "YOUR_MOPUB_TITLE_INTERSTITIAL_AD_UNIT_ID"  ,string.Empty, string.Empty  ); 
    }
	
	public void CancelMainMenu() {
		objGotoMenu.SetActive(false);
		// Always returns to PLAY, whatever the state was before.
		SetState(GameState.PLAY);
	}

	public void Retry(int type = 1) {
		if(objGameover.GetComponent<Animation>().isPlaying) return;
		if(objTipShop.activeSelf) return;
        if (objRebirth.activeSelf) return;
		System.GC.Collect();
		if(isAdmob) {
			MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
		}

		// Passing type 2 skips the interstitial; the banner call still runs.
		if(isAdmob && type != 2) {
			ShowRetryInterstitialAd();
		}

		DisablePause();
		SoundManager.Instance.StopAmbient();
        SetCurScore(0);
        // Before MainScene reloads, the score is zeroed and maximum HP is saved under the curHp
        // key.
        CharacterManager.Instance.SaveCharacter(saveTempString + "curHp", CharacterManager.Instance.GetHPMax());
        
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		Application.LoadLevel("MainScene");
	}
	
	/// <summary>
	/// Resumes play from the break screen unless its animation is still playing or the shop is
	/// open. With ads on, an interstitial is shown on a 50% roll.
	/// </summary>
	public void Keepon() {
        if (objBreaktime.GetComponent<Animation>().isPlaying) return;
		if(GetState() == GameState.SHOP) return;
		objBreaktime.SetActive(false);
		SetState(GameState.PLAY);
		CharacterManager.Instance.OnPressGo();
		SoundManager.Instance.PlayBGM("sfx_bgm_stage_01", 0.35f);
		if(isAdmob) {
			MoPubAndroid.ShowBanner("YOUR_MOPUB_BANNER_AD_UNIT_ID", false);
		}
		if(isAdmob && IsChance(50) == true) {
			ShowRetryInterstitialAd();
		}
	}
	
	public void InitArtifact() {
		// One character per artifact number 1–20, in the same order as ApplyArtfact. SetArtifact
		// marks an artifact by setting its position to '1'. This method does not save.
		artifact = "00000000000000000000";
	}
	
	public void InitCharArtifact(){
		charArtifact[0] = 0;
		charArtifact[1] = 0;
		charArtifact[2] = 0;
	}
	
	/// <summary>
	/// Reads the three equipped slots, where 0 means empty and 1–20 selects artifactTexture[value -
	/// 1]. Each artifact is applied before CharacterManager.ApplyData(type) runs. The icons are
	/// packed left to right: saved slots {0, 7, 12} show 7 in UI slot 1, 12 in UI slot 2, and leave
	/// slot 3 blank.
	/// </summary>
	private void LoadCharArtifact(int type = 0){
		charArtifact[0] = EncryptedPlayerPrefs.GetInt(saveTempString + "charArtifact1", 0);
		charArtifact[1] = EncryptedPlayerPrefs.GetInt(saveTempString + "charArtifact2", 0);
		charArtifact[2] = EncryptedPlayerPrefs.GetInt(saveTempString + "charArtifact3", 0);
		
		ApplyArtfact(charArtifact[0]);
		ApplyArtfact(charArtifact[1]);
		ApplyArtfact(charArtifact[2]);
        CharacterManager.Instance.ApplyData(type);
        
        GameObject objEquippedArtifacts = GameObject.Find("Artifact");
        objEquippedArtifacts.transform.Find("1").GetComponent<UITexture>().mainTexture = null;
        objEquippedArtifacts.transform.Find("2").GetComponent<UITexture>().mainTexture = null;
        objEquippedArtifacts.transform.Find("3").GetComponent<UITexture>().mainTexture = null;
        
   		// The label is shown only when at least one slot is filled.
   		if(charArtifact[0] == 0 && charArtifact[1] == 0 && charArtifact[2] == 0){
            objEquippedArtifacts.transform.Find("Label").gameObject.SetActive(false);
        }else{
        	objEquippedArtifacts.transform.Find("Label").gameObject.SetActive(true);
        }
        
        if(charArtifact[0] != 0){
        	objEquippedArtifacts.transform.Find("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[0] - 1] as Texture;
        }
        if(charArtifact[0] == 0 && charArtifact[1] != 0){
        	objEquippedArtifacts.transform.Find("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
        }
        if(charArtifact[0] != 0 && charArtifact[1] != 0){
        	objEquippedArtifacts.transform.Find("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
        }
        if(charArtifact[0] == 0 && charArtifact[1] == 0 && charArtifact[2] != 0){
        	objEquippedArtifacts.transform.Find("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
        }
        if(charArtifact[0] != 0 && charArtifact[1] == 0 && charArtifact[2] != 0){
        	objEquippedArtifacts.transform.Find("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
        }
        if(charArtifact[0] != 0 && charArtifact[1] != 0 && charArtifact[2] != 0){
        	objEquippedArtifacts.transform.Find("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
        	objEquippedArtifacts.transform.Find("3").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
        }
        if(charArtifact[0] == 0 && charArtifact[1] != 0 && charArtifact[2] != 0){
        	objEquippedArtifacts.transform.Find("1").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[1] - 1] as Texture;
        	objEquippedArtifacts.transform.Find("2").GetComponent<UITexture>().mainTexture = artifactTexture[charArtifact[2] - 1] as Texture;
        }
	}
	
	/// <summary>
	/// Most cases compute base + (level - 1) × step, so level 1 gives the base; case 3 at level 4
	/// gives 10 + 6 = 16. Case 15 uses the level directly: level 3 gives chance 16 and numAddSkill
	/// ceil(2.5) = 3. Each case sets only its own fields. An index of 0 or above 20 changes
	/// nothing.
	/// </summary>
	private void ApplyArtfact(int index){
        switch(index){
			case 1: artifactAbility.criticalRate = 5 + ((artifactLevel.SkullRingLevel - 1) * 2); break;
			case 2: artifactAbility.chanceHPPotionRecover = 10 + ((artifactLevel.HeartStoneLevel - 1) * 3);break;
			case 3: artifactAbility.meleeAttackRate = 10 + ((artifactLevel.RingStrengthLevel - 1) * 2); break;
			case 4: artifactAbility.skillAttackRate = 10 + ((artifactLevel.MagicBookLevel - 1) * 2); break;
			case 5: artifactAbility.defenceRate = 10 + ((artifactLevel.NecklaceDefenceLevel - 1) * 2); break;
			case 6: artifactAbility.hpMaxRate = 10 + ((artifactLevel.MushroomLifeLevel - 1) * 2); break;
			case 7: artifactAbility.getGoldRate = 10 + ((artifactLevel.EyeTreaureLevel - 1) * 2); break;
			case 8: artifactAbility.kockbackRate = 10 + ((artifactLevel.SkullAccessoryLevel - 1) * 2); break;
			case 9: artifactAbility.manaRecoverRate = 10 + ((artifactLevel.ManaMarbleLevel - 1) * 2); break;
			case 10: artifactAbility.manaMaxRate = 10 + ((artifactLevel.MushroomManaLevel - 1) * 2); break;
			case 11: artifactAbility.chanceManaRecover = 5 + ((artifactLevel.NecklaceManaLevel - 1) * 2);
					artifactAbility.rateManaRecover = 10 + ((artifactLevel.NecklaceManaLevel - 1) * 2); break;
			case 12: artifactAbility.chanceDropGem = 10 + ((artifactLevel.NecklaceTreasureLevel - 1) * 3); break;
			case 13: artifactAbility.chanceProtect = 5 + ((artifactLevel.JewelProtectectionLevel - 1) * 2);
			        Debug.Log("JewelProtectectionLevel: " + artifactLevel.JewelProtectectionLevel);
			        Debug.Log("chanceProtect: " + artifactAbility.chanceProtect);
					break;
			case 14: artifactAbility.chanceAirSkill = 10 + ((artifactLevel.SpellBookRecluseLevel - 1) * 2); break;
		 	case 15: artifactAbility.chanceAddSkill = 10 + ((artifactLevel.SpellBookDestroyerLevel) * 2);
				     artifactAbility.numAddSkill = Mathf.CeilToInt(artifactLevel.SpellBookDestroyerLevel * 0.5f + 1f); break;
			case 16: artifactAbility.chanceHPRecover = 5 + ((artifactLevel.RingHealthLevel - 1) * 2);
				     artifactAbility.rateHPRecover = 10 + ((artifactLevel.RingHealthLevel - 1) * 2); break;
			case 17: artifactAbility.chanceManaPotionRecover = 10 + ((artifactLevel.RingManaLevel - 1) * 3); break;
			case 18: artifactAbility.chanceCriticalKnockback = 20 + ((artifactLevel.FeatherGriffonLevel - 1) * 4); break;
			case 19: artifactAbility.rateTreasureReward = 20 + ((artifactLevel.CandlestickLuckLevel - 1) * 4); break;
			case 20: artifactAbility.chanceExplosion = 5 + ((artifactLevel.LampMagicLevel - 1) * 2); break;
		}
	}
	
	public void SetArtifact(int num) {
		// num counts from 1, so SetArtifact(3) turns an all-zero string into
		// "00100000000000000000". The string is saved immediately.
		string newArtifact = artifact.Remove(num - 1, 1);
		newArtifact = newArtifact.Insert(num - 1, "1");
		artifact = newArtifact;
		EncryptedPlayerPrefs.SetString(saveTempString + "artifact", artifact);
	}
}

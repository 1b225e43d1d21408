/*
 * Tracks artifact ownership and upgrade levels, the end-of-run flow, player grade, score and
 * result statistics, and saves most values through EncryptedPlayerPrefs under keys prefixed by
 * saveTempString. Ownership is a string read one digit per artifact by GetArtifactState, with a 1
 * counted by GetArtifactCount, while per-artifact levels live in artifactLevel and are capped at
 * 10. GetArtifactForEndless picks an artifact, marks it with SetArtifact if its state is 0, then
 * upgrades it, and the upgrade reapplies the three equipped artifacts to the character. EndGame
 * waits, may grant an artifact, and then shows an ending or clears the stage. The statistics
 * methods update resultData, save it and report progress to SocialManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public partial class GameManager : MonoBehaviour {

	/// <summary>
	/// Maps num 1..20 to one level field, increments it, then either clamps or saves. Example: a
	/// level of 9 becomes 10, is saved, and the upgrade message is scheduled; a level of 10 becomes
	/// 11, is set back to 10 without a save, and the max-level message is scheduled. A num outside
	/// 1..20 matches no case but still reaches the reapply and achievement calls at the end.
	/// </summary>
	public void UpgradeArtifact(int num)
	{
		switch (num) {
			case 1 : 
				artifactLevel.SkullRingLevel++ ;
				// Incrementing before the check is what lets this test detect an artifact that was
				// already at 10.
				if (artifactLevel.SkullRingLevel > 10) {
					artifactLevel.SkullRingLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "SkullRingLevel", artifactLevel.SkullRingLevel) ; 
					// A level of 1 is the first level reached from 0, so a newly gained artifact
					// gets no upgrade message.
					if(artifactLevel.SkullRingLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 2 : 
				artifactLevel.HeartStoneLevel++ ;
				if (artifactLevel.HeartStoneLevel > 10) {
					artifactLevel.HeartStoneLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "HeartStoneLevel", artifactLevel.HeartStoneLevel) ; 
					if(artifactLevel.HeartStoneLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 3 : 
				artifactLevel.RingStrengthLevel++ ;
				if (artifactLevel.RingStrengthLevel > 10) {
					artifactLevel.RingStrengthLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "RingStrengthLevel", artifactLevel.RingStrengthLevel) ; 
					if(artifactLevel.RingStrengthLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 4 : 
				artifactLevel.MagicBookLevel++ ;
				if (artifactLevel.MagicBookLevel > 10) {
					artifactLevel.MagicBookLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "MagicBookLevel", artifactLevel.MagicBookLevel) ;
					if(artifactLevel.MagicBookLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 5 : 
				artifactLevel.NecklaceDefenceLevel++ ;
				if (artifactLevel.NecklaceDefenceLevel > 10) {
					artifactLevel.NecklaceDefenceLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "NecklaceDefenceLevel", artifactLevel.NecklaceDefenceLevel) ; 
					if(artifactLevel.NecklaceDefenceLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 6 : 
				artifactLevel.MushroomLifeLevel++ ;
				if (artifactLevel.MushroomLifeLevel > 10) {
					artifactLevel.MushroomLifeLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "MushroomLifeLevel", artifactLevel.MushroomLifeLevel) ; 
					if(artifactLevel.MushroomLifeLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 7 : 
				artifactLevel.EyeTreaureLevel++ ;
				if (artifactLevel.EyeTreaureLevel > 10) {
					artifactLevel.EyeTreaureLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "EyeTreaureLevel", artifactLevel.EyeTreaureLevel) ; 
					if(artifactLevel.EyeTreaureLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 8 : 
				artifactLevel.SkullAccessoryLevel++ ;
				if (artifactLevel.SkullAccessoryLevel > 10) {
					artifactLevel.SkullAccessoryLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "SkullAccessoryLevel", artifactLevel.SkullAccessoryLevel) ; 
					if(artifactLevel.SkullAccessoryLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 9 : 
				artifactLevel.ManaMarbleLevel++ ;
				if (artifactLevel.ManaMarbleLevel > 10) {
					artifactLevel.ManaMarbleLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "ManaMarbleLevel", artifactLevel.ManaMarbleLevel) ; 
					if(artifactLevel.ManaMarbleLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 10 : 
				artifactLevel.MushroomManaLevel++ ;
				if (artifactLevel.MushroomManaLevel > 10) {
					artifactLevel.MushroomManaLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "MushroomManaLevel", artifactLevel.MushroomManaLevel) ; 
					if(artifactLevel.MushroomManaLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 11 : 
				artifactLevel.NecklaceManaLevel++ ;
				if (artifactLevel.NecklaceManaLevel > 10) {
					artifactLevel.NecklaceManaLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "NecklaceManaLevel", artifactLevel.NecklaceManaLevel) ; 
					if(artifactLevel.NecklaceManaLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 12 : 
				artifactLevel.NecklaceTreasureLevel++ ;
				if (artifactLevel.NecklaceTreasureLevel > 10) {
					artifactLevel.NecklaceTreasureLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "NecklaceTreasureLevel", artifactLevel.NecklaceTreasureLevel) ; 
					if(artifactLevel.NecklaceTreasureLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 13 : 
				artifactLevel.JewelProtectectionLevel++ ;
				if (artifactLevel.JewelProtectectionLevel > 10) {
					artifactLevel.JewelProtectectionLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "JewelProtectectionLevel", artifactLevel.JewelProtectectionLevel) ; 
					if(artifactLevel.JewelProtectectionLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 14 : 
				artifactLevel.SpellBookRecluseLevel++ ;
				if (artifactLevel.SpellBookRecluseLevel > 10) {
					artifactLevel.SpellBookRecluseLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "SpellBookRecluseLevel", artifactLevel.SpellBookRecluseLevel) ; 
					if(artifactLevel.SpellBookRecluseLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 15 : 
				artifactLevel.SpellBookDestroyerLevel++ ;
				if (artifactLevel.SpellBookDestroyerLevel > 10) {
					artifactLevel.SpellBookDestroyerLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "SpellBookDestroyerLevel", artifactLevel.SpellBookDestroyerLevel) ; 
					if(artifactLevel.SpellBookDestroyerLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 16 : 
				artifactLevel.RingHealthLevel++ ;
				if (artifactLevel.RingHealthLevel > 10) {
					artifactLevel.RingHealthLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "RingHealthLevel", artifactLevel.RingHealthLevel) ; 
					if(artifactLevel.RingHealthLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 17 : 
				artifactLevel.RingManaLevel++ ;
				if (artifactLevel.RingManaLevel > 10) {
					artifactLevel.RingManaLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "RingManaLevel", artifactLevel.RingManaLevel) ; 
					if(artifactLevel.RingManaLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 18 : 
				artifactLevel.FeatherGriffonLevel++ ;
				if (artifactLevel.FeatherGriffonLevel > 10) {
					artifactLevel.FeatherGriffonLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "FeatherGriffonLevel", artifactLevel.FeatherGriffonLevel) ; 
					if(artifactLevel.FeatherGriffonLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 19 : 
				artifactLevel.CandlestickLuckLevel++ ;
				if (artifactLevel.CandlestickLuckLevel > 10) {
					artifactLevel.CandlestickLuckLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "CandlestickLuckLevel", artifactLevel.CandlestickLuckLevel) ; 
					if(artifactLevel.CandlestickLuckLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5.5f) ;
				}
				break ; 
			case 20 : 
				artifactLevel.LampMagicLevel++ ;
				if (artifactLevel.LampMagicLevel > 10) {
					artifactLevel.LampMagicLevel = 10 ; 
					Invoke ("DisplayArtifactMessageForMaxLevel", 5.5f) ;
				} else {
					EncryptedPlayerPrefs.SetInt (saveTempString + "LampMagicLevel", artifactLevel.LampMagicLevel) ; 
					// This case schedules the upgrade message after 5 seconds, where the other
					// cases use 5.5.
					if(artifactLevel.LampMagicLevel > 1)
						Invoke ("DisplayArtifactMessageForUpgrade", 5f) ;
				}
				break ; 
		}
		// Reapplies the three equipped slots and then calls ApplyData(1), so equipped artifacts
		// are applied with the levels just changed.
		ApplyArtfact (charArtifact [0]) ;
		ApplyArtfact (charArtifact [1]) ;
		ApplyArtfact (charArtifact [2]) ;
		CharacterManager.Instance.ApplyData (1) ; 

		SocialManager.Instance.UnlockProgressArtifactMasterAchievement () ;
	}

	/// <summary>
	/// True only when the selected level equals exactly 10; a num matching no case falls through to
	/// false.
	/// </summary>
	private bool IsArftifactMaxLevel(int num)
	{
		switch (num) {
			case 1 : 
				if (artifactLevel.SkullRingLevel == 10)
					return true ;
				break ; 
			case 2 : 
				if (artifactLevel.HeartStoneLevel == 10)
					return true ;
				break ; 
			case 3 : 
				if (artifactLevel.RingStrengthLevel == 10)
					return true ;
				break ; 
			case 4 : 
				if (artifactLevel.MagicBookLevel == 10)
					return true ;
				break ; 
			case 5 : 
				if (artifactLevel.NecklaceDefenceLevel == 10)
					return true ;
				break ; 
			case 6 : 
				if (artifactLevel.MushroomLifeLevel == 10)
					return true ;
				break ; 
			case 7 : 
				if (artifactLevel.EyeTreaureLevel == 10)
					return true ;
				break ; 
			case 8 : 
				if (artifactLevel.SkullAccessoryLevel == 10)
					return true ;
				break ; 
			case 9 : 
				if (artifactLevel.ManaMarbleLevel == 10)
					return true ;
				break ; 
			case 10 : 
				if (artifactLevel.MushroomManaLevel == 10)
					return true ;
				break ; 
			case 11 : 
				if (artifactLevel.NecklaceManaLevel == 10)
					return true ;
				break ; 
			case 12 : 
				if (artifactLevel.NecklaceTreasureLevel == 10)
					return true ;
				break ; 
			case 13 : 
				if (artifactLevel.JewelProtectectionLevel == 10)
					return true ;
				break ; 
			case 14 : 
				if (artifactLevel.SpellBookRecluseLevel == 10)
					return true ;
				break ; 
			case 15 : 
				if (artifactLevel.SpellBookDestroyerLevel == 10)
					return true ;
				break ; 
			case 16 : 
				if (artifactLevel.RingHealthLevel == 10)
					return true ;
				break ; 
			case 17 : 
				if (artifactLevel.RingManaLevel == 10)
					return true ;
				break ; 
			case 18 : 
				if (artifactLevel.FeatherGriffonLevel == 10)
					return true ;
				break ; 
			case 19 : 
				if (artifactLevel.CandlestickLuckLevel == 10)
					return true ;
				break ; 
			case 20 : 
				if (artifactLevel.LampMagicLevel == 10)
					return true ;
				break ; 
		}
		return false ;
	}

	/// <summary>
	/// Adds up all 20 level fields. Because UpgradeArtifact never leaves a level above 10, a sum of
	/// 200 means every level is 10; nineteen at 10 and one at 9 give 199 and return false.
	/// </summary>
	public bool IsAllArifactMaxLevel()
	{        
		int levelSum = artifactLevel.SkullRingLevel
		+ artifactLevel.HeartStoneLevel
		+ artifactLevel.RingStrengthLevel
		+ artifactLevel.MagicBookLevel
		+ artifactLevel.NecklaceDefenceLevel
		+ artifactLevel.MushroomLifeLevel
		+ artifactLevel.EyeTreaureLevel
		+ artifactLevel.SkullAccessoryLevel
		+ artifactLevel.ManaMarbleLevel
		+ artifactLevel.MushroomManaLevel
		+ artifactLevel.CandlestickLuckLevel
		+ artifactLevel.FeatherGriffonLevel
		+ artifactLevel.JewelProtectectionLevel
		+ artifactLevel.LampMagicLevel
		+ artifactLevel.NecklaceManaLevel
		+ artifactLevel.NecklaceTreasureLevel
		+ artifactLevel.RingHealthLevel
		+ artifactLevel.RingManaLevel
		+ artifactLevel.SpellBookDestroyerLevel
		+ artifactLevel.SpellBookRecluseLevel;

		if (levelSum == 200)
			return true ;
		return false ; 
	}


	/// <summary>
	/// Called by name through Invoke in UpgradeArtifact, so renaming it breaks those string
	/// references.
	/// </summary>
	private void DisplayArtifactMessageForUpgrade()
	{
		DisplayError(Localization.Get("UpgradeArtifactMsg"), 2.0f) ;
	}

	/// <summary>
	/// Also called by name through Invoke; shows the message for 2 seconds through DisplayError.
	/// </summary>
	private void DisplayArtifactMessageForMaxLevel()
	{
		DisplayError(Localization.Get("NoMoreUpgradeArtifact"), 2.0f) ;
	}

	/// <summary>
	/// num is 1-based: num 1 reads the first character. Substring throws if num - 1 lies outside
	/// the string, and int.Parse throws if the character is not a digit.
	/// </summary>
	public int GetArtifactState(int num)
	{
		return int.Parse (artifact.Substring (num - 1, 1));
	}

	/// <summary>
	/// Counts states equal to 1 among artifacts 1..cnt. The default of 20 covers every artifact;
	/// passing 10 counts only the first ten.
	/// </summary>
	public int GetArtifactCount(int cnt = 20)
	{
		int count = 0 ; 
		for (int i = 0; i < cnt; i++) {
			if (GetArtifactState (i + 1) == 1)
				count++ ;
		}
		return count ; 		
	}

	public void IncreaseDragonArtifact()
	{
		// Saved immediately on every increment, so a restart keeps the count.
		countDragonArtifact++ ;
		EncryptedPlayerPrefs.SetInt (saveTempString + "countDragonArtifact" , countDragonArtifact) ; 
	}

	private void LoadDragonArtifactCount()
	{
		// The current field value is the default, so a missing key leaves the in-memory count
		// unchanged.
		countDragonArtifact =EncryptedPlayerPrefs.GetInt (saveTempString + "countDragonArtifact" , countDragonArtifact) ; 
	}
		

	public int GetDragonArtifactCount()
	{
		return countDragonArtifact ; 
	}



	private void LoadArtifact()
	{
		// The string loads first because the level load and the count check below both read from
		// it.
		artifact = EncryptedPlayerPrefs.GetString (saveTempString + "artifact", artifact) ; 
		LoadArtifactLevel () ;

		// Progress for the artifact-count achievement is reported only once ten or more artifacts
		// are counted.
		if(GetArtifactCount() >= 10)
			SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount())  ;
			SocialManager.Instance.UnlockProgressArtifactMasterAchievement () ;
	}

	// Show the boss button and the boss messages
	private void ReadyCallBoss()
	{
		// Shows the boss button, then the first of two messages for 3 seconds.
		objBossButton.SetActive (true); 
		Vector3 objPos = this.transform.localPosition;
		// Set overwrites all three components, so the message sits at (0,0,0) no matter where this
		// object is.
		objPos.Set (0.0f, 0f, 0f);
		PickupMessage (objPos, Localization.Get("End1"),0, 3.0f);

		// The 3-second delay matches the first message's display time, so the second message
		// follows it.
		Invoke("SecondMessage", 3f);
	}

	// 두번째 메세지
	private void SecondMessage()
	{
		Vector3 objPos = this.transform.localPosition;
		objPos.Set (0.0f, 0f, 0f);
		PickupMessage (objPos, Localization.Get("End2"),0, 3.0f);
	}

	// 창조의 검 대신 버튼누르면 나옴(보스소환)
	public void ClickCallBoss(int num = 1)
	{
		// A num of 0 means the current stage: posStage + 1.
		if(num == 0)
			num = posStage + 1 ; 
		Debug.Log("ClickCallBoss : " +num);
		isBossStage = true ;
		objBossButton.SetActive (false); 
		// The monster comes from a pool, so position, rotation, velocity, data and scale are all
		// reset before it is shown.
		this.objTempMonster = monsterPool.pop () ; 
			
		monPos = this.objTempMonster.transform.localPosition ; 
		// Places the boss at x 500, y -90, z -2 in local space.
		monPos.x = 500.0f ; 
		monPos.y = -90f ;
		monPos.z = -2.0f ;

		this.objTempMonster.transform.localPosition = monPos ;

		monRotation = this.objTempMonster.transform.localEulerAngles ; 

			monRotation.z = -180f ; 
		this.objTempMonster.transform.localEulerAngles = monRotation ;
		// Clears any velocity the pooled object still carries from earlier use.
		this.objTempMonster.GetComponent <Rigidbody> ().velocity = Vector3.zero ;
		
		// Picks the last entry of the stage's block of ten monsters. Example: num 3 gives index
		// 29, the last of indices 20..29.
		this.objTempMonster.GetComponent <MonsterManager> ().SetData (monsterArray [(num * 10) -1 ], (int)E_MonsterState.Boss) ;
		Debug.Log(num);

		this.objTempMonster.GetComponent <MonsterManager> ().UpdateSpeed () ; 
		this.objTempMonster.transform.localScale =  DoubleSize;

		// 보스 몬스터 파티클
		this.objTempMonster.SetActive(true);
		// The heal effect is created at the monster's position and then moved to z -5.
		GameObject currentFx = FxManager.Instance.Play_Fx ("FX_Heal", this.objTempMonster.transform.localPosition);
		Vector3 fxPos = this.objTempMonster.transform.localPosition ; 
		fxPos.z = -5f ;
		currentFx.transform.localPosition = fxPos ;
		// Hands the effect back to FxManager.PushGO under the same "FX_Heal" name, with a
		// 1.1-second delay.
		StartCoroutine (FxManager.Instance.PushGO("FX_Heal", currentFx, 1.1f));

		SoundManager.Instance.Play_Effect_Sound ("sfx_se_boss_appearance_effect_01", false, 0.65f) ; 
		Shake (0.2f,0.005f);		
	}

	/// <summary>
	/// Only stores intensity and decay. Each call replaces the values set by the previous call.
	/// </summary>
	public void Shake( float t = 0.2f, float d = 0.02f)
	{

		shake_intensity = t;
		shake_decay = d ; 
	}



	public void DisplayError(string data, float time = 1.0f, int type = 0)
	{
		// Reuses the shared temp vector, so every error message appears at the origin.
		temp.Set(0.0f, 0f, 0f);
		PickupMessage (temp, data, type, time);
	}

	/// <summary>
	/// A request shorter than the current timeTerm is ignored; an equal or longer one restarts the
	/// slow-down. Example: with timeTerm 2, TimeSlow(1) does nothing and TimeSlow(3) takes over.
	/// The start time comes from realtimeSinceStartup because that clock ignores timeScale, which
	/// is set to 0.2 here.
	/// </summary>
	public void TimeSlow(float time)
	{
		if (timeTerm > time)
			return ; 

		isTimeSlow = true ; 
		Time.timeScale = 0.2f;
		timeTerm = time ; 
		timeCheck = Time.realtimeSinceStartup;
	}

	public IEnumerator EndGame(float waitSecond)
	{
		// The pause after granting an artifact; set to 0 when no artifact is granted, so the
		// ending comes at once.
		float artifactEffectTime = 8.0f ; 

		// WaitForSeconds runs on scaled time, so an active TimeSlow lengthens this wait.
		yield return new WaitForSeconds (waitSecond);
				
		// 죽은 정령석을 봤을때(보스를 봤을떄) curScore는 없애지 않는다.

		EncryptedPlayerPrefs.SetInt (saveTempString +  posStage.ToString() + "bCallBoss", 0) ;

		// An uncleared stage grants an artifact every time; a cleared stage grants one only when
		// IsChance(10) succeeds.
		if (!IsClearedStage ()) {
			GetArtifactForEndless ();
		} else {
			if (IsChance (10))
				GetArtifactForEndless ();
			else
				artifactEffectTime = 0f ; 			
		}

		SoundManager.Instance.StopBGM () ; 
		SoundManager.Instance.Play_Effect_Sound ("sfx_se_stage_clear_01", false, 0.65f) ;
		yield return new WaitForSeconds (artifactEffectTime);


		// Stages 11 and above play an ending; lower stages go through ClearStage.
		if (posStage >= 11) {
			// Dirty Code
			if(GetArtifactCount() >= 20)
				isBadEnding = false ;
			
			if (!isBadEnding) {
				objBadEnding.SetActive (false); 
				objRealEnding.SetActive (true); 
				objPrincess.SetActive (true); 
				SoundManager.Instance.StopBGM () ; 
				SoundManager.Instance.PlayBGM ("sfx_bgm_good_ending", 0.35f) ;
				SocialManager.Instance.UnlockProgressPrincessAchievement () ;
			}

			else {
				SoundManager.Instance.StopBGM () ; 
				SoundManager.Instance.PlayBGM ("sfx_bgm_bad_ending", 0.35f) ;
				objEnding.SetActive (true); 
				objEnding.GetComponent<Animation>().Play() ; 
				// Taps on the ending are accepted only after this 1-second delay; see OnClick.
				Invoke("EnableEndingTouch", 1f) ;
				// Show Hint
				int rng = UnityEngine.Random.Range(1,8);
				if(rng != 7)
					objBadEnding.transform.Find("Label").GetComponent<UILabel>().text = Localization.Get("Hint" + rng) ; 
			}

			SocialManager.Instance.UnlockProgressWelldoneAchievement () ; 

			// Saves before hiding the main UI, after the ending screens are set up.
			Autosave () ;
			objMainUI.SetActive (false); 							
		}
		else {
			// Stage 0 grants the beginner achievement before the stage is cleared.
			if(posStage == 0)
				SocialManager.Instance.UnlockProgressNewbiegAchievement () ;

			SoundManager.Instance.StopBGM () ; 
			SoundManager.Instance.PlayBGM ("sfx_bgm_bad_ending", 0.35f) ;
			this.ClearStage () ;
		}
	}

	private void EnableEndingTouch()
	{
		// Set by Invoke from EndGame; OnClick checks it before leaving the ending screen.
		isCanEndingTouch = true ; 
	}

	/// <summary>
	/// Compares the grade text before and after the increment and flags a change only when a
	/// bracket boundary is crossed. Example: going from 9 to 10 moves from Grade1 to Grade2. Unlike
	/// most keys in this class, this key has no saveTempString prefix.
	/// </summary>
	public void AddGradeCount()
	{
		string grade = GetGrade () ;
		GradeCount++ ;
		EncryptedPlayerPrefs.SetInt ("gradeCount", GradeCount) ;
		if (grade != GetGrade ())
			UpdateGrade () ;
	}

	public int GetGradeCount()
	{
		return GradeCount ; 
	}

	private void LoadGradeCount()
	{
		GradeCount = EncryptedPlayerPrefs.GetInt ("gradeCount", GradeCount) ;
	}

	/// <summary>
	/// Brackets: below 10 is Grade1, 10-19 Grade2, 20-29 Grade3, 30-44 Grade4, 45-59 Grade5, 60-79
	/// Grade6, 80-102 Grade7, and 103 or more Grade8. Negative counts fall to Grade1. The result is
	/// localized text, so AddGradeCount compares strings.
	/// </summary>
	private string GetGrade()
	{
		string grade = Localization.Get("Grade1") ; 
		if (GradeCount >= 10 && GradeCount < 20)
			grade = Localization.Get("Grade2") ;
		else if (GradeCount >= 20 && GradeCount <30)
			grade = Localization.Get("Grade3") ;
		else if (GradeCount >= 30 && GradeCount < 45)
			grade = Localization.Get("Grade4") ;
		else if (GradeCount >= 45 && GradeCount < 60)
			grade = Localization.Get("Grade5") ;
		else if (GradeCount >= 60 && GradeCount < 80)
			grade = Localization.Get("Grade6") ;
		else if (GradeCount >= 80 && GradeCount < 103)
			grade = Localization.Get("Grade7") ;
		else if (GradeCount >= 103)
			grade = Localization.Get("Grade8") ;
		return grade ;
	}

	private void UpdateGrade()
	{		
		// Only raises the isChangedGrade flag; no message is shown here.
		isChangedGrade = true ;
	}

	private void DisplayGrade()
	{
		// Shows the grade for 2 seconds through DisplayError.
		DisplayError (GetGrade (), 2.0f) ;
	}

	private void GradeChangedMessage()
	{
		DisplayGrade () ;
	}

	/// <summary>
	/// Adds to the current score, and when it beats the high score, saves the new high score at
	/// once. The label is then refreshed and the gained points pop up at pos, with message type 3,
	/// for 1 second. The current score itself is saved only by SaveScore.
	/// </summary>
	public void AddScore(int score, Vector3 pos)
	{
		SetCurScore (GetCurScore () + score) ;

		if (GetCurScore() > GetHighscore())
		{
			SetHighscore (GetCurScore()) ;
			SaveHighscore () ; 
		}
		UpdateScore () ; 
		PickupMessage (pos,score.ToString(), 3, 1.0f) ; 
	}

	private void SaveScore()
	{
		EncryptedPlayerPrefs.SetInt (saveTempString + "curscore", GetCurScore ()) ;
	}

	private void SaveHighscore()
	{
		// High scores are kept per stage under a 1-based stage number. Example: posStage 0 writes
		// saveTempString + "1highscore".
		EncryptedPlayerPrefs.SetInt (saveTempString + (posStage + 1).ToString() + "highscore", GetHighscore ()) ;
	}
 
	private void UpdateScore()
	{
		labelScore.text = GetCurScore().ToString() ;
	}

	private void LoadHighscore()
	{
		// Builds the same key as SaveHighscore through implicit string concatenation; the current
		// highScore is the default when the key is missing.
		SetHighscore (EncryptedPlayerPrefs.GetInt(saveTempString + (posStage + 1) + "highscore", highScore));
	}

	private void LoadCurScore()
	{
		// Loads the current score with its present value as the default, then refreshes the label
		// to match.
		SetCurScore (EncryptedPlayerPrefs.GetInt(saveTempString + "curscore", curScore));
		UpdateScore () ;
	}


	/// <summary>
	/// Hides and shows the renderer once per cycle and checks the end time only at the start of
	/// each cycle, so the object always ends visible and can run past waitTime. Example: waitTime 1
	/// and term 0.3 give cycles ending at 0.6 and 1.2, so it stops at 1.2 seconds. A waitTime of 0
	/// or less does nothing.
	/// </summary>
	public IEnumerator BlinkEffect(GameObject obj, float waitTime, float term)
	{
		float endTime = Time.time + waitTime;
		 
		while (Time.time < endTime)
		{
			obj.GetComponent<Renderer>().enabled = false;
			yield return new WaitForSeconds(term);
			obj.GetComponent<Renderer>().enabled = true;
			yield return new WaitForSeconds(term);
        }
	}
 
 
	// 죽은 정령석 화면 클릭
	public void OnClick()
	{
		// Checked in order: the ending screen, once touch is enabled, goes to the credits; the
		// result screen goes to the credits; the credits go back to the menu.
		if (objEnding.activeSelf && isCanEndingTouch) {
			objEnding.SetActive (false); 
			objCredit.SetActive (true); 

		} else if (objResult.activeSelf) {
			objResult.SetActive (false); 
			objCredit.SetActive (true); 
		} else if (objCredit.activeSelf) {
			// Removes the rewarded-video handlers before the scene change, so the ad object no
			// longer holds references to this GameManager's methods.
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded ; 
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed ; 
			Application.LoadLevel ("MenuScene") ;
		}
	}

	// Edit Result Opject UILabel
	public void UpdateResult()
	{
		// GameObject.Find only returns active objects, so the result panel must be active when
		// this runs.
		GameObject.Find("Acquired Gold").GetComponent<UILabel>().text = Localization.Get("AcquiredGold") + " " +  resultData.goldAmount.ToString();		
		GameObject.Find("Clear Time").GetComponent<UILabel>().text = Localization.Get("ClearTime") +  " " + GetSringClearTime(resultData.playTime);
		GameObject.Find("Save Kingdom").GetComponent<UILabel>().text = Localization.Get("SaveKingdom") + " " + resultData.saveKingdom.ToString() ;
		GameObject.Find("Death").GetComponent<UILabel>().text = Localization.Get("Death") + " " + resultData.deathCount.ToString();
		GameObject.Find("Kill Monster").GetComponent<UILabel>().text = Localization.Get("KillMonster") + " " +  resultData.killTotal.ToString();
		GameObject.Find("Max Kill").GetComponent<UILabel>().text = Localization.Get("MaxKill") +  " " + resultData.maxKill.ToString();
		// The clear time is converted to milliseconds, then posted to the leaderboard and saved.
		clearTime = GetIntClearTime(resultData.playTime) ; 
		SocialManager.Instance.PostToLeaderboardCleartime(clearTime) ;
		EncryptedPlayerPrefs.SetInt(saveTempString + "clearTime", clearTime) ;
	}

	private string GetSringClearTime(float seconds)
	{
		// Shows only the Hours component, so a span of a day or more loses its days. Example:
		// 3725.4 seconds gives 01:02:05.
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		return string.Format("{0:D2}:{1:D2}:{2:D2}",t.Hours, t.Minutes, t.Seconds) ;
	}

	private int GetIntClearTime(float seconds)
	{
		// Total milliseconds truncated to an int. Example: 3725.4 seconds gives 3725400.
		return (int)TimeSpan.FromSeconds(seconds).TotalMilliseconds;
	}

	/// <summary>
	/// Each threshold, 1,000,000 and 1,000,000,000, reports its achievement once per isMillion or
	/// isRich flag. The total is not saved here; SaveAcquiredGold saves it.
	/// </summary>
	public void AddAcquiredGold(long gold)
	{
		resultData.goldAmount += gold ;
		if (resultData.goldAmount >= 1000000000 && isRich == false) {
			// Posting Achievement Money Get!!! 
			SocialManager.Instance.UnlockProgressRichAchievement() ;
			isRich = true ;
		}

		if (resultData.goldAmount >= 1000000 && isMillion == false) {
			SocialManager.Instance.UnlockProgressMilionAchievement() ;
			isMillion = true ;
		}
		
		
	}


	private void SaveAcquiredGold()
	{
		EncryptedPlayerPrefs.SetLong(saveTempString + "goldAmount", resultData.goldAmount);
	}

	public void AddSaveKingdom()
	{
		resultData.saveKingdom++;
		// Saves and reports progress on every call.
		EncryptedPlayerPrefs.SetInt(saveTempString + "saveKingdom", resultData.saveKingdom);
		SocialManager.Instance.UnlockProgressBeginningAchievement() ;

	}

	public void AddDeath()
	{
		resultData.deathCount++ ;
		EncryptedPlayerPrefs.SetInt(saveTempString + "deathCount", resultData.deathCount);
		// Once the count reaches 100, the achievement call repeats on every later death.
		if (resultData.deathCount >= 100)
			SocialManager.Instance.UnlockProgressNotAfraidAchievement() ;
	}

	public void AddKillMonster()
	{
		resultData.killTotal++;
		// Progress is reported with the running total before that total is saved.
		SocialManager.Instance.UnlockProgressMonsterKillAchievements(resultData.killTotal) ;
		EncryptedPlayerPrefs.SetInt(saveTempString + "killTotal", resultData.killTotal);
	}

	public void SetMaxKill(int count)
	{
		// Overwrites the stored value even when count is smaller than it.
		resultData.maxKill = count ;
		EncryptedPlayerPrefs.SetInt(saveTempString + "maxKill", resultData.maxKill);
	}

	public int GetMaxKill()
	{
		return  resultData.maxKill ;
	}



	private void CheckReadyBoss()
	{
		// Fires only at exactly 30, and nothing here clears the flag.
		if (MonsterLevel == 30)
			this.isBossReady = true ; 		
	}

	public void IncreaseDestroyDeco()
	{
		countDestoryDeco++ ; 
		// Acts only when the counter reaches exactly 10. Later increments do nothing until
		// InitDestroyDeco resets the counter. If no artifact is owned at that moment, this chance
		// is lost.
		if (countDestoryDeco == 10) {

			if (GetArtifactCount () == 0) {
				return ; 
			}
			bHaveDecoArtifact = true ;
			EncryptedPlayerPrefs.SetInt (saveTempString + "HaveDecoArtifact", 1);
		}
	}

	public void InitDestroyDeco()
	{
		countDestoryDeco = 0 ;
	}

	public bool HaveDecoArtifact()
	{
		return bHaveDecoArtifact ;
	}

	public void SetDeathArtifact()
	{
		// Like the other flag setters below, it needs at least one owned artifact before it sets
		// the flag and saves it as 1.
		if (GetArtifactCount () == 0) {
			return ; 
		}
		bHaveDeathArtifact = true ;
		EncryptedPlayerPrefs.SetInt (saveTempString + "HaveDeathArtifact", 1);
	}

	public bool HaveDeathArtifact()
	{
		return bHaveDeathArtifact ;
	}

	public void CheckChestArtifact()
	{
		// Needs exactly 11 chest appearances while bFirstOpenChest is still true;
		// DisableFirstOpenChest clears that flag.
		if (countAppearChest == 11 && bFirstOpenChest == true) {

			if (GetArtifactCount () == 0) {
				return ; 
			}
			bHaveChestArtifact = true ;
			EncryptedPlayerPrefs.SetInt (saveTempString + "HaveChestArtifact", 1);

		}
	}

	public void DisableFirstOpenChest()
	{
		bFirstOpenChest = false ; 
	}

	public bool HaveChestArtifact()
	{
		return bHaveChestArtifact ;
	}

	public void CheckPotionArtifact()
	{
		if (GetArtifactCount () == 0) {
			return ; 
		}
		bHavePotionArtifact = true ;
		EncryptedPlayerPrefs.SetInt (saveTempString + "HavePotionArtifact", 1);
	}

	public bool HavePotionArtifact()
	{
		return bHavePotionArtifact ;
	}

	public void SetTechicArtifact()
	{
		if (GetArtifactCount () == 0) {
			return ; 
		}
		bHaveTechnicArtifact = true ;
		EncryptedPlayerPrefs.SetInt (saveTempString + "HaveTechnicArtifact", 1);
	}

	public bool HaveTechnicArtifact()
	{
		return bHaveTechnicArtifact ;
	}

	public void ClickSecretSpot()
	{
		// Skips the call when the flag is already set.
		if (!HaveSkyArtifact()) {
			SetSkyArtifact () ;			
		}
	}

	public void SetSkyArtifact()
	{
		if (GetArtifactCount () == 0) {
			return ; 
		}
		bHaveSkyArtifact = true ;
		EncryptedPlayerPrefs.SetInt (saveTempString + "HaveSkyArtifact", 1);
	}

	public bool HaveSkyArtifact()
	{
		return bHaveSkyArtifact ;
	}



	public void GetArtifact()
	{
		// The random draw below covers only artifacts 1..10, so at ten or more owned it only
		// reports progress and returns.
		if (GetArtifactCount() >= 10) {
			Debug.Log("Full Normal Artifact!!") ;
			SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount()) ;
			return ; 
		}
		while(true) {
			// The integer form of Random.Range gives 1..10. The loop retries until it lands on an
			// artifact whose state is 0.
			int num = UnityEngine.Random.Range (1, 11);
			if (GetArtifactState (num) == 0){
				
				SetArtifact(num) ;

				// 정령석 깨질 때 메세지 재료 획득 메세지
				FindArtifactMessage(); 

				// 유물 드랍시 FX 
				GetArtifactEffect(num) ; 
				break;
			}
		}

	}

	public void GetArtifactForEndless(int type = 0)
	{
		// Draws 1..20. With type 0, any draw of 12 or less is replaced by posStage + 1, which
		// favours the current stage's artifact. Example: with posStage 4, a draw of 7 becomes 5,
		// while a draw of 15 stays 15.
		int num = UnityEngine.Random.Range (1, 21);
		if (num < 13 && type == 0)
			num = posStage + 1; 

		

		// A maxed artifact is swapped for one from GetArtfactNotMaxNum; a result of 0 ends the
		// method with nothing granted.
		if (IsArftifactMaxLevel (num)) {
			num = GetArtfactNotMaxNum () ;			
		}

		if (num == 0)
			return ; 

			FindArtifactMessage(); 

		// A new artifact is marked first, so the upgrade below takes it from level 0 to 1, and
		// level 1 shows no upgrade message.
		if (GetArtifactState (num) == 0){
			
			SetArtifact(num) ;
		}

			// UpgradeArtifact also saves the level and reapplies the equipped artifacts.
			UpgradeArtifact (num) ; 

			// 유물 드랍시 FX 
			GetArtifactEffect(num) ;
		SocialManager.Instance.UnlockProgressArtifactAchievements(GetArtifactCount()) ;

	}

	
}

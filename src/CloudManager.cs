/*
 * Moves saved progress between local EncryptedPlayerPrefs and a Google Play Games saved-game file.
 * SaveToCloud and LoadFromCloud set bLoadForSave and show the platform's selection UI.
 * SavedGameSelected then opens one fixed file, and SavedGameOpened does one of two things. It
 * either writes a ToBytes payload with a screenshot cover, or reads the file and passes the bytes
 * through SavedGameLoaded and ProcessCloudData into LoadFromBytes. bLoadForSave is the only state
 * shared across these asynchronous callbacks, so it must be set before the UI is shown. ToBytes
 * and LoadFromBytes share one colon-separated field order and must be changed together.
 */
using UnityEngine;
using System.Text;
using System;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class CloudManager : MonoBehaviour {


	/// <summary>
	/// True when the opened saved game is to be written, false when it is to be read. SaveToCloud
	/// sets it to true, and LoadFromCloud copies its argument into it. SavedGameOpened reads it to
	/// pick a branch and to report an open failure, and LoadFromBytes reads it to decide whether to
	/// report load success.
	/// </summary>
	bool bLoadForSave = false;

	private static CloudManager sInstance = new CloudManager();
	/// <summary>
	/// Returns the object held in sInstance, which the shown code assigns only in its field
	/// initializer.
	/// </summary>
	public static CloudManager Instance {
		get {
			return sInstance;
		}
	}

	GameManager resultData;

	//screenshot
	Texture2D mScreenImage = null;

	/** Captures the current screen. */
	public void CaptureScreenshot () {

		// The texture is sized to the whole screen so that ReadPixels can copy the full frame into
		// it from pixel (0,0). ReadPixels fills CPU-side pixel data, and Apply then uploads it.
		mScreenImage = new Texture2D (Screen.width, Screen.height);
		mScreenImage.ReadPixels (new Rect (0, 0, Screen.width, Screen.height),0,0);

		mScreenImage.Apply ();
		Debug.Log ("Captured screen: " + mScreenImage);

	}


	/// <summary>
	/// Null data means the file holds nothing yet. The method then returns without calling
	/// MainMenuManager, so the UI gets no load result. Other data goes to LoadFromBytes, which
	/// reports success or failure itself.
	/// </summary>
	void ProcessCloudData(byte[] cloudData)
	{
		if(cloudData == null)
		{
			Debug.Log("No data saved to the cloud yet...");
			return;
		}

		Debug.Log("Decoding cloud data from bytes.");
		LoadFromBytes(cloudData);

		Debug.Log("Merging with existing game progress.");
	}


	//Save to cloud
	public void SaveToCloud()
	{
		// Without an authenticated session the save fails at once, the UI is told, and no platform
		// call is made.
		if(!SocialManager.Instance.Authenticated)
		{
			MainMenuManager.Instance.OnCloudSaveState(false);
			return;
		}
		// Set before the UI opens because SavedGameOpened reads it later to choose the write
		// branch. The selection UI for saving allows creating a new entry.
		bLoadForSave = true;
		Debug.Log("Saving progress to the cloud...");


		((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Save game progress",
			1, true, true, SavedGameSelected);

	}

	// Load from cloud
	public void LoadFromCloud(bool bTemp = false)
	{
		if(!SocialManager.Instance.Authenticated)
		{
			MainMenuManager.Instance.OnCloudLoadState(false);
			return;
		}

		// Unlike SaveToCloud, the selection UI here is shown without the option to create a new
		// save.
		Debug.Log("Loading game progress from the cloud.");
		// Passing true makes SavedGameOpened write local progress into the opened file instead of
		// reading it. The default false gives a plain load.
		bLoadForSave = bTemp;

		((PlayGamesPlatform)Social.Active).SavedGame.ShowSelectSavedGameUI("Select saved game to load",
			1, false, true, SavedGameSelected);

	}



	/**Save Cloud*/
	public void SavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
	{
		Debug.Log("opening saved game:  " + game);

		// The chosen metadata is only logged. Whatever entry is picked, the file opened is the
		// fixed name passed below, read from cache or network. On a conflict, the version with the
		// longest played time is kept.
		if(status == SelectUIStatus.SavedGameSelected)
		{
			MainMenuManager.Instance.OnLoadingProgress();

			((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("BuffKniteSav",
				DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
		}
		else
		{
			// A cancelled or failed selection is only logged, so MainMenuManager gets no save or
			// load result on this path.
			Debug.LogWarning("Error selecting save game: " + status);
		}
	}

	public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if(status == SavedGameRequestStatus.Success)
		{
			if(bLoadForSave)
			{

				mScreenImage = null;
				CaptureScreenshot ();

				// pngData stays null when no texture exists, and the metadata is then built
				// without a cover image.
				byte[] pngData = null;
				if(mScreenImage != null)
				{
					pngData = mScreenImage.EncodeToPNG();
					// The texture is destroyed right after encoding, because only the PNG bytes
					// are kept.
					Destroy(mScreenImage);
				}

				Debug.Log("Saving to " + game);
				// The payload covers all three slots plus the global tutorial flags, built from
				// the prefs as they are stored at this moment.
				byte[] data = ToBytes();

				// Played time is recorded as zero on every save.
				TimeSpan playedTime = TimeSpan.Zero;


				// The description carries the local DateTime.Now, so each commit shows when it was
				// written.
				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder()
					.WithUpdatedPlayedTime(playedTime)
					.WithUpdatedDescription("Saved Game at " + DateTime.Now);
				if(pngData != null)
				{
					Debug.Log("Save image of len " + pngData.Length);

					builder = builder.WithUpdatedPngCoverImage(pngData);
				}else{
					Debug.Log("No image avail");
				}
				// The commit that follows writes the data and this metadata into the opened file
				// and reports through SavedGameWritten. The read branch instead passes the file's
				// bytes to SavedGameLoaded.
				SavedGameMetadataUpdate updatedMetadata = builder.Build();




				((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, data, SavedGameWritten);

			}
			else{
				((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);

			}

		}
		else
		{
			// An open failure is reported as a failed save or load, which hides the loading panel.
			Debug.LogWarning("Error opening game: " + status);
			if(bLoadForSave)
				MainMenuManager.Instance.OnCloudSaveState(false);
			else
				MainMenuManager.Instance.OnCloudLoadState(false);
		}
	}

	public void SavedGameLoaded(SavedGameRequestStatus status,byte[] data)
	{

		if(status == SavedGameRequestStatus.Success)
		{
			// The loading panel is refreshed again before parsing. The final load result comes
			// from LoadFromBytes, or never arrives when data is null.
			MainMenuManager.Instance.OnLoadingProgress();
			// handle reading or writing of saved game.

			Debug.Log("SaveGameLoaded, success=" + status);
			ProcessCloudData(data);

		}
		else
		{
			Debug.LogWarning("Error reading game: " + status);
			// A read failure reaches the UI as a failed load.
			MainMenuManager.Instance.OnCloudLoadState(false);
		}
	}

	public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if(status == SavedGameRequestStatus.Success)
		{
			Debug.Log("Game " + game.Description + " written");
			// Success and failure both reach the UI, which ends the round trip started by
			// SaveToCloud.
			MainMenuManager.Instance.OnCloudSaveState(true);
		}
		else
		{
			Debug.LogWarning("Error saving game: " + status);
			MainMenuManager.Instance.OnCloudSaveState(false);
		}
	}




	/// <summary>
	/// Successful data takes the same path as SavedGameLoaded, and a failure is reported to the UI
	/// as there.
	/// </summary>
	public void OnStateLoaded(bool success, int slot, byte[] data)
	{
		Debug.Log("Cloud load callback, success=" + success);
		if(success)
		{
			// Null data here is only logged inside ProcessCloudData, so a success with no data
			// gives the UI no result.
			ProcessCloudData(data);

		}
		else
		{
			Debug.LogWarning("Failed to load from cloud. Network problems?");
			MainMenuManager.Instance.OnCloudLoadState(success);
		}
	}

	// save or load error
	public byte[] OnStateConflict(int slot, byte[] local, byte[] server)
	{
		// The conflict is resolved by returning a fresh ToBytes payload of the current local
		// prefs. Neither the local nor the server array is read, and the message is also shown to
		// the player.
		Debug.Log("Conflict callback called. Resolving conflict.");
		MainMenuManager.Instance.DisplayMessage("Conflict callback called. Resolving conflict.");
		return ToBytes();
	}

	public void OnStateSaved(bool success, int slot)
	{
		if(!success)
		{
			Debug.LogWarning("Failed to save state to the cloud.");
		}
		// As in SavedGameWritten, both failure and success are reported to the UI.
		MainMenuManager.Instance.OnCloudSaveState(success);
	}

	/// <summary>
	/// Holds the key prefix of the slot being parsed, such as "Slot0_". LoadFromBytes rewrites it
	/// for each slot and leaves it at "Slot2_" after a full parse.
	/// </summary>
	public string saveTempString;

	void LoadFromBytes(byte[] b)
	{
		// Reads the format ToBytes writes, strictly in order through cursor: a header, 107 fields
		// for each of three slots, then 17 tutorial flags, 339 fields in all.
		int cursor = 0;
		// Decoded with the same encoding property ToBytes uses to encode.
		string inp = System.Text.ASCIIEncoding.Default.GetString(b);
		// One extra field "0" is appended. A payload that ends one field early therefore still
		// parses, and its last tutorial flag becomes 0; with a full payload the extra chunk is
		// never read.
		inp = inp + ":0";
		// Every ':' splits, so a colon inside one of the three string fields would shift all later
		// fields. A payload short by two or more fields throws IndexOutOfRangeException part way,
		// after earlier prefs have been written.
		string[] chunks = inp.Split(':');
		// Example: empty data decodes to "" and, with the appended field, splits into "" and "0".
		// The header check fails and a failed load is reported.
		if(!chunks[cursor++].Equals("GPv2"))
		{
			Debug.LogError("Failed to parse game progress from: " + inp);
			MainMenuManager.Instance.OnCloudLoadState(false);
			return;
		}

		// Load success is reported before any field is parsed. A FormatException from Convert on a
		// non-numeric chunk would come after that report and leave earlier prefs already
		// overwritten.
		if(!bLoadForSave)
		{
			MainMenuManager.Instance.OnCloudLoadState(true);
		}

		// Slot i starts at chunk 1 + 107·i. For example, slot 0 starts at 1, slot 1 at 108 and
		// slot 2 at 215.
		for(int i=0;i<3;++i)
		{

			saveTempString = "Slot" + i.ToString() + "_";

			// RemoveAds is one global key written once per slot, and it can only be switched on.
			// If it is already nonzero locally, it is forced to 1 and the cloud value is ignored.
			// Otherwise the slot-0 chunk is taken; if that was "1", slots 1 and 2 see a nonzero
			// value and keep 1.
			if(EncryptedPlayerPrefs.GetInt("RemoveAds", 0) == 0)
			{
				EncryptedPlayerPrefs.SetInt("RemoveAds", Convert.ToInt32(chunks[cursor++]));

			}
			else
			{
				EncryptedPlayerPrefs.SetInt("RemoveAds", 1);
				// The unread chunk is still skipped, so the cursor stays aligned with the fields
				// that follow.
				++cursor;
			}



			EncryptedPlayerPrefs.SetInt(saveTempString + "SelectCharacter", Convert.ToInt32(chunks[cursor++]));
			// StateStage, GameState and artifact are copied as raw strings with no conversion.
			EncryptedPlayerPrefs.SetString(saveTempString + "StateStage", chunks[cursor++]);

			Debug.Log("SAVE LOG " + saveTempString + " : " + EncryptedPlayerPrefs.GetString(saveTempString + "StateStage") );
			EncryptedPlayerPrefs.SetString(saveTempString + "GameState",chunks[cursor++]);
			EncryptedPlayerPrefs.SetString(saveTempString + "artifact", chunks[cursor++]);

			EncryptedPlayerPrefs.SetInt(saveTempString + "charArtifact1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "charArtifact2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "charArtifact3", Convert.ToInt32(chunks[cursor++]));

			EncryptedPlayerPrefs.SetInt(saveTempString + "SkullRingLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HeartStoneLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "RingStrengthLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "MagicBookLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceDefenceLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "MushroomLifeLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "EyeTreaureLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "SkullAccessoryLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "ManaMarbleLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "MushroomManaLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceManaLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "NecklaceTreasureLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "JewelProtectectionLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "SpellBookRecluseLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "SpellBookDestroyerLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "RingHealthLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "RingManaLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "FeatherGriffonLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "CandlestickLuckLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "LampMagicLevel", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "countDragonArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HaveDecoArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HaveDeathArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HaveChestArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HavePotionArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HaveTechnicArtifact", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "HaveSkyArtifact", Convert.ToInt32(chunks[cursor++]));

			// Twelve scores are keyed by number after the prefix, for example "Slot0_1highscore"
			// through "Slot0_12highscore".
			for(int n=1;n<=12;n++)
			{
				string scoreStr = saveTempString + n.ToString() + "highscore";
				EncryptedPlayerPrefs.SetInt(scoreStr, Convert.ToInt32(chunks[cursor++]));
			}


			EncryptedPlayerPrefs.SetInt(saveTempString + "monLv", Convert.ToInt32(chunks[cursor++]));
			// gold is parsed as Int64 and stored with SetLong, matching the GetLong in ToBytes, so
			// amounts beyond int range survive the round trip.
			EncryptedPlayerPrefs.SetLong(saveTempString + "gold", Convert.ToInt64(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "gem", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "key", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "RebirthCount", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "hpPotion", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "manaPotion", Convert.ToInt32(chunks[cursor++]));

			EncryptedPlayerPrefs.SetInt(saveTempString + "str", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "dex", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "int", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "end", Convert.ToInt32(chunks[cursor++]));

			EncryptedPlayerPrefs.SetInt(saveTempString + "armor", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "helmet", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "pants", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shield", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shoes", Convert.ToInt32(chunks[cursor++]));

			EncryptedPlayerPrefs.SetInt(saveTempString + "weapon", Convert.ToInt32(chunks[cursor++]));


			EncryptedPlayerPrefs.SetInt(saveTempString + "weaponOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "weaponOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "armorOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "armorOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "helmetOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "helmetOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "pantsOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "pantsOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shieldOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shieldOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shoesOption1", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "shoesOption2", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "deathCount", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetLong(saveTempString + "goldAmount", Convert.ToInt64(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "maxKill", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "killTotal", Convert.ToInt32(chunks[cursor++]));
			EncryptedPlayerPrefs.SetInt(saveTempString + "saveKingdom", Convert.ToInt32(chunks[cursor++]));
			// Invariant culture on both sides means playTime is written as, say, "12.5" and parses
			// back as 12.5 on any device locale.
			EncryptedPlayerPrefs.SetFloat(saveTempString + "playTime", Convert.ToSingle(chunks[cursor++], System.Globalization.CultureInfo.InvariantCulture));


			EncryptedPlayerPrefs.SetInt(saveTempString + "countKillDragon", Convert.ToInt32(chunks[cursor++]));

			// Twelve pairs are read with retryCount before bCallBoss, keyed like
			// "Slot0_0retryCount" through "Slot0_11bCallBoss". These 24 chunks end each slot's
			// 107.
			for(int s=0;s<=11;s++)
			{
				EncryptedPlayerPrefs.SetInt(saveTempString + s.ToString() + "retryCount", Convert.ToInt32(chunks[cursor++]));
				Debug.Log("load retry count : " + EncryptedPlayerPrefs.GetInt(saveTempString + s.ToString() + "retryCount", 0).ToString());
				EncryptedPlayerPrefs.SetInt(saveTempString + s.ToString() + "bCallBoss", Convert.ToInt32(chunks[cursor++]));

			}
		}

		// The tutorial flags are global keys read once, after all three slots, from chunks 322
		// through 338.
		EncryptedPlayerPrefs.SetInt("tutorialStart", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialCharacter", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialItem", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipAbility", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipPotion", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipAngel", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipAir", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipChest", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipTooltip", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipCharge", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipSpecial", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipShop", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialTipDeco", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialViral1", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialViral2", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialViral3", Convert.ToInt32(chunks[cursor++]));
		EncryptedPlayerPrefs.SetInt("tutorialViral4", Convert.ToInt32(chunks[cursor++]));



	}

	/// <summary>
	/// Builds the colon-separated text that LoadFromBytes parses. Every read has a default, so a
	/// slot with missing keys still fills each field and the count stays fixed at 339.
	/// </summary>
	byte[] ToBytes()
	{
		string saveTemp = string.Empty;
		// LoadFromBytes rejects any payload whose first field differs from this header.
		string outp = "GPv2";

		for(int i=0;i<3;++i)
		{
			saveTemp = "Slot" + i.ToString() + "_";

			// The global RemoveAds value is written once per slot, giving three identical copies
			// in the payload.
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("RemoveAds", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "SelectCharacter", 0).ToString();
			// These string defaults are used when the key is missing, so an unused slot still
			// writes a value in each position.
			outp = outp + ":"+ EncryptedPlayerPrefs.GetString(saveTemp + "StateStage", "100000000000");

			Debug.Log("SAVE LOG " + saveTemp + " : " + EncryptedPlayerPrefs.GetString(saveTemp + "StateStage") );
			outp = outp + ":"+ EncryptedPlayerPrefs.GetString(saveTemp + "GameState", "100000000000");

			outp = outp + ":"+ EncryptedPlayerPrefs.GetString(saveTemp + "artifact", "00000000000000000000" );

			//char artifact
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "charArtifact1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "charArtifact2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "charArtifact3", 0).ToString();

			//artifact levels
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "SkullRingLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HeartStoneLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "RingStrengthLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "MagicBookLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "NecklaceDefenceLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "MushroomLifeLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "EyeTreaureLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "SkullAccessoryLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "ManaMarbleLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "MushroomManaLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "NecklaceManaLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "NecklaceTreasureLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "JewelProtectectionLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "SpellBookRecluseLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "SpellBookDestroyerLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "RingHealthLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "RingManaLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "FeatherGriffonLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "CandlestickLuckLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "LampMagicLevel", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "countDragonArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HaveDecoArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HaveDeathArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HaveChestArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HavePotionArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HaveTechnicArtifact", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "HaveSkyArtifact", 0).ToString();
			for(int ep=1;ep<=12;ep++)
				outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + ep.ToString() + "highscore", 0).ToString();
			
			// monLv defaults to 1, unlike the other numeric fields, which default to 0.
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "monLv", 1).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetLong(saveTemp + "gold", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "gem", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "key", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "RebirthCount", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "hpPotion", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "manaPotion", 0).ToString();

			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "str", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "dex", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "int", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "end", 0).ToString();

			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "armor", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "helmet", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "pants", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shield", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shoes", 0).ToString();

			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "weapon", 0).ToString();


			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "weaponOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "weaponOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "armorOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "armorOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "helmetOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "helmetOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "pantsOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "pantsOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shieldOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shieldOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shoesOption1", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "shoesOption2", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "deathCount", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetLong(saveTemp + "goldAmount", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "maxKill", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "killTotal", 0).ToString();
			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "saveKingdom", 0).ToString();
			// Written with invariant culture so that LoadFromBytes, which parses the same way,
			// reads the same number on any locale.
			outp = outp + ":"+ EncryptedPlayerPrefs.GetFloat(saveTemp + "playTime", 0.0f).ToString(System.Globalization.CultureInfo.InvariantCulture);

			outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + "countKillDragon", 0).ToString();

			// The order retryCount then bCallBoss for each index must match the read loop in
			// LoadFromBytes.
			for(int z=0;z<=11;z++)
			{
				outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + z.ToString() + "retryCount", 0).ToString();
				Debug.Log("save retry count " + saveTemp + z.ToString() + ":" + EncryptedPlayerPrefs.GetInt(saveTemp + z.ToString() + "retryCount", 0).ToString());
				outp = outp + ":"+ EncryptedPlayerPrefs.GetInt(saveTemp + z.ToString() + "bCallBoss", 0).ToString();
			}
		}

		// The tutorial flags follow all three slots and are written once.
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialStart", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialCharacter", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialItem", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipAbility", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipPotion", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipAngel", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipAir", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipChest", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipTooltip", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipCharge", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipSpecial", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipShop", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialTipDeco", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialViral1", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialViral2", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialViral3", 0).ToString();
		outp = outp + ":"+ EncryptedPlayerPrefs.GetInt("tutorialViral4", 0).ToString();

		// The string is encoded with the same encoding property LoadFromBytes decodes with.
		return System.Text.ASCIIEncoding.Default.GetBytes(outp);
	}
		
}

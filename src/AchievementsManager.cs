using UnityEngine;

/// <summary>
/// Counts the play events behind the progress achievements, keeps the counts per save slot and
/// hands them to SocialManager, which unlocks a tier when a count equals its threshold in
/// Achievements. Lazily created in each scene, like FxManager.
/// </summary>
public class AchievementsManager : MonoBehaviour
{
	private static AchievementsManager instance;

	public static AchievementsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(AchievementsManager)) as AchievementsManager;

				if (instance == null)
				{
					GameObject container = new GameObject("AchievementsManager");
					instance = container.AddComponent(typeof(AchievementsManager)) as AchievementsManager;
				}
			}

			return instance;
		}
	}

	/// <summary>
	/// Chests a run lets scroll away, while none has been opened, to earn the gold stone.
	/// </summary>
	const int PASS_TREASURE_GOLD_STONE = 10;

	string saveTempString;
	int addOption;
	int countKillDragon;
	int countDeathBySkill;
	int countDangerHeal;
	int countAngel;
	int countPassTreasure;

	/// <summary>
	/// Option rolls on any equipment; ItemTabManager reports it after each roll. Every change is
	/// saved, including the weapon path's ++.
	/// </summary>
	public int countAddOption
	{
		get
		{
			return addOption;
		}
		set
		{
			addOption = value;
			EncryptedPlayerPrefs.SetInt(saveTempString + "countAddOption", addOption);
		}
	}

	void Awake()
	{
		// Same slot prefix as GameManager; countKillDragon is the key CloudManager syncs.
		saveTempString = "Slot" + EncryptedPlayerPrefs.GetInt("SlotPos", 0).ToString() + "_";
		addOption = EncryptedPlayerPrefs.GetInt(saveTempString + "countAddOption", 0);
		countKillDragon = EncryptedPlayerPrefs.GetInt(saveTempString + "countKillDragon", 0);
		countDeathBySkill = EncryptedPlayerPrefs.GetInt(saveTempString + "countDeathBySkill", 0);
		countDangerHeal = EncryptedPlayerPrefs.GetInt(saveTempString + "countDangerHeal", 0);
		countAngel = EncryptedPlayerPrefs.GetInt(saveTempString + "countAngel", 0);
	}

	public void AddEnchantCount()
	{
		countAddOption++;
	}

	public void AddKillDragon()
	{
		countKillDragon++;
		EncryptedPlayerPrefs.SetInt(saveTempString + "countKillDragon", countKillDragon);
		SocialManager.Instance.UnlockProgressDragonAchievements(countKillDragon);
	}

	/// <summary>
	/// Monster kills by skill or counter attack.
	/// </summary>
	public void AddDeathBySkill()
	{
		countDeathBySkill++;
		EncryptedPlayerPrefs.SetInt(saveTempString + "countDeathBySkill", countDeathBySkill);
		SocialManager.Instance.UnlockProgressMagicAchievements(countDeathBySkill);
	}

	/// <summary>
	/// HP potions drunk at 10% HP or less count toward the candle achievement.
	/// </summary>
	public void AddDangerHeal()
	{
		countDangerHeal++;
		EncryptedPlayerPrefs.SetInt(saveTempString + "countDangerHeal", countDangerHeal);
		SocialManager.Instance.UnlockProgressCandleAchievements(countDangerHeal);
	}

	/// <summary>
	/// Angels touched, from AngelManager.
	/// </summary>
	public void AddTouchAngel()
	{
		countAngel++;
		EncryptedPlayerPrefs.SetInt(saveTempString + "countAngel", countAngel);
		SocialManager.Instance.UnlockProgressAngelAchievements(countAngel);
	}

	/// <summary>
	/// Only called while no chest has been opened this run, so the count lives as long as the
	/// scene (this object is not kept across loads).
	/// </summary>
	public void AddPassTreasure()
	{
		countPassTreasure++;
		if (countPassTreasure == PASS_TREASURE_GOLD_STONE)
			SocialManager.Instance.UnlockProgressGoldStoneAchievement();
	}

	/// <summary>
	/// Local record of an achievement reported to the platform.
	/// </summary>
	public void SetAchievements(string achId)
	{
		EncryptedPlayerPrefs.SetInt(achId, 1);
	}
}

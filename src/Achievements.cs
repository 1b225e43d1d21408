/*
 * Holds achievement identifiers and the counts each one needs, as constants and static arrays;
 * nothing here computes or checks progress.
 */
using UnityEngine;

public class Achievements
{
	/// <summary>
	/// Single-step achievements keep a lone ID with no matching count array.
	/// </summary>
	public const string ArtifactMaster = "YOUR_ACHIEVEMENT_ID_ARTIFACT_MASTER";
	public const string ItsBeginning = "YOUR_ACHIEVEMENT_ID_ITS_BEGINNING";
	public const string MeetPrincess = "YOUR_ACHIEVEMENT_ID_MEET_PRINCESS";
	public const string Pacifist = "YOUR_ACHIEVEMENT_ID_PACIFIST";
	public const string GoldStone = "YOUR_ACHIEVEMENT_ID_GOLD_STONE";
	public const string AngelStone = "YOUR_ACHIEVEMENT_ID_ANGEL_STONE";
	public const string NotAfraid = "YOUR_ACHIEVEMENT_ID_NOT_AFRAID";
	/// <summary>
	/// Each For... array pairs index by index with its ...Required array, so both must keep the
	/// same length and order.
	/// </summary>
	public static string[] ForDragon = new string[3]{"YOUR_ACHIEVEMENT_ID_DRAGON_1",
		"YOUR_ACHIEVEMENT_ID_DRAGON_2",
		"YOUR_ACHIEVEMENT_ID_DRAGON_3"};
	/// <summary>
	/// Thresholds rise by tier: ForDragon[0] pairs with 1, ForDragon[2] with 10.
	/// </summary>
	public static int[] DragonRequired = new int[3]{ 1, 5, 10 } ;
	public static string[] ForArtifact = new string[2]{ "YOUR_ACHIEVEMENT_ID_ARTIFACT_1",
		"YOUR_ACHIEVEMENT_ID_ARTIFACT_2"
	};
	public static int[] ArtifactRequired = new int[2]{ 10, 20 } ;
	public static string[] ForOption = new string[3]{ "YOUR_ACHIEVEMENT_ID_OPTION_1",
		"YOUR_ACHIEVEMENT_ID_OPTION_2",
		"YOUR_ACHIEVEMENT_ID_OPTION_3"
	};
	public static int[] OptionRequired = new int[3]{ 10, 50, 100 } ;

	public static string[] ForMagic = new string[3]{ "YOUR_ACHIEVEMENT_ID_MAGIC_1",
		"YOUR_ACHIEVEMENT_ID_MAGIC_2",
		"YOUR_ACHIEVEMENT_ID_MAGIC_3"
	};
	public static int[] MagicRequired = new int[3]{ 10, 50, 100 } ;

	public static string[] ForAir = new string[3]{ "YOUR_ACHIEVEMENT_ID_AIR_1",
		"YOUR_ACHIEVEMENT_ID_AIR_2",
		"YOUR_ACHIEVEMENT_ID_AIR_3"
	};
	public static int[] AirRequired = new int[3]{ 5, 20, 30 } ;

	public static string[] ForKill = new string[3]{ "YOUR_ACHIEVEMENT_ID_KILL_1",
		"YOUR_ACHIEVEMENT_ID_KILL_2",
		"YOUR_ACHIEVEMENT_ID_KILL_3"
	};
	/// <summary>
	/// ForKill[1] pairs with 500, the middle of the three tiers.
	/// </summary>
	public static int[] KillRequired = new int[3]{ 100, 500, 1000 } ;

	public static string[] ForAngel = new string[3]{ "YOUR_ACHIEVEMENT_ID_ANGEL_1",
		"YOUR_ACHIEVEMENT_ID_ANGEL_2",
		"YOUR_ACHIEVEMENT_ID_ANGEL_3"
	};
	public static int[] AngelRequired = new int[3]{ 5,7,10 } ;

	/// <summary>
	/// Unlike the other groups, this one holds an int rather than a string ID, and pairs with
	/// CandleRequired[0] = 3.
	/// </summary>
	public static int[] ForCandle = new int[1]{ 21 };
	public static int[] CandleRequired = new int[1]{ 3 };
}

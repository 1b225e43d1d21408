/*
 * Wraps Unity's Social API backed by Google Play Games: it signs the player in at Start, then
 * sends scores to leaderboards and unlocks achievements. Every report and UI call first checks
 * Authenticated, so calls made before sign-in completes, or after it fails, do nothing and are not
 * queued. The achievement helpers compare game counters with the requirement tables in
 * Achievements, and each unlock goes through UnlockAchievement, which also records the id with
 * AchievementsManager. One instance is kept across scenes through the lazy Instance property and
 * DontDestroyOnLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class SocialManager : MonoBehaviour
{
    private static volatile SocialManager instance;
    /// <summary>
    /// While set, UnlockProgressArtifactAchievements skips all of its unlocks.
    /// </summary>
    bool bArtfactAchievementLock;

    /// <summary>
    /// Each of these three flags marks one monster kill threshold (100, 500, 1000) as already
    /// reported by this instance.
    /// </summary>
    bool bkillMonsterLock1;
    bool bkillMonsterLock2;
    bool bkillMonsterLock3;

    /// <summary>
    /// Returns the cached instance, else the first SocialManager found in the scene, else a new
    /// GameObject with one added; a created one signs in from its own Start.
    /// </summary>
    public static SocialManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SocialManager)) as SocialManager;
                if (instance == null)
                {
                    GameObject container = new GameObject("SocialManager");
                    instance = container.AddComponent(typeof(SocialManager)) as SocialManager;
                }
            }
            return instance;
        }
    }

    void Awake()
    {
    }

    void OnApplicationQuit()
    {
        // Dropping the cached reference means a later Instance call searches or creates again.
        instance = null;
    }

    // Use this for initialization
    void Start()
    {

        // Keeping the object across scene loads keeps the sign-in state and the lock flags alive
        // for the whole session.
        DontDestroyOnLoad(this);
        Authenticate();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowRanking()
    {
        if (Authenticated)
            ShowLeaderboardUI();
    }



    // Events //////////////////////////////////////////////////////////////////

    bool mAuthenticating = false;

    /// <summary>
    /// Sets up Play Games with saved games enabled, then starts the asynchronous sign-in. The
    /// callback only logs the result, so callers must check Authenticated later instead of relying
    /// on this call.
    /// </summary>
    public void Authenticate()
    {
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }

        PlayGamesPlatform.DebugLogEnabled = true;


        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
    // Enables saving game progress.
    .EnableSavedGames()
    .Build();


        // Initialize and activate the platform
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes Play Games the Social.Active platform, which is what lets the next line
        // cast Social.Active to PlayGamesPlatform.
        PlayGamesPlatform.Activate();

        ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI("CgkI4fTjnKYTEAIQGw");
        // Set just before the call so the guard above covers the whole wait; the callback clears
        // it on success and failure alike.
        mAuthenticating = true;
        Social.localUser.Authenticate((bool success) =>
        {
            mAuthenticating = false;
            if (success)
            {
                Debug.Log("Login successful!");
            }
            else
            {
                Debug.LogWarning("Failed to sign in with Google Play Games.");
            }
        });
    }


    /// <summary>
    /// Reads the live state from the active platform each time rather than caching it.
    /// </summary>
    public bool Authenticated
    {
        get { return Social.Active.localUser.authenticated; }
    }



    public void ShowLeaderboardUI()
    {
        if (Authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }




    /// <summary>
    /// The score is sent only when signed in; the result callback is empty, so a failed report is
    /// neither retried nor logged.
    /// </summary>
    public void PostToLeaderboard(int data, string id)
    {
        if (Authenticated)
        {
            Social.ReportScore(data, id, (bool success) =>
            {
            });
        }
    }

    public void PostToLeaderboardAll()
    {
    }

    /// <summary>
    /// type does not affect the id; every call goes to the same leaderboard that Authenticate sets
    /// as the default for the UI.
    /// </summary>
    public void PostToLeaderboardHighscore(int data, int type = 0)
    {
        
        PostToLeaderboard(data, "CgkI4fTjnKYTEAIQGw");
    }

    public void PostToLeaderboardCleartime(int data)
    {
        
        PostToLeaderboard(data, "CgkI8riwgNoBEAIQCw");
    }

    public void PostToLeaderboardSavetime(int data)
    {
        PostToLeaderboard(data, "CgkI8riwgNoBEAIQDA");
    }



    /// <summary>
    /// Unlocks only on an exact match. If a DragonRequired entry is 10, a count of 10 unlocks the
    /// paired ForDragon id while 11 does not, so a count that jumps past a value skips that tier.
    /// DragonRequired is indexed alongside ForDragon and must be at least as long.
    /// </summary>
    public void UnlockProgressDragonAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForDragon.Length; ++i)
        {
            int target = Achievements.DragonRequired[i];

            if (num == target)
            {
                UnlockAchievement(Achievements.ForDragon[i]);
            }
        }
    }

    /// <summary>
    /// This uses &gt;= rather than an exact match, so every tier already reached is reported again
    /// on each call. With requirements 5 and 10 and num 12, both ids are sent.
    /// </summary>
    public void UnlockProgressArtifactAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForArtifact.Length; ++i)
        {
            int target = Achievements.ArtifactRequired[i];

            if (num >= target)
            {
                if(!bArtfactAchievementLock)
                    UnlockAchievement(Achievements.ForArtifact[i]);
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Reports the master achievement only when GameManager says every artifact is at maximum
    /// level.
    /// </summary>
    public void UnlockProgressArtifactMasterAchievement()
    {
        if (GameManager.Instance.IsAllArifactMaxLevel())
            UnlockAchievement("CgkI4fTjnKYTEAIQAg");
    }

    /// <summary>
    /// Same exact-match rule as the dragon helper, using OptionRequired and ForOption.
    /// </summary>
    public void UnlockProgressOptionAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForOption.Length; ++i)
        {
            int target = Achievements.OptionRequired[i];

            if (num == target)
            {
                UnlockAchievement(Achievements.ForOption[i]);
            }
        }
    }

    /// <summary>
    /// Sends the same id as UnlockProgressNewbiegAchievement, but only when
    /// GameManager.IsItBeginning is true.
    /// </summary>
    public void UnlockProgressBeginningAchievement()
    {
        if (GameManager.Instance.IsItBeginning())
            UnlockAchievement("CgkI4fTjnKYTEAIQFQ");
    }

    public void UnlockProgressNewbiegAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQFQ");
    }

    public void UnlockProgressPrincessAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQFg");
    }

    public void UnlockProgressWelldoneAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQGA");
    }

    public void UnlockProgressMagicAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForMagic.Length; ++i)
        {
            int target = Achievements.MagicRequired[i];

            if (num == target)
            {
                UnlockAchievement(Achievements.ForMagic[i]);
            }
        }
    }

    public void UnlockProgressAirAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForAir.Length; ++i)
        {
            int target = Achievements.AirRequired[i];

            if (num == target)
            {
                UnlockAchievement(Achievements.ForAir[i]);
            }
        }
    }

    /// <summary>
    /// Thresholds are checked from highest to lowest, and each has its own lock flag, so it is
    /// reported at most once per instance. With num 600, the first pass reports the 500 and 100 ids
    /// and later passes skip both. Nothing runs when Achievements.ForKill is empty, since the
    /// checks sit inside its loop.
    /// </summary>
    public void UnlockProgressMonsterKillAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForKill.Length; ++i)
        {
            if (num >= 1000 && !bkillMonsterLock3)
            {
                UnlockAchievement("CgkI4fTjnKYTEAIQEg");
                bkillMonsterLock3 = true;
            }
            if (num >= 500 && !bkillMonsterLock2)
            {
                UnlockAchievement("CgkI4fTjnKYTEAIQFA");
                bkillMonsterLock2 = true;
            }
            if (num >= 100 && !bkillMonsterLock1)
            {
                UnlockAchievement("CgkI4fTjnKYTEAIQEw");
                bkillMonsterLock1 = true;
            }
        }
    }

    public void UnlockProgressPacifistAchievement()
    {
        UnlockAchievement("CgkI8riwgNoBEAIQHg");
    }

    /// <summary>
    /// Reported only when GameManager.IsGoldStone is true, the same condition under which
    /// TreasureManager counts chests passed.
    /// </summary>
    public void UnlockProgressGoldStoneAchievement()
    {
        if (GameManager.Instance.IsGoldStone())
            UnlockAchievement("CgkI8riwgNoBEAIQHw");
    }

    public void UnlockProgressAngelAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForAngel.Length; ++i)
        {
            int target = Achievements.AngelRequired[i];

            if (num == target)
            {
                UnlockAchievement(Achievements.ForAngel[i]);
            }
        }
    }

    public void UnlockProgressAngelStoneAchievements()
    {
        if (GameManager.Instance.IsAngelStone())
            UnlockAchievement("CgkI8riwgNoBEAIQIg");
    }

    /// <summary>
    /// Any matching requirement reports one fixed id, not a per-index entry from ForCandle.
    /// </summary>
    public void UnlockProgressCandleAchievements(int num)
    {
        for (int i = 0; i < Achievements.ForCandle.Length; ++i)
        {
            int target = Achievements.CandleRequired[i];

            if (num == target)
            {
                UnlockAchievement("CgkI4fTjnKYTEAIQAw");
            }
        }
    }

    public void UnlockProgressNotAfraidAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQBw");
    }
    public void UnlockProgressRichAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQFw");
    }

    public void UnlockProgressMilionAchievement()
    {
        UnlockAchievement("CgkI4fTjnKYTEAIQEQ");
    }

    /// <summary>
    /// Progress 100 unlocks the achievement on the platform. The AchievementsManager record is made
    /// at once, without waiting for the report's callback, and only when signed in.
    /// </summary>
    public void UnlockAchievement(string achId)
    {
        if (Authenticated)
        {
            Social.ReportProgress(achId, 100.0f,
                (bool success) =>
                {
                });

            AchievementsManager.Instance.SetAchievements(achId);
        }
    }

    public void ShowAchievementsUI()
    {
        if (Authenticated)
            Social.ShowAchievementsUI();
    }
}

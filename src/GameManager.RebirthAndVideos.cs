/*
 * Handles the rebirth purchase, the game-speed toggle, distance checks against enemies on the
 * stage, and rewarded video ads with their payout. ClickRebirth stores the gem cost in requireGems
 * and opens the confirm popup, and Rebirth spends that amount. Rebirth then raises and saves
 * noRebirth, clears the retry slots and reloads MainScene 8 seconds later through RebirthRetry.
 * For ads, RequestRewardVideo loads a video, the closed handler loads the next one, and
 * DoShowMessageRewardVideoRewarded pays out once for each time _isRewardVideoRewarded is set.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Game phases, numbered from 0 in declaration order, so PLAY is 0 and CLEAR is 6.
    /// </summary>
    public enum GameState
    {
        PLAY = 0,
        SHOP,
        GAMEOVER,
        BREAKTIME,
        PAUSE,
        GETARTIFACT,
        CLEAR
    }

    public void ClickRebirth()
    {
        // The popup cannot be opened while the shop tip or the rebirth popup itself is already
        // showing.
        if (objTipShop.activeSelf) return;
        if (objRebirth.activeSelf) return;

        // Rebirths are capped: at 100 the request is refused with a message.
        if (noRebirth >= 100)
        {
            DisplayError(Localization.Get("LimitRebirth"), 2, 0);
            return;
        }

        // Counts 0 through 8 read their cost from RebirthGems, so that array needs at least nine
        // entries; from 9 onward the cost is a flat 500.
        if (noRebirth > 8)
        {
            requireGems = 500;
        }
        else
        {
            requireGems = RebirthGems[noRebirth];
        }
        objRebirth.transform.Find("Gem").Find("Label").GetComponent<UILabel>().text = requireGems.ToString();
        objRebirth.SetActive(true);
    }

    public void CancelRebirth()
    {
        objRebirth.SetActive(false);
    }

    public void Rebirth()
    {
        // The popup is closed before the gem check, so it also closes when the player cannot pay.
        objRebirth.SetActive(false);
        // requireGems is the cost set by the last ClickRebirth call.
        if (CharacterManager.Instance.GetGem() < requireGems)
        {
            DisplayError(Localization.Get("MoreGem"), 2, 0);
            return;
        }

        CharacterManager.Instance.AddGem(-requireGems);

        RebirthSetData();
        
        CharacterManager.Instance.OnReviveEffect();
        CharacterManager.Instance.ReviveAnimation();
        SoundManager.Instance.StopBGM();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_revive");        
        
        noRebirth++;
        // The count is saved under the saveTempString prefix, the same prefix used for the retry
        // slots.
        EncryptedPlayerPrefs.SetInt(saveTempString + "RebirthCount", noRebirth);
        Debug.Log("Set RebirthCount : " + noRebirth);

        objGameover.SetActive(false);

        GetArtifactForEndless(2);
        
        // The reload is delayed 8 seconds so the revive effect and animation started above can
        // play first; the string must match the RebirthRetry method name.
        Invoke("RebirthRetry", 8.0f);
        InitRetryCount();
    }

    void ReviveCharacter()
    {
        CharacterManager.Instance.gameObject.SetActive(true);
    }

    public float GetRateRebirthAbility()
    {
        // Each rebirth adds 20% to the multiplier, e.g. 3 rebirths give 1 + 0.6 = 1.6.
        return 1 + (noRebirth * 0.2f);
    }

    public void RebirthRetry()
    {
        System.GC.Collect();
        // The ad handlers are detached before MainScene is loaded, so the ad object stops calling
        // into this instance once the scene is replaced.
        rewardBasedVideo.OnAdRewarded -= this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        Application.LoadLevel("MainScene");
    }

    long GetRewardGold()
    {
        // Half of the gold gained since startGold, truncated by the cast, e.g. (5000 - 1000) * 0.5
        // = 2000.
        return (long)((tempLastGold - startGold) * 0.5f);
    }

    public void ClickVideoForGem()
    {
        // 1 and 2 are the same codes that DoShowMessageRewardVideoRewarded checks in rewardType
        // for gems and gold.
        ShowVideoAds(1);
    }

    public void ClickVideoForGold()
    {
        ShowVideoAds(2);
    }

    public bool IsSwordDistance()
    {
        // Looks at every Transform under StagePool and returns true on the first living
        // "Monster(Clone)" or any "Deco(Clone)" whose local x is below 0.
        Transform[] tr = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();

        foreach (Transform t in tr)
        {
            if (t.name == "Monster(Clone)" && t.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD)
            {
                if (t.localPosition.x < 0)
                {
                    return true;
                }
            }

            if (t.name == "Deco(Clone)")
            {
                if (t.localPosition.x < 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsFireballDistance()
    {
        // Same scan as IsSwordDistance, but with the threshold at local x 560, so it also matches
        // targets farther ahead.
        Transform[] tr = GameObject.Find("StagePool").GetComponentsInChildren<Transform>();

        foreach (Transform t in tr)
        {
            if (t.name == "Monster(Clone)" && t.GetComponent<MonsterManager>().GetState() != MonsterManager.MonState.DEAD)
            {
                if (t.localPosition.x < 560)
                {
                    return true;
                }
            }

            if (t.name == "Deco(Clone)")
            {
                if (t.localPosition.x < 560)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void DisplayRetryCount()
    {
        string retryMessage = Localization.Get("RetryCount");
        // The literal token "Count" in the localized text is replaced with the current retry
        // number.
        retryMessage = retryMessage.Replace("Count", retryCount.ToString());
        DisplayError(retryMessage, 2, 4);
    }

    void DisplaySpecialItem(int type)
    {
        // Types 1 to 6 each show one tip; any other value shows nothing.
        switch (type)
        {
            case 1:
                DisplayError(Localization.Get("MushroomTip"), 2, 0);
                break;
            case 2:
                DisplayError(Localization.Get("ScrollTip"), 2, 0);
                break;
            case 3:
                DisplayError(Localization.Get("ShoesTip"), 2, 0);
                break;
            case 4:
                DisplayError(Localization.Get("SwordTip"), 2, 0);
                break;
            case 5:
                DisplayError(Localization.Get("PotionTip"), 2, 0);
                break;
            case 6:
                DisplayError(Localization.Get("BombTip"), 2, 0);
                break;
        }
    }

    void InitRetryCount()
    {
        // Clears the 12 saved retry slots, keyed as prefix + index 0 to 11 + "retryCount".
        for (int i = 0; i < 12; i++)
        {
            EncryptedPlayerPrefs.SetInt(saveTempString + i.ToString() + "retryCount", 0);
        }
    }

    public void SpeedCheck()
    {
        bSpeedCheck = !bSpeedCheck;

        if (bSpeedCheck)
        {
            OnSpeedCheck();
            objMainUI.transform.Find("SpeedButton").Find("Check").gameObject.SetActive(true);
            // The speed setting is saved without the saveTempString prefix, unlike the rebirth and
            // retry keys.
            EncryptedPlayerPrefs.SetInt("SpeedCheck", 1);
        }
        else
        {
            OffSpeedCheck();
            objMainUI.transform.Find("SpeedButton").Find("Check").gameObject.SetActive(false);
            EncryptedPlayerPrefs.SetInt("SpeedCheck", 0);
        }
    }

    void OnSpeedCheck()
    {
        // In both speed modes the second argument is the first divided by 7.
        CharacterManager.Instance.SetSpeed(30, 30f / 7f);
    }

    void OffSpeedCheck()
    {
        CharacterManager.Instance.SetSpeed(15, 15f / 7f);
    }

    public void SetSpeedCheck()
    {
        // Speed is taken from the check mark's visibility, not from bSpeedCheck, so the UI state
        // decides.
        if (objMainUI.transform.Find("SpeedButton").Find("Check").gameObject.activeSelf == true)
        {
            CharacterManager.Instance.SetSpeed(30, 30f / 7f);
        }
        else
        {
            CharacterManager.Instance.SetSpeed(15, 15f / 7f);
        }
    }

    public void RequestRewardVideo()
    {
        string adUnitId;

        adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        // The app identifier selects which rewarded ad unit is requested.
        if (Application.identifier == "com.dravitix.bkafree")
        {
            adUnitId = "YOUR_FREE_REWARDED_AD_UNIT_ID";
        }

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewardedVideo ad with our request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Debug.Log("HandleRewardBasedVideoRewarded ::: ");

        // Goes through the singleton instead of this, so it reaches whichever GameManager is
        // current.
        GameManager.Instance.VideoFinish();
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed ::: ");

        // A new video is requested as soon as one closes, so the next one can be ready.
        RequestRewardVideo();
    }

    void DoShowMessageRewardVideoRewarded()
    {
        if (_isRewardVideoRewarded == false)
        {
            return;
        }

        // The flag is cleared before paying, so a repeated call pays nothing until the flag is set
        // again.
        _isRewardVideoRewarded = false;

        if (rewardType == 1)
        {
            // A gem reward is a fixed 6, saved immediately with the new total.
            CharacterManager.Instance.AddGem(6);
            Debug.Log("Add Gem");

            CharacterManager.Instance.SaveItem(saveTempString + "gem", CharacterManager.Instance.GetGem());
            DisplayError(Localization.Get("GetGems"), 2, 0);
            Debug.Log("Get Gems");
        }
        else if (rewardType == 2)
        {
            // The gold reward comes from GetRewardGold and is saved right away; any rewardType
            // other than 1 or 2 only clears the flag.
            AddGold(GetRewardGold());
            SaveGold();

            DisplayError(Localization.Get("GetGold"), 2, 0);
            Debug.Log("Add Gold");
        }
    }
}

/*
 * Keeps the ad counters and reward timers, and wraps both ad networks for the rest of the game.
 * Awake restores the scene and game-over counters from PlayerPrefs and subscribes to the
 * rewarded-video completion event. Start caches both rewarded locations, and Update copies every
 * network's readiness into the four public flags each frame. adFinished is set when a rewarded
 * video completes, and nothing here clears it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using CBAds;

/// <summary>
/// Lives on "GameMaster": the ad counters and reward cooldowns, the rewarded videos of both ad
/// networks, and the interstitials, which stop once ads are bought away (apRa 5).
/// </summary>
public class AdMaster : MonoBehaviour
{
    public int counterScene;
    public int counterGameover;

    public float rewRate;
    public float rewMenuRate;
    public float nextRewIn;
    public float nextMenuRewIn;

    public bool adIsReadySkip, adIsReadyCoins;
    public bool uniAdRdySkip, uniAdRdyCoins;
    public bool adFinished;

    void Awake()
    {
        counterScene = PlayerPrefs.GetInt("cScene");
        counterGameover = PlayerPrefs.GetInt("cGame");
        CBVideo.didComplete += CBVideoCompleted;
    }

    void Start()
    {
        CacheCoins();
        CacheSkip();
    }

    void Update()
    {
        adIsReadySkip = CBVideo.IsReady("Skip");
        adIsReadyCoins = CBVideo.IsReady("Coins");
        uniAdRdySkip = Advertisement.IsReady("rewardedVideo");
        uniAdRdyCoins = Advertisement.IsReady("rewardedVideoCoins");
    }

    /// <summary>
    /// Showing a rewarded video uses up its cache, so CacheSkip or CacheCoins must run again before
    /// adIsReadySkip or adIsReadyCoins can turn true.
    /// </summary>
    public void CacheSkip()
    {
        CBVideo.Cache("Skip");
    }

    public void CacheCoins()
    {
        CBVideo.Cache("Coins");
    }

    public void ShowCBRewardVideoSkip()
    {
        CBVideo.Show("Skip");
    }

    public void ShowCBRewardVideoCoins()
    {
        CBVideo.Show("Coins");
    }

    void CBVideoCompleted(string location)
    {
        adFinished = true;
    }

    public void ShowInterstitial()
    {
        if (GameMaster.apRa != 5 && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    /// <summary>
    /// The game-over entry point runs the same apRa check as ShowInterstitial.
    /// </summary>
    public void ShowInterstitialGO()
    {
        ShowInterstitial();
    }
}

using UnityEngine;
using Ads;

/// <summary>
/// Shows the banner, interstitial and rewarded ads. A rewarded ad watched to the end gives the
/// second chance; one that fails ends the game.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    /// <summary>
    /// Which ad type the second-chance button tries first; GameManager flips it on each press.
    /// </summary>
    public int AdCountNo;

    // null until RequestAd loads it, and again once it is shown
    public RewardedAd _ad;
    public RewardedAd rewardBasedVideo;

    private BannerAd bannerAd = new BannerAd();
    private InterstitialAd interstitialAd = new InterstitialAd();

    private void Awake()
    {
        Instance = this;
    }

    public void ShowBannerAd()
    {
        bannerAd.Show();
    }

    public void HideBannerAd()
    {
        bannerAd.Hide();
    }

    /// <summary>
    /// Shows nothing once no-ads is owned, whichever screen asks.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (!UnlockManager.isNoAdUnlocked)
        {
            interstitialAd.Show();
        }
    }

    public void RequestAd()
    {
        _ad = LoadRewardedAd();
    }

    public void RequestRewardedVideo()
    {
        rewardBasedVideo = LoadRewardedAd();
    }

    RewardedAd LoadRewardedAd()
    {
        RewardedAd ad = new RewardedAd();
        ad.OnWatched += () => GameManager.instance.OnSucessAdsFor2ndChance();
        ad.OnFailed += () => GameManager.instance.OnFailAdsFor2ndChance();
        ad.Load();
        return ad;
    }

    public void PlayAd()
    {
        RewardedAd ad = _ad;
        _ad = null;
        ad.Show();
    }

    public void ShowRewardVideoAd()
    {
        rewardBasedVideo.Show();
    }
}

/*
 * A provider backed by the Unity Ads Advertisement API that shows the "video" placement.
 * ShowVideoAd sets the being-shown flag and passes HandleShowResult as the result callback. While
 * that flag is set, both readiness checks return false until the result arrives. The stored
 * completion callback runs only when the ad finished.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Advertisement = UnityEngine.Advertisements.Advertisement;
using ShowOptions = UnityEngine.Advertisements.ShowOptions;
using ShowResult = UnityEngine.Advertisements.ShowResult;

public class UnityAds : AdsProviderBase
{
#region Fields

    private const string RewardedVideoId = "rewardedVideo";
    
    private const string VideoId = "video";
    
    #endregion

    public UnityAds()
    {
    }

    #region Public_Methods

    public override void ShowVideoAd()
    {
        if (!IsVideoAdReady())
        {
            // Drops the callback when nothing can be shown, so it cannot run after a later,
            // unrelated ad.
            FinalizeAd = null;
            return;
        }
        
        IsBeingShown = true;
        
        ShowOptions showOptions = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
            
        Advertisement.Show(VideoId, showOptions);
    }

    public override bool IsRewardedVideoAdReady()
    {
        return Advertisement.IsReady(RewardedVideoId) && !IsBeingShown;
    }

    public override bool IsVideoAdReady()
    {
        return Advertisement.IsReady(VideoId) && !IsBeingShown;
    }

    #endregion

    #region Private_Methods
    
    private void HandleShowResult(ShowResult result)
    {
        IsBeingShown = false;
        
        switch (result)
        {
            case ShowResult.Finished:
                OnFinalizeAd();
                break;
            // Skipped and failed ads discard the callback without running it.
            case ShowResult.Skipped:
                FinalizeAd = null;
                break;
            case ShowResult.Failed:
                FinalizeAd = null;
                break;
        }
    }

    #endregion
}

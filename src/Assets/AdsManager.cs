/*
 * A static singleton that forwards ad calls to one AdsProviderBase, which Initialize creates.
 * Initialize must run before any show or readiness call, because the provider field starts null
 * and the forwarding methods use it directly. The optional callback is stored on the provider, and
 * the provider runs it when an ad completes.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

public enum AdsProvider
{
    UnityAds
}

public class AdsManager
{
    #region Fields

    public static AdsManager Instance = new AdsManager();

    #endregion

    //--------------------------------------------------------

    #region Private_Fields

    [CanBeNull] private AdsProviderBase AdsProvider;

    #endregion

    //--------------------------------------------------------

    #region Constructor

    private AdsManager()
    {
    }

    #endregion

    //--------------------------------------------------------

    #region Delegates and events                        

    private event EventHandler FinalizeAd;

    #endregion

    //--------------------------------------------------------

    //--------------------------------------------------------

    #region Public_Methods

    public void Initialize(AdsProvider adsProvider)
    {
        SetAdsProvider(adsProvider);
        
        AdsProvider.Initialize();
    }

    public void ShowVideoAd()
    {
        AdsProvider.ShowVideoAd();
    }
    
    public void ShowVideoAd(Action action)
    {
        // Overwrites any callback still pending from an earlier show.
        AdsProvider.FinalizeAd = action;
        ShowVideoAd();
    }

    public bool IsRewardedVideoAdReady()
    {
        return AdsProvider.IsRewardedVideoAdReady();
    }

    public bool IsVideoAdReady()
    {
        return AdsProvider.IsVideoAdReady();
    }

    #endregion

    //--------------------------------------------------------

    #region Private_Methods

    private void SetAdsProvider(AdsProvider adsProvider)
    {
        // The adsProvider argument is not read here, so every call creates a new UnityAds
        // provider.
        AdsProvider = new UnityAds();
        //Depending on platform, different AdsProvider can be assigned 
    }

    #endregion
}

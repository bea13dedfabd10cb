/*
 * Base class for ad providers. It holds a one-shot completion callback and a flag that subclasses
 * set while an ad plays. OnFinalizeAd clears the flag, runs the callback if one is set, and then
 * drops it, so the callback fires at most once per show.
 */
using System;

public abstract class AdsProviderBase
{
    #region Protected_Properties

    public Action FinalizeAd;
    
    protected bool IsBeingShown;

    #endregion

    #region Constructor

    protected AdsProviderBase()
    {
        
    }

    #endregion

    #region Public_Methods

    public virtual void Initialize()
    {
        IsBeingShown = false;
    }

    public void OnFinalizeAd()
    {
        IsBeingShown = false;
        
        if (FinalizeAd != null)
        {
            FinalizeAd();
            FinalizeAd = null;
        }
    }
    
    #endregion
    
    #region Abstract_Methods

    public abstract void ShowVideoAd();

    public abstract bool IsVideoAdReady();
    
    public abstract bool IsRewardedVideoAdReady();

    #endregion
}

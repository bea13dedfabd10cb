/*
 * Gates video ads on two conditions: more than three minutes since the last reset and at least two
 * counted games. A single shared instance holds the timer and the counter. Callers raise the count
 * with IncreaseGamesCount and call ShowVideoAdIfTimeToShow, which resets both before passing the
 * callback to AdsManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdsController
{
    public static AdsController Instance = new AdsController();

    private const int MandatoryGamesCount = 2;

    #region Private_Properties
    
    private TimeSpan TimeLimit = new TimeSpan(0,3,0);
    private TimeSpan TimeElapsed;
    
    private DateTime FirstDateTime;
    
    private int GamesCount;
    
    #endregion
    
    
    #region Public_Methods
    
    private AdsController()
    {
        GamesCount = 1;
        FirstDateTime = DateTime.Now;
    }

    public void Initialize()
    {
        GamesCount = 1;
        FirstDateTime = DateTime.Now;
    }
    
    public bool IsItTimeToShowAd()
    {
        TimeElapsed = DateTime.Now.Subtract(FirstDateTime);
        // Both conditions must hold, so four minutes with GamesCount still at 1 returns false.
        return (TimeSpan.Compare(TimeElapsed, TimeLimit) > 0 && GamesCount >= MandatoryGamesCount);
    }

    public void IncreaseGamesCount()
    {
        GamesCount++;
    }
    
    public void ShowVideoAdIfTimeToShow(Action action)
    {
        if (IsItTimeToShowAd())
        {
            FirstDateTime = DateTime.Now;
            GamesCount = 1;
            AdsManager.Instance.ShowVideoAd(action);
        }
    }

    #endregion
}

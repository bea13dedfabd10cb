/*
 * Checks the ad layer against the stub Advertisement, whose static Ready and ViewerResult fields
 * decide what a show reports: the reward action runs only for a ready, finished ad, the controller
 * shows only after enough time and games, and the PC provider just writes a line. Output captures
 * console text, where the stub's Debug.Log writes, and each test puts changed static fields back.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Console.Out is swapped for a StringWriter only while the action runs, then put back.
    /// </summary>
    public static string Output(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void AdsManagerShowsUnityVideoAdsAndRunsTheActionOnceWhenFinished()
    {
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        Assert.True(AdsManager.Instance.IsVideoAdReady() && AdsManager.Instance.IsRewardedVideoAdReady());
        Assert.Contains("video", Output(() => AdsManager.Instance.ShowVideoAd()));
        var runs = 0;
        // The action runs for this finished show only; the next show without one leaves runs at 1.
        AdsManager.Instance.ShowVideoAd(() => runs++);
        AdsManager.Instance.ShowVideoAd();
        Assert.Equal(1, runs);
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            // Skipped or failed shows don't run the action and leave the ad ready; the result goes
            // back to Finished before the plain show.
            Advertisement.ViewerResult = result;
            AdsManager.Instance.ShowVideoAd(() => runs++);
            Advertisement.ViewerResult = ShowResult.Finished;
            AdsManager.Instance.ShowVideoAd();
            Assert.Equal(1, runs);
            Assert.True(AdsManager.Instance.IsVideoAdReady());
        }
        // When not ready, the action is dropped rather than kept for the next ready show.
        Advertisement.Ready = false;
        AdsManager.Instance.ShowVideoAd(() => runs++);
        Advertisement.Ready = true;
        AdsManager.Instance.ShowVideoAd();
        Assert.Equal(1, runs);
    }

    [Fact]
    public void AdsControllerWaitsForThreeMinutesAndTwoGames()
    {
        AdsManager.Instance.Initialize(AdsProvider.UnityAds);
        var controller = AdsController.Instance;
        var firstDateTime = typeof(AdsController).GetField("FirstDateTime", BindingFlags.Instance | BindingFlags.NonPublic);
        var shown = 0;
        controller.Initialize();
        controller.IncreaseGamesCount();
        controller.ShowVideoAdIfTimeToShow(() => shown++);
        Assert.Equal(0, shown);
        controller.Initialize();
        // FirstDateTime is private, so reflection moves it four minutes back to pass the
        // three-minute wait at once; a further game is still needed.
        firstDateTime.SetValue(controller, DateTime.Now.AddMinutes(-4));
        controller.ShowVideoAdIfTimeToShow(() => shown++);
        Assert.Equal(0, shown);
        controller.IncreaseGamesCount();
        controller.ShowVideoAdIfTimeToShow(() => shown++);
        Assert.Equal(1, shown);
        // Right after a show, one more game is not enough for another.
        controller.IncreaseGamesCount();
        controller.ShowVideoAdIfTimeToShow(() => shown++);
        Assert.Equal(1, shown);
    }

    [Fact]
    public void PCBuildIsAlwaysReadyAndWritesItsAd()
    {
        var provider = new PCBuild();
        Assert.True(provider.IsVideoAdReady() && provider.IsRewardedVideoAdReady());
        Assert.Equal("There will be shown video ad", Output(provider.ShowVideoAd).Trim());
    }
}

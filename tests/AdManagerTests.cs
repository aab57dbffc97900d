/*
 * Checks that each AdManager command typed at the example turns into the matching call on the
 * activity, which shows up as an "activity:" line in the printed output. Each test starts from the
 * fresh scene that SceneTest builds, and Enter returns only the lines printed by the commands it
 * was given. The rewarded-video flags are set by the plug-in's callbacks and cleared when the
 * video is shown. With the editor flag on, no call reaches the activity, RateApp throws, and
 * "rated" stays 0.
 */
using UnityEngine;
using Xunit;

public class AdManagerTests : SceneTest
{
    [Fact]
    public void BannerAndInterstitialsReachTheActivity()
    {
        Assert.Equal(new[] { "activity: ShowBanner()", "activity: HideBanner()", "activity: Eclipse_Reklama_First_Start()", "activity: Eclipse_Reklame()" },
            Enter("AdManager ShowBanner", "AdManager HideBanner", "AdManager ShowInterstitialFirstStart", "AdManager ShowInterstitial"));
    }

    [Fact]
    public void RewardedVideoFlagsFollowThePluginAndAreClearedOnShow()
    {
        Assert.Equal(new[] { "activity: ImaLiVideoReward()" }, Enter("AdManager CheckIfVideoAvailable"));
        // Both plug-in callbacks take a string argument; here "x" is enough to set both flags.
        Enter("AdManager IzAS_statusRewardVideo x", "AdManager IzAS_OdgledaoVideo x");
        Assert.True(AdManager.isVideoAvailable && AdManager.didFinishWatchingVideo);
        Assert.Equal(new[] { "activity: ShowRewardVide0()" }, Enter("AdManager ShowRewardVideo"));
        // Showing the video clears both flags, so the game must hear from the plug-in again before
        // offering another reward.
        Assert.False(AdManager.isVideoAvailable || AdManager.didFinishWatchingVideo);
    }

    [Fact]
    public void AnalyticsEventsReachTheActivity()
    {
        // A stacked event joins its name and value with "***", so "Level" and "3" become
        // "Level***3".
        Assert.Equal(new[] { "activity: callFlurry_single(start)", "activity: callFlurry(Level***3)" },
            Enter("AdManager FlurrySingle start", "AdManager FlurryStackedEvent Level 3"));
    }

    [Fact]
    public void RateShareAndMoreReachTheActivityAndRatedIsSaved()
    {
        Assert.Equal(new[] { "activity: Rate()", "activity: Share()", "activity: More()" },
            Enter("AdManager RateApp", "AdManager ShareApp", "AdManager MoreGames"));
        // Reading the value after a rebuild checks that it outlasts the scene, not just the method
        // call.
        Example.BuildScene();
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
    }

    [Fact]
    public void InTheEditorNothingReachesTheActivityAndRateAppThrows()
    {
        // The flag is set before the rebuild so the new scene starts in editor mode.
        Application.isEditor = true;
        Example.BuildScene();
        string[] printed = Enter("AdManager ShowBanner", "AdManager HideBanner", "AdManager ShowInterstitialFirstStart", "AdManager ShowInterstitial",
            "AdManager CheckIfVideoAvailable", "AdManager ShowRewardVideo", "AdManager FlurrySingle start", "AdManager FlurryStackedEvent Level 3",
            "AdManager ShareApp", "AdManager MoreGames", "AdManager RateApp");
        // The first ten commands print nothing; the single line is the exception from RateApp.
        Assert.Single(printed);
        Assert.StartsWith("InvalidOperationException", printed[0]);
        Example.BuildScene();
        Assert.Equal(0, PlayerPrefs.GetInt("rated"));
    }
}

/*
 * Passes ad, analytics, rate, share and more-games requests from game code to methods of the
 * current Android activity, calling each by name with a single string argument. Reward-video state
 * travels the other way: the string-taking instance methods IzAS_statusRewardVideo and
 * IzAS_OdgledaoVideo raise two static flags that game code can poll. A typical sequence is
 * CheckIfVideoAvailable, wait for isVideoAvailable, then ShowRewardVideo, which clears both flags,
 * then wait for didFinishWatchingVideo.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{

    /// <summary>
    /// Raised only by IzAS_statusRewardVideo and lowered by ShowRewardVideo; being static, it is
    /// shared by every AdManager, whichever instance receives the callback.
    /// </summary>
    public static bool isVideoAvailable;
    /// <summary>
    /// Raised only by IzAS_OdgledaoVideo; ShowRewardVideo lowers it before each showing so a finish
    /// from an earlier video is not read as this one.
    /// </summary>
    public static bool didFinishWatchingVideo;

    #region Banner
    public static void ShowBanner()
    {
        if (!Application.isEditor)
        {
            // The activity is looked up anew on each call and both Java handles are released when
            // the using block ends, so nothing is kept between calls.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Activity methods here take one string; calls with nothing to pass send an empty
                // string.
                jo.Call("ShowBanner", string.Empty);
            }
        }
    }
    public static void HideBanner()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("HideBanner", string.Empty);
            }
        }
    }
    #endregion

    #region RewardVideo
    /// <summary>
    /// Only sends the request; the answer, if any, comes later through IzAS_statusRewardVideo, so
    /// isVideoAvailable has not changed when this returns.
    /// </summary>
    public static void CheckIfVideoAvailable()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ImaLiVideoReward", string.Empty);
            }
        }
    }
    /// <summary>
    /// The argument is ignored; any call marks a video as available.
    /// </summary>
    public void IzAS_statusRewardVideo(string s)
    {
        isVideoAvailable = true;
    }

    public static void ShowRewardVideo()
    {
        // Both flags are cleared before the request, in the editor too, so waiters see only the
        // results of this showing.
        isVideoAvailable = false;
        didFinishWatchingVideo = false;

        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("ShowRewardVide0", string.Empty);
            }
        }
    }

    #endregion

    #region Interstitial
    public static void ShowInterstitialFirstStart()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Eclipse_Reklama_First_Start", string.Empty);
            }
        }
    }

    public static void ShowInterstitial()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Eclipse_Reklame", string.Empty);
            }
        }
    }
    #endregion

    #region Flurry
    public static void FlurrySingle(string _event)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("callFlurry_single", _event);
            }
        }
    }

    public static void FlurryStackedEvent(string _eventName, string _event)
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Name and value travel as one string joined by ***; for example ("level", "3") is
                // sent as level***3.
                jo.Call("callFlurry", _eventName + "***" + _event);
            }
        }
    }
    #endregion

    /// <summary>
    /// The argument is ignored; any call marks the current video as watched until the next
    /// ShowRewardVideo clears it.
    /// </summary>
    public void IzAS_OdgledaoVideo(string s)
    {
        didFinishWatchingVideo = true;
    }

    public void RateApp()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            jo.Call("Rate", string.Empty);
            // The rated key is set to 1 and saved straight after the Rate call, without waiting on
            // what the user does.
            PlayerPrefs.SetInt("rated", 1);
            PlayerPrefs.Save();
        }
    }

    public void ShareApp()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Share", string.Empty);
            }
        }
    }

    public static void MoreGames()
    {
        if (!Application.isEditor)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("More", string.Empty);
            }
        }
    }

}

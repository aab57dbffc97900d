/*
 * Places one native ad in a settings panel and four main-menu slots, with cross-promo entries as
 * the fallback when none is loaded. Awake records this component as Instance, makes sure a
 * NativeAds folder exists under persistentDataPath, gives that path to the activity and asks for a
 * new ad. The ad's text arrives in GetNativeAdContent as one asterisk-separated string, and
 * FetchImage then loads mainImageNativeAd.png from the folder; the sprite and texts sit in static
 * fields that the Show methods and PopulateAdOnRequest read. A click swaps the main-menu slots to
 * promos and can start a four-second poll that restores them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class NativeADControl : MonoBehaviour
{
    private static AndroidJavaClass cls_UnityPlayer;            // Unity JAR Player
    private static AndroidJavaObject obj_Activity;              // Current activity from Unity JAR Player

    /// <summary>
    /// Assigned in Awake; units reach ClickOnNativeAd and AdInfo through it, and a later Awake on
    /// another instance replaces it.
    /// </summary>
    public static NativeADControl Instance;

    private string nativeAdsPath;                       // Where plugin saves json and image data
    /// <summary>
    /// When true, each click starts the DoCheckupForMainMenuAds poll that refills the main-menu
    /// slots.
    /// </summary>
    public bool autoRefreshMainMenuAds;

    [Header("NativeAds")]
    public NativeADUnit _settingsMenuAd;
    public NativeADUnitCustom _mainMenu0, _mainMenu1, _mainMenu2, _mainMenu3;


    private static Sprite nativeAdTexture;                      // Ad texture :)
    private static string headlineContent;                      // Ad headline
    private static string callToActionContent;                  // Ad call to action


    /// <summary>
    /// Promo entries picked by RandomPromoIndex; an empty array makes the fallback throw, since
    /// Range(0, 0) returns 0.
    /// </summary>
    public Promo[] crossPromo;

    /// <summary>
    /// The imported set's setID; RandomPromoIndex steers away from the promo at this index.
    /// </summary>
    static int appID;
    /// <summary>
    /// Latches true once the activity reports a loaded ad; only a click with an empty argument
    /// clears it.
    /// </summary>
    static bool adLoaded;

    void Awake()
    {
        Instance = this;

        // Current path of the native ads json and image
        nativeAdsPath = Application.persistentDataPath + "/NativeAds";

        if (!Application.isEditor)
        {
            // Plugin basic initialization
            cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }


        #region Checking if our NativeAd folder exist in our game directory

        // If the folder is missing, CreateDirectory on persistentDataPath returns its info whether
        // or not it already exists, and NativeAds is created under it.
        if (!System.IO.Directory.Exists(nativeAdsPath))
        {
            Debug.Log("folderNotFound");
            System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            di.CreateSubdirectory("NativeAds");
        }
        else
        {
            Debug.Log("folder found");
        }
        #endregion

        if (!Application.isEditor)
        {
            obj_Activity.Call("SetNativeAdsPath", nativeAdsPath);
        }

        // Refresh the ad
        RefreshAd();
    }



    private void Start()
    {
        // Read in Start, after the scene's Awake calls, so AssetsHolder.Instance can be set by
        // then; later imports do not update it.
        appID = AssetsHolder.Instance.importedSet.setID;
    }

    private readonly static char[] splitChars = new char[] { '*' };

    /// <summary>
    /// Get UI native ad values. Use carefully!
    /// </summary>
    public static void PopulateAdOnRequest(ref Image img, ref Text headline, ref Text action)
    {
        img.sprite = nativeAdTexture;
        headline.text = headlineContent;
        action.text = callToActionContent;
    }

    /// <summary>
    /// This function comes from plugin. Sets location for our native ads.
    /// </summary>
    /// <param name="s">native ad path</param>
    public void SetNativeAdsPath(string s)
    {
        nativeAdsPath = s;
    }

    /// <summary>
    /// This function checks for plugin if our ad is loaded.
    /// </summary>
    public static bool IsNativeAdLoaded()
    {
        // A true answer is cached, so later calls skip the Java call until a click clears
        // adLoaded; the editor always gets false.
        if (!Application.isEditor)
        {
            if(!adLoaded)
                adLoaded = obj_Activity.Call<bool>("IsNativeAdLoaded");

            return adLoaded;
        }

        return false;
    }

    #region Updating ad

    public void GetNativeAdContent(string content)
    {
        // Empty pieces are dropped: "Title*Go" gives [Title, Go], while "*Go" gives only [Go],
        // which then becomes the headline.
        string[] arguments = content.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);

        // Each piece is read under its own try: when fewer than two arrive, the index error is
        // swallowed and the field keeps the previous ad's text.
        try
        {
            headlineContent = arguments[0];
        }
        catch { }

        try
        {
            callToActionContent = arguments[1];
        }
        catch { }

        try
        {
            StartCoroutine(FetchImage("mainImageNativeAd"));
        }
        catch { }
    }

    IEnumerator FetchImage(string imageName)
    {
        WWW www = new WWW("file:///" + nativeAdsPath + "/" + imageName + ".png");

        Debug.Log("trying location :" + www.url);
        yield return www;

        if (String.IsNullOrEmpty(www.error))
        {
            // Pixels per unit is width / 6, so the sprite is always 6 world units wide. For
            // example, a 1200 px image gets 200 ppu. The pivot is centred. Each read of www.texture
            // makes a new texture, so it is read once, and the previous ad's texture is destroyed.
            Texture2D texture = www.texture;
            if (nativeAdTexture != null)
                Destroy(nativeAdTexture.texture);
            nativeAdTexture = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), texture.width / 6f);
        }
        else
        {
            Debug.Log("ERROR LOADING IMAGE");
            Debug.Log(www.error);
        }
    }

    #endregion

    #region Clicks and new request

    public void ClickOnNativeAd(string s)
    {
        _settingsMenuAd.DeactivateAd();

        // A non-empty argument is a package id and opens its store page; an empty one clears
        // adLoaded and calls prikaziNativeP on the activity.
        if (s != string.Empty)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + s);
        }
        else
        {
            if (!Application.isEditor)
            {
                adLoaded = false;
                obj_Activity.Call("prikaziNativeP");
            }
        }

        // Each slot draws its own promo, so two slots can show the same one.
        _mainMenu0.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu1.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu2.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu3.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);

        if (autoRefreshMainMenuAds)
        {
            // Invoke finds the method by name, so renaming DoCheckupForMainMenuAds stops the poll
            // without a compile error.
            Invoke("DoCheckupForMainMenuAds", 4);
        }
    }

    void DoCheckupForMainMenuAds()
    {
        if (IsNativeAdLoaded())
        {
            ShowMainMenuAds();
        }
        else
        {
            // The poll ends once the main menu is inactive and is not restarted when it reappears.
            if (MainMenuControl.Instance.mainMenu.gameObject.activeSelf)
            {
                Invoke("DoCheckupForMainMenuAds", 4);
            }
        }
    }

    /// <summary>
    /// This function calls plugin to request a new ad. Must be called after each ad request or after each full ad click.
    /// </summary>
    public void RefreshAd()
    {
        Debug.Log("RefreshAD");
        if (!Application.isEditor)
            obj_Activity.Call("refresh_Native_AdMob");
    }

    #endregion

    #region Deleting and Info

    public void DeleteNativeAdContentFromMemory()
    {
        if (!Application.isEditor)
            obj_Activity.Call("DeleteNativeAdsContent");
    }

    public void AdInfo()
    {
        Application.OpenURL("https://support.google.com/adsense/troubleshooter/1631343");
    }

    #endregion

    #region AD Handling

    public void ShowSettingsNativeAd()
    {
        if (IsNativeAdLoaded())
        {
            _settingsMenuAd.ShowAd(nativeAdTexture, headlineContent, callToActionContent);
        }
        else
        {
            _settingsMenuAd.DeactivateAd();
        }
    }

    public void HideSettingsNativeAd()
    {
        _settingsMenuAd.DeactivateAd();
    }

    public void ShowMainMenuAds()
    {
        if (IsNativeAdLoaded())
        {
            _mainMenu0.ShowAd(nativeAdTexture, headlineContent, callToActionContent);
            _mainMenu1.ShowAd(nativeAdTexture, headlineContent, callToActionContent);
            _mainMenu2.ShowAd(nativeAdTexture, headlineContent, callToActionContent);
            _mainMenu3.ShowAd(nativeAdTexture, headlineContent, callToActionContent);
        }
        else
        {
            _mainMenu0.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
            _mainMenu1.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
            _mainMenu2.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
            _mainMenu3.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        }
    }

    public void HideMainMenuAds()
    {
        _mainMenu0.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu1.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu2.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
        _mainMenu3.DeactivateAdAndShowAlt(crossPromo[RandomPromoIndex()]);
    }
    /// <summary>
    /// With 5 promos and appID 3, a roll of 3 becomes 2; with appID 0, a roll of 0 becomes 1. A
    /// single promo still returns 0, and the neighbour a match is moved to comes up twice as often
    /// as the other indices.
    /// </summary>
    int RandomPromoIndex()
    {
        int r = UnityEngine.Random.Range(0, crossPromo.Length);
        if (r == appID)
        {
            if (r > 0)
            {
                r--;
            }
            else if(r< crossPromo.Length - 1)
            {
                r++;
            }
        }

        return r;
    }
    #endregion
}

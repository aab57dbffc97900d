/*
 * Tests the native ad flow. The plug-in's text arrives through GetNativeAdContent as
 * "headline*callToAction", and the image is read from the NativeAds folder in persistentDataPath;
 * the Show methods then copy both into the slot units. A test writes the image with PutImage
 * before asking for content, and waits 0.02 s so the load finishes before Show. The tests also
 * cover clicks, which hide the slots until a later check brings them back, the repeated checks,
 * which run only while a menu is active, and the main-menu slots, which fall back to promos that
 * open a store page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NativeAdTests : SceneTest
{
    /// <summary>
    /// The folder lives under the per-test data path, so each test starts without an image.
    /// </summary>
    string Folder => Path.Combine(dataPath, "NativeAds");

    /// <summary>
    /// The plug-in's ad image: a 12 by 2 PNG.
    /// </summary>
    void PutImage() => File.WriteAllBytes(Path.Combine(Folder, "mainImageNativeAd.png"),
        Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAwAAAACCAIAAADjHarAAAAAEUlEQVR42mP4z8BAEDEQowgAjOcX6QlCM98AAAAASUVORK5CYII="));

    /// <summary>
    /// Each main-menu slot has the ad as child 0 and the promo as child 1.
    /// </summary>
    static Transform Slot(int i) => Find("MainMenuAd" + i).transform;

    [Fact]
    public void ContentComesFromThePluginTextAndTheFolderImage()
    {
        Assert.True(Directory.Exists(Folder));
        // Building the scene sends the folder path to the activity and then asks for a refresh,
        // printed as consecutive lines.
        Assert.Contains("activity: SetNativeAdsPath(" + Folder + ")" + Environment.NewLine + "RefreshAD" + Environment.NewLine + "activity: refresh_Native_AdMob()", Printed);
        PutImage();
        Enter("NativeADControl GetNativeAdContent Play now*Install", "wait 0.02", "NativeADControl ShowSettingsNativeAd");
        NativeADUnit unit = Find<NativeADUnit>("SettingsAd");
        // The sprite must keep the file's 12-pixel width and use 2 pixels per unit.
        Assert.Equal((12, 2f), (unit.nativeAdTexture.sprite.texture.width, unit.nativeAdTexture.sprite.pixelsPerUnit));
        Assert.Equal(("Play now", "Install"), (unit.headlineContent.text, unit.callToActionContent.text));
        Sprite first = unit.nativeAdTexture.sprite;
        Enter("NativeADControl GetNativeAdContent Go*Get", "wait 0.02", "NativeADControl ShowSettingsNativeAd");
        // Loading a second image destroys the first sprite's texture, so Unity's null check on it
        // is true while the new one is live.
        Assert.True(first.texture == null && unit.nativeAdTexture.sprite.texture != null);
        Assert.Equal(new[] { "RefreshAD", "activity: refresh_Native_AdMob()", "activity: DeleteNativeAdsContent()" },
            Enter("NativeADControl RefreshAd", "NativeADControl DeleteNativeAdContentFromMemory"));
        // Deleting the content also empties the folder on disk.
        Assert.Empty(Directory.GetFiles(Folder));
    }

    [Fact]
    public void AMissingPieceOrImageLeavesTheOldContent()
    {
        PutImage();
        Enter("NativeADControl GetNativeAdContent Play now*Install", "wait 0.02", "NativeADControl ShowSettingsNativeAd", "NativeADControl DeleteNativeAdContentFromMemory");
        Sprite old = Find<Image>("SettingsAd").sprite;
        // With an empty first piece only "Buy" is left; it becomes the headline, the call to
        // action keeps "Install", and the image is missing.
        Assert.Contains("ERROR LOADING IMAGE", Enter("NativeADControl GetNativeAdContent *Buy", "wait 0.02", "NativeADControl ShowSettingsNativeAd"));
        NativeADUnit unit = Find<NativeADUnit>("SettingsAd");
        Assert.Equal(("Buy", "Install"), (unit.headlineContent.text, unit.callToActionContent.text));
        // A failed image load must keep the earlier sprite, not blank it.
        Assert.Same(old, unit.nativeAdTexture.sprite);
    }

    [Fact]
    public void SettingsSlotShowsHidesAndComesBackAfterAClick()
    {
        PutImage();
        GameObject slot = Find("SettingsAd");
        Enter("NativeADControl GetNativeAdContent Play now*Install", "wait 0.02", "NativeADControl ShowSettingsNativeAd");
        Assert.True(slot.activeSelf);
        Enter("NativeADControl HideSettingsNativeAd");
        Assert.False(slot.activeSelf);
        // After a click the slot stays hidden for at least 1.9 s; the next wait of 0.2 s shows it
        // returns before 2.1 s.
        Assert.Contains("activity: prikaziNativeP()", Enter("SettingsAd AdOnClick", "wait 1.9"));
        Assert.False(slot.activeSelf);
        Enter("wait 0.2");
        Assert.True(slot.activeSelf);
        Assert.Equal(new[] { "OpenURL: https://support.google.com/adsense/troubleshooter/1631343" }, Enter("SettingsAd AdInfo"));
    }

    [Fact]
    public void ChecksAfterAClickGoOnWhileTheMenusAreShownAndStopWhenHidden()
    {
        // With no image, the click clears the loaded flag that an earlier scene may have latched.
        Enter("NativeADControl ClickOnNativeAd", "SettingsAd AdOnClick", "wait 5");
        Assert.False(Find("SettingsAd").activeSelf);
        Assert.False(Slot(0).GetChild(0).gameObject.activeSelf);
        PutImage();
        // Once the image exists, a later check within 4 s shows both the settings slot and the
        // menu slot again.
        Enter("wait 4");
        Assert.True(Find("SettingsAd").activeSelf);
        Assert.True(Slot(0).GetChild(0).gameObject.activeSelf);

        Enter("NativeADControl DeleteNativeAdContentFromMemory", "NativeADControl ClickOnNativeAd", "SettingsAd AdOnClick",
            "SettingsMenu SetActive false", "MainMenu SetActive false", "wait 4.1");
        PutImage();
        // With both menus inactive, no check asks the activity anything for 10 s, even though an
        // image is present.
        Assert.DoesNotContain("activity: IsNativeAdLoaded()", Enter("wait 10"));
        Assert.False(Find("SettingsAd").activeSelf);
        Assert.False(Slot(0).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void MainMenuSlotsShowTheAdOrPromosAndAPromoClickOpensItsStorePage()
    {
        PutImage();
        Enter("NativeADControl GetNativeAdContent Play now*Install", "wait 0.02", "NativeADControl ShowMainMenuAds");
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Slot(i).GetChild(0).gameObject.activeSelf && !Slot(i).GetChild(1).gameObject.activeSelf);
            Assert.Equal("mainImageNativeAd", Slot(i).GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Play now", Slot(i).GetChild(0).Find("Headline").GetComponent<TextMesh>().text);
        }
        Enter("NativeADControl HideMainMenuAds");
        for (int i = 0; i < 4; i++)
        {
            Transform promo = Slot(i).GetChild(1);
            Assert.True(promo.gameObject.activeSelf && !Slot(i).GetChild(0).gameObject.activeSelf);
            // A promo object is named "com.example." plus its sprite name without " promo"; for
            // example, the sprite "dog promo" sits on "com.example.dog".
            Assert.Equal(promo.name, "com.example." + promo.GetComponent<SpriteRenderer>().sprite.name.Replace(" promo", ""));
        }
        // A click that carries a package id opens that game's store page and does not call the
        // activity.
        Assert.Equal(new[] { "OpenURL: https://play.google.com/store/apps/details?id=com.example.dog" }, Enter("NativeADControl ClickOnNativeAd com.example.dog"));
        Assert.Contains("activity: prikaziNativeP()", Enter("NativeADControl ClickOnNativeAd"));
        // After a plain click slot 0 still shows its promo; the ad returns after about 4.1 s.
        Assert.True(Slot(0).GetChild(1).gameObject.activeSelf);
        Enter("wait 4.1");
        Assert.True(Slot(0).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void PromosNeverShowThisAppsOwnGame()
    {
        Enter("NativeADControl ClickOnNativeAd");
        HashSet<string> shown = new HashSet<string>();
        for (int round = 0; round < 50; round++)
        {
            Enter("NativeADControl ShowMainMenuAds");
            for (int i = 0; i < 4; i++)
                shown.Add(Slot(i).GetChild(1).name);
        }
        // This app's own id is never drawn in 200 draws, while another game is.
        Assert.DoesNotContain("com.example.cats", shown);
        Assert.Contains("com.example.birds", shown);
    }
}

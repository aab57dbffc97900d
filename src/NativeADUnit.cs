/*
 * Shows the native ad in UI Image and Text components and passes clicks to NativeADControl; with
 * autoRefresh set, a click starts a two-second poll that refills the unit once an ad is loaded,
 * for as long as rootObject stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeADUnit : MonoBehaviour
{
    public float waitTime;
    public bool autoRefresh;
    public Image nativeAdTexture;
    public Text headlineContent;
    public Text callToActionContent;

    public GameObject rootObject;

    public void ShowAd(Sprite contentImg, string header, string callToAction)
    {
        nativeAdTexture.sprite = contentImg;
        nativeAdTexture.preserveAspect = true;
        headlineContent.text = header;
        callToActionContent.text = callToAction;

        gameObject.SetActive(true);
    }

    public void AdOnClick()
    {
        NativeADControl.Instance.ClickOnNativeAd(string.Empty);
        DeactivateAd();
        if (autoRefresh)
        {
            Invoke("DoCheckup", 2);
        }
    }

    public void AdInfo()
    {
        NativeADControl.Instance.AdInfo();
    }

    public void DeactivateAd()
    {
        gameObject.SetActive(false);

        // Stops any pending poll, so hiding the unit also ends its checks.
        CancelInvoke("DoCheckup");
    }

    void DoCheckup()
    {
        if (NativeADControl.IsNativeAdLoaded())
        {
            // Refills from NativeADControl's static values rather than through ShowAd, so
            // preserveAspect is left as it was.
            NativeADControl.PopulateAdOnRequest(ref nativeAdTexture, ref headlineContent, ref callToActionContent);
            gameObject.SetActive(true);
        }
        else
        {
            if (rootObject.activeSelf)
            {
                Invoke("DoCheckup", 2);
            }
        }
    }
}

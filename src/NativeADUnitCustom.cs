/*
 * Switches a main-menu slot between its first child, the native ad drawn with a SpriteRenderer and
 * TextMeshes, and its second child, a cross-promo icon; Start shows the promo child, and ShowAd or
 * DeactivateAdAndShowAlt before Start would find the children unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeADUnitCustom : MonoBehaviour
{
    public SpriteRenderer nativeAdTexture;
    public TextMesh headlineContent;
    public TextMesh callToActionContent;

    GameObject nativeAd;
    GameObject altNativeAd;

    private void Start()
    {
        // Child order matters: index 0 is the ad, index 1 the promo, which needs its own
        // SpriteRenderer.
        nativeAd = transform.GetChild(0).gameObject;
        altNativeAd = transform.GetChild(1).gameObject;

        nativeAd.SetActive(false);
        altNativeAd.SetActive(true);
    }

    public void ShowAd(Sprite contentImg, string header, string callToAction)
    {
        nativeAd.SetActive(true);
        altNativeAd.SetActive(false);

        nativeAdTexture.sprite = contentImg;
        headlineContent.text = header;
        callToActionContent.text = callToAction;

        nativeAd.SetActive(true);
        altNativeAd.SetActive(false);
    }

    public void DeactivateAdAndShowAlt(Promo promo)
    {
        nativeAd.SetActive(false);
        altNativeAd.SetActive(true);
        altNativeAd.GetComponent<SpriteRenderer>().sprite = promo.icon;
        altNativeAd.name = promo.packageName;
    }
}

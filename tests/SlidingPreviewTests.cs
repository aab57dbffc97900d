/*
 * Drives the SlidingPreview panel through commands. ShowPanel slides the panel from PreviewHidePos
 * to its saved position over about a second while it grows from zero scale to full size. The
 * slider sets its size, pointer-down and drag move it by the mouse delta, and HidePanel slides it
 * back and deactivates it. The second test starts one slide while the other is still running and
 * checks that the later command wins and the saved position is kept.
 */
using UnityEngine;
using Xunit;

public class SlidingPreviewTests : SceneTest
{
    [Fact]
    public void PanelOpensResizesDragsClosesAndReopensWhereItWasLeft()
    {
        GameObject panel = Find("SlidingPreview");
        RectTransform rect = (RectTransform)panel.transform;
        Vector2 hidden = Find("PreviewHidePos").transform.position;
        Enter("SlidingPreview ShowPanel true");
        // Just after ShowPanel the panel is active but still tiny and nearer the hide point than
        // the target.
        Assert.True(panel.activeSelf && rect.localScale.x < 0.1f);
        Assert.True(Vector2.Distance(rect.anchoredPosition, hidden) < Vector2.Distance(rect.anchoredPosition, new Vector2(200, 200)));
        Enter("wait 1");
        Assert.Equal((new Vector2(200, 200), Vector3.one), (rect.anchoredPosition, rect.localScale));

        Enter("PreviewSlider value 0.5", "SlidingPreview OnSliderChange");
        Assert.Equal(new Vector2(150, 150), rect.sizeDelta);
        Enter("mouse 210 205", "SlidingPreview OnPointerDown", "mouse 260 215", "SlidingPreview OnDrag");
        // The drag adds the mouse delta to the position: (260,215) minus (210,205) is (50,10), and
        // (200,200) plus (50,10) is (250,210).
        Assert.Equal(new Vector2(250, 210), rect.anchoredPosition);

        Enter("SlidingPreview HidePanel", "wait 1");
        Assert.False(panel.activeSelf);
        Assert.Equal((hidden, Vector3.zero), (rect.anchoredPosition, rect.localScale));
        Enter("SlidingPreview ShowPanel true", "wait 1");
        // Reopening returns to the dragged position, not the initial (200,200).
        Assert.Equal(new Vector2(250, 210), rect.anchoredPosition);
    }

    [Fact]
    public void ASlideCutShortByTheOtherOneEndsAndKeepsTheSavedPosition()
    {
        GameObject panel = Find("SlidingPreview");
        RectTransform rect = (RectTransform)panel.transform;
        Enter("SlidingPreview ShowPanel true", "wait 1", "mouse 0 0", "SlidingPreview OnPointerDown", "mouse 50 10", "SlidingPreview OnDrag");
        // The ShowPanel issued 0.05 s into the hide ends with the panel open at full scale in its
        // saved spot.
        Enter("SlidingPreview HidePanel", "wait 0.05", "SlidingPreview ShowPanel false", "wait 1");
        Assert.True(panel.activeSelf);
        Assert.Equal((new Vector2(250, 210), Vector3.one), (rect.anchoredPosition, rect.localScale));

        // The reverse case: a hide issued during the show wins and ends hidden at zero scale.
        Enter("SlidingPreview ShowPanel true", "wait 0.05", "SlidingPreview HidePanel", "wait 1");
        Assert.False(panel.activeSelf);
        Assert.Equal(((Vector2)Find("PreviewHidePos").transform.position, Vector3.zero), (rect.anchoredPosition, rect.localScale));
        Enter("SlidingPreview ShowPanel true", "wait 1");
        Assert.Equal(new Vector2(250, 210), rect.anchoredPosition);
    }
}

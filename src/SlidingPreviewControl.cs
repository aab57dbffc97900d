/*
 * Lets the user drag and resize a UI preview panel, and slides it in and out with a combined
 * scale-and-move animation. Init must run before anything else, because it caches the
 * RectTransform that every other method uses. OnPointerDown records where the panel was grabbed,
 * so OnDrag keeps that point under the pointer. ShowPanel restores the position stored in
 * PlayerPrefs, and HidePanel saves it, then animates toward hidePosRectT and deactivates the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

public class SlidingPreviewControl : MonoBehaviour, IDragHandler, IPointerDownHandler {

	[Header ("SlidingPreview")]
	public Camera gameCam;
	public float defaultPreviewSize;
	public Slider previewSlider;
	RectTransform previewRect;
	public Canvas canvas;
	public RectTransform hidePosRectT;
	float xPos, yPos;

	Vector3 offset;

	public void Init()
    {
        if (previewRect == null)
            previewRect = GetComponent<RectTransform>();
    }

	public void OnSliderChange() {
		// Both sides scale by the slider value, so the panel stays square; for example,
		// defaultPreviewSize 300 with a slider value of 0.5 gives a 150x150 panel.
		previewRect.sizeDelta = new Vector2 (defaultPreviewSize * previewSlider.value, defaultPreviewSize * previewSlider.value);
	}

	public void OnPointerDown (PointerEventData eventData) {
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas.transform as RectTransform, Input.mousePosition, gameCam, out localPoint);
		// World-space gap between the pointer and the panel pivot; without it, the panel would
		// jump so that its pivot sat under the pointer on the first drag.
		offset = canvas.transform.TransformPoint(localPoint) - previewRect.position;
		// Depth is dropped so that dragging never shifts the panel along z.
		offset.z = 0;
	}

	public void OnDrag (PointerEventData eventData) {
		Vector2 localPoint;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (canvas.transform as RectTransform, Input.mousePosition, gameCam, out localPoint);
		previewRect.position = canvas.transform.TransformPoint(localPoint) - offset;
	}

	public void ShowPanel (bool animate) {
		xPos = PlayerPrefs.GetFloat ("slidingPreviewX");
		yPos = PlayerPrefs.GetFloat ("slidingPreviewY");
		// GetFloat returns 0 for a missing key, so 0 is treated as unset and replaced with 200; a
		// position actually saved at 0 also becomes 200.
		if (xPos == 0) {
			xPos = 200;
		}
		if (yPos == 0) {
			yPos = 200;
		}
		gameObject.SetActive (true);
		// Stops a running hide coroutine, which would otherwise finish and deactivate the panel
		// that was just shown.
		StopAllCoroutines ();
		if (animate) {
			StartCoroutine (_ShowPanel ());
		} else {
			previewRect.anchoredPosition = new Vector2 (xPos, yPos);
			previewRect.localScale = Vector3.one;
		}
	}

	IEnumerator _ShowPanel () {
		Vector2 targetPos = new Vector2 (xPos, yPos);
		previewRect.anchoredPosition = hidePosRectT.anchoredPosition;
		previewRect.localScale = Vector3.zero;
		// Speed is five times the distance, so the move takes about 0.2 s, matching the scale rate
		// of 5 per second; a distance of 400 gives 2000 units per second.
		float moveSpeed = Vector2.Distance (previewRect.anchoredPosition, targetPos) * 5;
		// MoveTowards lands exactly on its target, so the exact comparisons do end the loop.
		while(previewRect.localScale != Vector3.one || previewRect.anchoredPosition != targetPos) {
			previewRect.localScale = Vector3.MoveTowards (previewRect.localScale, Vector3.one, 5 * Time.deltaTime);
			previewRect.anchoredPosition = Vector2.MoveTowards (previewRect.anchoredPosition, targetPos, moveSpeed * Time.deltaTime);
			yield return null;
		}
	}

	public void HidePanel () {
		// Position is saved before the hide animation moves it to the hidden spot, and only from a
		// fully shown panel, not from one halfway through a slide.
		if (previewRect.localScale == Vector3.one) {
			PlayerPrefs.SetFloat ("slidingPreviewX", previewRect.anchoredPosition.x);
			PlayerPrefs.SetFloat ("slidingPreviewY", previewRect.anchoredPosition.y);
		}
		StopAllCoroutines ();
		StartCoroutine (_HidePanel ());
	}

	IEnumerator _HidePanel () {
		// Starting from full scale makes the hide last the same time, even after an interrupted
		// show.
		previewRect.localScale = Vector3.one;
		float moveSpeed = Vector2.Distance (previewRect.anchoredPosition, hidePosRectT.anchoredPosition) * 5;
		while(previewRect.localScale != Vector3.zero || previewRect.anchoredPosition != hidePosRectT.anchoredPosition) {
			previewRect.localScale = Vector3.MoveTowards (previewRect.localScale, Vector3.zero, 5 * Time.deltaTime);
			previewRect.anchoredPosition = Vector2.MoveTowards (previewRect.anchoredPosition, hidePosRectT.anchoredPosition, moveSpeed * Time.deltaTime);
			yield return null;
		}
		// The panel is deactivated only once it has fully reached the hidden spot.
		gameObject.SetActive (false);
	}
}

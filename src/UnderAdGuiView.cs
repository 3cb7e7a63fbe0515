/*
 * Shifts a RectTransform so the UI stays clear of the ads banner. The offset is computed in Awake
 * and again in Update whenever AdsController.ac's banner visibility differs from the cached value.
 */
using UnityEngine;

/// <summary>
/// An UI View.
/// Change position to not overlap with ads banner.
/// </summary>
public class UnderAdGuiView : MonoBehaviour
{
    [Tooltip("A transform which y-position should be adjusted to not overlap with ads banner.")]
    [SerializeField] RectTransform marginTransform;

    void Reset()
    {
        // Keeps a transform already assigned in the editor and otherwise falls back to this
        // object's own RectTransform.
        marginTransform = marginTransform != null ? marginTransform : GetComponent<RectTransform>();
    }

    /// <summary>
    /// Starts false, so Awake positions the view without the banner, and Update corrects it on the
    /// first frame the banner shows.
    /// </summary>
    bool isBannerVisible;

    void Awake()
    {
        RecalcUnderBannerPosition();
    }

    public void Update()
    {
        if (isBannerVisible != AdsController.ac.isBannerVisible)
        {
            isBannerVisible = AdsController.ac.isBannerVisible;
            RecalcUnderBannerPosition();
        }
    }

    void RecalcUnderBannerPosition()
    {
        float y = Screen.safeArea.y;
        if (isBannerVisible)
        {
            // Adds a 15% margin, e.g. a banner height of 100 adds 115.
            y += AdsController.CalculateBannerHeight() * 1.15f;
        }
        // Converts screen pixels to canvas units, e.g. 230 px at scale factor 2 gives 115.
        float yInCanvasScale = y / GetComponentInParent<Canvas>().scaleFactor;

        marginTransform.anchoredPosition = new Vector2(0, -yInCanvasScale);
    }
}

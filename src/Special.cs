/*
 * When isSpecial is set, swaps the player's sprites and colours for the special set and puts the
 * special artwork into the listed UI images; otherwise it hides those images. All of this happens
 * once in Awake, and s points at the instance for other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Special : MonoBehaviour {
    public static Special s;

    public bool isSpecial;

    [SerializeField]
    private PlayerColor playerColor;

    [SerializeField]
    private Sprite[] specialSprites;

    [SerializeField]
    private Color[] specialColors;

    [SerializeField]
    private Sprite screenLowerSpecial;

    [SerializeField]
    private Sprite dialogSpecial;

    [SerializeField]
    private Image[] screenLowerSpecials;

    [SerializeField]
    private Image[] dialogSpecials;

    [SerializeField]
    private SpriteRenderer[] dialogSpecialsSpriteRenderer;

    public void Awake() {
        s = this;
        InitPlayerSprite();
        InitSpecialImages();
    }

    private void InitSpecialImages() {
        foreach (Image i in screenLowerSpecials) {
            if (isSpecial)
                i.sprite = screenLowerSpecial;
            else
                i.gameObject.SetActive(false);
        }
        foreach (Image i in dialogSpecials) {
            if (isSpecial)
                i.sprite = dialogSpecial;
            else
                i.gameObject.SetActive(false);
        }
        // Sprite renderers in the dialog get the same dialog artwork as the UI images.
        foreach (SpriteRenderer i in dialogSpecialsSpriteRenderer) {
            if (isSpecial)
                i.sprite = dialogSpecial;
            else
                i.gameObject.SetActive(false);
        }
    }

    private void InitPlayerSprite() {
        if (isSpecial) {
            // The PlayerColor component receives these arrays themselves, in place of its own.
            playerColor.playerSprites = specialSprites;
            playerColor.colors = specialColors;
        }
    }

    void Update() {

    }
}

/*
 * Picks one of four colors with its matching sprite when the object starts, stores the color
 * statically and tints this object's sprite.
 */
using UnityEngine;

public class PlayerColor : MonoBehaviour
{
    public static Color orange = new Color(1, 0.5F, 0);
    private static Color rosa = new Color(1, 0.26f, 0.99f);
    private static Color lightGreen = Color.green;
    private static Color lightBlue = new Color(0.16f, 0.42f, 1);

    [SerializeField] private SpriteRenderer playerSprite;

    public Sprite[] playerSprites;
    public static Color color;

    public Color[] colors =
        {orange, lightGreen, rosa, lightBlue};

    public void SetRandomColor()
    {
        // Rounding a 0–1 value times 3 gives index 0 or 3 about a sixth of the time each, and 1 or
        // 2 about a third each.
        var index = (int) Mathf.Round(Random.value * (colors.Length - 1));
        color = colors[index];
        // playerSprites must line up with colors by index.
        playerSprite.sprite = playerSprites[index];

        if (!Special.s.isSpecial)
            GetComponent<SpriteRenderer>().color = color;
    }

    public void Start()
    {
        SetRandomColor();
    }
}

/*
 * Tints the attached sprite with the game-over background color once, on Awake.
 */
using UnityEngine;

public class GameOverBGColorChanger : MonoBehaviour {

    private void Awake()
    {
        GetComponent<SpriteRenderer>().color = ColorChanger.GAME_OVER_BG_COLOR;
    }
}

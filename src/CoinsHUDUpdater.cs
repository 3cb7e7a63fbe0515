/*
 * Keeps a Text label showing the controller's current coin count, starting at zero. The label is
 * rewritten only when the value differs from the last one shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsHUDUpdater : MonoBehaviour {

    [SerializeField] private Text coinsText;

    private int lastCoins;
    private bool isBannerVisible;
    private void Reset()
    {
        coinsText = coinsText != null ? coinsText : GetComponent<Text>();
    }
    private void Start()
    {
        SetCoins(0);
    }

    private void Update()
    {
        int coins = Controller.c.GetCurrentCoins();
        // Polling every frame but assigning only on change avoids rebuilding the string each
        // frame.
        if (lastCoins != coins)
        {
            SetCoins(coins);
        }
    }
    private void SetCoins(int coins)
    {
        coinsText.text = coins.ToString();
        lastCoins = coins;
    }
}

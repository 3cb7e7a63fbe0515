/*
 * Flashes a red full-screen game-over panel by driving its alpha with a sine of the elapsed time,
 * then hides the panel after the set duration. The panel starts hidden. GameOver or the G key
 * restarts the timer and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverBorderFlash : MonoBehaviour {

    [SerializeField]
    private GameObject gameOverPanel;

    private Image img;

    public float duration = 2;
    public float speedFactor = 2;

    private float runtTime = 0;

    private void Awake()
    {
        img = gameOverPanel.GetComponent<Image>();
        gameOverPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
		// Time is counted only while the panel is visible, and it resets in GameOver.
		if(gameOverPanel.activeSelf)
        {
            runtTime += Time.deltaTime;
            if (duration < runtTime)
            {
                gameOverPanel.SetActive(false);
            } else
            {
                // With speedFactor 2, the alpha follows sin(2t) and peaks at about 0.785 seconds.
                img.color = new Color(1, 0, 0, Mathf.Sin(speedFactor * runtTime));
            }
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        runtTime = 0;
        gameOverPanel.SetActive(true);
    } 
}

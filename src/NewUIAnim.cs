/*
 * Flips an Image through its sprites at fps frames per second by accumulating frame time and
 * advancing one sprite each time a frame interval has passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewUIAnim : MonoBehaviour {
    public Image img;
    public Sprite[] sprites;

    private float curDelta;
    private float delta;

    public int fps = 60;

    private int curImg;

    public void Start()
    {
        delta = 1f / fps;

        print("delta: " + delta);

        curDelta = 0f;
    }

    public void Update()
    {
        curDelta += Time.deltaTime;

        

        if (curDelta >= delta)
        {
            // The index wraps back to 0 after the last sprite. With an empty sprites array the
            // integer modulo by zero throws.
            curImg = (curImg + 1) % sprites.Length;
            img.sprite = sprites[curImg];
            // Subtracting the interval instead of zeroing the timer keeps the leftover time. For
            // example, at fps 60 the interval is about 0.0167 s, and a 0.02 s frame carries about
            // 0.0033 s over to the next frame.
            curDelta -= delta;
        }
    }
}

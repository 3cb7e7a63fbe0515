/*
 * Displays one daily-challenge day tile. It swaps between a highlight sprite and the sprite the
 * Image had at Awake, sets "Today" or "Day N", and shows a check mark when the day is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCTodayController : MonoBehaviour {

    private Image img;

    public Sprite today;
    private Sprite notToday;
    public Text dayText;
	public GameObject check;
	public int day = 1;

    public void Awake()
    {
        img = gameObject.GetComponent<Image>();
        // The original sprite is kept as the non-today look, so SetToday must not run before
        // Awake.
        notToday = img.sprite;
    }

    public void SetToday(bool isToday, bool isDone)
    {
        img.sprite = isToday ? today : notToday;
        // Tiles numbered 5 or higher stand for all later days too, so they read "Day 5+" or
        // "Today!".
        if (day >= 5) {
			if(isToday){
				dayText.text = Texts.Today + "!";
			} else {
				dayText.text = Texts.Day + " " + day + "+";	
			}
        } else if (isToday) {
            dayText.text = Texts.Today;
        } else {
            dayText.text = Texts.Day + " " + day;
        }
		check.SetActive(isDone);
    }
}

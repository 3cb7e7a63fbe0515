/*
 * Paints each object's sprite with the shared static color when it starts.
 */
using UnityEngine;

public class MovingObstacleColor : MonoBehaviour
{
    public static Color color = new Color(0.00f, 0.0f, 0.0f);

    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().color = color;
    }
}

/*
 * Pulses the player's aura sprite in the player's colour, growing its scale while fading it out
 * and then starting over.
 */
using UnityEngine;

public class PlayerAuraController : MonoBehaviour {
    private Color auraColor;
    private float ctime;
    private float maxScale = 2f;
    private float cscale = 1f;
    private bool up = true;
    private float pulseSpeed = 1f;

    // Use this for initialization
    public void Start () {
        auraColor = PlayerColor.color;
        GetComponent<SpriteRenderer>().color = auraColor;
    }
    
    // Update is called once per frame
    void Update () {
        // With pulseSpeed at 1, ctime runs from 0 to 1 over one second.
        ctime += Time.deltaTime * pulseSpeed;

        float newAlpha = 1f;
        if (up) {
            // Example with pulseSpeed 1: at ctime 0.25 the scale is 1.25 and alpha 0.75; at 1 the
            // aura is twice its size and invisible, and ctime starts again.
            cscale = Mathf.Lerp(1f, maxScale, ctime);
            newAlpha = Mathf.Max(0f, Mathf.Min(1f, 1f - ctime));
            if (ctime >= 1f) 
                ctime = 0f;
        } else {
            cscale = Mathf.Lerp(maxScale, 1f, ctime);
            newAlpha = Mathf.Max(0.3f, Mathf.Min(1f, ctime));
            if (ctime >= 1f) {
                up = true;
                ctime = 0f;
            }
        }
        transform.localScale = new Vector3(cscale, cscale, 1f);
        auraColor.a = newAlpha;
        GetComponent<SpriteRenderer>().color = auraColor;
    }

    /// <summary>
    /// Call this after the player colour changes, as NewGame does, so the aura takes the new colour
    /// at once.
    /// </summary>
    public void UpdateColor() {
        auraColor = PlayerColor.color;
        GetComponent<SpriteRenderer>().color = auraColor;
    }
}

/*
 * Sets up a particle system on the player sorting layer. Each Explode clears existing particles
 * and replays the burst in light orange.
 */
using UnityEngine;

public class GameOverExplosion : MonoBehaviour {

    private static Color lightOrange = new Color(0.99f, 0.64f, 0.3f);

    private ParticleSystem ps;

    public void Awake()
    {
        ps = GetComponent<ParticleSystem>();
        // Sorting order 1 on the "player" layer controls how the burst stacks against other
        // sprites.
        ps.GetComponent<Renderer>().sortingOrder = 1;
        ps.GetComponent<Renderer>().sortingLayerName = "player";
        ps.startColor = PlayerColor.color;
    }

    public void Explode()
    {
        ps.startColor = lightOrange;
        ps.Clear();
        ps.Play();
    }

}

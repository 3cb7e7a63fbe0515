/*
 * Moves a pair of sprite objects in an endless open-and-close cycle. Awake measures each sprite's
 * scaled half-width and places both in the closed pose. Each frame, Update pushes the left object
 * toward negative x and the right toward positive x until they sit two half-widths out, then pulls
 * them back at the faster close speed to one half-width. Both step sizes scale with the
 * Controller's tile update factor and the frame time. One isOpening flag is shared by both sides
 * and flips when either side reaches its limit.
 */
using UnityEngine;

public class HammerControl : MonoBehaviour
{
    private Controller c;

    public GameObject leftHammer;
    public GameObject rightHammer;

    private float leftExtents;
    private float rightExtents;

    //default open speed
    private float openSpeed = 1;
    private float closeSpeed = 10;

    private bool isOpening = true;

    private Vector3 leftPos = Vector3.zero;
    private Vector3 rightPos = Vector3.zero;


    // Use this for initialization
    void Awake()
    {
        // Throws if no object carries the GAME_CONTROLLER tag, because FindGameObjectWithTag then
        // returns null.
        c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent <Controller>();

        Sprite sp = leftHammer.GetComponent<SpriteRenderer>().sprite;
        // Half-width in local units is the sprite's bound extent times its local x scale, e.g.
        // extent 0.5 at scale 2 gives 1.
        leftExtents = sp.bounds.extents.x * leftHammer.transform.localScale.x;

        sp = rightHammer.GetComponent<SpriteRenderer>().sprite;
        rightExtents = sp.bounds.extents.x * rightHammer.transform.localScale.x;

        leftPos = leftHammer.transform.localPosition;
        // Closed pose for the left side is x = -half-width; the right side mirrors it at
        // +half-width.
        leftPos.x = -leftExtents;
        leftHammer.transform.localPosition = leftPos;

        rightPos = rightHammer.transform.localPosition;
        rightPos.x = rightExtents;
        rightHammer.transform.localPosition = rightPos;


    }

    // Update is called once per frame
    void Update()
    {
        if (isOpening)
        {
            // Step per frame, e.g. speed 1, factor 1 and 0.02 s give 0.02.
            float dx = openSpeed * c.GetTileUpdateFactor() * Time.deltaTime;

            //left hammer
            if (leftPos.x - dx < -leftExtents * 2)
            {
                isOpening = false;
                leftPos.x = -leftExtents * 2;
            }
            else
            {
                leftPos.x -= dx;
            }
            leftHammer.transform.localPosition = leftPos;


            //Right hammer
            if (rightPos.x + dx > rightExtents * 2)
            {
                // The right side can flip the shared flag on its own, so both sides close from the
                // next frame even if the left has not reached its limit.
                isOpening = false;
                rightPos.x = rightExtents * 2;
            }
            else
            {
                rightPos.x += dx;
            }
            rightHammer.transform.localPosition = rightPos;
        }
        else
        {
            // With the defaults, closing moves ten times faster than opening.
            float dx = closeSpeed * c.GetTileUpdateFactor() * Time.deltaTime;

            //left
            if (leftPos.x + dx > -leftExtents)
            {
                isOpening = true;
                leftPos.x = -leftExtents;
            }
            else
            {
                leftPos.x += dx;
            }
            leftHammer.transform.localPosition = leftPos;

            //right
            if (rightPos.x - dx < rightExtents)
            {
                isOpening = true;
                rightPos.x = rightExtents;
            }
            else
            {
                rightPos.x -= dx;
            }
            rightHammer.transform.localPosition = rightPos;
        }
    }

}

/*
 * Runs the open-and-close cycle for five pairs of sprite objects, starting each pair a fixed
 * interval after the one before. Awake gathers the pairs into arrays and measures each sprite's
 * scaled half-width. The per-pair flag, position and extent arrays all share one index. Update
 * first puts every pair back in the closed pose when a reset is flagged by Awake, OnEnable or
 * Start. It then advances a shared clock and passes each pair whose start time has passed to
 * UpdateHammer, which moves it out to openFactor half-widths and back to one.
 */
using UnityEngine;

public class HammerzControl : MonoBehaviour
{
    public GameObject leftHammer_1;
    public GameObject rightHammer_1;

    public GameObject leftHammer_2;
    public GameObject rightHammer_2;

    public GameObject leftHammer_3;
    public GameObject rightHammer_3;

    public GameObject leftHammer_4;
    public GameObject rightHammer_4;

    public GameObject leftHammer_5;
    public GameObject rightHammer_5;
    
    /// <summary>
    /// Lengths follow leftHammerz, so the right list must have at least as many entries.
    /// </summary>
    GameObject[] leftHammerz;
    GameObject[] rightHammerz;

    Controller c;
        
    bool[] isOpening;

    float[] leftExtents;
    float[] rightExtents;

    Vector3[] leftPos;
    Vector3[] rightPos;

    /// <summary>
    /// Seconds since the last reset, used only for the staggered starts.
    /// </summary>
    float ctime;

    //default open speed
    private float openSpeed = 1;
    private float closeSpeed = 10;
    private float delay = 0.2f;
    private float openFactor = 4;
    private bool mustResetAllHammerz = true;

    // Use this for initialization
    public void Awake()
    {

        c = GameObject.FindGameObjectWithTag(Tags.GAME_CONTROLLER).GetComponent <Controller>();

        InitHammerz();
        mustResetAllHammerz = true;
    }


    // Update is called once per frame
    public void Update()
    {

        if (mustResetAllHammerz)
        {
            mustResetAllHammerz = false;
            ResetAllHammerz();
        }
        
        // Time pair 0 needs to open fully; e.g. half-width 1, openFactor 4, speed 1 and factor 1
        // give 4 s. Only pair 0's width sets the stagger for all pairs.
        float timeToEnlarge = (leftExtents[0] * openFactor) / (openSpeed * c.GetTileUpdateFactor());

        float previousTime = ctime;
        ctime += Time.deltaTime;

        for (int i = 0; i < leftHammerz.Length; i ++)
        {

            // With 4 s above and delay 0.2, pairs start at 0, 0.8, 1.6, 2.4 and 3.2 s.
            float startTime = delay * timeToEnlarge * i;

            if (ctime > startTime)
            {
                float dt;
                // On its first frame a pair counts only the time after its start, e.g. start 0.8,
                // previous 0.79, now 0.81 gives dt 0.01.
                if (previousTime < startTime)
                {
                    dt = ctime - startTime;
                }
                else
                {
                    dt = Time.deltaTime;
                }

                UpdateHammer(i, dt);
            }
            
        }
       
    }

    void InitHammerz()
    {
        // This order sets the start order: index 0 moves first.
        leftHammerz = new GameObject[] { leftHammer_1, leftHammer_2, leftHammer_3, leftHammer_4, leftHammer_5 };
        rightHammerz = new GameObject[] { rightHammer_1, rightHammer_2, rightHammer_3, rightHammer_4, rightHammer_5 };

        isOpening = new bool[leftHammerz.Length];

        for (int i = 0; i < isOpening.Length; i++)
        {
            isOpening[i] = true;
        }

        leftPos = new Vector3[leftHammerz.Length];
        rightPos = new Vector3[rightHammerz.Length];
        leftExtents = new float[leftHammerz.Length];
        rightExtents = new float[rightHammerz.Length];

        for (int i = 0; i < leftHammerz.Length; i++)
        {
            InitHammer(i);
        }
    }

    void InitHammer(int i)
    {
        leftPos[i] = Vector3.zero;
        rightPos[i] = Vector3.zero;

        Sprite sp = leftHammerz[i].GetComponent<SpriteRenderer>().sprite;
        leftExtents[i] = sp.bounds.extents.x * leftHammerz[i].transform.localScale.x;

        sp = rightHammerz[i].GetComponent<SpriteRenderer>().sprite;
        rightExtents[i] = sp.bounds.extents.x * rightHammerz[i].transform.localScale.x;

        leftPos[i] = leftHammerz[i].transform.localPosition;
        leftPos[i].x = -leftExtents[i];
        leftHammerz[i].transform.localPosition = leftPos[i];

        rightPos[i] = rightHammerz[i].transform.localPosition;
        rightPos[i].x = rightExtents[i];
        rightHammerz[i].transform.localPosition = rightPos[i];

    }

    /// <summary>
    /// Restarts the stagger clock and the opening state, and puts every pair back in the closed
    /// pose.
    /// </summary>
    void ResetAllHammerz()
    {
        // Zeroing the clock makes pair 0 move at once and the later pairs wait again.
        ctime = 0;
        for (int h = 0; h < leftHammerz.Length; h++)
        {
            isOpening[h] = true;
            leftPos[h].x = -leftExtents[h];
            rightPos[h].x = rightExtents[h];
            leftHammerz[h].transform.localPosition = leftPos[h];
            rightHammerz[h].transform.localPosition = rightPos[h];
        }
    }

    public void OnEnable()
    {
        // Update() resets the hammerz the first time it is called after the object is enabled.
        mustResetAllHammerz = true;
    }

    public void Start()
    {
        mustResetAllHammerz = true;
    }

    void UpdateHammer(int i, float dt)
    {
        
        if (isOpening[i])
        {

            float dx = openSpeed * c.GetTileUpdateFactor() * dt;
            //leftz
            if (leftPos[i].x - dx < -leftExtents[i] * openFactor)
            {

                isOpening[i] = false;
                leftPos[i].x = -leftExtents[i] * openFactor;
            }
            else
            {
                leftPos[i].x -= dx;
            }
            leftHammerz[i].transform.localPosition = leftPos[i];

            //rightz
            if (rightPos[i].x + dx > rightExtents[i] * openFactor)
            {
                // The pair shares one flag, so either side reaching its limit switches both to
                // closing.
                isOpening[i] = false;
                rightPos[i].x = rightExtents[i] * openFactor;
            }
            else
            {
                rightPos[i].x += dx;
            }
            rightHammerz[i].transform.localPosition = rightPos[i];

        }
        else
        {
            // Closing uses the same dt, so a pair's first frame is also shortened when it starts
            // mid-close.
            float dx = closeSpeed * c.GetTileUpdateFactor() * dt;
            //left
            if (leftPos[i].x + dx > -leftExtents[i])
            {

                isOpening[i] = true;
                leftPos[i].x = -leftExtents[i];
            }
            else
            {
                leftPos[i].x += dx;
            }
            leftHammerz[i].transform.localPosition = leftPos[i];

            //right
            if (rightPos[i].x - dx < rightExtents[i])
            {
                isOpening[i] = true;
                rightPos[i].x = rightExtents[i];
            }
            else
            {
                rightPos[i].x -= dx;
            }
            rightHammerz[i].transform.localPosition = rightPos[i];
        }
    }
}

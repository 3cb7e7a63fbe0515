/*
 * Tile component that measures its own height and places collectables on itself. Awake adds up the
 * LineTileProp heights of children tagged PATH and picks one random slot from collectibles.
 * EnableCollectible and EnableChar fill only that slot, while EnableAllCommonCollectibles gives
 * every common slot its own random coin tag. OnEnable clears all slots so that a reused tile
 * starts empty. InitCommonCollectibles has to run before EnableAllCommonCollectibles, because it
 * fills the common array from the first child.
 */
using UnityEngine;

public class TileProp : MonoBehaviour {

    public CollectableController[] collectibles = new CollectableController[0];

    public CollectableController[] commonCollectibles = new CollectableController[0];

    public bool CanHaveCollectables { get { return 0 < collectibles.Length;} }

    /// <summary>
    /// Chosen only once, in Awake, so a reused tile keeps using the same slot. It stays 0 when
    /// there are zero or one collectibles.
    /// </summary>
    int selectedColl;

    float height;

    public void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var kid = transform.GetChild(i).gameObject;
            if (Tags.PATH.Equals(kid.tag))
            {
                // Every PATH-tagged child must have a LineTileProp, or GetComponent returns null
                // and this line throws.
                height += kid.GetComponent<LineTileProp>().height;
            }
        }

        if (1 < collectibles.Length)
        {
            // The integer Random.Range excludes its upper bound, so the index is always a valid
            // one from 0 to Length-1.
            selectedColl = Random.Range(0, collectibles.Length);
        }
        
    }

    public void InitCommonCollectibles()
    {
        // Expects the first child to hold the common collectable points as its children, each with
        // a CollectableController.
        var cp = transform.GetChild(0);

        commonCollectibles = new CollectableController[cp.childCount];
        
        for (int i = 0; i < commonCollectibles.Length; i++)
        {
            commonCollectibles[i] = cp.GetChild(i).GetComponent<CollectableController>();
        }
    }

    public float GetHeight() { return height; }

    public void OnEnable(){
        
        if (CanHaveCollectables){
            foreach (CollectableController coll in collectibles){
                coll.ClearCollectable();
            }
        }

        foreach (var ccoll in commonCollectibles)
        {
            ccoll.ClearCollectable();
        }
    }

    public void EnableCollectible(string tag){

        // When the tile has no collectible slots, or the tag is null, nothing is placed.
        if (CanHaveCollectables && tag != null) {
            collectibles[selectedColl].AddGenericCollectable(tag);
        }
    }

    public void EnableChar(char c)
    {
        if (CanHaveCollectables)
        {
            collectibles[selectedColl].AddChar(c);
        }
    }


    public void EnableAllCommonCollectibles(float gp, float rp)
    {
        for (int i = 0; i < commonCollectibles.Length; i++)
        {
            // The coin tag is rolled separately for each slot, so one tile can mix coin colours.
            commonCollectibles[i].AddGenericCollectable(GetCoinTag(gp, rp));
        }
    }

    /// <summary>
    /// Picks gold with probability gp, red with probability rp, and blue otherwise. For example,
    /// with gp 0.1 and rp 0.3: r 0.05 gives gold, r 0.25 gives red (0.15 &lt; 0.3), and r 0.5 gives
    /// blue.
    /// </summary>
    private string GetCoinTag(float gp, float rp)
    {
        var r = Random.value;
        if (r < gp)
        {
            return Tags.GOLD_COIN;
        }
        else if (r-gp < rp)
        {
            return Tags.RED_COIN;
        }
        else
        {
            return Tags.BLUE_COIN;
        }
    }
}

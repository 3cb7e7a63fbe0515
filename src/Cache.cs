/*
 * Pools GameObjects by tag so that tiles and pickups can be reused instead of created again. Awake
 * finds one scene object per listed tag, deactivates it as the template and gives it an empty
 * stack. GetObject pops a pooled object or clones the template under this transform, then
 * activates it at the world origin. PutObject pushes an object back onto the stack for its own tag
 * and deactivates it. Every tag used with GetObject or PutObject must have been registered here
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cache : MonoBehaviour {

	/// <summary>
	/// One stack per tag of inactive, reusable objects.
	/// </summary>
	private Dictionary<string, Stack<GameObject>> cache = new Dictionary<string, Stack<GameObject>> ();
	/// <summary>
	/// Template per tag. It is kept inactive so it never shows or runs in the scene.
	/// </summary>
	private Dictionary<string, GameObject> originals = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Each template must be an active scene object when this runs, since FindGameObjectWithTag
	/// does not find inactive objects.
	/// </summary>
	public void Awake () {
		AddOriginal(Tags.GEM);
		AddOriginal(Tags.GOLD_COIN);
		AddOriginal(Tags.RED_COIN);
		AddOriginal(Tags.BLUE_COIN);
		AddOriginal(Tags.CHAR);
		AddOriginal(Tags.PROG_CHAR);
		AddOriginal(Tags.SHIELD);
		AddOriginal(Tags.WINGS);
		AddOriginal(Tags.SNAIL);
		AddOriginal(Tags.SCORE_X2);

		AddOriginal(Tags.TILE_0);
		AddOriginal(Tags.TILE_2); 
		AddOriginal(Tags.TILE_3); 
		AddOriginal(Tags.TILE_4); 
		AddOriginal(Tags.TILE_5); 
		AddOriginal(Tags.TILE_6); 
		AddOriginal(Tags.TILE_7); 
		AddOriginal(Tags.TILE_8); 
		AddOriginal(Tags.TILE_9); 
		AddOriginal(Tags.TILE_10); 
		AddOriginal(Tags.TILE_11); 
		AddOriginal(Tags.TILE_12); 
		AddOriginal(Tags.TILE_13); 
		AddOriginal(Tags.TILE_14); 
		AddOriginal(Tags.TILE_15); 
		AddOriginal(Tags.TILE_16); 
		AddOriginal(Tags.TILE_17); 
		AddOriginal(Tags.TILE_18); 
		AddOriginal(Tags.TILE_19); 
		AddOriginal(Tags.TILE_20); 
		AddOriginal(Tags.TILE_21); 
		AddOriginal(Tags.TILE_22); 
		AddOriginal(Tags.TILE_23); 
		AddOriginal(Tags.TILE_24); 
		AddOriginal(Tags.TILE_25); 
		AddOriginal(Tags.TILE_26); 
		AddOriginal(Tags.TILE_27); 
		AddOriginal(Tags.TILE_28); 
		AddOriginal(Tags.TILE_29); 
		AddOriginal(Tags.TILE_30); 
		AddOriginal(Tags.TILE_31); 
		AddOriginal(Tags.TILE_32);
		AddOriginal(Tags.TILE_33);
		AddOriginal(Tags.TILE_34);
		AddOriginal(Tags.TILE_35);		

		AddOriginal(Tags.MTILE_1);
		AddOriginal(Tags.MTILE_2); 
		AddOriginal(Tags.MTILE_3); 
		AddOriginal(Tags.MTILE_4); 
		AddOriginal(Tags.MTILE_5); 
		AddOriginal(Tags.MTILE_6); 
		AddOriginal(Tags.MTILE_7); 
		AddOriginal(Tags.MTILE_8); 
		AddOriginal(Tags.MTILE_9); 
		AddOriginal(Tags.MTILE_10); 
		AddOriginal(Tags.MTILE_11); 
		AddOriginal(Tags.MTILE_12); 
		AddOriginal(Tags.MTILE_13); 
		AddOriginal(Tags.MTILE_14); 
		AddOriginal(Tags.MTILE_15); 
		AddOriginal(Tags.MTILE_16); 
		AddOriginal(Tags.MTILE_17); 
		AddOriginal(Tags.MTILE_18); 
		AddOriginal(Tags.MTILE_19); 
		AddOriginal(Tags.MTILE_20); 
		AddOriginal(Tags.MTILE_21); 
		AddOriginal(Tags.MTILE_22); 
		AddOriginal(Tags.MTILE_23); 
		AddOriginal(Tags.MTILE_24); 
		AddOriginal(Tags.MTILE_25); 
		AddOriginal(Tags.MTILE_26); 
		AddOriginal(Tags.MTILE_27); 
		AddOriginal (Tags.MTILE_28); 
		AddOriginal (Tags.MTILE_29); 
		AddOriginal (Tags.MTILE_30); 
	}

	private void AddOriginal(string tag) 
	{
		// A missing template makes this null and SetActive throws. A tag listed twice makes
		// Dictionary.Add throw.
		GameObject original = GameObject.FindGameObjectWithTag (tag);
		original.SetActive (false);
		originals.Add (tag, original);
		cache.Add (tag, new Stack<GameObject> ());
	}

	public GameObject GetObject(string tag) 
	{
		// An unregistered tag throws KeyNotFoundException.
		Stack<GameObject> cacheStack = cache [tag];
		GameObject go;
		if (cacheStack.Count == 0) {
			go = Object.Instantiate (originals [tag]);
			// Only new clones are parented here. Reused objects keep whatever parent their last
			// user gave them.
			go.transform.parent = transform;
		} else {
			go = cacheStack.Pop ();
		}

		go.SetActive (true);
		// Callers get a reset pose and must position the object themselves.
		go.transform.position = Vector3.zero;
		go.transform.rotation = Quaternion.identity;

		return go;
	}

	public void PutObject(GameObject go)
	{
		// The bucket is chosen by the object's current tag, so the tag must not change while it is
		// in use.
		cache [go.tag].Push (go);
		go.SetActive (false);
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool keyed by tag; every tag served later must be registered in Awake.
/// </summary>
public class Cache : MonoBehaviour {

	private Dictionary<string, Stack<GameObject>> cache = new Dictionary<string, Stack<GameObject>> ();
	private Dictionary<string, GameObject> originals = new Dictionary<string, GameObject> ();

	/// <summary>
	/// Each tag needs exactly one scene object carrying it, or AddOriginal throws; registering the
	/// same tag twice also throws on the dictionary add.
	/// </summary>
	public void Awake () {
		AddOriginal("GEM");
		AddOriginal("GOLD_COIN");
		AddOriginal("RED_COIN");
		AddOriginal("BLUE_COIN");
		AddOriginal("CHAR");
		AddOriginal("PROG_CHAR");
		AddOriginal("SHIELD");
		AddOriginal("WINGS");
		AddOriginal("SLOWER");
		AddOriginal("SCORE_X2");

		AddOriginal("TILE_0");
		AddOriginal("TILE_2"); 
		AddOriginal("TILE_3"); 
		AddOriginal("TILE_4"); 
		AddOriginal("TILE_5"); 
		AddOriginal("TILE_6"); 
		AddOriginal("TILE_7"); 
		AddOriginal("TILE_8"); 
		AddOriginal("TILE_9"); 
		AddOriginal("TILE_10"); 
		AddOriginal("TILE_11"); 
		AddOriginal("TILE_12"); 
		AddOriginal("TILE_13"); 
		AddOriginal("TILE_14"); 
		AddOriginal("TILE_15"); 
		AddOriginal("TILE_16"); 
		AddOriginal("TILE_17"); 
		AddOriginal("TILE_18"); 
		AddOriginal("TILE_19"); 
		AddOriginal("TILE_20"); 
		AddOriginal("TILE_21"); 
		AddOriginal("TILE_22"); 
		AddOriginal("TILE_23"); 
		AddOriginal("TILE_24"); 
		AddOriginal("TILE_25"); 
		AddOriginal("TILE_26"); 
		AddOriginal("TILE_27"); 
		AddOriginal("TILE_28"); 
		AddOriginal("TILE_29"); 
		AddOriginal("TILE_30"); 
		AddOriginal("TILE_31"); 
		AddOriginal("TILE_32");
		AddOriginal("TILE_33");
		AddOriginal("TILE_34");
		AddOriginal("TILE_35");		

		AddOriginal("MTILE_1");
		AddOriginal("MTILE_2"); 
		AddOriginal("MTILE_3"); 
		AddOriginal("MTILE_4"); 
		AddOriginal("MTILE_5"); 
		AddOriginal("MTILE_6"); 
		AddOriginal("MTILE_7"); 
		AddOriginal("MTILE_8"); 
		AddOriginal("MTILE_9"); 
		AddOriginal("MTILE_10"); 
		AddOriginal("MTILE_11"); 
		AddOriginal("MTILE_12"); 
		AddOriginal("MTILE_13"); 
		AddOriginal("MTILE_14"); 
		AddOriginal("MTILE_15"); 
		AddOriginal("MTILE_16"); 
		AddOriginal("MTILE_17"); 
		AddOriginal("MTILE_18"); 
		AddOriginal("MTILE_19"); 
		AddOriginal("MTILE_20"); 
		AddOriginal("MTILE_21"); 
		AddOriginal("MTILE_22"); 
		AddOriginal("MTILE_23"); 
		AddOriginal("MTILE_24"); 
		AddOriginal("MTILE_25"); 
		AddOriginal("MTILE_26"); 
		AddOriginal("MTILE_27"); 
		AddOriginal ("MTILE_28"); 
		AddOriginal ("MTILE_29"); 
		AddOriginal ("MTILE_30"); 
	}

	private void AddOriginal(string tag) 
	{
		GameObject original = GameObject.FindGameObjectWithTag (tag);
		// The template is hidden so it never shows or takes part in play, and it is only ever
		// copied.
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
			// Clones keep the template's tag, which is what lets PutObject find the right stack.
			go = Object.Instantiate (originals [tag]);
			go.transform.parent = transform;
		} else {
			go = cacheStack.Pop ();
		}

		go.SetActive (true);
		// Pooled objects come back with position and rotation reset, so callers must place them
		// after getting them.
		go.transform.position = Vector3.zero;
		go.transform.rotation = Quaternion.identity;

		return go;
	}

	public void PutObject(GameObject go)
	{
		// Objects must keep the tag they were created with, or they return to the wrong stack.
		cache [go.tag].Push (go);
		go.SetActive (false);
	}
}

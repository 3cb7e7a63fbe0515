/*
 * Holds at most one pooled collectable as a child and turns its pickup into game events. The Add
 * methods take an object from the Cache, parent it here and register this slot for the pickup
 * callback. ItemCollected logs the pickup, sends characters to DCCharCollected and other tags to
 * GenericItemCollected, then returns the object to the pool.
 */
using UnityEngine;

public class CollectableController : MonoBehaviour 
{
	private GameObject collectable;
	private Controller gc;
	private Cache cache;

	[SerializeField] private bool isSpecial = false;

	private CollectableCharactersController ccc;

	public void Awake ()
	{
		cache = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Cache> ();
		gc = GameObject.FindGameObjectWithTag (Tags.GAME_CONTROLLER).GetComponent<Controller> ();
	}

	/// <summary>
	/// Does nothing if the slot is empty, so it can be called more than once.
	/// </summary>
	public void ClearCollectable() 
	{
		if (null != collectable) {
			cache.PutObject (collectable);
			collectable = null;
		}
	}

	/// <summary>
	/// Call ClearCollectable first. This assigns over any held object without returning it to the
	/// pool.
	/// </summary>
	public void AddGenericCollectable(string tag) 
	{
		collectable = cache.GetObject (tag);
		collectable.transform.parent = transform;
		// Generic pickups carry the detection component on their root, while character pickups
		// carry it on their first child.
		collectable.GetComponent<CollectableColorPerPixelDetection>().SetCollectableController (this);
		collectable.transform.localPosition = Vector3.zero;
	}

	public void AddChar(char c) 
	{
		collectable = cache.GetObject (Tags.CHAR);
		collectable.transform.parent = transform;
		ccc = collectable.GetComponent<CollectableCharactersController> ();
		ccc.GetCCPPD().SetCollectableController (this);
		collectable.transform.localPosition = Vector3.zero;

		ccc.SetChar (c);
	}

	public void ItemCollected() {
		gc.analytics.LogEvent ("Collectible", "collected_" + collectable.tag, collectable.tag, 0);
		switch (collectable.tag) {
		case Tags.CHAR:
			gc.DCCharCollected (ccc.GetChar ());
			break;
		default:
			gc.GenericItemCollected (collectable.tag);
			break;
		}

		// Runs after the dispatch so that collectable and ccc are still valid while the events are
		// handled.
		ClearCollectable ();
	}	

	///// Debug

	void OnDrawGizmos()
	{
		// Editor-only icons that tell special slots apart from coin slots.
		if (isSpecial) {
			Gizmos.DrawIcon (transform.position, "icon_collectibles_chest.png",true);
		} else {
			Gizmos.DrawIcon (transform.position, "gold_coin.png",true);
		}
	}
}

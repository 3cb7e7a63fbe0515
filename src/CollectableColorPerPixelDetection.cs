/*
 * Collects a pickup when the player's 2D position comes within a radius of it. The radius is half
 * the diagonal of the sprite's scaled bounds, and it is computed again whenever the x scale
 * changes.
 */
using UnityEngine;

public class CollectableColorPerPixelDetection : MonoBehaviour {

	private GameObject player;
	private Sprite sprite;
	private CollectableController cc;

	/// <summary>
	/// -1 means the radius has not yet been computed.
	/// </summary>
	private float scale = -1;
	private float radius = -1;

	public void Awake () {
		player = GameObject.FindGameObjectWithTag (Tags.PLAYER);
		sprite = GetComponent<SpriteRenderer> ().sprite;
	}

	public void Update () {
		if (CheckNoPlayer ()) {
			return;
		}

		if (scale == -1 || transform.localScale.x != scale) {
			Init ();
		}
		if (CalcDist() < radius) {
			Collect ();
		}
	}

	private void Init() {
		scale = transform.localScale.x;
		float ex = sprite.bounds.extents.x * transform.localScale.x;
		float ey = sprite.bounds.extents.y * transform.localScale.y;
		// For example, extents of 0.5 at scale 2 give sqrt(1+1) ≈ 1.41.
		radius = Mathf.Sqrt (ex * ex + ey * ey);
	}

	private float CalcDist() {
		Vector2 pp = (Vector2)(player.transform.position);
		Vector2 tp = (Vector2)(transform.position);
		return (pp - tp).magnitude;
	}

	private void Collect() {
		// SetCollectableController must have been called before the player first overlaps, or cc
		// is null here.
		cc.ItemCollected ();
	}

	private bool CheckNoPlayer()
	{
		if (null == player) {
			player = GameObject.FindGameObjectWithTag (Tags.PLAYER);
		}
		return null == player;
	}

	public void SetCollectableController(CollectableController cc)
	{
		this.cc = cc;
	}
}

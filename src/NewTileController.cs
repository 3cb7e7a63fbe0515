/*
 * Picks the next tile to spawn. A random index, scaled by the current level, selects a tag from
 * the tiles list, and the pick is redrawn until it differs from the previous two picks. The chosen
 * tag is then fetched as an object from the cache.
 */
using UnityEngine;

public class NewTileController  {

	private Cache cache;
	private string lastTile, tileBeforeLast;
	public string[] tiles = {Tags.TILE_3,Tags.MTILE_1,Tags.TILE_6,Tags.TILE_30,Tags.MTILE_5,Tags.TILE_31,Tags.MTILE_27,Tags.TILE_32,
		Tags.TILE_15,Tags.TILE_16,Tags.MTILE_2,Tags.TILE_9,Tags.MTILE_6,Tags.TILE_8,Tags.MTILE_3,Tags.TILE_14,Tags.MTILE_9,
		 Tags.TILE_10,Tags.MTILE_7,Tags.TILE_4,Tags.MTILE_4,Tags.TILE_2,Tags.MTILE_11,Tags.TILE_7,Tags.MTILE_8,Tags.TILE_17,
		 Tags.MTILE_15,Tags.TILE_5,Tags.MTILE_10,Tags.TILE_11,Tags.MTILE_12,Tags.TILE_13,Tags.MTILE_13,Tags.TILE_12,
		 Tags.MTILE_14,Tags.TILE_18,Tags.MTILE_16,Tags.TILE_19,Tags.MTILE_17,Tags.TILE_20,Tags.MTILE_18,Tags.TILE_21,
		 Tags.MTILE_19,Tags.TILE_22,Tags.MTILE_20,Tags.TILE_23,Tags.MTILE_21,Tags.TILE_24,Tags.MTILE_22,Tags.TILE_25,
		 Tags.MTILE_23,Tags.TILE_26,Tags.MTILE_24,Tags.TILE_27,Tags.MTILE_25,Tags.TILE_28,Tags.MTILE_26,Tags.TILE_29,
		 Tags.MTILE_28,Tags.TILE_33,Tags.MTILE_29,Tags.TILE_34,Tags.MTILE_30,Tags.TILE_35};

	public const int FIRST = 4;

	private GameStats gameStats;

	public NewTileController(Cache cache, GameStats gameStats){
		this.cache = cache;
		this.gameStats = gameStats;
	}

	private string GetRandomTile(){
		// Random.value lies in [0,1], so pos spans 0..Level inclusive; Level 3 allows indices 0–3.
		int pos = (int)Mathf.Round (Random.value * gameStats.Level);
		return tiles [pos];
	}

	public GameObject GetNextTile(){
		string tile;
		// On the first call both history fields are null, so Equals returns false and any draw is
		// accepted.
		for(tile=GetRandomTile();tile.Equals(lastTile) || tile.Equals(tileBeforeLast);tile=GetRandomTile());
		tileBeforeLast = lastTile;
		lastTile = tile;
		return cache.GetObject (tile);
	}

	public string TileAt(int pos){
		// Out-of-range positions, including negatives, return null instead of throwing.
		if (tiles.Length > pos && 0 <= pos) {
			return tiles [pos];
		} else {
			return null;
		}
	}

	public int MaxTiles(){
		return tiles.Length;
	}
}

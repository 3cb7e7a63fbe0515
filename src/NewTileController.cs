using UnityEngine;

public class NewTileController  {

	private Cache cache;
	private string lastTile, tileBeforeLast;
	public string[] tiles = {"TILE_3","MTILE_1","TILE_6","TILE_30","MTILE_5","TILE_31","MTILE_27","TILE_32",
		"TILE_15","TILE_16","MTILE_2","TILE_9","MTILE_6","TILE_8","MTILE_3","TILE_14","MTILE_9",
		 "TILE_10","MTILE_7","TILE_4","MTILE_4","TILE_2","MTILE_11","TILE_7","MTILE_8","TILE_17",
		 "MTILE_15","TILE_5","MTILE_10","TILE_11","MTILE_12","TILE_13","MTILE_13","TILE_12",
		 "MTILE_14","TILE_18","MTILE_16","TILE_19","MTILE_17","TILE_20","MTILE_18","TILE_21",
		 "MTILE_19","TILE_22","MTILE_20","TILE_23","MTILE_21","TILE_24","MTILE_22","TILE_25",
		 "MTILE_23","TILE_26","MTILE_24","TILE_27","MTILE_25","TILE_28","MTILE_26","TILE_29",
		 "MTILE_28","TILE_33","MTILE_29","TILE_34","MTILE_30","TILE_35"};

	public const int FIRST = 4;

	private GameStats gameStats;

	public NewTileController(Cache cache, GameStats gameStats){
		this.cache = cache;
		this.gameStats = gameStats;
	}

	private string GetRandomTile(){
		// Random.value can reach 1, so pos spans 0 to Level with both ends half as likely; Level 2
		// gives 0, 1, 2 at 25%, 50%, 25%. Level must stay below tiles.Length.
		int pos = (int)Mathf.Round (Random.value * gameStats.Level);
		return tiles [pos];
	}

	public GameObject GetNextTile(){
		string tile;
		// Retries until the tile differs from the last two dealt, so Level must be at least 2 or
		// this can loop forever.
		for(tile=GetRandomTile();tile.Equals(lastTile) || tile.Equals(tileBeforeLast);tile=GetRandomTile());
		tileBeforeLast = lastTile;
		lastTile = tile;
		return cache.GetObject (tile);
	}

	public string TileAt(int pos){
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

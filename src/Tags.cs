/// <summary>
/// Holds string constants that are compared against GameObject tags or used as keys for views,
/// collectables, power-ups, ads and tiles. Code such as TileProp matches them with exact string
/// equality, so each value has to match the tag set on the objects character for character.
/// </summary>
public class Tags {
	public const string PLAY_VIEW = "PLAY_VIEW";
	public const string GAME_OVER_VIEW = "GAME_OVER_VIEW";

	/// <summary>
	/// Looked up with FindGameObjectWithTag to reach the player's object.
	/// </summary>
	public const string PLAYER = "Player";
	/// <summary>
	/// TrailController finds the object holding the Controller component by this tag.
	/// </summary>
	public const string GAME_CONTROLLER = "GameController";

	public const string TILES = "TILES";
	/// <summary>
	/// TileProp.Awake adds up the heights of child objects that carry this tag.
	/// </summary>
	public const string PATH = "PATH";

	public const string GUI = "GUI";
	public const string MUSIC = "Music";

	public const string GEM = "GEM";

	public const string CHAR = "CHAR";

	//coins
	public const string GOLD_COIN = "GOLD_COIN";
	/// <summary>
	/// Together with GOLD_COIN, this and BLUE_COIN are the three tags that TileProp.GetCoinTag
	/// chooses from for common collectibles.
	/// </summary>
	public const string RED_COIN = "RED_COIN";
	public const string BLUE_COIN = "BLUE_COIN";

	public const string SILVER_COIN = "SILVER_COIN";
	public const string BRONZE_COIN = "BRONZE_COIN";
		
	public const string PROG_CHAR = "PROG_CHAR";

	public const string SHIELD = "SHIELD";
	public const string WINGS = "WINGS";

	/// <summary>
	/// The value is "SLOWER", not the constant's name, so any tag set in the scene must use
	/// "SLOWER".
	/// </summary>
	public const string SNAIL = "SLOWER";

	public const string SCORE_X2 = "SCORE_X2";

	/// <summary>
	/// This value is mixed case, unlike most tags here, and exact matching means the case must be
	/// kept.
	/// </summary>
	public const string GAME_OVER_EXPLOSION = "GameOverExplosion";

	//Ads
	public const string APP_LOVIN = "APP_LOVIN";

	//dravodex dialog
	public const string DRAVODEX_HOUSE_ADS_DIALOG = "HOUSE_ADS_DIALOG";
	public const string DRAVODEX_ADS = "DRAVODEX_ADS";

	// Tiles 
	public const string TILE_0 = "TILE_0";
    /// <summary>
    /// Together with TILE_0 above, this series runs from TILE_0 to TILE_35, which is 36 tags
    /// numbered from zero.
    /// </summary>
    public const string TILE_1 = "TILE_1";
	public const string TILE_2 = "TILE_2";
	public const string TILE_3 = "TILE_3";
	public const string TILE_4 = "TILE_4";
	public const string TILE_5 = "TILE_5";
	public const string TILE_6 = "TILE_6";
	public const string TILE_7 = "TILE_7";
	public const string TILE_8 = "TILE_8";
	public const string TILE_9 = "TILE_9";
	public const string TILE_10 = "TILE_10";
	public const string TILE_11 = "TILE_11";
	public const string TILE_12 = "TILE_12";
	public const string TILE_13 = "TILE_13";
	public const string TILE_14 = "TILE_14";
	public const string TILE_15 = "TILE_15";
	public const string TILE_16 = "TILE_16";
	public const string TILE_17 = "TILE_17";
	public const string TILE_18 = "TILE_18";
	public const string TILE_19 = "TILE_19";
	public const string TILE_20 = "TILE_20";
	public const string TILE_21 = "TILE_21";
	public const string TILE_22 = "TILE_22";
	public const string TILE_23 = "TILE_23";
	public const string TILE_24 = "TILE_24";
	public const string TILE_25 = "TILE_25";
	public const string TILE_26 = "TILE_26";
	public const string TILE_27 = "TILE_27";
	public const string TILE_28 = "TILE_28";
	public const string TILE_29 = "TILE_29";
	public const string TILE_30 = "TILE_30";
	public const string TILE_31 = "TILE_31";
	public const string TILE_32 = "TILE_32";
	public const string TILE_33 = "TILE_33";
	public const string TILE_34 = "TILE_34";
	public const string TILE_35 = "TILE_35";

	/// <summary>
	/// This series runs from MTILE_1 to MTILE_30, which is thirty tags numbered from one, unlike
	/// the TILE series.
	/// </summary>
	public const string MTILE_1 = "MTILE_1";
	public const string MTILE_2 = "MTILE_2";
	public const string MTILE_3 = "MTILE_3";
	public const string MTILE_4 = "MTILE_4";
	public const string MTILE_5 = "MTILE_5";
	public const string MTILE_6 = "MTILE_6";
	public const string MTILE_7 = "MTILE_7";
	public const string MTILE_8 = "MTILE_8";
	public const string MTILE_9 = "MTILE_9";
	public const string MTILE_10 = "MTILE_10";
	public const string MTILE_11 = "MTILE_11";
	public const string MTILE_12 = "MTILE_12";
	public const string MTILE_13 = "MTILE_13";
	public const string MTILE_14 = "MTILE_14";
	public const string MTILE_15 = "MTILE_15";
	public const string MTILE_16 = "MTILE_16";
	public const string MTILE_17 = "MTILE_17";
	public const string MTILE_18 = "MTILE_18";
	public const string MTILE_19 = "MTILE_19";
	public const string MTILE_20 = "MTILE_20";
	public const string MTILE_21 = "MTILE_21";
	public const string MTILE_22 = "MTILE_22";
	public const string MTILE_23 = "MTILE_23";
	public const string MTILE_24 = "MTILE_24";
	public const string MTILE_25 = "MTILE_25";
	public const string MTILE_26 = "MTILE_26";
	public const string MTILE_27 = "MTILE_27";
	public const string MTILE_28 = "MTILE_28";
	public const string MTILE_29 = "MTILE_29";
	public const string MTILE_30 = "MTILE_30";
}

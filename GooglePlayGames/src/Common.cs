/*
 * Holds shared static settings read across the game: Resources path prefixes, short key strings,
 * direction names, leaderboard IDs, numeric limits and layout values. The fields are public static
 * and not readonly, so any code can reassign them at runtime and every reader sees the change.
 */
using UnityEngine;

/// <summary>
/// Common処理をするクラス
/// </summary>
public class Common {
	public static string itemIconPath =								"Prefab/Item_icon/";
	/// <summary>
	/// This prefix, like characterIconPath and characterNamePath, ends partway through a name
	/// rather than with a slash, so callers append an identifier directly.
	/// </summary>
	public static string itemNamePath =								"Prefab/Collection/Item/Collection_Item_Name_";
	public static string characterModelPath =						"Prefab/Character/";
	public static string enemyPrefabPath =							"Prefab/Enemy/";
	public static string itemModelPath =							"Prefab/item/";
	public static string characterIconPath =						"Prefab/Chara_icon/icon_";
	public static string characterNamePath =						"Prefab/CharacterSelect/Character_Name_";
	public static string playerCharacterCategoryName =				"player";
	public static string floorsPath =								"Prefab/Map/Floors/";
	public static string riverPath =								"Prefab/Map/RiverObject/";
	public static string obstaclePath =								"Prefab/Map/object/";
	/// <summary>
	/// Blink joins this with a character's name to find its closed-eye texture under Resources.
	/// </summary>
	public static string texPath =									"Textures/";
	public static string screenshotName =							"tamausa_screenshot.png";

	public static string itemKey =									"i";
	public static string coinKey =									"co";
	public static string chestKey =									"ch";
	public static string lotusKey =									"l";


	public static string directionRight =							"right";
	public static string directionLeft =							"left";
	public static string directionDown =							"down";
	public static string directionUp =								"up";

	public static string gameCenterRankingID =						"YOUR_GAME_CENTER_LEADERBOARD_ID";
	public static string googlePlayGameRankingID =					"YOUR_GOOGLE_PLAY_LEADERBOARD_ID";

	public static int maxCoin =										9999;
	public static int maxItems =									99;
	public static int maxScore =									99999;
	public static int defultLength =								10;

	public static float tabletFlick =								40.0f;
	public static float smartFlick =								10.0f;
	public static float spaceSize =									1.0f;
	public static float leftEndPosition = 							-12.0f;
	public static float laneWidth = 								20.0f;

	public static int maxCoinPrice =								10;
		
	public static int screenShotCount =								1;
}

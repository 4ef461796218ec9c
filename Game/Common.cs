using UnityEngine;

/// <summary>
/// Prices and constants shared by the shop, the items and the purchases.
/// </summary>
public class Common
{
	public const int superBombCostGem = 10;
	public static readonly Vector3 SPAWN_POS_NO_VIEW = new Vector3(-10000, -10000, 0);

	// gold
	public const int Price_Bomb = 120;
	public const int Price_Ice = 120;
	public const int Price_Awake = 150;
	public const int Price_Scarecrow = 180;
	// gems
	public const int Price_Vaccine = 5;
	public const int Price_Wind = 10;
	public const int Price_GemToGold = 20;
	public const int Price_Launcher1 = 50;
	public const int Price_Launcher2 = 100;
	public const int Price_Fence1 = 50;
	public const int Price_Fence2 = 100;
	public const int Price_RemoveAD = 30;

	/// <summary>
	/// Seconds without an answer from billing before a purchase times out.
	/// </summary>
	public const float timeRatePurchase = 30;

	// gold packs 0-2, gem packs 3-5
	public static readonly int[] BUY_COIN_AND_GEM_NUMBER = { 5000, 12000, 30000, 50, 120, 300 };
	public static readonly string[] ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY = { "gold_pack_1", "gold_pack_2", "gold_pack_3", "gem_pack_1", "gem_pack_2", "gem_pack_3" };
}

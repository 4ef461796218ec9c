//----------------
//  DAILY_LOGIN_ITEM_TYPE

public enum DAILY_LOGIN_ITEM_TYPE
{
	Daily_Login_Item_None = 0,
	
	/// <summary>
	/// Gold rewards use negative values and gem rewards use positive ones, with zero for none, so
	/// the sign separates the two currencies.
	/// </summary>
	Daily_Login_Item_Gold_200 = -3,
	Daily_Login_Item_Gold_400 = -2,
	Daily_Login_Item_Gold_500 = -1,
	Daily_Login_Item_Gem_5 = 1,
	Daily_Login_Item_Gem_10 = 2,
	Daily_Login_Item_Gem_15 = 3,
	
	Daily_Login_Item_Bomb = 4,
	Daily_Login_Item_Ice = 5,
	Daily_Login_Item_Awake = 6,
	Daily_Login_Item_Scarecrow = 7,
	Daily_Login_Item_Vaccine = 8,
	Daily_Login_Item_Wind = 9
};

//----------------
//  BETTING_ITEM_TYPE

public enum BETTING_ITEM_TYPE
{
	/// <summary>
	/// Members count up from 0, so Item_None ends at 12.
	/// </summary>
	Item_Base = 0,
	Item_Coin,
	Item_Gem,
	Item_Gold,
	Item_Diamond,
	Item_Evil,
	Item_Demon,
	Item_Skull,
	Item_SpeedUp,
	Item_SpeedDown,
	Item_Stop,
	Item_Double,
	Item_None
};

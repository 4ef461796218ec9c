//-------------
//  ITEM_TYPE
public enum ITEM_TYPE
{
	Item_Base = 0,
	Item_Gold, 
	Item_Gem,
	Item_Bomb,
	Item_Ice,
	Item_Awake,
	Item_Scarecrow,
	Item_Vaccine,
	Item_Wind,
	Item_None // hearts have reached the number limit
}

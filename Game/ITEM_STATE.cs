//---------------
//  ITEM_STATE
public enum ITEM_STATE
{
	ITEM_IDLE,		// store cell
	ITEM_MOVE,		// scene
	ITEM_CARRY,		//battle cell
	ITEM_DRAG,		//pressing
	ITEM_DIE,
	ITEM_TRIGGER	//being used
}

//------------------
//  RANDOMITEM_STATE
public enum RANDOMITEM_STATE
{
	CAN_BUY = 0,
	/// <summary>
	/// Unassigned members count up from CAN_BUY, so NO_GEM is 1 and HAVE_ITEM is 2.
	/// </summary>
	NO_GEM,
	HAVE_ITEM
}

//---------------
//  LEVEL_TYPE
public enum LEVEL_TYPE
{
	LEVEL_NORMAL = 0
};
//---------------
//  LEVEL_STATE
public enum LEVEL_STATE
{
	/// <summary>
	/// LOCK is 0 and OPEN is 1, then STAR_1 to STAR_3 are 2 to 4.
	/// </summary>
	LOCK = 0,
	OPEN,
	STAR_1,
	STAR_2,
	STAR_3,
	BETTING
};

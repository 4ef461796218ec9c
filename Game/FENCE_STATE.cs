//-----------------------
//  FENCE_STATE
public enum FENCE_STATE
{
	/// <summary>
	/// Values run from PERFECT at 0 to CRASH at 3, with NONE at 4.
	/// </summary>
	PERFECT = 0,
	GOOD,
	WEAK,
	CRASH,
	NONE
}

/// <summary>
/// Three movement kinds numbered from zero: line, cross and confusion.
/// </summary>
public enum MOVE_TYPE
{
	MOVE_LINE = 0,
	MOVE_CROSS,
	MOVE_CONFUSION
}

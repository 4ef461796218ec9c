//----------------
//  MusicState
public enum MusicState
{
	/// <summary>
	/// Numbered explicitly, so reordering the members keeps each value.
	/// </summary>
	on = 0,
	off = 1
}

//----------------
//  INTERNET_TIME_RESULT
public enum INTERNET_TIME_RESULT
{
	/// <summary>
	/// DailyTime replaces this with NoInternet as soon as its request coroutine starts.
	/// </summary>
	None = 0,
	Internet,
	NoInternet
}

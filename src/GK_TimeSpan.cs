/// <summary>
/// Time window for scores: today, this week or all time.
/// </summary>
public enum GK_TimeSpan{
	TODAY		= 0,
	WEEK 		= 1,
	ALL_TIME	= 2
}

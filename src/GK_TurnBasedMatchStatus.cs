/// <summary>
/// Overall state of a turn-based match, from open to ended.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
}

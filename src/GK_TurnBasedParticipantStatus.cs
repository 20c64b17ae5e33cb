/// <summary>
/// State of a single participant within a turn-based match.
/// </summary>
public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}

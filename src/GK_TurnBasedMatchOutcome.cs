/// <summary>
/// A participant's turn-based match outcome, including the placings First to Fourth.
/// </summary>
public enum GK_TurnBasedMatchOutcome {
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	
	First,
	Second,
	Third,
	Fourth,
}

/// <summary>
/// Chooses whether match data is sent reliably or unreliably.
/// </summary>
public enum GK_MatchSendDataMode{
	RELIABLE,
	UNRELIABLE
}

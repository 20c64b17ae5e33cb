/// <summary>
/// An invited recipient's answer to a match invite, from accepted to no answer.
/// </summary>
public enum GK_InviteRecipientResponse{
	Accepted		= 0,
	Declined		= 1,
	Failed			= 2,	
	Incompatible	= 3,
	UnableToConnect	= 4,
	NoAnswer		= 5,
}

/// <summary>
/// Selects a player collection scope of friends only or global.
/// </summary>
public enum GK_CollectionType{
	FRIENDS,
	GLOBAL
}

/// <summary>
/// Requested size of a player photo, small or normal.
/// </summary>
public enum GK_PhotoSize{
	GKPhotoSizeSmall =  0,
	GKPhotoSizeNormal = 1
}

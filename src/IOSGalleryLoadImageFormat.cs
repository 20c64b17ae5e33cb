/// <summary>
/// Image encoding used when loading from the gallery, PNG or JPEG.
/// </summary>
public enum IOSGalleryLoadImageFormat{
	PNG  = 0,
	JPEG = 1
}

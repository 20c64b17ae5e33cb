/// <summary>
/// Repeat modes for music playback, with Default as the first value.
/// </summary>
public enum MP_MusicRepeatMode{
	Default,
	None,
	One,
	All
}

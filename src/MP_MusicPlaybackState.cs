/// <summary>
/// Music player states numbered from zero, from stopped through backward seeking.
/// </summary>
public enum MP_MusicPlaybackState{
	Stopped	= 0,
	Playing = 1,
	Paused  = 2,
	MPMInterrupted = 3,
	SeekingForward = 4,
	SeekingBackward = 5,
}

/// <summary>
/// The game's sounds; each name is also the file name of the clip under Resources/Sounds.
/// </summary>
public enum SOUND_CLIP {
	CARD_MOVE,
	CARD_SEEN
}

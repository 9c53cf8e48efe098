/*
 * The game's sound effects, as SoundManage.PlaySound takes them.
 */
public enum SoundName
{
	ButtonClip,
	BeginClip,
	LevelClearClip,
	GameOverClip,
	SelectClip,
	SwapClip,
	GroupClip
}

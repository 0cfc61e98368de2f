/// <summary>
/// Lists the game's sound effects and music tracks by name.
/// </summary>
public enum GameSound
{
    ButtonTap,
	CameraShutter,
	HeroFall,
    Hit,
    Unlock,
    SliderCollect,
	Reverse,
	GemCollect,
	ShowPrize,
	Step,
	Music,
	Music1,
	Music2,
	Music3,
	Music4,
	ThanksForWatching,
	CharackterJump,
	ExitPipe,
	EnterPipe
}

/// <summary>
/// Lists the two ad slots: the main menu and the end-game screen.
/// </summary>
internal enum AdMobAdId
{
	MainMenu,
	EndGameScreen
}

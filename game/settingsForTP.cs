/// <summary>
/// Two Players panel: the same as the One Player panel with two slider lines (clock and
/// first-move time); play opens the game for two.
/// </summary>
public class settingsForTP : settingsForAI
{
	public settingsForTP()
	{
		gameType = 0;
	}
}

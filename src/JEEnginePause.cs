/// <summary>
/// Whether the game is paused (the pause menu is up).
/// </summary>
public static class JEEnginePause
{
	public static bool SystemPaused = false;
}

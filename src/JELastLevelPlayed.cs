/// <summary>
/// The kind of level played last, set by the game scene as it loads.
/// </summary>
public static class JELastLevelPlayed
{
	public enum LastLevelPlayed
	{
		Story,
		Survival
	}

	public static LastLevelPlayed lastLevel = LastLevelPlayed.Story;
}

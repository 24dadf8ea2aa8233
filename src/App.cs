/// <summary>
/// Entry points to the application's shared parts.
/// </summary>
public static class App
{
	/// <summary>UI manager.</summary>
	public static UIManager UI;
	/// <summary>Sound manager.</summary>
	public static SoundManager Sound;
	/// <summary>Ranking service.</summary>
	public static RankingController Ranking;
	/// <summary>Application state.</summary>
	public static ApplicationManager State;

	/// <summary>The running game controller.</summary>
	public static GameControllerBase GameControl { get { return GameControllerBase.BaseInstance; } }
}

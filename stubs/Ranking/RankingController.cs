// Stand-in for the ranking service (the game's server is not rebuilt): prints what would be sent.
using UnityEngine;

/// <summary>Sends the player's ranking data.</summary>
public class RankingController
{
	/// <summary>Ranking point that must not be sent.</summary>
	public const int ERROR_SCORE = -1;

	/// <summary>Sends the user name and point, then has the game make its own record.</summary>
	public void sendData ()
	{
		Host.Print("ranking send " + SaveData.SystemSaveData.UserName + " " + SaveData.SystemSaveData.CurrentRankingPoint);
		App.GameControl.SendMessage("OnRequestCreateMyHighScore");
		Host.Print("ranking highscore " + App.GameControl.RankingHighScore);
	}
}

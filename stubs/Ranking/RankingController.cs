// Stand-in for the ranking service: records and prints what would be sent.
using UnityEngine;

/// <summary>Sends the player's ranking data.</summary>
public class RankingController
{
	/// <summary>Ranking point that must not be sent.</summary>
	public const int ERROR_SCORE = -1;

	/// <summary>User name of the last send.</summary>
	public string LastSentName { get; private set; }
	/// <summary>Ranking point of the last send.</summary>
	public int LastSentPoint { get; private set; }

	/// <summary>Sends the user name and point, then has the game make its own record.</summary>
	public void sendData ()
	{
		LastSentName = SaveData.SystemSaveData.UserName;
		LastSentPoint = SaveData.SystemSaveData.CurrentRankingPoint;
		Host.Print("ranking send " + LastSentName + " " + LastSentPoint);
		App.GameControl.SendMessage("OnRequestCreateMyHighScore");
		Host.Print("ranking highscore " + App.GameControl.RankingHighScore);
	}
}

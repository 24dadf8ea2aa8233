using UnityEngine;

/// <summary>
/// Base of the game controller: share texts, ranking data and the hooks the UI sends by message.
/// </summary>
public class GameControllerBase : MonoBehaviour
{
	/// <summary>Data of a Facebook post.</summary>
	public class FacebookInfo
	{
		/// <summary>Link title.</summary>
		public string LinkName;
		/// <summary>Link address.</summary>
		public string LinkURL;
		/// <summary>Post text.</summary>
		public string Description;
		/// <summary>Picture address.</summary>
		public string PictureURL;
	}

	/// <summary>The running controller, set in its Awake.</summary>
	public static GameControllerBase BaseInstance;
	/// <summary>Facebook post data.</summary>
	public FacebookInfo Facebook = new FacebookInfo();
	/// <summary>Own best as the ranking shows it.</summary>
	public string RankingHighScore;

	protected string m_TwitterMessage;
	protected string m_LineMessage;
	protected string m_GooglePlusMessage;

	/// <summary>Twitter post text.</summary>
	public string TwitterMessage { get { return m_TwitterMessage; } }
	/// <summary>LINE post text.</summary>
	public string LineMessage { get { return m_LineMessage; } }
	/// <summary>Google+ post text.</summary>
	public string GooglePlusMessage { get { return m_GooglePlusMessage; } }

	/// <summary>Store this build is made for.</summary>
	public static string MarketName() { return "google"; }

	// Share texts
	protected virtual void OnRequestCreateTwitterMessage() {}
	protected virtual void OnRequestCreateResultTwitterMessage() {}
	protected virtual void OnRequestCreateLineMessage() {}
	protected virtual void OnRequestCreateResultLineMessage() {}
	protected virtual void OnRequestCreateGooglePlusMessage() {}
	protected virtual void OnRequestCreateResultGooglePlusMessage() {}
	protected virtual void OnRequestCreateFacebookInfo() {}
	protected virtual void OnRequestCreateResultFacebookInfo() {}

	// Ranking
	protected virtual void OnRequestCreateMyHighScore() {}
	protected virtual int OnRequestEncordRankingSendData() { return RankingController.ERROR_SCORE; }
	protected virtual string OnRequestDecordRankingRecieveData(int score) { return score.ToString(); }
	protected virtual void OnRequestCreateRankingSendData()
	{
		SaveData.SystemSaveData.CurrentRankingPoint = OnRequestEncordRankingSendData();
	}

	// Curtain closing starts
	protected virtual void OnRequestGameStartFadeStart() {}
	protected virtual void OnRequestRetryFadeStart() {}
	protected virtual void OnRequestTitleFadeStart() {}
	protected virtual void OnRequestStageSelectFadeStart() {}
	protected virtual void OnRequestNextStageFadeStart() {}

	// Curtain closed
	protected virtual void OnCompleteGameStartFadeOut() {}
	protected virtual void OnCompleteRetryFadeOut() {}
	protected virtual void OnCompleteTitleFadeOut() {}
	protected virtual void OnCompleteStageSelectFadeOut() {}
	protected virtual void OnCompleteNextStageFadeOut() {}

	// Curtain opened
	protected virtual void OnCompleteGameStartFadeIn() {}
	protected virtual void OnCompleteRetryFadeIn() {}
	protected virtual void OnCompleteNextStageFadeIn() {}

	// Pause menu closed
	protected virtual void OnRequestClosePauseMenu() {}
}

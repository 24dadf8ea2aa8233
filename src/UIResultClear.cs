/*
 * Drives the stage-clear result screen: the score, plus either a star row or a rank label, a
 * ranking send when a user name is saved, and the navigation buttons. Awake binds each button path
 * to a method name and caches whatever labels and star sprites it finds. The overridden navigation
 * handlers first offer the one-time ranking registration dialog. If that dialog opens, the base
 * behaviour is deferred to its OK or cancel callback. Closing destroys the screen object.
 */
using UnityEngine;

/// <summary>
/// クリア結果UI
/// </summary>
public class UIResultClear : UIRetryMenuBase {

	private const int MAX_STAR_NUM	= 3;	// 最大星数

	private UILabel m_ScoreLabel;
	private GameObject m_PanelStar;
	private GameObject m_PanelRank;
	private UILabel m_RankLabel;

	[SerializeField]
	private UISprite m_HighScoreSprite;

	// クリア結果用IndexInfo
	private ButtonCallbackInfo[] m_ButtonInfo = new ButtonCallbackInfo[] {
		new ButtonCallbackInfo( "Panel Background/Button SNS",	"OnPushSNS" ),				// SNSボタン
		new ButtonCallbackInfo( "Panel Star/Button StageSelect Icon",	"OnPushStageSelect" ),// ステージセレクトボタン
		new ButtonCallbackInfo( "Panel Star/Button Retry Icon",	"OnPushRetry" ),			// リトライボタン
		new ButtonCallbackInfo( "Panel Star/Button Next Icon",	"OnPushNext" ),				// ネクストボタン
		new ButtonCallbackInfo( "Panel Rank/Button Title",	"OnPushReturnTitle" ),			// タイトルへ戻るボタン(ランキング版)
		new ButtonCallbackInfo( "Panel Rank/Button Retry",	"OnPushRetry" ),				// リトライボタン(ランキング版)
	};

	// スプライト類.
	private UISprite[] m_BlankStarSprite					= new UISprite[MAX_STAR_NUM];		// 星空箱スプライト
	private UISprite[] m_StarSprite							= new UISprite[MAX_STAR_NUM];		// 星スプライト

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Awake() {

		Transform t = this.transform;

		// ボタンの登録
		for( int i=0; i<m_ButtonInfo.GetLength(0); i++ ) {
			// A missing path, or a child without a UIButtonMessage, is skipped without error.
			AttachEventToButtonMessage( ref m_ButtonInfo[i] );
		}

		// ゲームオーバーランパネルからラベルを取得する
		{
			Transform trans = t.FindChild( "Panel Rank" );
			if( trans != null ) {
				m_PanelRank = trans.gameObject;
				if( m_PanelRank != null ) {
					Transform label_trans = m_PanelRank.transform.FindChild( "Label Rank" );
					if( label_trans != null ) {
						m_RankLabel	= label_trans.gameObject.GetComponent<UILabel>();
					}
				}
			}
		}

		// 真ん中のパネルからラベルを取得する
		{
			Transform trans = t.FindChild( "Panel Middle/Label Score" );
			if( trans != null ) {
				m_ScoreLabel = trans.gameObject.GetComponent<UILabel>(); 
			}
		}

        // Returns null when the parent, the child or its UISprite is missing, which leaves that
        // array slot null. SetScoreAndRank checks each star slot before use.
        System.Func<Transform, string, UISprite >	GetSprite = ( parent, obj_name ) => {
			if( parent == null ) {
				return null;
			}

			Transform trans = parent.FindChild( obj_name );
			if( trans == null ) {
				return null;
			}

			return trans.gameObject.GetComponent<UISprite>();
		};

		// 星パネルからスプライトを取得する
		{
			Transform trans = t.FindChild( "Panel Star" );
			if( trans != null ) {
				m_PanelStar = trans.gameObject;

				m_BlankStarSprite[0] = GetSprite( trans, "Left Sprite (icon_nostar)" );
				m_BlankStarSprite[1] = GetSprite( trans, "Center Sprite (icon_nostar)" );
				m_BlankStarSprite[2] = GetSprite( trans, "Right Sprite (icon_nostar)" );
				m_StarSprite[0] = GetSprite( trans, "Left Sprite (icon_star)" );
				m_StarSprite[1] = GetSprite( trans, "Center Sprite (icon_star)" );
				m_StarSprite[2] = GetSprite( trans, "Right Sprite (icon_star)" );
			}
		}

		// ラインが入っていなければ、ボタン消しておく
		{
			Transform trans= this.transform.FindChild("Panel Rank/Button Line");
			if( trans != null ) {
				// The LINE share button is shown only when Native.checkInstallPackage reports the
				// LINE Android package as installed.
				NGUITools.SetActive(trans.gameObject, Native.checkInstallPackage("jp.naver.line.android") );
			}
		}
	}

	int m_DebugHonor = 0;
	/// <summary>
	/// Development-only controls for previewing rank titles. The - and + buttons step m_DebugHonor
	/// through 0 to 29 with wrap-around, so 0 minus one gives 29 and 29 plus one gives 0. The
	/// middle button only displays the current value.
	/// </summary>
	void OnGUI() {
		if( Property.release == false ) {
			float ratio_w = Screen.width / 800.0f;
			float ratio_h = Screen.height / 480.0f;
			if( GUI.Button( new Rect(0 * ratio_w, 0, 48 * ratio_w, 48 * ratio_h), "-" ) ) {
				m_DebugHonor--;
				if( m_DebugHonor < 0 ) {
					m_DebugHonor = 29;
				}
				setDebugHonor();
			}
			if( GUI.Button( new Rect(220 * ratio_w, 0, 48 * ratio_w, 48 * ratio_h), "+" ) ) {
				m_DebugHonor++;
				if( m_DebugHonor > 29 ) {
					m_DebugHonor = 0;
				}
				setDebugHonor();
			}
			GUI.Button( new Rect(48 * ratio_w, 0, 172 * ratio_w, 48 * ratio_h), "RANK_"+m_DebugHonor.ToString("00") );
		}
	}
	void setDebugHonor() {
		if( m_RankLabel != null ) {
			// The enum name is built without padding, so the value 5 looks up RANK_5 while the
			// button shows RANK_05. A name that is not a Game_msg member makes Enum.Parse throw.
			Message.Game_msg rankMessage = (Message.Game_msg)System.Enum.Parse( typeof(Message.Game_msg), "RANK_"+m_DebugHonor );
			m_RankLabel.text = App.UI.GetGameMessage( rankMessage );
		}
	}
	/// <summary>
	/// SNSボタン
	/// </summary>
	private void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = true;
		App.UI.SNSMenu.Open();
	}

	/// <summary>
	/// ネクストボタン
	/// </summary>
	private void OnPushNext()
	{
		OnButtonPush(
			() => {
				// The game controller is told at fade-out start, after fade-out completes, and
				// after fade-in completes, in that order.
				App.GameControl.SendMessage( "OnRequestNextStageFadeStart" );
				App.UI.FadeOut(
					() => {
						App.GameControl.SendMessage( "OnCompleteNextStageFadeOut" );
                        App.UI.FadeIn( 
							() => {
								App.GameControl.SendMessage( "OnCompleteNextStageFadeIn" );
							}
						);
						// The lock is released as soon as the fade-in starts, not when it ends.
						ButtonLock = false;
				    }
                );
			}
		);
	}

	/// <summary>
	/// 画面を閉じる際に行う処理
	/// </summary> 
	public override void Close()
	{
		base.Close ();
		// Because base.Close is followed by destruction, each result screen instance is used only
		// once.
		GameObject.Destroy(this.gameObject);
	}

	/// <summary>
	/// ランク設定処理
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="rank">ランク</param>
	public void SetScoreAndRank( string score, int rank, bool isHighScore = false )
	{
		NGUITools.SetActive( m_PanelRank, false );
		NGUITools.SetActive( m_PanelStar, true );
		// One star shown for each point of rank.
		for( int i=0; i<MAX_STAR_NUM; i++ ) {
			if( m_StarSprite[i] != null ) {
				// Star i is lit when i < rank. Rank 2 lights the first two stars and hides the
				// third; rank 0 or less lights none, and 3 or more lights all.
				NGUITools.SetActive( m_StarSprite[i].gameObject, i < rank );
			}
		}

		m_ScoreLabel.text = score;
		if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) ) {
			// Unity's SendMessage runs its receivers immediately, so anything they write to
			// CurrentRankingPoint is in place for the check below. ERROR_SCORE blocks the send.
			App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );
			if( SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE )
			{
				App.Ranking.sendData();
			}
		}

		if(m_HighScoreSprite != null)
		{
			NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
		}
	}

	/// <summary>
	/// ランク設定処理
	/// </summary>
	/// <param name="score">スコア</param>
	/// <param name="rank">ランク</param>
	public void SetScoreAndRank( string score, string rank, bool isHighScore = false )
	{
		// This text-rank variant shows the rank panel in place of the star row. The ranking send
		// and high-score badge logic are the same as in the star variant.
		NGUITools.SetActive( m_PanelRank, true );
		NGUITools.SetActive( m_PanelStar, false );

		m_ScoreLabel.text = score;
		m_RankLabel.text = rank;
		if( !string.IsNullOrEmpty( SaveData.SystemSaveData.UserName ) ) {
			App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );
			if( SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE )
			{
				App.Ranking.sendData();
			}
		}

		if(m_HighScoreSprite != null)
		{
			NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
		}
	}
	/// <summary>
	/// メインパネル系デリゲート
	/// </summary>
	protected override void OnPushReturnTitle()
	{
		if( ShouldOpenRegisterRanking() ) {
			// OK sends the ranking data and then continues with the base title flow. Cancel
			// re-enters this override, which then finds RegisterFlag set and goes straight to the
			// base flow.
			App.UI.RegisterRanking.SetActionPushOKButton( () => {
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushReturnTitle );
			});
			App.UI.RegisterRanking.SetActionPushCancelButton( OnPushReturnTitle );
			return;
		}
		base.OnPushReturnTitle();
    }

    protected override void OnPushStageSelect()
    {
		if( ShouldOpenRegisterRanking() ) {
			App.UI.RegisterRanking.SetActionPushOKButton( () => {
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushStageSelect );
			});
			App.UI.RegisterRanking.SetActionPushCancelButton( OnPushStageSelect );
			return;
		}
		base.OnPushStageSelect();
    }

    protected override void OnPushRetry()
    {
		if( ShouldOpenRegisterRanking() ) {
			App.UI.RegisterRanking.SetActionPushOKButton( () => {
				OnPushRegisterUserNameOK( "OnRequestCreateRankingSendData", base.OnPushRetry );
			});
			App.UI.RegisterRanking.SetActionPushCancelButton( OnPushRetry );
			return;
		}
		base.OnPushRetry();
    }

	private void OnPushRegisterUserNameOK( string func_name, System.Action action )
	{
		App.GameControl.SendMessage( "OnRequestCreateRankingSendData" );
		if( SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE )
		{
			App.Ranking.sendData();
		}
		action();
	}

	private bool ShouldOpenRegisterRanking() {
		if( SaveData.SystemSaveData.RegisterFlag ) {
			return false;
		}
		// The flag is set before the name check, so the dialog is offered at most once while the
		// saved flag stays true. This holds even when the dialog is skipped because a name already
		// exists.
		SaveData.SystemSaveData.RegisterFlag = true;

        if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
        {
            return false;
        }

		// Reached only when the flag was unset and no user name is saved; the caller must then
		// stop and let the dialog's callbacks continue.
		App.UI.RegisterRanking.Open();
		ButtonLock = false;
		return true;
    }
}

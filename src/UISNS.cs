/*
 * Runs the share popup with Facebook, Twitter, LINE and Google+ buttons. Opening grows the panel
 * from 0.1 to full scale and shows the LINE button only when that app is installed; Google+ is
 * always hidden. Closing reverses the scale and calls Close when the tween ends. Before each post,
 * the game controller is asked by message to build the share content, using the result-screen
 * variant when ResultMode is true. The post then reads what the controller holds.
 */
using UnityEngine;

/// <summary>
/// SNSのUI
/// </summary>
public class UISNS : UIController {

    private bool m_ResultMode;

    [SerializeField]
    private GameObject m_ScaleObject     = null; 
    [SerializeField]
    private GameObject m_TwitterButton   = null;
    [SerializeField]
    private GameObject m_LineButton      = null;
    [SerializeField]
    private GameObject m_FacebookButton  = null;
    [SerializeField]
    private GameObject m_GooglePlusButton = null;

	private void Start() {
		GameControllerBase.FacebookInfo info = App.GameControl.Facebook;
		// Only the link name and URL are set here, from game message strings; Description and
		// PictureURL are not set in this method.
		info.LinkName	= App.UI.GetGameMessage( Message.Game_msg.GAME_TITLE );
		info.LinkURL	= App.UI.GetGameMessage( Message.Game_msg.ANDROID_URL );
	}

	/// <summary>
	/// 画面を開く際に行う処理
	/// </summary>
	public override void Open()
	{
		base.Open();

		// Starts at 10% scale and grows to 1 over 0.3 seconds in local space.
		m_ScaleObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		iTween.ScaleTo( m_ScaleObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "islocal", true) );

		CheckSNSButton();
	}

	/// <summary>
	/// 画面を閉じる際に行う処理
	/// </summary>
	public override void Close()
	{
		ButtonLock = false;

		base.Close();
	}

	/// <summary>
	/// SNSボタンを開く際に、インストール確認をして表示非表示を決定する
	/// </summary>
	private void CheckSNSButton()
	{
        bool bButton = Native.checkInstallPackage("jp.naver.line.android");
        NGUITools.SetActive(m_LineButton, bButton);

        NGUITools.SetActive(m_GooglePlusButton, false);
    }

	/// <summary>
	/// クローズボタン押下時
	/// </summary>
	private void OnPushClose()
	{
		OnButtonPush(
			() => {
				// iTween calls Close by name through oncomplete when the shrink ends, so the popup
				// stays up for the 0.3-second animation.
				iTween.ScaleTo( m_ScaleObject, iTween.Hash( "x", 0.1f, "y", 0.1f, "time", 0.3f, "islocal", true, "oncomplete", "Close", "oncompletetarget", this.gameObject ) );
			}
		);
	}

	/// <summary>
	/// フェイスブックボタン押下時
	/// </summary>
    private void OnPushFacebook()
    {
		Native.SNSTrackPageView("/facebook");
        if (m_ResultMode == true)
        {
            // SendMessage is synchronous, so any change the receiver makes to FacebookInfo is in
            // place when it is read below.
            App.GameControl.SendMessage("OnRequestCreateResultFacebookInfo");
        }
        else
        {
            App.GameControl.SendMessage("OnRequestCreateFacebookInfo");
        }
        
        GameControllerBase.FacebookInfo info = App.GameControl.Facebook;
        Native.postFacebook
        (
            info.LinkURL,
            info.LinkName,
            info.Description,
            info.PictureURL
        );
    }

	/// <summary>
	/// ツイッターボタン押下時
	/// </summary>
    private void OnPushTwitter()
    {
		Native.SNSTrackPageView("/twitter");
        if (m_ResultMode == true)
        {
            App.GameControl.SendMessage("OnRequestCreateResultTwitterMessage");
        }
        else
        {
            App.GameControl.SendMessage("OnRequestCreateTwitterMessage");
        }

        OnButtonPush(
            () =>
            {
				App.UI.PostTwitter(App.GameControl.TwitterMessage, null);

            }
        );
        // ButtonLock is cleared straight after OnButtonPush is called, not inside its callback.
        ButtonLock = false;
    }

	/// <summary>
	/// ラインボタン押下時
	/// </summary>
    private void OnPushLine()
    {
		Native.SNSTrackPageView("/line");
        if (m_ResultMode == true)
        {
            App.GameControl.SendMessage("OnRequestCreateResultLineMessage");
        }
        else
        {
            App.GameControl.SendMessage("OnRequestCreateLineMessage");
        }

        OnButtonPush(
            () =>
            {
				App.UI.PostLine(App.GameControl.LineMessage, null);
            }
        );
        ButtonLock = false;
    }

	/// <summary>
	/// グーグルプラスボタン押下時
	/// </summary>
    private void OnPushGooglePlus()
    {
		App.UI.GooglePlus.ResultMode = m_ResultMode;

		// When not connected, sign-in is started instead. OnSuccessSigninGooglePlus makes the same
		// open-or-share choice as below, and OnFailedSigninGooglePlus only clears ButtonLock.
		if( Native.isConnectedGooglePlus() == false ) {
			Native.signInGooglePlus();
		} else {
			// Outside the result screen the Google+ dialog is opened; on the result screen
			// OnPushShare is called directly.
			if( m_ResultMode == false ) {
				App.UI.GooglePlus.Open();
			} else {
				App.UI.GooglePlus.OnPushShare();
			}
		}
    }

	private void OnFailedSigninGooglePlus() {
		ButtonLock = false;
	}

	private void OnSuccessSigninGooglePlus() {
		ButtonLock = false;
		if( m_ResultMode == false ) {
			App.UI.GooglePlus.Open();
		} else {
			App.UI.GooglePlus.OnPushShare();
		}
	}

    /// <summary>
    /// The result screen sets this to true before Open, so each share handler requests the
    /// result-specific content messages.
    /// </summary>
    public bool ResultMode
    {
        get { return m_ResultMode; }
        set { m_ResultMode = value; }
    }
}

/*
 * Runs the dialog where a player enters a name for the online ranking, and dims the screen while
 * it is open. OK checks the typed name, stores it in the system save data, saves, closes and then
 * runs the caller's OK callback. An invalid name shows an alert instead. Cancel closes and runs
 * the cancel callback. The privacy-policy button swaps the header web view for the policy view and
 * restores it when the policy closes.
 */
using UnityEngine;

public class UIRegisterRanking : UIController {

	private System.Action m_PushOKButtonAction	= null;
	private System.Action m_PushCancelButtonAction	= null;

	[SerializeField]
	private UIInput m_UIInput = null;

	[SerializeField]
	private GameObject m_NameAlert = null;

	protected override void OnEnter()
	{
		if( App.UI != null ) {
			App.UI.DispFade(0.7f);
		}
	}

	protected override void OnExit()
	{
		if( App.UI != null ) {
			App.UI.DispFade(0f);
		}
	}

	private bool CheckInputName( string user_name )
	{
		// Accepts only a non-empty string of ASCII letters and digits. For example, Player01
		// passes, but an empty name, a name with a space or symbol, or any non-ASCII character
		// fails.
		if( user_name.Length == 0 ) {
			return false;
		}

		for (int i = 0; i < user_name.Length; i++) {
			// Surrogate halves, such as those of an emoji, are rejected before the regex runs.
			if( System.Char.IsSurrogate(user_name, i) ) {
				return false;
			}
		}

		/// もし半角英数字以外の文字があったらfalseにする。
		System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match( user_name, "^[0-9A-Za-z]+$" );
		if( !match.Success ) {
			return false;
		}

		return true;
	}

    private void OnPushOKButton()
    {
        OnButtonPush(
            () =>
            {
                string name = m_UIInput.label.text;
                if (CheckInputName(name) == false)
                {
                    // ButtonLock is left as it is here; OnPushNameAlertOKButton clears it when the
                    // alert is dismissed.
                    NGUITools.SetActive( m_NameAlert, true );
                    return;
                }

				// The lock stays set on this path; only cancel and the alert's OK release it in
				// this class.
				ButtonLock = true;
				SaveData.SystemSaveData.UserName = name;
				SaveData.Save();
				Close();

				if( m_PushOKButtonAction != null ) {
					m_PushOKButtonAction();
				}
            }
        );
    }

    private void OnPushCancelButton()
    {
        OnButtonPush(
            () =>
            {
                Close();
                ButtonLock = false;

                if (m_PushCancelButtonAction != null) { m_PushCancelButtonAction(); }
            }
        );
    }

    private void OnPushNameAlertOKButton() {
        NGUITools.SetActive( m_NameAlert, false );
		ButtonLock = false;
    }

	public void SetActionPushOKButton(System.Action action) { m_PushOKButtonAction = action; }

	public void SetActionPushCancelButton(System.Action action) { m_PushCancelButtonAction = action; }

	/// <summary>
	/// ユーザー登録画面でのプライバシーポリシーボタン
	/// </summary>
	private void OnPushPrivacyPlicy() {
		// When offline, only a native message box is shown and OnButtonPush is never reached.
		if( !Native.IsConnectedNetwork() ) {
			Native.ShowMessage(
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
				App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION )
			);
			return;
		}

		OnButtonPush(
			() => {
				App.UI.Menu.DestroyWebView();
				App.UI.PrivacyPolicy.Open();
				// The close event is bound by method name, so renaming OnCloseWevbiewPrivacyPlicy
				// would break closing without a compile error.
				App.UI.PrivacyPolicy.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiewPrivacyPlicy" );
			}
		);
	}

	/// <summary>
	/// プライバシーポリシー閉じるボタン
	/// </summary>
	private void OnCloseWevbiewPrivacyPlicy() {
		App.UI.PrivacyPolicy.Close();
		App.UI.Menu.CreateHeaderWebView();
		ButtonLock = false;
	}
}

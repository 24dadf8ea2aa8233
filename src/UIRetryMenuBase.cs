/*
 * Base for menus that send the player back to the title, to stage select, or into a retry.
 * Subclasses bind child buttons to their own methods by name through AttachEventToButtonMessage.
 * The three virtual handlers share one pattern: notify the game controller, fade out, send a
 * completion message, start the fade-in, close the menu and release ButtonLock.
 */
using UnityEngine;

/// <summary>
/// リトライやタイトル、ステージセレクトに戻ったりを行う機能を持つ基底クラス
/// </summary>
public class UIRetryMenuBase : UIController
{
	/// <summary>
	/// ボタン情報に使用する構造体
	/// </summary>
	protected struct ButtonCallbackInfo {
		/// <summary>
		/// Pairs a child path, relative to the menu's transform, with the name of the method to
		/// call on click.
		/// </summary>
		private string	m_ObjectName;
		private string	m_FunctionName;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="obj_name">オブジェクト名</param>
		/// <param name="func_name">ファンクション名</param>
		public ButtonCallbackInfo( string obj_name, string func_name ) {
			m_ObjectName 	= obj_name;
			m_FunctionName	= func_name;
		}
		/// <summary>
		/// オブジェクト名取得
		/// </summary>
		public string Object_Name {
			get { return m_ObjectName; }
		}
		/// <summary>
		/// ファンクション名取得
		/// </summary>
		public string Function_Name {
			get { return m_FunctionName; }
		}
	}

	/// <summary>
	/// ファンクションのイベントアタッチ
	/// </summary>
	/// <param name="info">ボタン情報</param>
	protected void AttachEventToButtonMessage( ref ButtonCallbackInfo info ) {
		AttachEventToButtonMessage( info.Object_Name, info.Function_Name );
	}
	/// <summary>
	/// ファンクションのイベントアタッチ
	/// </summary>
	/// <param name="button_name">ボタン名</param>
	/// <param name="event_func_name">イベント時に使用する関数名</param>
	protected void AttachEventToButtonMessage( string button_name, string event_func_name ) {
		Transform trans = this.transform;
		// button_name may be a slash-separated path such as Panel Star/Button Retry Icon, searched
		// under this transform.
		Transform button_trans = trans.FindChild( button_name );
		if( button_trans == null ) {
			return;
		}

		UIButtonMessage button = button_trans.gameObject.GetComponent<UIButtonMessage>();
		if( button == null ) {
			return;
		}

		// UIButtonMessage sends functionName to target, so the named method must exist on a
		// component of this GameObject.
		button.target     = this.gameObject;
		button.functionName   = event_func_name;
	}

	/// <summary>
	/// リターンタイトルボタン押下時に行われる処理
	/// </summary>
    protected virtual void OnPushReturnTitle()
    {
        OnButtonPush(
            () =>
            {
				App.GameControl.SendMessage( "OnRequestTitleFadeStart" );
                App.UI.FadeOut(() =>
                {
					App.GameControl.SendMessage( "OnCompleteTitleFadeOut" );
                    // Only the title flow switches the application state, and it does so while the
                    // screen is faded out.
                    App.State.Change(ApplicationManager.STATE.MENU);
                    App.UI.FadeIn(null);

                    // Close and the unlock run right after the fade-in is started, not after it
                    // finishes.
                    Close();
                    ButtonLock = false;
                });
            }
        );
    }

	/// <summary>
	/// ステージセレクトボタン押下時に行われる処理
	/// </summary>
    protected virtual void OnPushStageSelect()
    {
        OnButtonPush(
            () =>
            {
				App.GameControl.SendMessage( "OnRequestStageSelectFadeStart" );
                App.UI.FadeOut(() =>
                {
					App.GameControl.SendMessage( "OnCompleteStageSelectFadeOut" );
                    App.UI.FadeIn(null);

                    Close();
                    ButtonLock = false;
                });
            }
        );
    }

	/// <summary>
	/// リトライ押下時に行われる処理
	/// </summary>
    protected virtual void OnPushRetry()
    {
        OnButtonPush(
            () =>
            {
				App.GameControl.SendMessage( "OnRequestRetryFadeStart" );
                App.UI.FadeOut(() =>
                {
					App.GameControl.SendMessage( "OnCompleteRetryFadeOut" );
                    App.UI.FadeIn(
						() => {
							// Only retry passes a fade-in completion callback, which notifies the
							// game controller once the fade-in has finished.
							App.GameControl.SendMessage( "OnCompleteRetryFadeIn" );
						}
					);

                    Close();
                    ButtonLock = false;
                });
            }
        );
    }
}

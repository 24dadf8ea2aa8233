/// <summary>
/// Title menu: start, share and the header web view.
/// </summary>
public class UIMenu : UIController
{
	private void OnPushStart()
	{
		OnButtonPush(() => {
			App.GameControl.SendMessage("OnRequestGameStartFadeStart");
			App.UI.FadeOut(() => {
				App.GameControl.SendMessage("OnCompleteGameStartFadeOut");
				App.State.Change(ApplicationManager.STATE.GAME);
				App.UI.FadeIn(() => {
					App.GameControl.SendMessage("OnCompleteGameStartFadeIn");
				});
				ButtonLock = false;
			});
		});
	}

	private void OnPushSNS()
	{
		App.UI.SNSMenu.ResultMode = false;
		App.UI.SNSMenu.Open();
	}

	/// <summary>Shows the header web view.</summary>
	public void CreateHeaderWebView() { Native.createHeaderWebView(); }

	/// <summary>Removes the header web view.</summary>
	public void DestroyWebView() { Native.destroyHeaderWebView(); }
}

/// <summary>
/// Pause menu; resuming tells the game controller.
/// </summary>
public class UIPauseMenu : UIController
{
	private void OnPushResume()
	{
		OnButtonPush(() => {
			Close();
			ButtonLock = false;
			App.GameControl.SendMessage("OnRequestClosePauseMenu");
		});
	}
}

/// <summary>
/// Google+ share panel.
/// </summary>
public class UIGooglePlus : UIController
{
	/// <summary>Shares the result when set, else the game.</summary>
	public bool ResultMode { get; set; }

	/// <summary>Builds the message and posts it.</summary>
	public void OnPushShare()
	{
		App.GameControl.SendMessage(ResultMode ? "OnRequestCreateResultGooglePlusMessage" : "OnRequestCreateGooglePlusMessage");
		Native.postGooglePlus(App.GameControl.GooglePlusMessage);
		if (gameObject.activeSelf) Close();
	}

	private void OnPushClose()
	{
		Close();
	}
}

using UnityEngine;

/// <summary>
/// Privacy policy page in a web view.
/// </summary>
public class UIPrivacyPolicy : UIController
{
	[SerializeField] private string m_Url = "https://privacy.example/";
	[SerializeField] private UIButtonMessage m_CloseButton = null;

	/// <summary>Shows the panel and opens the page.</summary>
	public override void Open()
	{
		base.Open();
		Native.openWebView(m_Url);
	}

	/// <summary>Closes the page and hides the panel.</summary>
	public override void Close()
	{
		Native.closeWebView();
		base.Close();
	}

	/// <summary>Sets who the close button calls.</summary>
	public void SetCloseButtonEvent(GameObject target, string functionName)
	{
		m_CloseButton.target = target;
		m_CloseButton.functionName = functionName;
	}
}

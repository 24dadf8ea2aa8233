using UnityEngine;

/// <summary>
/// In-game HUD: distance, tutorial sprite and pause button.
/// </summary>
public class UIGame : UIController
{
	[SerializeField] private UILabel m_DistanceLabel = null;
	[SerializeField] private UISprite m_TutorialSprite = null;

	/// <summary>Shows the distance in meters.</summary>
	public void SetDistance(float distance)
	{
		m_DistanceLabel.text = distance.ToString("0.0") + " m";
	}

	/// <summary>Shows or hides the tutorial sprite, lit or dark.</summary>
	public void SetTutorialSprite(bool shown, bool lit)
	{
		m_TutorialSprite.gameObject.SetActive(shown);
		m_TutorialSprite.enabled = lit;
	}

	private void OnPushPause()
	{
		((GameController)App.GameControl).OnPushGamePause();
	}
}

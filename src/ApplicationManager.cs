using UnityEngine;

/// <summary>
/// Start of the program: joins App's parts and switches between menu and game.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
	/// <summary>Application states.</summary>
	public enum STATE { MENU, GAME }

	private void Awake()
	{
		App.State	= this;
		App.UI		= (UIManager)FindObjectOfType(typeof(UIManager));
		App.Sound	= (SoundManager)FindObjectOfType(typeof(SoundManager));
		App.Ranking	= new RankingController();
	}

	private void Start()
	{
		Change(STATE.MENU);
	}

	/// <summary>Shows the panels of the given state.</summary>
	public void Change(STATE state)
	{
		if (state == STATE.MENU)
		{
			App.UI.Game.Close();
			App.UI.Menu.Open();
		}
		else
		{
			App.UI.Menu.Close();
			App.UI.Game.Open();
		}
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the UI panels, the message texts, the fade curtain and the result screen.
/// </summary>
public class UIManager : MonoBehaviour
{
	private const float FADE_TIME = 0.5f;	// curtain time in seconds

	[SerializeField] private UIGame				m_Game = null;
	[SerializeField] private UIPauseMenu		m_PauseMenu = null;
	[SerializeField] private UISNS				m_SNSMenu = null;
	[SerializeField] private UIRegisterRanking	m_RegisterRanking = null;
	[SerializeField] private UIGooglePlus		m_GooglePlus = null;
	[SerializeField] private UIMenu				m_Menu = null;
	[SerializeField] private UIPrivacyPolicy	m_PrivacyPolicy = null;
	[SerializeField] private UIResultClear		m_ResultPrefab = null;
	[SerializeField] private UITexture			m_Fade = null;

	private float m_FadeAlpha;
	private Dictionary<string, string> m_Messages = new Dictionary<string, string>();

	/// <summary>In-game HUD.</summary>
	public UIGame Game { get { return m_Game; } }
	/// <summary>Pause menu.</summary>
	public UIPauseMenu PauseMenu { get { return m_PauseMenu; } }
	/// <summary>Share menu.</summary>
	public UISNS SNSMenu { get { return m_SNSMenu; } }
	/// <summary>Ranking name entry.</summary>
	public UIRegisterRanking RegisterRanking { get { return m_RegisterRanking; } }
	/// <summary>Google+ share panel.</summary>
	public UIGooglePlus GooglePlus { get { return m_GooglePlus; } }
	/// <summary>Title menu.</summary>
	public UIMenu Menu { get { return m_Menu; } }
	/// <summary>Privacy policy page.</summary>
	public UIPrivacyPolicy PrivacyPolicy { get { return m_PrivacyPolicy; } }

	private void Awake()
	{
		// One KEY=text per line; "\n" in a text stands for a line feed
		TextAsset asset = Resources.Load("Message") as TextAsset;
		foreach (string line in asset.text.Split('\n'))
		{
			int i = line.IndexOf('=');
			if (i > 0) m_Messages[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r').Replace("\\n", "\n");
		}
	}

	/// <summary>Text of a game message.</summary>
	public string GetGameMessage(Message.Game_msg msg) { return m_Messages[msg.ToString()]; }

	/// <summary>Text of a common message.</summary>
	public string GetCommonMessage(Message.Common_msg msg) { return m_Messages[msg.ToString()]; }

	/// <summary>Opens a fresh result screen with the score and rank.</summary>
	public void CreateResult(string score, string rank, bool isHighScore)
	{
		UIResultClear result = (UIResultClear)Instantiate(m_ResultPrefab);
		result.transform.parent = transform;
		result.Open();
		result.SetScoreAndRank(score, rank, isHighScore);
	}

	/// <summary>Closes the curtain, then runs the action (null allowed).</summary>
	public void FadeOut(System.Action action) { StartCoroutine(Fade(1f, action)); }

	/// <summary>Opens the curtain, then runs the action (null allowed).</summary>
	public void FadeIn(System.Action action) { StartCoroutine(Fade(0f, action)); }

	private IEnumerator Fade(float to, System.Action action)
	{
		// From the curtain's current alpha
		float from = m_FadeAlpha;
		for (float t = 0f; t < FADE_TIME; t += Time.deltaTime)
		{
			DispFade(Mathf.Lerp(from, to, t / FADE_TIME));
			yield return null;
		}
		DispFade(to);
		if (action != null) action();
	}

	/// <summary>Sets the curtain to the alpha at once; hidden at 0.</summary>
	public void DispFade(float alpha)
	{
		m_FadeAlpha = alpha;
		m_Fade.gameObject.SetActive(alpha > 0f);
	}

	/// <summary>Posts the message to Twitter.</summary>
	public void PostTwitter(string message, Texture2D image) { Native.postTwitter(message); }

	/// <summary>Posts the message to LINE.</summary>
	public void PostLine(string message, Texture2D image) { Native.postLine(message); }
}

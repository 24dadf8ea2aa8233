// Replacement for the NGUI add-on: tweens played over time in Update.
using UnityEngine;

/// <summary>Base of the tweens; disabling it freezes the tween.</summary>
public abstract class UITweener : MonoBehaviour
{
}

/// <summary>Scales the object's transform from one scale to another.</summary>
public class TweenScale : UITweener
{
	/// <summary>Length of the tween in seconds.</summary>
	public float duration = 1f;
	/// <summary>Scale at the start.</summary>
	public Vector3 from = Vector3.one;
	/// <summary>Scale at the end.</summary>
	public Vector3 to = Vector3.one;

	private float m_Time;
	private bool m_Forward;
	private bool m_Playing;

	/// <summary>Plays the tween once, from start to end or back.</summary>
	public void Play (bool forward)
	{
		m_Forward = forward;
		m_Time = 0f;
		m_Playing = true;
	}

	void Update ()
	{
		if (!m_Playing) return;
		m_Time += Time.deltaTime;
		float f = (duration > 0f) ? Mathf.Min(m_Time / duration, 1f) : 1f;
		transform.localScale = m_Forward ? Vector3.Lerp(from, to, f) : Vector3.Lerp(to, from, f);
		m_Playing = f < 1f;
	}
}

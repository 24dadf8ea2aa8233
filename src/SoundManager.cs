using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays music and sound effects by clip name.
/// </summary>
public class SoundManager : MonoBehaviour
{
	[SerializeField] private AudioClip[] m_Clips = null;

	private AudioSource m_SE;
	private Dictionary<string, AudioSource> m_BGM = new Dictionary<string, AudioSource>();

	private void Awake()
	{
		m_SE = gameObject.AddComponent<AudioSource>();
	}

	private AudioClip FindClip(string name)
	{
		foreach (AudioClip clip in m_Clips)
			if (clip.name == name) return clip;
		return null;
	}

	// One looping source per music name
	private AudioSource GetBGM(string name)
	{
		AudioSource source;
		if (!m_BGM.TryGetValue(name, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = FindClip(name);
			source.loop = true;
			m_BGM[name] = source;
		}
		return source;
	}

	/// <summary>Starts the music.</summary>
	public void PlayBGM(string name) { GetBGM(name).Play(); }

	/// <summary>Stops the music.</summary>
	public void StopBGM(string name) { GetBGM(name).Stop(); }

	/// <summary>Sets the music's pitch.</summary>
	public void SetPitch(string name, float pitch) { GetBGM(name).pitch = pitch; }

	/// <summary>Plays a sound effect once.</summary>
	public void PlaySE(string name) { m_SE.PlayOneShot(FindClip(name)); }
}

// Replacement for the iTween add-on: scale tweens only.
using System.Collections;
using UnityEngine;

/// <summary>A tween added to its target; it removes itself when done.</summary>
public class iTween : MonoBehaviour
{
	private Vector3 m_From;
	private Vector3 m_To;
	private float m_Time;
	private float m_Elapsed;
	private string m_OnComplete;
	private GameObject m_OnCompleteTarget;

	/// <summary>A table of key/value pairs.</summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Scales the target's local x and y over time, then sends oncomplete.</summary>
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		Vector3 s = target.transform.localScale;
		t.m_From = s;
		t.m_To = new Vector3((float)args["x"], (float)args["y"], s.z);
		t.m_Time = (float)args["time"];
		t.m_OnComplete = args["oncomplete"] as string;
		t.m_OnCompleteTarget = (args["oncompletetarget"] as GameObject) ?? target;
	}

	void Update ()
	{
		m_Elapsed += Time.deltaTime;
		float f = Mathf.Min(m_Elapsed / m_Time, 1f);
		transform.localScale = Vector3.Lerp(m_From, m_To, f);
		if (f < 1f) return;
		if (m_OnComplete != null) m_OnCompleteTarget.SendMessage(m_OnComplete);
		Destroy(this);
	}
}

/*
 * Shows 1 / Time.smoothDeltaTime with one decimal in a top-left box.
 */
using UnityEngine;

public class DrawFPS : MonoBehaviour
{
	private float fps;
	
	void OnGUI()
	{
		fps = 1 / Time.smoothDeltaTime;
		GUI.Box(new Rect(0, 0, 100, 25), fps.ToString("0.0FPS"));
	}
}

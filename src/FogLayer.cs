/*
 * Turns fog on only while this camera renders, and off afterward.
 */
using UnityEngine;

public class FogLayer : MonoBehaviour {
	void OnPreRender()
	{
		RenderSettings.fog = true;
	}
	
	void OnPostRender()
	{
		RenderSettings.fog = false;
	}
}

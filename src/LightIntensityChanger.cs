/*
 * Swaps targetLight's intensity only while this camera renders, so other cameras see the light's
 * normal value.
 */
using UnityEngine;

public class LightIntensityChanger : MonoBehaviour
{
	[SerializeField]
	Light targetLight;

	[SerializeField]
	float intensity;

	void OnPreRender()
	{
		// The value is saved each frame just before the override, so changes made elsewhere
		// between frames survive.
		backupIntensity = targetLight.intensity;
		targetLight.intensity = intensity;
	}
	
	void OnPostRender()
	{
		targetLight.intensity = backupIntensity;
	}

	float backupIntensity;
}

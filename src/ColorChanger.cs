/*
 * Cycles the sky, light, fog, far-camera background and wave colors through day, evening and night
 * as the GameController's distance grows. Update compares a distance copied from the controller
 * against a threshold that advances by 50 each time it is passed, and starts a Change coroutine
 * that fades every target from the current phase's colors to the next phase's. ResetChanger stops
 * any running fade and restores the day colors and the first threshold.
 */
using UnityEngine;
using System.Collections;

public class ColorChanger : MonoBehaviour
{
	// 切り替わりインターバル
	private const float interval = 50;
	
	// 昼の Sky / Light / Fog / Background の色
	[SerializeField] private Color daySkyColor;
	[SerializeField] private Color dayLightColor;
	[SerializeField] private Color dayFogColor;
	[SerializeField] private Color dayBackgroundColor;
	
	// 夕方
	[SerializeField] private Color eveningSkyColor;
	[SerializeField] private Color eveningLightColor;
	[SerializeField] private Color eveningFogColor;
	[SerializeField] private Color eveningBackgroundColor;
	
	// 夜
	[SerializeField] private Color nightSkyColor;
	[SerializeField] private Color nightLightColor;
	[SerializeField] private Color nightFogColor;
	[SerializeField] private Color nightBackgroundColor;

	// 対象オブジェクト
	[SerializeField] private GameObject skyObject;
	[SerializeField] private Light light;
	[SerializeField] private Camera farCamera;
	[SerializeField] private GameObject wave;
	
	// 状態
	private enum Type
	{
		Day,
		Evening,
		Night
	}
	
	// 距離
	private float distance;
	/// <summary>
	/// First threshold; with interval 50 the changes begin past 50, 100 and 150, giving evening,
	/// night and then day again.
	/// </summary>
	private float nextDistance = interval;
	
	// 次の状態
	private Type nextType = Type.Evening;
	
	// GameController
	private GameController gameController;
	
	//----------------------------------------------------------
	// Start
	//----------------------------------------------------------
	void Start()
	{
		gameController = (GameController)FindObjectOfType(typeof(GameController));
		
		skyObject.renderer.material.color = daySkyColor;
		light.color = dayLightColor;
		RenderSettings.fogColor = dayFogColor;
		farCamera.backgroundColor = dayBackgroundColor;
		// The wave material shares the background color, both here and in every fade.
		wave.renderer.material.color = dayBackgroundColor;
	}

	//----------------------------------------------------------
	// ResetChanger
	//----------------------------------------------------------
	public void ResetChanger()
	{
		distance = 0;
		nextDistance = interval;
		// Stopping coroutines first keeps a fade already in progress from overwriting the day
		// colors set below on its next frame.
		StopAllCoroutines();
		
		skyObject.renderer.material.color = daySkyColor;
		light.color = dayLightColor;
		RenderSettings.fogColor = dayFogColor;
		farCamera.backgroundColor = dayBackgroundColor;
		wave.renderer.material.color = dayBackgroundColor;
		
		nextType = Type.Evening;
	}
	
	//----------------------------------------------------------
	// Update
	//----------------------------------------------------------
	void Update()
	{
		// distance holds the value copied at the end of the previous frame, so a change starts one
		// frame after the controller's distance crosses the threshold.
		if (distance > nextDistance)
		{
			switch (nextType)
			{
				case Type.Day:
					StartCoroutine(
						Change(
							nightSkyColor, nightLightColor, nightFogColor, nightBackgroundColor,
							daySkyColor, dayLightColor, dayFogColor, dayBackgroundColor
							));
					nextType = Type.Evening;
					break;

				case Type.Evening:
					StartCoroutine(
						Change(
							daySkyColor, dayLightColor, dayFogColor, dayBackgroundColor,
							eveningSkyColor, eveningLightColor, eveningFogColor, eveningBackgroundColor
							));
					nextType = Type.Night;
					break;
					
				case Type.Night:
					StartCoroutine(
						Change(
							eveningSkyColor, eveningLightColor, eveningFogColor, eveningBackgroundColor,
							nightSkyColor, nightLightColor, nightFogColor, nightBackgroundColor
							));
					nextType = Type.Day;
					break;
			}
			
			// Only one threshold is passed per frame; a jump across several intervals starts one
			// change per frame until nextDistance catches up.
			nextDistance += interval;
		}
		
		distance = gameController.distance;
	}
	
	private IEnumerator Change(
		Color fromSkyColor, Color fromLightColor, Color fromFogColor, Color fromBackgroundColor,
		Color toSkyColor, Color toLightColor, Color toFogColor, Color toBackgroundColor)
	{
		float t = 0;
		// t grows by Time.deltaTime after each frame, so a fade lasts about one second; colors are
		// written before t advances, so the first frame shows the from colors exactly.
		while (t < 1f)
		{
			skyObject.renderer.material.color = ColorLerp(fromSkyColor, toSkyColor, t);
			light.color = ColorLerp(fromLightColor, toLightColor, t);
			RenderSettings.fogColor = ColorLerp(fromFogColor, toFogColor, t);
			farCamera.backgroundColor = ColorLerp(fromBackgroundColor, toBackgroundColor, t);
			wave.renderer.material.color = ColorLerp(fromBackgroundColor, toBackgroundColor, t);
			
			yield return null;
			
			t += Time.deltaTime;
		}
		
		// The loop exits with the last written colors taken at a t just under 1, so the target
		// colors are set exactly here.
		skyObject.renderer.material.color = toSkyColor;
		light.color = toLightColor;
		RenderSettings.fogColor = toFogColor;
		farCamera.backgroundColor = toBackgroundColor;
		wave.renderer.material.color = toBackgroundColor;
	}
	
	/// <summary>
	/// Unclamped component-wise interpolation, alpha included; r going from 0.2 to 0.6 at t = 0.25
	/// gives 0.2 + 0.4 * 0.25 = 0.3.
	/// </summary>
	private Color ColorLerp(Color from, Color to, float t)
	{
		float r = from.r + (to.r - from.r) * t;
		float g = from.g + (to.g - from.g) * t;
		float b = from.b + (to.b - from.b) * t;
		float a = from.a + (to.a - from.a) * t;
		
		return new Color(r, g, b, a);
	}
}

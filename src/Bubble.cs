/*
 * Each LateUpdate while unpaused, shifts the bubble left by the game's scroll speed and up by 0.75
 * units per second, and destroys it once x passes -5 or y passes 0.9.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
	private GameController gameController;
	
	//----------------------------------------------------------
	// Start
	//----------------------------------------------------------
	void Start()
	{
		// ゲームコントローラー
		gameController = (GameController)FindObjectOfType(typeof(GameController));
	}
	
	//----------------------------------------------------------
	// LateUpdate
	//----------------------------------------------------------
	void LateUpdate()
	{
		if (gameController.paused) return;

		Vector3 position = transform.position;
		
		// At scroll speed 1.4, one second moves it 1.4 left and 0.75 up.
		position.x -= gameController.scrollSpeed * Time.deltaTime;
		position.y += 0.75f * Time.deltaTime;
		transform.position = position;
		
		// 画面外に出たら消す
		if (position.x < -5f || position.y > 0.9f)
			Destroy(gameObject);
	}
}

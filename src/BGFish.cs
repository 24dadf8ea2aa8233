/*
 * Moves the object right at 2 units per second while the game is not paused, with its mesh turned
 * 180 degrees about the y axis to face that way.
 */
using UnityEngine;

public class BGFish : MonoBehaviour
{
	[SerializeField] private GameObject mesh;
	
	private GameController gameController;
	
	private bool goRight;
	
	private float speed;

	//----------------------------------------------------------
	// Start
	//----------------------------------------------------------
	void Start()
	{
		goRight = true;
		if (goRight)
		{
			mesh.transform.localRotation = Quaternion.Euler(0, 180, 0);
		}
		
		// ゲームコントローラー
		gameController = (GameController)FindObjectOfType(typeof(GameController));
	}
		
	//----------------------------------------------------------
	// Update
	//----------------------------------------------------------
	void Update()
	{
		// The pause flag comes from the GameController found in Start, so the fish holds its place
		// for the whole pause.
		if (gameController.paused) return;
		
		if (goRight)
		{
			Vector3 position = transform.position;
			position.x += 2f * Time.deltaTime;
			transform.position = position;
		}
			
	}
}

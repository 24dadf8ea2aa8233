/*
 * Runs three endless coroutines from Start, one each for front coral, coral and fish. Each waits
 * on Utility.WaitForDistance for its current gap, spawns its prefab at a fixed or randomized spot,
 * then draws a new random gap.
 */
using UnityEngine;
using System.Collections;

public class BackgroundObjectSpawner : MonoBehaviour
{
	[SerializeField] private GameObject coralPrefab;
	[SerializeField] private GameObject frontCoralPrefab;
	[SerializeField] private BackgroundObject fishPrefab;
	
	void Start()
	{
		StartCoroutine(FrontCoralSpawner());
		StartCoroutine(CoralSpawner());
		StartCoroutine(FishSpawner());
	}
	
	private IEnumerator FrontCoralSpawner()
	{
		float between = 1f;
		
		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between, delegate(float diff) { ; }));
			
			GameObject go = (GameObject)Instantiate(frontCoralPrefab);
			
			go.transform.position = new Vector3(2f, -0.2f, -2.3f);
			between = Random.Range(8f, 12f);
		}
	}
	
	private IEnumerator CoralSpawner()
	{
		float between = 1f;
		
		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between, delegate(float diff) { ; }));
			
			GameObject go = (GameObject)Instantiate(coralPrefab);
			
			// r lies between 0.4 and 2.4 and sets both x = 5 + r and depth z = r, so deeper coral
			// also starts farther right; r = 1 gives (6, -0.1, 1).
			float r = Random.Range(0f, 2f) + 0.4f;
			go.transform.position = new Vector3(5f + r, -0.1f, r);
			between = Random.Range(2f, 4f);
		}
	}
	
	private IEnumerator FishSpawner()
	{
		float between = 8f;
		
		while (true)
		{
			yield return StartCoroutine(Utility.WaitForDistance(between, delegate(float diff) { ; }));
			
			BackgroundObject go = (BackgroundObject)Instantiate(fishPrefab);
			
			float r = Random.Range(0.5f, 2f) + 0.4f;
			// The height range grows with depth: r = 1 lets y reach 0.5 * 2 = 1.0, while r = 0.9
			// caps it at 0.95.
			go.transform.position = new Vector3(5f + r, Random.Range(-0.3f, 0.5f * (r+1)), r);
			go.SetSpeed(Random.Range(1.8f, 2.5f));
			between = Random.Range(5f, 9f);
		}
	}
}

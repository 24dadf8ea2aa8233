using UnityEngine;

public class Coral : MonoBehaviour
{
	[SerializeField] private GameObject mesh;
	
	void Start()
	{
		// Integer Random.Range excludes the max, so width and height are each 1 or 2.
		float width = Random.Range(1,3);
		float height = Random.Range(1,3);
		float scaleX = 0.025f*width;
		float scaleY = 0.025f*height;
		// Short coral (height equal to 1) is lowered by 0.2 to keep its base on the seabed.
		float offsetY = (height <= 1) ? -0.2f : 0f;
		
		mesh.transform.localPosition = new Vector3(0, offsetY, 1f);
		mesh.transform.localScale = new Vector3(scaleX, scaleY, 0.05f); 
	}
}

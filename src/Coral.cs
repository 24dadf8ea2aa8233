using UnityEngine;

public class Coral : MonoBehaviour
{
	[SerializeField] private GameObject mesh;
	
	void Start()
	{
		// Integer Random.Range excludes the max, so a and b are each 1 or 2.
		float a = Random.Range(1,3);
		float b = Random.Range(1,3);
		float c = 0.025f*a;
		float d = 0.025f*b;
		// Short coral (b equal to 1) is lowered by 0.2 to keep its base on the seabed.
		float e = (b <= 1) ? -0.2f : 0f;
		
		mesh.transform.localPosition = new Vector3(0, e, 1f);
		mesh.transform.localScale = new Vector3(c, d, 0.05f); 
	}
}

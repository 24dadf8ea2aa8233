using UnityEngine;

// wall 클래스들을 이용하여 장애물을 어떻게 표시할 것인지 결정하는 클래스.
// wall의 높이를 조작해서 위치를 이동시킨다.
public class WallSet : MonoBehaviour
{
	[SerializeField]
	private Wall topWall;
	[SerializeField]
	private Wall bottomWall;
	/// <summary>
	/// Height is only stored here and takes effect at the next SetPosition.
	/// </summary>
	private float height;

	private void Awake ()
	{
	}

	public void SetPosition (float x)
	{
		transform.localPosition = new Vector3 (x, height, 0);
	}

	public void SetWidth (float width)
	{
		// The walls sit half the width above and below centre, and their coral is rolled again.
		topWall.gameObject.transform.localPosition = new Vector3 (0, width / 2, 0);
		topWall.RandomCoral ();
		bottomWall.gameObject.transform.localPosition = new Vector3 (0, -width / 2, 0);
		bottomWall.RandomCoral ();
	
	}

	public void SetHeight (float height)
	{
		this.height = height;
	}
}

using UnityEngine;
using System.Collections.Generic;

// wallSet 프리팹을 생성하는 Manager 
public class TrailManager : MonoBehaviour
{
	[SerializeField]
	private GameObject wallPrefab;
	[SerializeField]
	private float perlinY = 0; // 펄린 XY -> 펄린 Y 이미 생성된 펄린맵의 특정 Y 라인을 불러옴 
	private float progress; // 월셋이 생성될 시간 
	private int wallCount = 64; // 플레이 도중 월셋 갯수 64개가 넘어가는 클수있으니 넉넉히 
	private float wallSize = 0.1f; // 월셋이당 가로 사이즈 
	private LinkedList<GameObject> walls = new LinkedList<GameObject> ();
	private float leftPadding; // true 좌측 월셋의 시작점 카메라 기준 좌측 끝에서 밖으로 얼마나 이동해야 하는지 
	private float count; // 조각의 시작점과 도착점 기준 거리 
	private float widthCounter;
	private float heightCounter;
	private GameController gameController;
	private LinkedListNode<GameObject> firstNode;

	private void Start ()
	{
		gameController = (GameController)FindObjectOfType (typeof(GameController));
		// orthographicSize is half the view height, so leftPadding is half the visible width in
		// world units.
		float pixelToUnit = Camera.main.orthographicSize / Screen.height;
		leftPadding = Screen.width * pixelToUnit;
		// The pool is fixed at 64 segments and used as a ring; nothing is added after Start.
		for (int i = 0; i < wallCount; i++) {
			GameObject wall = (GameObject)Instantiate (wallPrefab);
			walls.AddLast (wall);
			wall.transform.parent = transform;
			wall.transform.localPosition = new Vector3 (0, GetHeight (), 0);
		}
		firstNode = walls.First;
	}

	private void Update ()
	{
		count += Time.deltaTime * gameController.scrollSpeed * 4; // 월셋의 사이즈가 0.1 이하이므로 적게 움직이므로 
		LinkedListNode<GameObject> currNode = firstNode;
		for (int i = 0; i < wallCount; i++) {
			GameObject wall = currNode.Value;
			Vector3 p = wall.transform.localPosition;
			// X comes from each segment's place in the ring, so advancing firstNode moves every
			// segment back one slot.
			p.x = i * 0.198f - count * 0.2f - leftPadding;
			wall.transform.localPosition = p;
			currNode = GetNextNode (currNode);
		}

		// Once a full segment has scrolled by, the front segment gets a fresh height and becomes
		// the last one in ring order.
		if (count >= 1) {
			while (count > 1) {
				count -= 1;
			}
			LinkedListNode<GameObject> prevNode = firstNode;
			firstNode = GetNextNode (firstNode);
			prevNode.Value.transform.localPosition = new Vector3 (0, GetHeight (), 0);
		}
	}
		
	// 높이 생성을 위한 펄린 함수 
	private float GetHeight ()
	{
		heightCounter += 0.2f;
		// Noise times 10, floored, gives a whole step: noise 0.37 becomes 3, height 0.4; a 0.2
		// advance per segment keeps neighbours close.
		float height = Mathf.Floor (Mathf.PerlinNoise (heightCounter, perlinY) * 10);
		return 1f - height * 0.2f; //fn 을 이용해서 물결 처럼 돌출
	}

	private LinkedListNode<GameObject> GetNextNode (LinkedListNode<GameObject> node)
	{
		LinkedListNode<GameObject> nextNode = node.Next;
		// Wrapping to the head lets the list be walked as a ring.
		return nextNode == null ? walls.First : nextNode;
	}
}

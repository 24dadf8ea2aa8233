using UnityEngine;
using System;

// 벽을 생성해서 가지고 있는 클래스
// 애니메이션 처리 및 장애물 생성을 맡는다.
public class Wall : MonoBehaviour
{
	[SerializeField]
	private GameObject Coral;


	/// <summary>
	/// RandomCoral은 랜덤으로 산호를 표시하는 함수입니다..
	/// </summary>
	public void RandomCoral ()
	{
		// [설명] RandomCoral의 Math.Random로 10프로의 확률로 count를 생성하여 산호를 표시할 것을 결정한다.

		float count = UnityEngine.Random.Range (0.0f, 100f); // Random을 Unity and .NET설정 

		// Range over 0..100 makes this roughly a 10% chance; every call shows or hides the coral
		// again.
		if (count < 10) {

			Coral.SetActive (true);
		} else {

			Coral.SetActive (false);
		}
	}
}

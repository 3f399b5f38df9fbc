using UnityEngine;

//Quái đi 2 bước mỗi lượt, PlayerController tính các bước
public class MummyController : MonoBehaviour
{
	//Các bước từng lượt, mỗi lượt kết thúc bằng ','
	public string mummyMovingString = "";
	//Ô mà lượt này đưa quái tới
	public Vector3 pos;
	public Vector3 positionFirstStep;
	public Vector3 positionSecondStep;
	//Lượt bị giết, 0 khi còn sống
	public int checkDead;
	//Thử trục dọc trước (quái đỏ)
	public bool verticalFirst;

	private void Start()
	{
		pos = transform.position;
		positionFirstStep = pos;
		positionSecondStep = pos;
	}

	private void Update()
	{
		// Walks to the first step, then on to the second
		if (transform.position == positionFirstStep)
		{
			positionFirstStep = positionSecondStep;
		}
		transform.position = Vector3.MoveTowards(transform.position, positionFirstStep, Data.GetSpeed() * 2f * Time.deltaTime);
	}
}

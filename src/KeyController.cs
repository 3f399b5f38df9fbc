using UnityEngine;

public class KeyController : MonoBehaviour
{
	//Mỗi lượt "1," khi cửa đổi trạng thái, "0," khi không
	public string doorMoveString = "";

	// Switches every gate between closed (blocks like a wall) and open
	public void DoorEffect()
	{
		foreach (GameObject door in GameObject.FindGameObjectsWithTag("Door"))
		{
			door.GetComponent<BoxCollider2D>().enabled = !door.GetComponent<BoxCollider2D>().enabled;
			door.GetComponent<SpriteRenderer>().enabled = door.GetComponent<BoxCollider2D>().enabled;
		}
	}
}

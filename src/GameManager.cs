using UnityEngine;

public class GameManager : MonoBehaviour
{
	//Thế giới và màn đang chơi, đặt trước khi nạp scene 1
	public static int worldNumber;
	public static int mapNumber;
	//1 thắng, -1 thua, 0 đang chơi
	public static int winLose;
	//Người chơi đã ra khỏi cửa thoát
	public static bool escapeMummy;
	public static bool gameOver;
	//Số lượt đã đi
	public static int turn;
	//Đến lượt người chơi
	public static bool turnPlayer;
	//Số thứ tự màn trong mọi thế giới
	public static int mazeFunnel;
	//Mũi tên gợi ý
	public static GameObject hint;
	//Lời giải của màn
	public static string solution;

	//Mũi tên gợi ý trong scene
	public GameObject hintArrow;

	private void Awake()
	{
		Data.CoinCurrent();
		winLose = 0;
		escapeMummy = false;
		gameOver = false;
		turn = 0;
		turnPlayer = true;
		GetComponent<BoardManager>().SetupBoard();

		// The solution is the last line of the map file
		string[] mapRow = (Resources.Load(worldNumber + "-" + mapNumber) as TextAsset).text.Split('\n');
		solution = mapRow[mapRow.Length - 2];

		// The hidden arrow stands on the cell that the solution's first step leads to
		hint = hintArrow;
		hint.transform.position = GameObject.FindGameObjectWithTag("Player").transform.position + PlayerController.Direction(solution[0]);
		hint.SetActive(false);
	}
}

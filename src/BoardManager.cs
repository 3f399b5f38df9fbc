/*
 * Builds a puzzle board in the scene from a text map loaded from Resources, named after
 * GameManager's world and map numbers joined by a hyphen. SetupBoard splits the file into lines
 * and, by line count, into three groups of rows: vertical wall codes, horizontal wall codes and
 * cell codes, where each character stands for one grid slot. It then spawns walls, doors and the
 * exit, a checkerboard floor with the characters, traps and keys on it, and a ring of walls around
 * the cells. All of these are parented under one new Board object, which is finally shifted so the
 * cell grid sits centred on the origin.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Start and Update are empty, so nothing here builds the board until SetupBoard is called.
/// </summary>
public class BoardManager : MonoBehaviour
{
	//Giới hạn trục y khi đọc map
	public int maxY;
	//Giới hạn trục x khi đọc map
	public int maxX;

	//Tường
	public GameObject wall;
	//Ô đích
	public GameObject win;


	//ô đất
	public GameObject floor1;

	//ô đất
	public GameObject floor2;

	//Người chơi
	public GameObject player;

	//Quái 1
	public GameObject mummyWhite;

	//Quái 2
	public GameObject mummyRed;

	//Quái 3
	public GameObject scorpionYellow;

	//Quái 4
	public GameObject scorpionRed;

	//Bẫy
	public GameObject trap;

	//Chìa khoá
	public GameObject key;

	//Cửa
	public GameObject door;

	/// <summary>
	/// Parent of every spawned object; a new one is created on each SetupBoard call and moved at
	/// the end to centre the grid.
	/// </summary>
	private Transform board;


	/// <summary>
	/// Vertical wall code lines; a grid of n cell rows comes with n+1 of them, and row i lines up
	/// with cell row i.
	/// </summary>
	private List<string> listWallVertical = new List<string>();
	/// <summary>
	/// Horizontal wall code lines; n+2 for an n-row grid, and row i lies on the top edge of cell
	/// row i.
	/// </summary>
	private List<string> listWallHorizontal = new List<string>();

	/// <summary>
	/// Cell code lines, one per grid row; their count and the longest line set maxY and maxX for
	/// centring.
	/// </summary>
	private List<string> listCharacter = new List<string>();


	// Start is called before the first frame update
	private void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void SetupBoard()
	{
		// Progress is saved only when both numbers are nonzero, so world or map 0 still loads but
		// is not stored as the continue point.
		if (GameManager.worldNumber != 0 && GameManager.mapNumber != 0)
		{
			Data.SetContinueWorld(GameManager.worldNumber);
			Data.SetContinueMap(GameManager.mapNumber);
		}

		//lấy dữ liệu từ các file text
		TextAsset mapData = Resources.Load(GameManager.worldNumber + "-" + GameManager.mapNumber) as TextAsset;
		// The asset must exist, since a missing one leaves mapData null and reading text throws.
		// Splitting is on line feed only; 23, 29 or 35 lines give a 6, 8 or 10 row grid, and any
		// other count leaves all three lists empty so only the Board object is made.
		string[] mapRow = mapData.text.Split('\n');

		//Chuyển dữ liệu vào các list
		if (mapRow.Length == 23)
		{
			// For 23 lines: rows 0–6 are vertical walls, 7–14 horizontal walls, 15–20 cells; the
			// last two lines are not read.
			for (int i = 0; i < 7; i++)
			{
				listWallVertical.Add(mapRow[i]);
			}

			for (int i = 7; i < 15; i++)
			{
				listWallHorizontal.Add(mapRow[i]);
			}

			for (int i = 15; i < 21; i++)
			{
				listCharacter.Add(mapRow[i]);
			}
		}

		else if (mapRow.Length == 29)
		{
			for (int i = 0; i < 9; i++)
			{
				listWallVertical.Add(mapRow[i]);
			}

			for (int i = 9; i < 19; i++)
			{
				listWallHorizontal.Add(mapRow[i]);
			}

			for (int i = 19; i < 27; i++)
			{
				listCharacter.Add(mapRow[i]);
			}
		}
		else if (mapRow.Length == 35)
		{
			for (int i = 0; i < 11; i++)
			{
				listWallVertical.Add(mapRow[i]);
			}

			for (int i = 11; i < 23; i++)
			{
				listWallHorizontal.Add(mapRow[i]);
			}

			for (int i = 23; i < 33; i++)
			{
				listCharacter.Add(mapRow[i]);
			}
		}

		//Biến dùng để tính khoảng cách
		int exitColumn = 0;
		int exitRow = 0;
		int direction = 0;

		//Biến dùng để tinh toán ánh xạ
		maxY = listWallVertical.Count;
		maxX = 0;

		// Divides every y coordinate and the floor x coordinates; at 1 it changes nothing, while
		// other values would pull floors away from pieces whose x is not divided.
		float scale = 1f;

		//Tạo khung chứa tất cả map
		board = new GameObject("Board").transform;

		//Sinh tường
		for (int i = 0; i < listWallVertical.Count; i++)
		{
			string curRow = listWallVertical[i];
			maxX = Mathf.Max(curRow.Length, maxX);

			for (int j = 0; j < curRow.Length; j++)
			{
				GameObject instance = null;
				GameObject wallInstance = null;

				// '1' wall, '2' door, '3' exit; any other character leaves the slot open. Example:
				// in a 6-row grid, vertical row 0, column 2 lands at (1.5, 6.5), the left edge of
				// the cell centred at (2, 6.5).
				switch (curRow[j])
				{
					case '1':
						instance = wall;
						wallInstance = Instantiate(instance, new Vector3(j - 0.5f, (listWallVertical.Count - (i + 0.5f)) / scale, 0), Quaternion.identity);
						wallInstance.transform.SetParent(board);
						break;
					case '2':
						instance = door;
						wallInstance = Instantiate(instance, new Vector3(j - 0.5f, (listWallVertical.Count - (i + 0.5f)) / scale, 0), Quaternion.identity);
						wallInstance.transform.SetParent(board);
						break;
					case '3':
						instance = win;
						wallInstance = Instantiate(instance, new Vector3(j - 0.5f, (listWallVertical.Count - (i + 0.5f)) / scale, 0), Quaternion.identity);
						wallInstance.transform.SetParent(board);

						exitColumn = j;
						exitRow = i;
						direction = 2;

						break;
				}
			}
		}

		maxY = listWallHorizontal.Count;
		maxX = 0;

		//Sinh tường
		for (int i = 0; i < listWallHorizontal.Count; i++)
		{
			string curRow = listWallHorizontal[i];
			maxX = Mathf.Max(curRow.Length, maxX);

			for (int j = 0; j < curRow.Length; j++)
			{
				GameObject instance = null;
				GameObject wallInstance = null;

				switch (curRow[j])
				{
					case '1':
						instance = wall;
						// Horizontal pieces are turned 90 degrees around z and placed at (j, count
						// - i - 1). With 8 rows, row 0 gives y=7, the top edge of cell row 0,
						// whose centre is at 6.5.
						wallInstance = Instantiate(instance, new Vector3(j, (listWallHorizontal.Count - (i + 1)) / scale, 0), Quaternion.Euler(0, 0, 90));
						wallInstance.transform.SetParent(board);
						break;
					case '2':
						instance = door;
						wallInstance = Instantiate(instance, new Vector3(j, (listWallHorizontal.Count - (i + 1)) / scale, 0), Quaternion.Euler(0, 0, 90));
						wallInstance.transform.SetParent(board);
						break;
					case '3':
						instance = win;
						wallInstance = Instantiate(instance, new Vector3(j, (listWallHorizontal.Count - (i + 1)) / scale, 0), Quaternion.Euler(0, 0, 90));
						wallInstance.transform.SetParent(board);

						exitColumn = j;
						exitRow = i;
						direction = 1;

						break;
				}
			}
		}

		// maxX and maxY are reset before each group, so only the cell group's height and widest
		// row reach the centring step.
		maxY = listCharacter.Count;
		maxX = 0;

		//Sinh sàn và các ô vuông có gắn nhân vật
		for (int i = 0; i < listCharacter.Count; i++)
		{
			string curRow = listCharacter[i];
			maxX = Mathf.Max(curRow.Length, maxX);

			for (int j = 0; j < curRow.Length; j++)
			{
				GameObject instance = null;
				GameObject instance2 = null;

				// Floor type follows the parity of i+j, with floor1 on even sums, which gives a
				// checkerboard.
				if ((j + i) % 2 == 0)
				{
					instance = floor1;
					// A cell centre is (j, count - i + 0.5): in a 6-row grid, row 0 sits at y=6.5
					// and row 5 at y=1.5.
					instance2 = Instantiate(instance, new Vector3(j / scale, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
					instance2.transform.SetParent(board);
				}

				else
				{
					instance = floor2;
					instance2 = Instantiate(instance, new Vector3(j / scale, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
					instance2.transform.SetParent(board);
				}

				// Codes '1' to '7' place one object; 'a' to 'h' place two on the same cell, such
				// as a monster with a trap or key, the player with a key, or a key with a trap.
				// Other characters leave bare floor.
				switch (curRow[j])
				{
					case '1':
						instance = player;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '2':
						instance = mummyWhite;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '3':
						instance = mummyRed;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '4':
						instance = scorpionYellow;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '5':
						instance = scorpionRed;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '6':
						instance = trap;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case '7':
						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'a':
						instance = mummyWhite;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = trap;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'b':
						instance = mummyRed;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = trap;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'c':
						instance = scorpionYellow;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = trap;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'd':
						instance = player;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'e':
						instance = mummyWhite;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'f':
						instance = mummyRed;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'g':
						instance = scorpionYellow;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
					case 'h':
						instance = key;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);

						instance = trap;
						instance2 = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 0.5f)) / scale, 0), Quaternion.identity);
						instance2.transform.SetParent(board);
						break;
				}
			}
		}

		//Bao quanh bằng tường
		for (int i = 0; i < listCharacter.Count; i++)
		{
			string curRow = listCharacter[i];

			for (int j = 0; j < curRow.Length; j++)
			{
				GameObject instance = null;
				GameObject wallInstance = null;

				// The ring follows each cell row's own length, so rows of different length get a
				// ragged border, and a one-cell row gets only the left wall because of the
				// else-if.
				if (j == 0)
				{
					instance = wall;
					// (i + 0.5) - 1 equals i - 0.5, so side walls sit at the cell row centre, half
					// a unit outside the first or last column.
					wallInstance = Instantiate(instance, new Vector3(j - 0.5f, (listCharacter.Count - ((i + 0.5f) - 1f)) / scale, 0), Quaternion.identity);
					wallInstance.transform.SetParent(board);
				}
				else if (j == curRow.Length - 1)
				{
					instance = wall;
					wallInstance = Instantiate(instance, new Vector3(j + 0.5f, (listCharacter.Count - ((i + 0.5f) - 1f)) / scale, 0), Quaternion.identity);
					wallInstance.transform.SetParent(board);
				}

				// The top wall goes at y=count+1 above row 0 and the bottom wall at y=1 under the
				// last row; with a single row only the top is placed.
				if (i == 0)
				{
					instance = wall;
					wallInstance = Instantiate(instance, new Vector3(j, (listCharacter.Count - (i - 1)) / scale, 0), Quaternion.Euler(0, 0, 90));
					wallInstance.transform.SetParent(board);
				}
				else if (i == listCharacter.Count - 1)
				{
					instance = wall;
					wallInstance = Instantiate(instance, new Vector3(j, (listCharacter.Count - i) / scale, 0), Quaternion.Euler(0, 0, 90));
					wallInstance.transform.SetParent(board);
				}
			}
		}

		//Tính toán để căn giữa
		float ax = 0;

		//Chuyển vị trí khung chứa map
		if (maxX % 2 != 0)
		{
			ax = maxX / 2f;
		}
		else
		{
			ax = maxX / 2f;
		}
		// maxY / 2 is integer division. Example: a 6x6 grid gives ax=3 and offset (-2.5, -4),
		// moving cell centres from x 0..5, y 6.5..1.5 to x -2.5..2.5, y 2.5..-2.5, centred on the
		// origin.
		board.position = new Vector3(-(ax - 0.5f), -maxY / 2 - 1, 0);
	}
}

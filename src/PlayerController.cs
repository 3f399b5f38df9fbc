using UnityEngine;

//Người chơi: nhận phím, đi từng lượt rồi cho quái đuổi theo
public class PlayerController : MonoBehaviour
{
	//Các bước đã đi: U, D, L, R, W (đứng yên)
	public string playerMovingString = "";
	//Ô mà lượt này đưa người chơi tới
	public Vector3 pos;
	//Mũi tên gợi ý
	public GameObject hint;
	//Số bước mũi tên gợi ý đã đi
	public int countShowHint;

	GameObject[] enemys, walls, exits, traps, doors;
	GameObject key;
	bool moving, enemiesMoving;
	int gateSwitches;

	private void Start()
	{
		pos = transform.position;
		hint = GameManager.hint;
		enemys = GameObject.FindGameObjectsWithTag("Enemy");
		walls = GameObject.FindGameObjectsWithTag("Wall");
		exits = GameObject.FindGameObjectsWithTag("Exit");
		traps = GameObject.FindGameObjectsWithTag("Trap");
		doors = GameObject.FindGameObjectsWithTag("Door");
		key = GameObject.FindGameObjectWithTag("Key");
	}

	private void Update()
	{
		// The move is walked at the speed setting
		transform.position = Vector3.MoveTowards(transform.position, pos, Data.GetSpeed() * 2f * Time.deltaTime);
		if (transform.position != pos)
		{
			return;
		}
		if (moving)
		{
			moving = false;
			Arrive();
		}
		if (enemiesMoving)
		{
			foreach (GameObject enemy in enemys)
			{
				if (enemy.transform.position != Cell(enemy))
				{
					return;
				}
			}
			enemiesMoving = false;
			EndTurn();
		}
		if (!gameObject.activeSelf)
		{
			return;
		}
		// Every piece is at rest
		GameManager.turnPlayer = true;

		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			Move('U');
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			Move('D');
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			Move('L');
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			Move('R');
		}
	}

	//Đứng yên một lượt
	public void clickSpace()
	{
		Move('W');
	}

	// The step of a move or solution letter
	public static Vector3 Direction(char letter)
	{
		return letter == 'U' ? Vector3.up : letter == 'D' ? Vector3.down : letter == 'L' ? Vector3.left : letter == 'R' ? Vector3.right : Vector3.zero;
	}

	void Move(char letter)
	{
		if (!GameManager.turnPlayer || GameManager.gameOver || transform.position != pos)
		{
			return;
		}
		// Only the player passes an exit, although a border wall stands there too
		bool exit = At(exits, pos + Direction(letter) * 0.5f);
		if (!exit && Blocked(pos, Direction(letter)))
		{
			return;
		}
		GameManager.turnPlayer = false;
		GameManager.turn++;
		playerMovingString += letter;
		pos += Direction(letter);
		moving = true;
		if (exit)
		{
			GameManager.winLose = 1;
		}
	}

	// The player has walked its move: the enemies take theirs, unless it escaped or died
	void Arrive()
	{
		gateSwitches = 0;
		bool stand = GameManager.winLose == 1 || Dead();
		if (GameManager.winLose == 1)
		{
			GameManager.escapeMummy = true;
		}
		if (!stand)
		{
			Land(pos);
		}
		foreach (GameObject enemy in enemys)
		{
			MummyController mummy = enemy.GetComponent<MummyController>();
			ScorpionController scorpion = enemy.GetComponent<ScorpionController>();
			if (mummy != null)
			{
				mummy.positionFirstStep = mummy.pos;
				mummy.mummyMovingString += (stand ? "" : Chase(enemy, mummy.verticalFirst, 2, ref mummy.pos, ref mummy.positionFirstStep)) + ",";
				mummy.positionSecondStep = mummy.pos;
			}
			else
			{
				scorpion.positionFirstStep = scorpion.pos;
				scorpion.mummyMovingString += (stand ? "" : Chase(enemy, scorpion.verticalFirst, 1, ref scorpion.pos, ref scorpion.positionFirstStep)) + ",";
				scorpion.positionSecondStep = scorpion.pos;
			}
		}
		enemiesMoving = true;
	}

	// Every piece is at rest: a trap or an enemy on the player's cell kills it
	void EndTurn()
	{
		if (Dead())
		{
			gameObject.SetActive(false);
			GameManager.winLose = -1;
			return;
		}
		if (key != null)
		{
			key.GetComponent<KeyController>().doorMoveString += gateSwitches % 2 + ",";
		}
		// The shown hint moves on by the solution's next step
		if (hint.activeInHierarchy && playerMovingString.Length < GameManager.solution.Length)
		{
			hint.transform.position += Direction(GameManager.solution[playerMovingString.Length]);
			countShowHint++;
		}
	}

	bool Dead()
	{
		return At(traps, pos) || EnemyAt(pos, null) != null;
	}

	// Up to steps steps toward the player, each on the enemy's first axis unless that one is lined
	// up or blocked; when both fail the enemy stands
	string Chase(GameObject enemy, bool verticalFirst, int steps, ref Vector3 cell, ref Vector3 firstStep)
	{
		string letters = "";
		for (int i = 0; i < steps && enemy.GetComponent<BoxCollider2D>().enabled; i++)
		{
			char across = pos.x > cell.x + 0.5f ? 'R' : pos.x < cell.x - 0.5f ? 'L' : 'W';
			char along = pos.y > cell.y + 0.5f ? 'U' : pos.y < cell.y - 0.5f ? 'D' : 'W';
			char first = verticalFirst ? along : across;
			char second = verticalFirst ? across : along;
			char letter = first != 'W' && !Blocked(cell, Direction(first)) ? first : second != 'W' && !Blocked(cell, Direction(second)) ? second : 'W';
			if (letter == 'W')
			{
				break;
			}
			cell += Direction(letter);
			letters += letter;
			if (i == 0)
			{
				firstStep = cell;
			}
			// Stepping onto another live enemy kills it
			GameObject other = EnemyAt(cell, enemy);
			if (other != null)
			{
				other.GetComponent<BoxCollider2D>().enabled = false;
				other.GetComponent<SpriteRenderer>().enabled = false;
				if (other.GetComponent<MummyController>() != null)
				{
					other.GetComponent<MummyController>().checkDead = GameManager.turn;
				}
				else
				{
					other.GetComponent<ScorpionController>().checkDead = GameManager.turn;
				}
			}
			Land(cell);
		}
		return letters;
	}

	// Landing on the key switches the gate
	void Land(Vector3 cell)
	{
		if (key != null && key.transform.position == cell)
		{
			key.GetComponent<KeyController>().DoorEffect();
			gateSwitches++;
		}
	}

	// The cell an enemy stands on this turn
	Vector3 Cell(GameObject enemy)
	{
		return enemy.GetComponent<MummyController>() != null ? enemy.GetComponent<MummyController>().pos : enemy.GetComponent<ScorpionController>().pos;
	}

	// A live enemy other than except on the cell, or null
	GameObject EnemyAt(Vector3 cell, GameObject except)
	{
		foreach (GameObject enemy in enemys)
		{
			if (enemy != except && enemy.GetComponent<BoxCollider2D>().enabled && Cell(enemy) == cell)
			{
				return enemy;
			}
		}
		return null;
	}

	// A wall or a closed gate on the edge from the cell toward direction
	bool Blocked(Vector3 cell, Vector3 direction)
	{
		foreach (GameObject door in doors)
		{
			if (door.transform.position == cell + direction * 0.5f && door.GetComponent<BoxCollider2D>().enabled)
			{
				return true;
			}
		}
		return At(walls, cell + direction * 0.5f);
	}

	static bool At(GameObject[] objects, Vector3 position)
	{
		foreach (GameObject o in objects)
		{
			if (o.transform.position == position)
			{
				return true;
			}
		}
		return false;
	}
}

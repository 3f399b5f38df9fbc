// The start: does Unity's part for the level scene. It builds the scene in code as the scene file
// would wire it, runs frames, and turns typed commands into key presses and button clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the level scene from a console. Main registers a builder for each scene index with
/// Engine, requests scene 1 and runs frames through Settle, then passes each input line to Command,
/// which presses a key for one frame or invokes a parameterless public UIController method on the
/// active object named "UI", settles again and prints State. BuildLevel creates the objects that
/// BoardManager, GameManager, UIController and the ad classes look up, and State and Cell read the
/// resulting scene back as text.
/// </summary>
public static class Example
{
	/// <summary>
	/// Command checks these words before method names, so a UIController method with one of these
	/// names is never reached.
	/// </summary>
	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
	{
		{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "escape", KeyCode.Escape }
	};

	// dotnet run --project example -- <world> <map>, then a command a line
	public static void Main(string[] args)
	{
		// Both arguments are required integers; GameManager.Awake loads the map resource
		// "<world>-<map>" from them, so they must be set before the first frame builds scene 1.
		GameManager.worldNumber = int.Parse(args[0]);
		GameManager.mapNumber = int.Parse(args[1]);
		Engine.scenes[0] = () =>
		{
			Console.WriteLine("menu: scene 0, the menu, is not in the source; the game ends here");
			Environment.Exit(0);
		};
		Engine.scenes[1] = BuildLevel;
		// This only records index 1; BuildLevel and the scripts' Awake and Start run inside the
		// first Engine.Frame that Settle calls.
		SceneManager.LoadScene(1);
		Settle();
		Console.WriteLine(State());
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			if (line.Trim() != "")
			{
				Console.WriteLine(Command(line.Trim()) ? State() : "unknown command: " + line.Trim());
			}
		}
	}

	// A key pressed for one frame, or a public UIController method called as its button would
	public static bool Command(string word)
	{
		// DeclaredOnly with Type.EmptyTypes matches only parameterless public instance methods
		// declared on UIController itself, so inherited members such as GetComponent are not
		// commands; the match is case-sensitive.
		MethodInfo method = typeof(UIController).GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (keys.ContainsKey(word))
		{
			Engine.Press(keys[word]);
		}
		else if (method != null)
		{
			method.Invoke(GameObject.Find("UI").GetComponent<UIController>(), null);
		}
		else
		{
			return false;
		}
		Settle();
		return true;
	}

	// Runs frames until every piece is at rest and nothing waits for a frame (bounded)
	public static void Settle()
	{
		// 5000 frames is about 83 seconds of game time at 1/60 s a frame; if the condition never
		// holds, Settle returns silently after the last one.
		for (int frame = 0; frame < 5000; frame++)
		{
			Engine.Frame();
			// PlayerController sets turnPlayer back to true only once the player and every enemy
			// stand on their cells, and a killed player deactivates itself so the tag search finds
			// nothing; busy covers a pending scene load or rewarded-ad callback.
			if (!Engine.busy && (GameManager.turnPlayer || GameObject.FindGameObjectWithTag("Player") == null))
			{
				Engine.Frame();
				return;
			}
		}
	}

	// The level scene, as the scene file wires it
	public static void BuildLevel()
	{
		// One object carries both components because GameManager.Awake calls
		// GetComponent<BoardManager>().SetupBoard(), and Cell finds maxY through this name.
		GameObject board = new GameObject("GameManager");
		BoardManager boardManager = board.AddComponent<BoardManager>();
		// PlayerController and State find pieces by these tags; floors stay Untagged so no tag
		// search returns them.
		boardManager.wall = Piece("wall", "Wall");
		boardManager.win = Piece("win", "Exit");
		boardManager.floor1 = Piece("floor1", "Untagged");
		boardManager.floor2 = Piece("floor2", "Untagged");
		boardManager.player = Piece("player", "Player", typeof(PlayerController));
		boardManager.mummyWhite = Piece("mummyWhite", "Enemy", typeof(MummyController));
		boardManager.mummyRed = Piece("mummyRed", "Enemy", typeof(MummyController));
		// Clone copies every field, so instances made from this template keep verticalFirst, which
		// makes Chase try the vertical axis first.
		boardManager.mummyRed.GetComponent<MummyController>().verticalFirst = true;
		boardManager.scorpionYellow = Piece("scorpionYellow", "Enemy", typeof(ScorpionController));
		boardManager.scorpionRed = Piece("scorpionRed", "Enemy", typeof(ScorpionController));
		boardManager.scorpionRed.GetComponent<ScorpionController>().verticalFirst = true;
		boardManager.trap = Piece("trap", "Trap");
		boardManager.key = Piece("key", "Key", typeof(KeyController));
		boardManager.door = Piece("door", "Door");
		GameManager gameManager = board.AddComponent<GameManager>();
		gameManager.hintArrow = new GameObject("hint");

		// State lists the direct children of "UI" whose activeSelf is set, in the order they are
		// added here; setting, hintIcon and hintText start shown.
		GameObject canvas = new GameObject("UI", typeof(RectTransform));
		UIController ui = canvas.AddComponent<UIController>();
		ui.deadBoard = Panel(canvas, "deadBoard", false);
		ui.completeBoard = Panel(canvas, "completeBoard", false);
		ui.pauseBoard = Panel(canvas, "pauseBoard", false);
		ui.purchaseHintBoard = Panel(canvas, "purchaseHintBoard", false);
		ui.guide = Panel(canvas, "guide", false);
		ui.dialogBoard = Panel(canvas, "dialogBoard", false);
		ui.requireRestartDialog = Panel(canvas, "requireRestartDialog", false);
		ui.setting = Panel(canvas, "setting", true);
		ui.feedback = Panel(canvas, "feedback", false);
		ui.rewardBoard = Panel(canvas, "rewardBoard", false);
		ui.rewardBoard2 = Panel(canvas, "rewardBoard2", false);
		ui.tutorialBoard = Panel(canvas, "tutorialBoard", false);
		// The eight pages sit under tutorialBoard, so State's list of direct children never
		// includes them.
		GameObject pages = Panel(ui.tutorialBoard, "pages", true);
		for (int map = 1; map <= 8; map++)
		{
			Panel(pages, "page" + map, false);
		}
		ui.hintIcon = Panel(canvas, "hintIcon", true);
		ui.hintComplete = Panel(canvas, "hintComplete", false);
		ui.hintTouch = Panel(canvas, "hintTouch", false);
		ui.hintText = Panel(canvas, "hintText", true).AddComponent<Text>();
		ui.freeCoin = Panel(canvas, "freeCoin", false);
		ui.freeCoinSpecial = Panel(canvas, "freeCoinSpecial", false);
		ui.soundClickButton = canvas.AddComponent<AudioSource>();
		ui.winSound = canvas.AddComponent<AudioSource>();
		ui.loseSound = canvas.AddComponent<AudioSource>();
		ui.anim = canvas.AddComponent<Animator>();
		ui.loaddingScript = canvas.AddComponent<LoadingScript>();
		ui.gameManager = gameManager;

		// AdExchange.Start reads the CustomBanners on its own object, so both share this object;
		// its banner panels are not under "UI", so State does not show them.
		GameObject ads = new GameObject("AdExchange");
		CustomBanners banners = ads.AddComponent<CustomBanners>();
		banners.ads32 = Panel(ads, "ads32", false);
		banners.ads50 = Panel(ads, "ads50", false);
		banners.ads90 = Panel(ads, "ads90", false);
		ads.AddComponent<AdExchange>();
	}

	/// <summary>
	/// Every piece also gets BoxCollider2D and SpriteRenderer, since the scripts and State treat an
	/// enabled collider as a live enemy or closed gate; Prefab keeps the template out of the scene,
	/// so tag searches find only Instantiate clones.
	/// </summary>
	static GameObject Piece(string name, string tag, params Type[] components)
	{
		GameObject piece = GameObject.Prefab(name, components.Concat(new[] { typeof(BoxCollider2D), typeof(SpriteRenderer) }).ToArray());
		piece.tag = tag;
		return piece;
	}

	static GameObject Panel(GameObject parent, string name, bool active)
	{
		GameObject panel = new GameObject(name, typeof(RectTransform));
		panel.transform.SetParent(parent.transform);
		panel.SetActive(active);
		return panel;
	}

	// One line for the screen: world-map, turn, the pieces' cells (column,row), the gate, the hint
	// arrow, the UI objects shown, coins and hints
	public static string State()
	{
		// For world 2, map 5 after three moves the line starts "2-5 turn 3".
		string state = GameManager.worldNumber + "-" + GameManager.mapNumber + " turn " + GameManager.turn;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		state += " player " + (player == null ? "dead" : Cell(player));
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
		{
			// A killed enemy stays active with its collider disabled, so it is reported as dead
			// rather than dropped.
			state += " " + enemy.name.Replace("(Clone)", "") + " " + (enemy.GetComponent<BoxCollider2D>().enabled ? Cell(enemy) : "dead");
		}
		GameObject door = GameObject.FindGameObjectWithTag("Door");
		if (door != null)
		{
			state += " gate " + (door.GetComponent<BoxCollider2D>().enabled ? "closed" : "open");
		}
		if (GameManager.hint.activeSelf)
		{
			state += " hint " + Cell(GameManager.hint);
		}
		Transform ui = GameObject.Find("UI").transform;
		state += " | shown:";
		for (int i = 0; i < ui.childCount; i++)
		{
			if (ui.GetChild(i).gameObject.activeSelf)
			{
				state += " " + ui.GetChild(i).gameObject.name;
			}
		}
		return state + " | coins " + Data.CoinCurrent() + " hints " + Data.GetHints();
	}

	/// <summary>
	/// Columns are the rounded x offset from "Board"; rows count down from the top as maxY + 0.5
	/// minus the y offset, so with maxY 6 an offset of 5.5 gives row 1 and 0.5 gives row 6.
	/// </summary>
	static string Cell(GameObject piece)
	{
		GameObject board = GameObject.Find("Board");
		Vector3 local = piece.transform.position - board.transform.position;
		int rows = GameObject.Find("GameManager").GetComponent<BoardManager>().maxY;
		return Math.Round(local.x) + "," + Math.Round(rows + 0.5f - local.y);
	}
}

/*
 * Tests for the maze game that load its level scene, feed it moves and button commands through
 * Example, and check the board state string, UI panels, sounds, analytics events and the
 * PlayerPrefs-backed Data values. xUnit builds a new GameTests for each test, so each test gets
 * its own empty prefs file, which Dispose deletes afterwards. Play picks a level through the
 * GameManager statics, loads scene 1, settles it, then types a move string. Parallel runs are
 * turned off because the tests share static state such as GameManager fields, Screen size,
 * Engine.scenes and Analytics.events.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Through the example's level scene and the stand-in's frame loop, PlayerPrefs empty for each test
public class GameTests : IDisposable
{
	/// <summary>
	/// Set to true whenever scene 0 loads. Tests can therefore see a return to the menu, but they
	/// must reset it to false before checking for a second return.
	/// </summary>
	bool menu;

	/// <summary>
	/// Runs before every test. The screen defaults to 1920 px at 320 dpi, and the banner and panel
	/// tests change it. Scene 0 only records that the menu was asked for, while scene 1 builds the
	/// level.
	/// </summary>
	public GameTests()
	{
		// A new GUID gives each test its own prefs file, so saved coins, hints and progress start
		// from defaults.
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "maze-test-" + Guid.NewGuid() + ".txt");
		Analytics.events.Clear();
		Screen.height = 1920;
		Screen.dpi = 320;
		Engine.scenes[0] = () => menu = true;
		Engine.scenes[1] = Example.BuildLevel;
	}

	public void Dispose()
	{
		// File.Delete does not throw when the file was never written, so tests that saved nothing
		// still clean up.
		File.Delete(PlayerPrefs.file);
	}

	/// <summary>
	/// World and map must be set before LoadScene because the board reads them while it is set up.
	/// Settle lets the new board finish before any move is typed.
	/// </summary>
	void Play(int world, int map, string moves = "")
	{
		GameManager.worldNumber = world;
		GameManager.mapNumber = map;
		SceneManager.LoadScene(1);
		Example.Settle();
		Type(moves);
	}

	static void Type(string moves)
	{
		foreach (char move in moves)
		{
			// U, D, L and R are arrows, and any other character becomes clickSpace. For example,
			// "RW" moves right once and then waits a turn.
			Example.Command(move == 'U' ? "up" : move == 'D' ? "down" : move == 'L' ? "left" : move == 'R' ? "right" : "clickSpace");
		}
	}

	/// <summary>
	/// GameObject.Find runs on every access, so after Play the properties reach the newly loaded
	/// scene's objects.
	/// </summary>
	static UIController UI
	{
		get { return GameObject.Find("UI").GetComponent<UIController>(); }
	}

	static PlayerController Player
	{
		get { return GameObject.Find("player(Clone)").GetComponent<PlayerController>(); }
	}

	static CustomBanners Banners
	{
		get { return GameObject.Find("AdExchange").GetComponent<CustomBanners>(); }
	}

	[Fact]
	public void LevelIsBuiltFromItsFile()
	{
		Play(1, 15);
		// The state string lists the level, turn count, then each piece's column,row or dead, then
		// gate and hint, ending in "|".
		Assert.StartsWith("1-15 turn 0 player 1,7 mummyRed 3,3 scorpionYellow 7,4 |", Example.State());
		Play(2, 1);
		Assert.StartsWith("2-1 turn 0 player 4,8 mummyWhite 1,3 scorpionRed 2,9 gate closed |", Example.State());
		// Centred: the walls reach as far on each side, half the board's size
		foreach (int[] level in new[] { new[] { 1, 1, 6 }, new[] { 1, 15, 8 }, new[] { 2, 1, 10 } })
		{
			Play(level[0], level[1]);
			// The walls must span from minus half to plus half on both axes. For a board of 6,
			// that is -3 to 3.
			float half = level[2] / 2f;
			Vector3[] walls = GameObject.FindGameObjectsWithTag("Wall").Select(w => w.transform.position).ToArray();
			Assert.Equal(new[] { -half, half, -half, half }, new[] { walls.Min(w => w.x), walls.Max(w => w.x), walls.Min(w => w.y), walls.Max(w => w.y) });
		}
		// The continue point follows the last level loaded, which is 2-1 from the loop.
		Assert.Equal(2, Data.GetContinueWorld());
		Assert.Equal(1, Data.GetContinueMap());

		// World 0 has no level, so setup throws, and the saved continue world stays at 2.
		GameManager.worldNumber = 0;
		Assert.ThrowsAny<Exception>(() => new GameObject("board").AddComponent<BoardManager>().SetupBoard());
		Assert.Equal(2, Data.GetContinueWorld());
	}

	[Fact]
	public void EachLevelIsWonByItsSolution()
	{
		// Each resource file is named world-map, and its last line is that level's solution.
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources")))
		{
			int[] level = Path.GetFileNameWithoutExtension(file).Split('-').Select(int.Parse).ToArray();
			Analytics.events.Clear();
			Play(level[0], level[1], File.ReadAllLines(file).Last());
			Assert.True(UI.completeBoard.activeSelf, file);
			Assert.Equal("level_complete", Analytics.events.Single().Key);
			// The level index counts 15 maps per world. For example, 2-1 gives (2-1)*15+1 = 16.
			Assert.Equal((level[0] - 1) * 15 + level[1], (int)Analytics.events.Single().Value["level_index"]);
			Assert.True(UI.winSound.isPlaying);
		}
	}

	[Fact]
	public void WallGateAndBorderBlockWithoutATurn()
	{
		// After four ups the player is stopped, so a fifth up costs no turn.
		Play(16, 1, "UUUU");
		Type("U");
		Assert.Equal(4, GameManager.turn);
		// The closed gate blocks the fifth right and the wall blocks the down, so both are ignored
		// and neither is recorded in playerMovingString.
		Play(16, 6, "RRRR");
		Type("RD");
		Assert.Equal(4, GameManager.turn);
		Assert.Equal("RRRR", Player.playerMovingString);
		Assert.Contains("player 4,5 gate closed", Example.State());
		// A wait always spends a turn and is recorded as W.
		UI.clickSpace();
		Example.Settle();
		Assert.Equal(5, GameManager.turn);
		Assert.Equal("RRRRW", Player.playerMovingString);
	}

	[Fact]
	public void EnemiesChaseOnTheirOwnAxisAndSteps()
	{
		// White mummy: its left is walled, so it goes down first, then left; then right, down
		Play(16, 2, "R");
		Assert.Contains("player 1,5 mummyWhite 1,2", Example.State());
		Type("R");
		Assert.Contains("mummyWhite 2,3", Example.State());
		// mummyMovingString keeps one comma-ended entry per turn. A mummy makes two steps per
		// turn, so each entry has up to two letters.
		Assert.Equal("DL,RD,", GameObject.FindGameObjectWithTag("Enemy").GetComponent<MummyController>().mummyMovingString);
		// Red mummy: vertical first
		Play(16, 3, "U");
		Assert.Contains("mummyRed 2,4", Example.State());
		Assert.Equal("DR,", GameObject.FindGameObjectWithTag("Enemy").GetComponent<MummyController>().mummyMovingString);
		// Yellow scorpion: one step, horizontal first, down when the wall blocks its left
		Play(16, 4, "UUU");
		Assert.Equal("L,L,D,", GameObject.FindGameObjectWithTag("Enemy").GetComponent<ScorpionController>().mummyMovingString);
		// Red scorpion: one step, vertical first
		Play(16, 5, "U");
		Assert.Equal("D,", GameObject.FindGameObjectWithTag("Enemy").GetComponent<ScorpionController>().mummyMovingString);
		// The mummy steps onto the scorpion and kills it
		Play(16, 7, "U");
		Assert.Contains("scorpionYellow dead mummyWhite 2,2", Example.State());
		// A killed scorpion stays in the scene with checkDead at 1 and its sprite hidden.
		Assert.Equal(1, GameObject.FindGameObjectWithTag("Enemy").GetComponent<ScorpionController>().checkDead);
		Assert.False(GameObject.FindGameObjectWithTag("Enemy").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void CaughtOrTrappedLoses()
	{
		Play(16, 2, "UU");
		// Being caught by the mummy sets gameOver, shows deadBoard and plays the lose sound.
		Assert.Contains("player dead mummyWhite 0,3", Example.State());
		Assert.True(UI.deadBoard.activeSelf);
		Assert.True(UI.loseSound.isPlaying);
		Play(16, 5, "UU");
		Assert.Contains("player dead", Example.State());
		Assert.True(UI.deadBoard.activeSelf);
		Assert.True(GameManager.gameOver);
	}

	[Fact]
	public void KeySwitchesTheGate()
	{
		Play(16, 6, "UUURR");
		// Stepping onto the key at 2,2 opens the gate. The player then reaches 5,5, past 4,5,
		// where the closed gate blocked in the earlier test.
		Assert.Contains("player 2,2 gate open", Example.State());
		Type("DDDRRR");
		Assert.Contains("player 5,5 gate open", Example.State());
	}

	[Fact]
	public void UndoTakesBackAWholeTurn()
	{
		Play(16, 7, "U");
		UI.clickUndo();
		Example.Settle();
		// Undo restores every piece, including the killed scorpion, and clears the player's move
		// record.
		Assert.Contains("turn 0 player 0,2 scorpionYellow 2,2 mummyWhite 4,2", Example.State());
		Assert.Equal(0, GameObject.FindGameObjectWithTag("Enemy").GetComponent<ScorpionController>().checkDead);
		Assert.Equal("", Player.playerMovingString);

		Play(16, 6, "UUURR");
		Example.Command("clickUndo");
		Assert.Contains("turn 4 player 1,2 gate closed", Example.State());
		// After undoing the fifth turn, the key keeps one entry for each of the four remaining
		// turns.
		Assert.Equal("0,0,0,0,", GameObject.FindGameObjectWithTag("Key").GetComponent<KeyController>().doorMoveString);

		Play(16, 5, "UU");
		Example.Command("clickUndo");
		// Undoing a losing move hides deadBoard, and play continues from turn 1.
		Assert.Contains("turn 1 player 2,4 scorpionRed 4,3", Example.State());
		Assert.False(UI.deadBoard.activeSelf);
		Type("L");
		Assert.Contains("turn 2 player 1,4", Example.State());

		// Mid-move there is nothing to undo, and the turn stays
		Play(16, 1, "U");
		// A single frame only starts the move. Undo during it does nothing, and Settle then
		// finishes the move, so the turn still reaches 2.
		Engine.Press(KeyCode.UpArrow);
		Engine.Frame();
		UI.clickUndo();
		Example.Settle();
		Assert.Contains("turn 2 player 0,3", Example.State());
	}

	[Fact]
	public void HintIsBoughtShownAndFollowsTheSolution()
	{
		Play(1, 1);
		// With no hints owned, the purchase board opens instead of a hint.
		Example.Command("clickPurchaseHint");
		Assert.True(UI.purchaseHintBoard.activeSelf);
		Example.Command("clickPurchaseHintClose");
		// With one hint owned, buying spends it, and the marker shows the solution's next cell,
		// 2,4.
		Data.HintIncrease(1);
		Example.Command("clickPurchaseHint");
		Assert.Equal(0, Data.GetHints());
		Assert.Contains("player 1,4 scorpionYellow 2,1 mummyWhite 0,3 hint 2,4", Example.State());
		Type("R");
		// A move along the solution advances the marker, and undo moves it back.
		Assert.Contains("player 2,4 scorpionYellow 2,2 mummyWhite 2,3 hint 3,4", Example.State());
		Example.Command("clickUndo");
		Assert.Contains("player 1,4 scorpionYellow 2,1 mummyWhite 0,3 hint 2,4", Example.State());
		// While the hint is bought, each click toggles the marker: hiding it shows hintTouch, and
		// the next click shows it again.
		Example.Command("clickPurchaseHint");
		Assert.DoesNotContain("hint 2,4", Example.State());
		Assert.True(UI.hintTouch.activeSelf);
		Example.Command("clickPurchaseHint");
		Assert.Contains("hint 2,4", Example.State());
		// Off the solution, showing it again asks for a restart
		Type("D");
		Example.Command("clickPurchaseHint");
		Example.Command("clickPurchaseHint");
		Assert.True(UI.requireRestartDialog.activeSelf);
		Assert.False(GameManager.hint.activeSelf);
	}

	[Fact]
	public void NextMapRestartAndMenu()
	{
		Play(16, 1);
		Example.Command("clickNextMap");
		Assert.True(Data.CheckCompleteMap(16, 1));
		Assert.True(Data.CheckUnlockMap(16, 2));
		Assert.StartsWith("16-2 turn 0", Example.State());
		// The interstitial was shown, so the count starts again; the next one waits its window
		Assert.Equal(0, Data.GetCountAds());
		Example.Command("clickNextMap");
		Assert.Equal(1, Data.GetCountAds());

		Play(1, 15);
		// Finishing map 15 completes the world and unlocks the next world's first map.
		Example.Command("clickNextMap");
		Assert.True(Data.CheckCompleteWorld(1));
		Assert.True(Data.CheckUnlockWorld(2));
		Assert.True(Data.CheckUnlockMap(2, 1));
		Assert.StartsWith("2-1 turn 0", Example.State());

		Type("D");
		Example.Command("clickRestart");
		Assert.StartsWith("2-1 turn 0 player 4,8", Example.State());

		// There is no next map after 16-8 or after 15-15, so the game returns to the menu, and
		// world 16 is not unlocked from world 15.
		Play(16, 8);
		Example.Command("clickNextMap");
		Assert.True(menu);
		Play(1, 1);
		GameManager.worldNumber = 15;
		GameManager.mapNumber = 15;
		menu = false;
		Example.Command("clickNextMap");
		Assert.True(menu);
		Assert.False(Data.CheckUnlockWorld(16));
		Play(1, 1);
		menu = false;
		Example.Command("clickMenu");
		Assert.True(menu);
	}

	[Fact]
	public void PauseHidesTheBannerAndEscapePauses()
	{
		Play(1, 1);
		// At 1920 px and 320 dpi the 90 banner is used, and pause hides it until the pause board
		// closes.
		Assert.True(Banners.ads90.activeSelf);
		Example.Command("clickPause");
		Assert.True(UI.pauseBoard.activeSelf);
		Assert.False(Banners.ads90.activeSelf);
		Example.Command("clickPauseClose");
		Assert.False(UI.pauseBoard.activeSelf);
		Assert.True(Banners.ads90.activeSelf);

		Example.Command("clickGuide");
		// Escape closes the guide and opens pause. Moves are ignored while paused, so the turn
		// stays at 0.
		Example.Command("escape");
		Assert.True(UI.pauseBoard.activeSelf);
		Assert.False(UI.guide.activeSelf);
		Type("R");
		Assert.Equal(0, GameManager.turn);
	}

	[Fact]
	public void RewardedVideosPayCoinsAndHints()
	{
		Play(1, 1);
		Assert.False(UI.freeCoin.activeSelf);
		// A last-ad time 20 minutes back makes the free-coin button appear after a settle.
		Data.SetTimeAds(DateTime.UtcNow.AddMinutes(-20).ToString());
		Example.Settle();
		Assert.True(UI.freeCoin.activeSelf);
		Assert.False(UI.freeCoinSpecial.activeSelf);
		// With four rewards counted, the special button replaces the plain one.
		Data.SetTimesReward(4);
		Example.Settle();
		Assert.True(UI.freeCoinSpecial.activeSelf);
		Assert.False(UI.freeCoin.activeSelf);

		Data.SetCoin(0);
		// From 0 coins the doubled reward leaves 20 and resets the reward count.
		Example.Command("OnClickRewardx2");
		Assert.Equal(20, Data.CoinCurrent());
		Assert.Equal(0, Data.GetTimesReward());
		Assert.True(UI.rewardBoard2.activeSelf);
		Assert.False(UI.freeCoinSpecial.activeSelf);
		Example.Command("OnClickButtonFreeCoinClose");
		Assert.False(UI.rewardBoard2.activeSelf);

		Data.SetCoin(95);
		// From 95 coins this reward leaves 5 coins and one hint, and the reward count becomes 1.
		Example.Command("OnClickReward");
		Assert.Equal(5, Data.CoinCurrent());
		Assert.Equal(1, Data.GetHints());
		Assert.Equal(1, Data.GetTimesReward());
		Assert.True(UI.rewardBoard.activeSelf);
	}

	[Fact]
	public void FeedbackIsScheduledShownThenPushedOn()
	{
		Play(16, 7, "UUU");
		// Playing sets both feedback times.
		Assert.NotEqual("", Data.GetFeedBackPlaying());
		Assert.NotEqual("", Data.GetFeedBackCurrentTime());
		Assert.False(UI.feedback.activeSelf);
		Example.Command("clickPause");
		Assert.False(UI.feedback.activeSelf);
		// Pause shows feedback only once these times are in the past, and showing it pushes the
		// next prompt more than a day ahead.
		Data.SetFeedBackPlaying(DateTime.UtcNow.AddMinutes(-1).ToString());
		Data.SetFeedBackCurrentTime(DateTime.UtcNow.AddMinutes(-16).ToString());
		Example.Command("clickPause");
		Assert.True(UI.feedback.activeSelf);
		Assert.True(DateTime.Parse(Data.GetFeedBackPlaying()) > DateTime.UtcNow.AddDays(1));
	}

	[Fact]
	public void PanelsLeaveRoomForTheBanner()
	{
		Play(1, 1);
		// The top anchor leaves room for the banner plus 5%. For example, 1 - 180/1920*1.05 =
		// 0.9016, and at 480 px 1 - 50/480*1.05 = 0.8906, checked to 4 places.
		Assert.Equal(1 - 180f / 1920 * 1.05f, ((RectTransform)UI.deadBoard.transform).anchorMax.y, 4);
		Screen.height = 480;
		Screen.dpi = 160;
		Play(1, 1);
		Assert.Equal(1 - 50f / 480 * 1.05f, ((RectTransform)UI.deadBoard.transform).anchorMax.y, 4);
		Screen.height = 320;
		Play(1, 1);
		Assert.Equal(1 - 32f / 320 * 1.05f, ((RectTransform)UI.pauseBoard.transform).anchorMax.y, 4);
	}

	[Fact]
	public void TutorialWorld()
	{
		Play(16, 3);
		// Level 16-3 shows the tutorial's third page and hides its second. It also hides the hint
		// icon and marks 16-8's hint as already bought.
		Assert.True(UI.tutorialBoard.transform.GetChild(0).GetChild(2).gameObject.activeSelf);
		Assert.False(UI.tutorialBoard.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
		Assert.False(UI.hintIcon.activeSelf);
		Assert.Equal(1, Data.GetPurchasedHint(16, 8));
		Example.Command("TutorialBoardOK");
		Assert.False(UI.tutorialBoard.activeSelf);

		Play(16, 8);
		Assert.True(UI.hintIcon.activeSelf);
		Example.Command("clickPurchaseHint");
		Assert.True(GameManager.hint.activeSelf);
		Assert.Equal(0, Data.GetHints());
		// Following the bought hint to the end pays 2 hints. Winning again after a restart pays
		// nothing more.
		Type(GameManager.solution);
		Assert.Equal(2, Data.GetHints());
		Example.Command("clickRestart");
		Type(GameManager.solution);
		Assert.True(UI.completeBoard.activeSelf);
		Assert.Equal(2, Data.GetHints());
	}

	[Fact]
	public void DataRules()
	{
		// Fresh prefs start at 180 coins with an ad time already set.
		Assert.Equal(180, Data.CoinCurrent());
		Assert.NotEqual("", Data.GetTimeAds());
		Data.SetCoin(7);
		Assert.Equal(7, Data.CoinCurrent());

		int[] speeds = new int[6];
		for (int i = 0; i < 6; i++)
		{
			speeds[i] = Data.GetSpeed();
			Data.SetSpeed();
		}
		// The speed cycles from 1 to 5 and wraps back to 1.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 1 }, speeds);

		// A hint count of 0 stays 0, and a negative reward count is stored as 0.
		Data.HintDecrease();
		Assert.Equal(0, Data.GetHints());
		Data.SetTimesReward(-3);
		Assert.Equal(0, Data.GetTimesReward());
		Data.IncreaseTimesReward();
		Assert.Equal(1, Data.GetTimesReward());

		// Each call flips the notification flag between 0 and 1.
		Data.SetCheckForNoftication();
		Assert.Equal(1, Data.GetCheckForNoftication());
		Data.SetCheckForNoftication();
		Assert.Equal(0, Data.GetCheckForNoftication());

		Data.SetContinueMoving("RUL");
		// Undo drops the last move letter, so "RUL" becomes "RU".
		Data.UndoContinueMoving();
		Assert.Equal("RU", Data.GetContinueMoving());
	}

	[Fact]
	public void AdsFitTheScreenWaitTheirWindowAndStopWhenRemoved()
	{
		Screen.height = 480;
		Screen.dpi = 160;
		Play(1, 1);
		// At 480 px and 160 dpi the smaller 50 banner is chosen.
		Assert.True(Banners.ads50.activeSelf);
		Assert.False(Banners.ads90.activeSelf);
		AdExchange ads = GameObject.Find("AdExchange").GetComponent<AdExchange>();
		// With a count of 3 an interstitial shows and the count resets. A second one inside
		// timeAdsSkippable is skipped, and moving the time one second past the window allows it
		// again.
		Data.SetCountAds(3);
		ads.ShowInterstitial();
		Assert.Equal(0, Data.GetCountAds());
		Data.SetCountAds(3);
		ads.ShowInterstitial();
		Assert.Equal(3, Data.GetCountAds());
		Data.SetTimeAdsSkippable(DateTime.UtcNow.AddSeconds(-Data.timeAdsSkippable - 1).ToString());
		ads.ShowInterstitial();
		Assert.Equal(0, Data.GetCountAds());

		// With ads removed, no interstitial or banner is shown even with an empty time. Panels
		// then reach the top, with anchorMax.y equal to 1.
		Data.SetRemoveAds();
		Data.SetCountAds(3);
		Data.SetTimeAdsSkippable("");
		ads.ShowInterstitial();
		Assert.Equal(3, Data.GetCountAds());
		ads.ShowBanner();
		Assert.False(Banners.ads90.activeSelf);
		Play(1, 1);
		Assert.Equal(1, ((RectTransform)UI.deadBoard.transform).anchorMax.y);
	}
}

/*
 * Drives the in-level interface of a grid puzzle. Start gathers the player, enemies, door and key
 * by tag. Update polls static GameManager state each frame to show the win or lose board, switch
 * the free-coin buttons, shrink the layout once to leave room for a banner, and handle Escape.
 * Button handlers change that same static state and the values persisted in Data, load scenes
 * through LoadingScript, and show ads through the AdExchange object. clickUndo rewinds one turn by
 * reading the move strings that the player, enemy and key controllers build up.
 */
using GoogleMobileAds.Api;
using Heyzap;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public GameObject deadBoard, completeBoard, pauseBoard, purchaseHintBoard, guide, dialogBoard, requireRestartDialog, setting, feedback;
    GameObject[] enemys;
    GameObject player, door, key;
    MummyController[] mummyController;
    ScorpionController[] scorpionController;
    PlayerController playerController;
    Vector3 undoVector;
    public Animator anim;
    public LoadingScript loaddingScript;
    /// <summary>
    /// Set once a win or lose board has been shown, so Update won't raise another one. clickUndo
    /// clears it when it closes the dead board.
    /// </summary>
    bool boardOneTime;
    public GameManager gameManager;
    public GameObject tutorialBoard, hintIcon, hintComplete, hintTouch;
    public Text hintText;
    public AudioSource soundClickButton, winSound, loseSound;
    /// <summary>
    /// Makes the banner layout change in Update run only once per scene load.
    /// </summary>
    bool bannerCheckOneTime = false;
    public static int undoCheckForGate = 0;
    public GameObject freeCoin, freeCoinSpecial;
    public GameObject rewardBoard;
    public GameObject rewardBoard2;
    /// <summary>
    /// Found by name in Start. The pause, menu and next-map handlers reach the ad calls through it.
    /// </summary>
    private GameObject adExchangeGameObject;
    // Use this for initialization
    private void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        boardOneTime = false;
        // FindGameObjectWithTag returns a single match, so each level is expected to have one
        // player, door and key. The player must exist because its controller is read right after.
        player = GameObject.FindGameObjectWithTag("Player");
        enemys = GameObject.FindGameObjectsWithTag("Enemy");
        door = GameObject.FindGameObjectWithTag("Door");
        key = GameObject.FindGameObjectWithTag("Key");
        playerController = player.GetComponent<PlayerController>();
        undoVector = Vector3.zero;
        // World 16 holds the tutorial maps. The tutorial board's first child has one page per map,
        // chosen by index mapNumber - 1, so map 3 shows child 2.
        if (GameManager.worldNumber == 16)
        {
            tutorialBoard.SetActive(true);
            tutorialBoard.transform.GetChild(0).gameObject.transform.GetChild(GameManager.mapNumber - 1).gameObject.SetActive(true);

            // On every tutorial map except 8, the hint button is hidden and map 8's hint is
            // recorded as purchased, so that hint never costs one.
            if (GameManager.mapNumber != 8)
            {
                hintIcon.SetActive(false);
                if (Data.GetPurchasedHint(16, 8) == 0)
                {
                    Data.SetPurchasedHint(16, 8);
                }
            }
        }
        else
        {
            tutorialBoard.SetActive(false);
        }
        // Brings the hint icons in line with the purchased state of the current map.
        CheckHintForAnim();
        bannerCheckOneTime = false;
        Debug.Log("Data.GetCountAds(): " + Data.GetCountAds());
        Debug.Log("Data.GetTimeAdsSkippable(): " + Data.GetTimeAdsSkippable());
        adExchangeGameObject = GameObject.Find("AdExchange");
    }
    private void Update()
    {
        // The free-coin button appears only once freeCoinResetTime minutes have passed since the
        // stored reward time. After more than 3 rewards, the special button replaces the normal
        // one. Otherwise both stay hidden.
        if (DateTime.Parse(Data.GetTimeAds()).AddMinutes(Data.freeCoinResetTime).CompareTo(DateTime.UtcNow) < 0)
        {
            if (Data.GetTimesReward() > 3)
            {
                freeCoinSpecial.SetActive(true);
                freeCoin.SetActive(false);
            }
            else
            {
                freeCoinSpecial.SetActive(false);
                freeCoin.SetActive(true);
            }
        }
        else
        {
            freeCoin.SetActive(false);
            freeCoinSpecial.SetActive(false);
        }

        // Runs once per scene while ads are not removed. It shrinks every direct child's anchor
        // box so that a strip at the top of the screen stays free.
        if (Data.GetRemoveAds() == 0 && !bannerCheckOneTime)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                RectTransform rectUI = transform.GetChild(i).gameObject.GetComponent<RectTransform>();
                float bannerPercentY = 0;
                float bannerHeight = 0;
                // Screen height in density-independent units. For example, 1920 px at 480 dpi
                // gives a scale of 3 and a height of 640.
                float currentHeight = Screen.height / (Screen.dpi / 160);
                // Banner height is chosen by that height: above 720 it is 90, from 401 to 720 it
                // is 50, and otherwise 32. It is then scaled back to pixels. In the example, 640
                // selects 50, which becomes 150 px.
                if (currentHeight > 720)
                {
                    bannerHeight = 90 * (Screen.dpi / 160);
                }
                else if (currentHeight > 400 && currentHeight <= 720)
                {
                    bannerHeight = 50 * (Screen.dpi / 160);
                }
                else
                {
                    bannerHeight = 32 * (Screen.dpi / 160);
                }
                bannerPercentY = bannerHeight / Screen.height;
                // Adds a 5% margin. For example, 150 / 1920 = 0.078125 becomes about 0.082, so the
                // top anchor sits near 0.918.
                bannerPercentY = (bannerPercentY * 105) / 100;
                rectUI.anchorMax = new Vector2(1, 1 - bannerPercentY);
                // Zeroing the offsets makes each child fill exactly its new anchor box.
                rectUI.offsetMin = new Vector2(0, 0);
                rectUI.offsetMax = new Vector2(0, 0);
            }
            // Only the setting panel's offsets are zeroed here. Its anchors keep whatever the loop
            // above gave them.
            RectTransform rect = setting.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(0, 0);
            rect.offsetMax = new Vector2(0, 0);
            bannerCheckOneTime = true;
        }

        // A win needs both winLose == 1 and the escape flag. boardOneTime and gameOver keep this
        // from running again in later frames.
        if (GameManager.winLose == 1 && GameManager.escapeMummy && !boardOneTime && !GameManager.gameOver)
        {
            completeBoard.SetActive(true);
            GameManager.winLose = 0;
            GameManager.escapeMummy = false;
            boardOneTime = true;
            GameManager.gameOver = true;
            // Completing a level is one of the points where the feedback prompt may appear.
            clickFeedBack();
            // A global level index with 15 maps per world. For example, world 3, map 4 gives 2 *
            // 15 + 4 = 34.
            GameManager.mazeFunnel = ((GameManager.worldNumber - 1) * 15) + GameManager.mapNumber;
            string eventNameLevelComplete = "level_complete";
            Dictionary<string, object> parameterComplete = new Dictionary<string, object>()
            {
                {"level_index", GameManager.mazeFunnel }
            };
            Analytics.CustomEvent(eventNameLevelComplete, parameterComplete);
            Debug.Log("Complete: " + GameManager.mazeFunnel);
            // The sound plays only when sound is on and neither result clip is already playing.
            if (Data.GetSound() == 0 && !loseSound.isPlaying && !winSound.isPlaying)
            {
                winSound.Play();
            }
            // Finishing the last tutorial map grants 2 hints once. The completion mark stops any
            // repeat.
            if (GameManager.worldNumber == 16 && GameManager.mapNumber == 8 && !Data.CheckCompleteMap(16, 8))
            {
                Data.SetCompleteMap(16, 8);
                Data.HintIncrease(2);
            }
        }
        else if (GameManager.winLose == -1 && !boardOneTime && !GameManager.gameOver)
        {
            // A loss needs no escape flag. The same guards keep the dead board from reappearing
            // until clickUndo resets them.
            GameManager.escapeMummy = false;
            deadBoard.SetActive(true);
            GameManager.winLose = 0;
            boardOneTime = true;
            GameManager.gameOver = true;
            if (Data.GetSound() == 0 && !loseSound.isPlaying && !winSound.isPlaying)
            {
                loseSound.Play();
            }
        }

        // Escape first closes every open panel and folds the settings animation.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (anim.GetBool("clickSetting"))
            {
                anim.SetBool("clickSetting", false);
            }
            if (pauseBoard.activeInHierarchy)
            {
                pauseBoard.SetActive(false);
            }
            if (purchaseHintBoard.activeInHierarchy)
            {
                purchaseHintBoard.SetActive(false);
            }
            if (guide.activeInHierarchy)
            {
                guide.SetActive(false);
            }
            if (dialogBoard.activeInHierarchy)
            {
                dialogBoard.SetActive(false);
            }
            if (requireRestartDialog.activeInHierarchy)
            {
                requireRestartDialog.SetActive(false);
            }
            if (feedback.activeInHierarchy)
            {
                feedback.SetActive(false);
            }
            if (tutorialBoard.activeInHierarchy)
            {
                tutorialBoard.SetActive(false);
            }
        }

        // A second check in the same frame then runs clickPause. That reopens the pause board and
        // hides the banner.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            clickPause();
        }
    }

    public void soundPlay()
    {
        // A stored sound value of 0 means sound is on, the same test the result sounds use.
        if (Data.GetSound() == 0)
        {
            soundClickButton.Play();
        }
    }

    public void clickFeedBack()
    {
        // On the first call, it only schedules the prompt: the deadline is set to now plus
        // feedBackPlayingTime minutes and the current time is recorded.
        if (string.IsNullOrEmpty(Data.GetFeedBackPlaying()))
        {
            // The time goes through ToString and DateTime.Parse in the current culture, so stored
            // times keep only whole seconds.
            Data.SetFeedBackPlaying(System.DateTime.Parse(System.DateTime.UtcNow.ToString()).AddMinutes(Data.feedBackPlayingTime).ToString());
            Data.SetFeedBackCurrentTime(System.DateTime.UtcNow.ToString());
        }
        else
        {
            if (System.DateTime.Parse(Data.GetFeedBackPlaying()).CompareTo(System.DateTime.UtcNow) < 0)
            {
                // After the deadline, the prompt shows only if feedBackCurrentTime minutes have
                // passed since the last record and auto-show is still 0. It then pushes the next
                // deadline out by feedBackAgainTime days.
                if (System.DateTime.Parse(Data.GetFeedBackCurrentTime()).AddMinutes(Data.feedBackCurrentTime).CompareTo(System.DateTime.UtcNow) < 0 && Data.GetFeedBackAutoShow() == 0)
                {
                    Data.SetFeedBackPlaying(System.DateTime.Parse(System.DateTime.UtcNow.ToString()).AddDays(Data.feedBackAgainTime).ToString());
                    Data.SetFeedBackCurrentTime(System.DateTime.UtcNow.ToString());
                    feedback.SetActive(true);
                }
            }
        }
    }

    public void clickFeedBackClose()
    {
        feedback.SetActive(false);
    }

    public void TutorialBoardOK()
    {
        tutorialBoard.SetActive(false);
    }

    public void clickPurchaseHint()
    {
        // Set while the hint decision is made. It is cleared on each path except the one that
        // opens the purchase board.
        GameManager.gameOver = true;
        if (Data.GetPurchasedHint(GameManager.worldNumber, GameManager.mapNumber) == 1)
        {
            if (GameManager.hint.activeInHierarchy)
            {
                GameManager.hint.SetActive(false);
                hintTouch.SetActive(true);
            }
            else
            {
                // The hint is shown only if the moves made so far are an exact prefix of the
                // solution. For example, with solution "RRU", the moves "RR" pass but "RL" asks
                // for a restart.
                if (GameManager.solution.StartsWith(playerController.playerMovingString, StringComparison.Ordinal))
                {
                    GameManager.hint.SetActive(true);
                    hintTouch.SetActive(false);
                }
                else
                {
                    requireRestartDialog.SetActive(true);
                }
            }
            GameManager.gameOver = false;
        }
        else
        {
            // An unpurchased hint costs one stored hint and is then unlocked for this map for
            // good.
            if (Data.GetHints() > 0)
            {
                Data.SetPurchasedHint(GameManager.worldNumber, GameManager.mapNumber);
                Data.HintDecrease();
                GameManager.hint.SetActive(true);
                GameManager.gameOver = false;
            }
            else
            {
                // With no hints left, the purchase board opens and gameOver stays true until
                // clickPurchaseHintClose resets it.
                purchaseHintBoard.SetActive(true);
            }
        }

        // Refreshes the icons so they reflect whichever branch ran.
        CheckHintForAnim();
    }

    void CheckHintForAnim()
    {
        // For a purchased hint, the count text gives way to the complete marker. The touch icon
        // shows only while a hint object exists but is hidden.
        if (Data.GetPurchasedHint(GameManager.worldNumber, GameManager.mapNumber) == 1)
        {
            hintComplete.SetActive(true);
            hintText.gameObject.SetActive(false);
            if (GameManager.hint != null)
            {
                if (!GameManager.hint.activeInHierarchy)
                {
                    hintTouch.SetActive(true);
                }
            }
        }
        else
        {
            // Otherwise the remaining hint count is displayed.
            hintText.text = Data.GetHints() + "";
            hintComplete.SetActive(false);
            hintTouch.SetActive(false);
        }
    }

    public void clickPurchaseHintClose()
    {
        GameManager.gameOver = false;
        purchaseHintBoard.SetActive(false);
    }

    public void clickSetting()
    {
        anim.SetBool("clickSetting", true);
    }

    public void clickSettingClose()
    {
        anim.SetBool("clickSetting", false);
    }

    public void clickPause()
    {
        GameManager.gameOver = true;
        pauseBoard.SetActive(true);
        // The banner is hidden while paused and shown again by clickPauseClose.
        adExchangeGameObject.GetComponent<AdExchange>().HideBanner();
        clickFeedBack();
    }

    public void clickPauseClose()
    {
        GameManager.gameOver = false;
        adExchangeGameObject.GetComponent<AdExchange>().ShowBanner();
        pauseBoard.SetActive(false);
    }

    public void clickGuide()
    {
        guide.SetActive(true);
    }

    public void clickMenu()
    {
        // Scene 0 is the menu, and scene 1 is the level scene that reads the static world and map
        // numbers.
        loaddingScript.LoadLevel(0);
        // Each trip to the menu or next map adds to the stored ad counter before the interstitial
        // request.
        Data.SetCountAds(Data.GetCountAds() + 1);
        adExchangeGameObject.GetComponent<AdExchange>().ShowInterstitial();
    }

    public void clickRestart()
    {
        // A restart is allowed only when the player stands on its logical position, not mid-move,
        // or when the game is already won or lost.
        if ((player.transform.position == playerController.pos) || GameManager.winLose != 0)
        {
            loaddingScript.LoadLevel(1);
        }
    }

    public void clickNextMap()
    {
        Data.SetCountAds(Data.GetCountAds() + 1);
        // Worlds have 15 maps. The last tutorial map, 16-8, goes back to the menu.
        if (GameManager.worldNumber == 16 && GameManager.mapNumber == 8)
        {
            loaddingScript.LoadLevel(0);
        }
        else if (GameManager.mapNumber > 0 && GameManager.mapNumber < 15)
        {
            Data.SetCompleteMap(GameManager.worldNumber, GameManager.mapNumber);
            GameManager.mapNumber += 1;
            Data.SetUnlockMap(GameManager.worldNumber, GameManager.mapNumber);
            loaddingScript.LoadLevel(1);
        }
        else if (GameManager.mapNumber >= 15 && GameManager.worldNumber < 15)
        {
            Data.SetCompleteMap(GameManager.worldNumber, GameManager.mapNumber);
            Data.SetCompleteWorld(GameManager.worldNumber);
            GameManager.mapNumber = 1;
            GameManager.worldNumber += 1;
            Data.SetUnlockMap(GameManager.worldNumber, GameManager.mapNumber);
            Data.SetUnlockWorld(GameManager.worldNumber);
            loaddingScript.LoadLevel(1);
        }
        else if (GameManager.worldNumber >= 15 && GameManager.mapNumber >= 15)
        {
            loaddingScript.LoadLevel(0);
        }
        // The interstitial is requested on every path, including a return to the menu.
        adExchangeGameObject.GetComponent<AdExchange>().ShowInterstitial();
    }

    public void clickUndo()
    {
        // Recorded before any rewinding, so the turn counter at the end drops only if a player
        // move was actually removed.
        int movesBefore = playerController.playerMovingString.Length;
        // Undoing from a loss closes the dead board and clears the result guards so Update can
        // show a board again.
        if (deadBoard.activeInHierarchy == true)
        {
            GameManager.gameOver = false;
            deadBoard.SetActive(false);
            GameManager.winLose = 0;
            boardOneTime = false;
        }

        // While a hint is visible and the player is at rest partway through the solution, the hint
        // marker steps back against the next solution move. For example, with solution "RRU" and
        // moves "RR", it reads 'U' and moves the marker down one unit.
        if (playerController.hint.activeInHierarchy && playerController.playerMovingString.Length > 0 && playerController.playerMovingString.Length < GameManager.solution.Length && player.transform.position == playerController.pos && GameManager.turnPlayer)
        {
            string subUndoHint = GameManager.solution.Substring(playerController.playerMovingString.Length, 1);
            Vector3 undoHint = Vector3.zero;
            if (subUndoHint == "U")
            {
                undoHint = Vector3.up;
            }
            else if (subUndoHint == "D")
            {
                undoHint = Vector3.down;
            }
            else if (subUndoHint == "L")
            {
                undoHint = Vector3.left;
            }
            else if (subUndoHint == "R")
            {
                undoHint = Vector3.right;
            }
            else if (subUndoHint == "W")
            {
                undoHint = Vector3.zero;
            }
            playerController.hint.transform.position = playerController.hint.transform.position - undoHint;
            playerController.countShowHint--;
        }

        // The main rewind needs a resting player, the player's turn and at least one recorded
        // move. The last letter of playerMovingString gives the move to reverse.
        if (player.transform.position == playerController.pos && GameManager.turnPlayer && playerController.playerMovingString.Length > 0 && player.transform.position == playerController.pos)
        {
            string substring = playerController.playerMovingString.Substring(playerController.playerMovingString.Length - 1, 1);

            if (substring == "U")
            {
                undoVector = Vector3.up;
            }
            else if (substring == "D")
            {
                undoVector = Vector3.down;
            }
            else if (substring == "L")
            {
                undoVector = Vector3.left;
            }
            else if (substring == "R")
            {
                undoVector = Vector3.right;
            }
            else if (substring == "W")
            {
                undoVector = Vector3.zero;
            }

            // Stepping back against the move restores the previous tile. W is a wait and leaves
            // the position unchanged.
            player.transform.position = playerController.pos - undoVector;
            playerController.pos = player.transform.position;
            playerController.playerMovingString = playerController.playerMovingString.Substring(0, playerController.playerMovingString.Length - 1);
            // Each mummy or scorpion string is a list of per-turn segments, each ending in a
            // comma. With "LR,U,", the split gives "LR", "U" and an empty last entry, so index
            // Length - 2 is the last turn.
            for (int i = 0; i < enemys.Length; i++)
            {
                if (enemys[i].GetComponent<MummyController>() != null)
                {
                    string subMummyString = enemys[i].GetComponent<MummyController>().mummyMovingString;
                    string[] split = subMummyString.Split(char.Parse(","));
                    Vector3 undo = Vector3.zero;
                    // An empty segment means the enemy stayed still. Only its trailing comma is
                    // removed.
                    if (split[split.Length - 2].Length == 0)
                    {
                        enemys[i].GetComponent<MummyController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - 1);
                    }
                    else
                    {
                        // Mummy steps are reversed from last to first, each from the updated pos.
                        // For "LR,U,", the segment "U" is undone and the string becomes "LR,".
                        for (int j = split[split.Length - 2].Length - 1; j >= 0; j--)
                        {
                            if (split[split.Length - 2][j] == 'U')
                            {
                                undo = Vector3.up;
                            }
                            else if (split[split.Length - 2][j] == 'D')
                            {
                                undo = Vector3.down;
                            }
                            else if (split[split.Length - 2][j] == 'L')
                            {
                                undo = Vector3.left;
                            }
                            else if (split[split.Length - 2][j] == 'R')
                            {
                                undo = Vector3.right;
                            }
                            enemys[i].transform.position = enemys[i].GetComponent<MummyController>().pos - undo;
                            enemys[i].GetComponent<MummyController>().pos = enemys[i].transform.position;
                            enemys[i].GetComponent<MummyController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - (split[split.Length - 2].Length + 1));
                            // Both intermediate step positions are reset to the rewound tile.
                            enemys[i].GetComponent<MummyController>().positionFirstStep = enemys[i].transform.position;
                            enemys[i].GetComponent<MummyController>().positionSecondStep = enemys[i].transform.position;
                        }
                    }
                    // An enemy removed on the turn being undone is made visible and able to
                    // collide again, and its death marker is cleared.
                    if (enemys[i].GetComponent<MummyController>().checkDead == GameManager.turn)
                    {
                        enemys[i].GetComponent<BoxCollider2D>().enabled = true;
                        enemys[i].GetComponent<SpriteRenderer>().enabled = true;
                        enemys[i].GetComponent<MummyController>().checkDead = 0;
                    }
                }
                if (enemys[i].GetComponent<ScorpionController>() != null)
                {
                    string subMummyString = enemys[i].GetComponent<ScorpionController>().mummyMovingString;
                    string[] split = subMummyString.Split(char.Parse(","));
                    Vector3 undo = Vector3.zero;
                    if (split[split.Length - 2].Length == 0)
                    {
                        enemys[i].GetComponent<ScorpionController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - 1);
                    }
                    else
                    {
                        // A scorpion segment is compared as a whole to one letter, and 2
                        // characters, the letter and its comma, are trimmed.
                        if (split[split.Length - 2] == "U")
                        {
                            undo = Vector3.up;
                        }
                        else if (split[split.Length - 2] == "D")
                        {
                            undo = Vector3.down;
                        }
                        else if (split[split.Length - 2] == "L")
                        {
                            undo = Vector3.left;
                        }
                        else if (split[split.Length - 2] == "R")
                        {
                            undo = Vector3.right;
                        }
                        enemys[i].transform.position = enemys[i].GetComponent<ScorpionController>().pos - undo;
                        enemys[i].GetComponent<ScorpionController>().pos = enemys[i].transform.position;
                        enemys[i].GetComponent<ScorpionController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - 2);
                        enemys[i].GetComponent<ScorpionController>().positionFirstStep = enemys[i].transform.position;
                        enemys[i].GetComponent<ScorpionController>().positionSecondStep = enemys[i].transform.position;
                    }
                    if (enemys[i].GetComponent<ScorpionController>().checkDead == GameManager.turn)
                    {
                        enemys[i].GetComponent<BoxCollider2D>().enabled = true;
                        enemys[i].GetComponent<SpriteRenderer>().enabled = true;
                        enemys[i].GetComponent<ScorpionController>().checkDead = 0;
                    }
                }
            }
            if (door != null)
            {
                // The key keeps a door string of comma-separated flags in the same format. If the
                // last turn's flag is 1, DoorEffect is run again.
                string doorString = key.GetComponent<KeyController>().doorMoveString;
                string[] split = doorString.Split(char.Parse(","));
                if (int.Parse(split[split.Length - 2]) == 1)
                {
                    key.GetComponent<KeyController>().DoorEffect();
                }
                // Trims one flag and its comma. For example, "0,1," becomes "0,".
                if (key.GetComponent<KeyController>().doorMoveString.Length >= 2)
                {
                    key.GetComponent<KeyController>().doorMoveString = key.GetComponent<KeyController>().doorMoveString.Substring(0, key.GetComponent<KeyController>().doorMoveString.Length - 2);
                }
            }
        }


        // An inactive player is also rewound by one move and reactivated. In that case, each enemy
        // string loses only its last character.
        if (!player.activeInHierarchy)
        {
            string substring = playerController.playerMovingString.Substring(playerController.playerMovingString.Length - 1, 1);

            if (substring == "U")
            {
                undoVector = Vector3.up;
            }
            else if (substring == "D")
            {
                undoVector = Vector3.down;
            }
            else if (substring == "L")
            {
                undoVector = Vector3.left;
            }
            else if (substring == "R")
            {
                undoVector = Vector3.right;
            }
            else if (substring == "W")
            {
                undoVector = Vector3.zero;
            }

            player.transform.position = playerController.pos - undoVector;
            playerController.pos = player.transform.position;
            playerController.playerMovingString = playerController.playerMovingString.Substring(0, playerController.playerMovingString.Length - 1);

            player.SetActive(true);
            for (int i = 0; i < enemys.Length; i++)
            {
                if (enemys[i].GetComponent<MummyController>() != null)
                {
                    string subMummyString = enemys[i].GetComponent<MummyController>().mummyMovingString;
                    enemys[i].GetComponent<MummyController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - 1);
                }
                if (enemys[i].GetComponent<ScorpionController>() != null)
                {
                    string subMummyString = enemys[i].GetComponent<ScorpionController>().mummyMovingString;
                    enemys[i].GetComponent<ScorpionController>().mummyMovingString = subMummyString.Substring(0, subMummyString.Length - 1);
                }
            }
        }

        // turn goes back only when a move was taken back above, and never below 0.
        if (GameManager.turn > 0 && playerController.playerMovingString.Length < movesBefore)
        {
            GameManager.turn--;
        }
    }

    public void clickSpace()
    {
        // Forwarded to the player controller.
        playerController.clickSpace();
    }

    public void testSolution(string solution)
    {

    }

    public void ClickRequireRestartDialogClose()
    {
        requireRestartDialog.SetActive(false);
    }

    public void ClickRequireRestartDialogYes()
    {
        // Reloads the level scene from the start.
        loaddingScript.LoadLevel(1);
    }

    public void OnClickReward()
    {
        // The ad is shown only if one is ready. The listener below handles its result.
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        HZIncentivizedAd.AdDisplayListener adListener = delegate (string adState, string adTag)
        {
            // Rewards are granted only when the ad reports a completed view.
            if (adState.Equals("incentivized_result_complete"))
            {
                Data.CoinIncrease(Data.bonusCoin);
                // At 100 coins or more, one hint is added per full 100 but only 100 coins are
                // removed. For example, 250 coins gives 2 hints and leaves 150.
                if (Data.CoinCurrent() >= 100)
                {
                    int count = Data.CoinCurrent() / 100;
                    Data.HintIncrease(count);
                    Data.CoinDecrease(100);
                }
                // Raises the reward count that Update compares with 3 to pick the special button.
                Data.IncreaseTimesReward();
                if (rewardBoard != null)
                {
                    // Stamping the time restarts the free-coin cooldown checked in Update.
                    Data.SetTimeAds(System.DateTime.UtcNow.ToString());
                    rewardBoard.SetActive(true);
                }
            }
        };
        HZIncentivizedAd.SetDisplayListener(adListener);
    }

    public void OnClickRewardx2()
    {
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        HZIncentivizedAd.AdDisplayListener adListener = delegate (string adState, string adTag)
        {
            if (adState.Equals("incentivized_result_complete"))
            {
                // The doubled reward grants twice the bonus coins.
                Data.CoinIncrease(Data.bonusCoin * 2);
                if (Data.CoinCurrent() >= 100)
                {
                    int count = Data.CoinCurrent() / 100;
                    Data.HintIncrease(count);
                    Data.CoinDecrease(100);
                }
                // Resetting the reward count makes Update offer the normal button again after the
                // cooldown.
                Data.SetTimesReward(0);
                if (rewardBoard2 != null)
                {
                    string startTime = System.DateTime.UtcNow.ToString();
                    Data.SetTimeAds(startTime);
                    rewardBoard2.SetActive(true);
                }
            }
        };
        HZIncentivizedAd.SetDisplayListener(adListener);
    }

    public void OnClickButtonFreeCoinClose()
    {
        // Closes whichever reward board is open.
        if (rewardBoard.activeInHierarchy || rewardBoard2.activeInHierarchy)
        {
            rewardBoard.SetActive(false);
            rewardBoard2.SetActive(false);
        }
    }
}

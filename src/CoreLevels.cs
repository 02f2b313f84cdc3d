/*
 * Builds a static table of thirteen challenge levels, whose contents depend on the selected
 * continent. While a world-map match runs in the Football_Match scene, each physics step checks
 * whether the level indexed by ControllerScript.team2 has met its challenge type. Goal's trigger
 * handler raises the goals counter, and the GameStatsScript totals decide the score-based types. A
 * met challenge sets levelUnlocked, which stops further checks for that level. TimeLapse and PASS
 * wins also end the game and call gameEndController three seconds later, while a TimeLapse loss
 * shows an alert whose confirm handler resets state.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoreLevels : MonoBehaviour
{

	/// <summary>
	/// Static and rebuilt on every Awake; FixedUpdate and resetValues index it with
	/// ControllerScript.team2, so that value must stay between 0 and 12.
	/// </summary>
	public static LevelManager.Level[] levelsArray;
	/// <summary>
	/// Set in Awake, so the most recently awakened CoreLevels is the one Goal and the checks reach.
	/// </summary>
	public static CoreLevels instance;

	/// <summary>
	/// Raised by Goal when the local side scores and compared with matchGoal for TimeLapse levels.
	/// </summary>
	public int goals = 0;
	public int passPerGoals = 0;
	public int totalPassInMatch = 0;
	public float timeMatch;

	/// <summary>
	/// Latches true once the match scene is seen in world-map mode and is cleared only by
	/// resetValues.
	/// </summary>
	bool shouldStartCheckingUpdate = false;
	/// <summary>
	/// Cleared when a loss alert is shown or the challenge type is unrecognised, so checks stop
	/// until resetValues.
	/// </summary>
	bool checkForChallangeComplete = false;

	private GameObject AlertBody;

	void Awake()
	{
		instance = this;
		SetLevelValues();
	}

	public void SetLevelValues()
	{
		levelsArray = new LevelManager.Level[13];

		// Equals is case-sensitive, so any other spelling or continent gets the second table.
		if (GameConstants.selectedContinent.Equals("America") || GameConstants.selectedContinent.Equals("Oceania") || GameConstants.selectedContinent.Equals("Europe"))
		{
			levelsArray[0] = new LevelManager.Level(00, 0, 0, true, 1, 0, "Score a goal to win first challenge", "TimeLapse", false);
			levelsArray[1] = new LevelManager.Level(4200, 3, 3, true, 2, 2, "Win a match against men team", "WOMEN", false);
			levelsArray[2] = new LevelManager.Level(1000, 1, 0, true, 0, 0, "Escape the hurdles to save your players from injuries", "BOMB", false);
			levelsArray[3] = new LevelManager.Level(4500, 0, 0, true, 1, 2, "Score 1 goal in last 15 mins", "TimeLapse", false);
			levelsArray[4] = new LevelManager.Level(2000, 0, 3, true, 0, 0, "Team in a serious problem,save your team", "ATTACK", false);
			levelsArray[5] = new LevelManager.Level(4500, 1, 0, true, 2, 2, "Defend the goal post to win", "DEFEND", false);
			levelsArray[6] = new LevelManager.Level(4500, 0, 0, true, 2, 2, "Score 2 goals in last 15 mins", "TimeLapse", false);
			levelsArray[7] = new LevelManager.Level(4200, 3, 3, true, 4, 2, "6 players got injured, Win a match with only 4 players", "PLAYERS", false);
			levelsArray[8] = new LevelManager.Level(4500, 4, 3, true, 2, 2, "Its almost half time passed, Defend well to win", "DEFEND", false);
			levelsArray[9] = new LevelManager.Level(3400, 0, 0, true, 10, 2, "Score a goal with minimum 10 passes", "PASS", false);
			levelsArray[10] = new LevelManager.Level(500, 2, 3, true, 5, 0, "goal with minimum 5 passes required in a match", "PASS", false);
			levelsArray[11] = new LevelManager.Level(4300, 0, 1, true, 2, 2, "Women team is winning, Make a strategy to win against women", "WOMEN", false);
			levelsArray[12] = new LevelManager.Level(00, 2, 4, true, 0, 0, "Escape the hurdles to save your players from injuries", "BOMB", false);
		}
		else
		{
			levelsArray[0] = new LevelManager.Level(00, 2, 4, true, 0, 0, "save your player from being injured", "BOMB", false);
			levelsArray[1] = new LevelManager.Level(4000, 1, 3, true, 2, 2, "Women team is winning, Make a strategy to win against women", "WOMEN", false);
			levelsArray[2] = new LevelManager.Level(4800, 3, 3, true, 0, 2, "Last 10 minutes, score level. win a match", "ATTACK", false);
			levelsArray[3] = new LevelManager.Level(1500, 2, 1, true, 0, 0, "Escape the hurdles to save your players from injuries", "BOMB", false);
			levelsArray[4] = new LevelManager.Level(2000, 0, 5, true, 0, 0, "Team in a serious problem,save your team", "ATTACK", false);
			levelsArray[5] = new LevelManager.Level(500, 2, 3, true, 5, 0, "goal with minimum 5 passes required in a match", "PASS", false);
			levelsArray[6] = new LevelManager.Level(4500, 0, 0, true, 2, 2, "Score 2 goal in last 15 mins", "TimeLapse", false);
			levelsArray[7] = new LevelManager.Level(5000, 3, 3, true, 2, 2, "Win a match against women team", "WOMEN", false);
			levelsArray[8] = new LevelManager.Level(4500, 4, 3, true, 2, 2, "Its almost half time passed, Defend well to win", "DEFEND", false);
			levelsArray[9] = new LevelManager.Level(3400, 0, 0, true, 10, 2, "Score a goal with minimum 10 passes", "PASS", false);
			levelsArray[10] = new LevelManager.Level(4500, 2, 0, true, 2, 2, "You are winning, defend to win", "DEFEND", false);
			levelsArray[11] = new LevelManager.Level(2000, 2, 3, true, 4, 0, "Win a match with only 4 players", "PLAYERS", false);
			levelsArray[12] = new LevelManager.Level(5000, 0, 1, true, 0, 2, "Lead the scores to win the match", "ATTACK", false);
		}
	}

	public void resetValues()
	{
		goals = 0;
		passPerGoals = 0;
		totalPassInMatch = 0;
		timeMatch = 0;
		shouldStartCheckingUpdate = checkForChallangeComplete = false;

		// Only the current level is relocked; other entries keep their flags.
		levelsArray[ControllerScript.team2].levelUnlocked = false;
	}


	void FixedUpdate()
	{

		if (!shouldStartCheckingUpdate)
		{
			// This test keeps running every step until it passes once, and the latch then stops
			// it.
			if (Application.loadedLevelName.Equals("Football_Match") && GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
			{
				shouldStartCheckingUpdate = true;
				checkForChallangeComplete = true;
			}
		}

		// The levelUnlocked guard makes each win branch fire only once per level.
		if (shouldStartCheckingUpdate && checkForChallangeComplete && !levelsArray[ControllerScript.team2].levelUnlocked)
		{
			if (levelsArray[ControllerScript.team2].challengeType == "TimeLapse")
			{
				// For example, with matchGoal 2, goals reaching 2 while timeMatch is 5000 wins. If
				// goals is still 1 when timeMatch passes 5399, the loss branch below runs instead.
				if (goals == levelsArray[ControllerScript.team2].matchGoal && timeMatch < 5399)
				{
					levelsArray[ControllerScript.team2].levelUnlocked = true;
					levelsArray[ControllerScript.team2].isHalf = 2;
					CoreGame.inGame.gameOver = true;
					
					Debug.Log("level unlocked");

					// The delay lets the goal sequence play before gamefinished runs.
					Invoke("gameEndController", 3.0f);

				}
				else if (goals < levelsArray[ControllerScript.team2].matchGoal && timeMatch > 5399)
				{
					// Clearing this stops the alert from being created again on the next physics
					// step; the subscription added here is removed in the handler.
					checkForChallangeComplete = false;
					AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
					AlertDialogManager.descriptionText = "you lost the challenge.";
					AlertDialogManager.enableCloseButton = false;
					AlertDialogManager.shouldShowCoinWidget = false;
					AlertBody = (GameObject)Instantiate(InstantiateMenuManager.instance.alertMenu);

					CoreGame.inGame.gameOver = true;
					Debug.Log("level failed"); 

				}
			}
			else if (levelsArray[ControllerScript.team2].challengeType == "PASS")
			{
				// Needs both the pass count, for example 10 for the "10 passes" levels, and a goal
				// by the local side.
				if (instance.passPerGoals >= levelsArray[ControllerScript.team2].matchGoal && CoreGame.inGame.scoredbylocal)
				{

					Debug.Log("level unlocked");
					levelsArray[ControllerScript.team2].levelUnlocked = true;
					levelsArray[ControllerScript.team2].isHalf = 2;
					CoreGame.inGame.gameOver = true;
					Debug.Log("level unlocked");

					Invoke("gameEndController", 3.0f);
				}
			}
			else if (levelsArray[ControllerScript.team2].challengeType == "ATTACK" || levelsArray[ControllerScript.team2].challengeType == "PLAYERS" || levelsArray[ControllerScript.team2].challengeType == "WOMEN")
			{

				// The local side must be strictly ahead once timeMatch reaches 5400; this branch
				// only unlocks the level and does not set gameOver.
				if (GameStatsScript.ownTeamGoals > GameStatsScript.otherTeamGoals && timeMatch >= 5400)
				{
					Debug.Log("level unlocked");
					levelsArray[ControllerScript.team2].levelUnlocked = true;
				}
			}
			else if (levelsArray[ControllerScript.team2].challengeType == "DEFEND")
			{
				// Unlike ATTACK, a draw is enough for DEFEND.
				if (GameStatsScript.ownTeamGoals >= GameStatsScript.otherTeamGoals && timeMatch >= 5400)
				{
					Debug.Log("level unlocked");
					levelsArray[ControllerScript.team2].levelUnlocked = true;
				}
			}
			else if (levelsArray[ControllerScript.team2].challengeType == "BOMB")
			{
				// Wins on exactly 9 opponent deaths, or otherwise by not trailing once timeMatch
				// reaches 5400.
				if (GameStatsScript.totalOpponentDeaths == 9)
				{
					Debug.Log("level unlocked");
					levelsArray[ControllerScript.team2].levelUnlocked = true;
				}
				else if (GameStatsScript.ownTeamGoals >= GameStatsScript.otherTeamGoals && timeMatch >= 5400)
				{
					Debug.Log("level unlocked");
					levelsArray[ControllerScript.team2].levelUnlocked = true;
				}
			}
			else
			{
				// Unknown challenge types stop all further checks for this match.
				checkForChallangeComplete = false;
			}
		}
	}

	void AlertDialogConfirmButtonClicked()
	{
		// Unsubscribing here keeps a later alert from calling this handler twice.
		Debug.Log("onclick Event recieved in button listener");
		GameConstants.SuddenDeathQuitAndResetStaticVariables();
		Destroy(AlertBody);
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}


	void restartMatch()
	{
		// Time scale is restored before resetting and reloading so the new match does not start
		// paused or slowed.
		Time.timeScale = 1f;
		resetValues();
		ControllerScript.LoadGamePlayScene();
		AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
	}

	void gameEndController()
	{
		Debug.Log("gameEndController");
		CoreGame.inGame.gamefinished();
		// Cancelling drops any other pending gameEndController calls so gamefinished is not
		// repeated.
		CancelInvoke("gameEndController");
	}
}

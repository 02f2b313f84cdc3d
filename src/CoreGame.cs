using UnityEngine;

/// <summary>
/// The match clock, and the match's start and end. Sits on the MainCamera.
/// </summary>
public class CoreGame : MonoBehaviour
{
    public enum InGameState
    {
        PLAYING,
        GOAL,
        PRE_GOAL
    }

    public static CoreGame inGame;
    /// <summary>Match minutes: CoreLevels.instance.timeMatch / 60.</summary>
    public static float gameTime;

    public bool gameOver, isGoalScored, scoredbylocal, scoredbyvisiting, isHalfTime;
    public int score_local, score_visiting;
    /// <summary>Seconds since the last goal; Goal sets it to zero.</summary>
    public float timeToChangeState;
    public GameObject referee, gameplayHud, goalHud;

    InGameState state = InGameState.PLAYING;
    bool paused;
    static readonly string[] continents = { "America", "Africa", "Oceania", "Asia", "Europe" };

    void Awake()
    {
        inGame = this;
    }

    void Start()
    {
        CoreLevels.instance.resetValues();
        GameStatsScript.resetValues();
        if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP)
        {
            LevelManager.Level level = CoreLevels.levelsArray[ControllerScript.team2];
            CoreLevels.instance.timeMatch = level.startTime;
            score_local = GameStatsScript.ownTempTeamGoals = level.ownGoals;
            score_visiting = GameStatsScript.otherTempTeamGoals = level.opponentGoals;
            isHalfTime = level.isHalf == 2;
        }
        gameTime = CoreLevels.instance.timeMatch / 60;
    }

    void FixedUpdate()
    {
        GameStatsScript.ownTeamGoals = GameStatsScript.ownTempTeamGoals;
        GameStatsScript.otherTeamGoals = GameStatsScript.otherTempTeamGoals;
        if (gameOver || paused)
        {
            return;
        }
        if (CoreLevels.instance.timeMatch >= 5400)
        {
            // One step after the clock reached full time, so CoreLevels has judged the challenge.
            gameOver = true;
            gamefinished();
            return;
        }
        // A whole match of 5400 ticks lasts getGamePlayTimeFactor() minutes.
        float ticks = 5400f / (ControllerScript.getGamePlayTimeFactor() * 60f) * Time.deltaTime;
        CoreLevels.instance.timeMatch = System.Math.Min(5400f, CoreLevels.instance.timeMatch + ticks);
        gameTime = CoreLevels.instance.timeMatch / 60;
        if (!isHalfTime && CoreLevels.instance.timeMatch >= 2700)
        {
            // The round-up menu's continue button calls SetupGameAfterHalf.
            paused = true;
            Instantiate(InstantiateMenuManager.instance.roundUpMenu);
        }
    }

    void Update()
    {
        timeToChangeState += Time.deltaTime;
        if (state == InGameState.PRE_GOAL && timeToChangeState >= 2f)
        {
            state = InGameState.PLAYING;
            isGoalScored = false;
            goalHud.SetActive(false);
            gameplayHud.SetActive(true);
        }
    }

    public InGameState GetState()
    {
        return state;
    }

    public void SetState(InGameState newState)
    {
        state = newState;
    }

    public void SetupGameAfterHalf()
    {
        paused = false;
    }

    /// <summary>
    /// Saves a win; in world-map mode a won challenge unlocks the next team, or after a continent's
    /// last team the next continent. Then opens the full-time round-up.
    /// </summary>
    public void gamefinished()
    {
        if (score_local > score_visiting)
        {
            PlayerPrefs.SetInt("MatchesWon", GameConstants.totalNumberOfMatchesWon() + 1);
        }
        if (GameModeManager.mode == GameModeManager.GameMode.WORLDMAP && CoreLevels.levelsArray[ControllerScript.team2].levelUnlocked)
        {
            string continent = GameConstants.selectedContinent;
            int next = System.Array.IndexOf(continents, continent) + 1;
            if (GameConstants.selectedCountry < ControllerScript.getTeamsOfRegion(continent).Length)
            {
                GameConstants.unlockItem(continent + "_" + (GameConstants.selectedCountry + 1));
            }
            else if (next < continents.Length)
            {
                GameConstants.unlockItem(continents[next]);
                GameConstants.unlockItem(continents[next] + "_1");
            }
        }
        Instantiate(InstantiateMenuManager.instance.roundUpMenu);
    }
}

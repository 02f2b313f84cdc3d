using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Checks which challenge table SetLevelValues loads for each selected continent. Both tables hold
/// 13 levels, and they differ in the type of level 0.
/// </summary>
public class ChallengeTableTests : Play
{
    [Fact]
    public void AmericaOceaniaAndEuropeShareOneTableTheOtherContinentsTheOther()
    {
        // Each pair gives a continent and the challenge type its level 0 must have. America,
        // Oceania and Europe share one table, and Africa and Asia share the other.
        foreach (var (continent, first) in new[] { ("America", "TimeLapse"), ("Oceania", "TimeLapse"), ("Europe", "TimeLapse"), ("Africa", "BOMB"), ("Asia", "BOMB") })
        {
            GameConstants.selectedContinent = continent;
            CoreLevels.instance.SetLevelValues();
            Assert.Equal(13, CoreLevels.levelsArray.Length);
            Assert.Equal(first, CoreLevels.levelsArray[0].challengeType);
        }
    }
}

public class FpsTests : Play
{
    [Fact]
    public void TheLabelShowsTheRateEveryHalfSecond()
    {
        SceneManager.LoadScene("Football_Match");
        Frame(0.6f);
        // 0.6 s of frames covers one half-second sample, so the label already shows the rate with
        // two decimals.
        Assert.Equal("FPS = 50.00", Text("FPS"));
    }
}

public class GoalTests : Play
{
    [Fact]
    public void ABallInTheOpponentsGoalScoresForThePlayerOnce()
    {
        SceneManager.LoadScene("Football_Match");
        Frame();
        var match = CoreGame.inGame;
        // Only the first goal's output is captured. The second call checks that a goal scored
        // during the celebration is not counted again, which the tallies of 1 below confirm.
        string printed = Printed(() => Score("OpponentGoal"));
        Score("OpponentGoal");
        Assert.Contains("Sound: play goal", printed);
        // One goal raises the local score, the challenge goal count and the temporary own-team
        // tally. ownTeamGoals reaches 1 only after the celebration, as asserted at the end.
        Assert.Equal((1, 0, 1, 1), (match.score_local, match.score_visiting, CoreLevels.instance.goals, GameStatsScript.ownTempTeamGoals));
        Assert.Equal(("1", "Brazil", "Brazil"), (Text("Goals"), Text("Team"), Find("Flag", Find("GoalHud")).GetComponent<UISprite>().spriteName));
        // While the goal HUD is up, the normal HUD is gone and the opponent keeper's collider is
        // off.
        Assert.Null(GameObject.Find("HUD"));
        Assert.False(Find("OpponentKeeper").GetComponent<Collider>().enabled);
        // At 0.4 s the match is still in PRE_GOAL. By 2.1 s play has restarted and the goal HUD is
        // gone.
        Frame(0.4f);
        Assert.Equal(CoreGame.InGameState.PRE_GOAL, match.GetState());
        Frame(1.7f);
        Assert.True(Find("OpponentKeeper").GetComponent<Collider>().enabled);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("GoalHud"));
        Assert.Equal(1, GameStatsScript.ownTeamGoals);
    }

    [Fact]
    public void OwnGoalCountsForTheOpponentAndAKeeperHoldingTheBallStopsIt()
    {
        SceneManager.LoadScene("Football_Match");
        Frame();
        // A keeper in PASS_HAND holds the ball, so this goal must not count.
        Find("OwnKeeper").GetComponent<GoalKeeper>().state = GoalKeeper.GoalKeeper_State.PASS_HAND;
        Score("OwnGoal");
        Assert.Equal(0, CoreGame.inGame.score_visiting);
        Find("OwnKeeper").GetComponent<GoalKeeper>().state = GoalKeeper.GoalKeeper_State.GUARDING;
        // With team2 set to 4, the goal HUD must name Uruguay.
        ControllerScript.team2 = 4;
        Score("OwnGoal");
        // An own goal scores for the visitors only and leaves the challenge goal count at 0.
        Assert.Equal((0, 1, 0), (CoreGame.inGame.score_local, CoreGame.inGame.score_visiting, CoreLevels.instance.goals));
        Assert.Equal(("1", "Uruguay"), (Text("Goals"), Text("Team")));
    }
}

public class ChallengeJudgingTests : Play
{
    [Fact]
    public void WinningTheFirstChallengeFromTheMapEndsTheMatchAndUnlocksTheNextTeamAndTheNextMatchIsJudgedOnItsOwn()
    {
        FromTheMap(1);
        Score("OpponentGoal");
        Frame(0.1f);
        Assert.True(CoreGame.inGame.gameOver);
        // The summary waits. It is absent at 0.1 s, but by 3.1 s it shows, America_2 is unlocked
        // and the win is recorded.
        Assert.Null(GameObject.Find("RoundUp"));
        Frame(3);
        Assert.True(GameConstants.isItemUnlocked("America_2"));
        Assert.Equal(1, GameConstants.totalNumberOfMatchesWon());
        Assert.Equal("Summary", Text("Round", GameObject.Find("RoundUp")));

        GameObject.Find("RoundUp").GetComponent<RoundUpMenuListener>().continueButtonClicked();
        SceneManager.LoadScene("MainMenu");
        Frame();
        // Entering team 2's match must print no unlock message, so the judging state starts fresh
        // for each match.
        Assert.DoesNotContain("level unlocked", Printed(() => FromTheMap(2)));
        PlayToFullTime(CoreGame.inGame);
        // This 3–3 full time does not win team 2's challenge. America_3 stays locked and exactly
        // one summary root exists.
        Assert.Equal((3, 3), (CoreGame.inGame.score_local, CoreGame.inGame.score_visiting));
        Assert.Single(Engine.Roots(), g => g.name == "RoundUp");
        Assert.False(GameConstants.isItemUnlocked("America_3"));
    }

    /// <summary>Opens the map, taps America and the team, and loads the match, as the host does.</summary>
    static void FromTheMap(int team)
    {
        // The continent is picked first and a frame passes before the team is tapped.
        var map = Open("WorldMap");
        map.GetComponent<WorldMapMenuListener>().SelectContinent(Find("America", map));
        Frame();
        map.GetComponent<WorldMapMenuListener>().SelectCountry(Find(team.ToString(), map));
        SceneManager.LoadScene("Football_Match");
        Frame();
    }

    [Fact]
    public void TimeLapseNeedsTheExactGoalCountAndItsFailDialogQuitsToTheMainMenu()
    {
        var match = Challenge(3);
        // With goals at 2, the challenge is not won but the summary still shows. In the next run
        // the count is left as the match leaves it, and the fail dialog shows instead of the
        // summary.
        CoreLevels.instance.goals = 2;
        PlayToFullTime(match);
        Assert.False(CoreLevels.levelsArray[3].levelUnlocked);
        Assert.NotNull(GameObject.Find("RoundUp"));
        Assert.Null(GameObject.Find("AlertDialog"));

        match = Challenge(3);
        PlayToFullTime(match);
        Assert.Null(GameObject.Find("RoundUp"));
        Assert.Equal("you lost the challenge.", Text("Description", GameObject.Find("AlertDialog")));
        // Set before OK so the test can see that quitting resets it to 0.
        GameStatsScript.totalOpponentDeaths = 3;
        GameObject.Find("AlertDialog").GetComponent<AlertDialogManager>().okButtonClicked();
        Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(0, GameStatsScript.totalOpponentDeaths);
        Assert.False(GameConstants.isItemUnlocked("America_5"));

        var map = Open("WorldMap");
        map.GetComponent<WorldMapMenuListener>().SelectContinent(Find("America", map));
        // Watching a video and confirming unlocks America_2 and loads MainMenu, while the map
        // object stays alive.
        map.GetComponent<WorldMapMenuListener>().watchVideoButton();
        GameObject.Find("AlertDialog").GetComponent<AlertDialogManager>().okButtonClicked();
        Frame();
        Assert.True(GameConstants.isItemUnlocked("America_2"));
        Assert.True(map);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void PassNeedsEnoughPassesBeforeTheGoal()
    {
        var match = Challenge(9);
        // 9 passes do not end the match. Raising the count to 10 ends it on a later frame without
        // another goal.
        CoreLevels.instance.passPerGoals = 9;
        Score("OpponentGoal");
        Frame();
        Assert.False(match.gameOver);
        CoreLevels.instance.passPerGoals = 10;
        Frame();
        Assert.True(match.gameOver);
        Frame(3.1f);
        // Winning level index i unlocks America_(i+2). For example, index 9 unlocks America_11 and
        // index 1 unlocks America_3.
        Assert.True(GameConstants.isItemUnlocked("America_11"));
    }

    [Fact]
    public void AttackNeedsALeadAtFullTimeDefendADrawBombNineInjuries()
    {
        // Index 1: full time with no goal is not a win. The same challenge with one goal scored is
        // a win.
        var match = Challenge(1);
        PlayToFullTime(match);
        Assert.False(CoreLevels.levelsArray[1].levelUnlocked);
        match = Challenge(1);
        Score("OpponentGoal");
        PlayToFullTime(match);
        Assert.True(CoreLevels.levelsArray[1].levelUnlocked);
        Assert.True(GameConstants.isItemUnlocked("America_3"));

        // Index 8 is won after conceding one own goal. It is lost once the opponent's temporary
        // tally is 5.
        match = Challenge(8);
        Score("OwnGoal");
        PlayToFullTime(match);
        Assert.True(CoreLevels.levelsArray[8].levelUnlocked);
        match = Challenge(8);
        GameStatsScript.otherTempTeamGoals = 5;
        PlayToFullTime(match);
        Assert.False(CoreLevels.levelsArray[8].levelUnlocked);

        match = Challenge(2);
        // Index 2 is judged during play. 8 opponent injuries are not enough, and 9 unlock it on
        // the next frame.
        GameStatsScript.totalOpponentDeaths = 8;
        Frame();
        Assert.False(CoreLevels.levelsArray[2].levelUnlocked);
        GameStatsScript.totalOpponentDeaths = 9;
        Frame();
        Assert.True(CoreLevels.levelsArray[2].levelUnlocked);
    }

    [Fact]
    public void TheLastTeamOfAContinentUnlocksTheNextContinent()
    {
        var match = Challenge(11);
        // With level 11 marked won and country 12 selected, gamefinished unlocks the next
        // continent and its first team.
        CoreLevels.levelsArray[11].levelUnlocked = true;
        GameConstants.selectedCountry = 12;
        match.gamefinished();
        Assert.True(GameConstants.isItemUnlocked("Africa"));
        Assert.True(GameConstants.isItemUnlocked("Africa_1"));
    }
}

public class RoundUpTests : Play
{
    [Fact]
    public void HalfTimePausesTheClockContinueResumesItFullTimeShowsTheSummary()
    {
        SceneManager.LoadScene("Football_Match");
        Frame();
        GameStatsScript.ownTeamPasses = 7;
        Frame(31);
        // About 31 s of frames reach half time. The clock then holds at about 2700, which is 45 ×
        // 60, for a whole second.
        float halfTime = CoreLevels.instance.timeMatch;
        Frame(1);
        Assert.Equal(halfTime, CoreLevels.instance.timeMatch);
        Assert.InRange(halfTime, 2700f, 2702f);
        var roundUp = GameObject.Find("RoundUp");
        Assert.Equal(("Half Time", "7", "Brazil"), (Text("Round", roundUp), Text("Passes", roundUp), Text("OtherTeam", roundUp)));
        Assert.Null(GameObject.Find("HUD"));
        Assert.Null(GameObject.Find("Referee"));
        roundUp.GetComponent<RoundUpMenuListener>().continueButtonClicked();
        Frame();
        // Continue destroys the round-up and brings back the HUD and referee. The clock then moves
        // past its half-time value.
        Assert.False(roundUp);
        Assert.NotNull(GameObject.Find("HUD"));
        Assert.NotNull(GameObject.Find("Referee"));
        Frame(1);
        Assert.True(CoreLevels.instance.timeMatch > halfTime);
        PlayToFullTime(CoreGame.inGame);
        Assert.Equal(90f, CoreGame.gameTime);
        Assert.Equal("Summary", Text("Round", GameObject.Find("RoundUp")));
        GameObject.Find("RoundUp").GetComponent<RoundUpMenuListener>().continueButtonClicked();
        Frame();
        Assert.NotNull(GameObject.Find("MatchEndQuick"));
        // In this default mode, continuing from the summary shows MatchEndQuick and no rating
        // menu.
        Assert.Null(GameObject.Find("RateMenu"));
    }

    [Fact]
    public void InjuriesEndTheMatchWithALossOrAWinAndThreeWinsAskForARating()
    {
        SceneManager.LoadScene("Football_Match");
        Frame();
        // The status line is chosen from the two injury totals when the round-up opens. With 6 own
        // and 2 opponent injuries it reads as a loss; reopening with 7 opponent injuries reads as
        // a win.
        CoreGame.inGame.gameOver = true;
        GameStatsScript.totalOwnPlayerDeaths = 6;
        GameStatsScript.totalOpponentDeaths = 2;
        var roundUp = Open("RoundUp");
        Assert.Equal(("Game Over", "6", "2"), (Text("Round", roundUp), Text("Injuries", roundUp), Text("OtherInjuries", roundUp)));
        // The status text contains a non-breaking space, which the expected string must match.
        Assert.StartsWith("You\u00A0loosed.", Text("Status", roundUp));
        GameStatsScript.totalOpponentDeaths = 7;
        Assert.StartsWith("You\u00A0Win.", Text("Status", Open("RoundUp")));

        // With 3 saved wins in sudden death, continuing shows MatchEndLeague and the rating menu.
        PlayerPrefs.SetInt("MatchesWon", 3);
        GameModeManager.mode = GameModeManager.GameMode.SUDDEN_DEATH;
        roundUp.GetComponent<RoundUpMenuListener>().continueButtonClicked();
        Frame();
        Assert.NotNull(GameObject.Find("MatchEndLeague"));
        Assert.NotNull(GameObject.Find("RateMenu"));
    }
}

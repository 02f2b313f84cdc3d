/*
 * Drives each menu through its listener methods the way taps would, then checks labels, sprites,
 * static game state and PlayerPrefs. Every class derives from Play, whose constructor resets the
 * engine, PlayerPrefs and the static fields and loads MainMenu, so each test starts from launch
 * state, with Brazil as the player's team. Open instantiates a prefab and runs one frame so its
 * setup has run before any assertion. Frame is called again after a handler whenever the check
 * needs a Destroy or scene load to take effect, since a destroyed GameObject then compares as
 * false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AlertDialogTests : Play
{
    [Fact]
    public void ShowsTheLocalizedTextOkFiresTheHandlersAndCloseDropsThem()
    {
        // The handler is added through the static event before any dialog exists. The later OK on
        // a fresh dialog leaves fired at 1, which shows that closing dropped it.
        int fired = 0;
        AlertDialogManager.AlertDialogConfirmButtonClicked += () => fired++;
        // These statics are read when the dialog opens, so they must be set before Open. With
        // Spanish active, the English description comes out as "perdiste el desafío.".
        AlertDialogManager.descriptionText = "you lost the challenge.";
        AlertDialogManager.enableCloseButton = false;
        AlertDialogManager.shouldShowCoinWidget = true;
        Localization.language = "Spanish";
        var dialog = Open("AlertDialog");
        Assert.Equal("perdiste el desafío.", Text("Description", dialog));
        // Find skips inactive children, so null here means the dialog hid its close button.
        Assert.Null(Find("CloseButton", dialog));
        Assert.NotNull(Find("CoinWidget", dialog));
        dialog.GetComponent<AlertDialogManager>().okButtonClicked();
        Frame();
        Assert.Equal(1, fired);
        Assert.False(dialog);

        // The map opens the dialog itself. The coin flag is cleared first so this dialog should
        // hide the widget, and its close button is expected to show.
        var map = Open("WorldMap").GetComponent<WorldMapMenuListener>();
        AlertDialogManager.shouldShowCoinWidget = false;
        map.watchVideoButton();
        // Zeroed here so the check after closing shows that close restores timeScale to 1.
        Time.timeScale = 0;
        dialog = GameObject.Find("AlertDialog");
        Assert.NotNull(Find("CloseButton", dialog));
        Assert.Null(Find("CoinWidget", dialog));
        dialog.GetComponent<AlertDialogManager>().closeButtonClicked();
        Frame();
        Assert.False(dialog);
        Assert.Equal(1f, Time.timeScale);
        // Close cancels the video request. OK on a new dialog then runs no old handler and leaves
        // America_2 locked.
        Assert.False(map.watchVideoToUnlock);
        Open("AlertDialog").GetComponent<AlertDialogManager>().okButtonClicked();
        Assert.Equal(1, fired);
        Assert.False(GameConstants.isItemUnlocked("America_2"));
    }
}

public class EarnCoinsTests : Play
{
    [Fact]
    public void RewardedVideoAddsCoinsAndBackOpensTheMainMenu()
    {
        // PlayerPrefs start empty, so one rewarded video takes the total from 0 to 50, and the
        // header label follows.
        var menu = Open("EarnCoins");
        menu.GetComponent<EarnCoinsMenuListener>().ShowRewardVideo();
        Assert.Equal(50, GameConstants.totalCoins);
        Assert.Equal("50", Text("Coins", GameObject.Find("Header")));
        menu.GetComponent<EarnCoinsMenuListener>().backButtonClicked();
        Frame();
        Assert.False(menu);
        // Back loads a second MainMenu root next to the one Play loaded, so two roots share that
        // name.
        Assert.Equal(2, Engine.Roots().Count(g => g.name == "MainMenu"));
        Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
    }
}

public class TournamentTests : Play
{
    [Fact]
    public void StagesSkillsAndADrawOfFourOpponentsWithoutThePlayersTeam()
    {
        // Stage 0 is titled Qualifying and stage 3 Final. The skill text ends in '%', which is
        // trimmed before parsing.
        Assert.Equal("Qualifying", GameModeManager.tournamentMatchTitle(0));
        Assert.Equal("Final", GameModeManager.tournamentMatchTitle(3));
        int skill = int.Parse(GameModeManager.tournamentTeamsSkillLevelPercentage(3).TrimEnd('%'));
        Assert.InRange(skill, 90, 98);
        // The draw is random, so it is repeated 20 times. Each draw must give four distinct teams
        // without the player's Brazil, and the reset must empty the list and zero the match
        // number.
        for (int draw = 0; draw < 20; draw++)
        {
            GameModeManager.tournamentMatchNumber = 2;
            GameModeManager.tournamentRandomTeamSelection();
            Assert.Equal(4, GameModeManager.tornamentPlayingTeams.Cast<string>().Distinct().Count());
            Assert.DoesNotContain("Brazil", GameModeManager.tornamentPlayingTeams.Cast<string>());
            GameModeManager.tournamentQuitAndResetStaticVariables();
            Assert.Empty(GameModeManager.tornamentPlayingTeams);
            Assert.Equal(0, GameModeManager.tournamentMatchNumber);
        }
    }
}

public class LeagueTests : Play
{
    [Fact]
    public void FirstVisitDrawsAndSavesTheTableNextPicksTheOpponentBackOpensTheCareer()
    {
        // The continent is set to League before Open so the menu draws its table on this first
        // visit.
        GameConstants.selectedContinent = "League";
        var menu = Open("League");
        var rows = menu.GetComponent<LeaguaeLevelsMenuManager>().leaguaeTeamsRankingArray;
        Assert.Equal(10, rows.Count(r => r.activeSelf));
        Assert.Equal("Brazil", rows[0].GetComponentInChildren<UISprite>().spriteName);
        // Labels come back in hierarchy order: four zero statistics, then the team label.
        Assert.Equal(new[] { "0", "0", "0", "0", "Brazil FC" }, rows[0].GetComponentsInChildren<UILabel>().Select(l => l.text));
        string[] drawn = rows.Skip(1).Take(9).Select(r => r.GetComponentInChildren<UISprite>().spriteName).ToArray();
        // An intersection count of 9 shows that the nine drawn teams are distinct and all from
        // LeagueTeams.
        Assert.Equal(9, drawn.Intersect(ControllerScript.LeagueTeams).Count());
        // Reading PlayerPrefs back in the same order proves the menu saved the table when it drew
        // it.
        GameConstants.LoadleaguaeStaticVariablesValue();
        Assert.Equal(drawn, GameConstants.leaguaePlayingTeams.Cast<leaguaeTeam>().Skip(1).Select(t => t.name));

        // At match 0, Next takes row 1, the first drawn team, as the opponent and sets team2 to
        // the index that maps back to that name. It then opens VersusMenu and destroys the league
        // menu.
        menu.GetComponent<LeaguaeLevelsMenuManager>().nextButtonClicked();
        Frame();
        Assert.Equal(drawn[0], GameConstants.OpponentTeamName);
        Assert.Equal(drawn[0], ControllerScript.getTeamNameInt(ControllerScript.team2));
        Assert.NotNull(GameObject.Find("VersusMenu"));
        Assert.False(menu);

        menu = Open("League");
        menu.GetComponent<LeaguaeLevelsMenuManager>().backButtonClicked();
        Frame();
        Assert.NotNull(GameObject.Find("CareerMenu"));
        Assert.Equal(MenuManager.MenuState.CAREER_MENU, MenuManager.state);
    }

    [Fact]
    public void AfterMatchNineNextOnlySaves()
    {
        var menu = Open("League");
        // Set after Open so the table is drawn as on a normal first visit. At 9, Next keeps the
        // menu, opens no VersusMenu and only writes the number.
        GameConstants.leaguaeMatchNumber = 9;
        menu.GetComponent<LeaguaeLevelsMenuManager>().nextButtonClicked();
        Frame();
        Assert.True(menu);
        Assert.Null(GameObject.Find("VersusMenu"));
        Assert.Equal(9, PlayerPrefs.GetInt("leaguaeMatchNumber"));
    }
}

public class GameConstantsTests : Play
{
    [Fact]
    public void SavedTeamAndLeagueReadBack()
    {
        // Index 2 of the Africa list resolves to Ghana when the saved team is loaded back.
        GameConstants.saveMySelectedTeam("Africa", 2);
        GameConstants.loadMySelectedTeam();
        Assert.Equal(("Africa", 2, "Ghana"), (ControllerScript.myRegion, ControllerScript.team1, ControllerScript.team1Name));

        GameConstants.LoadleaguaeStaticVariablesValue();
        // With empty PlayerPrefs, loading gives an empty team list.
        Assert.Empty(GameConstants.leaguaePlayingTeams);
        GameConstants.leaguaeMatchNumber = 4;
        GameConstants.leaguaePlayingTeams.Add(new leaguaeTeam("Westgate", 7, 3, true, 2, 1, 1, true));
        GameConstants.SaveleaguaeStaticVariablesValue();
        // The match number is zeroed before loading so the 4 can only come from PlayerPrefs,
        // together with all eight fields of the saved team.
        GameConstants.leaguaeMatchNumber = 0;
        GameConstants.LoadleaguaeStaticVariablesValue();
        var team = (leaguaeTeam)Assert.Single(GameConstants.leaguaePlayingTeams);
        Assert.Equal((4, "Westgate", 7, 3, true, 2, 1, 1, true), (GameConstants.leaguaeMatchNumber, team.name, team.pointss, team.matchNumber, team.playing, team.win, team.lose, team.draw, team.alreadyPlayedWithHost));
    }
}

public class TeamSelectionTests : Play
{
    [Fact]
    public void OpensOnTheSavedTeamShowsARegionAndSavesTheChoice()
    {
        GameConstants.saveMySelectedTeam("Africa", 2);
        GameConstants.totalCoins = 70;
        var menu = Open("TeamSelection");
        var listener = menu.GetComponent<RegionTeamSelectionMenuListener>();
        Assert.Equal(ControllerScript.AfricanTeams, listener.regions.Select(r => r.GetComponentInChildren<UILabel>().text));
        // After 0.1 seconds the pointer `current` must sit under the saved team's entry,
        // regions[2].
        Frame(0.1f);
        Assert.Same(listener.regions[2].transform, listener.current.transform.parent);
        Assert.Equal("70", Text("Coins", GameObject.Find("Header")));

        // Choosing Europe refills the entries with its sprites, Germany first, and hides the
        // pointer until a team is chosen.
        listener.SelectContinent(Find("Europe", menu));
        Assert.Equal("Germany", listener.regions[0].GetComponent<UISprite>().spriteName);
        Assert.False(listener.current.activeSelf);
        // Entries are named from 1, so "4" saves index 3, which is Italy. After 0.6 seconds the
        // region and index are in PlayerPrefs and the menu is gone.
        listener.SelectCountry(Find("4", menu));
        Frame(0.6f);
        Assert.Equal(("Europe", 3, "Italy"), (PlayerPrefs.GetString("MyRegion"), PlayerPrefs.GetInt("MyTeam"), ControllerScript.team1Name));
        Assert.False(menu);
    }
}

public class SettingsTests : Play
{
    [Fact]
    public void LanguageTimeSoundLinksTutorialAndTwoTapReset()
    {
        var menu = Open("Settings");
        var settings = menu.GetComponent<SettingsMenuListener>();
        // One step up from English shows Español. Closing saves that choice as language index 1.
        settings.langUp();
        Assert.Equal("Español", Text("Language", menu));
        settings.closeButtonClicked();
        Frame();
        Assert.Equal(1, GameConstants.loadMyLanguage());

        menu = Open("Settings");
        settings = menu.GetComponent<SettingsMenuListener>();
        // The time factor goes from 1 to 2, on the label and in ControllerScript alike.
        settings.increaseTime();
        Assert.Equal(("2", 2), (Text("Time", menu), ControllerScript.getGamePlayTimeFactor()));
        settings.gameSoundOnOff();
        Assert.Equal("Btn_OFF", Find("SoundButton", menu).GetComponent<UISprite>().spriteName);
        Assert.False(ControllerScript.isSoundOn());
        // SendMessage("OnClick") delivers the same message a tap sends to the button.
        Find("MusicButton", menu).SendMessage("OnClick");
        Assert.Equal("Btn_OFF", Find("MusicButton", menu).GetComponent<UISprite>().spriteName);
        Find("MusicButton", menu).SendMessage("OnClick");
        Assert.True(ControllerScript.isSoundOn());
        Find("FacebookShareButton", menu).SendMessage("OnClick");
        Assert.Equal("Btn_OFF", Find("FacebookShareButton", menu).GetComponent<UISprite>().spriteName);
        // The links and the more-games ad are checked through the lines they write to the console,
        // which Printed captures.
        string printed = Printed(() =>
        {
            Find("FacebookButton", menu).SendMessage("OnClick");
            Find("RateUsButton", menu).SendMessage("OnClick");
            settings.moreGamesButtonClicked();
        });
        Assert.Contains("OpenURL: " + GameConstants.shareFacebook, printed);
        Assert.Contains("OpenURL: " + GameConstants.ratepopubUrl, printed);
        Assert.Contains("Ad: more games page", printed);

        // Tapping twice still leaves one OK handler; ConfirmHandlers reads the event's invocation
        // list through reflection. Spanish is still active, so the prompt is translated.
        settings.showTutorialButton();
        settings.showTutorialButton();
        Assert.Equal(1, ConfirmHandlers);
        Assert.Equal("¿necesitas más entrenamiento? toca ok para continuar", Text("Description", GameObject.Find("AlertDialog")));
        GameObject.Find("AlertDialog").GetComponent<AlertDialogManager>().okButtonClicked();
        Frame();
        // OK starts tutorial mode and loads the Football_Match scene.
        Assert.Equal(GameModeManager.GameMode.TUTORIAL, GameModeManager.mode);
        Assert.Equal("Football_Match", Application.loadedLevelName);
    }

    [Fact]
    public void LanguageAndTimeWrapResetNeedsTwoTapsRemoveAdsGoesWhenAdsAreOff()
    {
        var settings = Open("Settings").GetComponent<SettingsMenuListener>();
        // Stepping down from English and then up again returns to English.
        settings.langDown();
        Assert.Equal("Spanish", Localization.language);
        settings.langUp();
        Assert.Equal("English", Localization.language);
        // The factor wraps both ways: down from 1 gives 6, and up from 6 gives 1.
        settings.decreaseTime();
        Assert.Equal(6, ControllerScript.getGamePlayTimeFactor());
        settings.increaseTime();
        Assert.Equal(1, ControllerScript.getGamePlayTimeFactor());

        GameConstants.unlockItem("Africa");
        // The first tap only shows resetWarning and keeps every unlock. The second clears progress
        // and loads MainMenu, which removes the Settings menu.
        settings.clearAllProgress();
        Assert.True(settings.resetWarning.activeSelf);
        Assert.True(GameConstants.isItemUnlocked("Africa"));
        settings.clearAllProgress();
        Assert.False(GameConstants.isItemUnlocked("Africa"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Settings"));

        // AdsRemoved is set before Open because the menu hides RemoveAds at setup. The Facebook
        // button stays.
        PlayerPrefs.SetInt("AdsRemoved", 1);
        var menu = Open("Settings");
        Assert.Null(Find("RemoveAds", menu));
        Assert.NotNull(Find("FacebookButton", menu));
    }
}

public class WorldMapTests : Play
{
    [Fact]
    public void AnUnlockedTeamStartsItsChallengeAndEachVideoUnlocksOneNextTeam()
    {
        var menu = Open("WorldMap");
        var map = menu.GetComponent<WorldMapMenuListener>();
        // At launch only the first continent, America, is open.
        Assert.Equal(new[] { false, true, true, true, true }, map.continentLocks.Select(l => l.activeSelf));
        map.SelectContinent(Find("America", menu));
        Assert.Equal("Level 1 :- [ Score a goal to win first challenge ]", map.instructionLabel.text);
        // In America the first team is open and the second is locked.
        Assert.Equal(new[] { false, true }, map.teamLocks.Take(2).Select(l => l.activeSelf));

        // Two confirmed videos unlock America_2 and then America_3, while America_4 stays locked.
        // The pointer moves to regionTeams[2], the furthest open team.
        for (int video = 0; video < 2; video++)
        {
            // A second tap before OK adds no second reward.
            map.watchVideoButton();
            map.watchVideoButton();
            GameObject.Find("AlertDialog").GetComponent<AlertDialogManager>().okButtonClicked();
            Frame();
        }
        Assert.Equal(new[] { true, true, false }, new[] { 2, 3, 4 }.Select(team => GameConstants.isItemUnlocked("America_" + team)));
        Assert.Equal(new[] { false, false, true }, map.teamLocks.Skip(1).Take(3).Select(l => l.activeSelf));
        Assert.Same(map.regionTeams[2].transform, map.teamPointer.transform.parent);
        Assert.Contains("details?id=com.example.promogame", Printed(map.openPromoGame));

        // team2 is 0-based and selectedCountry 1-based, so entry "2" gives 1 and 2, the same
        // pairing Play.Challenge uses. The map then loads Entrance and is destroyed.
        string printed = Printed(() => map.SelectCountry(Find("2", menu)));
        Assert.Contains("MapLevelNo=2", printed);
        Assert.Equal((1, 2), (ControllerScript.team2, GameConstants.selectedCountry));
        Assert.Equal(GameModeManager.GameMode.WORLDMAP, GameModeManager.mode);
        Assert.Equal("Entrance", Application.loadedLevelName);
        Assert.False(menu);
    }

    [Fact]
    public void LockedContinentAndLockedTeamShowTheirDialogsAndBackStepsBack()
    {
        var menu = Open("WorldMap");
        var map = menu.GetComponent<WorldMapMenuListener>();
        // A locked continent opens the alert dialog and leaves the continent list showing.
        map.SelectContinent(Find("Africa", menu));
        Assert.Equal("win against all the team of current region to unlock me.", Text("Description", GameObject.Find("AlertDialog")));
        Assert.True(map.continentParent.activeSelf);

        map.SelectContinent(Find("America", menu));
        // A locked team opens InsufficientDialog, loads no scene and hides the watch-video sprite.
        map.SelectCountry(Find("3", menu));
        Assert.Equal("defeat the current team first to play against me.", Text("Description", GameObject.Find("InsufficientDialog")));
        Assert.NotEqual("Entrance", Application.loadedLevelName);
        Assert.False(map.watchVideoButtonSprite.activeSelf);

        // The first Back returns from the team list to the continents. The second destroys the map
        // and opens another MainMenu.
        map.backButtonClicked();
        Assert.True(map.continentParent.activeSelf);
        Assert.False(map.countryList.activeSelf);
        map.backButtonClicked();
        Frame();
        Assert.False(menu);
        Assert.Equal(2, Engine.Roots().Count(g => g.name == "MainMenu"));
    }
}

/*
 * Holds the twelve team names of each region, the player's and opponent's team numbers, and the
 * settings kept in PlayerPrefs, and changes scenes by name. Region names map to arrays through
 * getTeamsOfRegion, which GameConstants and CoreGame use to turn a saved index or a team count
 * into names. Setting readers fall back to a default when their key was never saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The teams, the player's saved settings, and the scene changes.
/// </summary>
public static class ControllerScript
{
    public static int team1, team2;
    public static string team1Name, myRegion = "America";

    public static string[] AmericanTeams = { "Brazil", "Argentina", "USA", "Mexico", "Uruguay", "Colombia", "Chile", "Peru", "Canada", "Ecuador", "Paraguay", "Costa Rica" };
    public static string[] AfricanTeams = { "Nigeria", "Cameroon", "Ghana", "Senegal", "Egypt", "Morocco", "Algeria", "Tunisia", "Ivory Coast", "South Africa", "Mali", "Zambia" };
    public static string[] AsianTeams = { "Japan", "South Korea", "Iran", "Saudi Arabia", "China", "Qatar", "Iraq", "UAE", "Uzbekistan", "Jordan", "Oman", "India" };
    public static string[] OceanicTeams = { "Australia", "New Zealand", "Fiji", "Tahiti", "Papua New Guinea", "Solomon Islands", "Vanuatu", "Samoa", "Tonga", "New Caledonia", "Cook Islands", "American Samoa" };
    public static string[] EuropianTeams = { "Germany", "Spain", "France", "Italy", "England", "Portugal", "Netherlands", "Belgium", "Croatia", "Sweden", "Poland", "Denmark" };
    public static string[] LeagueTeams = { "North City", "Harbour United", "Lakeside Rovers", "Hill Athletic", "River Town", "Old Forest", "Port Wanderers", "Coast Albion", "Valley Rangers", "Kingsbridge", "Eastfield", "Westgate" };

    /// <summary>The saved team is loaded when the game first asks for a team.</summary>
    static ControllerScript()
    {
        // The field initializers above run before this body, so the team arrays exist when the
        // saved team is looked up, and the loaded region replaces the America default.
        GameConstants.loadMySelectedTeam();
    }

    public static string[] getArrayOfTopInternationalTeams
    {
        // A new array on each read, so a caller may reorder it freely.
        get { return new[] { "Brazil", "Germany", "Argentina", "Spain", "France", "Italy", "England", "Portugal", "Netherlands", "Belgium" }; }
    }

    /// <summary>A copy, so that shuffling it leaves LeagueTeams as it is.</summary>
    public static string[] getArrayOfLeagueTeams()
    {
        return (string[])LeagueTeams.Clone();
    }

    public static string[] getTeamsOfRegion(string region)
    {
        // Any region not listed, including America and null, gives the American teams; the arrays
        // returned are the shared ones, unlike getArrayOfLeagueTeams.
        switch (region)
        {
            case "Africa": return AfricanTeams;
            case "Asia": return AsianTeams;
            case "Oceania": return OceanicTeams;
            case "Europe": return EuropianTeams;
            case "League": return LeagueTeams;
            default: return AmericanTeams;
        }
    }

    /// <summary>The team at a 0-based index of the selected continent.</summary>
    public static string getTeamNameInt(int index)
    {
        // With selectedContinent set to Asia, index 2 gives Iran.
        return getTeamsOfRegion(GameConstants.selectedContinent)[index];
    }

    public static bool isPlayingFirstTime()
    {
        // True until playedFirstTime stores 1, since a missing key reads as 0.
        return PlayerPrefs.GetInt("PlayedFirstTime") == 0;
    }

    public static void playedFirstTime()
    {
        PlayerPrefs.SetInt("PlayedFirstTime", 1);
    }

    public static bool hasUserRatedApp()
    {
        return PlayerPrefs.GetInt("RatedApp") == 1;
    }

    /// <summary>A whole match lasts this many minutes, 1 to 6.</summary>
    public static void setGamePlayTimeFactor(int factor)
    {
        PlayerPrefs.SetInt("GamePlayTimeFactor", factor);
    }

    public static int getGamePlayTimeFactor()
    {
        // Defaults to 1; CoreGame advances 5400 / (factor * 60) ticks a second, so factor 2 gives
        // 45 a second and a match of 120 seconds.
        return PlayerPrefs.GetInt("GamePlayTimeFactor", 1);
    }

    public static bool isSoundOn()
    {
        // Sound is on until toggleSoundOnOff stores 0.
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void toggleSoundOnOff(bool on)
    {
        PlayerPrefs.SetInt("Sound", on ? 1 : 0);
    }

    public static void displayTutorial()
    {
        // The mode is set before the load, so the match scene's CoreGame reads it in Start.
        GameModeManager.mode = GameModeManager.GameMode.TUTORIAL;
        LoadGamePlayScene();
    }

    public static void LoadMainMenuScene()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public static void LoadGamePlayScene()
    {
        SceneManager.LoadScene("Football_Match");
    }

    public static void LoadEntranceScene()
    {
        SceneManager.LoadScene("Entrance");
    }
}

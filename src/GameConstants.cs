/*
 * Holds the static values that scenes and menus share, and wraps the PlayerPrefs keys for coins,
 * unlocks, the chosen team, language, wins, ad removal and the saved league. An unlock is a key
 * holding 1, named after a continent or after a continent and a team number. A missing key reads
 * as 0, so everything starts locked and every count at zero. The league table is saved as one
 * count key plus one comma-joined string per team, and loading rebuilds the list from them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The game's shared state, and the progress that is saved through PlayerPrefs.
/// </summary>
public static class GameConstants
{
    public enum AdRewardStates
    {
        Insufficient,
        MapLevel
    }

    public static string selectedContinent = "America";
    /// <summary>The 1-based number of the team tapped on the world map.</summary>
    public static int selectedCountry, lastCountryUnlocked, MapLevelNo, currentRound;
    /// <summary>
    /// AdController adds this to the coins after a rewarded video whose reward state is not
    /// MapLevel.
    /// </summary>
    public static int neededCoins = 50;
    public static string OpponentTeamName, leaguaeOppenentTeam;
    public static int leaguaeMatchNumber;
    public static ArrayList leaguaePlayingTeams = new ArrayList();
    public static string[] lang = { "English", "Spanish" };
    public static string shareFacebook = "https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.football";
    public static string ratepopubUrl = "https://play.google.com/store/apps/details?id=com.example.football";
    /// <summary>
    /// MapLevel makes a watched video unlock the next team on the map; any other value grants
    /// neededCoins.
    /// </summary>
    public static AdRewardStates rewardCurrentState;

    /// <summary>The coin balance that the header shows.</summary>
    public static int totalCoins
    {
        get { return PlayerPrefs.GetInt("Coins"); }
        // Each read goes to PlayerPrefs, so adding to it, as AdController does, reads and writes
        // the stored balance.
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    public static void unlockItem(string item)
    {
        // Keys look like Europe or America_3; CoreGame unlocks the next one after a won challenge.
        PlayerPrefs.SetInt(item, 1);
    }

    public static bool isItemUnlocked(string item)
    {
        return PlayerPrefs.GetInt(item) == 1;
    }

    public static void saveMySelectedTeam(string region, int index)
    {
        PlayerPrefs.SetString("MyRegion", region);
        PlayerPrefs.SetInt("MyTeam", index);
    }

    /// <summary>The first run plays America's first team.</summary>
    public static void loadMySelectedTeam()
    {
        ControllerScript.myRegion = PlayerPrefs.GetString("MyRegion", "America");
        ControllerScript.team1 = PlayerPrefs.GetInt("MyTeam");
        // With no saved keys, index 0 of the American teams gives Brazil.
        ControllerScript.team1Name = ControllerScript.getTeamsOfRegion(ControllerScript.myRegion)[ControllerScript.team1];
    }

    public static void saveMyLanguage(int index)
    {
        PlayerPrefs.SetInt("Language", index);
    }

    /// <summary>Selects the saved language and returns its index in lang.</summary>
    public static int loadMyLanguage()
    {
        int index = PlayerPrefs.GetInt("Language");
        // Index 0, the default, selects English, and 1 selects Spanish.
        Localization.language = lang[index];
        return index;
    }

    public static void SaveleaguaeStaticVariablesValue()
    {
        PlayerPrefs.SetInt("leaguaeMatchNumber", leaguaeMatchNumber);
        PlayerPrefs.SetInt("leaguaeTeams", leaguaePlayingTeams.Count);
        for (int i = 0; i < leaguaePlayingTeams.Count; i++)
        {
            leaguaeTeam t = (leaguaeTeam)leaguaePlayingTeams[i];
            // Eight fields per team in a fixed order that Load parses back by position: a name,
            // two ints, a flag, three ints and a flag, the flags written as True or False for
            // bool.Parse to read.
            PlayerPrefs.SetString("leaguaeTeam" + i, string.Join(",", t.name, t.pointss, t.matchNumber, t.playing, t.win, t.lose, t.draw, t.alreadyPlayedWithHost));
        }
    }

    /// <summary>Leaves an empty list when no league is saved.</summary>
    public static void LoadleaguaeStaticVariablesValue()
    {
        leaguaeMatchNumber = PlayerPrefs.GetInt("leaguaeMatchNumber");
        // A new list replaces the old, so loading never adds to teams already held.
        leaguaePlayingTeams = new ArrayList();
        for (int i = 0; i < PlayerPrefs.GetInt("leaguaeTeams"); i++)
        {
            string[] v = PlayerPrefs.GetString("leaguaeTeam" + i).Split(',');
            leaguaePlayingTeams.Add(new leaguaeTeam(v[0], int.Parse(v[1]), int.Parse(v[2]), bool.Parse(v[3]), int.Parse(v[4]), int.Parse(v[5]), int.Parse(v[6]), bool.Parse(v[7])));
        }
    }

    public static string getClubName()
    {
        // For example, Brazil gives Brazil FC.
        return ControllerScript.team1Name + " FC";
    }

    /// <summary>CoreGame.gamefinished saves each win.</summary>
    public static int totalNumberOfMatchesWon()
    {
        return PlayerPrefs.GetInt("MatchesWon");
    }

    public static bool shouldDisplayAds()
    {
        // In AdController only interstitials check this; a missing key means ads are shown.
        return PlayerPrefs.GetInt("AdsRemoved") == 0;
    }

    public static void SuddenDeathQuitAndResetStaticVariables()
    {
        // Stats, the clock and the menu state are reset before the main menu is loaded, so that
        // scene starts from these values.
        GameStatsScript.resetValues();
        CoreGame.gameTime = 0;
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        ControllerScript.LoadMainMenuScene();
    }
}

/*
 * Holds the active game mode plus static tournament state that several menus read: the match
 * counter, a total of four matches and the chosen opponent list, which
 * tournamentQuitAndResetStaticVariables empties.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameModeManager : MonoBehaviour
{
    public enum GameMode 
    {
        NONE,
        QUICK_MATCH,
        WORLDMAP,
		TUTORIAL,
		DAILY_CHALLENGE,
		TOURNAMENT,
		WORLDCUP,
		LEAGUE,
		SUDDEN_DEATH,
		QUARTERFINAL,
		WCKNOCKOUTS,
		TRAINING,
		KNOCKOUT,
		MAP,
      
       
    };

	public static GameMode mode;
	public static int tournamentMatchNumber=0,tournamentTotalMatches=4;
	public static ArrayList tornamentPlayingTeams=new ArrayList();

	public static string tournamentMatchTitle(int matchNumber)
	{
		string[] stagesName = {"Qualifying","First Round","Semi Final","Final"};
		return stagesName [matchNumber];
	}
	public static string tournamentTeamsSkillLevelPercentage(int matchNumber)
	{
		int[] skillLevels = { 60, 70, 80, 90 };
		// Example: matchNumber 2 gives 80 plus a random 0 to 8, so "80%" to "88%"; an index
		// outside 0 to 3 throws.
		return string.Empty + (skillLevels [matchNumber] + UnityEngine.Random.Range (0, 9)) + "%";
	}

	public static void tournamentRandomTeamSelection()
	{
		if (tornamentPlayingTeams == null) {
			tornamentPlayingTeams = new ArrayList ();
		}
		string[] teamArry = ControllerScript.getArrayOfTopInternationalTeams;
		// Range(0, 9) draws from the first nine teams only. A repeat or the player's own team
		// redraws recursively, and each new team recurses again until four are held.
		int random = UnityEngine.Random.Range (0, 9);
		string team = teamArry [random];
		if (!tornamentPlayingTeams.Contains (team) && !team.Equals (ControllerScript.team1Name)) {
			tornamentPlayingTeams.Add (team);
			Debug.Log(ControllerScript.team1+ " VS "+team);
			if (tornamentPlayingTeams.Count < tournamentTotalMatches) {
				tournamentRandomTeamSelection ();
			}
		} else {
			tournamentRandomTeamSelection ();
		}
	}
	public static void tournamentQuitAndResetStaticVariables()
	{
		tornamentPlayingTeams.Clear ();
		tournamentMatchNumber = 0;
	}
}

/*
 * Shows the league table. Start loads the saved league and, when the match counter is 0 and the
 * list is empty, builds and saves a new ten-team league. It then fills one ranking row per team in
 * list order, hides spare rows and marks as playing the first team whose matchNumber equals the
 * current match. The next button takes as opponent the first team, other than the player's own,
 * not yet played with the host, and opens the versus menu. All league state lives in static
 * GameConstants fields.
 */
using UnityEngine;
using System.Collections;
public class LeaguaeLevelsMenuManager : MonoBehaviour {

	public UILabel matchTitleLabel,matchSubTitleLabel;
	public GameObject[] leaguaeTeamsRankingArray;
	public GameObject menuItemsWidget;
	void Awake()
	{


	}
	public void loadleaguaeTeams()
	{


		GameConstants.LoadleaguaeStaticVariablesValue ();
		
		matchTitleLabel.text = GameConstants.leaguaeMatchNumber.ToString();


		Debug.Log("enter in leaguae playing teams.   2   ");

		if ((GameConstants.leaguaeMatchNumber == 0) &&
			(GameConstants.leaguaePlayingTeams.Count <= 0)) {

			Debug.Log("checking leaguae sledon ");
			leaguaeRandomTeamSelection ();
			GameConstants.SaveleaguaeStaticVariablesValue ();

		} else {
		
		}
	}
	void Start () {


	
		loadleaguaeTeams ();

		for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++) {
			
			leaguaeTeam ltm = (leaguaeTeam)GameConstants.leaguaePlayingTeams [i];
			// Row i shows list entry i, and its first five child labels are read as win, lose,
			// draw, points and name, so the row prefab's label order must match.
			leaguaeTeamsRankingArray [i].GetComponentInChildren<UISprite> ().spriteName = ltm.name;
			UILabel[] labels = leaguaeTeamsRankingArray [i].GetComponentsInChildren<UILabel> ();
			labels [0].text = ltm.win.ToString ();
			labels [1].text = ltm.lose.ToString ();
			labels [2].text = ltm.draw.ToString ();
			labels [3].text = ltm.pointss.ToString ();
			labels [4].text = ltm.name;
			if (leaguaeTeamsRankingArray [i].GetComponentInChildren<UISprite> ().spriteName == ControllerScript.team1Name) {
				labels [4].text = GameConstants.getClubName();
			}
		}

		if (leaguaeTeamsRankingArray.Length > GameConstants.leaguaePlayingTeams.Count) {
			for (int i = leaguaeTeamsRankingArray.Length-1; i >= GameConstants.leaguaePlayingTeams.Count; i--) {
			
				leaguaeTeamsRankingArray [i].SetActive (false);
			}
		}

		for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++) {

			leaguaeTeam ltm = (leaguaeTeam)GameConstants.leaguaePlayingTeams [i];

			if (ltm.matchNumber == GameConstants.leaguaeMatchNumber) {
				ltm.playing = true;
				break;
			}
		}
	}
	

	public void nextButtonClicked()
	{
		if (GameConstants.leaguaeMatchNumber == 9) {
			GameConstants.SaveleaguaeStaticVariablesValue ();
		} else {


		for (int i = 0; i < GameConstants.leaguaePlayingTeams.Count; i++) {
			
			leaguaeTeam ltm = (leaguaeTeam)GameConstants.leaguaePlayingTeams [i];
			
			if (!ltm.alreadyPlayedWithHost && ltm.name!=ControllerScript.team1Name) {
				ltm.alreadyPlayedWithHost=true;
				GameConstants.leaguaeOppenentTeam=ltm.name;
				
				// Searches team indices 0 to 11 for the opponent's name and sets team2 to the
				// matching index; team2 is left unchanged when no index matches.
				for (int t=0; t<=11; t++) {
					
					if (GameConstants.leaguaeOppenentTeam==ControllerScript.getTeamNameInt(t)) {
						
						ControllerScript.team2 = t;
						
						
					}
					
					
				}
				
				break;
				
			}
		}




		GameConstants.OpponentTeamName=GameConstants.leaguaeOppenentTeam;
		MenuManager.state= MenuManager.MenuState.VERSUS_MENU ;
		Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
		Destroy(transform.root.gameObject);

		}

	}

	public void backButtonClicked()
	{

		MenuManager.state=MenuManager.MenuState.CAREER_MENU ;
		Instantiate(Resources.Load("Menus/CareerMenu"));
		Destroy(transform.root.gameObject);
	}
	public void leaguaeRandomTeamSelection()
	{
		string[] teamArry = ControllerScript.getArrayOfLeagueTeams ();
		
		if (GameConstants.leaguaePlayingTeams == null) {
			GameConstants.leaguaePlayingTeams = new ArrayList ();
		}
		
		// The player's team is added first, then nine opponents from the shuffled league list. The
		// player's team is given 10 in the third constructor argument, and each opponent gets its
		// loop index j, 0 to 8.
		leaguaeTeam t = new leaguaeTeam (ControllerScript.team1Name, 0, 10, true, 0, 0, 0, false);
		
		GameConstants.leaguaePlayingTeams.Add (t);
		
		teamArry = reshuffle (teamArry);
		
		int i = 0;
		
		for (int j = 0; j < 9; j++) {
			
			if (teamArry [i].Equals (ControllerScript.team1Name)) {
				
				i++;
				
			}
			
			t = new leaguaeTeam (teamArry [i], 0, j, false, 0, 0, 0, false);
			
			GameConstants.leaguaePlayingTeams.Add (t);
			
			
			i++;
			
		}
		

	}

	string[] reshuffle(string[] names)
	{
		// Shuffles in place: position i swaps with a random position from i to the end (Range's
		// int max is exclusive), so the caller's array itself is reordered and returned.
		for (int i=0; i< names.Length; i++) {
			string first=names [i];
			int random=Random.Range(i,names.Length);
			names [i] = names [random];
			names[random]=first;
		}
		return names;
	}
}

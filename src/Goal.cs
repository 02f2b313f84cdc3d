/*
 * Detects the ball entering this goal's trigger outside training and credits the side by the
 * keeper's tag. A goal on the GoalKeeper_Opponent side scores for the local team and also raises
 * CoreLevels goals, and a goal on the GoalKeeper side scores for the visitors. It then fills the
 * static GoalHud fields, swaps the HUDs and grows the goal label. After 0.4 seconds it moves
 * CoreGame to PRE_GOAL and shrinks the label, and 1.6 seconds later it re-enables the keeper's
 * collider. ingame.isGoalScored blocks repeat scoring while it is set.
 */
using UnityEngine;

public class Goal : MonoBehaviour {

	public Ball Ball;
	public GameObject goalKeeper;	
	public CoreGame ingame;	
	public MeshFilter red;
	GameObject goalLabel;

	Vector3[] arrayOriginalVertices;
	
	public GameObject gameplayHud;
	public GameObject goalHud;

	// Use this for initialization
	void Start () {
		// The goal HUD starts hidden in matches and is shown only when a goal is scored.
		if(GameModeManager.mode != GameModeManager.GameMode.TRAINING)
		{
			goalHud.SetActive(false);
		}
		if(goalKeeper)
		{
			// Gives the keeper a back-reference to the goal it guards.
			goalKeeper.GetComponent<GoalKeeper>().goal = this;
		}
		Ball = (Ball) FindObjectOfType(typeof(Ball));
		goalLabel = GameObject.FindGameObjectWithTag("GoalLabel");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other)
	{	
		// A ball held by the keeper in PASS_HAND does not count, and isGoalScored stops a second
		// count.
		if (other.gameObject.tag == "Ball" && GameModeManager.mode != GameModeManager.GameMode.TRAINING && goalKeeper.GetComponent<GoalKeeper>().GetState() != GoalKeeper.GoalKeeper_State.PASS_HAND && !ingame.isGoalScored)
		{			
			Vector3 fwd = other.gameObject.GetComponent<Rigidbody>().velocity;
			fwd = transform.InverseTransformDirection(fwd);
			this.Ball.owner = null;
			
			// The keeper's collider stays off until enableCollider runs, 2.0 seconds after the
			// goal.
			goalKeeper.GetComponent<CapsuleCollider>().enabled = false;
			if(goalKeeper && goalKeeper.tag == "GoalKeeper_Opponent" && ingame.GetState() != CoreGame.InGameState.GOAL)
			{
				// For example, score_local going from 1 to 2 also sets ownTempTeamGoals to 2.
				ingame.score_local++;
				CoreLevels.instance.goals++;
				GameStatsScript.ownTempTeamGoals = ingame.score_local;
				ingame.scoredbylocal = true;
				ingame.scoredbyvisiting = false;
				SoundEffectManager.instance.playGoalSound();

			}
			if(goalKeeper && goalKeeper.tag == "GoalKeeper" && ingame.GetState() != CoreGame.InGameState.GOAL )
			{
				ingame.score_visiting++;
				GameStatsScript.otherTempTeamGoals = ingame.score_visiting;
				ingame.scoredbylocal = false;
				ingame.scoredbyvisiting = true;
				SoundEffectManager.instance.playGoalSound();
			}
			Camera.main.GetComponent<CoreGame>().timeToChangeState = 0;
			iTween.ScaleTo(goalLabel, iTween.Hash("x", 1, "y", 1,"time",0.5f,"easeType","easeinoutbounce"));

			if(GameModeManager.mode != GameModeManager.GameMode.TRAINING)
			{
				if(ingame.scoredbylocal)
				{
					// The GoalHud values are static, so they are set before the HUD object is
					// activated.
					GoalHud.totalGoals = ingame.score_local.ToString();

				    if(GameModeManager.mode == GameModeManager.GameMode.WORLDCUP || GameModeManager.mode == GameModeManager.GameMode.QUARTERFINAL)
					{
						GoalHud.flag = ControllerScript.team1Name;
						GoalHud.teamName = ControllerScript.team1Name;
					}
					else
					{
						GoalHud.flag = ControllerScript.team1Name;
						GoalHud.teamName = ControllerScript.team1Name;
					}
				}
				else
				{
					GoalHud.totalGoals = ingame.score_visiting.ToString();
					GoalHud.flag = ControllerScript.getTeamNameInt(ControllerScript.team2);
					GoalHud.teamName = ControllerScript.getTeamNameInt(ControllerScript.team2);
				}

				goalHud.SetActive(true);
				gameplayHud.SetActive(false);
			}
			ingame.isGoalScored=true;
            Invoke("changeState", 0.4f);
		}
	}

    void changeState()
    {
        // The label shrinks after a 1.0 second delay over 0.5 seconds, so it is gone before the
        // collider returns at 1.6 seconds.
        Camera.main.GetComponent<CoreGame>().SetState(CoreGame.InGameState.PRE_GOAL);
        iTween.ScaleTo(goalLabel, iTween.Hash("x", 0, "y", 0, "delay", 1.0f,"time", 0.5f, "easeType", "easeinoutbounce"));
        Invoke("enableCollider", 1.6f);
    }

    void enableCollider()
    {
        goalKeeper.GetComponent<CapsuleCollider>().enabled = true;
    }
}

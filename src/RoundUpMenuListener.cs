/*
 * Builds the end-of-half or end-of-match summary. It copies both teams' names, flags and pass,
 * attack, goal and injury counts into labels, stops match audio, hides the HUD and referee, and
 * switches the ad state. Start picks one of three screens from CoreGame.gameTime and
 * CoreGame.gameOver. continueButtonClicked reads the same two values again to decide between
 * resuming the second half and moving to a match-end menu. It also relies on the hud reference and
 * isHalfTime that Start sets, so Start must have run first.
 */
using UnityEngine;

public class RoundUpMenuListener : MonoBehaviour {

    public UILabel totalPass;
    public UILabel totalAttacks;
    public UILabel totalGoals;
    public UILabel totalDeaths;

    public UILabel oTotalPass;
    public UILabel oTotalAttacks;
    public UILabel oTotalGoals;
    public UILabel oTotalDeaths;

    public UILabel ownTeamLabel;
    public UILabel otherTeamLabel;

    public UILabel status;

    public UISprite team1Flag;
    public UISprite team2Flag;

    public UILabel currentRoundLabel;

    /// <summary>
    /// Kept so continueButtonClicked can show the HUD again when the match resumes; it is null when
    /// no HUD-tagged object existed.
    /// </summary>
    GameObject hud;

    /// <summary>
    /// True when the game clock was below 70 as Start ran; continueButtonClicked reads it again.
    /// </summary>
    bool isHalfTime;

    GameObject crowd;

    // Use this for initialization
    void Start()
    {
        // The referee is hidden while the summary is up and is shown again only on the half-time
        // resume path.
        if (GameObject.FindGameObjectWithTag("MainCamera") && GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().referee != null)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().referee.SetActive(false);
        }

        GameConstants.loadMySelectedTeam();



        // Placeholder text; every branch below replaces it with half time, Game Over or summary.
        currentRoundLabel.text = string.Empty + GameConstants.currentRound;
        team1Flag.spriteName = ControllerScript.team1Name;
        team2Flag.spriteName = ControllerScript.getTeamNameInt(ControllerScript.team2);
        ownTeamLabel.text = ControllerScript.team1Name;
        otherTeamLabel.text = ControllerScript.getTeamNameInt(ControllerScript.team2);
        // The English team name is used as the UILocalize key, and the table is reloaded so the
        // label is redrawn in the current language. The same pattern follows every text change
        // below.
        otherTeamLabel.GetComponent<UILocalize>().key = otherTeamLabel.text;
        Localization.LoadAndSelect(Localization.language);

        totalPass.text = string.Empty + GameStatsScript.ownTeamPasses;
        totalAttacks.text = string.Empty + GameStatsScript.ownTeamAttacks;
        totalGoals.text = string.Empty + GameStatsScript.ownTeamGoals;
        totalDeaths.text = string.Empty + GameStatsScript.totalOwnPlayerDeaths;

        oTotalPass.text = string.Empty + GameStatsScript.otherTeamPasses;
        oTotalAttacks.text = string.Empty + GameStatsScript.otherTeamAttacks;
        oTotalGoals.text = string.Empty + GameStatsScript.otherTeamGoals;
        oTotalDeaths.text = string.Empty + GameStatsScript.totalOpponentDeaths;


        SoundEffectManager.instance.stopMatchBackgroundSound();
        SoundEffectManager.instance.playWhislteSound();
        SoundEffectManager.instance.playRoundUpSound();



        hud = GameObject.FindGameObjectWithTag("HUD");
        if (hud != null)
        {
            hud.SetActive(false);
        }


        // With gameTime 45 and gameOver false, the half-time screen shows. With gameTime 45 and
        // gameOver true, the game-over branch runs, since gameOver is tested in both of the first
        // two conditions. With gameTime 90 and gameOver false, the final summary branch runs. Here
        // the MainCamera object must exist and carry CoreGame, because its component is read
        // directly.
        isHalfTime = (CoreGame.gameTime < 70);
        if (isHalfTime && !GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().gameOver)
        {
            // Time scale is restored to 1 on the half-time and game-over paths. The final summary
            // path leaves it unchanged until Continue is pressed.
            Time.timeScale = 1.0f;
            currentRoundLabel.text = "half time";
            currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
            Localization.LoadAndSelect(Localization.language);

            GameObject uiThing = GameObject.FindGameObjectWithTag("UI");
            if (uiThing != null)
            {
                // The ad state is set and applied only when a UI-tagged object exists.
                AdConstants.currentState = AdConstants.States.OnHalfSummaryMenu;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

            }
        }
        else if (GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().gameOver)
        {
            Time.timeScale = 1.0f;


            // A game over with injuries on either side shows the knock-out result; with no
            // injuries it shows the ordinary summary instead.
            if (GameStatsScript.totalOwnPlayerDeaths > 0 || GameStatsScript.totalOpponentDeaths > 0)
            {
                currentRoundLabel.text = "Game Over";

                // ScaleFrom with pingpong keeps the injury counters pulsing between 0.8 scale and
                // their own scale, and ignoretimescale keeps them moving regardless of
                // Time.timeScale.
                iTween.ScaleFrom(oTotalDeaths.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                         "Time", 0.5f,
                                                         "ignoretimescale", true,
                                                         "isLocal", true,
                                                         "EaseType", "easeOutBounce",
                                                         "looptype", "pingpong"));
                iTween.ScaleFrom(totalDeaths.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                         "Time", 0.5f,
                                                         "ignoretimescale", true,
                                                         "isLocal", true,
                                                         "EaseType", "easeOutBounce",
                                                         "looptype", "pingpong"));
                currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
                Localization.LoadAndSelect(Localization.language);
                // Fewer or equal own injuries show the win message, so a tie is reported as a win:
                // 3 own against 3 opponent gives the second message.
                if (GameStatsScript.totalOwnPlayerDeaths > GameStatsScript.totalOpponentDeaths)
                {
                    status.text = "You\u00A0loosed.\u00A0All\u00A0of\u00A0your\u00A0players\u00A0got\u00A0injured,\u00A0you\u00A0are\u00A0unable\u00A0to\u00A0continue\u00A0match";
                }
                else
                {
                    status.text = "You\u00A0Win.\u00A0Opposition\u00A0team\u00A0players\u00A0are\u00A0all\u00A0injured\u00A0and\u00A0unable\u00A0to\u00A0continue\u00A0match";
                }


                // The full sentence is the localization key, so its wording must match an entry in
                // the localization table to be translated.
                status.GetComponent<UILocalize>().key = status.text;
                Localization.LoadAndSelect(Localization.language);

            }

            else
            {

                currentRoundLabel.text = "summary";

                currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;


                // On the summary screens the goal counters pulse instead of the injury counters.
                iTween.ScaleFrom(oTotalGoals.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                        "Time", 0.5f,
                                                        "ignoretimescale", true,
                                                        "isLocal", true,
                                                        "EaseType", "easeOutBounce",
                                                        "looptype", "pingpong"));
                iTween.ScaleFrom(totalGoals.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                         "Time", 0.5f,
                                                         "ignoretimescale", true,
                                                         "isLocal", true,
                                                         "EaseType", "easeOutBounce",
                                                         "looptype", "pingpong"));
                // Cleared so the status label shows no injury message on the ordinary summary.
                status.text = string.Empty;
                status.GetComponent<UILocalize>().key = status.text;
                Localization.LoadAndSelect(Localization.language);



            }


            GameObject uiThing = GameObject.FindGameObjectWithTag("UI");
            if (uiThing != null)
            {
                AdConstants.currentState = AdConstants.States.OnGameOver;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

            }
        }
        else
        {


            // Reached when the clock is at 70 or more and gameOver is false. The screen matches
            // the no-injury game-over summary.
            currentRoundLabel.text = "summary";

            currentRoundLabel.GetComponent<UILocalize>().key = currentRoundLabel.text;
            iTween.ScaleFrom(oTotalGoals.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                         "Time", 0.5f,
                                                         "ignoretimescale", true,
                                                         "isLocal", true,
                                                         "EaseType", "easeOutBounce",
                                                         "looptype", "pingpong"));
            iTween.ScaleFrom(totalGoals.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f,
                                                         "Time", 0.5f,
                                                         "ignoretimescale", true,
                                                         "isLocal", true,
                                                         "EaseType", "easeOutBounce",
                                                         "looptype", "pingpong"));
            status.text = string.Empty;
            status.GetComponent<UILocalize>().key = status.text;
            Localization.LoadAndSelect(Localization.language);


            GameObject uiThing = GameObject.FindGameObjectWithTag("UI");
            if (uiThing != null)
            {
                AdConstants.currentState = AdConstants.States.OnGameOver;
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

            }

        }
    }

    /// <summary>
    /// The half-time path resumes the same match in place; every other path replaces this menu with
    /// a match-end menu.
    /// </summary>
    public void continueButtonClicked()
    {

        Time.timeScale = 1.0f;

        if (isHalfTime && !GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().gameOver)
        {
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().isHalfTime = true;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().SetupGameAfterHalf();

            if (GameObject.FindGameObjectWithTag("MainCamera") && GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().referee != null)
            {
                GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CoreGame>().referee.SetActive(true);
            }

            // Destroy takes effect at the end of the frame, so the HUD and sound calls below still
            // run in this call.
            Destroy(gameObject.transform.root.gameObject);
            if (hud != null)
            {
                hud.SetActive(true);
            }

            SoundEffectManager.instance.stopMenuBackgroundSound();
            SoundEffectManager.instance.playMatchBackgroundSound();
            SoundEffectManager.instance.playWhislteSound();
        }
        else
        {

            // Sudden-death mode gets the league match-end menu; every other mode gets the
            // quick-match one.
            if (GameModeManager.mode == GameModeManager.GameMode.SUDDEN_DEATH)
            {
                Instantiate(InstantiateMenuManager.instance.matchendLeague);
            }
            else
            {
                Instantiate(InstantiateMenuManager.instance.matchendQuick);
            }




            // The rate prompt is stacked on top of the match-end menu once at least three matches
            // have been won and the user has not yet rated.
            if (GameConstants.totalNumberOfMatchesWon() >= 3 && !ControllerScript.hasUserRatedApp())
            {
                Instantiate(InstantiateMenuManager.instance.rateMenu);
            }


            // On this path the HUD hidden in Start stays hidden.
            Destroy(gameObject.transform.root.gameObject);

        }


    }

}

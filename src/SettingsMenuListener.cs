/*
 * Backs a settings panel and several standalone buttons that share this script and branch on their
 * GameObject name. Language is cycled through GameConstants.lang and saved only when the panel
 * closes. The match-time factor is cycled between 1 and 6 and stored at once, and sound is toggled
 * from the button's current sprite name. A two-tap reset wipes all PlayerPrefs and returns to the
 * main menu, while other handlers open menus, dialogs, links or ad states.
 */
using UnityEngine;
using System;

public class SettingsMenuListener : MonoBehaviour
{
    public UILabel languageLabel;
    public UILabel resetWarningLabel;
    public UILabel timeLabel;

    public GameObject settingBody;
    public GameObject soundButton;
    GameObject musicTitle;
    public GameObject resetWarning;
    public UISprite flag;
    /// <summary>
    /// Position in GameConstants.lang: loaded in Start, changed by langUp and langDown, and
    /// persisted by closeButtonClicked.
    /// </summary>
    int languageIndex;

    /// <summary>
    /// Taps on the reset button since this instance was created; closing and reopening the panel
    /// starts it again at 0.
    /// </summary>
    int resetCount;

    /// <summary>
    /// Steps forward and wraps: with four languages, index 3 goes to 0. Localization.language
    /// changes at once, but the index is saved only on close.
    /// </summary>
    public void langUp()
    {


        if (languageIndex < GameConstants.lang.Length - 1)
        {
            languageIndex = languageIndex + 1;
            Localization.language = GameConstants.lang[languageIndex];
        }
        else
        {
            languageIndex = 0;
            Localization.language = GameConstants.lang[languageIndex];
        }

    }

    /// <summary>
    /// Steps back and wraps: index 0 goes to the last entry.
    /// </summary>
    public void langDown()
    {
        if (languageIndex > 0)
        {
            languageIndex = languageIndex - 1;
            Localization.language = GameConstants.lang[languageIndex];
        }
        else
        {
            languageIndex = GameConstants.lang.Length - 1;
            Localization.language = GameConstants.lang[languageIndex];
        }
    }

    /// <summary>
    /// Reads the current factor from the label, so the label must hold integer text, which Awake
    /// sets. Values cycle from 1 to 6: 6 becomes 1, and any value above 6 also becomes 1.
    /// </summary>
    public void increaseTime()
    {
        int timeFactor = int.Parse(timeLabel.text);

        if (timeFactor < 6)
        {
            timeFactor = timeFactor + 1;
        }
        else
        {
            timeFactor = 1;
        }

        ControllerScript.setGamePlayTimeFactor(timeFactor);

        timeLabel.text = string.Empty + timeFactor;
    }

    /// <summary>
    /// Mirror of increaseTime: 3 becomes 2, 1 becomes 6, and any value below 1 also becomes 6.
    /// </summary>
    public void decreaseTime()
    {
        int timeFactor = int.Parse(timeLabel.text);

        if (timeFactor > 1)
        {
            timeFactor = timeFactor - 1;
        }
        else
        {
            timeFactor = 6;
        }


        ControllerScript.setGamePlayTimeFactor(timeFactor);

        timeLabel.text = string.Empty + timeFactor;


    }

    void Awake()
    {
        // Pops the panel in from zero scale over 0.6 s, independent of Time.timeScale.
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0,
                                                     "Time", 0.6f,
                                                     "ignoretimescale", true,
                                                     "EaseType", "easeOutBounce"));

        GameConstants.loadMySelectedTeam();
        flag.spriteName = ControllerScript.team1Name;

        resetWarning.SetActive(false);
        resetWarningLabel.text = string.Empty + resetCount;


        timeLabel.text = ControllerScript.getGamePlayTimeFactor().ToString();
    }

    // Use this for initialization
    void Start()
    {

        languageIndex = GameConstants.loadMyLanguage();


        if (ControllerScript.isSoundOn())
        {
            soundButton.GetComponent<UISprite>().spriteName = "Btn_ON";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_ON";

        }
        else
        {
            soundButton.GetComponent<UISprite>().spriteName = "Btn_OFF";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_OFF";

        }

        musicTitle = GameObject.FindGameObjectWithTag("music");

        // The same script sits on a RemoveAds button, which removes itself once ads are no longer
        // displayed.
        if (gameObject.name.Equals("RemoveAds") && !GameConstants.shouldDisplayAds())
        {
            Destroy(gameObject);
        }
    }


    public void gameSoundOnOff()
    {

        // The sprite name is the only record of the button's state here, so renaming the Btn_ON
        // sprite changes which way the toggle goes.
        if (soundButton.GetComponent<UISprite>().spriteName == "Btn_ON")
        {
            soundButton.GetComponent<UISprite>().spriteName = "Btn_OFF";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_OFF";
            ControllerScript.toggleSoundOnOff(false);
        }
        else
        {
            soundButton.GetComponent<UISprite>().spriteName = "Btn_ON";
            soundButton.GetComponent<UIButton>().normalSprite = "Btn_ON";
            ControllerScript.toggleSoundOnOff(true);

        }

    }


    // Update is called once per frame
    void Update()
    {

    }

    public void closeButtonClicked()
    {

        GameConstants.saveMyLanguage(languageIndex);

        Destroy(transform.root.gameObject);


    }

    public void teamSelectionButtonClicked()
    {


        Instantiate(InstantiateMenuManager.instance.teamSelection);
        Destroy(transform.root.gameObject);


    }


    /// <summary>
    /// NGUI sends OnClick to the clicked object. This handler branches on that object's name and
    /// does nothing for names not listed.
    /// </summary>
    void OnClick()
    {

        if (gameObject.name.Equals("FacebookButton"))
        {

            Application.OpenURL(GameConstants.shareFacebook);
        }
        if (gameObject.name.Equals("RateUsButton"))
        {

           
            Application.OpenURL(GameConstants.ratepopubUrl);
        }
        if (gameObject.name.Equals("MusicButton"))
        {


            if (gameObject.GetComponent<UISprite>().spriteName == "Btn_ON")
            {
                gameObject.GetComponent<UISprite>().spriteName = "Btn_OFF";
                ControllerScript.toggleSoundOnOff(false);
            }
            else
            {
                gameObject.GetComponent<UISprite>().spriteName = "Btn_ON";
                ControllerScript.toggleSoundOnOff(true);
            }

        }
        if (gameObject.name.Equals("FacebookShareButton"))
        {


            // Only the sprite flips here; no setting is stored.
            if (gameObject.GetComponent<UISprite>().spriteName == "Btn_ON")
            {
                gameObject.GetComponent<UISprite>().spriteName = "Btn_OFF";

            }
            else
            {
                gameObject.GetComponent<UISprite>().spriteName = "Btn_ON";

            }

        }



    }

    public void showTutorialButton()
    {
        // Removed first, so a second tap does not attach it twice. It removes itself when confirm
        // runs it, and the close button clears all handlers.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        AlertDialogManager.descriptionText = "need more training? tap ok to continue !!!";
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(InstantiateMenuManager.instance.alertMenu);


    }

    public void moreGamesButtonClicked()
    {


        GameObject uiThing = GameObject.FindGameObjectWithTag("UI");
        if (uiThing != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

        }
    }


    void AlertDialogConfirmButtonClicked()
    {

        ControllerScript.displayTutorial();
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }

    /// <summary>
    /// The first tap shows the warning with count 1. The second tap reaches 2, deletes every
    /// PlayerPrefs key, loads the main menu scene and resets the count.
    /// </summary>
    public void clearAllProgress()
    {



        resetCount = resetCount + 1;
        resetWarningLabel.text = string.Empty + resetCount;
        resetWarning.SetActive(true);

        if (resetCount >= 2)
        {
            resetWarning.SetActive(false);
            PlayerPrefs.DeleteAll();


            MenuManager.state = MenuManager.MenuState.MAIN_MENU;
            ControllerScript.LoadMainMenuScene();

            resetCount = 0;

        }



    }


}

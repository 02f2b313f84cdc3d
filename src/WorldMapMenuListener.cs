/*
 * Runs the world map menu in two views: a continent picker, and, for an unlocked continent, a grid
 * of its teams with lock icons, a pointer at the highest unlocked team and a watch-video button on
 * the next one. Unlock state is read from GameConstants keys made of a continent name, or that
 * name plus "_" and a 1-based team number. Picking an unlocked team stores the selection and loads
 * the entrance scene, while locked picks open an alert or an insufficient-amount dialog. The video
 * flow subscribes to AlertDialogManager's confirm event and, on OK, asks an AdController for a
 * rewarded ad.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;
                               
                             
public class WorldMapMenuListener : MonoBehaviour
{

    /// <summary>
    /// continentLocks runs from index 0 America to 4 Europe. regionTeams and teamLocks are slot
    /// arrays shared by every continent, where slot i belongs to team number i + 1.
    /// </summary>
    public GameObject continentParent, pointer, teamPointer, watchVideoButtonSprite, countryList;
    public GameObject[] continentLocks, regionTeams, teamLocks;
    public UILabel instructionLabel;
    /// <summary>
    /// Set in Start to the newest instance; AlertDialogManager's close button reads it to clear
    /// watchVideoToUnlock.
    /// </summary>
    public static WorldMapMenuListener share;

    /// <summary>
    /// Set by watchVideoButton and cleared by the alert's close button; the confirm handler starts
    /// a rewarded ad only while it is true.
    /// </summary>
    public bool watchVideoToUnlock;

    int index = 0;
    /// <summary>
    /// Team count of the continent shown last; both continent selectors set it before their lock
    /// loop reads it.
    /// </summary>
    int limit = 0;
    void Start()
    {
        // share is assigned first, and mode and menu state are set only after Starter has built
        // the map.
        share = this;
        Starter();
        AnalyticConstants.InitalCalls();
        MenuManager.state = MenuManager.MenuState.WORLD_MAP;
        GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
    }

    public void Starter()
    {

        // Unlocks America and its first team before any unlock check below reads them.
        GameConstants.unlockItem("America");
        GameConstants.unlockItem("America_1");

        continentParent.SetActive(true);
        countryList.SetActive(false);
        // The five blocks run in the fixed order America, Africa, Oceania, Asia, Europe. Each
        // unlocked continent hides its lock, disables every other continent's TweenColor, enables
        // its own and moves the pointer, so the one checked last wins. Example: with America and
        // Asia unlocked, the Asia block runs later, so index 3 is left as the only tweening
        // continent and the pointer ends at Asia's position.
        if (GameConstants.isItemUnlocked("America"))
        {
            continentLocks[0].SetActive(false);
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(-76f, 283f, 0);
        }
        else
        {
            // A locked continent keeps its lock object active and turns on the UISprite of the
            // lock's parent.
            continentLocks[0].transform.parent.GetComponent<UISprite>().enabled = true;
        }

        if (GameConstants.isItemUnlocked("Africa"))
        {
            continentLocks[1].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(62f, 20f, 0);
        }
        else
        {
            continentLocks[1].transform.parent.GetComponent<UISprite>().enabled = true;
        }

        if (GameConstants.isItemUnlocked("Oceania"))
        {
            continentLocks[2].SetActive(false);

            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(423f, -74f, 0);
        }
        else
        {
            continentLocks[2].transform.parent.GetComponent<UISprite>().enabled = true;
        }
        if (GameConstants.isItemUnlocked("Asia"))
        {
            continentLocks[3].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(662, 189f, 0);
        }
        else
        {
            continentLocks[3].transform.parent.GetComponent<UISprite>().enabled = true;
        }

        if (GameConstants.isItemUnlocked("Europe"))
        {
            continentLocks[4].SetActive(false);
            continentLocks[0].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[1].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[2].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[3].transform.parent.GetComponent<TweenColor>().enabled = false;
            continentLocks[4].transform.parent.GetComponent<TweenColor>().enabled = true;
            pointer.transform.localPosition = new Vector3(380f, 335f, 0);
        }
        else
        {
            continentLocks[4].transform.parent.GetComponent<UISprite>().enabled = true;
        }
    }

    void Update()
    {
        
    }

    public void SelectContinent(GameObject continent)
    {
        // Shown at the start of each selection; the lock loop below hides it again when the last
        // team is unlocked.
        watchVideoButtonSprite.SetActive(true);
        string continentString = continent.name;


        // The continent object's name is used as the unlock key, so each object must be named
        // exactly as one of the five keys compared below.
        if (GameConstants.isItemUnlocked(continentString))
        {
			SoundEffectManager.instance.playTypeWriterSound ();
			// Plays the typewriter sound now and again after two seconds through playSound, which
			// Invoke finds by name.
			Invoke("playSound",2f);
			continentParent.SetActive(false);
            GameConstants.selectedContinent = continentString;
            countryList.SetActive(true);
			// Level values are prepared before the lock loop reads statements from
			// CoreLevels.levelsArray.
			CoreLevels.instance.SetLevelValues ();
            if (GameConstants.selectedContinent.Equals("America"))
            {
                // Each branch sets limit to the continent's team count and fills slots 0 to limit
                // - 1 from that array. regionTeams must hold at least limit slots, and slots past
                // limit are left as they were.
                limit = ControllerScript.AmericanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                    // The normal and disabled button sprites also take the team sprite, so the
                    // slot shows the same image in either state.
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];
                }

            }
            else if (GameConstants.selectedContinent.Equals("Africa"))
            {
                limit = ControllerScript.AfricanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Asia"))
            {
             
                limit = ControllerScript.AsianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Oceania"))
            {
                limit = ControllerScript.OceanicTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Europe"))
            {
                limit = ControllerScript.EuropianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
                }
            }
            // Walks team numbers 1 to limit. Every unlocked team has its lock hidden and moves the
            // pointer, the instruction label and the video button, so all three end at the highest
            // unlocked team. Example: teams 1 to 3 unlocked out of 8 leave the pointer at slot 2,
            // the label on "Level 3" with levelsArray[2], and the video button at slot 3 for team
            // 4.
            for (int i = 1; i <= limit; i++)
            {
                if (GameConstants.isItemUnlocked(continentString + "_" + i))
                {
                    GameConstants.lastCountryUnlocked = i;
					// Team i reads levelsArray entry i - 1, so levelsArray needs at least limit
					// entries.
					instructionLabel.text="Level "+GameConstants.lastCountryUnlocked+" :- [ "+ CoreLevels.levelsArray[GameConstants.lastCountryUnlocked-1].statement +" ]";
                    teamLocks[i - 1].SetActive(false);
                    teamPointer.transform.parent = teamLocks[i - 1].transform.parent;
                    // The lock's world x, y and z are applied as the pointer's local position
                    // under the lock's parent, with x lowered by 70.
                    teamPointer.transform.localPosition = new Vector3(teamLocks[i - 1].transform.position.x - 70, teamLocks[i - 1].transform.position.y, teamLocks[i - 1].transform.position.z);
                    // When team number limit is unlocked there is no next slot, so the video
                    // button is hidden instead of moved.
                    if (i < limit)
                    {
                        watchVideoButtonSprite.transform.parent = teamLocks[i].transform.parent;
                        watchVideoButtonSprite.transform.localPosition = new Vector3(teamLocks[i].transform.position.x, teamLocks[i].transform.position.y, teamLocks[i].transform.position.z);
                    }
                    else
                    {
                        watchVideoButtonSprite.SetActive(false);
                    }
                }
                else
                {
                    // Locks are switched back on for locked teams, because the same slots may
                    // still show another continent's state.
                    teamLocks[i - 1].SetActive(true);
                }
            }
        }
        else
        {

            // For a locked continent, the static alert fields are filled before Instantiate,
            // because the dialog copies them in its Awake.
            AlertDialogManager.descriptionText = "win against all the team of current region to unlock me.";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.alertMenu);
        }

    }
	private void playSound()
	{
		SoundEffectManager.instance.playTypeWriterSound ();
	}

    public void SelectCountry(GameObject country)
    {
        // Team buttons are named with their 1-based team number; a name that is not an integer
        // makes int.Parse throw FormatException.
        int countryNumber = int.Parse(country.name);




        // The key joins the selected continent and the number, e.g. "Asia" and 3 give "Asia_3".
        if (GameConstants.isItemUnlocked(GameConstants.selectedContinent + "_" + countryNumber))
        {
			GameConstants.MapLevelNo = countryNumber;
			AnalyticConstants.UpdateAnalytics();
			Analytics.CustomEvent ("Continent", new Dictionary<string,object> {{"Continent_",GameConstants.selectedContinent}});
            // team2 is 0-based, as levelsArray and getTeamNameInt are.
            ControllerScript.team2 = countryNumber - 1;
            GameConstants.selectedCountry = countryNumber;
			// The entrance scene is requested before the menu root is destroyed; Destroy itself
			// takes effect at the end of the frame.
			ControllerScript.LoadEntranceScene();
        
            Destroy(transform.root.gameObject);
        }
        else
        {
            // A locked team still becomes selectedCountry, and neededCoins is set to 50 before the
            // insufficient-amount dialog is created; the video button is then hidden.
            GameConstants.selectedCountry = countryNumber;
            InsufficientAmountDialogListener.descriptionText = "defeat the current team first to play against me.";
            GameConstants.neededCoins = 50;
            InsufficientAmountDialogListener.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.insufficientMenu);
            watchVideoButtonSprite.SetActive(false);
          
        }
    }

    public void backButtonClicked()
    {
        // The active view decides the action. From the continent view, back opens the main menu
        // and destroys this one; from the team view, it hides every team slot and shows the
        // continents again.
        if (continentParent.activeInHierarchy)
        {
            #region display main menu
            Instantiate(InstantiateMenuManager.instance.mainMenu);
            Destroy(transform.root.gameObject);
            #endregion
            
        }
        else
        {
            #region Hide regions teams menu
            int countTeams = regionTeams.Length;
            for (int i = 0; i < countTeams; i++)
            {
                regionTeams[i].SetActive(false);
            }
            countryList.SetActive(false);
            continentParent.SetActive(true);
            #endregion
        }
    }

    public void watchVideoButton()
    {
        // Removed first, so a second tap does not attach it twice. The handler removes itself when
        // OK runs it, and the close button clears all subscribers.
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;
        // The flag and dialog fields must be set before Instantiate, since the dialog reads them
        // in Awake; the coin widget is turned off for this prompt.
        AlertDialogManager.descriptionText = "Are you really want to unlock level by watching video ad?";
        watchVideoToUnlock = true;
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(InstantiateMenuManager.instance.alertMenu);
    }

    /// <summary>
    /// Runs when OK is pressed on the alert. With the flag set, it marks the reward as a map level
    /// and tells the AdController on the object tagged UI to switch to the rewarded state; without
    /// such an object no ad is requested. It unsubscribes itself in every case.
    /// </summary>
    void AlertDialogConfirmButtonClicked()
    {
        if (watchVideoToUnlock)
        {
            GameConstants.rewardCurrentState = GameConstants.AdRewardStates.MapLevel;
            GameObject uiHolder = GameObject.FindGameObjectWithTag("UI");
            if (uiHolder != null)
            {
                AdConstants.currentState = AdConstants.States.OnRewarded;
                uiHolder.GetComponent<AdController>().ChangeState();
            }
        }
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
    }


    /// <summary>
    /// Rebuilds the team view for a continent given by name, like SelectContinent but without the
    /// typewriter sounds, CoreLevels.SetLevelValues or the instruction label update.
    /// </summary>
    public void SelectContinentAgain(string continent)
    {
        watchVideoButtonSprite.SetActive(true);
        string continentString =continent;
        if (GameConstants.isItemUnlocked(continentString))
        {
            continentParent.SetActive(false);
            GameConstants.selectedContinent = continentString;
            countryList.SetActive(true);
            if (GameConstants.selectedContinent.Equals("America"))
            {
                limit = ControllerScript.AmericanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];
                }

            }
            else if (GameConstants.selectedContinent.Equals("Africa"))
            {
                limit = ControllerScript.AfricanTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Asia"))
            {
                limit = ControllerScript.AsianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Oceania"))
            {
                limit = ControllerScript.OceanicTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
                }
            }
            else if (GameConstants.selectedContinent.Equals("Europe"))
            {
                limit = ControllerScript.EuropianTeams.Length;
                for (int i = 0; i < limit; i++)
                {
                    regionTeams[i].SetActive(true);
                    regionTeams[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                    regionTeams[i].GetComponent<UIButton>().disabledSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponent<UIButton>().normalSprite = regionTeams[i].GetComponent<UISprite>().spriteName;
                    regionTeams[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
                }
            }
            // Same walk as in SelectContinent: locks are hidden up to the highest unlocked team,
            // the pointer goes on that team, and the video button goes on the next slot or is
            // hidden.
            for (int i = 1; i <= limit; i++)
            {
                if (GameConstants.isItemUnlocked(continentString + "_" + i))
                {
                    GameConstants.lastCountryUnlocked = i;
                    teamLocks[i - 1].SetActive(false);
                    teamPointer.transform.parent = teamLocks[i - 1].transform.parent;
                    teamPointer.transform.localPosition = new Vector3(teamLocks[i - 1].transform.position.x - 70, teamLocks[i - 1].transform.position.y, teamLocks[i - 1].transform.position.z);
                    if (i < limit)
                    {
                        watchVideoButtonSprite.transform.parent = teamLocks[i].transform.parent;
                        watchVideoButtonSprite.transform.localPosition = new Vector3(teamLocks[i].transform.position.x, teamLocks[i].transform.position.y, teamLocks[i].transform.position.z);
                    }
                    else
                    {
                        watchVideoButtonSprite.SetActive(false);
                    }
                }
                else
                {
                    teamLocks[i - 1].SetActive(true);
                }
            }
        }
        else
        {

            // A locked continent gets the same alert as in SelectContinent.
            AlertDialogManager.descriptionText = "win against all the team of current region to unlock me.";
            AlertDialogManager.enableCloseButton = true;
            Instantiate(InstantiateMenuManager.instance.alertMenu);

        }

    }

    /// <summary>
    /// Opens a fixed store address through Application.OpenURL, which hands the address to the
    /// platform to open.
    /// </summary>
    public void openPromoGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame");
    }

}

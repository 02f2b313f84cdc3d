/*
 * Drives a team-picking menu in which a set of reusable slot objects in regions is filled with one
 * continent's team names, taken from ControllerScript's per-region string arrays. Each name serves
 * as the slot's sprite, button sprites and label text. Start shows the player's own region,
 * SelectContinent swaps in another region's list, and SelectCountry saves the pick and closes the
 * menu. A marker object, current, is reparented onto the slot matching ControllerScript.team1 by
 * setCurrentTeamIndicator, which both Start and SelectCountry schedule by name through Invoke. A
 * tagged player object is hidden while the menu lives and shown again in OnDestroy.
 */
using UnityEngine;

public class RegionTeamSelectionMenuListener : MonoBehaviour
{

    /// <summary>
    /// Parent of the continent buttons; Start switches it on.
    /// </summary>
    public GameObject continentParent;
    /// <summary>
    /// Marker placed on the selected team's slot; it stays hidden until setCurrentTeamIndicator
    /// runs.
    /// </summary>
    public GameObject current;
    /// <summary>
    /// Marker moved under whichever continent button was last clicked in SelectContinent.
    /// </summary>
    public GameObject currentContinentIndicator;
    public GameObject countryList;
    /// <summary>
    /// Slot objects reused for every continent. Each branch indexes regions[i] for every i below
    /// limit, so the array needs at least as many entries as the longest team array, or an
    /// IndexOutOfRangeException is thrown.
    /// </summary>
    public GameObject[] regions;
    int index;
    /// <summary>
    /// Length of the team array last shown; each branch in Start and SelectContinent rewrites it.
    /// </summary>
    int limit;
    /// <summary>
    /// Found by tag in Start; null if no object carried the MyPlayer tag at that moment.
    /// </summary>
    private GameObject myPlayer;

    // Use this for initialization
    void Start()
    {

        // The tagged player is hidden for as long as the menu exists; OnDestroy turns it back on.
        if (GameObject.FindGameObjectWithTag("MyPlayer") != null)
        {
            myPlayer = GameObject.FindGameObjectWithTag("MyPlayer");
            myPlayer.SetActive(false);
        }

        GameConstants.loadMySelectedTeam();

        current.SetActive(false);
        currentContinentIndicator.SetActive(false);
        continentParent.SetActive(true);

        // The continent starts as the player's own region, so a SelectCountry with no continent
        // click first saves against that region.
        GameConstants.selectedContinent = ControllerScript.myRegion;
        Debug.Log(ControllerScript.myRegion);

        // Region names are matched exactly and case-sensitively. A value matching none of the six
        // leaves every slot as the scene left it and leaves limit unchanged.
        if (ControllerScript.myRegion.Equals("America"))
        {
            limit = ControllerScript.AmericanTeams.Length;
            for (int i = 0; i < limit; i++)
            {

                // Every branch follows the same pattern: the team name becomes the sprite name,
                // the normal and disabled button sprites, and the label text, so the atlas needs a
                // sprite named exactly as each team string. With three African teams, slots 0 to 2
                // are filled and slots from 3 on are left untouched.
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];

            }

        }
        else if (ControllerScript.myRegion.Equals("Africa"))
        {
            limit = ControllerScript.AfricanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
            }

        }
        else if (ControllerScript.myRegion.Equals("Asia"))
        {
            limit = ControllerScript.AsianTeams.Length;
            for (int i = 0; i < limit; i++)
            {

                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("Oceania"))
        {
            limit = ControllerScript.OceanicTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("Europe"))
        {
            limit = ControllerScript.EuropianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
            }
        }
        else if (ControllerScript.myRegion.Equals("League"))
        {

            limit = ControllerScript.LeagueTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.LeagueTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.LeagueTeams[i];
            }
        }


        // Invoke looks the method up by its string name, so renaming setCurrentTeamIndicator
        // without changing this string makes the call fail at run time instead of at compile time.
        // The delay runs it after Start has returned.
        Invoke("setCurrentTeamIndicator", 0.01f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reloads the saved team, then parents the marker to the slot whose index equals
    /// ControllerScript.team1 and centres it there. Only indices 0 to 11 are checked. For team1 of
    /// 5 the marker lands on regions[5]; for 12 or -1 it is shown but stays under its previous
    /// parent. It then asks the Header menu, when one is tagged, to refresh its coin display.
    /// </summary>
    void setCurrentTeamIndicator()
    {

        GameConstants.loadMySelectedTeam();
        current.SetActive(true);

        for (int i = 0; i < 12; i++)
        {
            if (ControllerScript.team1 == i)
            {
                // Setting transform.parent keeps the world position, so the local position is
                // zeroed next to centre the marker on the slot.
                current.transform.parent = regions[i].transform;
                current.transform.localPosition = new Vector3(0f, 0f, 0f);

            }

        }

        if (GameObject.FindGameObjectWithTag("Header"))
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

        }





    }

    /// <summary>
    /// Bound to a continent button, which passes itself in. Every slot is hidden first, so slots
    /// beyond the new continent's team count stay hidden. Only the first limit slots are then
    /// refilled.
    /// </summary>
    public void SelectContinent(GameObject continent)
    {

        foreach (GameObject g in regions)
        {
            g.SetActive(false);
        }

        current.SetActive(false);
        currentContinentIndicator.SetActive(true);

        // The clicked object's name becomes the continent key, so continent buttons must be named
        // exactly America, Africa, Asia, Oceania, Europe or League to fill any slots.
        string name = continent.name;
        GameConstants.selectedContinent = name;

        countryList.SetActive(true);

        // The indicator is centred on the button here; the America branch then overrides this with
        // a fixed offset.
        currentContinentIndicator.transform.parent = continent.transform;
        currentContinentIndicator.transform.localPosition = new Vector3(0f, 0f, 0f);


        if (GameConstants.selectedContinent.Equals("America"))
        {



            limit = ControllerScript.AmericanTeams.Length;

            currentContinentIndicator.transform.parent = continent.transform;


           

            // Only America applies this offset; other continents keep the centred position set
            // above.
            currentContinentIndicator.transform.localPosition = new Vector3(-1.69f, 32.6f, 0f);
          

            for (int i = 0; i < limit; i++)
            {

                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AmericanTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AmericanTeams[i];

            }

        }
        else if (GameConstants.selectedContinent.Equals("Africa"))
        {
            limit = ControllerScript.AfricanTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AfricanTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AfricanTeams[i];
            }

        }
        else if (GameConstants.selectedContinent.Equals("Asia"))
        {
            limit = ControllerScript.AsianTeams.Length;
            for (int i = 0; i < limit; i++)
            {

                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.AsianTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.AsianTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("Oceania"))
        {
            limit = ControllerScript.OceanicTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.OceanicTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.OceanicTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("Europe"))
        {
            limit = ControllerScript.EuropianTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.EuropianTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.EuropianTeams[i];
            }
        }
        else if (GameConstants.selectedContinent.Equals("League"))
        {

            limit = ControllerScript.LeagueTeams.Length;
            for (int i = 0; i < limit; i++)
            {
                regions[i].SetActive(true);
                regions[i].GetComponent<UISprite>().spriteName = ControllerScript.LeagueTeams[i];
                regions[i].GetComponent<UIButton>().disabledSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponent<UIButton>().normalSprite = regions[i].GetComponent<UISprite>().spriteName;
                regions[i].GetComponentInChildren<UILabel>().text = ControllerScript.LeagueTeams[i];
            }
        }



    }

    /// <summary>
    /// Bound to a team slot whose GameObject name must be integer text, since int.Parse throws
    /// FormatException otherwise. team2 and selectedCountry take the parsed number, while the saved
    /// index is that number minus one: a slot named "3" stores 3 but saves 2 with the current
    /// continent.
    /// </summary>
    public void SelectCountry(GameObject country)
    {


        int index = int.Parse(country.name);
        ControllerScript.team2 = index;
        GameConstants.selectedCountry = index;

        GameConstants.saveMySelectedTeam(GameConstants.selectedContinent, GameConstants.selectedCountry - 1);

        GameConstants.loadMySelectedTeam();

        // The marker moves after 0.1 s and the menu closes after 0.5 s, so the new choice is
        // visible briefly before the root is destroyed. Both calls go through Invoke by name.
        Invoke("setCurrentTeamIndicator", 0.1f);


        Invoke("backButtonClicked", 0.5f);



    }

    /// <summary>
    /// When isPlayingFirstTime returns false, the main menu is created and playedFirstTime is
    /// recorded before this menu's root is destroyed. When it returns true, only the root is
    /// destroyed and no other menu is created here.
    /// </summary>
    public void backButtonClicked()
    {

        if (!ControllerScript.isPlayingFirstTime())
        {
            Instantiate(InstantiateMenuManager.instance.mainMenu);

            ControllerScript.playedFirstTime();

            // Destroying the root also destroys this component, which triggers OnDestroy and shows
            // the player again.
            Destroy(transform.root.gameObject);

        }
        else
        {
            Destroy(transform.root.gameObject);
        }


    }



    void OnDestroy()
    {

        // Unity's bool conversion treats a destroyed or never-found object as false, so this step
        // is skipped when Start found no tagged player.
        if (myPlayer)
        {
            myPlayer.SetActive(true);
        }
    }
}

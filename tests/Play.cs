using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the game does, on the example's main menu, with empty PlayerPrefs and the
/// game's static state as at launch.
/// </summary>
public abstract class Play
{
    static Play()
    {
        Scenes.Register();
    }

    static readonly FieldInfo confirmHandlers = typeof(AlertDialogManager).GetField("AlertDialogConfirmButtonClicked", BindingFlags.Static | BindingFlags.NonPublic);

    /// <summary>How many handlers the alert dialog's OK would run.</summary>
    protected static int ConfirmHandlers => ((Delegate)confirmHandlers.GetValue(null))?.GetInvocationList().Length ?? 0;

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        confirmHandlers.SetValue(null, null);
        GameConstants.selectedContinent = "America";
        GameConstants.leaguaeMatchNumber = 0;
        GameConstants.leaguaePlayingTeams = new ArrayList();
        GameConstants.loadMySelectedTeam();
        ControllerScript.team2 = 0;
        GameModeManager.mode = GameModeManager.GameMode.NONE;
        Localization.language = "English";
        SceneManager.LoadScene("MainMenu");
        Frame();
    }

    protected static void Frame(float seconds = 0)
    {
        Engine.Run(seconds);
    }

    protected static GameObject Open(string prefab)
    {
        var menu = (GameObject)UnityEngine.Object.Instantiate(Scenes.prefabs[prefab]);
        Frame();
        return menu;
    }

    protected static T Get<T>() where T : Component
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    /// <summary>The active object of that name in the menu, or anywhere when no menu is given.</summary>
    protected static GameObject Find(string name, GameObject menu = null)
    {
        return menu == null ? GameObject.Find(name) : menu.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    protected static string Text(string name, GameObject menu = null)
    {
        return Find(name, menu).GetComponent<UILabel>().text;
    }

    protected static string Printed(Action play)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>A world-map match against the challenge of a team (0-based), as the map starts it.</summary>
    protected static CoreGame Challenge(int team)
    {
        GameModeManager.mode = GameModeManager.GameMode.WORLDMAP;
        ControllerScript.team2 = team;
        GameConstants.selectedCountry = team + 1;
        SceneManager.LoadScene("Football_Match");
        Frame();
        return CoreGame.inGame;
    }

    protected static void Score(string goal)
    {
        Find(goal).SendMessage("OnTriggerEnter", Find("Ball").GetComponent<Collider>());
    }

    protected static void PlayToFullTime(CoreGame match)
    {
        for (int i = 0; i < 10000 && !match.gameOver; i++)
        {
            Frame();
        }
        Frame();
    }
}

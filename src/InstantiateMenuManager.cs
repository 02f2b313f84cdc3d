using UnityEngine;

/// <summary>
/// Holds the menu prefabs that the scripts instantiate.
/// </summary>
public class InstantiateMenuManager : MonoBehaviour
{
    public static InstantiateMenuManager instance;

    public GameObject alertMenu, insufficientMenu, mainMenu, teamSelection, matchendLeague, matchendQuick, rateMenu, roundUpMenu;

    void Awake()
    {
        instance = this;
    }
}

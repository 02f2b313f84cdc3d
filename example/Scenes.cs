/*
 * Builds by hand the objects that the game's scripts find by name, tag or field link. Register
 * fills the prefabs table first, then maps two Resources paths onto entries of that table and
 * gives Engine one builder for each of the two scenes. Program calls it before loading any scene,
 * since the MainMenu builder reads prefabs. Each builder returns the root objects of a fresh
 * scene. The helpers Menu, Child and Label make every named object, so each tree is a root with
 * named children, and a script's fields point at those children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What the game's scenes and prefabs would hold in the editor: the objects, components, tags and
/// field links that the scripts look up. Art is left out; the menus whose scripts are not in this
/// code are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Keyed by the names that Program's open command takes; the same entries are linked from the
    /// managers' fields and from Resources.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static void Register()
    {
        foreach (string name in new[] { "MainMenu", "VersusMenu", "CareerMenu", "MatchEndLeague", "MatchEndQuick", "RateMenu" })
        {
            // These six carry no component, only their name, so opening one shows a single empty
            // object.
            prefabs[name] = new GameObject(name);
        }
        // The builders below wire each script's fields to children they create, so each entry from
        // here on is a finished tree.
        prefabs["AlertDialog"] = AlertDialog();
        prefabs["InsufficientDialog"] = InsufficientDialog();
        prefabs["WorldMap"] = WorldMap();
        prefabs["Settings"] = Settings();
        prefabs["TeamSelection"] = TeamSelection();
        prefabs["League"] = League();
        // EarnCoins gets only its listener, with no child widgets.
        prefabs["EarnCoins"] = Menu<EarnCoinsMenuListener>("EarnCoins").gameObject;
        prefabs["RoundUp"] = RoundUp();
        // These paths point at the very objects in prefabs, so loading by path and opening by name
        // give the same template.
        Resources.registered["SubMenus/VersusMenu3d"] = prefabs["VersusMenu"];
        Resources.registered["Menus/CareerMenu"] = prefabs["CareerMenu"];
        // Method groups, not objects: the builder runs on every load, so each load of a scene gets
        // new roots.
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Football_Match"] = Match;
    }

    /// <summary>
    /// The managers, the "UI" ad object and the header are made once and kept across scene loads.
    /// CoreLevels is not kept: each scene that uses it has its own, so a match's judging and its
    /// pending calls end with the match.
    /// </summary>
    static GameObject[] MainMenu()
    {
        var roots = new List<GameObject> { new GameObject("MainMenu") };
        roots[0].AddComponent<CoreLevels>();
        // When a manager instance is already set, this block is skipped, so the kept objects are
        // not built again.
        if (InstantiateMenuManager.instance == null)
        {
            var managers = new GameObject("Managers");
            var menus = managers.AddComponent<InstantiateMenuManager>();
            // The manager's fields hold the prefab templates themselves; copies are instantiated
            // from them, as CoreGame does with roundUpMenu.
            menus.alertMenu = prefabs["AlertDialog"];
            menus.insufficientMenu = prefabs["InsufficientDialog"];
            menus.mainMenu = prefabs["MainMenu"];
            menus.teamSelection = prefabs["TeamSelection"];
            menus.matchendLeague = prefabs["MatchEndLeague"];
            menus.matchendQuick = prefabs["MatchEndQuick"];
            menus.rateMenu = prefabs["RateMenu"];
            menus.roundUpMenu = prefabs["RoundUp"];
            managers.AddComponent<SoundEffectManager>();
            // The tags matter: AdController finds the header by the tag Header to refresh its
            // coins after a rewarded video.
            var ui = new GameObject("UI") { tag = "UI" };
            ui.AddComponent<AdController>();
            var header = new GameObject("Header") { tag = "Header" };
            header.AddComponent<HeaderMenuListener>().coinsLabel = Label("Coins", header);
            // Kept objects also go into this load's roots, so they count as part of the first
            // MainMenu scene.
            foreach (var kept in new[] { managers, ui, header })
            {
                UnityEngine.Object.DontDestroyOnLoad(kept);
                roots.Add(kept);
            }
        }
        return roots.ToArray();
    }

    static GameObject[] Match()
    {
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        // CoreGame.Start reads CoreLevels.instance, so this match's CoreLevels sits on the same
        // object as its CoreGame.
        camera.AddComponent<CoreLevels>();
        var core = camera.AddComponent<CoreGame>();
        // Referee, HUD and GoalHud are also returned as roots; CoreGame.Update hides goalHud and
        // shows gameplayHud two seconds after a pre-goal state begins.
        core.referee = new GameObject("Referee");
        core.gameplayHud = new GameObject("HUD") { tag = "HUD" };
        core.goalHud = new GameObject("GoalHud");
        var goalHud = core.goalHud.AddComponent<GoalHud>();
        goalHud.goalsLabel = Label("Goals", core.goalHud);
        goalHud.teamLabel = Label("Team", core.goalHud);
        // The goal HUD's labels and flag are its children, so hiding goalHud hides them too.
        goalHud.flagSprite = Child("Flag", core.goalHud).AddComponent<UISprite>();
        var ball = new GameObject("Ball") { tag = "Ball" };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<Ball>();
        var fps = new GameObject("FPS");
        fps.AddComponent<UILabel>();
        fps.AddComponent<FPSTest>();
        // GoalLabel is an empty object found only by its tag; the two goals are each linked to
        // this core.
        return new[] { camera, core.referee, core.gameplayHud, core.goalHud, ball, new GameObject("GoalLabel") { tag = "GoalLabel" },
            GoalWithKeeper("OpponentGoal", "OpponentKeeper", "GoalKeeper_Opponent", core), GoalWithKeeper("OwnGoal", "OwnKeeper", "GoalKeeper", core), fps };
    }

    /// <summary>
    /// Builds one goal: a Goal script on the root and a keeper child with the given name and tag, a
    /// GoalKeeper and a CapsuleCollider. The Goal gets this match's core and both HUDs; the
    /// opponent's side, for example, is OpponentGoal with OpponentKeeper tagged
    /// GoalKeeper_Opponent.
    /// </summary>
    static GameObject GoalWithKeeper(string name, string keeperName, string keeperTag, CoreGame core)
    {
        var goal = Menu<Goal>(name);
        goal.goalKeeper = Child(keeperName, goal.gameObject);
        goal.goalKeeper.tag = keeperTag;
        goal.goalKeeper.AddComponent<GoalKeeper>();
        goal.goalKeeper.AddComponent<CapsuleCollider>();
        goal.ingame = core;
        goal.gameplayHud = core.gameplayHud;
        goal.goalHud = core.goalHud;
        return goal.gameObject;
    }

    /// <summary>
    /// The alert's widgets sit under a Body child, with the coin label inside its own CoinWidget;
    /// only the description is localized.
    /// </summary>
    static GameObject AlertDialog()
    {
        var dialog = Menu<AlertDialogManager>("AlertDialog");
        dialog.alertBoxBody = Child("Body", dialog.gameObject);
        dialog.descriptionLabel = Label("Description", dialog.alertBoxBody, true);
        dialog.coinWidget = Child("CoinWidget", dialog.alertBoxBody);
        dialog.coinLabel = Label("Coins", dialog.coinWidget);
        dialog.closeButton = Child("CloseButton", dialog.alertBoxBody);
        return dialog.gameObject;
    }

    /// <summary>
    /// The same three widgets as the alert, but directly under the root, with no body or coin
    /// widget.
    /// </summary>
    static GameObject InsufficientDialog()
    {
        var dialog = Menu<InsufficientAmountDialogListener>("InsufficientDialog");
        dialog.descriptionLabel = Label("Description", dialog.gameObject, true);
        dialog.coinLabel = Label("Coins", dialog.gameObject);
        dialog.closeButton = Child("CloseButton", dialog.gameObject);
        return dialog.gameObject;
    }

    static GameObject WorldMap()
    {
        var map = Menu<WorldMapMenuListener>("WorldMap");
        map.continentParent = Child("Continents", map.gameObject);
        // Continents are built in the order America, Africa, Oceania, Asia, Europe, the order of
        // CoreGame's continents array, and continentLocks holds each one's Lock child at the
        // matching index.
        map.continentLocks = Array.ConvertAll(new[] { "America", "Africa", "Oceania", "Asia", "Europe" }, name =>
        {
            var continent = Child(name, map.continentParent);
            continent.AddComponent<UISprite>();
            continent.AddComponent<TweenColor>();
            return Child("Lock", continent);
        });
        // Added after the five continents, so the pointer is the sixth child of Continents.
        map.pointer = Child("Pointer", map.continentParent);
        map.countryList = Child("Teams", map.gameObject);
        map.regionTeams = TeamSlots(map.countryList);
        // teamLocks[i] is the Lock child of slot i + 1, built after that slot's Name label.
        map.teamLocks = Array.ConvertAll(map.regionTeams, slot => Child("Lock", slot));
        map.teamPointer = Child("TeamPointer", map.countryList);
        map.watchVideoButtonSprite = Child("WatchVideo", map.countryList);
        map.instructionLabel = Label("Instruction", map.countryList);
        return map.gameObject;
    }

    /// <summary>The same script sits on the menu and on five of its buttons, each wired to the same widgets.</summary>
    static GameObject Settings()
    {
        var root = new GameObject("Settings");
        var body = Child("Body", root);
        var language = Label("Language", body, true);
        language.GetComponent<UILocalize>().key = "Language";
        var time = Label("Time", body);
        var flag = Child("Flag", body).AddComponent<UISprite>();
        var sound = Child("SoundButton", body);
        sound.AddComponent<UISprite>();
        sound.AddComponent<UIButton>();
        var warning = Child("ResetWarning", body);
        var resetCount = Label("ResetCount", warning);
        // The root plus five buttons: each gets its own SettingsMenuListener, all seven links
        // pointing at the same body widgets.
        foreach (var g in new[] { root }.Concat(new[] { "FacebookButton", "RateUsButton", "MusicButton", "FacebookShareButton", "RemoveAds" }.Select(name => Child(name, body))))
        {
            if (g != root)
            {
                // Only the buttons get a sprite, set to Btn_ON; the root's copy of the script has
                // none.
                g.AddComponent<UISprite>().spriteName = "Btn_ON";
            }
            var settings = g.AddComponent<SettingsMenuListener>();
            settings.languageLabel = language;
            settings.resetWarningLabel = resetCount;
            settings.timeLabel = time;
            settings.settingBody = body;
            settings.soundButton = sound;
            settings.resetWarning = warning;
            settings.flag = flag;
        }
        return root;
    }

    static GameObject TeamSelection()
    {
        var menu = Menu<RegionTeamSelectionMenuListener>("TeamSelection");
        menu.continentParent = Child("Regions", menu.gameObject);
        // Here Asia comes before Oceania and a sixth region, League, is added; the marker made
        // after them is the seventh child.
        foreach (string name in new[] { "America", "Africa", "Asia", "Oceania", "Europe", "League" })
        {
            Child(name, menu.continentParent);
        }
        menu.currentContinentIndicator = Child("RegionMarker", menu.continentParent);
        menu.countryList = Child("Teams", menu.gameObject);
        menu.regions = TeamSlots(menu.countryList);
        menu.current = Child("Current", menu.countryList);
        return menu.gameObject;
    }

    static GameObject League()
    {
        var menu = Menu<LeaguaeLevelsMenuManager>("League");
        menu.matchTitleLabel = Label("MatchTitle", menu.gameObject);
        menu.matchSubTitleLabel = Label("MatchSubTitle", menu.gameObject);
        menu.menuItemsWidget = Child("Table", menu.gameObject);
        // Twelve rows, Row1 to Row12, as many as LeagueTeams has names; each holds a Flag sprite,
        // then labels in the order Win, Lose, Draw, Points, Name.
        menu.leaguaeTeamsRankingArray = Enumerable.Range(1, 12).Select(n =>
        {
            var row = Child("Row" + n, menu.menuItemsWidget);
            Child("Flag", row).AddComponent<UISprite>();
            foreach (string column in new[] { "Win", "Lose", "Draw", "Points", "Name" })
            {
                Label(column, row);
            }
            return row;
        }).ToArray();
        return menu.gameObject;
    }

    static GameObject RoundUp()
    {
        var menu = Menu<RoundUpMenuListener>("RoundUp");
        var root = menu.gameObject;
        // Round, Status and the other team's name are localized; otherwise both sides get the same
        // four counts: passes, attacks, goals and injuries.
        menu.currentRoundLabel = Label("Round", root, true);
        menu.status = Label("Status", root, true);
        menu.team1Flag = Child("OwnFlag", root).AddComponent<UISprite>();
        menu.ownTeamLabel = Label("OwnTeam", root);
        menu.totalPass = Label("Passes", root);
        menu.totalAttacks = Label("Attacks", root);
        menu.totalGoals = Label("Goals", root);
        menu.totalDeaths = Label("Injuries", root);
        menu.team2Flag = Child("OtherFlag", root).AddComponent<UISprite>();
        menu.otherTeamLabel = Label("OtherTeam", root, true);
        menu.oTotalPass = Label("OtherPasses", root);
        menu.oTotalAttacks = Label("OtherAttacks", root);
        menu.oTotalGoals = Label("OtherGoals", root);
        menu.oTotalDeaths = Label("OtherInjuries", root);
        return root;
    }

    /// <summary>Twelve team buttons named "1" to "12", each with a flag sprite and a name label, hidden until filled.</summary>
    static GameObject[] TeamSlots(GameObject parent)
    {
        return Enumerable.Range(1, 12).Select(n =>
        {
            var slot = Child(n.ToString(), parent);
            slot.AddComponent<UISprite>();
            slot.AddComponent<UIButton>();
            Label("Name", slot);
            // Four columns 150 apart, rows going down by 150: slot 6 gives (5 % 4 * 150, 5 / 4 *
            // -150) = (150, -150), and slot 12 gives (450, -300).
            slot.transform.localPosition = new Vector3((n - 1) % 4 * 150, (n - 1) / 4 * -150, 0);
            // Slots start inactive, so Program's show command lists none of them until a menu
            // activates them.
            slot.SetActive(false);
            return slot;
        }).ToArray();
    }

    /// <summary>
    /// Makes a root with the given name and one component T, and returns the component; callers
    /// reach its object through gameObject.
    /// </summary>
    static T Menu<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // Parenting through the transform puts the child in its parent's tree, where show and
        // GetComponentsInChildren find it.
        child.transform.parent = parent.transform;
        return child;
    }

    static UILabel Label(string name, GameObject parent, bool localized = false)
    {
        var label = Child(name, parent);
        if (localized)
        {
            // Only the UILabel is returned, so a caller reaches UILocalize through GetComponent,
            // as Settings does to set the key.
            label.AddComponent<UILocalize>();
        }
        return label.AddComponent<UILabel>();
    }
}

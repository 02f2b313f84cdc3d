/*
 * Handles the earn-coins menu buttons: it can request a rewarded video through the AdController on
 * the object tagged UI, or go back to the main menu.
 */
using UnityEngine;

public class EarnCoinsMenuListener : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	public void ShowRewardVideo()
	{
		// The reward state is reset even when no UI object is found.
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;

		GameObject adControllerGO = GameObject.FindGameObjectWithTag("UI");
		if (adControllerGO != null)
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
	}

	public void backButtonClicked()
	{
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		Instantiate(InstantiateMenuManager.instance.mainMenu);
		// Removes this menu's whole hierarchy once the main menu copy exists.
		Destroy(this.transform.root.gameObject);
	}
}

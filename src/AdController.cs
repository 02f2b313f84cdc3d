using UnityEngine;

/// <summary>
/// Shows the ad that AdConstants.currentState asks for, and grants a watched video's reward. Sits
/// on the object tagged "UI".
/// </summary>
public class AdController : MonoBehaviour
{
    public void ChangeState()
    {
        switch (AdConstants.currentState)
        {
            case AdConstants.States.OnHalfSummaryMenu:
            case AdConstants.States.OnGameOver:
                if (GameConstants.shouldDisplayAds())
                {
                    AdNetwork.ShowInterstitial();
                }
                break;
            case AdConstants.States.OnMoreGames:
                AdNetwork.ShowMoreGames();
                break;
            case AdConstants.States.OnRewarded:
                AdNetwork.ShowRewardedVideo(rewardVideoWatched);
                break;
        }
    }

    void rewardVideoWatched()
    {
        if (GameConstants.rewardCurrentState == GameConstants.AdRewardStates.MapLevel)
        {
            // Unlocks the team after the last one unlocked and rebuilds the live map's team list.
            GameConstants.unlockItem(GameConstants.selectedContinent + "_" + (GameConstants.lastCountryUnlocked + 1));
            if (WorldMapMenuListener.share != null)
            {
                WorldMapMenuListener.share.SelectContinentAgain(GameConstants.selectedContinent);
            }
        }
        else
        {
            GameConstants.totalCoins += GameConstants.neededCoins;
            GameObject header = GameObject.FindGameObjectWithTag("Header");
            if (header != null)
            {
                header.GetComponent<HeaderMenuListener>().updateCoins();
            }
        }
    }
}

/// <summary>
/// What the ad controller is asked to show next.
/// </summary>
public class AdConstants
{
    public enum States
    {
        OnRewarded,
        OnHalfSummaryMenu,
        OnGameOver,
        OnMoreGames
    }

    public static States currentState;
}

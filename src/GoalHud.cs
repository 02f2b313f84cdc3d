using UnityEngine;

/// <summary>
/// The banner shown after a goal, filled by Goal through the static fields.
/// </summary>
public class GoalHud : MonoBehaviour
{
    public static string totalGoals, flag, teamName;
    public UILabel goalsLabel, teamLabel;
    public UISprite flagSprite;

    void OnEnable()
    {
        goalsLabel.text = totalGoals;
        teamLabel.text = teamName;
        flagSprite.spriteName = flag;
    }
}

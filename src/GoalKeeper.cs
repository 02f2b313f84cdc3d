using UnityEngine;

public class GoalKeeper : MonoBehaviour
{
    public enum GoalKeeper_State
    {
        GUARDING,
        PASS_HAND
    }

    public Goal goal;
    public GoalKeeper_State state;

    public GoalKeeper_State GetState()
    {
        return state;
    }
}

using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>The player holding the ball; nobody after a goal.</summary>
    public GameObject owner;
}

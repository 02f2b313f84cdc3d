using UnityEngine;

/// <summary>
/// Plays the game's sounds; silent when the player has turned sound off.
/// </summary>
public class SoundEffectManager : MonoBehaviour
{
    public static SoundEffectManager instance;

    void Awake()
    {
        instance = this;
    }

    public void playGoalSound() { sound("play goal"); }
    public void playWhislteSound() { sound("play whistle"); }
    public void playRoundUpSound() { sound("play round up"); }
    public void playTypeWriterSound() { sound("play typewriter"); }
    public void playMatchBackgroundSound() { sound("play match background"); }
    public void stopMatchBackgroundSound() { sound("stop match background"); }
    public void stopMenuBackgroundSound() { sound("stop menu background"); }

    void sound(string what)
    {
        if (ControllerScript.isSoundOn())
        {
            Debug.Log("Sound: " + what);
        }
    }
}

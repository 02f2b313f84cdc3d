/*
 * Measures frame rate over half-second windows and shows it on the UILabel of the same object;
 * after enough low readings it calls an empty hook.
 */
using UnityEngine;

public class FPSTest : MonoBehaviour
{

    private float updateInterval = 0.5F;
   
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float fpsRate; // Current FPS
    private float totalTime;

    private float timeleft;

    void Start()
    {
        Application.targetFrameRate = 60;
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Time-scaled instantaneous FPS is summed, and dividing by frames gives the window
        // average: for example, 30 frames summing to 1650 show 55.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0f)
        {
            // display two fractional digits (f2 format)
            fpsRate = accum / frames;
            GetComponent<UILabel>().text = "FPS = " + fpsRate.ToString("f2");

            if (fpsRate<30) {
                // Only the last frame's delta is added for each low window, so totalTime grows
                // much more slowly than the time actually elapsed.
                totalTime += Time.deltaTime;
                if (totalTime>2) {
                    checkFPSforEveryPlay();
                }
            } else {
                    totalTime = 0;
            }

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    void checkFPSforEveryPlay() {
    }
}

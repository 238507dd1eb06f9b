/*
 * Drives an audio mixer from game state. While paused, Overall is set to -80. Otherwise Overall is
 * 0, layers 1 and 6 stay at 0, and layers 2 to 5 rise with the ball's height on screen.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    public AudioMixer musicManager;
    bool isPaused;
    StartGame startGame;
    float ballDistance;
    getMeasurements localGetMeasurements;


    // Start is called before the first frame update
    void Start()
    {
        localGetMeasurements = GameObject.Find("Main Camera").GetComponent<getMeasurements>();
        startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
    }

    // Update is called once per frame
    void Update()
    {
        isPaused = startGame.isPaused;
        if(!isPaused)
        {
            musicManager.SetFloat("Overall", 0);
            ballDistance = localGetMeasurements.ballDist;

            musicManager.SetFloat("Layer1", 0f);
            musicManager.SetFloat("Layer6", 0f);
            // With ballDist 0 this gives -70, at 0.5 it gives -30, and at 1 it gives +10.
            musicManager.SetFloat("Layer2", (-80f + (80f * ballDistance)) + 10);
            musicManager.SetFloat("Layer3", (-80f + (80f * ballDistance)) + 10);
            musicManager.SetFloat("Layer4", (-80f + (80f * ballDistance)) + 10);
            musicManager.SetFloat("Layer5", (-80f + (80f * ballDistance)) + 10);
        }
        else
        {
            musicManager.SetFloat("Overall", -80f);
        }

    }
}

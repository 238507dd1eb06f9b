/*
 * Plays the ball's rolling sound from the start and changes only its volume each frame by
 * horizontal speed. It calls StartGame's game over once the ball drops below a set height.
 */
using UnityEngine;

public class BallFX : MonoBehaviour
{
    Rigidbody thisBody;
    AudioSource rollingFX;
    StartGame startGame;

    // Start is called before the first frame update
    void Start()
    {
        thisBody = GetComponent<Rigidbody>();
        rollingFX = GetComponent<AudioSource>();
        rollingFX.Play();
        startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only x and z speed count, so a straight fall stays silent; above 0.15 either way turns
        // the sound up.
        if(Mathf.Abs(thisBody.velocity.x) > 0.15f || Mathf.Abs(thisBody.velocity.z) > 0.15f)
        {
            rollingFX.volume = 0.2f;
        }
        else
        {
            if(rollingFX.isPlaying)
            {
                rollingFX.volume = 0f;
            }
        }
        if(transform.position.y < -132f)
        {
            startGame.GameOver();
        }
    }
}

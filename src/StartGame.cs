/*
 * Holds the shared pause flag and the start, lose, win, restart and quit actions. Several other
 * scripts read isPaused each frame, and BallFX and CameraFocus call GameOver and Win. StartIt
 * unpauses, locks the cursor, restarts all six music layers together and lets the ball fall. While
 * running, Update quits on escape and ends the game once the ball reaches the top of the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the board stays still and the music stays muted until StartIt runs.
    /// </summary>
    public bool isPaused = true;
    CanvasGroup introCanvas;
    CanvasGroup loseCanvas;
    CanvasGroup winCanvas;
    getMeasurements localGet;
    float ballDist;
    Rigidbody ball;
    AudioSource layer1;
    AudioSource layer2;
    AudioSource layer3;
    AudioSource layer4;
    AudioSource layer5;
    AudioSource layer6;

    private void playAudio()
    {
        layer1.Play();
        layer2.Play();
        layer3.Play();
        layer4.Play();
        layer5.Play();
        layer6.Play();

    }

    private void stopAudio()
    {
        layer1.Stop();
        layer2.Stop();
        layer3.Stop();
        layer4.Stop();
        layer5.Stop();
        layer6.Stop();

    }

    // Start is called before the first frame update
    void Start()
    {
        layer1 = GameObject.Find("Layer (1)").GetComponent<AudioSource>();
        layer2 = GameObject.Find("Layer (2)").GetComponent<AudioSource>();
        layer3 = GameObject.Find("Layer (3)").GetComponent<AudioSource>();
        layer4 = GameObject.Find("Layer (4)").GetComponent<AudioSource>();
        layer5 = GameObject.Find("Layer (5)").GetComponent<AudioSource>();
        layer6 = GameObject.Find("Layer (6)").GetComponent<AudioSource>();
        localGet = GameObject.Find("Main Camera").GetComponent<getMeasurements>();
        ballDist = localGet.ballDist;
        introCanvas = GameObject.Find("Intro").GetComponent<CanvasGroup>();
        loseCanvas = GameObject.Find("Lose").GetComponent<CanvasGroup>();
        winCanvas = GameObject.Find("Win").GetComponent<CanvasGroup>();
        loseCanvas.alpha = 0;
        ball = GameObject.Find("metalball").GetComponent<Rigidbody>();
    }

    public void StartIt()
    {
        if(!Screen.fullScreen)
        {
            Screen.fullScreen = true;
        }
        // This toggles rather than sets, so it unpauses only when called from the paused state.
        isPaused = !isPaused;
        Cursor.lockState = CursorLockMode.Locked;
        // Stopping before playing restarts every layer from the beginning, which keeps the six
        // layers aligned.
        stopAudio();
        playAudio();
        introCanvas.alpha = 0;
        loseCanvas.alpha = 0;
        ball.useGravity = true;
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Again()
    {
        // Reloads the active scene by build index, which resets all objects and the pause flag.
        int currentScene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currentScene);
    }

    public void GameOver()
    {
        isPaused = true;
        Cursor.lockState = CursorLockMode.None;
        loseCanvas.alpha = 1;
    }

    public void Win()
    {
        print("win!");
        isPaused = true;
        Cursor.lockState = CursorLockMode.None;
        winCanvas.alpha = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(!isPaused)
        {
            ballDist = localGet.ballDist;

            if (Input.GetKey("escape"))
            {
                Quit();
            }

            // ballDist is the ball's screen height as a fraction of the screen, so 1 means it has
            // reached the top edge.
            if (ballDist >= 1)
            {
                isPaused = !isPaused;
                GameOver();
            }
        }
    }
}

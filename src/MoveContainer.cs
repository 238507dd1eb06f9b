using UnityEngine;

public class MoveContainer : MonoBehaviour
{
    public float multiplier;
    StartGame startGame;
    bool isPaused;

    // Start is called before the first frame update
    void Start()
    {
        startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
    }

    // Update is called once per frame
    void Update()
    {
        isPaused = startGame.isPaused;
        if(!isPaused)
        {
            // Rises one unit per multiplier seconds; a multiplier of zero gives infinite movement.
            transform.Translate(Vector3.up * Time.deltaTime / multiplier);
        }
    }
}

/*
 * Moves the camera target down each time the ball enters a level trigger, and tracks which board
 * in BoardContainer is active. The trigger tag picks the action: a regular drop, a longer final
 * drop, or a win. Update runs the move only while the ball is in the lower half of the screen.
 * MouseMove is told to reread currentBoard after each regular drop.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour
{

    GameObject cameraCont;
    float timer;
    bool isCameraMoving;
    Vector3 target;
    public GameObject currentBoard;
    public int currentLevel;
    public float transitionTime = 1000f;
    public float targetMove = -10f;
    public float floorMultiplier;

    GameObject boardContainer;

    float ballDist;
    getMeasurements localGet;

    StartGame startGame;

    MouseMove mouseMove;

    // Start is called before the first frame update
    void Start()
    {
        cameraCont = GameObject.Find("CameraTarget");
        currentBoard = GameObject.Find("Board1");
        currentLevel = 0;
        boardContainer = GameObject.Find("BoardContainer");
        startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
        mouseMove = GameObject.Find("SceneObjects").GetComponent<MouseMove>();
        localGet = GameObject.Find("Main Camera").GetComponent<getMeasurements>();
    }

    // Update is called once per frame
    void Update()
    {
        ballDist = localGet.ballDist;
        if(isCameraMoving && ballDist <= 0.5)
        {
            moveCamera();
        }
    }

    void moveCamera()
    {
        // The Slerp fraction grows from zero. With transitionTime 1000 it is only about 0.001
        // after one second, so each frame closes a small share of the remaining gap.
        cameraCont.transform.position = Vector3.Slerp(cameraCont.transform.position, target, timer / transitionTime);
        timer += Time.deltaTime;
        // Unity's Vector3 equality is approximate, so this fires once the camera is close enough.
        // The toggle then clears the moving flag.
        if(cameraCont.transform.position == target)
        {
            isCameraMoving = !isCameraMoving;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // A move still under way counts from its own target, so its descent is not lost.
        Vector3 from = isCameraMoving ? target : cameraCont.transform.position;
        if(other.tag == "Collider")
        {
            target = new Vector3(from.x, from.y + targetMove, from.z);
            timer = 0;
            isCameraMoving = true;
            currentLevel++;
            // Boards are picked by child index, so level n is child n of BoardContainer, counting
            // from zero.
            currentBoard = boardContainer.transform.GetChild(currentLevel).gameObject;
            mouseMove.updateBoard();
        }
        else if(other.tag == "FinalCollider")
        {
            target = new Vector3(from.x, from.y - 35f, from.z);
            timer = 0;
            isCameraMoving = true;
            currentLevel++;
            
            currentBoard = boardContainer.transform.GetChild(currentLevel).gameObject;
        }
        else if(other.tag == "Box")
        {
            startGame.Win();
        }
    }
}

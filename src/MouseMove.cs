/*
 * Tilts the active board with the mouse while the game is not paused. Only the sign of each mouse
 * axis matters. Horizontal movement rotates the board about its local left axis, and vertical
 * movement about its local up axis, at a fixed multi degrees per second. The board reference is
 * copied from CameraFocus at start and again whenever updateBoard is called.
 */
using UnityEngine;

public class MouseMove : MonoBehaviour
{

    GameObject currentBoard;
    int currentLevel;
    public float multi = 80f;
    bool isPaused;
    CameraFocus cameraFocus;
    StartGame startGame;


    // Start is called before the first frame update
    void Start()
    {
        startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
        cameraFocus = GameObject.Find("metalball").GetComponent<CameraFocus>();
        currentBoard = cameraFocus.currentBoard;
    }

    /// <summary>
    /// Must run after CameraFocus changes its currentBoard, since this class keeps its own copy.
    /// </summary>
    public void updateBoard()
    {
        currentBoard = cameraFocus.currentBoard;
    }

    // Update is called once per frame
    void Update()
    {
        isPaused = startGame.isPaused;
        if(!isPaused)
        {
            if (Input.GetAxis("Mouse X") != 0)
            {
                if (Input.GetAxis("Mouse X") > 0)
                {
                    currentBoard.transform.Rotate(Vector3.left * Time.deltaTime * multi * -1);
                }
                else if (Input.GetAxis("Mouse X") < 0)
                {
                    currentBoard.transform.Rotate(Vector3.left * Time.deltaTime * multi);
                }
            }
            if (Input.GetAxis("Mouse Y") != 0)
            {
                if (Input.GetAxis("Mouse Y") > 0)
                {
                    currentBoard.transform.Rotate(Vector3.up * Time.deltaTime * multi * -1);
                }
                else if (Input.GetAxis("Mouse Y") < 0)
                {
                    currentBoard.transform.Rotate(Vector3.up * Time.deltaTime * multi);
                }
            }
        }
    }
}

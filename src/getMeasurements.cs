using UnityEngine;

public class getMeasurements : MonoBehaviour
{
    int height;
    Camera camera;
    GameObject metalBall;
    Vector3 ballPos;
    public float ballDist;

    // Start is called before the first frame update
    void Start()
    {
        camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Read once at startup, so resizing the window later skews ballDist.
        height = camera.pixelHeight;
        metalBall = GameObject.Find("metalball");
    }

    // Update is called once per frame
    void Update()
    {
        if(metalBall != null)
        {
            ballPos = camera.WorldToScreenPoint(metalBall.transform.position);
            // Ball height as a fraction of screen height: 0 at the bottom, 1 at the top, outside
            // that range when off-screen.
            ballDist = ballPos.y / height;
        }
        
    }
}

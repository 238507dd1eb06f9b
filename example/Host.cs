// The game's start: builds the scene in code, as the engine would load it, and plays the engine's
// host part, reading one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// Every command and State call looks up the loaded scene's objects by name each time, so the names
/// given in BuildScene are the ones Command and State rely on.
/// </summary>
public static class Host
{
    /// <summary>
    /// Printed in answer to any line whose first word Command does not know.
    /// </summary>
    const string usage = "commands: start | again | quit | mouse DX DY | key NAME | ball X Y Z | speed X Y Z | enter NAME | frames N";

    public static void Main()
    {
        // State formats its numbers with the current culture, so the invariant culture keeps the
        // decimal point a dot whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load();
        string line;
        // quitCalled is checked before each read, so after a quit command prints "quit" the loop
        // ends without waiting for more input; the end of input also ends it.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped, since Command reads the first word of a line and a blank
            // line has none.
            if (line.Trim() != "")
            {
                Console.WriteLine(!Command(line) ? usage : Application.quitCalled ? "quit" : State());
            }
        }
    }

    // Loads the scene and shows its first frame, in which every script starts.
    public static void Load()
    {
        // LoadScene clears every object and calls BuildScene, the only entry, for index 0. The
        // zero-length frame then runs each new script's Start and one Update with deltaTime 0, so
        // nothing moves by time before the first command.
        SceneManager.scenes = new Action[] { BuildScene };
        SceneManager.LoadScene(0);
        Time.Frame(0f);
    }

    // Stands in for the scene file: the objects the scripts find by name, with the editor's values.
    static void BuildScene()
    {
        GameObject sceneObjects = new GameObject("SceneObjects");
        sceneObjects.AddComponent<StartGame>();
        sceneObjects.AddComponent<MouseMove>();
        // The mixer starts empty, so State reports 0 for any mixer value no script has set yet.
        sceneObjects.AddComponent<MusicManager>().musicManager = new AudioMixer();
        for (int i = 1; i <= 6; i++)
        {
            new GameObject("Layer (" + i + ")").AddComponent<AudioSource>();
        }
        new GameObject("Intro").AddComponent<CanvasGroup>();
        new GameObject("Lose").AddComponent<CanvasGroup>();
        // Intro and Lose keep CanvasGroup's default alpha of 1; only Win starts hidden at 0.
        new GameObject("Win").AddComponent<CanvasGroup>().alpha = 0f;

        GameObject cameraTarget = new GameObject("CameraTarget");
        cameraTarget.transform.position = new Vector3(0f, 0f, -10f);
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.transform.parent = cameraTarget.transform;
        // The camera is parented before any position is set, so its local position stays zero and
        // it sits at CameraTarget's height of 0. With 600 pixels and the default orthographicSize
        // 5, a point at height h projects to h / 10 + 0.5 of the screen: the ball's start at 0.5
        // gives 0.55, or 330 pixels.
        mainCamera.AddComponent<Camera>().pixelHeight = 600;
        mainCamera.AddComponent<getMeasurements>();

        // Boards are children of the container, so moving the container moves every board and
        // trigger with it.
        GameObject boardContainer = new GameObject("BoardContainer");
        boardContainer.AddComponent<MoveContainer>().multiplier = 2f;
        string[] triggers = { "Hole1", "Hole2", "Hole3", "Box" };
        // The two arrays pair up by index: Hole1 and Hole2 get the tag Collider, Hole3
        // FinalCollider and Box the tag Box.
        string[] tags = { "Collider", "Collider", "FinalCollider", "Box" };
        for (int i = 0; i < triggers.Length; i++)
        {
            GameObject board = new GameObject("Board" + (i + 1));
            board.transform.parent = boardContainer.transform;
            // Each board sits 10 below the one before it while the container is at 0: Board1 at 0,
            // Board2 at -10, Board3 at -20, Board4 at -30.
            board.transform.position = new Vector3(0f, -10f * i, 0f);
            GameObject trigger = new GameObject(triggers[i]) { tag = tags[i] };
            // The trigger is its board's only child and gets no position of its own, so it sits at
            // its board's height.
            trigger.transform.parent = board.transform;
            trigger.AddComponent<Collider>();
        }

        GameObject metalBall = new GameObject("metalball");
        metalBall.transform.position = new Vector3(0f, 0.5f, 0f);
        metalBall.AddComponent<Rigidbody>();
        metalBall.AddComponent<AudioSource>();
        metalBall.AddComponent<BallFX>();
        // The ball begins on Board1, the board CameraFocus starts with.
        metalBall.AddComponent<CameraFocus>().currentBoard = GameObject.Find("Board1");
    }

    // Plays one command of the player or of the physics; false when it is not known.
    public static bool Command(string line)
    {
        // Dropping empty entries lets words be separated by several spaces. A command missing an
        // argument, or holding an unparsable number, throws instead of returning false.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // These are looked up on every call rather than kept, so a command after again reaches
        // whatever objects are loaded then.
        StartGame startGame = GameObject.Find("SceneObjects").GetComponent<StartGame>();
        GameObject metalBall = GameObject.Find("metalball");
        switch (words[0])
        {
            case "start":
                startGame.StartIt();
                break;
            case "again":
                startGame.Again();
                // The zero-length frame gives Start to any script not yet started, as Load does,
                // before the next command runs.
                Time.Frame(0f);
                break;
            case "quit":
                startGame.Quit();
                break;
            case "mouse":
                // The axes keep these values for every later frame until the next mouse command.
                Input.axes["Mouse X"] = Number(words[1]);
                Input.axes["Mouse Y"] = Number(words[2]);
                break;
            case "key":
                Input.keys.Add(words[1]);
                break;
            case "ball":
                // The stubs run no physics, so the ball's place and speed change only through
                // these commands or the scripts.
                metalBall.transform.position = Vector(words);
                break;
            case "speed":
                metalBall.GetComponent<Rigidbody>().velocity = Vector(words);
                break;
            case "enter":
                // Hands the named object's Collider to OnTriggerEnter on each script of the ball,
                // as touching that trigger would; a name with no object throws.
                metalBall.SendMessage("OnTriggerEnter", GameObject.Find(words[1]).GetComponent<Collider>());
                break;
            case "frames":
                // Each frame advances 1/60 s, so frames 60 is one second of game time.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Time.Frame(1f / 60f);
                    // A key is held for one frame only.
                    Input.keys.Clear();
                }
                break;
            default:
                return false;
        }
        return true;
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static Vector3 Vector(string[] words) => new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));

    // What a player would see and hear now.
    static string State()
    {
        GameObject sceneObjects = GameObject.Find("SceneObjects");
        GameObject metalBall = GameObject.Find("metalball");
        CameraFocus cameraFocus = metalBall.GetComponent<CameraFocus>();
        Vector3 tilt = cameraFocus.currentBoard.transform.eulerAngles;
        Dictionary<string, float> mixer = sceneObjects.GetComponent<MusicManager>().musicManager.values;
        return $"paused={sceneObjects.GetComponent<StartGame>().isPaused} level={cameraFocus.currentLevel} board={cameraFocus.currentBoard.name}"
            + $" tilt={tilt.x:0.##},{tilt.y:0.##},{tilt.z:0.##} container={Height("BoardContainer"):0.##} camera={Height("CameraTarget"):0.##}"
            + $" ballDist={GameObject.Find("Main Camera").GetComponent<getMeasurements>().ballDist:0.###}"
            + $" overall={mixer.GetValueOrDefault("Overall")} layer2={mixer.GetValueOrDefault("Layer2"):0.#} rolling={metalBall.GetComponent<AudioSource>().volume}"
            + $" intro={Alpha("Intro")} lose={Alpha("Lose")} win={Alpha("Win")} cursor={Cursor.lockState} fullScreen={Screen.fullScreen}";
    }

    /// <summary>
    /// This is the world height, parent offsets included.
    /// </summary>
    static float Height(string name) => GameObject.Find(name).transform.position.y;

    static float Alpha(string canvas) => GameObject.Find(canvas).GetComponent<CanvasGroup>().alpha;
}

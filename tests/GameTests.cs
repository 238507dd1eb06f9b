// One test a job of the game, then the rules the jobs rest on; each plays the example's scene
// through its commands. One class, so that the engine's static state is never shared in parallel.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test reloads the scene through Play. Screen.fullScreen, Cursor.lockState, Input.keys and
/// the console writer are not reset by Play, so they carry over from earlier tests.
/// </summary>
public class GameTests
{
    static void Play(params string[] commands)
    {
        // Axes persist between commands, so a previous test's mouse values would otherwise tilt
        // boards in this one.
        Input.axes.Clear();
        // A quit from an earlier test would otherwise stay set.
        Application.quitCalled = false;
        Host.Load();
        foreach (string command in commands)
        {
            // Only the commands given to Play are checked for being known; the tests' later direct
            // Host.Command calls ignore the result.
            Assert.True(Host.Command(command));
        }
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The object is found again on each use, so after again this returns the fresh scene's script.
    /// </summary>
    static StartGame startGame => Find<StartGame>("SceneObjects");
    static CameraFocus cameraFocus => Find<CameraFocus>("metalball");

    static float Height(string name) => GameObject.Find(name).transform.position.y;

    static Vector3 Tilt(string board) => GameObject.Find(board).transform.eulerAngles;

    [Fact]
    public void StartUnpausesAndASecondStartPausesAgain()
    {
        // These are set opposite to what start should give, since they may still hold another
        // test's values.
        Screen.fullScreen = false;
        Cursor.lockState = CursorLockMode.None;
        Play();
        // Lose is made visible first, so the later check shows that start hides it.
        Find<CanvasGroup>("Lose").alpha = 1f;
        Host.Command("start");
        Assert.False(startGame.isPaused);
        Assert.True(Screen.fullScreen);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        for (int i = 1; i <= 6; i++)
        {
            Assert.True(Find<AudioSource>("Layer (" + i + ")").isPlaying);
        }
        Assert.Equal(0f, Find<CanvasGroup>("Intro").alpha);
        Assert.Equal(0f, Find<CanvasGroup>("Lose").alpha);
        Assert.True(Find<Rigidbody>("metalball").useGravity);
        Host.Command("start");
        Assert.True(startGame.isPaused);
    }

    [Fact]
    public void MouseTiltsTheBoardByTheAxisSignOnlyWhileUnpaused()
    {
        Play("mouse 1 -1", "frames 60");
        Assert.Equal(0f, Tilt("Board1").x);
        Host.Command("start");
        Host.Command("frames 60");
        // 60 frames of 1/60 s give 80 degrees on both axes from axis values 1 and -1. Then 30
        // frames with both signs flipped take off 40, although the values are 0.5 and 2. So only
        // the sign sets the rate, 80 degrees a second.
        Assert.Equal(80f, Tilt("Board1").x, 2);
        Assert.Equal(80f, Tilt("Board1").y, 2);
        Host.Command("mouse -0.5 2");
        Host.Command("frames 30");
        Assert.Equal(40f, Tilt("Board1").x, 2);
        Assert.Equal(40f, Tilt("Board1").y, 2);
    }

    [Fact]
    public void BoardsRiseOnlyWhileUnpaused()
    {
        Play("frames 60");
        Assert.Equal(0f, Height("BoardContainer"));
        Host.Command("start");
        Host.Command("frames 120");
        // 120 frames are two seconds, so a rise of 1 is half a unit a second.
        Assert.Equal(1f, Height("BoardContainer"), 2);
    }

    [Fact]
    public void ColliderHandsOnTheNextBoardAndTheCameraWaitsForTheLowerHalf()
    {
        Play("start", "enter Hole1", "mouse 1 0", "frames 60");
        Assert.Equal(1, cameraFocus.currentLevel);
        // After Hole1 the mouse tilts Board2, the next board, and leaves Board1 as it was.
        Assert.Equal(80f, Tilt("Board2").x, 2);
        Assert.Equal(0f, Tilt("Board1").x);
        // ballDist is 0.55: the camera holds.
        Assert.Equal(0f, Height("CameraTarget"));
        // At y -15, with the camera at 0, the ball projects to -15 / 10 + 0.5 = -1.0 of the screen
        // height, below its bottom. The camera then eases toward Board2's height of -10 and after
        // 60 frames is somewhere between.
        Host.Command("ball 0 -15 0");
        Host.Command("frames 60");
        Assert.InRange(Height("CameraTarget"), -9.99f, -0.01f);
        Host.Command("frames 1500");
        Assert.Equal(-10f, Height("CameraTarget"), 3);
        // A level reached while the camera still eases counts from the pending target.
        Host.Command("enter Hole2");
        Host.Command("frames 60");
        Host.Command("enter Hole3");
        Host.Command("ball 0 -60 0");
        Host.Command("frames 1500");
        // The expected -55 is the -20 target of two levels plus the final trigger's 35 drop, as in
        // the next test.
        Assert.Equal(-55f, Height("CameraTarget"), 2);
    }

    [Fact]
    public void FinalColliderDropsTheCamera35AndTheMouseKeepsItsBoard()
    {
        // Hole3 is entered straight from Board1: the camera drops 35 from 0 and CameraFocus moves
        // to Board2, yet the mouse still tilts Board1.
        Play("start", "enter Hole3", "ball 0 -60 0", "mouse 1 0", "frames 1500");
        Assert.Equal("Board2", cameraFocus.currentBoard.name);
        Assert.Equal(0f, Tilt("Board2").x);
        Assert.True(Tilt("Board1").x > 0f);
        Assert.Equal(-35f, Height("CameraTarget"), 3);
    }

    [Fact]
    public void BoxWins()
    {
        StringWriter output = new StringWriter();
        // print writes to the console, so capturing the console output catches the win message.
        Console.SetOut(output);
        Play("start", "enter Box");
        Assert.Contains("win!", output.ToString());
        Assert.True(startGame.isPaused);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(1f, Find<CanvasGroup>("Win").alpha);
    }

    [Theory]
    [InlineData("ball 0 5 0")]
    [InlineData("ball 0 -133 0")]
    public void TopOfTheScreenOrFallingOffLoses(string ball)
    {
        // Two frames first confirm that the game runs before the ball is moved.
        Play("start", "frames 2");
        Assert.False(startGame.isPaused);
        // Height 5 projects to 5 / 10 + 0.5 = 1.0, the top edge; -133 projects to -12.8, far below
        // Board4 at -30.
        Host.Command(ball);
        Host.Command("frames 2");
        Assert.True(startGame.isPaused);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(1f, Find<CanvasGroup>("Lose").alpha);
    }

    [Fact]
    public void MusicFollowsTheBallAndMutesWhilePaused()
    {
        Play("start", "frames 1");
        var values = startGame.GetComponent<MusicManager>().musicManager.values;
        Assert.Equal(0f, values["Overall"]);
        Assert.Equal(0f, values["Layer1"]);
        Assert.Equal(0f, values["Layer6"]);
        for (int i = 2; i <= 5; i++)
        {
            // The ball at 0.5 sits at 0.55 of the screen, so the middle layers expect -70 + 80 *
            // 0.55 = -26.
            Assert.Equal(-70f + 80f * 0.55f, values["Layer" + i], 3);
        }
        Host.Command("start");
        Host.Command("frames 1");
        // A second start pauses, and the next frame brings the overall level down to -80.
        Assert.Equal(-80f, values["Overall"]);
    }

    [Fact]
    public void RollingSoundPlaysAboveASpeedOf015()
    {
        Play("frames 1");
        AudioSource rolling = Find<AudioSource>("metalball");
        // Even without start, one frame starts the rolling source, at volume 0 while the ball is
        // still.
        Assert.True(rolling.isPlaying);
        Assert.Equal(0f, rolling.volume);
        Host.Command("speed 0 0 -0.2");
        Host.Command("frames 1");
        // A speed of 0.2 along z is above 0.15, and the expected volume is that speed.
        Assert.Equal(0.2f, rolling.volume);
        Host.Command("speed 0.15 0 0.1");
        Host.Command("frames 1");
        // No component here exceeds 0.15, though the vector is about 0.18 long, and the expected
        // volume is 0.
        Assert.Equal(0f, rolling.volume);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        Play("quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void EscapeQuitsOnlyWhileTheGameRuns()
    {
        Play("key escape", "frames 1");
        Assert.False(Application.quitCalled);
        // The key is cleared after the frame, so escape is held again after start for the check
        // that quits.
        Host.Command("start");
        Host.Command("key escape");
        Host.Command("frames 1");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void AgainLoadsAFreshPausedScene()
    {
        Play("start", "mouse 1 0", "frames 60", "enter Hole1");
        StartGame before = startGame;
        Host.Command("again");
        // again must build a new scene, with level, tilt and container height back at their
        // starting values.
        Assert.NotSame(before, startGame);
        Assert.True(startGame.isPaused);
        Assert.Equal(1f, Find<CanvasGroup>("Intro").alpha);
        Assert.Equal(0, cameraFocus.currentLevel);
        Assert.Equal(0f, Tilt("Board1").x);
        Assert.Equal(0f, Height("BoardContainer"));
    }
}

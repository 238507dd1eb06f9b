// A stand-in for the Unity engine: frames, input, screen, application, scenes and the mixer.
// The host drives it: it sets the input, runs frames and hands SceneManager each scene's builder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;

        // One frame: each script's Start once before its first Update, then every Update.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] scripts = GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start", null);
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update", null);
            }
        }
    }

    public static class Input
    {
        // Set by the host: the axes' values and the keys held down.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> keys = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKey(string name) => keys.Contains(name);
    }

    public static class Screen
    {
        public static bool fullScreen;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static bool quitCalled;

        public static void Quit() => quitCalled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Set by the host: the code that builds each scene, by build index.
        public static Action[] scenes;
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Drops every object and builds the scene anew; its scripts start on the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.all.Clear();
            active.buildIndex = sceneBuildIndex;
            scenes[sceneBuildIndex]();
        }
    }
}

namespace UnityEngine.Audio
{
    // Holds the values it is given; no sound is mixed.
    public class AudioMixer
    {
        public Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
    }
}

// Stands in for the Unity engine: time, input, logging and scene loading, as the host sets and runs them.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Frames are fixed at 1/50 s.</summary>
        public static float deltaTime => Engine.FrameTime;
        /// <summary>Game time since the run began.</summary>
        public static float time => Engine.frame * Engine.FrameTime;
        public static float realtimeSinceStartup => time;
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
    }

    /// <summary>The host sets the fields for each frame; the scripts read them through the methods.</summary>
    public static class Input
    {
        public static bool mouseDown;
        public static bool mouseHeld;
        public static bool mouseUp;
        public static KeyCode keyDown;
        public static Vector3 mousePosition;
        /// <summary>The object under the pointer, or null for empty space.</summary>
        public static GameObject pointerOver;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Engine.sceneToLoad = index;
        }

        /// <summary>The run ends at the end of the frame, before any scene load.</summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Application.LoadLevel(sceneBuildIndex);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.
using System;

namespace UnityEngine
{
    // Host-set values.
    public static class Time
    {
        public static float deltaTime { get; set; }

        public static float time { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // Host-set.
        public static string streamingAssetsPath { get; set; } = "";

        // Host: the last URL given to OpenURL.
        public static string lastOpenedURL { get; private set; }

        // Host: true once Quit has been called.
        public static bool quitRequested { get; private set; }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    // Records the last SetResolution's full screen.
    public static class Screen
    {
        // Host: what the last SetResolution asked for.
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}

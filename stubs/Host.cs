// Stand-in for the Unity engine: time, input and screen that the host sets, the camera, logging.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    // No renderer: the camera keeps its settings, and a screen point gives an empty ray.
    public class Camera : MonoBehaviour
    {
        public bool orthographic;
        public float nearClipPlane = 0.3f, orthographicSize = 5;
        public int cullingMask = -1;

        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogError(object message, Object context = null) => Console.Error.WriteLine(message);
    }
}

// A stand-in for the Unity engine, not the engine: its values, time, input, application and UI,
// as far as the game's scripts and its host use them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public void Normalize()
        {
            float length = MathF.Sqrt(x * x + y * y + z * z);
            this = length > 1e-5f ? this * (1 / length) : default;
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Every rotation in the game is about z, so the z angle in degrees stands for it.</summary>
    public struct Quaternion
    {
        public float zAngle;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { zAngle = (z % 360 + 360) % 360 };
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>
        /// max is never returned here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>One frame at the 60 fps the game sets as its targetFrameRate.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
    }

    public enum KeyCode { Space, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, W, S }

    /// <summary>The host sets the keys and the mouse before each frame; they last for that frame.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition = new Vector3(640, 360, 0);
        public static Vector3 mouseMove;
        public static bool click;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        /// <summary>
        /// Only the two mouse axes are read and any other name gives 0, unlike Unity, where
        /// Horizontal and Vertical give keyboard values.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseMove.x : axisName == "Mouse Y" ? mouseMove.y : 0;

        /// <summary>
        /// Every name other than Horizontal reads the vertical keys, whereas Unity throws for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A)
            : Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);

        static float Axis(KeyCode arrow, KeyCode letter) => GetKey(arrow) || GetKey(letter) ? 1 : 0;

        internal static void EndFrame()
        {
            held.Clear();
            pressed.Clear();
            mouseMove = default;
            click = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
    }
}

// A stand-in for the Unity engine: the values, input, physics parts, renderers, sound and scene calls that
// the scripts in src/ use. Sound is a printed line; renderers only hold their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator *(Vector2 v, float k) => new Vector2(v.x * k, v.y * k);
        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    // Turns about the z axis only: the game is flat.
    public struct Quaternion
    {
        internal float z;
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { z = angle * axis.z };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0, 1);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static string[] buttons = new string[0];
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out var v) ? v : 0;
        /// <summary>
        /// True on every frame the button is listed, while Unity reports it only on the first frame
        /// of a press.
        /// </summary>
        public static bool GetButtonDown(string button) => Array.IndexOf(buttons, button) >= 0;
        public static bool anyKeyDown => buttons.Length > 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitCalled = true;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// There is no gravity here; Unity's Rigidbody2D falls by default.
        /// </summary>
        public Vector2 velocity;
        public float mass = 1, drag;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
    }

    // Colliders are circles of their radius around the object's position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(Component other) { transform = other.transform; }
        public Transform transform { get; }
        public GameObject gameObject => transform.gameObject;
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Never turns false here, while Unity clears it when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: " + name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.active };
    }
}

namespace UnityEngine.UI
{
    // Nothing of the UI is called; this only lets the scripts' using resolve.
    public class Text { }
}

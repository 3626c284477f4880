// Stands in for the Unity engine: its value types, components, physics queries, input and log.
using System.Collections.Generic;
using System.Linq;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Numerics.Vector3 value => new(x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Quaternion
    {
        internal Numerics.Quaternion value;
        public static Quaternion identity => new() { value = Numerics.Quaternion.Identity };
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public enum KeyCode { Return, R, Y, UpArrow, DownArrow, LeftArrow, RightArrow }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour { }

    // Keeps the state last played.
    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class Collider2D : Behaviour { }

    // A box of its size round its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
        internal List<BoxCollider2D> touching = new();

        // Boxes that only meet at an edge do not overlap.
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 - 0.001f
                && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2 - 0.001f;
        }

        internal bool Touches(Vector2 point, float radius)
        {
            var p = transform.position;
            var dx = point.x - System.Math.Clamp(point.x, p.x - size.x / 2, p.x + size.x / 2);
            var dy = point.y - System.Math.Clamp(point.y, p.y - size.y / 2, p.y + size.y / 2);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public static class Physics2D
    {
        // The first enabled collider, in creation order, on a layer in the mask that the circle touches.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            Engine.Colliders().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) != 0 && c.Touches(point, radius));
    }

    // The host presses and releases keys; a change shows for the one frame after it.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new(), down = new(), up = new();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool anyKey => held.Count > 0;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

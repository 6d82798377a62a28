// Stand-in for the Unity engine's value types and maths: Vector3, Quaternion (worked out with
// System.Numerics), Color, Mathf, Random, Ray, RaycastHit and LayerMask, which reads the layer
// names of ProjectSettings/TagManager.asset.
using System;
using System.IO;
using System.Linq;
using Numerics = System.Numerics;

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

        internal static Vector3 zero => new Vector3(0, 0, 0);
        internal static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        internal static Vector3 forward => new Vector3(0, 0, 1);

        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        /// <summary>
        /// Any index but 0 or 1 gives z, where Unity throws for one outside 0 to 2.
        /// </summary>
        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        readonly Numerics.Quaternion numerics;

        Quaternion(Numerics.Quaternion numerics) => this.numerics = numerics;

        internal static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.numerics * b.numerics);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.numerics);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }

        internal static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numerics.Quaternion.Inverse(rotation.numerics));

        // The turn that makes +z face forward, with +y kept upward.
        internal static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            // Facing straight up or down makes this cross product zero and the turn ill-defined,
            // where Unity still returns a usable rotation.
            var right = Vector3.Cross(Vector3.up, f).normalized;
            var up = Vector3.Cross(f, right);
            return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(
                right.x, right.y, right.z, 0, up.x, up.y, up.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
        }
    }

    public struct Color
    {
        readonly float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);
        internal static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max, where Unity's Clamp just compares without
        /// checking their order.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public struct Ray
    {
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct LayerMask
    {
        static string[] layerNames;

        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);

        public static int NameToLayer(string layerName)
        {
            // Read once and kept for the run; a missing TagManager.asset throws here, while Unity
            // knows its layers without any file.
            layerNames ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(line => line.Trim() != "layers:").Skip(1)
                .TakeWhile(line => line.TrimStart().StartsWith("-")).Select(line => line.Trim().TrimStart('-').Trim()).ToArray();
            return Array.IndexOf(layerNames, layerName);
        }
    }
}

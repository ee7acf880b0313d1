// Stands in for XNA Framework 3.1's math types (no part of the game): XNA's rules, row vectors and
// right-handed, with the work handed on to System.Numerics.
using System;
using N = System.Numerics;

namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float TwoPi = Pi * 2;
        public const float PiOver2 = Pi / 2;
        public static float ToRadians(float degrees) { return degrees * Pi / 180f; }
        public static float ToDegrees(float radians) { return radians * 180f / Pi; }
    }

    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public static Vector2 Zero { get { return new Vector2(); } }
        public static float Distance(Vector2 a, Vector2 b) { return N.Vector2.Distance(new N.Vector2(a.X, a.Y), new N.Vector2(b.X, b.Y)); }
        public static Vector2 operator *(Vector2 v, float s) { return new Vector2(v.X * s, v.Y * s); }
        public static Vector2 operator /(Vector2 v, float s) { return new Vector2(v.X / s, v.Y / s); }
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        internal Vector3(N.Vector3 v) { X = v.X; Y = v.Y; Z = v.Z; }
        internal N.Vector3 Num { get { return new N.Vector3(X, Y, Z); } }
        public static Vector3 Zero { get { return new Vector3(); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 Normalize(Vector3 v) { return new Vector3(N.Vector3.Normalize(v.Num)); }
        public static Vector3 Transform(Vector3 v, Matrix m) { return new Vector3(N.Vector3.Transform(v.Num, m.m)); }
        public static void Transform(ref Vector3 v, ref Matrix m, out Vector3 result) { result = Transform(v, m); }
        public static Vector3 Transform(Vector3 v, Quaternion q) { return new Vector3(N.Vector3.Transform(v.Num, q.q)); }
        public static void Add(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a + b; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator *(Vector3 v, float s) { return new Vector3(v.X * s, v.Y * s, v.Z * s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
        public override int GetHashCode() { return Num.GetHashCode(); }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;
        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        public static Quaternion CreateFromRotationMatrix(Matrix m) { return new Quaternion { q = N.Quaternion.CreateFromRotationMatrix(m.m) }; }
    }

    public struct Matrix
    {
        internal N.Matrix4x4 m;
        Matrix(N.Matrix4x4 m) { this.m = m; }
        public static Matrix Identity { get { return new Matrix(N.Matrix4x4.Identity); } }
        public static Matrix CreateRotationX(float radians) { return new Matrix(N.Matrix4x4.CreateRotationX(radians)); }
        public static Matrix CreateRotationY(float radians) { return new Matrix(N.Matrix4x4.CreateRotationY(radians)); }
        public static void CreateRotationY(float radians, out Matrix result) { result = CreateRotationY(radians); }
        public static Matrix CreateRotationZ(float radians) { return new Matrix(N.Matrix4x4.CreateRotationZ(radians)); }
        public static Matrix CreateTranslation(float x, float y, float z) { return new Matrix(N.Matrix4x4.CreateTranslation(x, y, z)); }
        public static Matrix CreateScale(float scale) { return new Matrix(N.Matrix4x4.CreateScale(scale)); }
        public static Matrix CreateFromYawPitchRoll(float yaw, float pitch, float roll) { return new Matrix(N.Matrix4x4.CreateFromYawPitchRoll(yaw, pitch, roll)); }
        public static Matrix CreateLookAt(Vector3 position, Vector3 target, Vector3 up) { return new Matrix(N.Matrix4x4.CreateLookAt(position.Num, target.Num, up.Num)); }
        public static void CreateLookAt(ref Vector3 position, ref Vector3 target, ref Vector3 up, out Matrix result) { result = CreateLookAt(position, target, up); }
        public static void CreatePerspectiveFieldOfView(float fov, float aspect, float near, float far, out Matrix result)
        {
            result = new Matrix(N.Matrix4x4.CreatePerspectiveFieldOfView(fov, aspect, near, far));
        }
        public static Matrix Invert(Matrix matrix) { N.Matrix4x4 r; N.Matrix4x4.Invert(matrix.m, out r); return new Matrix(r); }
        public static Matrix operator *(Matrix a, Matrix b) { return new Matrix(a.m * b.m); }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;
        public Rectangle(int x, int y, int width, int height) { X = x; Y = y; Width = width; Height = height; }
    }

    public struct Color
    {
        public byte R, G, B, A;
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
        public Color(float r, float g, float b, float a) : this(Byte(r), Byte(g), Byte(b), Byte(a)) { }
        static byte Byte(float v) { return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255); }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
        public static Color Fuchsia { get { return new Color(255, 0, 255); } }
        public Vector4 ToVector4() { return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f); }
        /// <summary>
        /// Writes the channels as R,G,B,A separated by commas for the recorded draw lines; XNA's
        /// Color.ToString writes them with their letters inside braces.
        /// </summary>
        public override string ToString() { return R + "," + G + "," + B + "," + A; }
    }
}

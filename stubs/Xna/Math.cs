// Stand-in for the math types of the XNA Framework 3.1 (Microsoft.Xna.Framework): vectors, Matrix,
// Quaternion, Plane, bounding volumes and MathHelper, with the members this code base calls.
// Their work is handed to System.Numerics.
using System;
using SN = System.Numerics;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// The vector, quaternion, matrix and plane structs keep XNA's public fields and reach
    /// System.Numerics through an internal N property and an internal constructor, so each
    /// operation copies the fields into the System.Numerics value, computes, and copies the result
    /// back. The ref/out overloads call the by-value versions. Vector4 and BoundingSphere only hold
    /// their fields.
    /// </summary>
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver2 = (float)(Math.PI / 2.0);
        public const float PiOver4 = (float)(Math.PI / 4.0);
        // Called by the game (WrestlerAI.cs) though XNA 3.1 lacked it: the zero angle.
        public const float Zero = 0.0f;

        public static float Min(float a, float b) { return Math.Min(a, b); }
        /// <summary>
        /// When min is greater than max, this returns max: Clamp(5, 3, 1) takes Max(5, 3) = 5, then
        /// Min(5, 1) = 1. XNA's MathHelper.Clamp tests against max first and then against min, so
        /// for the same call it returns 3, the min.
        /// </summary>
        public static float Clamp(float v, float min, float max) { return Math.Min(Math.Max(v, min), max); }
    }

    [Serializable]
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y) { X = x; Y = y; }

        internal Vector2(SN.Vector2 v) { X = v.X; Y = v.Y; }
        internal SN.Vector2 N { get { return new SN.Vector2(X, Y); } }

        public static Vector2 Zero { get { return new Vector2(); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.N + b.N); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.N - b.N); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.N * s); }
    }

    [Serializable]
    public struct Vector3 : IEquatable<Vector3>
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public Vector3(float value) { X = value; Y = value; Z = value; }

        internal Vector3(SN.Vector3 v) { X = v.X; Y = v.Y; Z = v.Z; }
        internal SN.Vector3 N { get { return new SN.Vector3(X, Y, Z); } }

        public static Vector3 Zero { get { return new Vector3(); } }
        public static Vector3 One { get { return new Vector3(1.0f); } }
        public static Vector3 UnitX { get { return new Vector3(1, 0, 0); } }
        public static Vector3 UnitY { get { return new Vector3(0, 1, 0); } }
        public static Vector3 UnitZ { get { return new Vector3(0, 0, 1); } }
        public static Vector3 Up { get { return new Vector3(0, 1, 0); } }

        public float Length() { return N.Length(); }
        public float LengthSquared() { return N.LengthSquared(); }
        public void Normalize() { this = new Vector3(SN.Vector3.Normalize(N)); }
        public static Vector3 Normalize(Vector3 v) { v.Normalize(); return v; }

        public static float Dot(Vector3 a, Vector3 b) { return SN.Vector3.Dot(a.N, b.N); }
        public static void Dot(ref Vector3 a, ref Vector3 b, out float result) { result = SN.Vector3.Dot(a.N, b.N); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(SN.Vector3.Cross(a.N, b.N)); }
        public static void Cross(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = Cross(a, b); }
        public static void Subtract(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a - b; }
        public static float Distance(Vector3 a, Vector3 b) { return SN.Vector3.Distance(a.N, b.N); }
        public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(SN.Vector3.Min(a.N, b.N)); }
        public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(SN.Vector3.Max(a.N, b.N)); }

        public static Vector3 Transform(Vector3 v, Matrix m) { return new Vector3(SN.Vector3.Transform(v.N, m.N)); }
        public static void Transform(ref Vector3 v, ref Matrix m, out Vector3 result) { result = Transform(v, m); }
        public static Vector3 TransformNormal(Vector3 v, Matrix m) { return new Vector3(SN.Vector3.TransformNormal(v.N, m.N)); }
        public static void TransformNormal(ref Vector3 v, ref Matrix m, out Vector3 result) { result = TransformNormal(v, m); }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.N + b.N); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.N - b.N); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.N); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.N * s); }
        public static Vector3 operator *(float s, Vector3 a) { return new Vector3(a.N * s); }
        public static Vector3 operator *(Vector3 a, Vector3 b) { return new Vector3(a.N * b.N); }
        public static Vector3 operator /(Vector3 a, float s) { return new Vector3(a.N / s); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public bool Equals(Vector3 other) { return this == other; }
        public override string ToString() { return "{X:" + X + " Y:" + Y + " Z:" + Z + "}"; }
    }

    [Serializable]
    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        public Vector4(Vector3 xyz, float w) { X = xyz.X; Y = xyz.Y; Z = xyz.Z; W = w; }
    }

    [Serializable]
    public struct Quaternion
    {
        public float X, Y, Z, W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        internal Quaternion(SN.Quaternion q) { X = q.X; Y = q.Y; Z = q.Z; W = q.W; }
        internal SN.Quaternion N { get { return new SN.Quaternion(X, Y, Z, W); } }

        public static Quaternion Identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle) { return new Quaternion(SN.Quaternion.CreateFromAxisAngle(axis.N, angle)); }
    }

    [Serializable]
    public struct Matrix : IEquatable<Matrix>
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        public Matrix(float m11, float m12, float m13, float m14, float m21, float m22, float m23, float m24,
            float m31, float m32, float m33, float m34, float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        internal Matrix(SN.Matrix4x4 m)
            : this(m.M11, m.M12, m.M13, m.M14, m.M21, m.M22, m.M23, m.M24,
                   m.M31, m.M32, m.M33, m.M34, m.M41, m.M42, m.M43, m.M44) { }

        internal SN.Matrix4x4 N
        {
            get
            {
                return new SN.Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24,
                    M31, M32, M33, M34, M41, M42, M43, M44);
            }
        }

        public static Matrix Identity { get { return new Matrix(SN.Matrix4x4.Identity); } }

        public Vector3 Translation
        {
            get { return new Vector3(M41, M42, M43); }
            set { M41 = value.X; M42 = value.Y; M43 = value.Z; }
        }

        public static Matrix Invert(Matrix m)
        {
            SN.Matrix4x4 inv;
            SN.Matrix4x4.Invert(m.N, out inv);
            return new Matrix(inv);
        }
        public static void Invert(ref Matrix m, out Matrix result) { result = Invert(m); }
        public static Matrix Transpose(Matrix m) { return new Matrix(SN.Matrix4x4.Transpose(m.N)); }

        public static Matrix CreateRotationX(float radians) { return new Matrix(SN.Matrix4x4.CreateRotationX(radians)); }
        public static Matrix CreateRotationY(float radians) { return new Matrix(SN.Matrix4x4.CreateRotationY(radians)); }
        public static Matrix CreateRotationZ(float radians) { return new Matrix(SN.Matrix4x4.CreateRotationZ(radians)); }
        public static Matrix CreateScale(float scale) { return new Matrix(SN.Matrix4x4.CreateScale(scale)); }
        public static Matrix CreateTranslation(Vector3 position) { return new Matrix(SN.Matrix4x4.CreateTranslation(position.N)); }
        public static Matrix CreateTranslation(float x, float y, float z) { return new Matrix(SN.Matrix4x4.CreateTranslation(x, y, z)); }
        public static Matrix CreateFromQuaternion(Quaternion q) { return new Matrix(SN.Matrix4x4.CreateFromQuaternion(q.N)); }
        public static Matrix CreateLookAt(Vector3 eye, Vector3 target, Vector3 up) { return new Matrix(SN.Matrix4x4.CreateLookAt(eye.N, target.N, up.N)); }
        public static Matrix CreatePerspectiveFieldOfView(float fov, float aspect, float near, float far) { return new Matrix(SN.Matrix4x4.CreatePerspectiveFieldOfView(fov, aspect, near, far)); }

        public static Matrix operator *(Matrix a, Matrix b) { return new Matrix(a.N * b.N); }
        public static bool operator ==(Matrix a, Matrix b) { return a.N == b.N; }
        public static bool operator !=(Matrix a, Matrix b) { return !(a == b); }

        public bool Equals(Matrix other) { return this == other; }
        public override string ToString() { return N.ToString(); }
    }

    [Serializable]
    public struct Plane
    {
        public Vector3 Normal;
        public float D;

        public Plane(Vector3 normal, float d) { Normal = normal; D = d; }
        public Plane(Vector3 a, Vector3 b, Vector3 c) : this(SN.Plane.CreateFromVertices(a.N, b.N, c.N)) { }

        internal Plane(SN.Plane p) { Normal = new Vector3(p.Normal); D = p.D; }
        internal SN.Plane N { get { return new SN.Plane(Normal.N, D); } }

        public float DotCoordinate(Vector3 v) { return SN.Plane.DotCoordinate(N, v.N); }
    }

    [Serializable]
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }
    }
}

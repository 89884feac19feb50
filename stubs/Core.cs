// Stand-in for the PlayStation Mobile runtime: namespace Sce.PlayStation.Core (vectors, matrix,
// platform attribute). Real math, only the members the game calls.
using System;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public static readonly Vector2 Zero = new Vector2(0.0f, 0.0f);

		public Vector2(float x, float y) { X = x; Y = y; }

		public float LengthSquared() { return X * X + Y * Y; }
		public float Length() { return (float)Math.Sqrt(LengthSquared()); }
		public Vector2 Normalize() { return this / Length(); }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
		public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
		public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.X / s, a.Y / s); }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

		public float R { get { return X; } set { X = value; } }
		public float G { get { return Y; } set { Y = value; } }
		public float B { get { return Z; } set { Z = value; } }
		public float A { get { return W; } set { W = value; } }
	}

	/// <summary>
	/// Row-vector convention: a point is transformed as p * M, the translation is in M41/M42, and
	/// (A * B) applies B first, then A.
	/// </summary>
	public struct Matrix4
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static readonly Matrix4 Identity = new Matrix4 { M11 = 1, M22 = 1, M33 = 1, M44 = 1 };

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 m = Identity;
			m.M11 = 2.0f / (right - left);
			m.M22 = 2.0f / (top - bottom);
			m.M33 = -2.0f / (far - near);
			m.M41 = -(right + left) / (right - left);
			m.M42 = -(top + bottom) / (top - bottom);
			m.M43 = -(far + near) / (far - near);
			return m;
		}

		public static Matrix4 RotationZ(float angle)
		{
			float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
			Matrix4 m = Identity;
			m.M11 = c; m.M12 = s;
			m.M21 = -s; m.M22 = c;
			return m;
		}

		public Vector2 TransformPoint(Vector2 p)
		{
			return new Vector2(p.X * M11 + p.Y * M21 + M41, p.X * M12 + p.Y * M22 + M42);
		}

		float[] cells()
		{
			return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			// p * (a * b) = (p * b) * a, so the product is b times a in row-vector terms.
			float[] x = a.cells(), y = b.cells(), r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i * 4 + j] += y[i * 4 + k] * x[k * 4 + j];
			return new Matrix4 {
				M11 = r[0], M12 = r[1], M13 = r[2], M14 = r[3],
				M21 = r[4], M22 = r[5], M23 = r[6], M24 = r[7],
				M31 = r[8], M32 = r[9], M33 = r[10], M34 = r[11],
				M41 = r[12], M42 = r[13], M43 = r[14], M44 = r[15],
			};
		}
	}

	public enum TargetPlatformIdiom { Console }

	[AttributeUsage(AttributeTargets.Assembly)]
	public class TargetPlatformAttribute : Attribute
	{
		public TargetPlatformAttribute(TargetPlatformIdiom idiom, string platform) { }
	}
}

// A plain stand-in for Unity 4's UnityEngine, not the engine: vectors, rotations, colours,
// rectangles, Mathf and a seeded Random.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		
		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}
		
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		
		public static float Distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
		
		public static implicit operator Vector3(Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v){ return new Vector2(v.x, v.y); }
		
		public override string ToString(){
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		
		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t){
			return a + (b - a) * Mathf.Clamp01(t);
		}
		
		/// <summary>
		/// Unity offers these as the public Vector3.Scale and Vector3.Cross and a public magnitude.
		/// Here they are internal, like Clamp01, so game code cannot call them.
		/// </summary>
		internal static Vector3 scale(Vector3 a, Vector3 b){ return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 cross(Vector3 a, Vector3 b){ return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		
		public override string ToString(){
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}
	
	public struct Quaternion {
		public float x, y, z, w;
		
		public Quaternion(float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		
		// degrees about z, then x, then y, as Unity turns
		public static Quaternion Euler(float x, float y, float z){
			return turn(new Vector3(0, 1, 0), y) * turn(new Vector3(1, 0, 0), x) * turn(new Vector3(0, 0, 1), z);
		}
		
		static Quaternion turn(Vector3 axis, float degrees){
			double h = degrees * Math.PI / 360;
			Vector3 v = axis * (float)Math.Sin(h);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(h));
		}
		
		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		
		public static Vector3 operator *(Quaternion q, Vector3 v){
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.cross(u, v) * 2;
			return v + t * q.w + Vector3.cross(u, t);
		}
		
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
			t = Mathf.Clamp01(t);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			Quaternion q = new Quaternion(a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		
		internal Quaternion inverse { get { return new Quaternion(-x, -y, -z, w); } }
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color(float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static Color Lerp(Color a, Color b, float t){
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
	
	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public const float PI = (float)Math.PI;
		
		public static float Abs(float f){ return Math.Abs(f); }
		public static float Atan2(float y, float x){ return (float)Math.Atan2(y, x); }
		internal static float Clamp01(float t){ return t < 0 ? 0 : t > 1 ? 1 : t; }
	}
	
	// One seeded generator, so that runs repeat; Scene.Clear seeds it anew.
	public static class Random {
		internal static System.Random generator = new System.Random(1);
		
		public static int Range(int min, int max){
			return generator.Next(min, max);
		}
	}
}

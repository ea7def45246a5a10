// Stand-in for the Unity engine (UnityEngine): vector, rotation, colour and scalar math with real results.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static Vector2 one { get { return new Vector2( 1, 1 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y ); } }
		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.x - b.x, a.y - b.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }
		public static Vector2 operator /( Vector2 a, float d ) { return new Vector2( a.x / d, a.y / d ); }
		public static bool operator ==( Vector2 a, Vector2 b ) { return ( a - b ).magnitude < 1e-5f; }
		public static bool operator !=( Vector2 a, Vector2 b ) { return !( a == b ); }
		public static implicit operator Vector3( Vector2 v ) { return new Vector3( v.x, v.y, 0 ); }
		public static implicit operator Vector2( Vector3 v ) { return new Vector2( v.x, v.y ); }
		public static float Distance( Vector2 a, Vector2 b ) { return ( a - b ).magnitude; }
		public override bool Equals( object o ) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1})", x, y ); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public Vector3( float x, float y ) : this( x, y, 0 ) {}
		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public static Vector3 back { get { return new Vector3( 0, 0, -1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 left { get { return new Vector3( -1, 0, 0 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public float this[ int i ]
		{
			// An index other than 0 or 1 reads and writes z here. Unity throws
			// IndexOutOfRangeException for any index outside 0 to 2.
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if( i == 0 ) x = value; else if( i == 1 ) y = value; else z = value; }
		}
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator -( Vector3 a ) { return new Vector3( -a.x, -a.y, -a.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator *( float d, Vector3 a ) { return a * d; }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }
		public static bool operator ==( Vector3 a, Vector3 b ) { return ( a - b ).sqrMagnitude < 1e-10f; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }
		public static float Dot( Vector3 a, Vector3 b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static float Angle( Vector3 a, Vector3 b )
		{
			float d = a.magnitude * b.magnitude;
			return d < 1e-10f ? 0f : (float)Math.Acos( Mathf.Clamp( Dot( a, b ) / d, -1f, 1f ) ) * Mathf.Rad2Deg;
		}
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { t = Mathf.Clamp01( t ); return a + ( b - a ) * t; }
		public static Vector3 MoveTowards( Vector3 current, Vector3 target, float maxDelta )
		{
			Vector3 d = target - current;
			float m = d.magnitude;
			if( m <= maxDelta || m == 0 ) return target;
			return current + d / m * maxDelta;
		}
		public override bool Equals( object o ) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = 2f * Vector3.Cross( u, v );
			return v + q.w * t + Vector3.Cross( u, t );
		}

		/// <summary>
		/// The absolute value makes q and -q compare equal in this stub. Unity's operator compares
		/// the plain dot product with one minus a small epsilon, so it calls them unequal.
		/// </summary>
		public static bool operator ==( Quaternion a, Quaternion b ) { return Math.Abs( Dot( a, b ) ) > 0.999999f; }
		public static bool operator !=( Quaternion a, Quaternion b ) { return !( a == b ); }
		public static float Dot( Quaternion a, Quaternion b ) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		static Quaternion AngleAxis( float deg, Vector3 axis )
		{
			float h = deg * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin( h );
			return new Quaternion( axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos( h ) );
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 e ) { return Euler( e.x, e.y, e.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = 2f * ( w * x - y * z );
				float ex = Math.Abs( sinX ) >= 1f ? Math.Sign( sinX ) * 90f : (float)Math.Asin( sinX ) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2( 2f * ( w * y + x * z ), 1f - 2f * ( x * x + y * y ) ) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2( 2f * ( w * z + x * y ), 1f - 2f * ( x * x + z * z ) ) * Mathf.Rad2Deg;
				return new Vector3( Mathf.Repeat( ex, 360f ), Mathf.Repeat( ey, 360f ), Mathf.Repeat( ez, 360f ) );
			}
			set { this = Euler( value ); }
		}

		public static Quaternion LookRotation( Vector3 forward ) { return LookRotation( forward, Vector3.up ); }
		/// <summary>
		/// The up argument is ignored and the roll is always zero here. Unity turns the result
		/// about forward so that its up leans toward the given up vector.
		/// </summary>
		public static Quaternion LookRotation( Vector3 forward, Vector3 up )
		{
			forward = forward.normalized;
			if( forward == Vector3.zero ) return identity;
			float yaw = (float)Math.Atan2( forward.x, forward.z ) * Mathf.Rad2Deg;
			float pitch = -(float)Math.Asin( Mathf.Clamp( forward.y, -1f, 1f ) ) * Mathf.Rad2Deg;
			return Euler( pitch, yaw, 0 );
		}

		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float cos = Dot( a, b );
			if( cos < 0 ) { b = new Quaternion( -b.x, -b.y, -b.z, -b.w ); cos = -cos; }
			float wa, wb;
			if( cos > 0.9995f ) { wa = 1 - t; wb = t; }
			else
			{
				float ang = (float)Math.Acos( cos ), sin = (float)Math.Sin( ang );
				wa = (float)Math.Sin( ( 1 - t ) * ang ) / sin;
				wb = (float)Math.Sin( t * ang ) / sin;
			}
			Quaternion r = new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
			float n = (float)Math.Sqrt( Dot( r, r ) );
			return new Quaternion( r.x / n, r.y / n, r.z / n, r.w / n );
		}

		public override bool Equals( object o ) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color( float r, float g, float b ) : this( r, g, b, 1 ) {}
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
		public static Color black { get { return new Color( 0, 0, 0, 1 ); } }
		public static Color clear { get { return new Color( 0, 0, 0, 0 ); } }
		public static Color gray { get { return new Color( 0.5f, 0.5f, 0.5f, 1 ); } }
		/// <summary>
		/// Channels are compared exactly here. Unity's Color equality goes through Vector4 and lets
		/// tiny differences count as equal.
		/// </summary>
		public static bool operator ==( Color x, Color y ) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=( Color x, Color y ) { return !( x == y ); }
		public override bool Equals( object o ) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs( float v ) { return Math.Abs( v ); }
		public static int Abs( int v ) { return Math.Abs( v ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static int Min( int a, int b ) { return Math.Min( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Clamp( float v, float min, float max ) { return v < min ? min : v > max ? max : v; }
		public static int Clamp( int v, int min, int max ) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01( float v ) { return Clamp( v, 0f, 1f ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		// Unity rounds halves to even.
		public static float Round( float v ) { return (float)Math.Round( v ); }
		public static int RoundToInt( float v ) { return (int)Math.Round( v ); }
		public static int FloorToInt( float v ) { return (int)Math.Floor( v ); }
		public static int CeilToInt( float v ) { return (int)Math.Ceiling( v ); }
		public static float Floor( float v ) { return (float)Math.Floor( v ); }
		public static float Sin( float v ) { return (float)Math.Sin( v ); }
		public static float Cos( float v ) { return (float)Math.Cos( v ); }
		public static float Tan( float v ) { return (float)Math.Tan( v ); }
		public static float Atan2( float y, float x ) { return (float)Math.Atan2( y, x ); }
		public static float Sqrt( float v ) { return (float)Math.Sqrt( v ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Repeat( float t, float length ) { return Clamp( t - Floor( t / length ) * length, 0f, length ); }
		public static float PingPong( float t, float length ) { t = Repeat( t, length * 2f ); return length - Math.Abs( t - length ); }
		public static float MoveTowards( float cur, float target, float maxDelta )
		{
			return Math.Abs( target - cur ) <= maxDelta ? target : cur + Math.Sign( target - cur ) * maxDelta;
		}
	}
}

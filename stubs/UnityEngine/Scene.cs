// Stand-in for the Unity engine (UnityEngine): art, renderers, colliders, raycasts and cameras.
// Nothing is drawn; art is a blank placeholder, and physics is axis-aligned boxes.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Engine types for art, renderers, colliders, rays and cameras, where raycasts test the
	/// axis-aligned box of each collider that Host.ActiveColliders gives and keep the nearest hit.
	/// </summary>
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public enum TextureFormat { RGB24, ARGB32, RGBA32 }

	public class Texture2D : Texture
	{
		byte[] mData = new byte[ 0 ];
		public Texture2D() {}
		public Texture2D( int width, int height ) { this.width = width; this.height = height; }
		public Texture2D( int width, int height, TextureFormat format, bool mipmap ) : this( width, height ) {}
		/// <summary>
		/// ReadPixels and Apply do nothing in this stub; in Unity, ReadPixels copies screen pixels
		/// into the texture and Apply uploads the changes.
		/// </summary>
		public void ReadPixels( Rect source, int x, int y ) {}
		public void Apply() {}
		/// <summary>A blank picture: the bytes of a PNG signature followed by the size.</summary>
		public byte[] EncodeToPNG()
		{
			byte[] head = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			return head.Concat( BitConverter.GetBytes( width ) ).Concat( BitConverter.GetBytes( height ) ).ToArray();
		}
		/// <summary>
		/// Reads only the width and height at bytes 8 and 12, the layout EncodeToPNG writes; Unity
		/// decodes real PNG or JPG data instead.
		/// </summary>
		public bool LoadImage( byte[] data )
		{
			if( data == null || data.Length < 16 ) return false;
			mData = data;
			width = BitConverter.ToInt32( data, 8 );
			height = BitConverter.ToInt32( data, 12 );
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create( Texture2D texture, Rect rect, Vector2 pivot )
		{
			return new Sprite { texture = texture, name = texture != null ? texture.name : string.Empty };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() {}
		public Material( Material source ) { mainTexture = source.mainTexture; color = source.color; name = source.name; }
	}

	public class Mesh : Object {}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// One field backs material, sharedMaterial and materials, so a change reaches every user;
		/// Unity's material getter gives the renderer its own copy.
		/// </summary>
		public Material material = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new Material[] { material }; } set { material = value.Length > 0 ? value[ 0 ] : null; } }
	}
	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// These defaults differ from Unity, where a new Rigidbody is not kinematic and uses
		/// gravity.
		/// </summary>
		public bool isKinematic = true;
		public bool useGravity;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds( Vector3 center, Vector3 size ) { this.center = center; extents = size * 0.5f; }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
		public bool Intersects( Bounds b )
		{
			return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
		}
		/// <summary>Slab test; the distance along the ray to the box, or -1.</summary>
		internal float Hit( Ray ray )
		{
			float tmin = 0, tmax = float.MaxValue;
			for( int i = 0; i < 3; i++ )
			{
				float o = ray.origin[ i ], d = ray.direction[ i ], lo = min[ i ], hi = max[ i ];
				if( Math.Abs( d ) < 1e-8f ) { if( o < lo || o > hi ) return -1; continue; }
				float t1 = ( lo - o ) / d, t2 = ( hi - o ) / d;
				if( t1 > t2 ) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max( tmin, t1 ); tmax = Math.Min( tmax, t2 );
				if( tmin > tmax ) return -1;
			}
			return tmin;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// True by default in this stub; Unity's colliders start as non-triggers.
		/// </summary>
		public bool isTrigger = true;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for( Transform t = transform; t != null; t = t.parent )
				{
					Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
					if( r != null ) return r;
				}
				return null;
			}
		}
		public virtual Bounds bounds { get { return new Bounds( transform.position, Vector3.zero ); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds( transform.TransformPoint( center ), new Vector3( Math.Abs( size.x * s.x ), Math.Abs( size.y * s.y ), Math.Abs( size.z * s.z ) ) );
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint( float d ) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast( Ray ray, out RaycastHit hit ) { return Raycast( ray, out hit, float.MaxValue ); }
		public static bool Raycast( Ray ray, out RaycastHit hit, float maxDistance )
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach( Collider c in Host.ActiveColliders() )
			{
				float d = c.bounds.Hit( ray );
				if( d >= 0 && d <= best ) { best = d; hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint( d ) }; }
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor;
		public float depth;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault( c => c.enabled && c.tag == "MainCamera" ); }
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		Vector2 Ndc( Vector3 p ) { return new Vector2( p.x / Screen.width * 2f - 1f, p.y / Screen.height * 2f - 1f ); }

		public Ray ScreenPointToRay( Vector3 p )
		{
			Vector2 n = Ndc( p );
			if( orthographic )
			{
				Vector3 o = transform.position + transform.right * ( n.x * orthographicSize * Aspect ) + transform.up * ( n.y * orthographicSize );
				return new Ray( o, transform.forward );
			}
			float tan = Mathf.Tan( fieldOfView * 0.5f * Mathf.Deg2Rad );
			Vector3 d = new Vector3( n.x * tan * Aspect, n.y * tan, 1f );
			return new Ray( transform.position, transform.rotation * d );
		}

		public Vector3 ScreenToWorldPoint( Vector3 p )
		{
			Ray r = ScreenPointToRay( p );
			if( orthographic ) return r.origin + r.direction * p.z;
			return r.origin + r.direction * ( p.z / Math.Max( Vector3.Dot( r.direction, transform.forward ), 1e-5f ) );
		}

		public Vector3 WorldToScreenPoint( Vector3 w )
		{
			Vector3 l = Quaternion.Inverse( transform.rotation ) * ( w - transform.position );
			float sx, sy;
			if( orthographic ) { sx = l.x / ( orthographicSize * Aspect ); sy = l.y / orthographicSize; }
			else
			{
				float tan = Mathf.Tan( fieldOfView * 0.5f * Mathf.Deg2Rad );
				sx = l.x / ( l.z * tan * Aspect ); sy = l.y / ( l.z * tan );
			}
			return new Vector3( ( sx + 1f ) * 0.5f * Screen.width, ( sy + 1f ) * 0.5f * Screen.height, l.z );
		}
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
	}

	public class CanvasRenderer : Component
	{
		public Color color = Color.white;
		public void SetColor( Color c ) { color = c; }
		public Color GetColor() { return color; }
	}

}

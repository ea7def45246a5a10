// Stand-in for the Unity engine (UnityEngine): the object model. GameObjects with components, the
// Transform hierarchy, Instantiate, deferred Destroy, messages by reflection and Unity's "destroyed
// objects compare equal to null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage( AttributeTargets.Field )] public class SerializeField : Attribute {}
	[AttributeUsage( AttributeTargets.Field )] public class HideInInspector : Attribute {}
	[AttributeUsage( AttributeTargets.Field )] public class HeaderAttribute : Attribute { public HeaderAttribute( string h ) {} }
	[AttributeUsage( AttributeTargets.Field )] public class TooltipAttribute : Attribute { public TooltipAttribute( string h ) {} }
	[AttributeUsage( AttributeTargets.Field )] public class RangeAttribute : Attribute { public RangeAttribute( float a, float b ) {} }
	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute { public RequireComponent( Type t ) {} }

	public class Object
	{
		private string mName = string.Empty;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		internal static bool Alive( Object o ) { return !ReferenceEquals( o, null ) && !o.mDestroyed; }
		public static implicit operator bool( Object o ) { return Alive( o ); }
		public static bool operator ==( Object a, Object b )
		{
			bool deadA = !Alive( a ), deadB = !Alive( b );
			if( deadA || deadB ) return deadA && deadB;
			return ReferenceEquals( a, b );
		}
		public static bool operator !=( Object a, Object b ) { return !( a == b ); }
		public override bool Equals( object o ) { return o is Object ? this == (Object)o : o == null && !Alive( this ); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode( this ); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate( Object original ) { return Host.Clone( original, null ); }
		public static Object Instantiate( Object original, Transform parent ) { return Instantiate( original, parent, false ); }
		public static Object Instantiate( Object original, Transform parent, bool worldPositionStays )
		{
			Object clone = Host.Clone( original, null );
			Transform t = Host.TransformOf( clone );
			if( t != null ) t.SetParent( parent, worldPositionStays );
			return clone;
		}
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			Object clone = Host.Clone( original, null );
			Transform t = Host.TransformOf( clone );
			if( t != null ) { t.position = position; t.rotation = rotation; }
			return clone;
		}
		public static T Instantiate<T>( T original ) where T : Object { return (T)Instantiate( (Object)original ); }
		public static T Instantiate<T>( T original, Transform parent ) where T : Object { return (T)Instantiate( (Object)original, parent ); }
		public static T Instantiate<T>( T original, Vector3 position, Quaternion rotation ) where T : Object
		{
			return (T)Instantiate( (Object)original, position, rotation );
		}

		public static void Destroy( Object obj ) { Destroy( obj, 0f ); }
		public static void Destroy( Object obj, float t ) { Host.ScheduleDestroy( obj, t ); }
		public static void DestroyImmediate( Object obj ) { Host.DestroyNow( obj ); }
		public static void DontDestroyOnLoad( Object obj )
		{
			Transform t = Host.TransformOf( obj );
			if( t != null ) t.root.gameObject.mDontDestroy = true;
		}
		public static Object FindObjectOfType( Type type )
		{
			foreach( Component c in Host.SceneComponents() )
			{
				if( type.IsInstanceOfType( c ) && c.gameObject.activeInHierarchy ) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType( typeof( T ) ); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach( Component c in Host.SceneComponents() )
			{
				if( c is T && c.gameObject.activeInHierarchy ) list.Add( c as T );
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActiveSelf = true;
		internal bool mIsAsset;
		internal bool mDontDestroy;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this( "New Game Object" ) {}
		public GameObject( string name, params Type[] components )
		{
			this.name = name;
			mIsAsset = Host.sAssetMode > 0;
			Host.AddGameObject( this );
			mTransform = new Transform();
			Attach( mTransform );
			foreach( Type t in components ) AddComponent( t );
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for( Transform t = mTransform; t != null; t = t.mParent )
				{
					if( !t.gameObject.mActiveSelf ) return false;
				}
				return true;
			}
		}
		/// <summary>
		/// Always false in this stub, unlike Unity, where it reflects the object's static flag and
		/// can be set.
		/// </summary>
		public bool isStatic { get { return false; } }

		public void SetActive( bool value )
		{
			if( mActiveSelf == value ) return;
			mActiveSelf = value;
			if( value ) Host.AwakePending();
			else Host.StopCoroutinesIn( this );
		}

		/// <summary>
		/// A plain string comparison here; Unity reports an error when the tag is not defined in
		/// its tag list.
		/// </summary>
		public bool CompareTag( string t ) { return tag == t; }

		internal void Attach( Component c )
		{
			c.mGameObject = this;
			mComponents.Add( c );
			Host.AddComponent( c );
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof( T ) ); }
		public Component AddComponent( Type type )
		{
			if( typeof( Transform ).IsAssignableFrom( type ) )
			{
				if( type.IsInstanceOfType( mTransform ) ) return mTransform;
				Transform t = (Transform)Activator.CreateInstance( type );
				mTransform.MoveTo( t );
				Host.Drop( mComponents, mTransform );
				Host.Forget( mTransform );
				mTransform = t;
				t.mGameObject = this;
				mComponents.Insert( 0, t );
				return t;
			}
			Component c = (Component)Activator.CreateInstance( type );
			Attach( c );
			Host.AwakePending();
			return c;
		}

		public Component GetComponent( Type type )
		{
			foreach( Component c in mComponents )
			{
				if( Alive( c ) && type.IsInstanceOfType( c ) ) return c;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent( typeof( T ) ); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach( Component c in mComponents )
			{
				if( Alive( c ) && c is T ) list.Add( (T)(object)c );
			}
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>( false ); }
		public T GetComponentInChildren<T>( bool includeInactive )
		{
			T[] all = GetComponentsInChildren<T>( includeInactive );
			return all.Length > 0 ? all[ 0 ] : default( T );
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>( false ); }
		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			List<T> list = new List<T>();
			Collect( mTransform, includeInactive, list );
			return list.ToArray();
		}
		static void Collect<T>( Transform t, bool includeInactive, List<T> list )
		{
			if( !includeInactive && !t.gameObject.activeInHierarchy ) return;
			list.AddRange( t.gameObject.GetComponents<T>() );
			foreach( Transform c in t.mChildren.ToArray() ) Collect( c, includeInactive, list );
		}
		public T GetComponentInParent<T>()
		{
			for( Transform t = mTransform; t != null; t = t.mParent )
			{
				T c = t.gameObject.GetComponent<T>();
				if( c != null ) return c;
			}
			return default( T );
		}

		public static GameObject Find( string name )
		{
			string[] parts = name.TrimStart( '/' ).Split( new char[] { '/' }, 2 );
			foreach( GameObject go in Host.SceneObjects() )
			{
				if( go.name != parts[ 0 ] || !go.activeInHierarchy ) continue;
				if( parts.Length == 1 ) return go;
				Transform t = go.transform.Find( parts[ 1 ] );
				if( t != null && t.gameObject.activeInHierarchy ) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag( string tag ) { return FindGameObjectWithTag( tag ); }
		public static GameObject FindGameObjectWithTag( string tag )
		{
			GameObject[] all = FindGameObjectsWithTag( tag );
			return all.Length > 0 ? all[ 0 ] : null;
		}
		public static GameObject[] FindGameObjectsWithTag( string tag )
		{
			List<GameObject> list = new List<GameObject>();
			foreach( GameObject go in Host.SceneObjects() )
			{
				if( go.tag == tag && go.activeInHierarchy ) list.Add( go );
			}
			return list.ToArray();
		}

		public void SendMessage( string methodName ) { SendMessage( methodName, null, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, object value ) { SendMessage( methodName, value, SendMessageOptions.RequireReceiver ); }
		public void SendMessage( string methodName, SendMessageOptions options ) { SendMessage( methodName, null, options ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options )
		{
			bool received = false;
			if( activeInHierarchy )
			{
				foreach( Component c in mComponents.ToArray() )
				{
					if( c is MonoBehaviour && Alive( c ) )
					{
						received |= Host.Call( (MonoBehaviour)c, methodName, value );
					}
				}
			}
			if( !received && options == SendMessageOptions.RequireReceiver )
			{
				Debug.LogError( "SendMessage " + methodName + " has no receiver! (" + name + ")" );
			}
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public bool CompareTag( string t ) { return mGameObject.tag == t; }
		public Component GetComponent( Type type ) { return mGameObject.GetComponent( type ); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>( bool includeInactive ) { return mGameObject.GetComponentInChildren<T>( includeInactive ); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>( bool includeInactive ) { return mGameObject.GetComponentsInChildren<T>( includeInactive ); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public void SendMessage( string methodName ) { mGameObject.SendMessage( methodName ); }
		public void SendMessage( string methodName, object value ) { mGameObject.SendMessage( methodName, value ); }
		public void SendMessage( string methodName, object value, SendMessageOptions options ) { mGameObject.SendMessage( methodName, value, options ); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isActiveAndEnabled { get { return mEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			Coroutine co = new Coroutine( this, routine );
			mCoroutines.Add( co );
			co.Step();
			return co;
		}
		public void StopCoroutine( Coroutine co ) { if( co != null ) co.Stop(); }
		public void StopCoroutine( IEnumerator routine )
		{
			foreach( Coroutine co in mCoroutines.ToArray() ) if( co.mRoutine == routine ) co.Stop();
		}
		public void StopAllCoroutines() { foreach( Coroutine co in mCoroutines.ToArray() ) co.Stop(); }
		public static void print( object message ) { Debug.Log( message ); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void MoveTo( Transform t )
		{
			t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
			t.mParent = mParent;
			if( mParent != null ) mParent.mChildren[ mParent.mChildren.IndexOf( this ) ] = t;
			t.mChildren = mChildren;
			foreach( Transform c in mChildren ) c.mParent = t;
		}

		public Transform parent { get { return mParent; } set { SetParent( value, true ); } }
		public void SetParent( Transform p ) { SetParent( p, true ); }
		public void SetParent( Transform p, bool worldPositionStays )
		{
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			if( mParent != null ) Host.Drop( mParent.mChildren, this );
			mParent = p;
			if( p != null )
			{
				p.mChildren.Add( this );
				if( p.gameObject.mIsAsset != gameObject.mIsAsset ) Host.SetAsset( gameObject, p.gameObject.mIsAsset );
			}
			if( worldPositionStays )
			{
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3( Div( scale.x, ps.x ), Div( scale.y, ps.y ), Div( scale.z, ps.z ) );
			}
			Host.AwakePending();
		}
		static float Div( float a, float b ) { return b == 0 ? 0 : a / b; }

		public Transform root { get { Transform t = this; while( t.mParent != null ) t = t.mParent; return t; } }
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale( mParent.lossyScale, localScale ); } }
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint( localPosition ); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint( value ); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse( mParent.rotation ) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler( value ); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler( value ); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint( Vector3 p ) { return position + rotation * Vector3.Scale( lossyScale, p ); }
		public Vector3 InverseTransformPoint( Vector3 p )
		{
			Vector3 l = Quaternion.Inverse( rotation ) * ( p - position );
			Vector3 s = lossyScale;
			return new Vector3( Div( l.x, s.x ), Div( l.y, s.y ), Div( l.z, s.z ) );
		}
		public Vector3 TransformDirection( Vector3 d ) { return rotation * d; }
		public void Translate( Vector3 v ) { position += rotation * v; }
		public void Translate( float x, float y, float z ) { Translate( new Vector3( x, y, z ) ); }
		public void Rotate( Vector3 euler ) { localRotation = localRotation * Quaternion.Euler( euler ); }
		public void Rotate( float x, float y, float z ) { Rotate( new Vector3( x, y, z ) ); }
		public void LookAt( Transform target ) { LookAt( target.position ); }
		public void LookAt( Vector3 target ) { rotation = Quaternion.LookRotation( target - position ); }

		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild( int i ) { return mChildren[ i ]; }
		public Transform Find( string path )
		{
			Transform t = this;
			foreach( string part in path.Split( '/' ) )
			{
				Transform found = null;
				foreach( Transform c in t.mChildren ) { if( c.name == part ) { found = c; break; } }
				if( found == null ) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild( string name ) { return Find( name ); }
		public bool IsChildOf( Transform p ) { for( Transform t = this; t != null; t = t.mParent ) if( t == p ) return true; return false; }
		public int GetSiblingIndex() { return mParent == null ? 0 : mParent.mChildren.IndexOf( this ); }
		public void SetSiblingIndex( int i )
		{
			if( mParent == null ) return;
			Host.Drop( mParent.mChildren, this );
			mParent.mChildren.Insert( Mathf.Clamp( i, 0, mParent.mChildren.Count ), this );
		}
		public void SetAsLastSibling() { SetSiblingIndex( int.MaxValue ); }
		public void SetAsFirstSibling() { SetSiblingIndex( 0 ); }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2( 100, 100 );
		public Vector2 anchoredPosition
		{
			get { return new Vector2( localPosition.x, localPosition.y ); }
			set { localPosition = new Vector3( value.x, value.y, localPosition.z ); }
		}
		/// <summary>
		/// The rect is always centred on the transform because this stub has no pivot or anchors;
		/// Unity places it by the pivot.
		/// </summary>
		public Rect rect { get { return new Rect( -sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y ); } }
	}
}

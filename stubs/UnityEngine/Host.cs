// Stand-in for the Unity engine (UnityEngine): the player loop that a host program drives. It keeps
// the scene's objects, runs Awake/Start/Update/LateUpdate, trigger messages for overlapping box
// colliders, coroutines and end-of-frame destroys, and builds scenes and prefabs through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Seconds of game time that one frame takes at time scale 1.</summary>
		public static float FrameSeconds = 1f / 30f;
		/// <summary>Builds the named scene's objects; set by the host program.</summary>
		public static Action<string> SceneBuilder;

		internal static int sAssetMode;
		static int sLoading;
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<Component> sComponents = new List<Component>();
		static readonly List<MonoBehaviour> sPendingAwake = new List<MonoBehaviour>();
		static readonly Dictionary<string, Object> sPrefabs = new Dictionary<string, Object>();
		static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<long> sContacts = new HashSet<long>();
		static readonly Dictionary<long, Collider[]> sContactPairs = new Dictionary<long, Collider[]>();
		static string sSceneRequest;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		//--- host API -----------------------------------------------------------------------

		/// <summary>Builds a prefab (an asset outside the scene) and registers it under a Resources path.</summary>
		public static GameObject Prefab( string path, Func<GameObject> build )
		{
			sAssetMode++;
			try
			{
				GameObject go = build();
				sPrefabs[ path ] = go;
				return go;
			}
			finally { sAssetMode--; }
		}

		public static void RegisterAsset( string path, Object asset ) { sPrefabs[ path ] = asset; }
		internal static Object FindAsset( string path ) { Object o; return sPrefabs.TryGetValue( path, out o ) ? o : null; }

		/// <summary>Loads a scene at once: every object but the kept ones goes, then the builder runs.</summary>
		public static void LoadScene( string name )
		{
			sSceneRequest = null;
			foreach( GameObject go in sObjects.ToArray() )
			{
				if( go.transform.mParent == null && !go.mDontDestroy ) DestroyNow( go );
			}
			sContacts.Clear(); sContactPairs.Clear();
			Application.sLoadedLevelName = name;
			sLoading++;
			try { if( SceneBuilder != null ) SceneBuilder( name ); }
			finally { sLoading--; }
			AwakePending();
		}

		internal static void RequestScene( string name ) { sSceneRequest = name; }

		/// <summary>Destroys every object, the kept ones too, as a new start of the program.</summary>
		public static void Reset()
		{
			foreach( GameObject go in sObjects.ToArray() ) DestroyNow( go );
			sDestroys.Clear(); sContacts.Clear(); sContactPairs.Clear(); sPendingAwake.Clear();
			sSceneRequest = null;
			Time.timeScale = 1f;
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			// Each frame is given the fixed FrameSeconds. In Unity, the time step follows the real
			// length of each frame.
			Time.Advance( FrameSeconds );
			AwakePending();
			foreach( MonoBehaviour b in Behaviours() )
			{
				if( !b.mStarted && b.mAwoken && Runs( b ) )
				{
					b.mStarted = true;
					object r = CallReturn( b, "Start", null );
					if( r is IEnumerator ) b.StartCoroutine( (IEnumerator)r );
				}
			}
			Triggers();
			foreach( MonoBehaviour b in Behaviours() ) if( b.mStarted && Runs( b ) ) Call( b, "Update", null );
			foreach( MonoBehaviour b in Behaviours() )
			{
				if( !Object.Alive( b ) || !b.gameObject.activeInHierarchy ) continue;
				foreach( Coroutine co in b.mCoroutines.ToArray() ) co.Tick();
			}
			foreach( MonoBehaviour b in Behaviours() ) if( b.mStarted && Runs( b ) ) Call( b, "LateUpdate", null );
			KeyValuePair<Object, float>[] due = sDestroys.Where( d => d.Value <= Time.time ).ToArray();
			sDestroys.RemoveAll( d => d.Value <= Time.time );
			foreach( KeyValuePair<Object, float> d in due ) DestroyNow( d.Key );
			Input.EndFrame();
			if( sSceneRequest != null ) LoadScene( sSceneRequest );
		}

		/// <summary>Sends a message such as OnApplicationPause to every running behaviour.</summary>
		public static void Broadcast( string message, object value )
		{
			foreach( MonoBehaviour b in Behaviours() ) if( Runs( b ) ) Call( b, message, value );
		}

		//--- internals ----------------------------------------------------------------------

		static bool Runs( MonoBehaviour b ) { return Object.Alive( b ) && b.mEnabled && b.gameObject.activeInHierarchy; }
		static MonoBehaviour[] Behaviours() { return sComponents.OfType<MonoBehaviour>().ToArray(); }
		internal static IEnumerable<Component> SceneComponents() { return sComponents.Where( Object.Alive ).ToArray(); }
		internal static IEnumerable<GameObject> SceneObjects() { return sObjects.Where( Object.Alive ).ToArray(); }

		internal static void AddGameObject( GameObject go ) { if( !go.mIsAsset ) sObjects.Add( go ); }
		internal static void AddComponent( Component c )
		{
			if( c.gameObject.mIsAsset ) return;
			sComponents.Add( c );
			if( c is MonoBehaviour ) sPendingAwake.Add( (MonoBehaviour)c );
		}

		internal static void SetAsset( GameObject go, bool asset )
		{
			foreach( Transform t in go.GetComponentsInChildren<Transform>( true ) )
			{
				GameObject g = t.gameObject;
				g.mIsAsset = asset;
				if( asset ) { Drop( sObjects, g ); foreach( Component c in g.mComponents ) { Drop( sComponents, c ); Drop( sPendingAwake, c as MonoBehaviour ); } }
				else { sObjects.Add( g ); foreach( Component c in g.mComponents ) AddComponent( c ); }
			}
		}

		/// <summary>Awake for each new behaviour whose object is active, unless a scene or copy is being built.</summary>
		internal static void AwakePending()
		{
			if( sLoading > 0 ) return;
			foreach( MonoBehaviour b in sPendingAwake.ToArray() )
			{
				if( !Object.Alive( b ) ) { Drop( sPendingAwake, b ); continue; }
				if( !b.gameObject.activeInHierarchy || b.mAwoken ) continue;
				Drop( sPendingAwake, b );
				b.mAwoken = true;
				Call( b, "Awake", null );
			}
		}

		static MethodInfo Method( Type type, string name )
		{
			Dictionary<string, MethodInfo> map;
			if( !sMethods.TryGetValue( type, out map ) ) sMethods[ type ] = map = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if( map.TryGetValue( name, out m ) ) return m;
			for( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				m = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
					.FirstOrDefault( x => x.Name == name && x.GetParameters().Length <= 1 );
				if( m != null ) break;
			}
			return map[ name ] = m;
		}

		internal static bool Call( MonoBehaviour b, string name, object value )
		{
			if( Method( b.GetType(), name ) == null ) return false;
			CallReturn( b, name, value );
			return true;
		}

		static object CallReturn( MonoBehaviour b, string name, object value )
		{
			MethodInfo m = Method( b.GetType(), name );
			if( m == null ) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { value };
			try { return m.Invoke( b, args ); }
			catch( TargetInvocationException e )
			{
				Debug.LogException( e.InnerException );
				return null;
			}
		}

		//--- Instantiate ----------------------------------------------------------------------

		internal static Transform TransformOf( Object o )
		{
			if( o is GameObject ) return ( (GameObject)o ).transform;
			if( o is Component ) return ( (Component)o ).transform;
			return null;
		}

		internal static Object Clone( Object original, Transform parent )
		{
			if( !Object.Alive( original ) ) throw new ArgumentException( "The Object you want to instantiate is null." );
			GameObject source = original is GameObject ? (GameObject)original : original is Component ? ( (Component)original ).gameObject : null;
			if( source == null )
			{
				// Assets that are neither a GameObject nor a component get a shallow
				// MemberwiseClone, so any array or object they refer to is shared with the
				// original. Unity's Instantiate gives the copy its own serialized data.
				Object copy = (Object)typeof( object ).GetMethod( "MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( original, null );
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>( ReferenceEqualityComparer.Instance );
			sLoading++;
			GameObject clone;
			try
			{
				clone = CopyTree( source, null, map );
				clone.name = source.name + "(Clone)";
				foreach( KeyValuePair<Object, Object> pair in map.ToArray() )
				{
					if( pair.Key is Component && !( pair.Key is Transform ) ) CopyFields( (Component)pair.Key, (Component)pair.Value, map );
				}
			}
			finally { sLoading--; }
			AwakePending();
			return original is GameObject ? clone : map[ original ];
		}

		static GameObject CopyTree( GameObject src, Transform parent, Dictionary<Object, Object> map )
		{
			GameObject go = new GameObject( src.name );
			go.tag = src.tag; go.layer = src.layer; go.mActiveSelf = src.mActiveSelf;
			map[ src ] = go;
			foreach( Component c in src.mComponents )
			{
				if( !Object.Alive( c ) ) continue;
				Component n = c is Transform ? go.AddComponent( c.GetType() ) : (Component)Activator.CreateInstance( c.GetType() );
				if( !( c is Transform ) ) go.Attach( n );
				map[ c ] = n;
			}
			Transform t = go.transform, s = src.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if( s is RectTransform ) ( (RectTransform)t ).sizeDelta = ( (RectTransform)s ).sizeDelta;
			if( parent != null ) { t.mParent = parent; parent.mChildren.Add( t ); }
			foreach( Transform c in s.mChildren.ToArray() ) CopyTree( c.gameObject, t, map );
			return go;
		}

		static void CopyFields( Component src, Component dst, Dictionary<Object, Object> map )
		{
			bool engine = src.GetType().Assembly == typeof( Host ).Assembly;
			for( Type t = src.GetType(); t != typeof( Component ) && t != typeof( Behaviour ) && t != typeof( MonoBehaviour ); t = t.BaseType )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					if( f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null ) continue;
					if( !engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null ) continue;
					f.SetValue( dst, Remap( f.GetValue( src ), map ) );
				}
			}
			if( dst is Behaviour ) ( (Behaviour)dst ).mEnabled = ( (Behaviour)src ).mEnabled;
		}

		static object Remap( object value, Dictionary<Object, Object> map )
		{
			Object o = value as Object;
			if( !ReferenceEquals( o, null ) ) { Object m; return map.TryGetValue( o, out m ) ? m : o; }
			if( value is Events.UnityEvent ) return ( (Events.UnityEvent)value ).Copy( v => Remap( v, map ) );
			if( value is Array && typeof( Object ).IsAssignableFrom( value.GetType().GetElementType() ) )
			{
				Array a = (Array)( (Array)value ).Clone();
				for( int i = 0; i < a.Length; i++ ) a.SetValue( Remap( a.GetValue( i ), map ), i );
				return a;
			}
			if( value is IList && value.GetType().IsGenericType && typeof( Object ).IsAssignableFrom( value.GetType().GetGenericArguments()[ 0 ] ) )
			{
				IList l = (IList)Activator.CreateInstance( value.GetType() );
				foreach( object e in (IList)value ) l.Add( Remap( e, map ) );
				return l;
			}
			// Other values are handed over as they are, so a list of numbers or an instance of a
			// plain serializable class ends up shared by the original and the clone. Unity's
			// Instantiate gives the clone its own copy of such data.
			return value;
		}

		//--- Destroy --------------------------------------------------------------------------

		internal static void ScheduleDestroy( Object obj, float delay )
		{
			if( !Object.Alive( obj ) ) return;
			sDestroys.Add( new KeyValuePair<Object, float>( obj, Time.time + delay ) );
		}

		internal static void DestroyNow( Object obj )
		{
			if( !Object.Alive( obj ) ) return;
			if( obj is GameObject || obj is Transform )
			{
				GameObject go = obj is GameObject ? (GameObject)obj : ( (Transform)obj ).gameObject;
				foreach( Transform c in go.transform.mChildren.ToArray() ) DestroyNow( c.gameObject );
				if( go.transform.mParent != null ) Drop( go.transform.mParent.mChildren, go.transform );
				foreach( Component c in go.mComponents.ToArray() ) DestroyComponent( c );
				go.mDestroyed = true;
				Drop( sObjects, go );
			}
			else if( obj is Component ) DestroyComponent( (Component)obj );
			else obj.mDestroyed = true;
		}

		static void DestroyComponent( Component c )
		{
			if( c is MonoBehaviour )
			{
				MonoBehaviour b = (MonoBehaviour)c;
				foreach( Coroutine co in b.mCoroutines.ToArray() ) co.Stop();
				if( b.mAwoken ) Call( b, "OnDestroy", null );
			}
			c.mDestroyed = true;
			Drop( sComponents, c );
			Drop( c.gameObject.mComponents, c );
		}

		/// <summary>Removes by reference: a destroyed object equals every other destroyed one.</summary>
		internal static void Drop<T>( List<T> list, T item ) where T : class { list.RemoveAll( x => ReferenceEquals( x, item ) ); }

		internal static void Forget( Component c ) { c.mDestroyed = true; Drop( sComponents, c ); }

		internal static void StopCoroutinesIn( GameObject go )
		{
			foreach( MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>( true ) ) b.StopAllCoroutines();
		}

		//--- physics --------------------------------------------------------------------------

		internal static IEnumerable<Collider> ActiveColliders()
		{
			return sComponents.OfType<Collider>().Where( c => c.enabled && c.gameObject.activeInHierarchy ).ToArray();
		}

		static long Key( Collider a, Collider b )
		{
			long x = a.GetHashCode(), y = b.GetHashCode();
			return x < y ? ( x << 32 ) ^ y : ( y << 32 ) ^ x;
		}

		static void Triggers()
		{
			Collider[] all = ActiveColliders().ToArray();
			Collider[] moving = all.Where( c => c.attachedRigidbody != null ).ToArray();
			HashSet<long> now = new HashSet<long>();
			foreach( Collider a in moving )
			{
				Bounds ba = a.bounds;
				foreach( Collider b in all )
				{
					if( a == b || ( b.attachedRigidbody != null && a.GetHashCode() > b.GetHashCode() ) ) continue;
					if( a.attachedRigidbody == b.attachedRigidbody ) continue;
					// Contact here is an overlap of the two bounds boxes, not of the colliders'
					// true shapes as in Unity. No isTrigger flag is consulted, so pairs that Unity
					// would treat as collisions get trigger messages too.
					if( !ba.Intersects( b.bounds ) ) continue;
					long k = Key( a, b );
					if( !now.Add( k ) ) continue;
					sContactPairs[ k ] = new Collider[] { a, b };
					Send( a, b, sContacts.Contains( k ) ? "OnTriggerStay" : "OnTriggerEnter" );
				}
			}
			foreach( long k in sContacts.ToArray() )
			{
				if( now.Contains( k ) ) continue;
				Collider[] pair = sContactPairs[ k ];
				sContactPairs.Remove( k );
				Send( pair[ 0 ], pair[ 1 ], "OnTriggerExit" );
			}
			sContacts.Clear();
			sContacts.UnionWith( now );
		}

		static void Send( Collider a, Collider b, string message )
		{
			Deliver( a, b, message );
			Deliver( b, a, message );
		}

		static void Deliver( Collider self, Collider other, string message )
		{
			if( !Object.Alive( self ) || !Object.Alive( other ) && message != "OnTriggerExit" ) return;
			foreach( GameObject target in new GameObject[] { self.gameObject, self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : null }.Distinct() )
			{
				if( target == null || !target.activeInHierarchy ) continue;
				foreach( MonoBehaviour b in target.GetComponents<MonoBehaviour>() ) if( Runs( b ) ) Call( b, message, other );
			}
		}
	}

	/// <summary>A running coroutine; yields null, WaitForSeconds, another Coroutine or a CustomYieldInstruction.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoutine;
		object mWait;
		float mResumeAt;
		internal bool mDone;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine ) { mOwner = owner; mRoutine = routine; }

		internal void Stop() { mDone = true; Host.Drop( mOwner.mCoroutines, this ); }

		internal void Tick()
		{
			if( mDone ) return;
			if( mWait is WaitForSeconds && Time.time < mResumeAt ) return;
			if( mWait is Coroutine && !( (Coroutine)mWait ).mDone ) return;
			if( mWait is CustomYieldInstruction && ( (CustomYieldInstruction)mWait ).keepWaiting ) return;
			Step();
		}

		internal void Step()
		{
			bool more;
			try { more = mRoutine.MoveNext(); }
			catch( Exception e ) { Debug.LogException( e ); more = false; }
			if( !more ) { Stop(); return; }
			mWait = mRoutine.Current;
			if( mWait is WaitForSeconds ) mResumeAt = Time.time + ( (WaitForSeconds)mWait ).mSeconds;
		}
	}

	public class YieldInstruction {}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds( float seconds ) { mSeconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() {}
	}
}

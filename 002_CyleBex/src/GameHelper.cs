/*
 * Static helpers and extension methods for Unity objects: a registry that spawns one instance per
 * script type, hierarchy and transform utilities, random and index checks, coroutine wrappers and
 * a timed position lerp. The registry s_instantiated_singletons is shared static state, and every
 * instantiate_singleton call prunes it of destroyed entries first. IsWorldPaused is a global flag
 * that lerp_position_coroutine reads to freeze its clock while the coroutine keeps polling each
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;


public static class GameHelper
{
	const float RAY_CAST_DISTANCE = 100.0f;

	public static bool IsWorldPaused
	{
		get { return m_world_paused; }
		set { m_world_paused = value; }
	}

	static Action< GameObject > m_on_network_entity_added;
	static Action< GameObject > m_on_network_entity_removed;

	/*=========================================================
	    Instantiate stuff.
	    Then gets a script in that nice kind of singleton way.
	=========================================================*/
	static Dictionary< string, MonoBehaviour > s_instantiated_singletons = new Dictionary< string, MonoBehaviour >();
	
	static bool m_world_paused = false;
	public static T instantiate_singleton< T >( T script ) where T : MonoBehaviour
	{
		return instantiate_singleton< T >( script.gameObject );
	}
	
	/// <summary>
	/// Spawns a new instance and returns its T component. It returns null after logging an error
	/// when a live registered script already has exactly type T; a subclass of T does not count as
	/// a duplicate.
	/// </summary>
	public static T instantiate_singleton< T >( GameObject prefab ) where T : MonoBehaviour
	{
		//check for destroyed
		List< string > to_destroy = new List<string>();
		// Destroyed objects compare equal to null through Unity's overloaded equality. Their keys
		// are collected here and removed after the loop, because a Dictionary cannot be modified
		// while it is being enumerated.
		foreach( var entry in s_instantiated_singletons )
		{
			if( entry.Value == null )
			{
				to_destroy.Add( entry.Key );
			}
			else if( entry.Value.GetType() == typeof( T ) )
			{
				Debug.LogError( "Duplicate Instantiation Detected! " + entry.Key );
				return null;
			}
		}
		foreach( var key in to_destroy )
		{
			s_instantiated_singletons.Remove( key );
		}
		
		T script_to_return = null;
		GameObject instance = null;

		// With no prefab, a bare GameObject gets a fresh T. With a prefab, T is fetched from the
		// clone's root, so the result is null if that root lacks T, and the null is still
		// registered.
		if( prefab == null )
		{
			instance = new GameObject();
			script_to_return = instance.AddComponent< T >();
		}
		else
		{
			instance = UnityEngine.Object.Instantiate( prefab ) as GameObject;
			script_to_return = instance.GetComponent< T >();
		}
		
		if( instance != null )	
		{
			// Removing "(Clone)" keys the registry by the prefab's name, e.g. "Audio(Clone)"
			// becomes "Audio". A later instance with the same name overwrites that key.
			instance.name = instance.name.Replace( "(Clone)", null );
			s_instantiated_singletons[ instance.name ] = script_to_return;
		}
		return script_to_return;
	}
	
	public static void set_enabled< T >( this T[] source, bool value ) where T : MonoBehaviour
	{
		Array.ForEach( source, (entry) => { entry.enabled = value; } );
	}
	
	//===========================================
	// Validation and Random Helpers
	//===========================================
	public static bool is_index_valid< T >( this List< T > source, int index )
	{
		return index >= 0 && index < source.Count;
	}
	
	public static bool is_index_valid< T >( this T[] source, int index )
	{
		return index >= 0 && index < source.Length;
	}
	
	public static T get_random_entry< T >( this List<T> source ) 
	{ 
		// Random.Range with int arguments excludes the upper bound, so the index is in 0..Count-1.
		// An empty list yields default(T), the same value a stored null entry would return.
		if( source.Count > 0 ) { return source[ UnityEngine.Random.Range( 0, source.Count ) ]; }
		return default(T);
	}

	public static T get_random_entry<T>( this T[] source ) 
	{ 
		if( source.Length > 0 ) { return source[ UnityEngine.Random.Range( 0, source.Length ) ]; }
		return default(T);
	}

	/// <summary>
	/// A serializable pair whose private fields are marked SerializeField so Unity serializes them;
	/// set assigns both through the properties.
	/// </summary>
	[Serializable]
	public class Pair<T,U>
	{
		[SerializeField]
		T first;
		[SerializeField]
		U second;
		
		public Pair() {}
		public Pair( T t, U u )
		{
			set( t, u );
		}

		public T First
		{
			get { return first; }
			set { first = value; }
		}
		public U Second
		{
			get { return second; }
			set { second = value; }
		}

		public void set ( T t, U u )
		{
			First = t;
			Second = u;
		}
	}


	public static void strip_down_to_visual_only( GameObject obj )
	{
		if( obj == null ) { return; }
		
		// Children are stripped first, depth first, before this object's own components.
		foreach( Transform child in obj.transform ) { strip_down_to_visual_only( child.gameObject ); }
		
		Component[] components = obj.GetComponents< Component >();
		foreach( var comp in components )
		{
			// Transform must stay because it can't be removed, and the listed renderer, filter,
			// animation and particle components are kept. Every other component, scripts and
			// colliders included, is destroyed.
			if( comp is Transform || 
				comp is MeshRenderer || 
				comp is SpriteRenderer || 
				comp is MeshFilter ||
				comp is Animator ||
				comp is Animation ||
				comp is ParticleSystem ) { continue; }

			UnityEngine.Object.Destroy( comp );
		}
		components = obj.GetComponents< MonoBehaviour >();
		// Unity's Destroy takes effect after the current frame update, so the component list and
		// child count read here still include objects queued for destruction above.
		if( components.Length == 1 && obj.transform.childCount == 0 )
		{
			UnityEngine.Object.Destroy( obj );
		}
	}
	
	public static void destroy_children( this Component comp )
	{
		// Children are copied into a list first so the transform's child enumeration isn't altered
		// while they are destroyed.
		List< GameObject > to_destroy = new List< GameObject >();
		foreach( Transform child in comp.transform ) { to_destroy.Add( child.gameObject ); }
		// In the editor outside play mode Destroy isn't allowed, so DestroyImmediate is used
		// there. At runtime the deferred Destroy is used.
		if( Application.isEditor && Application.isPlaying == false )
		{
			to_destroy.ForEach( (child) => { UnityEngine.Object.DestroyImmediate( child ); } );
		}
		else
		{
			to_destroy.ForEach( (child) => { UnityEngine.Object.Destroy( child ); } );
		}
	}

	public static void add_child_to_parent( Transform child, Transform parent, bool preserve_local = false )
	{
		// If the child already has this parent, the method returns without touching the local
		// pose, even when preserve_local is false.
		if( child != null && child.parent == parent ) { return; }
	
		// A null child or a null parent changes nothing, so this can't be used to unparent.
		if( child != null && parent != null )
		{
			Vector3 pos = Vector3.zero;
			Quaternion rot = Quaternion.identity;
			Vector3 scale = Vector3.one;
			if( preserve_local ) 
			{ 
				pos = child.localPosition;
				rot = child.localRotation;
				scale = child.localScale;
			}
			
			// Assigning Transform.parent keeps the world pose. The saved local values are
			// therefore written back afterwards, or reset to zero position, identity rotation and
			// unit scale.
			child.parent = parent;
		
			if( preserve_local ) 
			{ 
				child.localPosition = pos;
				child.localRotation = rot;
				child.localScale = scale;
			}
			else
			{
				child.localPosition = Vector3.zero;
				child.localRotation = Quaternion.identity;
				child.localScale = Vector3.one;
			}
		}
	}

	public static GameObject get_object_from_screen_position( Vector2 screen_position, int layer_mask, Camera camera = null )
	{
		// Falls back to Camera.main, and returns null when there is no camera at all.
		if( camera == null ) { camera = Camera.main; }
		if( camera != null )
		{
			RaycastHit hit;
			Ray ray = camera.ScreenPointToRay( screen_position );
			// Only colliders on layers set in layer_mask within 100 units along the ray are hit,
			// and the nearest hit's object is returned.
			if( Physics.Raycast( ray, out hit, RAY_CAST_DISTANCE, layer_mask ) )
			{
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	public static void reset_locals( this Transform transform )
	{
		transform.localPosition = MathHelper.VECTOR3_ZERO;
		transform.localRotation = MathHelper.QUATERNION_IDENTITY;
		transform.localScale = MathHelper.VECTOR3_ONE;
	}

	//===========================================
	// Builds the path of the given transform, starting with the loaded
	// level's name, followed by its parents and its own name.
	//===========================================
	public static string get_game_object_hierarchy( Transform transform )
	{
		if( transform == null ) { return string.Empty; }
		// Example: for Gun under Player under Root in level Main, the parent chain gives
		// "/Root/Player" and the result is "Main/Root/Player/Gun". A null transform gives an empty
		// string.
		string hierarchy_string = null;
		hierarchy_string = Application.loadedLevelName;
		string transform_hierarchy = string.Empty;
			transform_hierarchy += GameHelper.get_game_object_scene_hierarchy( transform.parent );
			return hierarchy_string + transform_hierarchy + "/" + transform.name;
	}
	

	/// <summary>
	/// Gets the game object scene hierarchy.  This is for mid-hierarchy stuff, the first
	/// function is for grabbing the parent.
	/// </summary>
	/// <returns>The game object scene hierarchy.</returns>
	public static string get_game_object_scene_hierarchy( Transform transform )
	{
		if( transform == null ) { return string.Empty; }

		string hierarchy = string.Empty;
		// Recursing to the root before appending orders names root to leaf, each prefixed with
		// "/".
		hierarchy += GameHelper.get_game_object_scene_hierarchy( transform.parent );
		return hierarchy + "/" + transform.name;
	}



	public static bool is_resource( string path )
	{
		// Paths without a "." (no file extension) are rejected before any prefix check.
		if( !path.Contains( "." ) ) { return false; }
		
		if( path.StartsWith( "Assets/Resources/" ) )
		{
			return true;
		}
		
		// Strips the trailing "Assets" from dataPath to get the project folder, e.g.
		// "/proj/Assets" gives "/proj/", so absolute paths inside the project also count.
		string datapath = Application.dataPath.Substring( 0, Application.dataPath.LastIndexOf( "Assets" ) );
		
		if( path.StartsWith( datapath ) ) { return true; }

		return false;
	}

	public static bool chance_check( float chance )
	{
		if( chance <= 0f ) { return false; }
		if( chance >= 1.0f ) { return true; }
		// Random.value lies in [0,1], so this is true when the roll is below chance. A chance of
		// 0.25 succeeds about a quarter of the time, and the bounds checks make 0 and 1 exact.
		return ( UnityEngine.Random.value - chance ) < 0f;
	}

	//find transform by given name in children
	public static Transform find_transform_in_children( this Transform source, string name )
	{
		// Only direct children are searched, and the first match in sibling order wins.
		foreach( Transform child in source )
		{
			if( child.name == name ) { return child; }
		}
		return null;
	}
	
	//wrapping this for later when we need stuff to play nice
	public static void start_coroutine( this MonoBehaviour script, IEnumerator routine, bool stop_all_first )
	{
		if( stop_all_first )
		{
			// StopAllCoroutines stops every coroutine running on this script, including ones
			// started elsewhere.
			script.StopAllCoroutines();
		}
		script.StartCoroutine( routine );
	}
	
	public static T add_child< T >( this MonoBehaviour parent, string child_name ) where T : Component
	{
		var child_obj = new GameObject( child_name );
		child_obj.transform.parent = parent.transform;
		child_obj.transform.reset_locals();

		// Every GameObject already has a Transform and AddComponent can't add one, so it is
		// returned directly.
		if( typeof( T ) == typeof( Transform ) ) { return child_obj.transform as T; }
		return child_obj.AddComponent< T >();
	}
	
	public static T clone< T >( this T comp, bool in_place = true ) where T : Component
	{
		var temp_obj = UnityEngine.Object.Instantiate( comp.gameObject ) as GameObject;
		if( temp_obj == null ) { return null; }

		// Without in_place the clone keeps the source's world position and rotation but sits at
		// the scene root. With it, the parent and local pose are copied.
		if( in_place )
		{	
			temp_obj.transform.parent = comp.transform.parent;
			temp_obj.transform.localPosition = comp.transform.localPosition;
			temp_obj.transform.localRotation = comp.transform.localRotation;
			temp_obj.transform.localScale = comp.transform.localScale;
		}

		// Returns the first T on the clone's root object.
		return temp_obj.GetComponent< T >();
	}

	public static void wait_to_call( this MonoBehaviour script, Action action, float delay = 0f, bool end_of_frame = false ) 
	{ 
		// Coroutines can't start on an inactive object, so in that case the action is silently
		// dropped.
		if( script.gameObject.activeInHierarchy == false ) { return; }
		script.StartCoroutine( wait_routine( action, delay, end_of_frame ) ); 
	}
	
	static IEnumerator wait_routine( Action action, float delay, bool end_of_frame )
	{
		// A positive delay waits that many seconds; otherwise, unless end_of_frame is set, it
		// waits one fixed update. end_of_frame then adds a wait for the frame's end, e.g. delay 2
		// with end_of_frame runs after 2 seconds plus that frame's end.
		if( delay > 0 ) { yield return new WaitForSeconds( delay ); } 
		else if( end_of_frame == false ) { yield return new WaitForFixedUpdate(); }
		if( end_of_frame ) { yield return new WaitForEndOfFrame(); }
		
		action();
	}
	
	
	
	public static bool compare( int value, int target, CompareType search_type )
	{
		// True when value relates to target as search_type says, e.g. compare(5, 3, GreaterThan)
		// is true. An unhandled CompareType gives false.
		switch( search_type )
		{
			case CompareType.Equal: if( value != target ) { return false; } break;
			case CompareType.GreaterThan: if( value <= target ) { return false; } break;
			case CompareType.GreaterThanOrEqual: if( value < target ) { return false; } break;
			case CompareType.LessThan: if( value >= target ) { return false; } break;
			case CompareType.LessThanOrEqual: if( value > target ) { return false; } break;
			default: return false;
		}
		return true;
	}

	public static IEnumerator lerp_position_coroutine( Transform target, Vector3 start_position, Vector3 end_position, float duration )
	{
		// Nothing moves for a null target or a non-positive duration.
		if( target == null || duration <= 0.0f ) { yield break; }
		
		float time = 0.0f;
		float t = 0.0f;
	
		while( t < 1.0f )
		{
			// While paused the clock stands still but the loop keeps yielding, so the lerp resumes
			// where it stopped.
			if( IsWorldPaused == false )
			{
				// Stops early, leaving the current position, if the target is destroyed or
				// deactivated partway through.
				if( target == null || target.gameObject.activeInHierarchy == false )
				{
					yield break;
				}
			
				// Position is set before t advances, so the last in-loop step falls short of
				// end_position. For example, duration 0.5 with 0.1 s frames sets t to about 0, 0.2
				// … 0.8, then exits near 1.0, and the final line snaps to the end.
				target.localPosition = Vector3.Lerp( start_position, end_position, t );
				time += Time.deltaTime;
				t = time / duration;
			}
			yield return new WaitForEndOfFrame();
		}
		if( target != null && target.gameObject.activeInHierarchy ) { target.localPosition = end_position; }
	}

	/// <summary>
	/// A Behaviour counts as active only when it is non-null and enabled and its GameObject is
	/// active in the hierarchy.
	/// </summary>
	public static bool is_active( Behaviour mb ) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool is_active( GameObject go ) { return go != null && go.activeInHierarchy; }
	
}

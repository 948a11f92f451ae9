/*
 * Arranges the game models in a ring on this object and lets the player spin the ring with
 * horizontal swipes so that one model comes to rest in front. Each frame, Update drags the ring
 * while a touch moves. UpdateSnapSelection then keeps the ring turning on stored momentum after
 * release, until its Y angle lands near one of three icon angles. UpdateScaleFromUserInput sizes
 * each model from that angle, and the models and the parent are turned to face the main camera.
 * The swipe state lives in the position, momentum and lock fields, which the input step and the
 * snap step share.
 */
using UnityEngine;

[System.Serializable]
public class GameSelectionGameModelRotatorBehavior : MonoBehaviour
{
	public GameObject[] gameSceneModels; // The game models that should be spaced out evenly around a center point.
	public float radius;
	
	public GameObject gameSelectionGUI;
	
	// What percentage off-screen should the exit prompt be displayed at? (as a percentage of screen height)
	[SerializeField] public ExitPrompt m_exit_prompt;
	public float EXIT_PROMPT_OFF_SCREEN_VALUE = 0.3f;

	/// <summary>
	/// Touch positions in screen pixels; the drag step compares this frame with the frame before
	/// last, so each drag is measured over two frames.
	/// </summary>
	private Vector2 	position_frame_before_last 	= new Vector2(0,0);
	private Vector2 	position_last_frame 		= new Vector2(0,0);
	private Vector2 	position_this_frame 		= new Vector2(0,0);
	private Vector2 	direction_swiped 			= new Vector2(0,0);
	private Vector2		original_position			= new Vector2(0, 0);
	
	/// <summary>
	/// Signed spin applied after release: +m_scroll_speed lowers the Y angle each frame,
	/// -m_scroll_speed raises it, and zero means at rest.
	/// </summary>
	private float 		m_scrolling_momentum 		= 0;
	/// <summary>
	/// Set when a touch ends and cleared once momentum is zero, so new drags are ignored while the
	/// ring coasts to a snap.
	/// </summary>
	private bool 		m_movement_locked 			= false;
	/// <summary>
	/// Set for touches that begin low on the screen; such a touch never turns the ring, and the
	/// flag is cleared when the touch ends.
	/// </summary>
	private bool		m_invalid_input				= false;
	
	public float pixel_to_gamespace_ratio = 0.1f;
	public float m_scroll_speed = 25; // Higher value is faster speed
	private float MIN_X_TO_MOVE;
	
	[System.NonSerialized]
	public float EASTER_ICON_POS_Y 		= 30; 
	[System.NonSerialized]
	public float VALENTINE_ICON_POS_Y 	= 150; 
	[System.NonSerialized]
	public float CHRISTMAS_ICON_POS_Y 	= 267;

	private float MINIMUM_SCALE_SIZE = 0.3f;
	private float SCALE_MULTIPLIER = 2;

	
	/*****
	 * SET UP FUNCTIONS
	 */

	public void Awake() 
	{
		// One sixty-fourth of the screen width, e.g. 16 on a 1024-pixel screen; used both as a
		// pixel threshold for taps and as the degree tolerance for snapping.
		MIN_X_TO_MOVE = Screen.width * 0.015625f;
	}
	
	// Use this for initialization
	public void Start() 
	{
		SpaceOutGameSceneModels();
		string last_game_played = sTools.Get_Pref("last_game_played", "unknown");
		
		// Turns the ring to the last game's icon angle; any other saved value keeps the Christmas
		// angle set by SpaceOutGameSceneModels.
		if( last_game_played == "Christmas")
		{	
			float new_y_value = CHRISTMAS_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;
			transform.localEulerAngles = rotation;
		}
		else if( last_game_played == "Easter")
		{
			float new_y_value = EASTER_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;
			transform.localEulerAngles = rotation;
		}
		else if( last_game_played == "Valentines")
		{
			float new_y_value = VALENTINE_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;
			transform.localEulerAngles = rotation;
		}
	}
	
	/*****
	 * PER FRAME FUNCTIONS
	 */
	
	public void Update()
	{
		// Dragging is disabled while the exit prompt shows, but momentum, snapping and scaling
		// keep running.
		if( !m_exit_prompt.is_visible() )
			UpdateRotationFromUserInput();

		UpdateSnapSelection();
		UpdateScaleFromUserInput();
		OrientModelsTowardsCamera();
		
		// keep the side to side spin clamped to 0
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
	}
	
	public void SpaceOutGameSceneModels() 
	{ // evenly space out the game models around a radius.
		
		// Places model i at angle i times 2π/n on a circle of the given radius in the local X/Z
		// plane, keeping each model's Y; with three models the angles are 0, about 2.09 and about
		// 4.19 radians.
		float model_angle = (2 * Mathf.PI) / gameSceneModels.Length; // 6.2831855(2*Pi) is a full rotation
		float angle = 0;
		for (  int z = 0; z < gameSceneModels.Length; z++ ) 
		{
			float x = radius * Mathf.Cos(angle);
			float z_val = radius * Mathf.Sin(angle);
			
			Vector3 obj_postion = gameSceneModels[z].transform.localPosition;
			
			
			obj_postion.x = x;
			gameSceneModels[z].transform.localPosition = obj_postion;
			
			obj_postion = gameSceneModels[z].transform.localPosition;
			obj_postion.z = z_val;
			
			gameSceneModels[z].transform.localPosition = obj_postion;
			
			angle += model_angle;
			
			// This unit scale lasts only until the next Update, where UpdateScaleFromUserInput
			// sets each model's scale.
			gameSceneModels[z].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			if (angle >= (2 * Mathf.PI))
				break;
		}

		/**
		 * Need to set the default rotation to Christmas.
		 */
		
		float new_y_value = CHRISTMAS_ICON_POS_Y;
		Quaternion rotation = this.transform.rotation;
		
		Vector3 euler = rotation.eulerAngles;
        euler.y = new_y_value;
		rotation.eulerAngles = euler;
		transform.rotation = rotation;
	}

	public void OrientModelsTowardsCamera()
	{
		// Runs every frame so the models keep facing the camera as the ring turns; it needs a
		// parent transform and a camera tagged as main.
		foreach( GameObject model in gameSceneModels )
			model.transform.LookAt(Camera.main.transform);
		
		// The parent gameobject should also look towards the camera.
		transform.parent.transform.LookAt(Camera.main.transform);
	}

	public void UpdateRotationFromUserInput()
	{
		// Get user touch input
		if( InputTools.Get_Touch_Count() > 0 && !m_movement_locked )
		{
			Vector2		position_difference	= new Vector2();
			Touch 		touch 				= new Touch();
			
			// The history is shifted before the new position is read.
			position_frame_before_last	= position_last_frame;
			position_last_frame = position_this_frame;
			
			if( GameState.testing_in_editor )
				position_this_frame = Input.mousePosition;
			else
			{	
				touch = Input.GetTouch(0);
				position_this_frame = touch.position;
			}
			
			// On a new touch the history is filled with the start point, so the difference is zero
			// and the ring does not jump; touches starting below 63% of the screen height,
			// measured from the bottom, are marked invalid.
			if( InputTools.Phase_is_Began(touch) )
			{	
				if( position_this_frame.y < Screen.height * 0.63f )
					m_invalid_input = true;

				original_position = position_this_frame;
				position_frame_before_last = position_last_frame;
				position_last_frame = position_this_frame;
			}
			
			position_difference = position_this_frame - position_frame_before_last;
			
			if( !InputTools.Phase_is_Began(touch) && !m_invalid_input )
				transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - (position_difference.x * pixel_to_gamespace_ratio), 0);
			
			// When finger is up (end phase), check direction and snap towards that machine
			if( InputTools.Phase_is_Ended(touch) )
			{
				GameSelectionGUIBehavior script_accessor = gameSelectionGUI.GetComponent("GameSelectionGUIBehavior") as GameSelectionGUIBehavior;
				script_accessor.timeSinceUserLastSwiped = Time.time;
				
				direction_swiped = position_this_frame - original_position;
				// Locked even for invalid touches; because momentum is still zero,
				// UpdateSnapSelection unlocks it later in the same Update.
				m_movement_locked = true;

				// Lock input until scrolling completes.
				if( !m_invalid_input )
				{
					// Move the slightest bit, or slightly bump it in one direction.
					if( Mathf.Abs(direction_swiped.x) < MIN_X_TO_MOVE * 5 )
					{
						// A swipe shorter than five thresholds (under 80 pixels on a 1024-wide
						// screen) counts as a tap. The ring is nudged by two thresholds toward the
						// tapped half, which moves it out of the current snap window, and it gets
						// momentum in that same direction.
						if( position_this_frame.x > Screen.width / 2 )
						{
							transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + MIN_X_TO_MOVE * 2, 0);
							m_scrolling_momentum = -m_scroll_speed;
						}
						else
						{
							transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y - MIN_X_TO_MOVE * 2, 0);
							m_scrolling_momentum = m_scroll_speed;
						}
					}
					// Check direction of swipe
					else if( direction_swiped.x > 0 )
						m_scrolling_momentum = m_scroll_speed;
					else if ( direction_swiped.x < 0 )
						m_scrolling_momentum = -m_scroll_speed;
				}

				// Reset here so that the next touch is judged only by its own start position.
				m_invalid_input = false;
			}
		}
	}
	
	public void UpdateSnapSelection()
	{
		float pix_to_Yeuler = 0.3f;

		// Snapping applies only while locked, so a drag passing an icon angle does not stop there;
		// the window is plus or minus MIN_X_TO_MOVE degrees around each icon angle.
		if( transform.localEulerAngles.y > EASTER_ICON_POS_Y - MIN_X_TO_MOVE && transform.localEulerAngles.y < EASTER_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked )
		{
			float new_y_value = EASTER_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;
			transform.localEulerAngles = rotation;
			m_scrolling_momentum = 0;
		}
		else if( transform.localEulerAngles.y > VALENTINE_ICON_POS_Y - MIN_X_TO_MOVE  && transform.localEulerAngles.y < VALENTINE_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked)
		{
			float new_y_value = VALENTINE_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;
			transform.localEulerAngles = rotation;
			m_scrolling_momentum = 0;
		}
		else if( transform.localEulerAngles.y > CHRISTMAS_ICON_POS_Y - MIN_X_TO_MOVE && transform.localEulerAngles.y < CHRISTMAS_ICON_POS_Y + MIN_X_TO_MOVE && m_movement_locked )
		{	
			float new_y_value = CHRISTMAS_ICON_POS_Y;
			Vector3 rotation = transform.localEulerAngles;
			rotation.y = new_y_value;;
			transform.localEulerAngles = rotation;
			m_scrolling_momentum = 0;
		}
		
		if( m_scrolling_momentum == 0 )
			m_movement_locked = false;

		// Coasting step of 0.3 times momentum per frame, 7.5 degrees at the default speed of 25.
		// That is narrower than the 2·MIN_X_TO_MOVE window on any screen wider than 240 pixels, so
		// the ring cannot skip past an icon.
		float new_y_rot_value = transform.rotation.eulerAngles.y - m_scrolling_momentum * pix_to_Yeuler;
		Quaternion rotation_q = transform.rotation;
		
		Vector3 euler = rotation_q.eulerAngles;
        euler.y = new_y_rot_value;
		rotation_q.eulerAngles = euler;
		transform.rotation = rotation_q;
	}
	
	public void UpdateScaleFromUserInput()
	{
		// Scale is (|sin a| + 0.3) × 2, which ranges from 0.6 to 2.6, with a = Y/2 − 45 degrees;
		// at the Christmas angle 267, a is 88.5 and the first model gets about 2.6.
		float angle = transform.localEulerAngles.y * 0.5f - 45;
		float scale = (Mathf.Abs(Mathf.Sin(angle * Mathf.Deg2Rad))+ MINIMUM_SCALE_SIZE) * SCALE_MULTIPLIER;
		
		foreach( GameObject obj in gameSceneModels )
		{
			obj.transform.localScale = new Vector3(scale, scale, scale);
			// Each next model adds 360/n degrees using integer division; subtracting 180 leaves
			// |sin| unchanged, since it repeats every 180 degrees. With three models the second
			// angle is 208.5, reduced to 28.5, for a scale of about 1.55.
			angle += 360 / gameSceneModels.Length;
			angle = (angle <= 180) ? angle : angle - 180;
			
			scale = (Mathf.Abs(Mathf.Sin(angle * Mathf.Deg2Rad))+ MINIMUM_SCALE_SIZE) * SCALE_MULTIPLIER;
		}
	}
}

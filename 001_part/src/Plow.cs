/*
 * Drives a rigidbody back and forth along the z axis, one step per physics update, reversing at
 * the MAX_FOWARD and MAX_BACK bounds and pausing briefly after each back-bound reversal. Awake
 * registers the component in GameState. Start caches components, then divides speed by the game
 * speed once.
 */
using UnityEngine;

[System.Serializable]
public class Plow : MonoBehaviour {

	private Transform TRANSFORM;
	private Rigidbody RIGIDBODY;

	public float MAX_FOWARD = 0.52f;
	public float MAX_BACK = 1.61f;
	/// <summary>
	/// A value of 1 moves toward larger z (up to MAX_BACK), and -1 moves toward smaller z (down to
	/// MAX_FOWARD).
	/// </summary>
	private float m_movement_direction = 1;
	private float SPEED = 0.55f;
	private int m_wait_frames;

	public virtual void Awake () { 
		GameState.plow_script = this;
	}
	
	public virtual void Start(){
		RIGIDBODY = rigidbody;
		TRANSFORM = transform;
		SPEED /= GameState.unpaused_game_speed;
		RIGIDBODY.useConeFriction = false;

		if( ABVariables.use_interpolation == 1 ){
			rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			var HoleFiller_Left = GameObject.Find("HoleFiller_Left");
			if(HoleFiller_Left && HoleFiller_Left.rigidbody){ HoleFiller_Left.rigidbody.interpolation = RigidbodyInterpolation.Interpolate; }

			var HoleFiller_Right = GameObject.Find("HoleFiller_Right");
			if(HoleFiller_Right && HoleFiller_Right.rigidbody){ HoleFiller_Right.rigidbody.interpolation = RigidbodyInterpolation.Interpolate; }
		}
	}

	private void Override_Plow_Movement_Range () {
	}

	public virtual float Get_Movement_Direction () {
		return m_movement_direction;
	}

	public virtual void FixedUpdate () {
		// This counts down the pause set when the back bound is reached, skipping four movement
		// steps.
		if( m_wait_frames > 0 ){ m_wait_frames--; return; };

		var amount = Time.deltaTime * SPEED;

		RIGIDBODY.MovePosition( TRANSFORM.position + new Vector3(0,0,amount * m_movement_direction));

		var pos = TRANSFORM.position;
		// The negated comparison also reverses at exact equality, for example when z is 0.52.
		if( m_movement_direction == -1 && !(pos.z > MAX_FOWARD) ) {
			m_movement_direction = 1;
		}
		else if ( m_movement_direction == 1 && !(pos.z < MAX_BACK) ) {
			m_movement_direction = -1; 
			m_wait_frames = 4;
		}
	}
}

/*
 * Moves the player body by device tilt and turns gravity with it. Each fixed step reads the
 * accelerometer, picks one of four orientations and points Physics.gravity (magnitude 108.1) along
 * it. It then ramps drag, caps speed, casts rays toward the current ground and pushes the body
 * with the tilt. Jump, a public method, launches the body and turns off collisions with platform
 * layer 8 or 9 while rising; they return once it is grounded again or the orientation changes.
 * Start needs objects named "gameEngine" and "soundManager" and an InputController on the main
 * camera.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SphereController : MonoBehaviour {
		
	
	public enum Orientation {up, right, left, down};
	
	/// <summary>
	/// Layers 8 and 9 are toggled during jumps, while layer 10 is ignored by layer 0 for the whole
	/// game.
	/// </summary>
	private static int horizontalLayer = 8;
	private static int verticalLayer = 9;
	private static int GUIlayer = 10;
	
	private float force = 10.0f;
	private float jumpSpeed = 43.0f;
	private float gravity = 108.1f;
	
	private Vector3 groundDirection = Vector3.down;
	private Vector3 jumpDirection = Vector3.up;
		
	private bool isGrounded = false;
	private bool isJumpingUp = false;
	
	private int jumpColliderDisableDelay = 0;
	
	private Orientation orientation = Orientation.up;
	private Orientation orientationWhenJumped;
	
	private float radius;
	private float phoneAngle;
	
	private InputController inputController;
	
	private int jumpCount = 0;
	private int rotationCount = 0;
	private int rotationTimer = 30;
		
	private Orientation oldOrientation;
	
	private float dragStartVelocity = 70f;
	private float dragMaxVelocity = 120f;
	private float maxVelocity = 120f;
	private float originalDrag;
	private float maxDrag = 4.5f;
	
	private Rigidbody rb;
	
	private float sqrDragStartVelocity;
	private float sqrDragVelocityRange;
	private float sqrMaxVelocity;
	
	private SoundPlayer soundPlayer;
	
	private bool isDeath = false;
	
	private bool jumping = false;

	
	
	
	// Use this for initialization
	void Start () {
		
		// A global setting that applies to every object on layer 0, not just this one.
		Physics.IgnoreLayerCollision(0, GUIlayer, true);
		
		GameObject gameEngine = GameObject.Find("gameEngine");
		
		GameEngine gEngine = gameEngine.GetComponent<GameEngine>();
		
		gEngine.StartTimer(this);

		UpdateOrientation();
		
		oldOrientation = orientation;
		
		// use inputmanager component
		inputController = Camera.main.GetComponent<InputController>();
		
		inputController.RegisterCube(this);

		// Blocks jumping and the grounded reset for the first 10 fixed steps after spawn.
		jumpColliderDisableDelay = 10;

		BoxCollider b = collider as BoxCollider;
		// Half the box's scaled height, used as the ray length and the ray span; the collider must
		// be a BoxCollider, otherwise b is null and this throws.
		radius = b.size.y * transform.localScale.y / 2.0f;
		
		originalDrag = this.rigidbody.drag;
		
		rb = rigidbody;
		
		// Squared thresholds let FixedUpdate compare sqrMagnitude directly: the ramp starts at 70²
		// = 4900 and spans 120² - 4900 = 9500.
		sqrDragStartVelocity = dragStartVelocity * dragStartVelocity;
		sqrDragVelocityRange = dragMaxVelocity * dragMaxVelocity - sqrDragStartVelocity;
		sqrMaxVelocity = maxVelocity * maxVelocity;
		
		GameObject soundManager = GameObject.Find("soundManager");
		soundPlayer = soundManager.GetComponent<SoundPlayer>();
		
		if(soundPlayer == null){
			Debug.LogError("No sound manager found...");
		}
		
		soundPlayer.PlayHeroSpawnSound();
		
	}
	
	public void SetIsDeath(){
		isDeath = true;
	}
	
	public int GetJumpCount(){
		
		return jumpCount;
		
	}
	
	
	public int GetRotationCount(){
		
		return rotationCount;
	}
	
	public void Jump()
	{
		if(isGrounded && jumpColliderDisableDelay < 1)
		{
			
			soundPlayer.PlayJumpSound();
			
			// Two fixed steps must pass before the body can count as grounded again, so collisions
			// aren't restored while it is still on the floor.
			jumpColliderDisableDelay = 2;
			
			jumpCount++;
			
			// VelocityChange adds 43 units/s along jumpDirection at once, regardless of mass.
			this.rigidbody.AddForce(jumpDirection * jumpSpeed, ForceMode.VelocityChange);
			
			
			// Up or down ignores layer 8 and left or right ignores layer 9, again for all of layer
			// 0.
			if(orientation == Orientation.up || orientation == Orientation.down)
			{
				Physics.IgnoreLayerCollision(0, horizontalLayer, true);
			}
			else
			{
				// if orientation is left or right ignore vertical layer collisions
				Physics.IgnoreLayerCollision(0, verticalLayer, true);					
				
			}
			
			orientationWhenJumped = orientation;
			animation.Play();
			jumping = true;

		}

	}
	
	void UpdateOrientation()
	{
	  if(Application.platform == RuntimePlatform.IPhonePlayer)
	  {
	    phoneAngle = Mathf.Atan2(-Input.acceleration.x, Input.acceleration.y);
	  }
	  else
	  {
		phoneAngle = Mathf.Atan2(Input.acceleration.y, Input.acceleration.x);
	  }
	  
	  // Beyond 135° gives up (gravity -y) and under 45° gives down (+y); the rest splits by sign
	  // into left (+x) and right (-x). On iPhone an acceleration of (1, 0) gives atan2(-1, 0) =
	  // -π/2, which is left, with gravity +x.
	  if(Mathf.Abs(phoneAngle) > (3f * Mathf.PI/4f))
	  {
	    groundDirection = Vector3.down;
		jumpDirection = Vector3.up;
	    orientation = Orientation.up;
		Physics.gravity = new Vector3(0,-gravity,0);
	  }
	  else if(Mathf.Abs(phoneAngle) < (Mathf.PI/4f))
	  {
	    groundDirection = Vector3.up;
		jumpDirection = Vector3.down;
	    orientation = Orientation.down;
		Physics.gravity = new Vector3(0,gravity,0);
	  }
	  else if(phoneAngle < 0)
	  {
	    groundDirection = Vector3.right;
		jumpDirection = Vector3.left;
	    orientation = Orientation.left;
		Physics.gravity = new Vector3(gravity,0,0);
	  }
	  else
	  {
	    groundDirection = Vector3.left;
		jumpDirection = Vector3.right;
	    orientation = Orientation.right;
		Physics.gravity = new Vector3(-gravity,0,0);
	  }
	  
	}
	
	//Update is called once per scene update
	// kolla om sphere är grounded i den orientation som gäller
	void FixedUpdate()
	{
		
		// After SetIsDeath, no drag, grounding or force update happens.
		if(isDeath){
			return;
		}
		
		if(jumpColliderDisableDelay > 0)
			jumpColliderDisableDelay--;
	

		//clamp velocities

		Vector3 vel = rb.velocity;

		float velSqrMag = vel.sqrMagnitude;

		// Drag rises from originalDrag to 4.5 with squared speed; at speed 100 it is (10000 -
		// 4900) / 9500 ≈ 0.54 of the way. Above 120 the velocity is rescaled to 120 in the same
		// direction.
		if(velSqrMag > sqrDragStartVelocity)
		{
			rigidbody.drag = Mathf.Lerp(originalDrag,maxDrag, Mathf.Clamp01((velSqrMag - sqrDragStartVelocity)/sqrDragVelocityRange));
			
			if(velSqrMag > sqrMaxVelocity)
				rb.velocity = vel.normalized * maxVelocity; 

		}else
		{
			rb.drag = originalDrag;
		}

		UpdateOrientation();

		// A change counts only after it has differed from the last counted orientation for 30
		// straight fixed steps; any step back resets the timer.
		if(oldOrientation != orientation)
		{
			rotationTimer--;
			
			if(rotationTimer <= 0) {
				oldOrientation = orientation;
				rotationCount++;
			}
			
		} else{
			rotationTimer = 30;
		}
		

	
		// Keeps only the velocity along the jump axis, whose normalized form equals jumpDirection
		// only when moving that way. With orientation up and velocity (5, 20, 0) it becomes (0, 1,
		// 0), so the body is rising; a zero vector normalizes to zero and gives false.
		if(jumping && jumpColliderDisableDelay < 1)
		{
			Vector3 jumpDirVect = rigidbody.velocity;
			jumpDirVect.z = 0f;
			
			if(orientation == Orientation.up || orientation == Orientation.down )
			{
				jumpDirVect.x = 0;
			}
			else
			{
				jumpDirVect.y = 0;
				
			}
			
			jumpDirVect = jumpDirVect.normalized;
			
			if( jumpDirVect == jumpDirection)
			{
				isJumpingUp = true;
			} else {
				isJumpingUp = false;
			}
			
		}
		
		
		isGrounded = false;

		//test mot ray från fem punkter längs foten med 0.05f från sidorna

		if(!isJumpingUp)
		{
			for(int i = 0; i < 5; i++)
			{
				
				// Offsets run evenly from -(radius - 0.05) to radius - 0.05; with radius 0.5 they
				// are -0.45, -0.225, 0, 0.225 and 0.45. Rays start at the centre and reach only as
				// far as the face.
				float offset = i* ((radius * 2f -0.1f)/ 4f) - ( radius - 0.05f);
				if(orientation == Orientation.up || orientation == Orientation.down)
				{

					isGrounded |= Physics.Raycast(new Vector3(transform.position.x + offset, transform.position.y,transform.position.z), groundDirection, radius );
				}else
				{
					isGrounded |= Physics.Raycast(new Vector3(transform.position.x, transform.position.y + offset ,transform.position.z), groundDirection, radius );
				}

				if(isGrounded)
					break;
			}
		}

		// Restores both layers and ends the jump once the body has landed after the delay, or as
		// soon as the orientation differs from the one held at the jump.
		if((isGrounded && jumpColliderDisableDelay < 1) || orientation != orientationWhenJumped)
		{
			//Solid collisions
			Physics.IgnoreLayerCollision(0, horizontalLayer, false);
			Physics.IgnoreLayerCollision(0, verticalLayer, false);
			jumping = false;
			isJumpingUp = false;
		
		}


			
		// use iphone? invert y axis
		
		Vector3 dir = Vector3.zero;
		
				
		if(Application.platform == RuntimePlatform.IPhonePlayer)
	  	{
	    	dir.x = Input.acceleration.x;
			dir.y = Input.acceleration.y;
	  	}
	  	else
	  	{
	    	// Non-iPhone builds swap and negate the axes, matching the angle used in
	    	// UpdateOrientation.
	    	dir.x = -Input.acceleration.y;
			dir.y = Input.acceleration.x;
	  	}
		
		// While jumping, tilt steers only across the jump axis.
		if(jumping)
		{
			if( orientation == Orientation.down || orientation == Orientation.up) {
			    dir.y = 0;
			} else {
				dir.x = 0;		   
			}
			
		}
		
		// Magnitudes above 1 are cut to 1, so the push never exceeds force (10).
		if(dir.sqrMagnitude > 1)
			dir.Normalize();
		
		rigidbody.AddForce(dir * force);
		
		
	}
		
	
	
	
	/// <summary>
	/// Editor view of the ground check: six lines across the same span as the rays, green when
	/// grounded.
	/// </summary>
	void OnDrawGizmos(){
	  
		BoxCollider b = collider as BoxCollider;
		
		Gizmos.color = isGrounded ?  Color.green : Color.red;
		
		for(int i = 0; i < 6; i++)
		{
			float offset = i* ((radius - 0.05f)*2f /5f) - ( (radius -0.05f));
			
			if(orientation == Orientation.down || orientation == Orientation.up)
			{
				Vector3 v = new Vector3(transform.position.x + offset, transform.position.y,transform.position.z);
				
				Gizmos.DrawLine(v, v + groundDirection * radius);
			}else
			{

				Vector3 v = new Vector3(transform.position.x, transform.position.y + offset ,transform.position.z);
				
				Gizmos.DrawLine(v, v + groundDirection * radius);
			}
		}
	}
	
}

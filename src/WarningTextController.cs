/*
 * Shows a warning while most of gravity lies along the device's z axis (|z| above 0.75). After 300
 * fixed steps in that pose (15 counted down by 0.05), the text fades in and is held for 200 steps.
 * It then stays visible until the pose changes, which fades it out. Leaving the pose during the
 * countdown cancels it back to hidden, while during the fade-in and hold the pose is ignored.
 */
using UnityEngine;

public class WarningTextController : MonoBehaviour {
	
	enum State{
		
		countingDown,
		fadingIn,
		fadingOut,
		forceVisible,
		visible,
		hidden
	};
	
	private Color curColor;
	
	private State state = State.hidden;
	
	private float i;
	private static float maxCountDown = 15f;
	private float countDown = maxCountDown;
	
	
	private static float maxForceVisibleTime = 10f;
	/// <summary>
	/// Static, so every instance shares one hold timer.
	/// </summary>
	private static float forceVisibleCountDown;
	
		
	
	// Use this for initialization
	void Start () {
		
		curColor = renderer.material.color;
		renderer.enabled = false;
	}
	
	
	
	private float smoothstep (float min, float max, float input) {
	    float x = (input - min)/(max-min);
	    return x*x*(3f - 2f*x);
	}
	
	
	
	
	void FixedUpdate () {
		
		Vector3 dir = Vector3.zero;
		
				
		if(Application.platform == RuntimePlatform.IPhonePlayer)
	  	{
	    	dir.x = Input.acceleration.x;
			dir.y = Input.acceleration.y;
	  	}
	  	else
	  	{
	    	dir.x = -Input.acceleration.y;
			dir.y = Input.acceleration.x;
	  	}
		
	
		dir.z = Input.acceleration.z;
		
		
		if(Mathf.Abs(dir.z) > 0.75){
			
			if(state == State.hidden){
				// Entering from hidden restarts the full countdown, so each new period in the pose
				// waits the whole time.
				countDown = maxCountDown;				
				state = State.countingDown;				
			}
			
			if(state == State.countingDown){
				
				countDown -= 0.05f;
				if(countDown <= 0){
					state = State.fadingIn;
					i = 0;	
					curColor.a = 0;
					renderer.material.color = curColor;
					renderer.enabled = true;
				}
			}
			
		}else if(state == State.visible){
				// fade out
				state = State.fadingOut;
				i = 1;	
				curColor.a = 1;
				renderer.material.color = curColor;
				
		}else if(state == State.countingDown){
				state = State.hidden;
		}
		
		
		
		if(state == State.forceVisible){
			
			forceVisibleCountDown -= 0.05f;
			if(forceVisibleCountDown <= 0){
				state = State.visible;
			}
			
		}
				
		
		if(state == State.fadingIn){
			
			curColor.a = smoothstep(0.01f,1f, i);
			i += 0.025f;
			
			if(curColor.a >= 1){
				curColor.a = 1;
				// Full alpha starts the hold, during which a pose change cannot start a fade-out.
				state = State.forceVisible;
				forceVisibleCountDown = maxForceVisibleTime;
			}
			
			renderer.material.color = curColor;
		}else if(state == State.fadingOut){
			
			// Runs the same curve backward from i = 1 and disables the renderer once alpha drops
			// to 0.01 or below.
			curColor.a = smoothstep(0.01f,1f, i);
			i -= 0.025f;
			
			if(curColor.a <= 0.01f){
				
				curColor.a = 0;
				
				
				state = State.hidden;
				renderer.enabled = false;
				
			}
			
			renderer.material.color = curColor;
			
		}
		
	}
	
	/// <summary>
	/// Starts a fade-in directly, skipping the countdown; the hold follows as usual.
	/// </summary>
	void FadeInOut(){
				
		state = State.fadingIn;
		i = 0;	
		curColor.a = 0;
		renderer.material.color = curColor;
		renderer.enabled = true;
		gameObject.active = true;
		
	}
	
	/// <summary>
	/// Starts a fade-out from full alpha; the renderer stays enabled until the fade ends.
	/// </summary>
	void FadeOut(){
		
		state = State.fadingOut;
		i = 1;	
		curColor.a = 1;
		renderer.material.color = curColor;
		
	}
		
	
}

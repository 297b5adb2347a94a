/*
 * Hides the text at start and waits 40 fixed steps (2 counted down by 0.05 each). It then fades
 * the material's alpha in along a smoothstep curve and leaves the text visible. Steps are counted
 * per fixed update, not scaled by time.
 */
using UnityEngine;

public class TutorialTextController : MonoBehaviour {
	
	
	enum State{
		countingDown,
		fadingIn,
		visible
	};
	
	private Color curColor;
	
	private State state = State.countingDown;
	
	private float i;
	private static float maxCountDown = 2f;
	private float countDown = maxCountDown;
	
	// Use this for initialization
	void Start () {
		
		curColor = renderer.material.color;
		renderer.enabled = false;
	}
	
	/// <summary>
	/// An unclamped smoothstep; for example, input 0.505 gives x = 0.5 and returns 0.25 * 2 = 0.5.
	/// </summary>
	private float smoothstep (float min, float max, float input) {
	    float x = (input - min)/(max-min);
	    return x*x*(3 - 2*x);
	}
	
	
	
	void FixedUpdate () {
		
		if(state == State.countingDown){
			
			countDown -= 0.05f;
			if(countDown <= 0){
				state = State.fadingIn;
				i = 0;	
				// Alpha is set to 0 before the renderer is enabled, so the text appears fully
				// transparent.
				curColor.a = 0;
				renderer.material.color = curColor;
				renderer.enabled = true;
			}
		}
				
		if(state == State.fadingIn){
			
			curColor.a = smoothstep(0.01f,1f, i);
			i += 0.025f;
			
			if(curColor.a >= 1){
				curColor.a = 1;
				
				state = State.visible;
			}
			
			renderer.material.color = curColor;
		}
		
	}

}

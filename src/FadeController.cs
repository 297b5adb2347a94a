using UnityEngine;

/// <summary>
/// Fades a black overlay in and out by driving its material alpha along a smoothstep curve in
/// FixedUpdate. FadeInOut shows the overlay, ramps it to opaque, calls the given callback at full
/// opacity and then fades back out on its own. FadeOut starts straight from opaque. While the
/// overlay is up, its first child is scaled to full size; that child is shrunk to zero once alpha
/// drops below half, and at the end the object is hidden and deactivated.
/// </summary>
public class FadeController : MonoBehaviour {
	public delegate void FadedOut();

	private enum State {
		fadingIn,
		fadingOut,
		idle
	}
	private State state = State.idle;
	
	private FadedOut fadedOutCallback;
		
	private Vector3 origColSize;
	
	private float colliderDisablePercentage = 0.5f;
	private bool colliderDisabled = true;

	private Color curColor = new Color(0,0,0,1);
	
	/// <summary>
	/// Position along the fade curve. It rises 0.025 per fixed step while fading in and falls by
	/// the same amount while fading out, so the fade speed is tied to the fixed timestep, not to
	/// the frame rate.
	/// </summary>
	private float i = 0;
	
	void Start () {
	}

	/// <summary>
	/// Cubic ease 3x² - 2x³ of the input mapped from min..max, e.g. an input of 0.5 with min 0.01
	/// and max 1 gives x of about 0.495 and a result of about 0.49.
	/// </summary>
	float smoothstep ( float min, float max, float input ) {
	    float x; 
	    x = (input - min) / (max - min); 
	    return x * x * (3 - 2 * x);
	}
	
	void FixedUpdate () {
		if (state == State.fadingIn) {
			curColor.a = smoothstep(0.01f, 1.0f, i);
			i += 0.025f;
	        // At full opacity the fade turns around by itself, and the callback fires while the
	        // screen is fully covered.
	        if (curColor.a >= 1.0f) {
				curColor.a = 1.0f;
				state = State.fadingOut;
				if (fadedOutCallback != null) {
					fadedOutCallback();
				}
			}
			renderer.material.color = curColor;
		} else if (state == State.fadingOut) {
			curColor.a = smoothstep(0.01f, 1.0f, i);
			i -= 0.025f;

			// The flag makes the child shrink happen only once per fade.
			if (colliderDisabled == false && curColor.a < colliderDisablePercentage) {
				transform.GetChild(0).localScale = new Vector3(0,0,0);
				colliderDisabled = true;
			}

	        if (curColor.a <= 0.01f) {
				curColor.a = 0.0f;
				state = State.idle;
				renderer.enabled = false;
				// Once inactive, the object gets no FixedUpdate calls until FadeInOut reactivates
				// it.
				gameObject.active = false;
			}
			renderer.material.color = curColor;
		}
	}
	
	public void FadeInOut(FadedOut callbackFaded) {

		this.fadedOutCallback = callbackFaded;
		
		transform.GetChild(0).localScale = new Vector3(1,1,1);
		colliderDisabled = false;

		state = State.fadingIn;
		i = 0.0f;
		curColor.a = 0.0f;
		renderer.material.color = curColor;
		renderer.enabled = true;
		gameObject.active = true;
	}
	
	/// <summary>
	/// Does not enable the renderer or activate the object, so the fade only progresses while the
	/// overlay is already active and visible.
	/// </summary>
	public void FadeOut() {
		transform.GetChild(0).localScale = new Vector3(1,1,1);
		colliderDisabled = false;

		state = State.fadingOut;
		i = 1.0f;
		curColor.a = 1.0f;
		renderer.material.color = curColor;
	}	
}

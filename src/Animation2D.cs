/*
 * Steps through the frames of a texture laid out as a grid of tiles and shows the current tile by
 * moving the material's texture offset. Play or PlayFromFrame set the frame range, rate, repeat
 * count and wrap mode. UpdateAnimation, called with elapsed time by a subclass, advances whole
 * frames and handles wrapping, and a direction of zero pauses it. When the repeat count runs out,
 * playback stops and AnimationDone is sent to the object's components.
 */
using UnityEngine;

public class Animation2D : MonoBehaviour {

	public int numHorizontalTiles = 1;
	public int numVerticalTiles = 1;
	private float elapsedTime = 0;
	private int first;
	private int last;
	private float frameTime = 1.0f;
	private int count = 1;
	private WrapMode mode;
	private int curFrame;
	private float speed = 1.0f;
	/// <summary>
	/// Step per frame: +1 forward, -1 backward, 0 paused; subclasses set it to 0 to freeze the
	/// animation.
	/// </summary>
	protected int direction = 1;
	
	private Vector2 size;
	private Vector2 halfPixel;
	
	protected virtual void Awake() {
		// Each tile's share of the texture in UV units, e.g. a 4 by 2 sheet gives (0.25, 0.5).
		size = new Vector2(1.0f / numHorizontalTiles, 1.0f / numVerticalTiles);
		halfPixel = new Vector2(0.5f/renderer.material.mainTexture.width, 0.5f/renderer.material.mainTexture.height);
		halfPixel = new Vector2(0,0);
	}
	
	protected virtual void Start() {
		UpdateAnimation(0.0f);
	}
	
	protected void UpdateAnimation(float dt) {
						
		if (direction == 0) {
            return;
        }
		
		elapsedTime += dt;
		// Consumes elapsed time in whole frames, so a long delta can step several frames in one
		// call, and the remainder carries over to the next call.
		while (elapsedTime > frameTime) {
			elapsedTime -= frameTime;
				
			// End of a cycle is the last frame in Once mode or the first frame in PingPong mode. A
			// positive count ends play after that many cycles, while a negative count decreases
			// away from zero.
			if ((curFrame == last && mode == WrapMode.Once) || (curFrame ==first && mode == WrapMode.PingPong)) {
				count--;
				if (count == 0) {
					direction = 0;
					SendMessage("AnimationDone");	
					return;
				}
				
				// For a single-frame range this undoes the increment below, so the frame stays
				// put.
				if (first == last) {
                    curFrame -= direction;
                } else if (mode == WrapMode.PingPong) {
                    direction = -direction;
				} else if (mode == WrapMode.Once) {
                    // Jumps back one range length so that the following increment lands on first,
                    // e.g. with first 0 and last 5: 5 - 6 = -1, then +1 gives 0.
                    curFrame -= (last + 1 - first);
				}
					
			}
			else if (curFrame == last && mode == WrapMode.PingPong) {
				direction = -direction;
			}

			curFrame += direction;
		}

		// Column and row of the tile. Both operands are ints, so the row uses integer division,
		// e.g. frame 5 on a sheet 4 tiles wide gives column 1, row 1.
		float u = curFrame % numHorizontalTiles;
		float v = curFrame / numHorizontalTiles;
		// V runs upward in the texture, so rows are counted down from the top: with a tile height
		// of 0.5, row 0 sits at 0.5 and row 1 at 0.
		Vector2 texOffset = new Vector2(u * size.x + halfPixel.x, 1.0f - size.y - v * size.y + halfPixel.y);
					
		renderer.material.SetTextureOffset("_MainTex", texOffset);
		renderer.material.SetTextureScale("_MainTex", size);
		}
		
	protected void Play(int firstFrame, int lastFrame, float fps, int repeatCount, WrapMode wrapMode ) {
			PlayFromFrame( firstFrame, firstFrame, lastFrame, fps, repeatCount, wrapMode);
	}

	protected void PlayFromFrame(int frame, int firstFrame, int lastFrame, float  fps, int repeatCount, WrapMode wrapMode) {
	
	
			// Resets all playback state so a new play does not inherit leftover time, count or
			// direction from the previous one.
			elapsedTime = 0.0f;
			first = firstFrame;
			last = lastFrame;
			speed = fps;
			count = repeatCount;
			direction = 1;
			mode = wrapMode;
			curFrame = frame;
			// Seconds per frame, e.g. 14 fps gives about 0.071 s.
			frameTime = 1.0f / speed;

			// PingPong starts out moving backward from the first frame, so the first step counts
			// as a cycle end and flips the direction to forward.
			if (mode == WrapMode.PingPong) {
				direction = -direction;
            }
	}
}

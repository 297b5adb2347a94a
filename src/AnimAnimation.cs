/*
 * Plays a sprite-sheet animation chosen by a three-value state. SetAnimation stores the state and
 * then either halts the base class's frame stepping or restarts it over that state's frame range.
 * Update feeds that stepping with each frame's delta time. AnimationDone is the message the base
 * sends when a limited play ends, and it falls back to IDLE.
 */
using UnityEngine;

/// <summary>
/// Sprite-sheet animation with three states. MOVING and INTERACTED loop their frame ranges; IDLE
/// stops playback and leaves the current frame showing.
/// </summary>
public class AnimAnimation : Animation2D {

	public enum AnimationType {
		IDLE,
		MOVING,
		INTERACTED
	}
	
	public int idleStartFrame = 1;		
	public int idleEndFrame = 1;
	public int idleSpeed = 14;		
	public int movingStartFrame;		
	public int movingEndFrame = 5;
	public int movingSpeed = 1;
	public int interactedStartFrame = 6;		
	public int interactedEndFrame = 11;
	public int interactedSpeed = 1;
	public WrapMode wrapMode;
	private AnimationType state;
		
	protected override void Awake() {
		
		base.Awake();
		
	}
	
	protected override void Start() {
	
		base.Start();
	}

	private void Update() {
		UpdateAnimation(Time.deltaTime);
	}

	public void SetAnimation(AnimationType type) {
 		state = type;
		switch (state) {
			case AnimationType.IDLE: {
				// A direction of zero makes UpdateAnimation return before it steps or redraws, so
				// the frame already drawn stays on screen.
				direction = 0;
				break;
			}
			case AnimationType.MOVING: {
				// A repeat count of -1 makes the base counter decrease away from zero, so the
				// range keeps cycling until another state is set.
				Play(movingStartFrame, movingEndFrame, movingSpeed, -1, wrapMode);
				break;
			}
			case AnimationType.INTERACTED: {
				Play(interactedStartFrame, interactedEndFrame, interactedSpeed, -1, wrapMode);
				break;
			}
		}
	}
	
	public AnimationType GetAnimation() {
		return state;
	}

	/// <summary>
	/// Sent by name from Animation2D.UpdateAnimation when the repeat counter reaches zero; from
	/// IDLE nothing changes.
	/// </summary>
	public void AnimationDone() {
		switch (state) {
			case AnimationType.IDLE: {
				break;
			}
			case AnimationType.MOVING: {
				SetAnimation(AnimationType.IDLE);
				break;
			}
			case AnimationType.INTERACTED: {
				SetAnimation(AnimationType.IDLE);
				break;
			}
		}
	}
}

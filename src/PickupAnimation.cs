/*
 * Drives a pickup's frame animation through the Animation2D base. It starts in ANIMATING at a
 * random frame offset, so pickups placed together show different frames, and drops to IDLE when
 * AnimationDone is called; Update advances the animation by the frame's delta time.
 */
using UnityEngine;

public class PickupAnimation : Animation2D {
	
	public enum AnimationType
	{
		IDLE,
		ANIMATING		
	};
	
	protected int startFrame;
	
	public int idleStartFrame = 1;
	public int idleEndFrame = 1;
	public int idleSpeed = 14;
	
	public int animStartFrame = 1;
	public int animEndFrame = 6;
	public int animSpeed = 14;
	
	private AnimationType state = AnimationType.ANIMATING;

	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		
		// Random.value lies in [0, 1], so this yields 0 to 3; for example, 0.6 * 3.99 = 2.39
		// truncates to 2.
		startFrame = (int)(Random.value * 3.99f);
				
		SetAnimation(state);
		
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		
		UpdateAnimation(Time.deltaTime);
		
	}
	
	public void SetAnimation(AnimationType type)
	{
		state = type;
		
		switch(state)
		{
			case AnimationType.IDLE:
				direction = 0;
				break;
			case AnimationType.ANIMATING:
				renderer.enabled = true;
				PlayFromFrame(startFrame, animStartFrame, animEndFrame, animSpeed, -1, WrapMode.Default);
				break;
		}
	}
	
	public AnimationType GetAnimation()
	{
		return state;
	}
	
	/// <summary>
	/// Only ANIMATING reacts, by dropping to IDLE; a call while already IDLE does nothing.
	/// </summary>
	public void AnimationDone(){
		
		switch(state)
		{
			case AnimationType.IDLE:
				break;
			
			case AnimationType.ANIMATING:
				SetAnimation(AnimationType.IDLE);
				break;
		}
	}
	
}

/*
 * Advances a legacy Animation state by hand, using the deltaTime that the
 * TimeScaleIndependentUpdate base computes in its Update, so base.Update must run first.
 */
using UnityEngine;

public class TimeScaleIndependentAnimation : TimeScaleIndependentUpdate
{
	public bool playOnStart;
	public string playOnStartStateName;
	
	private AnimationState currentState;
	private System.Action currentCompletionHandler;
	
	private float elapsedTime;
	private bool playing = false;
	
	private void Start()
	{
		if(playOnStart)
		{
			Play(playOnStartStateName);
		}
	}
	
	protected override void Update()
	{
		base.Update ();
		if(playing)
		{
			elapsedTime += deltaTime;
			// Sets the playhead manually; for example, 0.5s elapsed on a 2s clip gives
			// normalizedTime 0.25.
			currentState.normalizedTime = elapsedTime / currentState.length;
			if(elapsedTime >= currentState.length)
			{
				playing = false;
				if(currentState.wrapMode == WrapMode.Loop)
				{
					// This replay also sets the handler to null.
					Play(currentState.name);	//Just replay the animation. We don't need to reassign anything
				}
				else
				{
					// Only a state that does not loop reaches its completion handler.
					if(currentCompletionHandler != null)
					{
						currentCompletionHandler();
					}
				}
			}
		}
	}
	
	public void Play(string stateName, System.Action completionHandler = null)
	{
		elapsedTime = 0f;
		currentState = animation[stateName];
		currentState.normalizedTime = 0f;
		currentState.enabled = true;
		currentState.weight = 1;
		currentCompletionHandler = completionHandler;
		playing = true;
	}
}

/*
 * Counts down a capped remaining effect time and runs its particle emitters while that time is
 * near full. It stops them once the time drops to fadeTime or less, and leaves the emitter state
 * as it is in between. fadeIn and fadeOut only move a clamped fade timer.
 */
using UnityEngine;

public class FusionEffectRed : MonoBehaviour
{
	public Transform parentNode;
	public string prefabName;
	public float moveSpeed = 1.0f;

	private int currentTopMostIndex;
	public float fadeTime = 0.1f;
	public float maxEffectDuration = 5f;

	private float currfadeTime;
	private float currDuration;
	
	private tk2dSprite[] objSprite = new tk2dSprite[2];
	
	public ParticleSystem[] emitter = new ParticleSystem[3];
	
	public float zAbsOffset = -0.2f;
	
	private bool emitterState;
	
	// Use this for initialization
	void Start ()
	{
		// Start overrides any inspector value of maxEffectDuration with 5 s.
		init(5f);
	}
	
	public void init(float maxTime)
	{
		maxEffectDuration = maxTime;
	}
	
	public float getCurrentDuration()
	{
		return currDuration;
	}

	public void setMaxDuration(float mDuration)
	{
		maxEffectDuration = mDuration;
	}
	
	public void addDuration(float timeToAdd)
	{
		currDuration += timeToAdd;
		
		if(currDuration > maxEffectDuration)
		{
			currDuration = maxEffectDuration;
		}
		
		// If fadeTime exceeds half the cap, it is cut to a tenth of the cap: cap 0.1 gives 0.01.
		if(fadeTime > maxEffectDuration*0.5f)
		{
			fadeTime = maxEffectDuration*0.1f;
		}
	}

	public void removeDuration(float timeToDeduct)
	{
		currDuration -= timeToDeduct;	
	}		
	
	void Update ()
	{
		currDuration -= Time.deltaTime;

		if(currDuration < 0f)
		{
			currDuration = 0f;
		}	

		// The near-full zone is 90% of (cap minus fadeTime) and above, which is 4.41 s with the
		// defaults.
		if(currDuration >= ((maxEffectDuration-fadeTime)*0.9f))
		{
			fadeIn(Time.deltaTime);
			toggleEmitters(true);
		}
		else if(currDuration <= fadeTime)
		{
			fadeOut(Time.deltaTime);
			toggleEmitters(false);
		}
	}
	
	public void fadeIn(float tDelta)
	{
		currfadeTime += tDelta;
		if(currfadeTime > fadeTime)
		{
			currfadeTime = fadeTime;
		}
	}
	
	public void fadeOut(float tDelta)
	{
		currfadeTime -= tDelta;
		if(currfadeTime < 0f)
		{
			currfadeTime = 0f;
		}
	}
	
	public void killEffect()
	{
		currDuration = 0f;
	}	
	
	private void toggleEmitters(bool isOn)
	{
		// Calls Play or Stop only on a change of state; every array entry must be assigned.
		if(emitterState == isOn)
			return;
		
		for( int i = 0; i < emitter.Length; i++ )
		{
			if(isOn)
			{
				emitter[i].Play();
			}
			else
			{
				emitter[i].Stop();
			}
		}
		
		emitterState = isOn;
	}	
}

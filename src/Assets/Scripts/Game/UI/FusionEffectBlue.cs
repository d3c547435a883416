/*
 * Keeps a capped countdown of remaining effect time that other code extends or cuts through
 * addDuration and removeDuration. Each Update lowers the time by the frame delta and clamps it at
 * zero. While active, it refreshes the progress bar's blue scale. Near full time it fades the
 * freezeBar sprite and blue bar color in, and near empty it fades them out.
 */
using UnityEngine;
using Holoville.HOTween;

public class FusionEffectBlue : MonoBehaviour
{
	public Transform parentNode;
	public string prefabName;
	
	public GameObject tileObj;
	
	private float currfadeTime;
	private float currDuration;
	
	public float fadeTime = 0.1f;
	public float spriteMoveDistance = 0.1f;
	public float spriteMoveTime = 0.3f;
	public float maxEffectDuration = 5f;

	public TimerProgressBar timerProgressBar;
	public UISprite freezeBar;
	
	private bool isSequenceActive;
	private bool isSequenceInitiated;
	private Sequence effectSequence;

	public float zAbsOffset = -0.1f;
	
	// Use this for initialization
	void Start ()
	{
		// Start overrides any inspector value of maxEffectDuration with 5 s; setMaxDuration can
		// change it later.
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
		
		// Flags the next Update to mark the effect active.
		if(!isSequenceInitiated && currDuration > 0.0f)
		{
			isSequenceInitiated = true;
		}
		
		if(currDuration > maxEffectDuration)
		{
			currDuration = maxEffectDuration;
		}
		
		// Keeps the fade window short relative to the cap: if fadeTime exceeds half of
		// maxEffectDuration, it becomes a tenth of it, so cap 0.1 with fade 0.1 gives 0.01.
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
		// A pending start kills any live sequence and marks the effect active. The flag is then
		// cleared, so this runs at most once per frame however many adds came in.
		if(isSequenceInitiated)
		{
			if(!isSequenceActive)
			{
				if(effectSequence != null && !effectSequence.destroyed)
					effectSequence.Kill();
				isSequenceActive = true;
			}
			
			isSequenceInitiated = false;
		}

		currDuration -= Time.deltaTime;

		if(currDuration < 0f)
		{
			currDuration = 0f;
			isSequenceActive = false;
		}
		
		if(isSequenceActive)
		{	
			timerProgressBar.updateBlueBarWidgetScale();
		}
		
		// The fade-in zone starts at 90% of (cap minus fadeTime): with cap 5 and fade 0.1, that is
		// 4.41 s left or more. Between that and fadeTime, colors hold.
		if(currDuration >= ((maxEffectDuration-fadeTime)*0.9f))
		{
			fadeIn(Time.deltaTime);			
		}
		else if( currDuration <= fadeTime)
		{
			fadeOut(Time.deltaTime);
		}
	}
	
	public void fadeIn(float tDelta)
	{
		currfadeTime += tDelta;
		if(currfadeTime > fadeTime)
		{
			currfadeTime = fadeTime;
		}
		
		Color c = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);
		freezeBar.color = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);

		timerProgressBar.updateBlueBarWidgetColor(c);
	}
	
	public void fadeOut(float tDelta)
	{
		currfadeTime -= tDelta;
		if(currfadeTime < 0f)
		{
			currfadeTime = 0f;
		}
		
		Color c = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);
		freezeBar.color = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);

		timerProgressBar.updateBlueBarWidgetColor(c);
	}

	public void killEffect()
	{
		currDuration = 0f;
		if(effectSequence != null && !effectSequence.destroyed)
			effectSequence.Kill();
	}	
}

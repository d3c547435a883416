/*
 * Counts down a capped remaining time. Each time that time is added or cut, it restarts a pulsing
 * alpha tween on the tile sprite that spans what remains. When the pulse completes or the effect
 * is killed, the sprite fades to transparent over 0.3 s.
 */
using UnityEngine;
using Holoville.HOTween;

public class FusionEffectGreen : MonoBehaviour
{
	public GameObject tileObj;	
	private tk2dSprite objSprite;

	public float currDuration;
	private Sequence effectSequence;
	public float fadeTime = 0.1f;
	public float maxEffectDuration = 5f;

	// Use this for initialization
	void Start ()
	{
		if(tileObj != null)
		{
			objSprite = tileObj.GetComponent<tk2dSprite>();
		}
	}

	private void createEffect ()
	{
		if(objSprite != null)
		{
			int loops = 6;
			// Six loops of two steps fill the remaining time: with 3 s left, each step is 3/6/2 =
			// 0.25 s, and 12 steps give 3 s.
			float originTime = currDuration/loops/2.0f;
			Color[] colors = new Color[2];
			colors[0] = new Color(1f, 1f, 1f, 1.0f);
			colors[1] = new Color(1f, 1f, 1f, 0.7f);
			
			float[] times = new float[2];
			times[0] = originTime;
			times[1] = originTime;
			
			effectSequence = MojoTweenHelper.createSequencePulsate(objSprite, colors, times, loops*2, doEffectComplete);
			effectSequence.Play();
		}
	}
	
	private void removeEffect()
	{
		if(objSprite != null)
		{
			Color[] colors = new Color[1];
			colors[0] = new Color(1f, 1f, 1f, 0.0f);
			
			float[] times = new float[1];
			times[0] = 0.3f;

			effectSequence = MojoTweenHelper.createSequencePulsate(objSprite, colors, times, 1);
			effectSequence.Play();
		}
	}
	
	/// <summary>
	/// Replaces the finished pulse with the fade-out tween, so the tile ends transparent.
	/// </summary>
	private void doEffectComplete(TweenEvent e)
	{
		if(effectSequence != null)
			effectSequence.Kill();
		
		removeEffect();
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
		
		// Killing before rebuilding keeps two pulse tweens from driving the same sprite at once.
		if(effectSequence != null && !effectSequence.destroyed)
			effectSequence.Kill();
		
		createEffect();
	}
	
	public void removeDuration(float timeToDeduct)
	{
		currDuration -= timeToDeduct;	
		if(effectSequence != null)
			effectSequence.Kill();
		
		createEffect();
	}		

	public float getCurrentDuration()
	{
		return currDuration;
	}

	// Update is called once per frame
	void Update ()
	{
		currDuration -= Time.deltaTime;
		if(currDuration < 0f)
		{
			currDuration = 0f;
		}
	}

	public void killEffect()
	{
		currDuration = 0f;
		if(effectSequence != null && !effectSequence.destroyed)
			effectSequence.Kill();
		
		removeEffect();
	}	
}

/*
 * Drives a combined visual state that shows only while the blue, red and green effects all have
 * time left. Each frame, Update sums their remaining durations and checks them. When all three are
 * positive, it advances a fade timer toward fadeTime; otherwise it winds the timer back toward
 * zero. The timer's ratio sets the colors of the backgrounds, the purple temple, the tile and the
 * colored background, while the normal temple gets the inverse alpha. Emitters are started or
 * stopped only when that state changes.
 */
using UnityEngine;

public class FusionEffectAll : MonoBehaviour
{
	public Transform parentNode;
	public string prefabName;
	
	public GameObject templeNormalObj;
	public GameObject templePurpleObj;
	
	public GameObject tileObj;	
	public GameObject backgroundObj;
	public GameObject backgroundObj2;
	public GameObject coloredBackgroundObj;
	public float fadeTime = 3.0f;

	public FusionEffectBlue fusionEffectBlue;
	public FusionEffectGreen fusionEffectGreen;
	public FusionEffectRed fusionEffectRed;
	/// <summary>
	/// Every entry must be assigned, since toggleEmitters calls Play or Stop on each one without a
	/// null check.
	/// </summary>
	public ParticleSystem[] emitter = new ParticleSystem[1];

	private tk2dSprite objSprite;
	private tk2dSprite backgroundSprite;
	private tk2dSprite backgroundSprite2;
	private tk2dBaseSprite coloredBackgroundSprite;

	private tk2dSprite templeNormalSprite;
	private tk2dSprite templePurpleSprite;
	
	public Animation objAnimation;
	private float currfadeTime;
	private float currDuration;

	public float zAbsOffset = -0.1f; 

	private bool emitterState;
	private bool audioHasPlayed;
	
	// Use this for initialization
	void Start ()
	{
		init ();
	}
	
	/// <summary>
	/// Caches the sprite components that fadeIn and fadeOut write to and starts the tile's looping
	/// pulse animation. Start calls it, so the caches are filled before the first Update.
	/// </summary>
	public void init()
	{
		objSprite = tileObj.GetComponent<tk2dSprite>();
		backgroundSprite = backgroundObj.GetComponent<tk2dSprite>();
		backgroundSprite2 = backgroundObj2.GetComponent<tk2dSprite>(); 
		coloredBackgroundSprite = coloredBackgroundObj.GetComponent<tk2dBaseSprite>();
		templeNormalSprite = templeNormalObj.GetComponent<tk2dSprite>();
		templePurpleSprite = templePurpleObj.GetComponent<tk2dSprite>();

		objAnimation = tileObj.GetComponent<Animation>();
		objAnimation.wrapMode = WrapMode.Loop;
		objAnimation.Play("grid_purple_pulsate");
		updateCurrentDuration();
	}
	
	public float getCurrentDuration()
	{
		return currDuration;
	}

	public void updateCurrentDuration()
	{
		// Sum of the three remaining times, rebuilt every Update: for example 2 + 0 + 1.5 = 3.5.
		currDuration = fusionEffectBlue.getCurrentDuration() + fusionEffectRed.getCurrentDuration() + fusionEffectGreen.getCurrentDuration();
	}

	public bool isAllFusionEffectsOn()
	{
		// One effect at zero is enough to turn the combined state off, even if the summed duration
		// is large.
		if(fusionEffectBlue.getCurrentDuration() > 0f
		   &&fusionEffectRed.getCurrentDuration() > 0f
		   &&fusionEffectGreen.getCurrentDuration() > 0f)
		{
			return true;
		}
		return false;
	}
	
	void Update ()
	{
		updateCurrentDuration();
		if(isAllFusionEffectsOn())
		{
			// sound trigger
			if(!audioHasPlayed)
			{
				audioHasPlayed = true;
			}
			
			fadeIn(Time.deltaTime);
			toggleEmitters(true);
		}
		else
		{
			audioHasPlayed = false;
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
		
		// The clamped timer gives a ratio from 0 to 1: with fadeTime 3 and 1.5 s elapsed, alpha is
		// 0.5.
		Color c = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);

		backgroundSprite.color = c;
		backgroundSprite2.color = c;
		templePurpleSprite.color = c;

		// The tile sprite tops out at 0.55 alpha, so it never becomes fully opaque.
		Color cObj = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 0.55f),  currfadeTime/fadeTime);
		objSprite.color = cObj;

		// At ratio 0 the colored background is light blue; at ratio 1 it is black.
		Color cBg = Color.Lerp(new Color(0.231f,0.686f,0.956f,1f), new Color(0f, 0f, 0f, 1f),  currfadeTime/fadeTime);
		coloredBackgroundSprite.color = cBg;
		
		// The normal temple cross-fades against the purple one: purple alpha 0.2 gives normal
		// alpha 0.8.
		c.a = 1.0f - c.a;
		templeNormalSprite.color = c;
	}
	
	public void fadeOut(float tDelta)
	{
		currfadeTime -= tDelta;
		if(currfadeTime < 0f)
		{
			currfadeTime = 0f;
		}
		
		// Uses the same color mapping as fadeIn with the timer running backward, so colors retrace
		// the same path.
		Color c = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 1f),  currfadeTime/fadeTime);
		backgroundSprite.color = c;
		backgroundSprite2.color = c;
		templePurpleSprite.color = c;
		
		Color cObj = Color.Lerp(new Color(1f,1f,1f,0f), new Color(1f, 1f, 1f, 0.55f),  currfadeTime/fadeTime);
		objSprite.color = cObj;

		Color cBg = Color.Lerp(new Color(0.231f,0.686f,0.956f,1f), new Color(0f, 0f, 0f, 1f),  currfadeTime/fadeTime);
		coloredBackgroundSprite.color = cBg;

		c.a = 1.0f - c.a;
		templeNormalSprite.color = c;
	}

	public void killEffect()
	{
		currDuration = 0f; 
	}	
	
	private void toggleEmitters(bool isOn)
	{
		// Returning on no change keeps Play from restarting the particles every frame.
		// emitterState starts false, so frames with the effect off do nothing until it has been
		// on.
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

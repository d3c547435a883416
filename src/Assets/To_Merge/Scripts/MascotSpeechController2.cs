/*
 * Plays a click-driven run of mascot speech steps. setSequence stores the step list and an
 * optional completion callback. Each click calls doNextStep, which moves to the next step, fades
 * in that step's mascot pose, sets the speech text and restarts the bobbing finger tween. When the
 * steps run out, the callback fires once, and OnClick fades the whole object out and destroys it
 * after 0.5 seconds. setSequence must run before the first click, because doNextStep reads steps
 * directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

public class MascotSpeechController2 : MonoBehaviour
{
	private Action onSequenceComplete;

	/// <summary>
	/// Counts the steps already started; after incrementing it, doNextStep shows index currentStep
	/// - 1. setSequence does not reset it.
	/// </summary>
	private int currentStep = 0;
	/// <summary>
	/// Kept so that the previous finger tween can be killed before a new one is built.
	/// </summary>
	private Sequence tutorialArrowSequence;
	private List<MascotSpeechStep> steps;
	
	public UISprite background;
	
	public UISprite mascotDefault;
	public UISprite mascotHappy;
	public UISprite mascotSad;
	public UISprite mascotPoint;
	
	public UILabel speechLabel;
	
	public UISprite fingerObj;

	// Use this for initialization
	void Start ()
	{
		// Zeroes all four poses at once, without a tween, so the first setMascotImage fades a
		// single pose in from invisible.
		this.hideAllMascot();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void setSequence(List<MascotSpeechStep> sequence, Action onComplete = null)
	{
		this.steps = sequence;
		this.onSequenceComplete = onComplete;
	}

	public bool doNextStep()
	{
		// Example: with three steps, calls one to three show indices 0 to 2. The fourth call gets
		// index 3, falls through, fires the callback and returns false. Later calls also return
		// false, but the callback has been cleared and does not run again.
		this.currentStep++;
		var currStepIndex = this.currentStep - 1;

		if(currStepIndex >= 0 && currStepIndex < this.steps.Count)
		{
			this.setMascotImage(this.steps[currStepIndex].pattern, 0.5f);
			this.setSpeechText(this.steps[currStepIndex].textString);

			// The finger is placed at the same fixed position for every step.
			this.setTutorialArrow(new Vector3(250, -372, 0));
			
			return true;
		}

		if(this.onSequenceComplete != null)
		{
			this.onSequenceComplete();
		}
		// Cleared after the call so that completion is reported only once.
		this.onSequenceComplete = null;

		return false;
	}

	public void setMascotImage(MascotPattern pattern, float transitionTime = 0.5f)
	{
		// Each case fades its own pose to alpha 1 and the other three to 0 over the same time,
		// giving a crossfade. A pattern outside these four changes nothing.
		switch(pattern)
		{
			case MascotPattern.Default:
				this.animateSetVisibility(this.mascotDefault.gameObject, true, transitionTime);
				this.animateSetVisibility(this.mascotHappy.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotSad.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotPoint.gameObject, false, transitionTime);
				break;
			case MascotPattern.Happy:
				this.animateSetVisibility(this.mascotDefault.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotHappy.gameObject, true, transitionTime);
				this.animateSetVisibility(this.mascotSad.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotPoint.gameObject, false, transitionTime);
				break;
			case MascotPattern.Sad:
				this.animateSetVisibility(this.mascotDefault.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotHappy.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotSad.gameObject, true, transitionTime);
				this.animateSetVisibility(this.mascotPoint.gameObject, false, transitionTime);
				break;
			case MascotPattern.Point:
				this.animateSetVisibility(this.mascotDefault.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotHappy.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotSad.gameObject, false, transitionTime);
				this.animateSetVisibility(this.mascotPoint.gameObject, true, transitionTime);
				break;
		}
	}
	
	public void toggleBackground(bool isVisible)
	{
		this.background.gameObject.SetActive(isVisible);
	}
	
	public void setSpeechText(string text)
	{
		this.speechLabel.text = text;
	}
	
	public void hideAllMascot()
	{
		this.mascotDefault.alpha = 0;
		this.mascotHappy.alpha = 0;
		this.mascotSad.alpha = 0;
		this.mascotPoint.alpha = 0;
	}

	/// <summary>
	/// Tweens the alpha of every UISprite and UILabel on obj and its active children from their
	/// current value to 1 or 0 over animationTime.
	/// </summary>
	private void animateSetVisibility(GameObject obj, bool isVisible, float animationTime = 1.0f)
	{
		var alpha = 0f;
		if(isVisible)
		{
			alpha = 1f;
		}
		
		var sprites = obj.GetComponentsInChildren<UISprite>();
		for(int i=0; i<sprites.Length; i++)
		{
			HOTween.To(sprites[i], animationTime, new TweenParms().Prop("alpha", alpha));
		}
		
		var labels = obj.GetComponentsInChildren<UILabel>();
		for(int i=0; i<labels.Length; i++)
		{
			HOTween.To(labels[i], animationTime, new TweenParms().Prop("alpha", alpha));
		}
	}

	private void setTutorialArrow(Vector3 pos, bool playSequence = true)
	{
		pos.z = 0f;
		var posTo = pos;
		// The finger moves between a point 20 units below pos and pos itself, with 0.15 second
		// timings passed to the helper.
		var posFrom = posTo - new Vector3(0, 20, 0);
		
		// Killing the old sequence first keeps two tweens from driving the finger at once.
		if(this.tutorialArrowSequence != null)
		{
			this.tutorialArrowSequence.Kill();
		}
		
		this.tutorialArrowSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(this.fingerObj.gameObject, posFrom, posTo, 0.15f, 0.15f);
		if(playSequence)
		{
			this.tutorialArrowSequence.Play();
		}
	}

	private void OnClick()
	{
		// A false result means the steps are used up. The controller then fades itself out,
		// including every sprite and label under it, and removes itself.
		if(this.doNextStep() == false)
		{
			this.animateSetVisibility(this.gameObject, false, 0.5f);

			StartCoroutine(this.destroySelfCoroutine());
		}
	}

	private IEnumerator destroySelfCoroutine()
	{
		// Matches the 0.5 second fade, so the object is destroyed only once it has become
		// invisible.
		yield return new WaitForSeconds(0.5f);

		Destroy(this.gameObject);
	}
}

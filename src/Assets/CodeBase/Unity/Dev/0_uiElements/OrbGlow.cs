/*
 * Each frame slides this GameObject between neutralPos and activePos: toward activePos while the
 * slider value is above 0.01, and back otherwise, at speeds set by the two timer lengths.
 */
using UnityEngine;

public class OrbGlow : MonoBehaviour
{
	public UISprite glowObj;
	public UISlider orbSlider;
	public Vector3 neutralPos;
	public Vector3 activePos;
	
	public float maxAnimationTimerGoToActive = 0.5f;
	public float maxAnimationTimerGoToNeutral = 0.5f;
	/// <summary>
	/// Progress runs from 0 at neutralPos to 1 at activePos and is clamped to that range. It
	/// carries over between frames, so a reversal starts from the current spot.
	/// </summary>
	private float currAnimationTimer;

	private bool isFadeOutQueued;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{	
		updateGlow(Time.deltaTime);
	}
	
	private void updateGlow(float tDelta)
	{
		if(orbSlider == null)
			return;
		
		if(orbSlider.sliderValue > 0.01f)
		{
			// Dividing by the duration makes a full move take that many seconds: with 0.5 s and a
			// 0.02 s frame, progress rises by 0.04.
			currAnimationTimer += tDelta/maxAnimationTimerGoToActive;			

			currAnimationTimer = (currAnimationTimer > 1f) ? 1f : currAnimationTimer;
			gameObject.transform.localPosition = Vector3.Lerp(neutralPos, activePos,currAnimationTimer);
		}
		else
		{
			currAnimationTimer -= tDelta/maxAnimationTimerGoToNeutral;
			currAnimationTimer = (currAnimationTimer < 0f) ? 0f : currAnimationTimer;
			
			gameObject.transform.localPosition = Vector3.Lerp(neutralPos, activePos,currAnimationTimer);
		}		
	}	
}

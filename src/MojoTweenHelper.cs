using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

/// <summary>
/// Builders of HOTween sequences used across the game. Each sequence is returned paused: the caller Play()s it.
/// The callback runs with its parameters when the sequence completes.
/// </summary>
public static class MojoTweenHelper
{
	// Scale the object through each of the uniform scales in turn, each in its time
	public static Sequence createSequenceBounce(GameObject obj, float[] scales, float[] timesInSeconds, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(1, callback, callbackParams);
		appendScales(seq, obj, scales, timesInSeconds, EaseType.EaseOutQuad);
		return seq;
	}

	// The bounce, after a delay, again and again
	public static Sequence createSequenceBounceLoop(GameObject obj, float[] scales, float[] timesInSeconds, float delay, EaseType ease, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(-1, callback, callbackParams);
		if (delay > 0f)
		{
			seq.AppendInterval(delay);
		}
		appendScales(seq, obj, scales, timesInSeconds, ease);
		return seq;
	}

	// Tween the color of the object's widget (or of the first widget in its children)
	public static Sequence createSequenceColorToUI(GameObject obj, Color colorTo, float timeInSeconds, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(1, callback, callbackParams);
		
		UIWidget uiwidget = obj.GetComponentInChildren<UIWidget>();
		TweenParms colorParms = new TweenParms();
		colorParms.Prop("color", colorTo);
		colorParms.Ease(EaseType.Linear);
		Tweener colorTween = HOTween.To(uiwidget, timeInSeconds, colorParms);
		colorTween.Pause();
		seq.Insert(0f, colorTween);
		
		return seq;
	}

	// Move the object from pointA to pointB and back, again and again
	public static Sequence createSequenceEbbingTwoPoints(GameObject obj, Vector3 pointA, Vector3 pointB, float timeAToB, float timeBToA, float delay = 0f, TweenDelegate.TweenCallback callback = null)
	{
		Sequence seq;
		if (callback != null) seq = new Sequence(new SequenceParms().AutoKill(true).Loops(-1, LoopType.Restart).OnComplete(callback));
		else seq = new Sequence(new SequenceParms().AutoKill(true).Loops(-1, LoopType.Restart));

		obj.transform.localPosition = pointA;

		if (delay > 0f)
		{
			seq.AppendInterval(delay);
		}
		appendMove(seq, obj, pointB, timeAToB);
		appendMove(seq, obj, pointA, timeBToA);
		return seq;
	}

	// Shake the object around its position jitterFactor times (left and right by jitterMagnitude), then put it back
	public static Sequence createSequenceJitter(GameObject obj, float jitterMagnitude, int jitterFactor, TweenDelegate.TweenCallbackWParms onCompleteCallback = null, object[] onCompleteParams = null)
	{
		Sequence seq = newSequence(1, onCompleteCallback, onCompleteParams);

		Vector3 origin = obj.transform.localPosition;
		float stepTime = 0.02f;
		for (int i = 0; i < jitterFactor; i++)
		{
			float side = (i % 2 == 0) ? 1f : -1f;
			Vector3 offset = new Vector3(side * jitterMagnitude, 0f, 0f);
			if (i == jitterFactor - 1)
			{
				offset = Vector3.zero;
			}
			appendMove(seq, obj, origin + offset, stepTime);
		}
		return seq;
	}

	// Tween the sprite's color through each of the colors in turn, the whole loops times
	public static Sequence createSequencePulsate(tk2dSprite sprite, Color[] colors, float[] timesInSeconds, int loops, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(loops, callback, callbackParams);
		for (int i = 0; i < colors.Length; i++)
		{
			TweenParms colorParms = new TweenParms();
			colorParms.Prop("color", colors[i]);
			colorParms.Ease(EaseType.Linear);
			Tweener colorTween = HOTween.To(sprite, timesInSeconds[i], colorParms);
			colorTween.Pause();
			seq.Append(colorTween);
		}
		return seq;
	}

	// Scale the object and tween its widget's color at the same time
	public static Sequence createSequenceScaleAndColorUI(GameObject obj, float timeInSeconds, Vector3 scaleTo, Color colorTo, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(1, callback, callbackParams);
		insertScaleAndColor(seq, obj, timeInSeconds, scaleTo, colorTo);
		return seq;
	}

	// Scale, move and tween the widget's color of the object at the same time
	public static Sequence createSequenceScaleAndColorAndMoveUI(GameObject obj, float timeInSeconds, Vector3 positionTo, Vector3 scaleTo, Color colorTo, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq = newSequence(1, callback, callbackParams);
		insertScaleAndColor(seq, obj, timeInSeconds, scaleTo, colorTo);

		TweenParms moveParms = new TweenParms();
		moveParms.Prop("localPosition", positionTo);
		moveParms.Ease(EaseType.EaseOutExpo);
		Tweener moveTween = HOTween.To(obj.transform, timeInSeconds, moveParms);
		moveTween.Pause();
		seq.Insert(0f, moveTween);
		
		return seq;
	}

	private static Sequence newSequence(int loops, TweenDelegate.TweenCallbackWParms callback, object[] callbackParams)
	{
		SequenceParms parms = new SequenceParms().AutoKill(true);
		if (loops != 1) parms.Loops(loops, LoopType.Restart);
		if (callback != null) parms.OnComplete(callback, callbackParams);
		return new Sequence(parms);
	}

	private static void appendScales(Sequence seq, GameObject obj, float[] scales, float[] timesInSeconds, EaseType ease)
	{
		for (int i = 0; i < scales.Length; i++)
		{
			TweenParms scaleParms = new TweenParms();
			scaleParms.Prop("localScale", new Vector3(scales[i], scales[i], scales[i]));
			scaleParms.Ease(ease);
			Tweener scaleTween = HOTween.To(obj.transform, timesInSeconds[i], scaleParms);
			scaleTween.Pause();
			seq.Append(scaleTween);
		}
	}

	private static void appendMove(Sequence seq, GameObject obj, Vector3 positionTo, float timeInSeconds)
	{
		TweenParms moveParms = new TweenParms();
		moveParms.Prop("localPosition", positionTo);
		moveParms.Ease(EaseType.Linear);
		Tweener moveTween = HOTween.To(obj.transform, timeInSeconds, moveParms);
		moveTween.Pause();
		seq.Append(moveTween);
	}

	// As GameOverAnimation.createSequenceScaleAndColorUI
	private static void insertScaleAndColor(Sequence seq, GameObject obj, float timeInSeconds, Vector3 scaleTo, Color colorTo)
	{
		UIWidget uiwidget = obj.GetComponentInChildren<UIWidget>();
		TweenParms colorParms = new TweenParms();
		colorParms.Prop("color", colorTo);
		colorParms.Ease(EaseType.EaseOutExpo);
		Tweener colorTween = HOTween.To(uiwidget, timeInSeconds, colorParms);
		colorTween.Pause();
		seq.Insert(0f, colorTween);
		
		TweenParms scaleParms = new TweenParms();
		scaleParms.Prop("localScale", scaleTo);
		scaleParms.Ease(EaseType.EaseOutExpo);
		Tweener scaleTween = HOTween.To(obj.transform, timeInSeconds, scaleParms);
		scaleTween.Pause();
		seq.Insert(0f, scaleTween);
	}
}

/*
 * Sets up a game-over overlay whose label and background start fully transparent. play then fades
 * the label to opaque white while scaling it up over five seconds, and darkens the background to
 * partly transparent black over two seconds.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GameOverAnimation : MonoBehaviour
{
	public UILabel label;
	public UISprite background;
	
	// Use this for initialization
	void Start ()
	{
		label.color = new Color(1.0f,1.0f,1.0f,0f);
		label.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		background.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void play()
	{
		Vector3 scale = label.transform.localScale;

		// The target is relative to the current scale: a label at 1 x 1 grows to 1.8 x 1.8, with z
		// left as it was.
		scale = Vector3.Scale(scale, new Vector3(1.8f, 1.8f, 1f));
		
		(createSequenceScaleAndColorUI(label.gameObject,5f, scale, new Color(1.0f,1.0f,1.0f,1f))).Play();
		
		(MojoTweenHelper.createSequenceColorToUI(background.gameObject,
		                                                          new Color(0f,0f,0f,0.58f), 2f)).Play();	
	}
	
	/// <summary>
	/// Builds an auto-killed HOTween sequence with a color tween on the object's UIWidget and a
	/// localScale tween on its transform. Both are inserted at time 0, so they run together with
	/// exponential ease-out. The callback, if given, runs on completion, and the caller must call
	/// Play.
	/// </summary>
	public Sequence createSequenceScaleAndColorUI(GameObject obj, float timeInSeconds, Vector3 scaleTo, Color colorTo, TweenDelegate.TweenCallbackWParms callback = null, params object[] callbackParams)
	{
		Sequence seq;
		if (callback != null) seq = new Sequence(new SequenceParms().AutoKill(true).OnComplete(callback, callbackParams));
		else seq = new Sequence(new SequenceParms().AutoKill(true));
		
		
		UIWidget uiwidget = obj.GetComponent<UIWidget>();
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
		
		return seq;
	}	
}

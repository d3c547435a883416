/*
 * Drives a mascot speech panel: it shows or hides the background, sets the speech text, and fades
 * mascot sprites. Fading tweens the alpha of every UISprite under a given object with HOTween. All
 * four mascot poses are made transparent on Start.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MascotSpeechController : MonoBehaviour {

	public UISprite background;
	public UISprite mascotDefault;
	public UISprite mascotHappy;
	public UISprite mascotSad;
	public UISprite mascotPoint;
	public UILabel speechLabel;

    // Use this for initialization
	void Start () {
		hideAllMascot();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setMascotImage(MascotPattern pattern){
	}
	
	public void toggleBackground(bool isVisible){
		background.gameObject.SetActive(isVisible);
	}
	
	public void setSpeechText(string text){
		speechLabel.text = text;
	}
	
	public void hideAllMascot(){
		animateSetVisibility(mascotDefault.gameObject,false,0f);
		animateSetVisibility(mascotHappy.gameObject,false,0f);
		animateSetVisibility(mascotSad.gameObject,false,0f);
		animateSetVisibility(mascotPoint.gameObject,false,0f);
	}

	/// <summary>
	/// The objects stay active and only alpha moves, to 1 or 0 over animationTime seconds.
	/// hideAllMascot passes 0, so the sprites go transparent without a visible fade.
	/// </summary>
	public void animateSetVisibility(GameObject obj, bool isVisible, float animationTime = 1f){
		float destValue = 0;
		if(isVisible){
			destValue = 1;
		}
		UISprite[] sprites = obj.GetComponentsInChildren<UISprite>();
		for(int i=0;i<sprites.Length;i++){
			HOTween.To(sprites[i],animationTime,
				new TweenParms().Prop("alpha",destValue));		
		}
	}
}

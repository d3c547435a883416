/*
 * Darkening overlay for the tutorial board, built from tile cover nodes indexed by grid ID, filler
 * pieces and a separate timer cover. TutorialManager covers everything with setVisibilityAll, then
 * exposes single tiles with setVisibility, and fades all alpha with animateSetVisibilityAll at the
 * end.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The "mask" seen during the tutorial that darkens everything that is not the focused tile
/// </summary>
public class TutorialMask : MonoBehaviour {
    public GameObject timerMask;
    public GameObject[] filler = new GameObject[4];
    public GameObject[] maskNode = new GameObject[16];

    void Start () {
		// do nothing
	}

	void Update () {
		// do nothing
	}

    /// <summary>
    /// Also toggles this object itself; timerMask is left as it is.
    /// </summary>
    public void setVisibilityAll(bool isVisible) {
        gameObject.SetActive(isVisible);
        for (int i = 0; i < maskNode.Length; i++) {
            maskNode[i].SetActive(isVisible);
        }
        for (int i = 0; i < filler.Length; i++) {
            filler[i].SetActive(isVisible);
        }
    }

    /// <summary>
    /// Fades alpha only; the nodes stay active, and timerMask is not faded.
    /// </summary>
    public void animateSetVisibilityAll(bool isVisible, float animationTime = 1.0f) {
        float targetAlpha = 0.0f;
        if (isVisible) {
            targetAlpha = 1.0f;
        }
        for (int i = 0; i < filler.Length; i++) {
            UISprite sprite = filler[i].GetComponent<UISprite>();            
            HOTween.To(sprite, animationTime, new TweenParms().Prop("alpha", targetAlpha));
        }
        for (int i = 0; i < maskNode.Length; i++) {
            UISprite sprite = maskNode[i].GetComponent<UISprite>();            
            HOTween.To(sprite, animationTime, new TweenParms().Prop("alpha", targetAlpha));
        }       
    }

    /// <summary>
    /// gridID indexes maskNode directly, so valid IDs run from 0 to 15 for the default 16-entry
    /// array.
    /// </summary>
    public void setVisibility(int gridID, bool isVisible) {
        maskNode[gridID].SetActive(isVisible);
    }

    public void setTimerVisibility(bool isVisible) {
        timerMask.SetActive(isVisible);
    }
}

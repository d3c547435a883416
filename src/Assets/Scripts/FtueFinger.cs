/*
 * Animates a tutorial pointer around its own starting local position. On Start it builds a tween
 * sequence between a point 20 units away, on the side chosen by orientation, and that position,
 * then plays it. Only one sequence is kept, and a new one or a reset kills the old one.
 */
using UnityEngine;

public class FtueFinger : MonoBehaviour {
	public enum Orientation {
		LEFT,
		RIGHT,
		UP,
		DOWN
	}
	public Orientation orientation = Orientation.UP;
	
	private Holoville.HOTween.Sequence tutorialFingerSequence;
	
	// Use this for initialization
	void Start () {
		animateTutorialArrow(this.gameObject.transform.localPosition, this.orientation);
	}
	
	// Update is called once per frame
	void Update () {
	  
	}
	
	private void resetTutorialFinger(){
		if(tutorialFingerSequence != null){
			tutorialFingerSequence.Kill();
		}
		tutorialFingerSequence = null;
			
		// After its tween is stopped, the object is parked at x = -1000 so it no longer sits at
		// its pointed position.
		this.gameObject.transform.localPosition = new Vector3(-1000f, 0.0f, 0.0f);
	}
	/// <summary>
	/// The start point is offset 20 units from the target. UP at (100, 50) starts at (100, 30), and
	/// DOWN starts 20 above. LEFT starts 20 to the left and RIGHT 20 to the right. UP and any
	/// unlisted value take the default branch. z is forced to 0 first.
	/// </summary>
	private void animateTutorialArrow(Vector3 pos, Orientation orientation = Orientation.UP, bool playSequence = true){
		
		pos.z = 0.0f;
		Vector3 finalPos = pos; 
		Vector3 initialPos = pos; 
		switch(orientation){
			case Orientation.LEFT:
				initialPos = finalPos - new Vector3(20.0f, 0.0f, 0.0f);
			break;						 
			case Orientation.RIGHT:		 
				initialPos = finalPos + new Vector3(20.0f, 0.0f, 0.0f);
			break;						 
			case Orientation.DOWN:		 
				initialPos = finalPos + new Vector3(0.0f, 20.0f, 0.0f);
			break;
			default:
				initialPos = finalPos - new Vector3(0.0f, 20.0f, 0.0f);
			break;
		}


		// Killing the earlier sequence keeps two tweens from driving the same transform at once.
		if(tutorialFingerSequence != null){
			tutorialFingerSequence.Kill();
		}
		tutorialFingerSequence = MojoTweenHelper.createSequenceEbbingTwoPoints(this.gameObject, initialPos, finalPos, 0.3f, 0.3f, 0.0f, null);
		if(playSequence) tutorialFingerSequence.Play();
	}
}

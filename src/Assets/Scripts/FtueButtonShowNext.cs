/*
 * Advances the linked FtueStepList once, on the first click only; later clicks are ignored.
 */
using UnityEngine;

public class FtueButtonShowNext : MonoBehaviour {
	
	public FtueStepList ftueStepList;
	
	private bool isClicked;
	
	void Start () {
		
	}
	
	void Update () {}
	
	void OnClick(){
		if(!isClicked) ftueStepList.goNextStep();
		isClicked = true;
	}
}

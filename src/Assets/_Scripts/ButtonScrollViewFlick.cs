/*
 * Pages a scroll view forward or back by dragging it 70% of a page width, then letting the
 * centring component snap to the nearest page.
 */
using UnityEngine;

public class ButtonScrollViewFlick : MonoBehaviour {
	public UIScrollView dragPanel;
	public bool isForward;
	public float widthPerPage;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void OnClick() {
		
		Vector3 moveVector;
		
		// Forward moves the content left. With widthPerPage 600 the shift is -420 on x, which is
		// past the half-page point, so Recenter lands on the next page.
		if(isForward){
			moveVector = new Vector3(widthPerPage*-0.7f,0f,0f);
		}else{
			moveVector = new Vector3(widthPerPage*0.7f,0f,0f);			
		}
		
		dragPanel.MoveRelative(moveVector);
		// Needs a UICenterOnChild on the scroll view's object or one of its children.
		UICenterOnChild centerObject = dragPanel.gameObject.GetComponentInChildren<UICenterOnChild>();
		centerObject.Recenter();
	}
}

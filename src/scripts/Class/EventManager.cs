using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {
	
	//IMPORTANT
	/*This is a touch-based event manager and event handler. Multi-touch on the same
	 *screen portion will not affect each other (due to the layering)
	 */
	
	//UNDERSTANDING THE DEFINITION of the object to be touched/clicked
	/*
	 *All objects touched/clicked must have executable functions such as MtOnPress (
	 *executed when it is pressed) or MtOnRelease with a passed
	*True boolean value, or MtOnDrag (executed when dragged) etc.
	The function MtOnDrag's value should be the delta position of the 
	*last frame's touch-position. e.g:
	MtOnDrag(Vector2 deltaPos){
		Debug.Log(deltaPos);
		transform.Translate(deltaPos.x, deltaPos.y, 0);
	}
	 */
	
	/// SYSTEM-DEFINED EVENT HANDLER NAME LIST:
	///public void MtOnTouch(Touch value); (Perpetual)
	///public void MtOnClick(); (Once)
	///public void MtOnPress(); (Once)
	///public void MtOnRelease(bool released); (Once)
	///public void MtOnDrag(Vector2 deltaPos); (Perpetual)
	///public void MtOnDragOut(Vector2 deltaPos); (Perpetual)
	///public void MtOnCancel(); (Once)
	
	///IMPORTANT: Make sure your touchable layer(s) are the ONLY layer(s) affected by
	///the EventCamera's culling system.
	
	//ALL THIS CLASS' VARIABLES CAN BE DEFINED IN THE INSPECTOR!
	//TIP: The EventManager should be attached on an EventCamera
	public bool isMultiTouch = false;
	public LayerMask layerMask;
	public Camera eventCamera;

	
	/// <summary>
	/// Maps a finger id (the mouse uses key 0) to the object under it at press. Later phases
	/// compare against it to choose drag or drag-out, and click or release-outside.
	/// </summary>
	private Dictionary<int, GameObject> handledObjs = new Dictionary<int, GameObject>();
	
	void Start() {
		//We will default to the main camera if statement not handled in the inspector
		eventCamera = (eventCamera == null) ? Camera.main : eventCamera;
	}
	
	GameObject getGameObjectFromInputPosition(Vector2 pos) {
		Ray ray = eventCamera.ScreenPointToRay(pos);
		RaycastHit rayHit;
		
		// Only colliders on layerMask are hit, at any distance, using 3D physics.
		if (Physics.Raycast(ray, out rayHit, float.PositiveInfinity, layerMask.value)) {
			return rayHit.transform.gameObject;
		}
		
		return null;
	}
	
	GameObject getGameObjectFromInputPosition(Touch touch) {
		return getGameObjectFromInputPosition(touch.position);
	}
	
	void setHandledObj(int key, GameObject data) {
		if (handledObjs.ContainsKey(key)) {
			handledObjs[key] = data;
		}
		else {
			handledObjs.Add(key, data);
		}
	}
	
	GameObject getHandledObj(int key) {
		if (handledObjs.ContainsKey(key)) {
			return handledObjs[key];
		}
		return null;
	}
	
	/// <summary>
	/// DontRequireReceiver lets objects without the handler method ignore the message instead of
	/// logging an error.
	/// </summary>
	void SafeSendMessage(GameObject obj, string methodName, object methodValue, SendMessageOptions msgOptions = SendMessageOptions.DontRequireReceiver) {
		if (obj != null) {
			obj.SendMessage(methodName, methodValue, msgOptions);
		}
	}
	
	void SafeSendMessage(GameObject obj, string methodName, SendMessageOptions msgOptions = SendMessageOptions.DontRequireReceiver) {
		if (obj != null) {
			obj.SendMessage(methodName, msgOptions);
		}
	}
	
	void resolveTouch(Touch touch) {
		GameObject touchedObj = getGameObjectFromInputPosition(touch);
		// Sent in every phase, including Stationary, to whatever is under the finger now, which
		// may differ from the pressed object.
		SafeSendMessage(touchedObj, "MtOnTouch", touch);
		
		switch (touch.phase) {
			case (TouchPhase.Began):
				setHandledObj(touch.fingerId, touchedObj);
				SafeSendMessage(touchedObj, "MtOnPress");
				break;
			case (TouchPhase.Moved):
				// Pressing on empty space stores null. Moving over empty space then matches, and
				// messaging null does nothing.
				if (getHandledObj(touch.fingerId) == touchedObj) {
					SafeSendMessage(touchedObj, "MtOnDrag", touch.deltaPosition);
				}
				else {
					SafeSendMessage(getHandledObj(touch.fingerId), "MtOnDragOut", touch.deltaPosition);
				}
				break;
			case(TouchPhase.Ended):
				// A click needs the release over the same object that was pressed. Otherwise the
				// pressed object gets MtOnRelease(false) and no click.
				if (getHandledObj(touch.fingerId) == touchedObj) {
					SafeSendMessage(touchedObj, "MtOnRelease", true);
					SafeSendMessage(touchedObj, "MtOnClick");
				}
				else {
					SafeSendMessage(getHandledObj(touch.fingerId), "MtOnRelease", false);
				}
				// Cleared so a later touch reusing this finger id starts without an old target.
				setHandledObj(touch.fingerId, null);
				break;
			case(TouchPhase.Canceled):
				SafeSendMessage(getHandledObj(touch.fingerId), "MtOnCancel");
				setHandledObj(touch.fingerId, null);
				break;
			default:
				return;
		}
	}
	
	void resolveClick() {
		GameObject clickedObj = getGameObjectFromInputPosition(Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0)) {
			setHandledObj(0, clickedObj);
			SafeSendMessage(clickedObj, "MtOnPress");
			return;
		}
		
		if (Input.GetMouseButton(0)) {
			if (getHandledObj(0) == clickedObj) {
				SafeSendMessage(clickedObj, "MtOnDrag");
			}
			else {
				SafeSendMessage(getHandledObj(0), "MtOnDragOut");
			}
			return;
		}
		
		if (Input.GetMouseButtonUp(0)) {
			GameObject setObj = getHandledObj(0);
			if (setObj == clickedObj) {
				SafeSendMessage(clickedObj, "MtOnRelease", true);
				SafeSendMessage(clickedObj, "MtOnClick");
			}
			else {
				SafeSendMessage(setObj, "MtOnRelease", false);
			}
			setHandledObj(0, null);
			return;
		}
	}
	
	
	void Update () {

		// With multi-touch off, only the first touch is processed and other fingers are ignored.
		if (isMultiTouch) {
			for (int i=0; i<Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				resolveTouch(touch);
			}
		}
		else if (Input.touchCount > 0){
			resolveTouch(Input.GetTouch(0));
		}
	}
}

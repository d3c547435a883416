/*
 * Component whose OnClick does nothing, so clicks reaching it have no effect here.
 */
using UnityEngine;

public class DialogDimmer : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
		
	}
	
	void OnClick () {
	}
	
}

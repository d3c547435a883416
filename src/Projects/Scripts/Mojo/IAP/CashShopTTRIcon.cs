using UnityEngine;
using Holoville.HOTween;

public class CashShopTTRIcon : MonoBehaviour {

	public GameObject icon;

	// Use this for initialization
	void Start () {
		// The sequence is built and played once, in Start, so it begins when the object first
		// becomes active.
		MojoTweenHelper.createSequenceBounceLoop(icon, new float[] { 1.2f, 1.0f }, new float[] { 0.6f, 0.6f }, 0.0f, EaseType.Linear, null).Play();
	}

	// Update is called once per frame
	void Update () {
	
	}
}

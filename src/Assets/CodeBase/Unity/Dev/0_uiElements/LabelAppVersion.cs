/*
 * Writes a fixed version string into a UILabel, using this GameObject's own UILabel when none is
 * assigned.
 */
using UnityEngine;

public class LabelAppVersion : MonoBehaviour
{
	public UILabel label;
    
	// Use this for initialization
	void Start ()
	{
		if(label == null)
		{
			label = gameObject.GetComponent<UILabel>();
		}
		if(label != null)
		{
			label.text = "Version 1.0";
        }
    }
}

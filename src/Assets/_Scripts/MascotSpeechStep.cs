/*
 * Plain data pairing a mascot pattern with the text it speaks.
 */
using UnityEngine;

public class MascotSpeechStep {
	public MascotPattern pattern;
	public string textString;
}

// Stands in for NGUI 3's UISlider, UIPanel, UIInput, UIButton and TweenScale: they hold their values; nothing is drawn.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;
	float mAlpha = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }

	// The old name of value.
	public float sliderValue { get { return value; } set { this.value = value; } }

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

// Clicks reach the game's own scripts through SendMessage("OnClick").
public class UIButton : MonoBehaviour { }

public class TweenScale : MonoBehaviour { }

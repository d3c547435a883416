// Stands in for NGUI 3's widgets (UIWidget, UILabel, UISprite, UITexture, UIAtlas): they hold their values; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;
	public int width = 100;
	public int height = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }

	// The widget's size in its own space (the pivot is the centre).
	public Vector2 localSize { get { return new Vector2(width, height); } }

	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	string mText = "";
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;

	// Sizes the widget to its sprite in the real library; there is no art here.
	public void MakePixelPerfect() { }
}

public class UITexture : UIWidget
{
	Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UIAtlas : MonoBehaviour { }

// Stands in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite): a sprite holds its colour and its bounds; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	Color _color = Color.white;

	// The sprite's box in its local space: the real one comes from the sprite's mesh, and with nothing drawn it is empty.
	Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);

	public Color color { get { return _color; } set { _color = value; } }

	public Bounds GetBounds() { return bounds; }
}

public class tk2dSprite : tk2dBaseSprite { }

// Stands in for NGUI 3's layout helpers (UIGrid, UITable, UIScrollView, UICenterOnChild, NGUIMath): they place the
// children's transforms as the real ones do, with no clipping, springs or drawing.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow = false;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Places the active children in order, one cell each, rows going down.
	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in NGUIMath.ActiveChildren(transform))
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;

	// Places the active children in order by the size of their widgets: a row of `columns` (0 = one row),
	// each column as wide as its widest child and each row as tall as its tallest, `padding` around each child.
	public void Reposition()
	{
		List<Transform> children = NGUIMath.ActiveChildren(transform);
		int cols = columns > 0 ? columns : System.Math.Max(children.Count, 1);
		int rows = (children.Count + cols - 1) / cols;
		Bounds[] bounds = new Bounds[children.Count];
		float[] colWidth = new float[cols];
		float[] rowHeight = new float[rows];
		for (int i = 0; i < children.Count; i++)
		{
			bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i]);
			Vector3 size = Vector3.Scale(bounds[i].size, children[i].localScale);
			colWidth[i % cols] = Mathf.Max(colWidth[i % cols], size.x);
			rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], size.y);
		}
		float xOffset = 0f;
		float yOffset = 0f;
		for (int i = 0; i < children.Count; i++)
		{
			Transform t = children[i];
			Vector3 scale = t.localScale;
			Vector3 extents = Vector3.Scale(bounds[i].extents, scale);
			Vector3 center = Vector3.Scale(bounds[i].center, scale);
			Vector3 pos = t.localPosition;
			pos.x = xOffset + padding.x + extents.x - center.x;
			pos.y = -yOffset - padding.y - extents.y - center.y;
			t.localPosition = pos;
			xOffset += colWidth[i % cols] + padding.x * 2f;
			if ((i + 1) % cols == 0)
			{
				xOffset = 0f;
				yOffset += rowHeight[i / cols] + padding.y * 2f;
			}
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	// How far the content has been moved; the real panel moves its clip region back by as much, so the
	// visible centre stays where it was.
	Vector3 moved = Vector3.zero;

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		moved += relative;
	}

	// Back to the start: the content as it was before any move.
	public void ResetPosition()
	{
		MoveRelative(-moved);
	}

	// The centre of the visible area, in world space.
	internal Vector3 visibleCenter { get { return transform.TransformPoint(-moved); } }
}

public class UICenterOnChild : MonoBehaviour
{
	// Moves the scroll view above so that the active child nearest the visible centre sits on it.
	public void Recenter()
	{
		UIScrollView view = null;
		for (Transform p = transform; p != null && view == null; p = p.parent) view = p.GetComponent<UIScrollView>();
		if (view == null) return;
		Vector3 center = view.visibleCenter;
		Transform closest = null;
		float min = float.MaxValue;
		foreach (Transform t in NGUIMath.ActiveChildren(transform))
		{
			float d = Vector3.Distance(t.position, center);
			if (d < min)
			{
				min = d;
				closest = t;
			}
		}
		if (closest == null) return;
		Vector3 offset = view.transform.InverseTransformPoint(closest.position) - view.transform.InverseTransformPoint(center);
		offset.z = 0f;
		view.MoveRelative(-offset);
	}
}

public static class NGUIMath
{
	// The box around every active widget under `trans` (itself included), in trans's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		bool found = false;
		Vector3 vMin = Vector3.zero;
		Vector3 vMax = Vector3.zero;
		foreach (UIWidget w in trans.GetComponentsInChildren<UIWidget>())
		{
			float hw = w.width * 0.5f;
			float hh = w.height * 0.5f;
			Vector3[] corners = { new Vector3(-hw, -hh, 0f), new Vector3(-hw, hh, 0f), new Vector3(hw, hh, 0f), new Vector3(hw, -hh, 0f) };
			foreach (Vector3 c in corners)
			{
				Vector3 v = trans.InverseTransformPoint(w.transform.TransformPoint(c));
				if (!found)
				{
					vMin = v;
					vMax = v;
					found = true;
				}
				vMin = new Vector3(Mathf.Min(vMin.x, v.x), Mathf.Min(vMin.y, v.y), Mathf.Min(vMin.z, v.z));
				vMax = new Vector3(Mathf.Max(vMax.x, v.x), Mathf.Max(vMax.y, v.y), Mathf.Max(vMax.z, v.z));
			}
		}
		if (!found) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((vMin + vMax) * 0.5f, vMax - vMin);
	}

	// The children that NGUI lays out: active ones, in hierarchy order.
	internal static List<Transform> ActiveChildren(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform t = parent.GetChild(i);
			if (t.gameObject.activeInHierarchy) list.Add(t);
		}
		return list;
	}
}

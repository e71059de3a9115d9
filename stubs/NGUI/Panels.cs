// Stand-in for NGUI: panels, root and camera, scroll views and scroll bars; they keep their settings and children, nothing is drawn;
// a finger's press and drag (through a UIDragScrollView) move a scroll view, and a UICenterOnChild centres its nearest child.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	public UIDrawCall.Clipping clipping;
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness;

	public override float alpha { get; set; } = 1f;
	public bool hasClipping { get { return clipping == UIDrawCall.Clipping.SoftClip || clipping == UIDrawCall.Clipping.TextureMask; } }

	/// <summary>Bottom-left, top-left, top-right and bottom-right of the clip region in world space.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			float x0 = clipOffset.x + baseClipRegion.x - baseClipRegion.z * 0.5f, y0 = clipOffset.y + baseClipRegion.y - baseClipRegion.w * 0.5f;
			float x1 = x0 + baseClipRegion.z, y1 = y0 + baseClipRegion.w;
			return new[] { transform.TransformPoint(new Vector3(x0, y0)), transform.TransformPoint(new Vector3(x0, y1)),
				transform.TransformPoint(new Vector3(x1, y1)), transform.TransformPoint(new Vector3(x1, y0)) };
		}
	}
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	/// <summary>Nothing is drawn, so the list stays empty.</summary>
	public static List<UIDrawCall> activeList = new List<UIDrawCall>();

	public int renderQueue;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }

	public Scaling scalingStyle;
	public int manualHeight;
}

public class UICamera : MonoBehaviour
{
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public EventType eventType = EventType.UI_3D;
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Movement movement;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public bool disableDragIfFits;
	public UIProgressBar verticalScrollBar;

	UIPanel mPanel;
	bool mPressed;
	Vector3 mLastPos;
	Vector3 mMomentum;

	public UIPanel panel { get { return mPanel; } }

	/// <summary>A scroll view needs a panel on its object, so one is added if missing.</summary>
	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
	}

	/// <summary>A finger down or up on the view. When it lifts, a UICenterOnChild at or below the
	/// view centres the child nearest the view's centre.</summary>
	public void Press(bool pressed)
	{
		if (!enabled || pressed == mPressed) return;
		mPressed = pressed;
		mLastPos = Input.mousePosition;
		if (pressed) mMomentum = Vector3.zero;
		else Recenter();
	}

	/// <summary>Moves the content as far as the pointer moved since the last press or drag, along
	/// the view's movement: screen pixels become the root's units (manualHeight to the screen's height).</summary>
	public void Drag()
	{
		if (!enabled || !mPressed) return;
		UIRoot root = GetComponentInParent<UIRoot>();
		Vector3 offset = (Input.mousePosition - mLastPos) * (root != null && root.manualHeight > 0 ? (float)root.manualHeight / Screen.height : 1f);
		mLastPos = Input.mousePosition;
		if (movement == Movement.Horizontal) offset.y = 0f;
		if (movement == Movement.Vertical) offset.x = 0f;
		if (offset == Vector3.zero) return;
		if (dragEffect != DragEffect.None) mMomentum = offset;
		MoveRelative(offset);
	}

	/// <summary>The content moves and the clip region stays where it is on screen.</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		mPanel.clipOffset -= (Vector2)relative;
	}

	/// <summary>The momentum a drag leaves is not played out: the spring to the centred child takes
	/// it over, and the UICenterOnChild centres once more, as NGUI's momentum step has it do.</summary>
	void LateUpdate()
	{
		if (mPressed || mMomentum == Vector3.zero) return;
		mMomentum = Vector3.zero;
		Recenter();
	}

	void Recenter()
	{
		UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
		if (center != null && center.enabled) center.Recenter();
	}

	/// <summary>Content is not measured, so the view stays where it is and only the bar goes back to the start.</summary>
	public void ResetPosition() { UpdateScrollbars(); }
	public void UpdateScrollbars() { if (verticalScrollBar != null) verticalScrollBar.value = 0f; }
	/// <summary>A wheel turned delta notches (below zero: towards the content's end). A notch moves the
	/// content a tenth of the visible height, up or down, no further than its widgets reach.</summary>
	public void Scroll(float delta)
	{
		if (!enabled || movement == Movement.Horizontal) return;
		float bottom = mPanel.baseClipRegion.y + mPanel.clipOffset.y - mPanel.baseClipRegion.w * 0.5f, top = bottom + mPanel.baseClipRegion.w;
		float low = bottom, high = top;
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			float y = widget.transform.position.y - transform.position.y;
			low = System.Math.Min(low, y + widget.drawingDimensions.y);
			high = System.Math.Max(high, y + widget.drawingDimensions.w);
		}
		MoveRelative(new Vector3(0f, Mathf.Clamp(-delta * mPanel.baseClipRegion.w / 10f, top - high, bottom - low), 0f));
	}
}

/// <summary>Hands a finger's press and drag on its object to the scroll view above it.</summary>
public class UIDragScrollView : MonoBehaviour
{
	void OnPress(bool pressed)
	{
		UIScrollView view = GetComponentInParent<UIScrollView>();
		if (view != null) view.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		UIScrollView view = GetComponentInParent<UIScrollView>();
		if (view != null) view.Drag();
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	/// <summary>Centres the active child nearest the scroll view's centre.</summary>
	public void Recenter()
	{
		UIScrollView view = GetComponentInParent<UIScrollView>();
		if (view == null) return;
		Vector3 center = Center(view);
		Transform nearest = null;
		foreach (Transform child in transform)
		{
			if (child.gameObject.activeInHierarchy && (nearest == null || (child.position - center).magnitude < (nearest.position - center).magnitude)) nearest = child;
		}
		if (nearest != null) CenterOn(nearest);
	}

	/// <summary>Moves the scroll view at once (the spring's end) so that the target stands at its
	/// centre along its movement, takes it as the centred child and tells onCenter.</summary>
	public void CenterOn(Transform target)
	{
		UIScrollView view = GetComponentInParent<UIScrollView>();
		if (view != null)
		{
			Vector3 offset = target.position - Center(view);
			if (view.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
			if (view.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
			view.MoveRelative(new Vector3(-offset.x, -offset.y, 0f));
		}
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}

	static Vector3 Center(UIScrollView view)
	{
		Vector3[] corners = view.panel.worldCorners;
		return (corners[0] + corners[2]) * 0.5f;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : UIProgressBar { }

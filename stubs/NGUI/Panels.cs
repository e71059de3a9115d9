// Stand-in for NGUI: panels, root and camera, scroll views and scroll bars; they keep their settings and children, nothing is drawn or dragged.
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

	public UIPanel panel { get { return mPanel; } }

	/// <summary>A scroll view needs a panel on its object, so one is added if missing.</summary>
	void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
	}

	/// <summary>Content is not measured, so the view stays where it is and only the bar goes back to the start.</summary>
	public void ResetPosition() { UpdateScrollbars(); }
	public void UpdateScrollbars() { if (verticalScrollBar != null) verticalScrollBar.value = 0f; }
	/// <summary>Wheel scrolling; there is no wheel here, so the view stays.</summary>
	public void Scroll(float delta) { }
}

public class UIDragScrollView : MonoBehaviour { }

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	public GameObject centeredObject { get; private set; }

	/// <summary>Takes the target as the centred child and tells onCenter at once.</summary>
	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onCenter != null) onCenter(centeredObject);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : UIProgressBar { }

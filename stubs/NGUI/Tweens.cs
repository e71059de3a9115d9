// Stand-in for NGUI: tweens and the typewriter effect; they run on the frame's delta time and fire onFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mWait;
	bool mStarted;
	Direction mDirection = Direction.Forward;

	/// <summary>
	/// Waits out the delay, then moves the factor by the frame's share of duration. Once stops at
	/// the end, disables itself and fires onFinished; Loop starts over; PingPong turns back.
	/// </summary>
	void Update()
	{
		if (!mStarted) { mStarted = true; mWait = delay; }
		if (mWait > 0f) { mWait -= Time.deltaTime; return; }
		mFactor += (int)mDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop && mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && mFactor > 1f) { mFactor = 2f - mFactor; mDirection = Direction.Reverse; }
		else if (style == Style.PingPong && mFactor < 0f) { mFactor = -mFactor; mDirection = Direction.Forward; }
		if (style == Style.Once && (mDirection == Direction.Forward ? mFactor >= 1f : mFactor <= 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		OnUpdate(mFactor);
	}

	/// <summary>Runs the tween again towards `to`.</summary>
	public void PlayForward()
	{
		mDirection = Direction.Forward;
		enabled = true;
	}

	/// <summary>Sets the tweened value for a factor from 0 (from) to 1 (to).</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float factor)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

/// <summary>
/// Reveals the label's text at charsPerSecond. The label keeps its whole text; when the time for
/// every character has passed, onFinished fires once.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public bool keepFullDimensions;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mTime;
	bool mDone;

	void Update()
	{
		if (mDone) return;
		UILabel label = GetComponent<UILabel>();
		string text = label != null ? NGUIText.StripSymbols(label.text) ?? "" : "";
		mTime += Time.deltaTime;
		if (charsPerSecond > 0 && mTime * charsPerSecond < text.Length) return;
		mDone = true;
		EventDelegate.Execute(onFinished);
	}
}

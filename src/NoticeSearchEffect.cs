/*
 * Plays a notice bar that slides into place, stays for a moment, slides back and then removes
 * itself. CreateBuilder keeps a small state machine in locals captured by the panel's Update
 * lambda. Open moves the bar from StartY to TargetY, Wait counts one second, and Close moves it
 * back. Destroy makes IsDestroy true, so the panel is removed and AfterDestroy runs the callback
 * given to Create. Text must be set before Create, because the label builder reads it while the
 * tree is built.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// お知らせ演出
/// </summary>
public class NoticeSearchEffect : ISearchEffect
{
	private enum ObjectName
	{
		Background,
		Icon,
		Message,
	}

	private enum Status
	{
		Open,
		Wait,
		Close,
		Destroy,
	}

	private const float WaitTime = 1f;
	private const float Speed = 80f;
	private const int Height = 50;

	private readonly float StartY = ScreenUtil.BodyAreaTop + 25f;
	/// <summary>
	/// StartY is 25 above BodyAreaTop and TargetY is 23 below it, so each slide covers 48 units; at
	/// Speed 80 per second that takes about 0.6 seconds.
	/// </summary>
	private readonly float TargetY = (ScreenUtil.BodyAreaTop) - 25f + 2f;

	private static int _ObjectDepth = 0;

	/// <summary>
	/// Each read returns the current value and then increments it, so every object built by any
	/// instance gets a new, higher depth; the counter is static and is never reset.
	/// </summary>
	private static int ObjectDepth
	{
		get
		{
			return _ObjectDepth++;
		}
	}

	public IVFSprite Icon { get; set; }
	public IVFMessage Text { get; set; }

	public bool IsMaskDestroy
	{
		get
		{
			return true;
		}
	}

	public NoticeSearchEffect()
	{
	}

	public void Create(Action callback)
	{
		CreateBuilder(callback).Create(null);
	}

	private IVFGameObjectBuilder CreateBuilder(Action callback)
	{
		Status status = Status.Open;
		float waitTime = 0f;
		VFPosition position = new VFPosition(0f, StartY, 0f);

		return new VFPanelBuilder()
		{
			NameAndDepth = PanelDepth.NoticeBar,
			Update = () =>
			{
				switch (status)
				{
					case Status.Open:
						// One step can overshoot: at a deltaTime of 0.5 the bar moves 40 units and
						// may pass TargetY. The next frame then snaps it to TargetY and enters
						// Wait.
						if (position.Y > TargetY)
						{
							position.Y -= Time.deltaTime * Speed;
						}
						else
						{
							position.Y = TargetY;
							status = Status.Wait;
						}
						break;
					case Status.Wait:
						// waitTime accumulates frame time, and Close begins on the first frame
						// after it reaches one second.
						if (waitTime < WaitTime)
						{
							waitTime += Time.deltaTime;
						}
						else
						{
							status = Status.Close;
						}
						break;
					case Status.Close:
						if (position.Y < StartY)
						{
							position.Y += Time.deltaTime * Speed;
						}
						else
						{
							position.Y = StartY;
							status = Status.Destroy;
						}
						break;
					default:
						break;
				}
			},
			IsDestroy = () => status == Status.Destroy,
			AfterDestroy = () =>
			{
				if (callback != null)
					callback();
			},
			Children =
			{
				CreateBackgroundBuilder(position),
			},
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder(VFPosition position)
	{
		return new VFGameObjectBuilder()
		{
			Name = ObjectName.Background.ToString(),
			Depth = ObjectDepth,
			Texture = NoticeTexture.NoticeBar,
			LocalPosition = position,
			Height = Height,
			Width = VFSettingManager.Config.BaseWidth,
			UpdatePosition = () => position,
			Children =
			{
				CreateMessageBuilder(),
			},
		};
	}

	private IVFGameObjectBuilder CreateIconBuilder()
	{
		return new VFGameObjectBuilder()
		{
			Name = ObjectName.Icon.ToString(),
			Depth = ObjectDepth,
			Sprite = Icon,
			LocalPosition = new VFPosition(VFPositionType.Left, null, 0f),
			Height = Height,
			Width = Height,
		};
	}

	private IVFGameObjectBuilder CreateMessageBuilder()
	{
		return new VFLabelBuilder()
		{
			Name = ObjectName.Message.ToString(),
			Depth = ObjectDepth,
			LocalPosition = new VFPosition(40f, 0f, 0f),
			Height = Height,
			Width = VFSettingManager.Config.BaseWidth - Height - 10,
			Message = Text,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			FontColor = Color.white,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 0,
		};
	}
}

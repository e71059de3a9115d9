/*
 * Builds the scrolling notice bar: a bar sprite at y 344 holding a scroll-view panel with one
 * single-line label per entry in NoticeBarDtoList, stacked 23 units apart downwards. The static
 * Timer and Status are shared by the panel's update and every label's update. Once more than 5
 * seconds of frame time have built up, the panel sets Status to Anime. While Status is Anime, each
 * label moves up 0.5 per frame. The panel counts scrollCount down from 23 by 0.5 and sets Status
 * back to Idle at 0, so each cycle moves the labels by about one row.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class MyPageNoticeBarHelper
{
	#region Variable -------------------------------------------------------------------------
	private const float WaitTime = 5;
	/// <summary>
	/// Static, so it is shared by every bar that is built; Create resets it, but Status is not
	/// reset.
	/// </summary>
	private static float Timer = 0;
	private const int NoticeBarHeight = 23;
	private enum AnimeStatus { Idle, AnimeStart, Anime }
	private static AnimeStatus Status = AnimeStatus.Idle;

	/// <summary>
	/// アニメーションのスクロール速度
	/// </summary>
	private static float ScrollSpeed = 0.5f;
	#endregion

	#region LogicMethod -------------------------------------------------------------------------
	/// <summary>
	/// Resetting Timer gives a new bar a full 5-second wait before its first scroll.
	/// </summary>
	public static IVFGameObjectBuilder Create(MyPageDto myPageDto)
	{
		Timer = 0;
		return new VFGameObjectBuilder
		{
			Name = "NoticeBar",
			LocalPosition = new VFPosition(0, 0, 0),
			Children =
			{
				CreateNoticeBarBuilder(myPageDto),
			},
		};
	}

	private static IVFGameObjectBuilder CreateNoticeBarBuilder(MyPageDto myPageDto)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = MyPageScene.ForegroundDepth.NoticeBackground,
			Sprite = MyPageAtlas.NoticeBar,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = (int)ScreenUtil.DisplayWidth,
			Height = NoticeBarHeight,
			LocalPosition = new VFPosition(0, 344, 0),
			Children =
			{
				CreateNoticeBarLabels(myPageDto),
			},
		};
	}

	/// <summary>
	/// スクロールビューの中にUILabelを配置したスクロールバーを出力
	/// スクロールは自動スクロール
	/// </summary>
	private static IVFPanelBuilder CreateNoticeBarLabels(MyPageDto myPageDto)
	{
		// スクロールビュー用のパネルを生成
		var panelBuilder = new VFScrollViewBuilder()
		{
			NameAndDepth = PanelDepth.NoticeBar,
			Height = NoticeBarHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			LocalPosition = new VFPosition(0, 0, 0),
		};

		// With an empty list no labels are added, but the panel's update still runs the timer.
		for (int i = 0, iMax = myPageDto.NoticeBarDtoList.Count; i < iMax; i++)
		{
			panelBuilder.Children.Add(CreateEachLabel(i, myPageDto));
		}

		// アニメーション用のカウント数値
		var scrollCount = 0f;
		panelBuilder.Update += () =>
		{
			Timer += Time.deltaTime;
			if (Timer > WaitTime)
			{
				Timer = 0;
				// The count starts at one bar height, so it takes 46 frames at 0.5 each to reach
				// 0.
				scrollCount = NoticeBarHeight;
				Status = AnimeStatus.Anime;
			}
			else if (Status == AnimeStatus.Anime)
			{
				scrollCount -= ScrollSpeed;
				if (scrollCount <= 0)
				{
					Status = AnimeStatus.Idle;
				}
			}
		};

		return panelBuilder;
	}
	
	private static IVFGameObjectBuilder CreateEachLabel(int index, MyPageDto myPageDto)
	{
		var dto = myPageDto.NoticeBarDtoList[index];
		var labelBuilder = new VFLabelBuilder();
		labelBuilder.NameAndDepth = MyPageScene.ForegroundDepth.NoticeLabel;
		// The index is added to the name so each label's name is distinct, for example NoticeLabel
		// plus 2 for the third entry.
		labelBuilder.Name = MyPageScene.ForegroundDepth.NoticeLabel + index.ToString();

		//スクロールバーと同じサイズを幅と高さに設定
		labelBuilder.Height = NoticeBarHeight;
		labelBuilder.Width = (int)ScreenUtil.DisplayWidth;

		//スクロールバーと同じ位置をX軸に設定　縦は下に行くにつれて　-23ずつ値を調整していく
		var positionX = ScreenUtil.DisplayLeft;
		var scrollY = 0f;
		// For example, index 0 starts at 0, index 1 at -23 and index 2 at -46, so only the first
		// label is inside the bar at first.
		var positionY = scrollY - (NoticeBarHeight * index);
		labelBuilder.LocalPosition = new VFPosition(positionX, positionY, 0);

		labelBuilder.Message = new VFMessage(dto.NoticeBarLabel);
		labelBuilder.Font = ResourceFont.MainFont;
		labelBuilder.FontSize = 15;
		labelBuilder.FontColor = Color.white;
		labelBuilder.MaxLine = 1;

		labelBuilder.Overflow = UILabel.Overflow.ResizeFreely;

		// The left pivot makes the text start at DisplayLeft; the label's transform is stored back
		// into its dto.
		labelBuilder.AddSetting += gameObject =>
		{
			var label = gameObject.GetComponent<UILabel>();
			label.pivot = UIWidget.Pivot.Left;
			dto.NoticeTransform = gameObject.transform;
		};

		labelBuilder.Update += () =>
		{
			if (Status == AnimeStatus.Anime)
			{
				positionY += ScrollSpeed;

				//スクロールバーの高さを超えていたら最初に戻すためにYの値をリセット 
				if (positionY >= NoticeBarHeight)
				{
					// The label jumps to the lowest slot. With 3 entries a label reaching 23 goes
					// to -46, and with 1 entry it goes back to 0.
					positionY = -NoticeBarHeight * (myPageDto.NoticeBarDtoList.Count - 1);
				}
			}
		};
		// The label's position is read from this lambda, so it follows positionY as the Update
		// handler changes it.
		labelBuilder.UpdatePosition += () =>
		{
			return new VFPosition(positionX, positionY, 0);
		};

		return labelBuilder;
	}
	#endregion
}

/*
 * Builds and shows a popup with a count label for each of three event items, laid over a body
 * image. Create assembles a tree of builders (panel, oversized mask, animated background and its
 * children) and builds it in one call. The only state is a per-call isExist flag: the close button
 * clears it and the panel's IsDestroy check reads it. A second button on the background opens the
 * appeal-time explanation popup from EventAppealTimeExplainPopupBuildHelper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class AppealItemCountPopupBuildHelper
{
	#region Depth

	/// <summary>
	/// Each child builder passes one of these values as NameAndDepth; the underlying ints follow
	/// declaration order, so reordering members changes them.
	/// </summary>
	enum Depth
	{
		Mask,
		Background,
		Body,
        Label,
        Charm,
        AppealTimeButton,
		CloseButton,
	}

	#endregion

	#region Event

	private static Action _close;
	private static Action<GameObject> _createCallback;

	#endregion

	#region Override

	/// <summary>
	/// Create this instance.
	/// </summary>
	public static void Create()
	{
		CreatePanel().Create();
	}
	
	#endregion

	#region Create Object

	/// <summary>
	/// isExist is a local captured by both lambdas, so each Create call gets its own flag: the
	/// close button runs pDestroyAction, and IsDestroy then returns true for this panel only.
	/// </summary>
	private static IVFGameObjectBuilder CreatePanel()
	{
		var isExist = true;

		Action pDestroyAction = () => { isExist = false; };

		var pPanelBuilder = new VFPanelBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = PanelDepth.EventAppealItemCountPopup;
			pBuilder.Children.Add(CreateMask());
			pBuilder.Children.Add(CreateBackground(pDestroyAction));
			pBuilder.IsDestroy += () => !isExist;
		});

		return pPanelBuilder;
	}

	private static IVFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = Depth.Mask;
			pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
			pBuilder.LocalPosition = new VFPosition(0, 0, 0);
			// The mask is 100 units larger than the configured base size in each dimension, e.g. a
			// 640x1136 base gives 740x1236.
			pBuilder.Height = VFSettingManager.Config.BaseHeight + 100;
			pBuilder.Width = VFSettingManager.Config.BaseWidth + 100;
		});
	}

	private static IVFGameObjectBuilder CreateBackground(Action close)
	{
		return new VFGameObjectBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = Depth.Background;
			pBuilder.Sprite = PopUpAtlas.BgPopupMiddlePlain;
			pBuilder.LocalPosition = new VFPosition(0, 11, 0);
			pBuilder.Animation = new PopupAnimation();
			// Counts are read from SessionManager when this list is built and passed on as ints,
			// so the labels show those values and do not follow later changes; x offsets -92, 1
			// and 93 set them in three columns, left to right.
			pBuilder.Children = new List<IVFGameObjectBuilder>
			{
				CreateBodyImage(),
				CreateCloseButton(close),
				CreateCharmBuilder(),
                CreateAppealTimeButtonBuilder(),
                CreateLabelBuilder(SessionManager.StoryMap.EventTab.TimerStopItemCount, new VFPosition(-92, -30, 0)),
                CreateLabelBuilder(SessionManager.StoryMap.EventTab.FiftyFiftyItemCount, new VFPosition(1, -30, 0)),
                CreateLabelBuilder(SessionManager.StoryMap.EventTab.TenFoldFeverItemCount, new VFPosition(93, -30, 0)),
            };
		});
	}

     private static IVFGameObjectBuilder CreateLabelBuilder(int count, VFPosition position)
    {
        return new VFLabelBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.Label;
            pBuilder.Message = new VFMessage(count.ToString());
            pBuilder.Position = position;
            pBuilder.FontSize = 25;
            pBuilder.Height = 25;
            pBuilder.Width = 100;
            pBuilder.FontColor = StringUtil.HexToColor("#7c5a10");
        });
    }

    private static IVFGameObjectBuilder CreateBodyImage()
	{
		return new VFGameObjectBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = Depth.Body;
			pBuilder.Sprite = EventStorymapAtlas.BgEventAppealItemPossession;
		});
	}

    private static VFButtonBuilder CreateAppealTimeButtonBuilder()
    {
        return new VFButtonBuilder().Do(pBuilder =>
        {
            pBuilder.NameAndDepth = Depth.AppealTimeButton;
            pBuilder.Sprite = EventStorymapAtlas.ButtonEventAppealItemPossessionWhats;
            pBuilder.LocalPosition = new VFPosition(81, -140, 0);
            pBuilder.SE = ResourceSE.SE_01;
            pBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
            // Opens the explanation popup without running the close action, so this popup is left
            // open.
            pBuilder.OnClick += () => EventAppealTimeExplainPopupBuildHelper.Create();
        });
    }

    private static IVFGameObjectBuilder CreateCharmBuilder()
	{
		return new VFGameObjectBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = Depth.Charm;
			pBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight;
			pBuilder.LocalPosition = new VFPosition(143, 210, 0);
			pBuilder.Animation = new CharmRightAnimation();
			// A Top pivot makes LocalPosition (143, 210) locate the widget's top-centre rather
			// than its middle.
			pBuilder.AddSetting += gameObject =>
			{
				var widget = gameObject.GetComponent<UIWidget>();
				widget.pivot = UIWidget.Pivot.Top;
			};
		});
	}

	private static IVFGameObjectBuilder CreateCloseButton(Action action)
	{
		return new VFButtonBuilder().Do(pBuilder =>
		{
			pBuilder.NameAndDepth = Depth.CloseButton;
			pBuilder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
			pBuilder.LocalPosition = new VFPosition(0, -279, 0);
			pBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
			pBuilder.SE = ResourceSE.SE_02;
			pBuilder.OnClick += action;
		});
	}

    #endregion
}

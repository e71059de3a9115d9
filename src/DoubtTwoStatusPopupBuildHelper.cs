/*
 * Builds and runs a tabbed status popup for the story seasons from builder objects, whose
 * IsDestroy and AfterDestroy callbacks check static flags. Create resets the flags, opens a mask
 * panel that holds the background and close button, then asks StatusPopupDoubtPartDao for status
 * rows. Its callback hands the rows to the matching part helper and builds the update-parts panel,
 * which holds the tab row and the content chosen by Type. A tab click stores the new Type and
 * raises the destroy flags, so the update-parts panel tears down and rebuilds itself. The close
 * button raises IsPopupMaskPanelDestroy, which every panel here checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
public static class DoubtTwoStatusPopupBuildHelper
{
    #region PopupBasePanelGameObject
    /// <summary>
    /// Root object of the popup body, assigned by the base panel's AddSetting. The doubt-part
    /// scroll view parents itself to it. It is cleared at the start of each Create.
    /// </summary>
    public static GameObject PopupBasePanelGameObject =  null;
    #endregion
	
	#region Title
	/// <summary>
	/// Text for CreateCurrentTitleLabelBuilder, read when that builder is made, so it must be set
	/// before then.
	/// </summary>
	public static string Title { get; set; }
	#endregion
	
	#region MotedoScore
	/// <summary>
	/// Shown by the score label after formatting with StringUtil.FormatNumber; read when that
	/// label's builder is made.
	/// </summary>
	public static int MotedoScore { get; set; }
	#endregion
	
	#region TotalMilume
	/// <summary>
	/// Shown by the total label after formatting with StringUtil.FormatNumber; read when that
	/// label's builder is made.
	/// </summary>
	public static int TotalMilume { get; set; }
	#endregion
	
	#region IsDestroy

	/// <summary>
	/// Set by the close button. The mask, tab and update-parts panels and the doubt-part scroll
	/// view all check it in IsDestroy. Create and the update-parts AfterDestroy set it back to
	/// false.
	/// </summary>
	public static bool IsPopupMaskPanelDestroy;
	/// <summary>
	/// Set by a tab click to tear down the tab and update-parts panels. The update-parts
	/// AfterDestroy clears it and rebuilds.
	/// </summary>
	public static bool IsUpdatePartsDestroy;
	
	#endregion

	#region StatusPopupType
	
	
	/// <summary>
	/// Active tab. It selects both the highlighted tab and the content helper that
	/// CreateUpdatePartsPanelBuilder calls.
	/// </summary>
	private enum StatusPopupType
	{
	    DoubtPart,
		LovePart,
        PlayDoubtSelect
	}
	
	/// <summary>
	/// Static and never reset by Create, so a reopened popup starts on the last tab chosen. Before
	/// any click it is DoubtPart, the enum's zero member.
	/// </summary>
	private static StatusPopupType Type ;
	
	#endregion

    #region EventEpisodeId
    /// <summary>
    /// Story EpisodeId saved on open during the Event season. The close button writes it back, so
    /// EpisodeId is at its opening value after close.
    /// </summary>
    public static int ReservedEventEpisodeId;
    #endregion

    #region IsDoubtOnePlaying
    /// <summary>
    /// True while PlayingSeason is DoubtPart or LovePart, which selects the three-tab layout. The
    /// background texture and the event checks use SeasonId instead.
    /// </summary>
    public static bool IsDoubtOnePlaying
    {
        get
        {
            return SessionManager.Story.PlayingSeason == SeasonId.DoubtPart || SessionManager.Story.PlayingSeason == SeasonId.LovePart ? true : false;
        }
    }
    #endregion
    #region IsDoubtTwoPlaying
    /// <summary>
    /// True only for PlayingSeason DoubtTwo. When neither property is true, no tabs or content are
    /// added.
    /// </summary>
    public static bool IsDoubtTwoPlaying
    {
        get
        {
            return SessionManager.Story.PlayingSeason == SeasonId.DoubtTwo;
        }
    }
    #endregion

    #region DoubtStatusList
    private static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;
	#endregion
	
	#region Create

	/// <summary>
	/// Opens the popup. The flags are cleared first so the new panels' IsDestroy checks start
	/// false. The mask panel is built before the DAO runs, and the content is built only in
	/// DaoCallBack.
	/// </summary>
	public static void Create ()
    {
		PopupBasePanelGameObject = null;

	    IsPopupMaskPanelDestroy = false;
		IsUpdatePartsDestroy = false;

        if (SessionManager.Story.SeasonId == SeasonId.Event)
        {
            ReservedEventEpisodeId = SessionManager.Story.EpisodeId;
        }

        CreatePopupMaskPanelBuilder().Create ();
        // Results arrive through DaoCallBack; until then only the mask, background and close
        // button exist.
        new StatusPopupDoubtPartDao ( DaoCallBack ).Execute ();
    }

    /// <summary>
    /// Stores the rows in the helper that will read them: the DoubtTwo doubt-part helper while
    /// DoubtTwo plays, otherwise the first-season one. It then builds the update-parts panel under
    /// the popup base object.
    /// </summary>
    private static void DaoCallBack ( IList<StatusPopupDoubtPartStatusDto> dtoList )
    {
        if (IsDoubtTwoPlaying)
        {
           DoubtTwoStatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        }
        else
        {
           StatusPopupDoubtPartBuildHelper.DoubtStatusList = dtoList;
        }

        CreateUpdatePartsPanelBuilder().Create ( PopupBasePanelGameObject );
    }

    #endregion
	
	#region PopupMaskPanelBuilder
	/// <summary>
	/// Outermost panel: a full-screen mask plus the popup base panel. It stays until the close
	/// button raises IsPopupMaskPanelDestroy, and its AfterDestroy does nothing.
	/// </summary>
	private static IVFPanelBuilder CreatePopupMaskPanelBuilder ()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.PopupMask;
		builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBasePanelBuilder());
        builder.IsDestroy += () =>
        {
            return IsPopupMaskPanelDestroy;
        };
        builder.AfterDestroy += () =>
        {
            return;
        };
        return builder;
    }
	#endregion
	
	#region PopupBasePanelBuilder
	/// <summary>
	/// Popup body with its background and close button. AddSetting records the created object in
	/// this helper and in StatusPopupBuildHelper, so code reading either field finds this popup.
	/// </summary>
	private static IVFPanelBuilder CreatePopupBasePanelBuilder ()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StatusPopup;
        builder.Children.Add(CreatePopupBackgroundBuilder());
        builder.Children.Add(CreateCloseButton());
        builder.AddSetting += (gameObject) => { PopupBasePanelGameObject = gameObject; StatusPopupBuildHelper.PopupBasePanelGameObject = gameObject; };
		builder.Animation = new PopupAnimation();
        return builder;
    }
	
	#region PopupBackgroundBuilder
	/// <summary>
	/// The background texture depends on SeasonId. DoubtPart and LovePart get
	/// StatusPopupTexture.BgPopUp and DoubtTwo gets the DoubtTwo texture. Any other season, Event
	/// included, sets no texture here.
	/// </summary>
	private static IVFGameObjectBuilder CreatePopupBackgroundBuilder ()
	{
	    VFGameObjectBuilder builder = new VFGameObjectBuilder ();
	    builder.Position = new VFPosition(0f, -13.5f, 0f);
        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart || SessionManager.Story.SeasonId == SeasonId.LovePart)
        {
            builder.Texture = StatusPopupTexture.BgPopUp;
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            builder.Texture = DoubtTwoStatusPopupTexture.BgPopUpStatus;
        }

        builder.NameAndDepth = Depth.PopupBackground;
		
		builder.HasBoxCollider = false;

	    return builder;
	}

    #endregion
	#region CommonMask
	/// <summary>
	/// Full-screen dimming layer sized from ScreenUtil's mask width and height. The sliced type
	/// lets the sprite stretch to that size.
	/// </summary>
	private static VFGameObjectBuilder CreateCommonMask ()
	{
	    return new VFGameObjectBuilder
		{
			Sprite = PopUpAtlas.CommonMaskBackground,
			NameAndDepth = Depth.Mask,
			Position = new VFPosition ( 0f, 0f, 0f ),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}
	#endregion
	#region CloseButton
    /// <summary>
    /// Close button. It restores the saved event episode id when SeasonId is Event, then raises
    /// IsPopupMaskPanelDestroy, which tears down every panel that checks it.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton ()
	{
	    VFButtonBuilder builder = new VFButtonBuilder
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			Position = new VFPosition ( 5f, -370f, 0f),
			SE = ResourceSE.SE_02
		};
        builder.OnClick += () =>
        {
            if (SessionManager.Story.SeasonId == SeasonId.Event)
            {
                SessionManager.Story.EpisodeId = ReservedEventEpisodeId;
            }
            IsPopupMaskPanelDestroy = true;
        };
		
		return builder;
	}
	#endregion
	
	#endregion
	
	#region UpdatePartsPanelBuilder
	/// <summary>
	/// Builds the tab row, then calls the content helper for the season and Type at once. That
	/// helper builds its own panel under PopupBasePanelGameObject rather than becoming a child of
	/// this builder. In DoubtTwo the LovePart case still maps to the love helper, though that
	/// season's tab row has no love tab.
	/// </summary>
	private static IVFPanelBuilder CreateUpdatePartsPanelBuilder ()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StatusPopupUpdateParts;
        builder.Children.Add(CreateTabPanelBuilder());

        if (IsDoubtOnePlaying)
        {
            switch (Type)
            {
                case StatusPopupType.DoubtPart: StatusPopupDoubtPartBuildHelper.Create(); break;
                case StatusPopupType.LovePart: StatusPopupLovePartBuildHelper.Create(); break;
                case StatusPopupType.PlayDoubtSelect: DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.Create(); break;
                default: break;
            }
        }
        else if (IsDoubtTwoPlaying)
        {
            switch (Type)
            {
                case StatusPopupType.DoubtPart: DoubtTwoStatusPopupDoubtPartBuildHelper.Create(); break;
                case StatusPopupType.LovePart: StatusPopupLovePartBuildHelper.Create(); break;
                case StatusPopupType.PlayDoubtSelect: DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.Create(); break;
                default: break;
            }
        }
        // Torn down on popup close or on a tab switch.
        builder.IsDestroy += () =>
        {
            return IsPopupMaskPanelDestroy || IsUpdatePartsDestroy;
        };
        
        // After a tab switch it clears the flag and rebuilds with the new Type, which redraws the
        // tabs with the new highlight and creates the new content. Both paths clear
        // IsPopupMaskPanelDestroy.
        builder.AfterDestroy += () =>
        {
            if ( IsUpdatePartsDestroy )
            {
                IsUpdatePartsDestroy = false;
                CreateUpdatePartsPanelBuilder().Create ( PopupBasePanelGameObject );
            }

            IsPopupMaskPanelDestroy = false;
        };
        return builder;
    }
	#endregion
	
	#region DataPartsBuilder
	/// <summary>
	/// NameAndDepth values for this popup's own objects. Each tab has separate On and Off members,
	/// so the active tab gets a different value from the inactive ones. Adding a member shifts the
	/// numeric values of every member after it.
	/// </summary>
	private enum Depth
	{
		Mask,
		TabBackground,
		PopupBackground,
		TabLoveOff,
		TabDoubtOff,
        TabPlayDoubtSelectOff,
		TabLoveOn,
		TabDoubtOn,
        TabPlayDoubtSelectOn,
		MotedoScore,
		TotalMilume,
		Title,
		CloseButton
	}

	/// <summary>
	/// Gray, centered, one-line label at (-95, 93) showing MotedoScore. ShrinkContent scales long
	/// numbers down to fit the 148-wide box.
	/// </summary>
	private static IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder ()
	{
	    return new VFLabelBuilder
        {
			NameAndDepth = Depth.MotedoScore,
            Message = new VFMessage ( StringUtil.FormatNumber ( MotedoScore ) ),
            Position = new VFPosition ( -95f, 93f, 0f ),
            Font = ResourceFont.MainFont,
            FontSize = 24,
			FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
	}
	
	/// <summary>
	/// Same layout as the score label, mirrored to x 95, showing TotalMilume.
	/// </summary>
	private static IVFGameObjectBuilder CreateCurrentTotalMilumeLabelBuilder ()
	{
	    return new VFLabelBuilder
        {
			NameAndDepth = Depth.TotalMilume,
            Message = new VFMessage ( StringUtil.FormatNumber ( TotalMilume ) ),
			Position = new VFPosition ( 95f, 93f, 0f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
			FontColor = Color.gray,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
	}
	
	/// <summary>
	/// Black one-line label for Title above the score labels, shrunk to fit a 300 by 45 box.
	/// </summary>
	private static IVFGameObjectBuilder CreateCurrentTitleLabelBuilder ()
	{
	    return new VFLabelBuilder
        {
			NameAndDepth = Depth.Title,
            Message = new VFMessage ( Title ),
            Position = new VFPosition ( 33f, 167f, 0f),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.black,
            Width = 300,
            Height = 45,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent
        };
	}
    #endregion

	#region TabBuilder
	
	#region TabPanelBuilder
	/// <summary>
	/// Panel holding the tab row. It is torn down with the update-parts panel, so the rebuild draws
	/// tabs for the new Type.
	/// </summary>
	private static IVFPanelBuilder CreateTabPanelBuilder ()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StatusPopupTab;
        builder.LocalPosition = new VFPosition (0, 0, 0 );
		
		builder.Children.Add(CreateTabAreaBuilder ());
		
	    builder.IsDestroy += () =>
        {
            return IsPopupMaskPanelDestroy || IsUpdatePartsDestroy;
        };
        return builder;
    }
    #endregion
	
	#region TabAreaBuilder ( ベースの下地及びタブボタンをまとめて管理 )
    /// <summary>
    /// Places the tabs for the current season and Type. The active tab sits at y 328, seven units
    /// above the inactive ones at 321, and the row shifts around it. In the first season with
    /// DoubtPart active the tabs are at x -127, 2 and 130. With LovePart active, the doubt tab
    /// moves to -20 and the love tab to 108. DoubtTwo shows only two tabs.
    /// </summary>
    private static IVFGameObjectBuilder CreateTabAreaBuilder ()
	{
	    VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.TabBackground;
		builder.LocalPosition = new VFPosition ( 0f, 0f, 0f );

        if (IsDoubtOnePlaying)
        {
            switch (Type)
            {
                case StatusPopupType.PlayDoubtSelect:
                    builder.Children.Add(CreatePlayDoubtSelectTabBuilder(true, new VFPosition(-103f, 328f, 0f)));
                    builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(24f, 321f, 0f)));
                    builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(130f, 321f, 0f)));
                    break;
                case StatusPopupType.DoubtPart:
                    builder.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-127f, 321f, 0f)));
                    builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(2f, 328f, 0f)));
                    builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(130f, 321f, 0f)));
                    break;
                case StatusPopupType.LovePart:
                    builder.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-127f, 321f, 0f)));
                    builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-20f, 321f, 0f)));
                    builder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(108f, 328f, 0f)));
                    break;
                default: break;
            }
        }
        else if (IsDoubtTwoPlaying)
        {
            switch (Type)
            {
                case StatusPopupType.PlayDoubtSelect:
                    builder.Children.Add(CreatePlayDoubtSelectTabBuilder(true, new VFPosition(-73f, 328f, 0f)));
                    builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(108f, 321f, 0f)));
                    break;
                case StatusPopupType.DoubtPart:
                    builder.Children.Add(CreatePlayDoubtSelectTabBuilder(false, new VFPosition(-104f, 321f, 0f)));
                    builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(78f, 328f, 0f)));
                    break;
                default: break;
            }
        }

		return builder;
	}
	#endregion
	
	#region DougtPartTabBuilder

    /// <summary>
    /// Doubt tab. It uses the three-tab textures in the first season and the two-tab textures in
    /// DoubtTwo.
    /// </summary>
    private static IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        builder.Hover = Color.white;

        if (IsDoubtOnePlaying)
        {
            if (isTabON)
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3DoubtOn;
                builder.NameAndDepth = Depth.TabDoubtOn;
            }
            else
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3DoubtOff;
                builder.NameAndDepth = Depth.TabDoubtOff;
            }
        }
        else if (IsDoubtTwoPlaying)
        {
            if (isTabON)
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2DoubtOn;
                builder.NameAndDepth = Depth.TabDoubtOn;
            }
            else
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2DoubtOff;
                builder.NameAndDepth = Depth.TabDoubtOff;
            }
        }

        builder.OnClick += () =>
        {
            // A click on the already active tab is ignored, so it does not rebuild. Otherwise the
            // click switches Type and raises the love, play-doubt-select and update-parts destroy
            // flags.
            if (Type != StatusPopupType.DoubtPart)
            {
                Type = StatusPopupType.DoubtPart;
                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.IsPlayDoubtSelectDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builder;
    }

	#endregion
	#region LovePartTabBuilder

    /// <summary>
    /// Love tab. It always uses three-tab textures, since only the first-season layout places it.
    /// </summary>
    private static IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        builder.Hover = Color.white;


        if (isTabON)
        {
            builder.Texture = DoubtTwoStatusPopupTexture.Tab3LoveOn;
            builder.NameAndDepth = Depth.TabLoveOn;
        }
        else
        {
            builder.Texture = DoubtTwoStatusPopupTexture.Tab3LoveOff;
            builder.NameAndDepth = Depth.TabLoveOff;
        }

        builder.OnClick += () =>
        {
            if (Type != StatusPopupType.LovePart)
            {
                Type = StatusPopupType.LovePart;
                // Raises the flags of both doubt-part helpers, since either may be showing, along
                // with the play-doubt-select helper's flag.
                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                DoubtTwoStatusPopupPlayDoubtSelectBuildHelper.IsPlayDoubtSelectDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builder;
    }

	#endregion
    #region PlayDoubtSelectTabBuilder

    /// <summary>
    /// Play-doubt-select tab, built like the doubt tab. Its click raises the flags of both
    /// doubt-part helpers and the love helper.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlayDoubtSelectTabBuilder(bool isTabON, VFPosition position)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        builder.Hover = Color.white;

        if (IsDoubtOnePlaying)
        {
            if (isTabON)
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3PlayDoubtSelectOn;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOn;
            }
            else
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab3PlayDoubtSelectOff;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOff;
            }
        }
        else if (IsDoubtTwoPlaying)
        {
            if (isTabON)
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2PlayDoubtSelectOn;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOn;
            }
            else
            {
                builder.Texture = DoubtTwoStatusPopupTexture.Tab2PlayDoubtSelectOff;
                builder.NameAndDepth = Depth.TabPlayDoubtSelectOff;
            }
        }

        builder.OnClick += () =>
        {
            if (Type != StatusPopupType.PlayDoubtSelect)
            {
                Type = StatusPopupType.PlayDoubtSelect;
                StatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = true;
                StatusPopupLovePartBuildHelper.IsLovePartScrollDestroy = true;
                IsUpdatePartsDestroy = true;
            }
        };
        return builder;
    }

    #endregion
	#endregion
}

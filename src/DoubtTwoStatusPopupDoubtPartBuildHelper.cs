/*
 * Builds the DoubtTwo doubt-part list inside the status popup: a scroll view panel with a header
 * image and one row per status entry. Each row shows an episode icon and four end lamps, lit or
 * unlit from the entry's flags. DoubtStatusList must be filled before Create, which the parent
 * popup's DAO callback does. Rows are stacked by the static CurrentPositionFrame, which Create
 * resets and MoveNextPosition lowers after each row. The panel is destroyed when a tab switch
 * raises IsDoubPartScrollDestroy or when the popup closes.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
public static class DoubtTwoStatusPopupDoubtPartBuildHelper
{
    /// <summary>
    /// Rows to show, in episode order. The foreach in CreateEndLampScrollViewPanel throws if this
    /// is still null.
    /// </summary>
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;
    /// <summary>
    /// Raised by the other tabs' click handlers; cleared by Create and by the panel's AfterDestroy.
    /// </summary>
    public static bool IsDoubPartScrollDestroy;
   #region CurrentPositionFrame
    /// <summary>
    /// Y position of the next row; starts at 209 and drops 55 after each row.
    /// </summary>
    private static float CurrentPositionFrame = 209F;
    #endregion

    public static void Create ()
    {
        // Needed because the field is static and would otherwise keep the last position from the
        // previous build.
        CurrentPositionFrame = 209F;

        DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = false;
        CreateEndLampScrollViewPanel().Create(DoubtTwoStatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    private static IVFPanelBuilder CreateEndLampScrollViewPanel ()
    {
        // Numbers rows from 1, so the first entry gets the first icon.
        int episodeId = 1;

        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.StatusPopupScrollView;
        builder.Height = 513;
        builder.Width = 380;
        builder.Movement = UIScrollView.Movement.Vertical;
        builder.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        builder.Position = new VFPosition ( 0, -60, 0);
        builder.DisableDragIfFits = false;
        builder.Children.Add (  CreateSubjectBuilder () );
       
        {
            // Switches off the UIScrollView component on the created object after the builder
            // settings above are applied.
            builder.AddSetting += (gameObject) =>
            {
                gameObject.GetComponent<UIScrollView>().enabled = false;
            };
        }
        // Worked example: three entries give rows at y 209, 154 and 99 with episode ids 1, 2 and
        // 3. An empty list yields only the header.
        foreach (StatusPopupDoubtPartStatusDto dto in DoubtStatusList)
        {
            builder.Children.Add (  CreateScrollViewPartsBuilder ( dto, episodeId ) );
            MoveNextPosition ();
            episodeId++;
        }
        // Torn down when another tab is chosen or the popup closes.
        builder.IsDestroy += () =>
        {
            return DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy ||
                DoubtTwoStatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        };

        builder.AfterDestroy += () =>
        {
            DoubtTwoStatusPopupDoubtPartBuildHelper.IsDoubPartScrollDestroy = false;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateSubjectBuilder () 
    {
        return new VFGameObjectBuilder { 
            NameAndDepth = Depth.Subject, 
            Texture = StatusPopupTexture.DoubtTwoSubject,
            LocalPosition = new VFPosition ( 0, 246, 0 ) 
        };
    }

    /// <summary>
    /// One 400 by 60 row placed at the current frame position. Its icon and lamps are positioned
    /// relative to it.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewPartsBuilder ( StatusPopupDoubtPartStatusDto dto, int episodeId )
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
        builder.NameAndDepth = Depth.Base;
        builder.Height = 60;
        builder.Width = 400;
        builder.LocalPosition = new VFPosition ( 0, CurrentPositionFrame, 0 );
        builder.Children.AddRange ( CreateScrollViewPartsBuilderList ( dto, episodeId ) );

        return builder; 
    }

    private static IList<IVFGameObjectBuilder> CreateScrollViewPartsBuilderList ( StatusPopupDoubtPartStatusDto dto, int episodeId )
    {
        return new List<IVFGameObjectBuilder> 
        {
            CreateDoubtIConBuilder ( episodeId ),
            CreateTrueEndLampBuilder ( dto.IsTrueEndClear ),
            CreateSecretEndLampBuilder ( dto.IsSecretEndClear ),
            CreateLoveEndLampBuilder ( dto.IsLoveEndClear ),
            CreateDameoEndLampBuilder ( dto.IsDameoEndClear )  
        };
    }

    /// <summary>
    /// Episode icon at the row's upper left, with a divider line as a child. Ids 1 to 9 get a
    /// numbered sprite; any other id leaves the sprite unset.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtIConBuilder ( int episodeId)
    {
        VFPosition position = new VFPosition ( -140, 10, 0 );

        VFGameObjectBuilder builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.DoubtIcon,
            LocalPosition = position
        };
		builder.HasBoxCollider = false;
        builder.Children.Add ( CreateLineBuilder () );
        switch ( episodeId ) 
        {
            case 1: builder.Sprite = StatusPopupAtlas.DoubtPart1st;break;
            case 2: builder.Sprite = StatusPopupAtlas.DoubtPart2nd;break;
            case 3: builder.Sprite = StatusPopupAtlas.DoubtPart3rd;break;
            case 4: builder.Sprite = StatusPopupAtlas.DoubtPart4th;break;
            case 5: builder.Sprite = StatusPopupAtlas.DoubtPart5th;break;
            case 6: builder.Sprite = StatusPopupAtlas.DoubtPart6th;break;
            case 7: builder.Sprite = StatusPopupAtlas.DoubtPart7th;break;
            case 8: builder.Sprite = StatusPopupAtlas.DoubtPart8th;break;
            case 9: builder.Sprite = StatusPopupAtlas.DoubtPart9th;break;
            default:
            break;
        }
		return builder;
    }

    /// <summary>
    /// An offset of 174 from the icon at -140 puts the line near x 34 in row coordinates.
    /// </summary>
    private static IVFGameObjectBuilder CreateLineBuilder ()
    {
        return new VFGameObjectBuilder 
            { 
                NameAndDepth = Depth.Line, 
                Sprite = StatusPopupAtlas.DoubtPartLine,
                LocalPosition = new VFPosition ( 174, 0, 0 )
            };
    }

    /// <summary>
    /// The lamps sit in one line at y -13 (-12 for the last) at x -140, -53, 34 and 131. Each keeps
    /// the same depth lit or unlit; only the sprite changes.
    /// </summary>
    private static IVFGameObjectBuilder CreateTrueEndLampBuilder ( bool isClear )
    {
      
        VFGameObjectBuilder builder = new VFGameObjectBuilder { 
            LocalPosition = new VFPosition ( -140, -13, 0 ),
			
        };
		builder.HasBoxCollider = false; 

        if ( isClear )
        {
            builder.Sprite = StatusPopupAtlas.TrueEndOn;
            builder.NameAndDepth = Depth.TrueEndLamp;
        }
        else
        {
            builder.Sprite = StatusPopupAtlas.TrueEndOff; 
            builder.NameAndDepth = Depth.TrueEndLamp;
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateSecretEndLampBuilder ( bool isClear )
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.HasBoxCollider = false; 
        builder.LocalPosition = new VFPosition ( -53, -13, 0 );

        if ( isClear )
        {
            builder.Sprite = StatusPopupAtlas.SecretEndOn;
            builder.NameAndDepth = Depth.SecretEndLamp;

        }
        else
        {
            builder.Sprite = StatusPopupAtlas.SecretEndOff; 
            builder.NameAndDepth = Depth.SecretEndLamp; 
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateLoveEndLampBuilder ( bool isClear )
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.HasBoxCollider = false; 
        builder.LocalPosition = new VFPosition ( 34, -13, 0 );

        if ( isClear )
        {
            builder.Sprite = StatusPopupAtlas.LoveEndOn;
            builder.NameAndDepth = Depth.LoveEndLamp;
        }
        else
        {
            builder.Sprite = StatusPopupAtlas.LoveEndOff; 
            builder.NameAndDepth = Depth.LoveEndLamp;
        }

        return builder;
    }

    /// <summary>
    /// Unlike the other lamps, this one uses a texture rather than an atlas sprite.
    /// </summary>
    private static IVFGameObjectBuilder CreateDameoEndLampBuilder ( bool isClear )
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder ();
		builder.HasBoxCollider = false; 
        builder.LocalPosition = new VFPosition ( 131, -12, 0 );

        if ( isClear )
        {
            builder.Texture = DoubtTwoStatusPopupTexture.DamemberEndOn;
            builder.NameAndDepth = Depth.DameoEndLamp;
        }
        else
        {
            builder.Texture = DoubtTwoStatusPopupTexture.DamemberEndOff; 
            builder.NameAndDepth = Depth.DameoEndLamp;
        }

        return builder;
    }

    /// <summary>
    /// Steps down 55 units, five less than the 60-unit row height, so adjacent rows overlap by 5.
    /// </summary>
    private static void MoveNextPosition ()
    {
        CurrentPositionFrame = CurrentPositionFrame - 55;
    }

    #region Depth

    /// <summary>
    /// Depth names for the row parts. Each part has one member, used for both its lit and unlit
    /// states.
    /// </summary>
    private enum Depth
    {
        Base,
        DoubtIcon,
        Line,
        Subject,
        TrueEndLamp,
        SecretEndLamp,
        LoveEndLamp,
        DameoEndLamp
    }

    #endregion
}

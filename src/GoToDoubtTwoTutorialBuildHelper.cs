/*
 * Builds a tutorial overlay: a panel at the TutorialMask depth that holds a mask image, two
 * full-width mask strips and a finger pointer aimed up-left. Create only builds and creates the
 * panel, and nothing here keeps a reference to it.
 */
using UnityEngine;
using LANNEZO.Core;

public static class GoToDoubtTwoTutorialBuildHelper
{
    private enum Depth
    {
        Mask,
        MaskImage,
        Arrow,
    }

    public static void Create()
    {
        // 作成
        IVFGameObjectBuilder builder = CreatePanelBuilder();
        builder.Create();
    }

    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TutorialMask,
            Children = 
            {
                CreateMaskImageBuilder(),
                CreateUpperMaskBuilder(),
                CreateLowerMaskBuilder(),
                CreateArrowBuilder(),
            },
        };
    }
    
    private static IVFGameObjectBuilder CreateArrowBuilder()
    {
        FingerDto dto = new FingerDto()
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(145, -350, 0),
            NameAndDepth = Depth.Arrow,
            IsHideAttention = true,
        };
        return FingerBuildHelper.CreateBuilder(dto);
    }

    private static IVFGameObjectBuilder CreateMaskImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MaskImage,
            Texture = StoryMapDoubtPartTexture.TutorialMask,
            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// The upper and lower strips share Depth.Mask. Taking positions as centres, this strip spans y
    /// −240 to 430 and the lower one spans −430.5 to −335.5, which leaves a band of about 95 units
    /// between them; the finger at y −350 points up-left toward it.
    /// </summary>
    private static IVFGameObjectBuilder CreateUpperMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Width = (int)ScreenUtil.MaskWidth, 
            Height = 670,
            Position = new VFPosition(0, 95 , 0),
        };
    }

    private static IVFGameObjectBuilder CreateLowerMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Width = (int)ScreenUtil.MaskWidth,
            Height = 95,
            Position = new VFPosition(0, -383 , 0),
        };
    }
}

/*
 * Builds the outside-mask panel: two tiled side masks at x −290 and +290 that span the display
 * height, plus a full-screen texture that fades from opaque to transparent over FadeTime seconds.
 * Create assembles and creates the panel in one call. The fade keeps its timer and texture
 * reference in locals that each builder captures, so every Create starts a fresh fade. Once
 * progress reaches 1, the fade reports that it can be destroyed.
 */
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 左右マスクおよびフェードインダウンマスクのビルド処理
/// </summary>
public static class MaskBuildHelper
{
    /// <summary>
    /// Scales progress into alpha loss; at 1 the alpha drops from 1 to 0 exactly as progress goes
    /// from 0 to 1.
    /// </summary>
    private const float AlphaRate = 1f;

    private const float FadeTime = 0.3f;

    /// <summary>
    /// The only gate on adding the fade mask; nothing in this class assigns it, so the fade mask is
    /// always added.
    /// </summary>
    private static bool IsMock = true;

    private static readonly IVFTexture Mask = new MaskTexture();

    public enum Depth
    {
        CenterMask,
        LeftMask,
        RightMask
    }

    private enum Status
    {
        Create,
        Destroy
    }

    /// <summary>
    /// マスクのビルド処理
    /// </summary>
    public static void Create()
    {
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.OutsideMask,
            Children =
                {
                    CreateLeftMask(),
                    CreateRightMask()
                }
        };
        if (IsMock)
        {
            panelBuilder.Children.Add(CreateFadeInMask());
        }
        panelBuilder.Create();
    }

    /// <summary>
    /// 左マスクビルダー返却
    /// </summary>
    /// <returns>左マスクビルダー</returns>
    private static IVFGameObjectBuilder CreateLeftMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.LeftMask,
            Sprite = SideMaskAtlas.Mask,
            SpriteType = UISprite.Type.Tiled,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = 100,
            LocalPosition = new VFPosition(-290.0f, 0.0f, -1.0f),
            LocalEulerAngles = new Vector3(0.0f, 0.0f, 180.0f)
        };
    }

    /// <summary>
    /// 右マスクビルダー返却
    /// </summary>
    /// <returns>右マスクビルダー</returns>
    private static IVFGameObjectBuilder CreateRightMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RightMask,
            Sprite = SideMaskAtlas.Mask,
            SpriteType = UISprite.Type.Tiled,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = 100,
            LocalPosition = new VFPosition(290.0f, 0.0f, -1.0f)
        };
    }

    /// <summary>
    /// フェードインマスクビルダー返却
    /// </summary>
    /// <returns>フェードインマスクビルダー</returns>
    private static IVFGameObjectBuilder CreateFadeInMask()
    {
        // Captured by the lambdas below, so this state belongs to this one builder and is not
        // shared between Create calls.
        UITexture uiTexture = null;
        float timer = 0.0f;
        float progressRate = 0.0f;

        return new VFGameObjectBuilder(gameObject =>
        {
            // Update reads uiTexture, so this callback has to run before the first Update.
            uiTexture = gameObject.GetComponent<UITexture>();
        })
        {
            NameAndDepth = Depth.CenterMask,
            Texture = Mask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(0.0f, 0.0f, 0.0f),
            Update = () =>
            {
                // Worked example: after 0.15 s, progressRate is 0.15 / 0.3 = 0.5 and alpha is 0.5;
                // at 0.3 s the rate is 1 and alpha is 0.
                timer += Time.deltaTime;
                progressRate = timer / FadeTime;
                uiTexture.alpha = 1.0f - progressRate * AlphaRate;
            },
            IsDestroy = () =>
            {
                // Becomes true on the frame progress reaches 1, the same frame alpha reaches or
                // passes 0.
                return progressRate >= 1.0f;
            }
        };
    }

    /// <summary>
    /// Texture handle identified only by the name it returns.
    /// </summary>
    private class MaskTexture : AbstractVFTexture
    {
        protected override string Name
        {
            get
            {
                return "OutsideMask";
            }
        }
    }
}

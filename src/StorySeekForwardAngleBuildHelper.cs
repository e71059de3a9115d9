/*
 * Builds a story puzzle background layer whose per-frame behaviour comes from closures sharing one
 * set of local state: a status, a phase timer and a progress rate. The layer starts at scale zero
 * at the DTO position. It grows and fades in toward its parent's origin, then sits idle. A
 * downward flick on the layer or on any child it built makes it zoom out and then report itself
 * for destruction.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーパズル 次の背景(前面)生成ヘルパー
/// </summary>
public static class StorySeekForwardAngleBuildHelper
{
	private const float WaitTime = 0.2f;

    /// <summary>
    /// 生成処理
    /// </summary>
    /// <param name="dto">背景Dto</param>
    /// <param name="parent">親ゲームオブジェクト(無指定時には、生成中のRootゲームオブジェクト)</param>
    public static void Create(StorySeekForwardAngleDto dto, GameObject parent = null)
    {
        if (dto == null)
        {
            return;
        }

        // A null parent falls back to the current story session's view parent, so a caller such as
        // an item opening its next background can omit it.
        if (parent == null)
        {
            parent = SessionManager.StorySeek.ViewParent;
        }

        CreateBuilder(dto).Create(parent);
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    /// <param name="dto">背景Dto</param>
    private static IVFGameObjectBuilder CreateBuilder(StorySeekForwardAngleDto dto)
    {
        // Every lambda below captures these locals, so together they form the layer's state
        // machine. The layer begins in ZoomUp with zero scale, at the DTO position with z forced
        // to 0.
        var myStatus = Status.ZoomUp;
        float waitTime = 0;
        float progressRate = 0f;
        var startPosition = dto.Position;
        var myScale = Vector3.zero;
        var currentPosition = new VFPosition(startPosition.X, startPosition.Y, 0f);
        var isDestroy = false;
        UISprite uiSprite = null;
        UITexture uiTexture = null;
        // The flick handler is shared by this layer and the children it builds. It is ignored
        // unless the layer is Idle, so flicks during a zoom are dropped. Only a downward flick
        // restarts the timer and starts ZoomDown.
        Action<VFFlickDirection> flickDelegate =
            (direction) =>
            {
                if (myStatus != Status.Idle)
                {
                    return;
                }

                if (direction == VFFlickDirection.Bottom)
                {
                    waitTime = 0;
                    progressRate = 0f;
                    myStatus = Status.ZoomDown;
                }
            };

        var builder = new VFGameObjectBuilder();
        // A non-null Name is applied with Depth separately; otherwise the combined NameAndDepth is
        // used. Below, Sprite wins over Texture.
        if (dto.Name != null)
        {
            builder.Name = dto.Name;
            builder.Depth = dto.Depth;
        }
        else
        {
            builder.NameAndDepth = dto.NameAndDepth;
        }

        if (dto.Sprite != null)
        {
            builder.Sprite = dto.Sprite;
        }
        else if (dto.Texture != null)
        {
            builder.Texture = dto.Texture;
        }

        builder.LocalPosition = currentPosition;
        builder.LocalScale = myScale;
        builder.LocalEulerAngles = new Vector3(0, 0, dto.Rotation);

        builder.AddSetting +=
            (gameObject) =>
            {
                // Items are built under this layer's object with the shared flick handler, so a
                // downward flick on a child also closes this layer.
                if (dto.ChildrenItems != null && dto.ChildrenItems.Count != 0)
                {
                    foreach (var child in dto.ChildrenItems)
                    {
                        StorySeekItemBuildHelper.Create(child, gameObject, flickDelegate);
                    }
                }

                if (dto.ChildrenOthers != null && dto.ChildrenOthers.Count != 0)
                {
                    foreach (var child in dto.ChildrenOthers)
                    {
                        // 取り出すすぐわかるギミック
                        if (child is VFGameObjectBuilder)
                        {
                            // Only VFGameObjectBuilder children can take the flick handler and the
                            // 15 threshold; other builders are created without flick handling.
                            var builderOfChild = (VFGameObjectBuilder)child;
                            builderOfChild.OnFlick += flickDelegate;
                            builderOfChild.FlickThreshold = 15f;
                            builderOfChild.Create(gameObject);
                        }
                        else
                        {
                            child.Create(gameObject);
                        }
                    }
                }

                // Caches whichever renderer the layer has, sprite first, so UpdateScale can fade
                // its alpha. If neither exists, only the scale changes.
                uiSprite = gameObject.GetComponent<UISprite>();
                if (uiSprite == null)
                {
                    uiTexture = gameObject.GetComponent<UITexture>();
                }
            };

        builder.Update +=
            () =>
            {
                if (myStatus == Status.Idle)
                {
                    return;
                }

                // While the 0.2-second timer runs, the rate is elapsed time over WaitTime; after
                // 0.1 s it is 0.5.
                if (waitTime < WaitTime)
                {
                    waitTime += Time.deltaTime;
                    progressRate = waitTime / WaitTime;
                }
                else
                {
                    // The timer has run out and the phase is finished. The last frame can push the
                    // rate past 1: 0.19 s plus a 0.06 s frame gives 1.25.
                    waitTime = WaitTime;

                    // チュートリアル
                    if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD03)
                    {
                        StorySeekTutorialHelper.SetTutorialNumber(StorySeekTutorialHelper.TutorialSeek.TD03Popup2);
                    }

                    // A rate above 1.08 becomes 1.042, so in that example the final scale is
                    // 1.042. Rates between 1 and 1.08 are kept.
                    if (progressRate > 1.08f)
                    {
                        progressRate = 1.042f;
                    }

                    switch (myStatus)
                    {
                        // Finishing ZoomUp fixes the final scale and hands over to ZoomUpEnd,
                        // which UpdateScale turns into Idle. Finishing ZoomDown zeroes the scale
                        // and raises isDestroy.
                        case Status.ZoomUp:
                            myScale = new Vector3(progressRate, progressRate);
                            myStatus = Status.ZoomUpEnd;
                            break;
                        case Status.ZoomDown:
                            myScale = Vector3.zero;
                            isDestroy = true;
                            myStatus = Status.Idle;
                            break;
                    }
                }
            };

        builder.IsDestroy +=
            () =>
            {
                return isDestroy;
            };

        builder.UpdatePosition +=
            () =>
            {
                // Zooming in moves the layer from start toward the origin as start * (1 - rate),
                // so (100, 50) at rate 0.5 gives (50, 25). Zooming out uses start * rate instead.
                // Idle returns the last position.
                switch (myStatus)
                {
                    case Status.ZoomUp:
                        currentPosition.X = startPosition.X * (1 - progressRate);
                        currentPosition.Y = startPosition.Y * (1 - progressRate);
                        break;

                    case Status.ZoomUpEnd:
                        currentPosition.X = startPosition.X * (1 - progressRate);
                        currentPosition.Y = startPosition.Y * (1 - progressRate);
                        break;

                    case Status.ZoomDown:
                        currentPosition.X = startPosition.X * progressRate;
                        currentPosition.Y = startPosition.Y * progressRate;
                        break;
                }

                return currentPosition;
            };

        builder.UpdateScale +=
            () =>
            {
                switch (myStatus)
                {
                    // Scale and alpha follow the rate while zooming in and 1 - rate while zooming
                    // out. The z scale stays 0 because the two-argument Vector3 constructor sets
                    // it to 0.
                    case Status.ZoomUp:
                        myScale = new Vector3(progressRate, progressRate);

                        if (uiSprite != null)
                        {
                            uiSprite.alpha = progressRate;
                        }
                        if (uiTexture != null)
                        {
                            uiTexture.alpha = progressRate;
                        }
                        break;
                    case Status.ZoomUpEnd:
                        myScale = new Vector3(progressRate, progressRate);

                        if (uiSprite != null)
                        {
                            uiSprite.alpha = progressRate;
                        }
                        if (uiTexture != null)
                        {
                            uiTexture.alpha = progressRate;
                        }
                        // ZoomUpEnd applies the final rate once more, then makes the layer Idle,
                        // the only state that accepts flicks.
                        myStatus = Status.Idle;
                        break;
                    case Status.ZoomDown:
                        myScale = new Vector3(1 - progressRate, 1 - progressRate);

                        if (uiSprite != null)
                        {
                            uiSprite.alpha = 1 - progressRate;
                        }
                        if (uiTexture != null)
                        {
                            uiTexture.alpha = 1 - progressRate;
                        }
                        break;
                    case Status.Idle:
                        break;
                }

                return myScale;
            };

        builder.OnFlick += flickDelegate;
        builder.FlickThreshold = 15f;

        return builder;
    }

    /// <summary>
    /// 状態
    /// </summary>
    private enum Status
    {
        Idle,
        ZoomUp,
        ZoomUpEnd,
        ZoomDown
    }
}

/*
 * Builds tappable story puzzle items as buttons whose closures share per-item state and a static
 * reference to an item object. Tapping an item whose evidence is not yet gained plays its search
 * effects. Their callback then builds extra children, opens a next background, or removes the item
 * and shows an evidence notice. Take-out items whose evidence is already gained are destroyed as
 * soon as they are built.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーパズル 項目生成ヘルパー
/// </summary>
public static class StorySeekItemBuildHelper
{
    /// <summary>
    /// Set to each item's game object as it is built, and to the clicked item's game object
    /// before OtherAction runs. OtherAction creates ChildrenOthers under it.
    /// </summary>
    public static GameObject ItemGameobject; 

    /// <summary>
    /// 生成処理
    /// </summary>
    /// <param name="dto">項目Dto</param>
    /// <param name="parent">親ゲームオブジェクト</param>
    public static void Create(
        StorySeekItemDto dto,
        GameObject parent,
        Action<VFFlickDirection> flickDelegate = null)
    {
        if (dto == null)
        {
            return;
        }

        CreateBuilder(dto, flickDelegate).Create(parent);
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    /// <param name="dto">項目Dto</param>
    private static IVFGameObjectBuilder CreateBuilder(StorySeekItemDto dto, Action<VFFlickDirection> flickDelegate)
    {
        var isSetRotation = false;
        var isDestroy = false;
        GameObject itemGameObject = null;

        var builder = new VFButtonBuilder();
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

        builder.LocalPosition = dto.Position;

        // All three button tints are white, so hovering or pressing does not recolour the item.
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;

        builder.AddSetting +=
            (gameObject) =>
            {
                // スキップ時にゲームオブジェクト取得できるように
                ItemGameobject = gameObject;
                itemGameObject = gameObject;

                // 証拠を取りだし済みか
                if (EvidenceBarPrefs.IsGain(dto.EvidenceId) && dto.IsTakeOut)
                {
                    // A take-out item whose evidence is already gained is flagged for destruction
                    // right after building, so it does not reappear.
                    isDestroy = true;
                }
            };

        builder.UpdateRotation +=
            () =>
            {
                // The DTO rotation is returned only on the first call; every later call returns a
                // zero vector.
                if (!isSetRotation)
                {
                    isSetRotation = true;
                    return new Vector3(0, 0, dto.Rotation);
                }
                else
                {
                    return Vector3.zero;
                }
            };

        builder.OnClick +=
            () =>
            {
                // 証拠を獲得済みのときは何もしない
                if (EvidenceBarPrefs.IsGain(dto.EvidenceId))
                {
                    UnityEngine.Debug.Log("証拠を獲得済みのため、何もしない.");
                    return;
                }

                var builderOfSearchEffect = new SearchEffectBuilder();
                // The evidence-gain effect is appended to the DTO's own list only when the item
                // has no extra builders. With extra builders, OtherAction returns early and no
                // evidence notice follows either.
                if (dto.EvidenceId > 0 && dto.ChildrenOthers.Count == 0)
                {
                    var searchEffectOfEvidence = CreateGetEvidenceSearchEffect(dto.EvidenceId);
                    dto.SearchEffectList.Add(searchEffectOfEvidence);
                }
                builderOfSearchEffect.SearchEffectList = dto.SearchEffectList;
                builderOfSearchEffect.Callback +=
                    () =>
                    {
                        // Restores the shared static to this item's object, because other items
                        // built since may have overwritten it and OtherAction parents new children
                        // to it.
                        ItemGameobject = itemGameObject;
                        // Extra builders or a next background end the callback here, so IsTakeOut
                        // and the evidence notice apply only to items with neither.
                        if (OtherAction(dto))
                        {
                            return;
                        }

                        if (dto.IsTakeOut)
                        {
                            isDestroy = true;
                        }

                        if (dto.EvidenceId > 0)
                        {
                            // 証拠獲得吹き出し
                            var effect = new NoticeSearchEffect()
                            {
                                Text = Message.NoticeGetEvidence
                            };
                            effect.Create(null);
                        }
                    };

                builderOfSearchEffect.Create();
            };

        builder.IsDestroy +=
            () =>
            {
                return isDestroy;
            };

        if (flickDelegate != null)
        {
            // Flick handling is added only when a parent layer passes a delegate, as
            // StorySeekForwardAngleBuildHelper does for its items.
            builder.OnFlick += flickDelegate;
            builder.FlickThreshold = 15f;
        }

        return builder;
    }

    #region 証拠獲得

    /// <summary>
    /// 証拠獲得捜査演出
    /// </summary>
    /// <param name="evidenceId">証拠ID</param>
    /// <returns>証拠獲得捜査演出</returns>
    private static GetEvidenceSearchEffect CreateGetEvidenceSearchEffect(int evidenceId)
    {
        // The effect is set not to close on tap and to take no screenshot. Its icon texture is
        // assigned by the evidence DAO's callback.
        var effect = new GetEvidenceSearchEffect();
        effect.EvidenceId = evidenceId;
        effect.IsTapClose = false;
        effect.IsScreenShot = false;

        var dao = new StorySeekGetEvidenceDao(
            ResourceSqlite.Evidence,
            (texture) =>
            {
                effect.IconTexture = texture;
            },
            evidenceId);

        dao.Execute();

        return effect;
    }

    #endregion

    /// <summary>
    /// その他の動作
    /// </summary>
    /// <param name="dto">項目Dto</param>
    /// <returns>その他の動作</returns>
    private static bool OtherAction(StorySeekItemDto dto)
    {
        // 生成設定があれば、それを実行
        if (dto.ChildrenOthers != null && dto.ChildrenOthers.Count != 0)
        {
            // Extra builders take precedence over a next background; either case returns true so
            // the caller stops.
            foreach (var child in dto.ChildrenOthers)
            {
                child.Create(ItemGameobject);
            }

            return true;
        }

        if (dto.NextBackgroundDto != null)
        {
            // No parent is passed, so the new background goes under the session's view parent.
            StorySeekForwardAngleBuildHelper.Create(dto.NextBackgroundDto);

            return true;
        }

        return false;
    }
}

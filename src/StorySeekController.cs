/*
 * Drives a row of room views that the player flicks left and right. On start it reads the room
 * list from the session, decides whether indices wrap, and builds the current view and its
 * neighbors. Each view builder then slides itself one display width per index change, loads or
 * unloads atlases as it enters or leaves the center, and destroys itself two widths away. Flicks
 * reported by any view are stored in FlickDirection, and the next Update turns that one flick into
 * an index change plus one new view on the far side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySeekController : MonoBehaviour
{
    /// <summary>
    /// Read from the session on each access, so OnStart and OnUpdate do nothing while the session
    /// holds no room dto.
    /// </summary>
    private StorySeekRoomDto RoomDto
    {
        get
        {
            return SessionManager.StorySeek.CurrentRoomDto;
        }
    }

    private enum ViewCreatePositionIndex
    {
        Left = -1,
        Center = 0,
        Right = 1
    }

    private const int MinIndex = 0;

    private IList<StorySeekHomeAngleDto> HomeDtoList;

    private bool IsLoop;

    private int IndexLength;

    private int MaxIndex;

    private int _CurrentIndex;
    private int CurrentIndex
    {
        get
        {
            // The stored index is wrapped into 0..IndexLength-1 on read and on write even when
            // looping is off; without looping, OnFlick blocks flicks past either end, so flicks
            // alone never need that wrap.
            return LoopIndex(_CurrentIndex);
        }
        set
        {
            _CurrentIndex = LoopIndex(value);
        }
    }

    /// <summary>
    /// Pending flick from a view callback, or null for none; OnUpdate consumes it and clears it on
    /// the next frame.
    /// </summary>
    private VFFlickDirection? FlickDirection;

    private void Start()
    {
        try
        {
            OnStart();
        }
        catch (Exception ex)
        {
            VFSettingManager.Delegate.HandleError(ex);
        }
    }

    private void Update()
    {
        try
        {
            OnUpdate();
        }
        catch (Exception ex)
        {
            VFSettingManager.Delegate.HandleError(ex);
        }
    }

    private void OnStart()
    {
        if (RoomDto == null)
        {
            return;
        }

        HomeDtoList = RoomDto.HomeDtoList;

        // HomeAngleObject の データ数
        if (HomeDtoList != null && HomeDtoList.Count > 0)
        {
            IndexLength = HomeDtoList.Count;

            // 2件以下ならループ無効
            if (IndexLength < 3)
            {
                // With one or two rooms looping is forced off, whatever the room dto says; with
                // two rooms at index 0, for example, a wrapped left neighbor would be room 1, the
                // same room as the right neighbor.
                IsLoop = false;
            }
            else
            {
                IsLoop = RoomDto.IsLoop;
            }

            // 0基数できるので、ー1を設定する
            MaxIndex = IndexLength - 1;
        }

        // 初期表示部屋
        CurrentIndex = RoomDto.StartIndex;

        // Center is built first, then the neighbors at offsets -1 and +1; without looping a
        // neighbor outside 0..MaxIndex is skipped, so at StartIndex 0 only the right one is built.
        CreateView(ViewCreatePositionIndex.Center);
        CreateView(ViewCreatePositionIndex.Left);
        CreateView(ViewCreatePositionIndex.Right);

        FlickDirection = null;
    }

    private void OnUpdate()
    {
        if (RoomDto == null)
        {
            return;
        }

        if (FlickDirection != null)
        {
            // A left flick advances the index and builds the next room off-screen on the right,
            // while the views already present slide left through their own UpdatePosition.
            switch ((VFFlickDirection)FlickDirection)
            {
                case VFFlickDirection.Left:
                    CurrentIndex++;
                    CreateView(ViewCreatePositionIndex.Right);
                    break;
                case VFFlickDirection.Right:
                    CurrentIndex--;
                    CreateView(ViewCreatePositionIndex.Left);
                    break;
            }
            FlickDirection = null;
        }
    }

    private int LoopIndex(int index)
    {
        // Mathf.Repeat gives a value in [0, IndexLength); with 5 rooms, for example, -1 becomes 4
        // and 5 becomes 0.
        return (int)Mathf.Repeat(index, IndexLength);
    }

    private int RelativeIndex(int fromIndex, int toIndex)
    {
        // Adds an offset and wraps only when looping, so a non-looping result can fall outside the
        // list; CreateView range-checks it.
        int index = fromIndex + toIndex;
        if (IsLoop)
        {
            return LoopIndex(index);
        }
        return index;
    }

    /// <summary>
    /// Counts the steps from fromIndex to toIndex, forward when isPositive is true and backward
    /// otherwise, after wrapping both. With looping the count goes around the end: with 5 rooms,
    /// from 4 to 1 is 2 forward and 3 backward. Without looping it is a plain difference and can be
    /// negative.
    /// </summary>
    private int DifferentialIndex(int fromIndex, int toIndex, bool isPositive = true)
    {
        int loopFromIndex = LoopIndex(fromIndex);
        int loopToIndex = LoopIndex(toIndex);

        if (loopFromIndex == loopToIndex)
        {
            return 0;
        }

        if (IsLoop)
        {
            bool isFromIndexSmall = loopFromIndex < loopToIndex;

            if (isPositive)
            {
                if (isFromIndexSmall)
                {
                    return loopToIndex - loopFromIndex;
                }
                return IndexLength - loopFromIndex + loopToIndex;
            }
            else
            {
                if (isFromIndexSmall)
                {
                    return IndexLength - loopToIndex + loopFromIndex;
                }
                return loopFromIndex - loopToIndex;
            }
        }

        return isPositive ? loopToIndex - loopFromIndex : loopFromIndex - loopToIndex;
    }

    private void CreateView(ViewCreatePositionIndex type)
    {
        // The enum value serves as the offset, so Left, Center and Right read the rooms at -1, 0
        // and +1 from CurrentIndex.
        int index = RelativeIndex(CurrentIndex, type.GetHashCode());

        if (!IsLoop)
        {
            if (index < 0 || MaxIndex < index)
            {
                return;
            }
        }

        CreateViewBuilder(type, index).Create(SessionManager.StorySeek.ViewParent);
    }

    private IVFGameObjectBuilder CreateViewBuilder(ViewCreatePositionIndex type, int createIndex)
    {
        // 生成時の CurrentIndex ( クラス外で保持することで更新されない )
        int viewCurrentIndex = CurrentIndex;

        int diffLeftIndex = 0;
        int diffRightIndex = 0;

        // Views start one display width apart: -1, 0 or +1 times the width, by position type.
        float localX = type.GetHashCode() * ScreenUtil.DisplayWidth;
        float startX = localX;
        float endX = localX;
        bool isSetEndX = false;

        // The closure captures viewCurrentIndex, so OnFlick sees the index as UpdatePosition later
        // updates it, not only its value at creation.
        Action<VFFlickDirection> flickDelegate = delegate (VFFlickDirection direction)
        {
            OnFlick(direction, viewCurrentIndex);
        };

        StorySeekHomeAngleDto dto = HomeDtoList[createIndex];

        VFGameObjectBuilder builder = new VFGameObjectBuilder();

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

        builder.LocalPosition = new VFPosition(localX, 0, 0);
        builder.LocalEulerAngles = new Vector3(0, 0, dto.Rotation);

        builder.AddSetting += delegate(GameObject gameObject)
        {
            // Add items
            if (dto.ChildrenItems != null && dto.ChildrenItems.Count > 0)
            {
                foreach (StorySeekItemDto itemDto in dto.ChildrenItems)
                {
                    StorySeekItemBuildHelper.Create(itemDto, gameObject, flickDelegate);
                }
            }
            // Add others
            if (dto.ChildrenOthers != null && dto.ChildrenOthers.Count > 0)
            {
                foreach (IVFGameObjectBuilder childBuilder in dto.ChildrenOthers)
                {
                    if (childBuilder is VFGameObjectBuilder)
                    {
                        VFGameObjectBuilder flickableBuilder = (VFGameObjectBuilder)childBuilder;
                        flickableBuilder.OnFlick += flickDelegate;
                        flickableBuilder.FlickThreshold = 15.0f;
                        flickableBuilder.Create(gameObject);
                    }
                    else
                    {
                        childBuilder.Create(gameObject);
                    }
                }
            }

            // 前に出るObject は一番手前の Room しか必要がないため、ここで Dto にLoadを挟める
            if (type == ViewCreatePositionIndex.Center)
            {
                VFAtlasManager.Load(dto.ForwardAtlas);
            }
        };

        // ==========================================

        builder.Update += delegate
        {
            // Each frame the view's distance from the current index is measured both ways, and a
            // value of 1 on one side picks the slide direction. With the view at 2 and the index
            // moved to 3, for example, the backward distance is 1, so the view slides left.
            diffLeftIndex = DifferentialIndex(CurrentIndex, viewCurrentIndex, false);
            diffRightIndex = DifferentialIndex(CurrentIndex, viewCurrentIndex, true);
        };

        // 2部屋以上離れると、破棄
        builder.IsDestroy += delegate
        {
            // A view is destroyed once it has slid two display widths away from the center.
            return Mathf.Abs(localX) >= 2 * ScreenUtil.DisplayWidth;
        };

        builder.AfterDestroy += delegate
        {
            // The home atlas is unloaded on destroy only when there are more than three rooms;
            // with three or fewer it stays loaded.
            if (IndexLength > 3)
            {
                VFAtlasManager.Unload(dto.HomeAtlas);
            }
        };

        // 動的に必要なのでここで定義
        builder.UpdatePosition += delegate
        {
            // 生成時の viewCurrentIndex と 現在の CurrentIndex が一致していれば移動不要
            if (viewCurrentIndex == CurrentIndex)
            {
                return new VFPosition(localX, 0, 0);
            }

            // 移動先の座標を一度だけ確定させる
            if (!isSetEndX)
            {
                if (diffLeftIndex == 1)
                {
                    // 左に移動している
                    endX = localX - ScreenUtil.DisplayWidth;
                } else if (diffRightIndex == 1)
                {
                    // 右に移動している
                    endX = localX + ScreenUtil.DisplayWidth;
                }

                // An end position of zero is the center, so the forward atlas is loaded for the
                // view arriving there and unloaded for any other destination.
                if (endX == 0)
                {
                    VFAtlasManager.Load(dto.ForwardAtlas);
                }
                else
                {
                    VFAtlasManager.Unload(dto.ForwardAtlas);
                }

                isSetEndX = true;
            }

            // The step is tried first; once it passes endX in the direction of travel, the view
            // snaps to endX, takes on the current index and stops until the index changes again.
            float calcX = TranslateX(startX, endX, localX);

            // xの位置を保持
            if (diffLeftIndex == 1 && calcX < endX || diffRightIndex == 1 && endX < calcX)
            {
                // 位置保持して、停止する
                viewCurrentIndex = CurrentIndex;
                localX = endX;
                startX = localX;
                isSetEndX = false;
                return new VFPosition(localX, 0, 0);
            }

            localX = TranslateX(startX, endX, localX);
            return new VFPosition(localX, 0, 0);
        };

        // フリック時
        builder.OnFlick += flickDelegate;
        // Only horizontal flicks are reported, with a threshold of 15; the VFGameObjectBuilder
        // children in ChildrenOthers get the same threshold and delegate.
        builder.FlickType = VFFlickType.LeftRight;
        builder.FlickThreshold = 15.0f;

        return builder;
    }

    private void OnFlick(VFFlickDirection direction, int viewCurrentIndex)
    {
        // 一部屋しかない場合は移動させない
        if (IndexLength == 1)
        {
            return;
        }
        // A view whose captured index lags CurrentIndex, that is one still sliding, has its flicks
        // ignored.
        if (direction == VFFlickDirection.Center || viewCurrentIndex != CurrentIndex)
        {
            return;
        }
        // ループしない場合の処理
        if (!IsLoop)
        {
            // 自分が最初で右方向へスクロールしようとしたとき
            // 自分が最後で左方向へスクロールしようとしたとき
            if (CurrentIndex == MinIndex && direction == VFFlickDirection.Right
                || CurrentIndex == MaxIndex && direction == VFFlickDirection.Left)
            {
                FlickDirection = null;
                return;
            }
            FlickDirection = direction;
        }
        else
        {
            FlickDirection = direction;
        }
    }

    private float TranslateX(float startX, float endX, float currentX)
    {
        // Moves 5000 units per second, its sign set by whether the slide started left of its end;
        // at 60 frames per second that is about 83 units per frame.
        float moveX = Time.deltaTime * 5000;
        if (startX < endX)
        {
            return currentX + moveX;
        }

        return currentX - moveX;
    }
}

/*
 * Turns a list of SNS comments into UI builders: for each comment an icon, a name label, an
 * optional body label, a date label and a background block. Positions are worked out only when
 * each builder's AddSetting callback runs. The callbacks share two static values,
 * BlockBackgroundHeight for the comment being laid out and _BottomPositionY for where the next
 * comment starts, so they must run in list order, with the background last. Each background also
 * drives a per-block state machine in Update. It stops the scroll when the block comes into place,
 * covers the screen with a mask, waits for a tap or a timeout, then either plays a search effect
 * or restarts the scroll. Reset must run before a new list is built.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsCommentBuildHelper
{
    //========================================
    // 列挙体
    //========================================
    private enum Depth
    {
        CommentBackground,
        CommentIcon,
        CommentNameButton,
        CommentNameLabel,
        CommentBodyLabel,
        CommentDateLabel,
        CommentMaskButton
    }

    private enum Status
    {
        /// <summary>
        /// Block states: Disable means nothing more to do. Standby waits for the scroll to reach
        /// the block. Wait has the scroll stopped, the mask shown and the timer running. Execute
        /// finishes on the next Update.
        /// </summary>
        Disable,
        Standby,
        Wait,
        Execute
    }

    //========================================
    // 定数
    //========================================
    private const float SpaceHeight = 5.0f;
    /// <summary>
    /// Seconds the scroll stays stopped in Wait before the block moves on without a tap.
    /// </summary>
    private const float WaitTime = 0.5f;

    //========================================
    // プロパティ
    //========================================
    private static float _BottomPositionY;

    /// <summary>
    /// Content height of the comment being laid out. The name label resets it, the body and date
    /// labels add to it, and the background reads it.
    /// </summary>
    private static float BlockBackgroundHeight;

    /**
     * 下部の位置
     */
    public static float BottomPositionY
    {
        get
        {
            // _BottomPositionY is a relative offset, zero after Reset and only decreased by the
            // backgrounds. It is added to the post's bottom, so comments stack below the post.
            return StorySnsPostBuildHelper.BottomPositionY + _BottomPositionY;
        }
    }

    //========================================
    // メソッド
    //========================================
    /**
     * ビルダーリストの作成
     * 
     * @return Builder[]
     */
    public static IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsCommentDto> dtoList)
    {
        // Each comment yields builders in the order icon, name, optional body, date, background.
        // The order matters because later callbacks read the height that earlier ones stored. A
        // comment with a null or empty body yields four builders instead of five.
        var list = new List<IVFGameObjectBuilder>();
        foreach (var dto in dtoList)
        {
            list.Add(CreateIconBuilder(dto.Icon));
            list.Add(CreateNameLabelBuilder(dto.Name, dto.TimelineId));
            if (!string.IsNullOrEmpty(dto.Body))
            {
                list.Add(CreateBodyLabelBuilder(dto.Body));
            }
            list.Add(CreateDateLabelBuilder(dto.Date));
            list.Add(CreateBlockBackgroundBuilder(dto));
        }
        return list;
    }
    
    /**
     * リセット
     */
    public static void Reset()
    {
        // Without this, the next list would continue below the previous comments and start with a
        // stale height.
        _BottomPositionY = 0.0f;
        BlockBackgroundHeight = 0.0f;
    }

    //========================================
    // メソッド（プライベート）
    //========================================
    /**
     * アイコンのビルダー例の作成
     * 
     * @return VFGameObjectBuilder
     */
    private static IVFGameObjectBuilder CreateIconBuilder(IVFTexture icon)
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.CommentIcon;

        builder.Texture = icon;
        builder.Width = 60;
        builder.Height = 60;
        builder.AddSetting += gameObject =>
        {
            // The icon centre sits (60 + 10) / 2 = 35 below the block top. It reads only the
            // bottom position, so it can run before the name label resets the height.
            var y = BottomPositionY - (builder.Height + 10.0f) / 2;
            builder.LocalPosition = new VFPosition(-170.0f, y, 0.0f);
        };

        return builder;
    }

    /**
     * 名前ラベルのビルダーの作成
     * 
     * @param name ユーザ名
     * @param timelineId タイムラインID
     * @return VFLabelBuilder
     */
    private static IVFGameObjectBuilder CreateNameLabelBuilder(string name, int? timelineId)
    {
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.CommentNameLabel;

        builder.Message = new VFMessage(StringUtil.ReplaceUserName(name));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = StringUtil.HexToColor("#126c87");
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // The timeline button is added as a child of the label only when timelineId has a
            // value. It is as wide as the label and 30 high.
            if (timelineId.HasValue)
            {
                var dto = new StorySnsSceneDto();
                dto.HeaderTitle = Message.StorySnsHeaderTimeline;
                dto.Type = StorySnsType.Timeline;
                dto.TimelineId = timelineId;
                var buttonBuilder = CreateButtonNameBuilder(dto, builder.Width);
                buttonBuilder.Create(gameObject, null);
            }
            // Example: a label 24 high at scale 1 gets y = bottom − 22 and sets
            // BlockBackgroundHeight to 34. The height is assigned here rather than added to, which
            // starts the count for a new comment. The x formula puts the label's left edge at
            // −130.
            var y = BottomPositionY - 10.0f - (builder.Height * builder.LocalScale.y / 2.0f);
            builder.LocalPosition = new VFPosition(-130.0f + (builder.Width * builder.LocalScale.x / 2.0f), y, 0.0f);
            BlockBackgroundHeight = builder.Height * builder.LocalScale.y + 10.0f;
        };

        return builder;
    }

    /**
     * タイムライン遷移ボタンビルダーの作成
     * 
     * @param dto 遷移先シーンのデータ転送オブジェクト
     * @param width ボタンの幅
     * @return VFButtonBuilder
     */
    private static IVFGameObjectBuilder CreateButtonNameBuilder(StorySnsSceneDto dto, int width)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CommentNameButton;
        builder.Width = width;
        builder.Height = 30;
        builder.OnClick = () =>
        {
            // A tap opens the timeline scene described by dto.
            StorySnsMoveHelper.ToLink(dto);
        };

        return builder;
    }

    /**
     * 本文ラベルのビルダーの作成
     * 
     * @param body 本文
     * @return VFLabelBuilder
     */
    private static IVFGameObjectBuilder CreateBodyLabelBuilder(string body)
    {
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.CommentBodyLabel;

        builder.Message = new VFMessage(StringUtil.ReplaceUserName(body));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Width = 340;
        builder.MaxLine = 100;
        // Width is fixed at 340, and the height grows with the text, up to 100 lines.
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.AddSetting += gameObject =>
        {
            // The body sits below everything measured so far, with a 10 gap. Example: with
            // BlockBackgroundHeight 34 and a body 50 high, y = bottom − 34 − 25 − 10 = bottom −
            // 69, and the height grows to 94.
            var y = BottomPositionY - BlockBackgroundHeight - (builder.Height * builder.LocalScale.y / 2.0f) - 10.0f;
            builder.LocalPosition = new VFPosition(40.0f, y, 0.0f);
            BlockBackgroundHeight += builder.Height * builder.LocalScale.y + 10.0f; 
        };

        return builder;
    }

    /**
     * 日付ラベルのビルダーの作成
     * 
     * @param date 日付
     * @return VFLabelBuilder
     */
    private static IVFGameObjectBuilder CreateDateLabelBuilder(string date)
    {
        var builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.CommentDateLabel;

        builder.Message = new VFMessage(date);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 16;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject =>
        {
            // The date stacks the same way as the body, with its left edge at −130 like the name
            // label, and it adds its own height plus 10.
            var y = BottomPositionY - BlockBackgroundHeight - (builder.Height * builder.LocalScale.y / 2.0f) - 10.0f;
			builder.LocalPosition = new VFPosition(-130.0f + (builder.Width * builder.LocalScale.x / 2.0f), y, 0.0f);
			BlockBackgroundHeight += builder.Height * builder.LocalScale.y + 10.0f; 	
        };

        return builder;
    }

    /**
     * ブロック背景のビルダーの作成
     * 
     * @param commentDto コメントデータ転送オブジェクト
     * @return VFGameObjectBuilder
     */
    private static IVFGameObjectBuilder CreateBlockBackgroundBuilder(StorySnsCommentDto commentDto)
    {
        var executeDistance = 0.0f;
        var waitTime = 0.0f;

        // Each block keeps its own status, trigger distance and timer in closure variables that
        // the callbacks below share.
        var status = Status.Standby;

        var isMaskDestroy = new System.Func<bool>(() =>
        {
            // The mask panel receives this predicate, which turns true once the block leaves Wait,
            // whether by timeout or by a tap.
            return status != Status.Wait;
        });
        var clickMaskAction = new System.Action(() =>
        {
            status = Status.Execute;
        });

        // In search mode, a comment with no effect set starts out Disabled and never stops the
        // scroll.
        if (SessionManager.StorySns.IsSearch && commentDto.EffectSetId == 0)
        {
            status = Status.Disable;
        }

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.CommentBackground;

        builder.Sprite = StorySnsAtlas.PostBackground;
        builder.AddSetting += gameObject =>
        {
            var sprite = gameObject.GetComponent<UISprite>();
            sprite.type = UIBasicSprite.Type.Sliced;
            // The background is 440 wide and 20 taller than its content, and its collider is given
            // the same size.
            sprite.SetDimensions(440, (int)BlockBackgroundHeight + 20);
            var boxCollider = gameObject.GetComponent<BoxCollider>();
            boxCollider.size = new Vector3(440, BlockBackgroundHeight + 20);

            var y = BottomPositionY - BlockBackgroundHeight / 2.0f;
            builder.LocalPosition = new VFPosition(0.0f, y, 0.0f);
            // The next comment starts 25 below this block (a 10 gap plus 15). Example: a height of
            // 94 moves the bottom down by 119.
            _BottomPositionY -= BlockBackgroundHeight + 10.0f + 15.0f;
            // The scroll position at which this block triggers. Example: with y = −300,
            // DisplayHeight 960 and height 100, the distance is 96 − (−300 + 480) + 50 = −34.
            executeDistance = 96.0f - (y + ScreenUtil.DisplayHeight / 2.0f) + (BlockBackgroundHeight / 2.0f);
        };

        builder.Update = () =>
        {
            switch (status)
            {
                case Status.Disable:
                    break;
                case Status.Standby:
                    // The block triggers once the scroll position plus 4 reaches executeDistance.
                    // It then stops the scroll and shows the full-screen mask, and the change to
                    // Wait makes this happen only once.
                    if (StorySnsScrollBuildHelper.PositionY + 4.0f >= executeDistance)
                    {
                        StorySnsScrollBuildHelper.Stop();
                        status = Status.Wait;
                        var maskPanelBuilder = CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction);
                        maskPanelBuilder.Create();
                    }
                    break;
                case Status.Wait:
                    // Frame time adds up until it reaches 0.5 s. A tap on the mask sets Execute
                    // sooner through clickMaskAction.
                    if (waitTime < StorySnsCommentBuildHelper.WaitTime)
                    {
                        waitTime += Time.deltaTime;
                    }
                    else
                    {
                        status = Status.Execute;
                    }
                    break;
                case Status.Execute:
                    // The effect runs only in search mode and only once per EffectSetId. Its
                    // callback records it and restarts the scroll. Otherwise the scroll restarts at
                    // once. Either way the block goes to Disable.
                    if (SessionManager.StorySns.IsSearch && !StorySnsPrefs.IsSaved(commentDto.EffectSetId))
                    {
                        if (commentDto.EffectSetId != 0)
                        {
                            var myBuilder = new SearchEffectBuilder();
                            myBuilder.EffectSetId = commentDto.EffectSetId;
                            myBuilder.Sqlite = ResourceSqlite.StorySns;
                            myBuilder.Callback += () =>
                            {
                                StorySnsPrefs.Save(commentDto.EffectSetId);
                                Debug.Log(commentDto.EffectSetId + "のイベント実行を保存しました。");
                                StorySnsScrollBuildHelper.Start();
                            };
                            Debug.Log("演出セットID" + myBuilder.EffectSetId + "をセットする");
                            myBuilder.Create();
                        }
                        status = Status.Disable;
                    }
                    else
                    {
                        StorySnsScrollBuildHelper.Start();
                        status = Status.Disable;
                    }
                    break;
            }
        };

        return builder;
    }

    /**
     * マスクパネルのビルダーの作成
     * 
     * @param isDestory 破棄判定を行うデリゲート
     * @param onClick クリック処理を行うデリゲート
     * @return VFPanelBuilder
     */
    private static IVFPanelBuilder CreateMaskPanelBuilder(System.Func<bool> isDestroy, System.Action onClick)
    {
        var builder = new VFPanelBuilder();

        builder.NameAndDepth = PanelDepth.PopupMask;
        // The panel takes the block's predicate as its removal condition.
        builder.IsDestroy += isDestroy;
        builder.Children.Add(CreateMaskButtonBuilder(onClick));

        return builder;
    }

    /**
     * マスクボタンのビルダーの作成
     * 
     * @param onClick クリック処理を行うデリゲート
     * @return VFButtonBuilder
     */
    private static IVFGameObjectBuilder CreateMaskButtonBuilder(System.Action onClick)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CommentMaskButton;
        builder.LocalPosition = new VFPosition(0.0f, 0.0f, 0.0f);
        // The mask button covers the whole display, so a tap anywhere ends the wait.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.OnClick += onClick;

        return builder;
    }
}

/*
 * Lays out the scrolling list of story SNS posts and drives a once-per-effect-set trigger for each
 * post. For each post, CreateBuilderList emits icon, title, date, optional body, thumbnail and
 * comment builders, then the block background. Their AddSetting callbacks share the static
 * BlockBackgroundHeight and _BottomPositionY: each element is placed relative to the running list
 * bottom, and the background sizes itself to the accumulated height and moves that bottom down.
 * StorySnsMoveHelper calls Reset before each move. The background's Update stops the scroll at a
 * set position, shows a mask and starts a search effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsPostBuildHelper
{
    private enum Depth
    {
        PostBackground,
        PostIcon,
        PostNameButton,
        PostImageThumbnailButton,
        PostCommentButton,
        PostNameLabel,
        PostDateLocationLabel,
        PostBodyLabel,
        PostCommentLabel,
        PostLikeLabel,
        PostMaskButton
    }

    private enum Status
    {
        /// <summary>
        /// 処理無し
        /// </summary>
        Disable,
        /// <summary>
        /// 核画面範囲に入っているかの判定スタート地点
        /// </summary>
        Standby,
        /// <summary>
        /// 待機中
        /// </summary>
        Wait,
        /// <summary>
        /// 検索演出実行
        /// </summary>
        Execute
    }

    /// <summary>
    /// Running offset below the timeline's bottom. Each finished block lowers it by its height plus
    /// SpaceHeight, so it only decreases until Reset.
    /// </summary>
    private static float _BottomPositionY;

    /// <summary>
    /// Height of the post block being laid out. The icon's callback restarts it, the body,
    /// thumbnail and comment callbacks grow it, and the background reads the total.
    /// </summary>
    private static float BlockBackgroundHeight;
    
    private const float SpaceHeight = 15f;

    private const float WaitTime = 0.5f;


    /// <summary>
    /// Absolute Y of the current list bottom; for example, a timeline bottom of 100 and an offset
    /// of -250 give -150.
    /// </summary>
    public static float BottomPositionY
    {
        get { return StorySnsTimelineBuildHelper.BottomPositionY + _BottomPositionY; }
    }

    public IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsPostDto> postDtoList)
    {
        var builderList = new List<IVFGameObjectBuilder>();
        foreach (var postDto in postDtoList)
        {
            // The icon and title of a post share this one timeline scene for the post's
            // TimelineId.
            var sceneDto = new StorySnsSceneDto();
            sceneDto.HeaderTitle = Message.StorySnsHeaderTimeline;
            sceneDto.Type = StorySnsType.Timeline;
            sceneDto.TimelineId = postDto.TimelineId;

            builderList.Add(CreateIconBuilder(sceneDto, postDto.Icon));
            builderList.Add(CreateTitleLabelBuilder(sceneDto, postDto));
            builderList.Add(CreateDateLocationLabelBuilder(postDto.DateLocation));
            // The optional parts are: the body only when it is non-empty, the thumbnail only when
            // both images exist, and the comment count only when it is positive and the current
            // scene is not already a comment scene.
            if (!String.IsNullOrEmpty(postDto.Body)) builderList.Add(CreateBodyLabelBuilder(postDto.Body));
            if (postDto.ImageThumbnail != null && postDto.ZoomImage != null) builderList.Add(CreateImageThumbnailButtonBuilder(postDto));
            if (postDto.CommentCount > 0 && SessionManager.StorySns.CurrentSceneDto.Type != StorySnsType.Comment) builderList.Add(CreateCommentLabelBuilder(postDto.CommentCount.ToString(), postDto.Title, postDto.TimelineId, postDto.PostId));
            // Added last for its post; its callback reads the finished BlockBackgroundHeight and
            // then lowers _BottomPositionY for the next post.
            builderList.Add(CreateBlockBackgroundBuilder(postDto));
        }

        return builderList;
    }

    public static void Reset()
    {
        // Zeroing both fields makes the next layout start again at the timeline helper's bottom.
        BlockBackgroundHeight = 0;
        _BottomPositionY = 0;
    }

    private IVFGameObjectBuilder CreateIconBuilder(StorySnsSceneDto sceneDto, IVFTexture icon)
    {
        // Declared before assignment so the AddSetting lambda can read the builder's own Height
        // and set its position.
        VFButtonBuilder builder = null;
        builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.PostIcon,
            Texture = icon,
            Width = 60,
            Height = 60,
            AddSetting = gameObject =>
            {
                // Starts a new block by assignment rather than addition: 60 + 30 = 90, and the
                // icon is centred 45 below the current bottom.
                BlockBackgroundHeight = builder.Height + 30;
                var positionY = BottomPositionY - BlockBackgroundHeight * 0.5f;
                builder.LocalPosition = new VFPosition(-170, positionY, 0);
            }
        };
        // The icon links regardless of TimelineId, while the title gets its name button only when
        // TimelineId is set.
        builder.OnClick = () => StorySnsMoveHelper.ToLink(sceneDto);
        return builder;
    }

    private IVFGameObjectBuilder CreateTitleLabelBuilder(StorySnsSceneDto sceneDto, StorySnsPostDto postDto)
    {
        VFLabelBuilder builder = null;
        builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.PostNameLabel,
            Message = new VFMessage(StringUtil.ReplaceUserName(postDto.Title)),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Style = FontStyle.Normal,
            FontColor = StringUtil.HexToColor("#126c87"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeFreely,
            AddSetting = gameObject =>
            {
                // The name button is created as a child of the label's object and is as wide as
                // the label, so clicking the name opens the post's timeline.
                if (postDto.TimelineId != null)
                    CreateNameButtonBuilder(sceneDto, builder.Width).Create(gameObject);
                // The text's bottom sits SpaceHeight below the block's top edge, and the X keeps
                // the label's left edge at -130 whatever its width.
                var positionY = BottomPositionY - SpaceHeight - builder.Height * builder.LocalScale.y;
                builder.LocalPosition = new VFPosition(-130 + builder.Width * builder.LocalScale.x * 0.5f, positionY, 0);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateNameButtonBuilder(StorySnsSceneDto sceneDto, int width)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.PostNameButton,
            Width = width,
            Height = 30,
            AddSetting = gameObject =>
            {
                // Doubles the collider's height and keeps its width, enlarging the hit area
                // without changing the button's size.
                gameObject.GetComponent<BoxCollider>().size = new Vector3(gameObject.GetComponent<BoxCollider>().size.x,
                    gameObject.GetComponent<BoxCollider>().size.y * 2);
            }
        };
        builder.OnClick = () => StorySnsMoveHelper.ToLink(sceneDto);
        return builder;
    }

    private IVFGameObjectBuilder CreateDateLocationLabelBuilder(string dateLocation)
    {
        VFLabelBuilder builder = null;
        builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.PostDateLocationLabel,
            Message = new VFMessage(dateLocation),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#959595"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeFreely,
            AddSetting = gameObject =>
            {
                // Fixed at 60 below the block top (15 + 45). It does not grow the block, since the
                // icon's 90 already spans title and date.
                var positionY = BottomPositionY - SpaceHeight - 45;
                builder.LocalPosition = new VFPosition(-130 + builder.Width * builder.LocalScale.x * 0.5f, positionY, 0);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateBodyLabelBuilder(string body)
    {
        VFLabelBuilder builder = null;
        builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.PostBodyLabel,
            Message = new VFMessage(StringUtil.ReplaceUserName(body)),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Left,
            Width = 400,
            MaxLine = 100,
            Overflow = UILabel.Overflow.ResizeHeight,
            AddSetting = gameObject =>
            {
                // Adds the scaled height plus 30. For example, a 40-high body turns 90 into 160
                // and is centred at bottom - 160 + 15 + 20 = bottom - 125, which leaves 15 below
                // it.
                BlockBackgroundHeight += builder.Height * builder.LocalScale.y + 30;
                var positionY = BottomPositionY - BlockBackgroundHeight + SpaceHeight + builder.Height * builder.LocalScale.y * 0.5f;
                builder.LocalPosition = new VFPosition(0, positionY, 0);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateImageThumbnailButtonBuilder(StorySnsPostDto postDto)
    {
        // AddSetting writes the thumbnail's Y here, and the click handler reads it to start the
        // zoom image from that point.
        float picturePositionY = 0;
        // Returned through IsEnabled. A click that starts a search effect sets it false, and
        // executedAction sets it true again after saving the effect set.
        bool isEnable = true;
        Action executedAction = () =>
        {
            StorySnsPrefs.Save(postDto.EffectSetId);
            isEnable = true;
            if (StorySnsPrefs.IsSaved(postDto.EffectSetId))
            {
                Debug.Log("PostId : " + postDto.PostId + " EffectSetId : " + postDto.EffectSetId + "のイベント実行を保存しました。");
            }
            else
            {
                Debug.Log("SaveEroor");
            }
        };
        VFButtonBuilder builder = null;
        builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.PostImageThumbnailButton,
            Texture = postDto.ImageThumbnail,
            AddSetting = gameobject =>
            {
                // Grows the block by the image height plus 15 and centres the image so its bottom
                // sits 15 above the new block bottom.
                BlockBackgroundHeight += builder.Height + SpaceHeight;
                picturePositionY = BottomPositionY - BlockBackgroundHeight + SpaceHeight + builder.Height / 2;
                builder.LocalPosition = new VFPosition(0, picturePositionY, 0);
            }
    };
        builder.OnClick += () =>
        {
            // Nothing opens without a zoom image. The post title is copied onto it, and its start
            // Y is shifted by the current scroll offset.
            if (postDto.ZoomImage == null || postDto.ZoomImage.Image == null) return;
            postDto.ZoomImage.Title = postDto.Title;
            postDto.ZoomImage.StartPosition = new VFPosition(0, picturePositionY - StorySnsScrollBuildHelper.OffsetY, 0);
            ZoomImageBuildHelper.CreateOnStorySns(postDto.ZoomImage);
            Debug.Log("演出セットID : " + postDto.EffectSetId + " 演出トリガータイプ(TriggerType) : " + postDto.TriggerType + "の投稿です");
            // Only in search mode, for an effect set not yet saved and with TriggerType 1;
            // TriggerType 0 effects are started by the background's scroll check instead.
            if (SessionManager.StorySns.IsSearch && !StorySnsPrefs.IsSaved(postDto.EffectSetId) && postDto.TriggerType == 1)
            {
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
                {
                    StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitTriggerFeeling);
                }
                isEnable = false;
                var searchEffectBuilder = new SearchEffectBuilder();
                Debug.Log("演出セットID(postDto):" + postDto.EffectSetId + "をセットする");
                searchEffectBuilder.CallerScene = Scene.Name.StorySns;
                searchEffectBuilder.EffectSetId = postDto.EffectSetId;
                searchEffectBuilder.Sqlite = ResourceSqlite.StorySns;
                searchEffectBuilder.Callback += executedAction;
                searchEffectBuilder.Create();
            }
        };
        // In this tutorial step, effect set 1's click is handed to the tutorial; the delegate
        // value read here already includes the handler added above.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00 && postDto.EffectSetId == 1)
        {
            StorySnsTutorialHelper.SetOnClickAction(StorySnsTutorialHelper.TutorialSns.TD00Arrow2, builder.OnClick);
        }
        builder.IsEnabled += () =>
        {
            return isEnable;
        };
        // Keeps the thumbnail white while it is disabled.
        builder.Disabled = Color.white;
        return builder;
    }

    private IVFGameObjectBuilder CreateCommentLabelBuilder(string commentCount, string title, int? timelineId, int postId)
    {
        VFLabelBuilder builder = null;
        builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.PostCommentLabel,
            Message = new VFMessage(String.Format(Message.StorySnsPostComment.Message, commentCount)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#e3007e"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeFreely,
            AddSetting = gameObject =>
            {
                // The comment link carries the post title as its header plus the post id; without
                // a timeline id, the count is shown but not clickable.
                if (timelineId != null)
                {
                    var sceneDto = new StorySnsSceneDto();
                    sceneDto.HeaderTitle = new VFMessage(title);
                    sceneDto.Type = StorySnsType.Comment;
                    sceneDto.TimelineId = timelineId;
                    sceneDto.PostId = postId;
                    CreateCommentButtonBuilder(sceneDto, builder.Width).Create(gameObject);
                }
                // The left edge is pinned at -200, and the Y works out like the body's, so the
                // label ends 15 above the grown block bottom.
                var positionX = -200 + builder.Width * builder.LocalScale.x * 0.5f;
                var positionY = BottomPositionY + SpaceHeight + builder.Height * builder.LocalScale.y * 0.5f;
                BlockBackgroundHeight += builder.Height * builder.LocalScale.y + 30;
                positionY -= BlockBackgroundHeight;
                builder.LocalPosition = new VFPosition(positionX, positionY, 0);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCommentButtonBuilder(StorySnsSceneDto sceneDto, int width)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.PostCommentButton,
            Width = width,
            Height = 30,
            AddSetting = gameObject =>
            {
                gameObject.GetComponent<BoxCollider>().size = new Vector3(gameObject.GetComponent<BoxCollider>().size.x,
                    gameObject.GetComponent<BoxCollider>().size.y * 2);
            }
        };
        builder.OnClick = () => StorySnsMoveHelper.ToLink(sceneDto);
        return builder;
    }

    private IVFGameObjectBuilder CreateBlockBackgroundBuilder(StorySnsPostDto postDto)
    {
        // Per-post closure state: executeDistance is the scroll position that fires the trigger,
        // waitTime is the time spent in Wait, and status is the current Status.
        float executeDistance = 0;
        float waitTime = 0f;
        Status status = Status.Standby;
        // Given to the mask panel as IsDestroy; it becomes true once status leaves Wait, whether
        // by timeout or by a click on the mask.
        Func<bool> isMaskDestroy = () => !(status == Status.Wait);
        Action clickMaskAction = () =>
        {
            status = Status.Execute;
        };

        // In search mode, a post without an effect set never stops the scroll. Outside search
        // mode, status still starts at Standby.
        if (SessionManager.StorySns.IsSearch && postDto.EffectSetId == 0)
        {
            status = Status.Disable;
        }
        VFGameObjectBuilder builder = null;
        builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PostBackground,
            Sprite = StorySnsAtlas.PostBackground,
            AddSetting = gameObject =>
            {
                var uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.type = UIBasicSprite.Type.Sliced;
                // Sized last, to the height that this post's earlier callbacks accumulated, at a
                // fixed width of 440, with the collider matched to it.
                uiSprite.SetDimensions(440, (int)BlockBackgroundHeight);
                gameObject.GetComponent<BoxCollider>().size = new Vector3(440, BlockBackgroundHeight);
                var positionY = BottomPositionY - BlockBackgroundHeight * 0.5f;
                builder.LocalPosition = new VFPosition(0, positionY, 0);
                // Moves the list bottom below this block plus a 15 gap; for example, a 160 block
                // lowers it by 175.
                _BottomPositionY -= BlockBackgroundHeight + SpaceHeight;
                // Firing point from the block centre and half its height; for example, centre
                // -300, display height 960 and block height 160 give 96 - 180 + 80 = -4.
                executeDistance = (96 - (positionY + ScreenUtil.DisplayHeight * 0.5f)) +
                                  BlockBackgroundHeight * 0.5f;
            },
            Update = () =>
            {
                switch (status)
                {
                    //処理無し
                    case Status.Disable:
                        break;

                    case Status.Standby:
                        // Once the scroll position plus 4 reaches executeDistance, the scroll
                        // stops, status moves to Wait, and a mask panel is shown.
                        if (StorySnsScrollBuildHelper.PositionY + 4 >= executeDistance)
                        {
                            StorySnsScrollBuildHelper.Stop();
                            status = Status.Wait;
                            CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction).Create();
                        }
                        break;
                    case Status.Wait:
                        // Waits 0.5 s of frame time before executing; a click on the mask sets
                        // Execute sooner.
                        if (waitTime < WaitTime)
                        {
                            waitTime += Time.deltaTime;
                        }
                        else
                        {
                            status = Status.Execute;
                        }
                        break;
                    //演出実行
                    case Status.Execute:
                        // Each effect set plays only once: a saved id, or being outside search
                        // mode, restarts the scroll and ends this post's checks.
                        if (!SessionManager.StorySns.IsSearch || StorySnsPrefs.IsSaved(postDto.EffectSetId))
                        {
                            StorySnsScrollBuildHelper.Start();
                            status = Status.Disable;
                            return;
                        }
                        // Only TriggerType 0 effects start here; for any other type, status stays
                        // Execute and this check repeats each frame.
                        if (postDto.EffectSetId != 0 && postDto.TriggerType == 0)
                        {
                            Debug.Log("演出トリガータイプ(TriggerType):" + postDto.TriggerType);
                            var searchEffectBuilder = new SearchEffectBuilder();
                            searchEffectBuilder.EffectSetId = postDto.EffectSetId;
                            searchEffectBuilder.Sqlite = ResourceSqlite.StorySns;
                            // The scroll stays stopped until the effect's callback saves the set
                            // and restarts it.
                            searchEffectBuilder.Callback += () =>
                            {
                                StorySnsPrefs.Save(postDto.EffectSetId);
                                Debug.Log("PostId : " + postDto.PostId + " EffectSetId : " + postDto.EffectSetId + "のイベント実行を保存しました。");
                                StorySnsScrollBuildHelper.Start();
                            };
                            Debug.Log("演出セットID" + searchEffectBuilder.EffectSetId + "をセットする");
                            searchEffectBuilder.Create();
                            // Set right after the effect is created so it is started once for this
                            // post.
                            status = Status.Disable;
                        }
                        break;
                }
            }
        };
        return builder;
    }

    private IVFPanelBuilder CreateMaskPanelBuilder(Func<bool> isDestroy, Action onClick)
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask,
            IsDestroy = isDestroy
        };
        // A single button covering the whole display under the PopupMask panel forwards its click
        // to onClick.
        builder.Children.Add(CreateMaskButtonBuilder(onClick));
        return builder;
    }

    private IVFGameObjectBuilder CreateMaskButtonBuilder(Action onClick)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.PostMaskButton,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };
        builder.OnClick += onClick;
        return builder;
    }
}

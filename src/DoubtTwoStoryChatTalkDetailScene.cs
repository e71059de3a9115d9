/*
 * Shows one chat talk as a scroll view of posts. The DAO's results go to DaoCallback, which splits
 * them into already-read posts and unread posts to be played back. Read posts are stacked from the
 * TopPost sentinel, first filling the view and then one per frame. Per-frame update delegates feed
 * unread posts one at a time through CreateWaitingPost: each waits its WaitTime, and a player text
 * is typed into the footer until submit is pressed, while BottomPost follows the newest post and
 * drives a half-second scroll animation. When playback ends for a talk that had unread posts, a
 * completion effect plays and the scene either reopens the talk list or continues the story.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using Color = UnityEngine.Color;

public class DoubtTwoStoryChatTalkDetailScene : AbstractVFScene {
    /// <summary>
    /// Posts shown without playback. DaoCallback zeroes their timings, and CreateScrollViewBuilder
    /// reverses the list so entries are taken from index 0, each placed above the current TopPost.
    /// </summary>
    private readonly List<DoubtTwoStoryChatPostDto> ReadPostList = new List<DoubtTwoStoryChatPostDto>();
    /// <summary>
    /// Posts played back in loaded order, removed from index 0 as each becomes CreateWaitingPost.
    /// Stays empty unless the search-mode conditions in DaoCallback hold.
    /// </summary>
    private readonly List<DoubtTwoStoryChatPostDto> unreadPostList = new List<DoubtTwoStoryChatPostDto>();
    /// <summary>
    /// Read marks held back for posts whose ReadTime is -1, until CreateReadMarks flushes them.
    /// </summary>
    private readonly List<DoubtTwoStoryChatReadMarkDto> readMarkList = new List<DoubtTwoStoryChatReadMarkDto>();
    // 発言生成中のスクロールビュー
    private GameObject ScrollView;
    // トップの投稿
    private DoubtTwoStoryChatPostDto TopPost;
    // ボトムにある投稿
    private DoubtTwoStoryChatPostDto BottomPost;
    // 生成待機中の発言
    private DoubtTwoStoryChatPostDto CreateWaitingPost;
    // 最下部ボタンを表示しているか
    private bool IsSubmittable;

    /// <summary>
    /// Set just before returning to the talk list after a completion, so Destroy leaves the
    /// session's TalkList in place.
    /// </summary>
    private bool IsKeepTalkList;
    /// <summary>
    /// True while a zoomed photo is open: set 0.2 s after the photo action and cleared by the zoom
    /// callback. It hides the footer text, text area and submit button, and it changes the close
    /// button's enabled rule.
    /// </summary>
    private bool IsHideInputForm;

    public override IVFResourceBGM BGM {
        get { return ResourceBGM.BGM02; }
    }

    /// <summary>
    /// Visible post area: the display height minus both bars, truncated to int.
    /// </summary>
    private int ScrollViewHeight {
        get { return (int) (ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight)); }
    }

    private bool IsSearch {
        get { return SessionManager.DoubtTwoStoryChatTalk.IsSearch; }
    }

    private int FooterHeight {
        // In search mode the footer is the fixed 90-unit input bar built by
        // CreateFooterBarBuilder; otherwise it is the standard footer plus the close strip.
        get { return IsSearch ? 90 : (int) (ScreenUtil.FooterHeight + DoubtTwoStoryChatCloseBuildHelper.Height); }
    }

    private int HeaderHeight {
        get { return (int) (ScreenUtil.HeaderHeight + 53); }
    }

    /// <inheritdoc />
    protected override IVFDao Dao {
        // A new DAO is built on each read, keyed by the talk currently held in the session; its
        // results arrive in DaoCallback.
        get { return new DoubtTwoStoryChatTalkDetailDao(ResourceSqlite.GroupStoryChat, DaoCallback, SessionManager.DoubtTwoStoryChatPost.Talk.TalkId); }
    }

    public override IList<IVFPanelBuilder> PanelList {
        get {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            // The standard footer and the close strip appear only outside search mode; search mode
            // gets the input footer instead.
            if (!IsSearch) {
                panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
            }
            panelList.Add(CreateBgPanelBuilder());
            if (IsSearch) {
                panelList.Add(CreateFooterPanelBuilder());
            } else {
                panelList.Add(DoubtTwoStoryChatCloseBuildHelper.CreatePanelBuilder());
            }
            panelList.Add(CreateScrollViewBuilder());
            var unreadNumber = SessionManager.DoubtTwoStoryChatTalk.UnreadNumber;
            IList<IVFGameObjectBuilder> gameObjectBuilders = new List<IVFGameObjectBuilder>();
            // The back button and the unread badge are added only when no unread posts are queued,
            // so this header offers no way back during playback.
            if (unreadPostList.Count <= 0) {
                gameObjectBuilders.Add(CreateBackButtonBuilder());
                if (unreadNumber > 0) {
                    gameObjectBuilders.Add(CreateUnreadNumberBuilder(unreadNumber));
                }
            }

            panelList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(new VFMessage(SessionManager.DoubtTwoStoryChatPost.Talk.FriendName), gameObjectBuilders));
            return panelList;
        }
    }

    /// <inheritdoc />
    public override void Destroy() {
        // Clears the session talk. TalkList is cleared as well unless a completion asked to keep
        // it for the talk list scene.
        SessionManager.DoubtTwoStoryChatPost.Talk = null;
        if (!IsKeepTalkList) {
            SessionManager.DoubtTwoStoryChatTalk.TalkList = null;
        }
    }

    private void DaoCallback(IList<DoubtTwoStoryChatPostDto> postList) {
        // Flags the first post and every post whose date differs from the one before it, so a date
        // divider shows once per run of a day. Example: dates A, A, B give true, false, true.
        string displayDate = null;
        foreach (var dto in postList) {
            if (dto.PostDate != displayDate) {
                dto.IsDateDisplay = true;
            }

            displayDate = dto.PostDate;
        }

        // Playback happens only in search mode, for a talk that still has unread posts and is not
        // recorded as finished in prefs. Otherwise every post is shown as read.
        if (SessionManager.DoubtTwoStoryChatTalk.IsSearch && SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost && !DoubtTwoStoryChatPrefs.IsFinish(SessionManager.DoubtTwoStoryChatPost.Talk.TalkId)) {
            foreach (var dto in postList) {
                if (dto.IsRead) {
                    ReadPostList.Add(dto);
                } else {
                    unreadPostList.Add(dto);
                }
            }
        } else {
            ReadPostList.AddRange(postList);
        }

        // Read posts appear at once with no wait; ReadTime 0 also lets their read marks be created
        // without delay in CreatePostBuilder.
        foreach (var dto in ReadPostList) {
            dto.WaitTime = 0;
            dto.ReadTime = 0;
            dto.IsRead = true;
        }
    }

    private IVFPanelBuilder CreateCommonHeaderPanelBuilder() {
        return new VFPanelBuilder(null) {
            NameAndDepth = PanelDepth.Header
        };
    }

    private IVFPanelBuilder CreateBgPanelBuilder() {
        return new VFPanelBuilder(null) {
            NameAndDepth = PanelDepth.Background,
            Children = {
                CreateBackGroundBuilder()
            }
        };
    }

    private IVFPanelBuilder CreateFooterPanelBuilder() {
        var footerPanelBuilder = new VFPanelBuilder(null);
        footerPanelBuilder.NameAndDepth = PanelDepth.StoryChatFooter;
        footerPanelBuilder.Children.AddRange(CreateFooterBuilderList());
        return footerPanelBuilder;
    }

    /// <summary>
    /// The DoubtTwo season uses its own background texture; any other season uses the shared one.
    /// </summary>
    private IVFGameObjectBuilder CreateBackGroundBuilder() {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Background;
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo) {
            builder.Texture = StoryChatTexture.DoubtTwoBackground;
        } else {
            builder.Texture = StoryChatTexture.Background;
        }

        return builder;
    }

    /// <summary>
    /// Returns to the talk list scene. Hover and pressed colours are white so the sprite is not
    /// tinted.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackButtonBuilder() {
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = StoryChatDepth.BackButton;
        builder.Sprite = StoryChatAtlas.BackButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 70;
        builder.LocalPosition = new VFPosition(-205, 0, 0);
        builder.AddSetting += delegate(GameObject gameObject) {
            var button = gameObject.GetComponent<UIButton>();
            button.hover = Color.white;
            button.pressed = Color.white;
        };
        builder.OnClick = delegate { Scene.DoubtTwoStoryChat.Move(); };
        return builder;
    }

    /// <summary>
    /// Badge showing the session's unread count in the message template, 70 units right of the left
    /// edge of the base width, one line at most.
    /// </summary>
    private IVFGameObjectBuilder CreateUnreadNumberBuilder(int unreadNumber) {
        return new VFLabelBuilder(null) {
            Message = new VFMessage(string.Format(Message.StoryChatUnreadCount.Message, unreadNumber)),
            NameAndDepth = StoryChatDepth.InputText,
            Width = 66,
            FontColor = Color.white,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            MaxLine = 1,
            LocalPosition = new VFPosition(-(VFSettingManager.Config.BaseWidth / 2F) + 70, 0, 0)
        };
    }

    private VFScrollViewBuilder CreateScrollViewBuilder() {
        // State shared across frames by the delegates below: whether the scroll animation runs,
        // the distance it covers and the current offset.
        var isOffsetChanging = false;
        UIPanel uiPanel = null;
        UIScrollView uiScrollView = null;
        var diff = 0F;
        var currentOffset = 0F;
        // Reversed before the sentinels are made, so InitPost sees the same count.
        ReadPostList.Reverse();

        // Runs once the scroll view object exists. It caches the panel and scroll components for
        // the delegates, then fills the view with read posts.
        var builder = new VFScrollViewBuilder(delegate(GameObject gameObject) {
            ScrollView = gameObject;
            uiPanel = ScrollView.GetComponent<UIPanel>();
            uiScrollView = ScrollView.GetComponent<UIScrollView>();

            CreateInitReadPost();
        });
        builder.DisableDragIfFits = false;
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = ScrollViewHeight;
        // Both sentinels start at the same zero-height point: the top edge of the view when there
        // are no read posts, the bottom edge otherwise.
        TopPost = InitPost(builder.Height);
        BottomPost = InitPost(builder.Height);
        // Lets the Update delegate detect that CreatePost has replaced BottomPost.
        var previousBottomPost = BottomPost;
        // Centres the view between header and footer by offsetting it half their height
        // difference.
        builder.LocalPosition = new VFPosition(0, (FooterHeight - HeaderHeight) / 2, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        // While animating, lowers the offset by diff/0.5 per second, so the full distance takes
        // about half a second, and stops at max. Example: diff 300 at 60 fps moves 10 per frame.
        // Returning null leaves the scroll view's own offset alone.
        builder.UpdateOffset += delegate {
            if (BottomPost == null) {
                return null;
            }

            if (isOffsetChanging) {
                var max = BottomPost.StartPositionY + (builder.Height / 2) + BottomPost.Height;
                currentOffset -= Time.deltaTime * diff / 0.5f;
                if (currentOffset <= max) {
                    isOffsetChanging = false;
                    return new Vector2(0, max);
                }

                return new Vector2(0, currentOffset);
            }

            return null;
        };
        // Starts a scroll animation when a new BottomPost has appeared and the content no longer
        // fits the view. The animation starts from the current clip offset and covers the distance
        // to the new post.
        builder.Update += delegate {
            if (BottomPost == null || BottomPost.LocalPos == null) {
                return;
            }

            if (IsInScrollView()) {
                return;
            }

            if (previousBottomPost != BottomPost) {
                currentOffset = uiPanel.clipOffset.y;
                // ReSharper disable once PossibleInvalidOperationException
                diff = currentOffset - BottomPost.LocalPos.Y;
                isOffsetChanging = true;
                previousBottomPost = BottomPost;
            }
        };
        // Dragging is off while the content fits and while an effect-only post is pending.
        builder.Update += delegate { uiScrollView.enabled = !IsInScrollView() && !IsEffectPost(CreateWaitingPost); };
        // After the initial fill, the remaining read posts are added one per frame. This stops
        // once the talk is cleared from the session.
        builder.Update += delegate {
            if (SessionManager.DoubtTwoStoryChatPost.Talk == null) {
                return;
            }

            if (ReadPostList.Count > 0) {
                CreateReadPost();
            }
        };
        // Makes the completion panel a one-time event for this builder.
        var isCompleteDisplaying = false;
        builder.Update += delegate {
            // Only one unread post is in flight at a time. CreatePost, the effect callback or the
            // zoom callback clears CreateWaitingPost to release the next.
            if (CreateWaitingPost != null) {
                return;
            }

            if (unreadPostList.Count == 0) {
                if (isOffsetChanging) {
                    return;
                }

                if (isCompleteDisplaying) {
                    return;
                }

                // Completion waits for the scroll animation to end and fires only for a talk that
                // had unread posts.
                if (SessionManager.DoubtTwoStoryChatPost.Talk != null && SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost) {
                    CreateSceneMovePanel().Create();
                    isCompleteDisplaying = true;
                }

                return;
            }

            CreateWaitingPost = unreadPostList[0];
            // The start position comes from the current BottomPost; the coroutine then waits and
            // builds the post.
            CreateWaitingPost.StartPositionY = BottomPost.LocalPos.Y + (BottomPost.Height / 2F);
            unreadPostList.RemoveAt(0);
            VFSceneManager.SceneController.StartCoroutine(CreateUnreadPost());
        };
        return builder;
    }

    /// <summary>
    /// Adds read posts until the stacked span no longer fits. If read posts run out first, it
    /// scrolls so TopPost's upper edge meets the view's upper edge. Example: a view 800 high gives
    /// center 400, and a top at 250 gives diff 150; clipOffset drops by 150 while the transform
    /// rises 150.
    /// </summary>
    private void CreateInitReadPost() {
        while (IsInScrollView()) {
            if (ReadPostList.Count == 0) {
                var center = ScrollViewHeight / 2F;
                var top = TopPost.LocalPos.Y + Math.Abs(TopPost.Height) / 2F;
                var diff = center - top;
                var uiPanel = ScrollView.GetComponent<UIPanel>();
                uiPanel.clipOffset -= new Vector2(0, diff);
                ScrollView.transform.localPosition += new Vector3(0, diff);
                return;
            }

            CreateReadPost();
        }
    }

    /// <summary>
    /// Returns whether the span from TopPost's upper edge down to BottomPost's lower edge is
    /// shorter than the view, using absolute heights and int-truncated positions. Example: top 400,
    /// bottom -100 and view 600 give 500 &lt; 600, so true.
    /// </summary>
    private bool IsInScrollView() {
        var bottom = (int) BottomPost.LocalPos.Y - Math.Abs(BottomPost.Height) / 2;
        var top = (int) TopPost.LocalPos.Y + Math.Abs(TopPost.Height) / 2;
        return top - bottom < ScrollViewHeight;
    }

    private void CreateReadPost() {
        // Expects a non-empty list. An effect-only post is dropped without being shown; any other
        // post starts at TopPost's upper edge and becomes the new TopPost.
        if (IsEffectPost(ReadPostList[0])) {
            ReadPostList.RemoveAt(0);
        } else {
            ReadPostList[0].StartPositionY = TopPost.LocalPos.Y + TopPost.Height / 2F;
            CreatePostBuilder(ReadPostList[0]);
            TopPost = ReadPostList[0];
            ReadPostList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Waits the post's WaitTime. A post with no Friend and with text is typed into the footer,
    /// leaving CreatePost to the submit button; any other post is built at once.
    /// </summary>
    private IEnumerator CreateUnreadPost() {
        if (CreateWaitingPost.WaitTime > 0) {
            yield return new WaitForSeconds(CreateWaitingPost.WaitTime);
        }

        if (CreateWaitingPost.Friend == null && CreateWaitingPost.Text != null) {
            CreateTextPanelBuilder(CreateWaitingPost.Text).Create();
        } else {
            CreatePost();
        }
    }

    /// <summary>
    /// A group mark (count above 1) appears at once, while a single mark appears only after
    /// ReadTime seconds. In both cases the marks held in readMarkList are flushed first.
    /// </summary>
    private IEnumerator CreateReadMark(DoubtTwoStoryChatReadMarkDto readMark) {
        if (readMark.ReadingPost.MaxReadMarkCount > 1) {
            CreateReadMarks();
            DoubtTwoStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
        }

        if (readMark.ReadingPost.ReadTime > 0) {
            yield return new WaitForSeconds(readMark.ReadingPost.ReadTime);
        }

        if (readMark.ReadingPost.MaxReadMarkCount == 1) {
            CreateReadMarks();
            DoubtTwoStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
        }
    }

    /// <summary>
    /// Shows each held mark with a positive count, choosing the single or group builder by count,
    /// then empties the list.
    /// </summary>
    private void CreateReadMarks() {
        foreach (var readMark in readMarkList) {
            if (readMark.ReadingPost.MaxReadMarkCount <= 0) {
                continue;
            }

            if (readMark.ReadingPost.MaxReadMarkCount == 1) {
                DoubtTwoStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
            } else {
                DoubtTwoStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
            }
        }

        readMarkList.Clear();
    }

    /// <summary>
    /// Builds CreateWaitingPost. An effect-only post stays pending until its effect callback clears
    /// it. A post with both an effect and an image becomes BottomPost but stays pending; any other
    /// post becomes BottomPost and releases it at once.
    /// </summary>
    private void CreatePost() {
        CreatePostBuilder(CreateWaitingPost);
        if (IsEffectPost(CreateWaitingPost)) {
            return;
        }

        if (CreateWaitingPost.EffectSetId != 0 && CreateWaitingPost.Image != null) {
            BottomPost = CreateWaitingPost;
        } else {
            BottomPost = CreateWaitingPost;
            CreateWaitingPost = null;
        }
    }

    /// <summary>
    /// Zero-height sentinel, at height/2 when there are no read posts and at -height/2 otherwise,
    /// with StartPositionY equal to LocalPos.
    /// </summary>
    private DoubtTwoStoryChatPostDto InitPost(float height) {
        var post = new DoubtTwoStoryChatPostDto();
        post.Height = 0;
        if (ReadPostList.Count == 0) {
            post.LocalPos = new VFPosition(0, height / 2, 0);
        } else {
            post.LocalPos = new VFPosition(0, -height / 2, 0);
        }

        post.StartPositionY = post.LocalPos.Y;
        return post;
    }

    private IList<IVFGameObjectBuilder> CreateFooterBuilderList() {
        return new List<IVFGameObjectBuilder> {
            CreateFooterBarBuilder()
        };
    }

    /// <summary>
    /// Footer panel holding the typed text, 65 units above the bottom of the screen.
    /// </summary>
    private IVFPanelBuilder CreateTextPanelBuilder(IVFMessage text) {
        return new VFPanelBuilder(null) {
            NameAndDepth = PanelDepth.StoryChatText,
            LocalPosition = new VFPosition(-30F, VFSettingManager.Config.Scale.Bottom + 65, 0),
            Children = {
                CreateTextBuilder(text)
            }
        };
    }

    /// <summary>
    /// Types the text at 50 characters per second, up to three lines, and enables submission when
    /// typing ends. Once submit clears IsSubmittable, IsDestroy turns true, so the label is removed
    /// and its parent panel destroyed. The label goes transparent while the input form is hidden.
    /// </summary>
    private IVFGameObjectBuilder CreateTextBuilder(IVFMessage text) {
        var isTyping = false;
        UILabel uiLabel = null;
        var builder = new VFLabelBuilder(delegate(GameObject gameObject) { uiLabel = gameObject.GetComponent<UILabel>(); });
        builder.Message = text;
        builder.NameAndDepth = StoryChatDepth.InputText;
        builder.Width = 240;
        builder.FontColor = Color.black;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 19;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.LocalPosition = new VFPosition(34, -21, 0);
        builder.MaxLine = 3;
        builder.CharactersPerSecond = 50;
        builder.OnFinished = delegate {
            IsSubmittable = true;
            isTyping = true;
        };
        builder.IsDestroy += () => !IsSubmittable && isTyping;
        builder.AfterDestroy += delegate { UnityEngine.Object.Destroy(builder.Parent); };
        builder.Update += delegate {
            if (IsHideInputForm) {
                uiLabel.alpha = 0;
            } else {
                uiLabel.alpha = 1;
            }
        };
        return builder;
    }

    /// <summary>
    /// Search-mode footer bar, tiled across the display width, holding the text area and both
    /// buttons.
    /// </summary>
    private IVFGameObjectBuilder CreateFooterBarBuilder() {
        return new VFGameObjectBuilder(null) {
            NameAndDepth = StoryChatDepth.FooterBar,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(VFPositionType.Bottom, null, 0),
            Height = FooterHeight,
            Width = (int) ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Tiled,
            Children = {
                CreateTextAreaBuilder(),
                CreateSubmitButtonBuilder(),
                CreateCloseButtonBuilder()
            }
        };
    }

    private IVFGameObjectBuilder CreateTextAreaBuilder() {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.TextArea;
        builder.Sprite = StoryChatAtlas.TextArea;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Height = 70;
        builder.Width = 270;
        builder.LocalPosition = new VFPosition(-1, 0, 0);
        // Hidden while a photo zoom is open.
        builder.IsVisible += delegate { return !IsHideInputForm; };
        return builder;
    }

    /// <summary>
    /// Enabled only once the user's registration step reaches TUTORIAL_TD16. While the input form
    /// is hidden, it is enabled only for a talk without unread posts. Confirming the popup moves to
    /// my page; the other choice passes no callback.
    /// </summary>
    private IVFGameObjectBuilder CreateCloseButtonBuilder() {
        var isEnabled = false;
        if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16) {
            isEnabled = true;
        } else {
            isEnabled = false;
        }

        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = StoryChatDepth.CloseButton;
        builder.Sprite = StoryChatAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(-190, 0, 0);
        builder.OnClick += delegate {
            PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, delegate { SceneMoveUtil.MyPageSceneMove(); }, null, PopUpAtlas.CommonMaskBackground);
        };
        builder.IsEnabled += () => isEnabled && (!IsHideInputForm || !SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost);
        return builder;
    }

    /// <summary>
    /// Submit builds the pending post and disables itself until the next text finishes typing.
    /// </summary>
    private IVFGameObjectBuilder CreateSubmitButtonBuilder() {
        var angle = 15F;
        UISprite uiSprite = null;
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = StoryChatDepth.SubmitButton;
        builder.Sprite = StoryChatAtlas.SubmitButton;
        builder.LocalPosition = new VFPosition(190, 0, 0);
        builder.AddSetting += delegate(GameObject gameObject) {
            var button = gameObject.GetComponent<UIButton>();
            button.hover = Color.white;
            button.pressed = Color.gray;
            uiSprite = gameObject.GetComponent<UISprite>();
            uiSprite.alpha = 1;
        };
        builder.OnClick = delegate {
            CreatePost();
            IsSubmittable = false;
        };
        builder.IsEnabled = delegate { return IsSubmittable; };
        // Scaled to zero while the input form is hidden.
        builder.UpdateScale += delegate { return IsHideInputForm ? Vector3.zero : Vector3.one; };
        // While enabled, alpha pulses as sin(angle), with angle rising from 15 to 165 by 3 per
        // frame, about 0.26 up to 1 and back. When disabled, alpha is 1 and angle resets to 45, so
        // the next pulse starts near 0.71.
        builder.Update += delegate {
            if (IsSubmittable) {
                angle += 3F;
                uiSprite.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);
                if (angle > 165F) {
                    angle = 15F;
                }
            } else {
                uiSprite.alpha = 1F;
                angle = 45F;
            }
        };
        return builder;
    }

    /// <summary>
    /// Foreground panel that waits 1.5 seconds after creation, then adds the completion prefab
    /// once.
    /// </summary>
    private IVFPanelBuilder CreateSceneMovePanel() {
        GameObject gameObject = null;
        var timer = 0F;
        var isFinished = false;
        var builder = new VFPanelBuilder(delegate(GameObject obj) { gameObject = obj; });
        builder.NameAndDepth = PanelDepth.Foreground;
        builder.Update += delegate {
            if (isFinished) {
                return;
            }

            timer += Time.deltaTime;
            if (timer < 1.5F) {
                return;
            }

            CreatePrefabBuilder().Create(gameObject);
            isFinished = true;
        };
        return builder;
    }

    /// <summary>
    /// Completion prefab, whose animation starts 0.5 s after creation. One second after the
    /// animation ends, the talk is either saved as finished and the talk list reopened with its
    /// list kept, or, when all talks are complete, the story continues. If the session's talk or
    /// list is gone, it retries every frame; clearing isAnimationEnd stops any further runs.
    /// </summary>
    private IVFGameObjectBuilder CreatePrefabBuilder() {
        var timer = 0F;
        var isAnimationEnd = false;
        var builder = new VFPrefabBuilder(delegate(GameObject gameObject) {
            var animation = gameObject.GetComponent<Animation>();
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });
        var prefab = new CompleteEffectPrefab();
        builder.Prefab = prefab;
        builder.NameAndDepth = StoryChatDepth.Complete;
        builder.AddSetting += delegate(GameObject gameObject) {
            var component = gameObject.GetComponent<VFAnimationController>();
            component.OnAnimationEnd += delegate { isAnimationEnd = true; };
        };
        builder.Update += delegate {
            if (!isAnimationEnd) {
                return;
            }

            if (timer < 1) {
                timer += Time.deltaTime;
            } else {
                if (SessionManager.DoubtTwoStoryChatPost.Talk == null || SessionManager.DoubtTwoStoryChatTalk.TalkList == null) {
                    return;
                }

                if (!SessionManager.DoubtTwoStoryChatTalk.IsAllComplete) {
                    DoubtTwoStoryChatPrefs.Save(SessionManager.DoubtTwoStoryChatPost.Talk.TalkId);
                    IsKeepTalkList = true;
                    Scene.DoubtTwoStoryChat.Move();
                } else {
                    StoryManager.ContinueStory();
                }

                isAnimationEnd = false;
            }
        };
        return builder;
    }

    /// <summary>
    /// An effect-only post has a non-zero EffectSetId and no text, thumbnail or stamp. Null is not
    /// an effect post.
    /// </summary>
    private bool IsEffectPost(DoubtTwoStoryChatPostDto currentPost) {
        return currentPost != null && currentPost.EffectSetId != 0 && currentPost.Text == null && currentPost.Thumbnail == null && currentPost.Stamp == null;
    }

    /// <summary>
    /// An effect-only post reuses BottomPost's position and height and plays its effect, releasing
    /// CreateWaitingPost from the callback. Any other post is built in ScrollView, with the My
    /// helpers when Friend is null and the Other helpers when it is set, as a photo, stamp or
    /// message.
    /// </summary>
    private void CreatePostBuilder(DoubtTwoStoryChatPostDto currentPost) {
        if (IsEffectPost(currentPost)) {
            currentPost.LocalPos = BottomPost.LocalPos;
            currentPost.Height = BottomPost.Height;
            SearchEffectBuilder effectBuilder = new SearchEffectBuilder();
            effectBuilder.EffectSetId = currentPost.EffectSetId;
            effectBuilder.Sqlite = ResourceSqlite.GroupStoryChat;
            effectBuilder.Callback += delegate { CreateWaitingPost = null; };
            effectBuilder.Create();
        } else {
            IVFGameObjectBuilder builder;
            if (currentPost.Friend == null) {
                if (currentPost.Thumbnail != null) {
                    var zoomImageDto = new ZoomImageDto();
                    zoomImageDto.Image = currentPost.Image;
                    zoomImageDto.Title = SessionManager.DoubtTwoStoryChatPost.Talk.FriendName;
                    zoomImageDto.Callback += delegate { IsHideInputForm = false; };
                    // The photo action hides the input form after 0.2 s; closing the zoom shows it
                    // again.
                    var action = new Action(delegate { VFSceneManager.SceneController.StartCoroutine(HideInputForm()); });
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateMyPhotoPanelBuilder(currentPost, zoomImageDto, action);
                } else if (currentPost.Stamp != null) {
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateMyStampPanelBuilder(currentPost);
                } else {
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateMyMessagePanelBuilder(currentPost);
                }

                // ReadTime picks the read mark. With 0 or more, the timed mark starts as soon as
                // the post exists, if MaxReadMarkCount is positive. With -1, the mark is held in
                // readMarkList until a friend post or another timed mark flushes it. Below -1, the
                // post gets no mark.
                if (currentPost.ReadTime >= 0) {
                    builder.Create(ScrollView, delegate(GameObject gameObject) {
                        var mark = new DoubtTwoStoryChatReadMarkDto();
                        mark.ReadingPost = currentPost;
                        mark.Parent = gameObject;
                        if (mark.ReadingPost.MaxReadMarkCount > 0) {
                            VFSceneManager.SceneController.StartCoroutine(CreateReadMark(mark));
                        }
                    });
                } else if (currentPost.ReadTime == -1) {
                    builder.Create(ScrollView, delegate(GameObject gameObject) {
                        var mark = new DoubtTwoStoryChatReadMarkDto();
                        mark.ReadingPost = currentPost;
                        mark.Parent = gameObject;
                        readMarkList.Add(mark);
                    });
                } else {
                    builder.Create(ScrollView, null);
                }
            } else {
                if (currentPost.Thumbnail != null) {
                    var zoomImageDto = new ZoomImageDto();
                    SearchEffectBuilder effectBuilder = new SearchEffectBuilder();
                    // A friend photo with an image and an effect passes the effect to the photo
                    // panel. The effect callback zeroes EffectSetId, and closing the zoom releases
                    // the post if it is still pending.
                    if (currentPost.Image != null && currentPost.EffectSetId != 0) {
                        effectBuilder.CallerScene = Scene.Name.StoryChat;
                        effectBuilder.EffectSetId = currentPost.EffectSetId;
                        effectBuilder.Sqlite = ResourceSqlite.GroupStoryChat;
                        effectBuilder.Callback += delegate { currentPost.EffectSetId = 0; };
                        zoomImageDto.Callback += delegate {
                            if (CreateWaitingPost == currentPost) {
                                CreateWaitingPost = null;
                            }
                        };
                    }

                    zoomImageDto.Image = currentPost.Image;
                    zoomImageDto.Title = SessionManager.DoubtTwoStoryChatPost.Talk.FriendName;
                    zoomImageDto.Callback += delegate { IsHideInputForm = false; };
                    var action = new Action(delegate { VFSceneManager.SceneController.StartCoroutine(HideInputForm()); });
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherPhotoPanelBuilder(currentPost, zoomImageDto, effectBuilder, action);
                } else if (currentPost.Stamp != null) {
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherStampPanelBuilder(currentPost);
                } else {
                    builder = DoubtTwoStoryChatPostBuildHelper.CreateOtherMessagePanelBuilder(currentPost);
                }

                // Held read marks are shown before the friend's post is built, so they appear as
                // the reply arrives.
                CreateReadMarks();
                builder.Create(ScrollView);
            }
        }
    }

    /// <summary>
    /// Waits half a second, then plays the animation's default clip by name.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation) {
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }

    private IEnumerator HideInputForm() {
        yield return new WaitForSeconds(0.2f);
        IsHideInputForm = true;
    }

    /// <summary>
    /// Each entry is a lambda read on demand, so it reflects the current state. Talk-based entries
    /// yield null when no talk is in the session, and the speaker entry falls back to a fixed name
    /// for posts with no Friend.
    /// </summary>
    private VFFieldBuildHelper CreateFieldBuildHelper() {
        IDictionary<string, Func<object>> fieldMap = new Dictionary<string, Func<object>>();
        fieldMap["未読件数"] = () => SessionManager.DoubtTwoStoryChatTalk.UnreadNumber;
        fieldMap["調査パートフラグ"] = () => SessionManager.DoubtTwoStoryChatTalk.IsSearch;
        fieldMap["トーク相手の名前"] = () => SessionManager.DoubtTwoStoryChatPost.Talk == null ? null : SessionManager.DoubtTwoStoryChatPost.Talk.FriendName;
        fieldMap["トークID"] = () => SessionManager.DoubtTwoStoryChatPost.Talk == null ? null : (object) SessionManager.DoubtTwoStoryChatPost.Talk.TalkId;
        fieldMap["未読があるフラグ"] = () => SessionManager.DoubtTwoStoryChatPost.Talk == null ? null : (object) SessionManager.DoubtTwoStoryChatPost.Talk.HasUnreadPost;
        fieldMap["表示しようとしている発言の発言者"] = () => CreateWaitingPost == null ? null : (object) (CreateWaitingPost.Friend ?? "ヒロイン");

        return new VFFieldBuildHelper(fieldMap);
    }
}

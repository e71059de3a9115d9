/*
 * Plays back one story-chat conversation inside an NGUI scroll view: the DAO loads the talk's
 * posts, and DaoCallback splits them into a read queue and an unread queue. Read posts are stacked
 * upward above TopPost, filling the view on creation and then one per frame. Unread posts are
 * appended below BottomPost one at a time: the slot is held in CreateWaitingPost while a coroutine
 * waits out each post's delay, an optional typed footer line and Submit press, or a search effect.
 * Scene-wide state lives in SessionManager (current talk, talk list, search flag). Once the unread
 * queue drains, a completion animation plays and the scene moves on.
 */
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class StoryChatTalkDetailScene : AbstractVFScene
{
    #region フィールド・プロパティ
    /// <summary>
    /// Read posts still to place above TopPost. After CreateScrollViewBuilder reverses it, index 0
    /// is the post that goes directly above the current top.
    /// </summary>
    private List<StoryChatPostDto> ReadPostList = new List<StoryChatPostDto>();
    /// <summary>
    /// Unread posts still to append in order. The last Update handler in CreateScrollViewBuilder
    /// drains it from index 0.
    /// </summary>
    private List<StoryChatPostDto> UnreadPostList = new List<StoryChatPostDto>();
    /// <summary>
    /// Read marks of own posts whose ReadTime is -1. They are held here and shown together when
    /// CreateReadMarks next runs.
    /// </summary>
    private List<StoryChatReadMarkDto> ReadMarkList = new List<StoryChatReadMarkDto>();
    /// <summary>
    /// The unread post currently being delayed, typed or animated. While it is non-null, no further
    /// unread post is dequeued.
    /// </summary>
    private StoryChatPostDto CreateWaitingPost;
    /// <summary>
    /// Lowest placed post; its position and height give the start point for the next unread post
    /// and the auto-scroll target.
    /// </summary>
    private StoryChatPostDto BottomPost;
    /// <summary>
    /// Highest placed post; the next read post is stacked on its top edge.
    /// </summary>
    private StoryChatPostDto TopPost;
    /// <summary>
    /// Set when the typed footer line finishes. While true, the Submit button is enabled and
    /// pulses; pressing it posts CreateWaitingPost and clears the flag.
    /// </summary>
    private bool IsSubmittable;
    private GameObject ScrollView;
    /// <summary>
    /// Set only just before returning to the chat list after completion, so Destroy keeps
    /// SessionManager.StoryChatTalk.TalkList.
    /// </summary>
    private bool IsKeepTalkList = false;
    /// <summary>
    /// True while a zoomed photo is shown. It hides the footer text area, the typed line and the
    /// Submit button, and disables the close button.
    /// </summary>
    private bool IsHideInputForm = false;

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM02; } }

    /// <summary>
    /// Space left between header and footer. Example: display height 960, header 100 + 53 = 153,
    /// search footer 90, giving 960 - 243 = 717.
    /// </summary>
    private int ScrollViewHeight
    {
        get { return (int) (ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight)); }
    }

    private bool IsSearch
    {
        get { return SessionManager.StoryChatTalk.IsSearch; }
    }

    private int FooterHeight
    {
        get
        {
            // In search mode the scene draws its own 90-high input footer. Otherwise it uses the
            // story footer plus the close strip.
            return IsSearch ? 90 : (int) (ScreenUtil.FooterHeight + StoryChatCloseBuildHelper.Height);
        }
    }
    private int HeaderHeight
    {
        get { return (int) ScreenUtil.HeaderHeight + 53; }
    }
    #endregion

    #region 表示系
    protected override IVFDao Dao
    {
        get
        {
            // A new DAO is built on each read, bound to the talk currently stored in the session;
            // its results arrive in DaoCallback.
            return new StoryChatTalkDetailDao(ResourceSqlite.StoryChat, DaoCallback, SessionManager.StoryChatPost.Talk.TalkId);
        }
    }

    /// <summary>
    /// The panel order follows the add order. The chat header's back button and unread count are
    /// added only when no unread posts are queued, so they are absent while a conversation is being
    /// played back.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var list = new List<IVFPanelBuilder>();

            list.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            if (!IsSearch)
            {
                list.Add(FooterBuildHelper.CreateFooterPanel(
                                            FooterBuildHelper.FooterType.Story,
                                            FooterBuildHelper.AllButtonsDisableState)); 
            }
            list.Add(CreateBgPanelBuilder());


            if (IsSearch)
            {
                list.Add(CreateFooterPanelBuilder());
            }
            else
            {
                list.Add(StoryChatCloseBuildHelper.CreatePanelBuilder());
            }
            list.Add(CreateScrollViewBuilder());

            var unreadNumber = SessionManager.StoryChatTalk.UnreadNumber;
            IList<IVFGameObjectBuilder> headerBgList = new List<IVFGameObjectBuilder>();
            if (UnreadPostList.Count <= 0)
            {
                headerBgList.Add(CreateBackButtonBuilder());
                if (unreadNumber > 0)
                {
                    headerBgList.Add(CreateUnreadNumberBuilder(unreadNumber));
                }
            }
            list.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(
                    new VFMessage(SessionManager.StoryChatPost.Talk.FriendName), 
                        headerBgList));

            return list;
        }
    }
        
    
    /// <summary>
    /// Clears the current talk. The talk list survives only when the completion sequence set
    /// IsKeepTalkList.
    /// </summary>
    public override void Destroy()
    {
        SessionManager.StoryChatPost.Talk = null;
        if (!IsKeepTalkList)
        {
            SessionManager.StoryChatTalk.TalkList = null;
        } 
    }

    /// <summary>
    /// Receives the posts in display order. Example of the date pass: dates A, A, B, B flag only
    /// the first and third posts for a date display.
    /// </summary>
    private void DaoCallback(IList<StoryChatPostDto> postList)
    {
        // 日付が記入された最初の発言に印を付ける
        string prevDate = null;
        foreach (var p in postList)
        {
            if (p.PostDate != prevDate)
            {
                p.IsDateDisplay = true;
            }
            prevDate = p.PostDate;
        }

        // Posts are split by IsRead only in search mode, when the talk has unread posts and no
        // finish flag was saved for it. StoryChatPrefs.Save in CreatePrefabBuilder sets that flag,
        // so a replayed talk is shown all at once.
        if (SessionManager.StoryChatTalk.IsSearch
            && SessionManager.StoryChatPost.Talk.HasUnreadPost
            && !StoryChatPrefs.IsFinish(SessionManager.StoryChatPost.Talk.TalkId))
        {
            // 既読・未読毎にリストを一括で作成
            foreach (var p in postList)
            {
                if (p.IsRead)
                {
                    ReadPostList.Add(p);
                }
                else
                {
                    UnreadPostList.Add(p);
                }
            }
        }
        else
        {
            // 未読件数ゼロの場合 or 演出終了後は全投稿を既読扱い
            ReadPostList.AddRange(postList);
        }

        // 表示して問題ない状態(待ち時間ゼロ＆既読)に成形
        foreach (var post in ReadPostList)
        {
            // Zeroing the times makes read posts appear without waits. With ReadTime 0 an own post
            // still gets its read mark, and it shows at once.
            post.WaitTime = 0;
            post.ReadTime = 0;
            post.IsRead = true;
        }
    }

    private IVFPanelBuilder CreateCommonHeaderPanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Header,
        };
    }

    private IVFPanelBuilder CreateBgPanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackGroundBuilder() }
        };
    }

    private IVFPanelBuilder CreateFooterPanelBuilder()
    {
        var footerPanelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryChatFooter
        };
        footerPanelBuilder.Children.AddRange(CreateFooterBuilderList());
        return footerPanelBuilder;
    }

    private IVFGameObjectBuilder CreateBackGroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = StoryChatDepth.Background,
            Texture = StoryChatTexture.Background,
        };
    }

    /// <summary>
    /// Returns to the chat list. It is only built when nothing unread is pending.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = StoryChatDepth.BackButton,
            Sprite = StoryChatAtlas.BackButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 70,
            LocalPosition = new VFPosition(-205, 0, 0),
            AddSetting = gameObject =>
            {
                var button = gameObject.GetComponent<UIButton>();
                button.hover = Color.white;
                button.pressed = Color.white;
            },
            OnClick = () => Scene.StoryChat.Move()
        };
    }

    private IVFGameObjectBuilder CreateUnreadNumberBuilder(int unreadNumber)
    {
        // Placed 70 units right of the left screen edge. Example: BaseWidth 640 gives x = -250.
        return new VFLabelBuilder
        {
            Message = new VFMessage(string.Format(Message.StoryChatUnreadCount.Message, unreadNumber)),
            NameAndDepth = StoryChatDepth.InputText,
            Width = 66,
            FontColor = Color.white,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            MaxLine = 1,
            LocalPosition = new VFPosition(-VFSettingManager.Config.BaseWidth/2 + 70, 0, 0)
        };
    }

    /// <summary>
    /// Builds the scroll view and the per-frame logic that drives the playback. The closure locals
    /// hold the auto-scroll animation state shared by UpdateOffset and the Update handlers.
    /// </summary>
    private VFScrollViewBuilder CreateScrollViewBuilder()
    {
        var isOffsetChanging = false;
        UIPanel uiPanel = null;
        UIScrollView uiScrollView = null;
        var diff = 0f;
        var currentOffset = 0f;
        // The DAO order is oldest first. Reversing makes index 0 the newest read post, which is
        // placed first, directly above the starting point, with older posts stacked above it.
        ReadPostList.Reverse();

        var builder = new VFScrollViewBuilder(gameObject =>
            {
                ScrollView = gameObject;
                uiPanel = ScrollView.GetComponent<UIPanel>();
                uiScrollView = ScrollView.GetComponent<UIScrollView>();
                // Runs once the scroll view object exists, filling it with read posts until the
                // content overflows its height.
                CreateInitReadPost();
            })
        {
            NameAndDepth = PanelDepth.ScrollView,
            Width = VFSettingManager.Config.BaseWidth,
            DisableDragIfFits = false,
            Height = ScrollViewHeight,
        };
        // Two zero-height sentinels at the same point. Read posts grow upward from TopPost and
        // unread posts downward from BottomPost.
        TopPost = InitPost(builder.Height);
        BottomPost = InitPost(builder.Height);

        // Captured after the sentinel is made, so auto-scroll starts only after BottomPost is
        // replaced by the first appended unread post.
        var previousBottomPost = BottomPost;
        // Centres the view in the gap between header and footer. Example: footer 90, header 153
        // gives (90 - 153) / 2 = -31 with integer division.
        builder.LocalPosition = new VFPosition(0, ((FooterHeight - HeaderHeight)/2), 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        // Supplies the clip offset each frame while an auto-scroll runs; returning null leaves the
        // offset alone.
        builder.UpdateOffset += () =>
        {
            if (BottomPost == null)
                return null;
            if (!isOffsetChanging) 
                return null;

            var destination = BottomPost.StartPositionY + builder.Height/2 + BottomPost.Height;
            // Moves by diff / 0.5 per second, so the whole distance takes about half a second.
            // Example: diff 200 at deltaTime 0.02 moves 8 units a frame, about 25 frames.
            currentOffset -= (Time.deltaTime * diff)/0.5f;
            if (currentOffset > destination)
            {
                return new Vector2(0, currentOffset);
            }

            // Once the offset reaches or passes the destination, it snaps there and the animation
            // stops.
            isOffsetChanging = false;
            return new Vector2(0, destination);
        };

        // Starts an auto-scroll when BottomPost has changed and the content no longer fits. diff
        // is the distance from the current clip offset down to the new bottom post.
        builder.Update += () =>
        {
            if (BottomPost == null || BottomPost.LocalPos == null)
                return;
            if (IsInScrollView())
                return;
            if (previousBottomPost == BottomPost)
                return;

            currentOffset = uiPanel.clipOffset.y;
            diff = currentOffset - BottomPost.LocalPos.Y;
            isOffsetChanging = true;
            previousBottomPost = BottomPost;
        };

        // Scrolling by drag is disabled while the content fits, and while a pure effect post is
        // waiting.
        builder.Update += () => uiScrollView.enabled = !
            (IsInScrollView() || IsEffectPost(CreateWaitingPost));

        // After the initial fill, the remaining older read posts are added one per frame above the
        // top, as long as a talk is open.
        builder.Update += () =>
        {
            if (SessionManager.StoryChatPost.Talk == null)
            {
                return;
            }
            if (ReadPostList.Count > 0)
            {
                CreateReadPost();
            }
        };

        // Ensures the completion panel is created only once.
        var isCompleteDisplaying = false;
        builder.Update += () =>
        {
            if (CreateWaitingPost != null)
                return;
            // With nothing left to append, the completion sequence waits for any auto-scroll to
            // finish. It then starts only if this talk was playing back unread posts.
            if (UnreadPostList.Count == 0)
            {
                if (isOffsetChanging)
                    return;
                if (isCompleteDisplaying)
                    return;

                if (SessionManager.StoryChatPost.Talk != null
                    && SessionManager.StoryChatPost.Talk.HasUnreadPost)
                {
                    CreateSceneMovePanel().
                        Create();
                    isCompleteDisplaying = true;
                }
                return;
            }

            CreateWaitingPost = UnreadPostList[0];
            // The next post starts just past BottomPost's edge. The post is dequeued before its
            // coroutine starts, so each post is shown once.
            CreateWaitingPost.StartPositionY = BottomPost.LocalPos.Y + (BottomPost.Height/2f);
            UnreadPostList.RemoveAt(0);
            VFSceneManager.SceneController.StartCoroutine(CreateUnreadPost());

        };

        return builder;
    }

    /// <summary>
    /// Adds read posts until the content is taller than the view.
    /// </summary>
    private void CreateInitReadPost()
    {
        while (IsInScrollView())
        {
            if (ReadPostList.Count == 0)
            {
                // 発言内容が足りない場合、上に詰めて表示
                var middle = ScrollViewHeight/2f;
                // Runs when the posts run out first. diff is how far the top edge of TopPost sits
                // below the view's middle. Example: view 700, top edge at 200, diff = 350 - 200 =
                // 150.
                var diff =  middle - (TopPost.LocalPos.Y + Math.Abs(TopPost.Height)/2f);
                var uiPanel = ScrollView.GetComponent<UIPanel>();
                // Shifting the clip offset and the panel position by the same amount in opposite
                // directions scrolls the content without moving the visible window. This puts the
                // earliest post at the top.
                uiPanel.clipOffset -= new Vector2(0, diff);
                ScrollView.transform.localPosition += new Vector3(0, diff);
                return;
            }
            CreateReadPost();
        }
    }

    /// <summary>
    /// Measures from BottomPost's lower edge to TopPost's upper edge. Heights go through Math.Abs,
    /// so the span is taken from their magnitudes.
    /// </summary>
    private bool IsInScrollView()
    {
        var bottomY = (int)BottomPost.LocalPos.Y - Math.Abs(BottomPost.Height)/2;
        var topY = (int)TopPost.LocalPos.Y + Math.Abs(TopPost.Height)/2;
        return (topY - bottomY) < ScrollViewHeight;
    }

    private void CreateReadPost()
    {
        // 演出スキップ＆演出ONにしたとき用
        if (IsEffectPost(ReadPostList[0]))
        {
            ReadPostList.RemoveAt(0);
            return;
        }

        // The post sits on TopPost's upper edge and then becomes the new top. The caller must
        // ensure ReadPostList is not empty.
        ReadPostList[0].StartPositionY = TopPost.LocalPos.Y + TopPost.Height/2f;
        CreatePostBuilder(ReadPostList[0]);
        TopPost = ReadPostList[0];
        ReadPostList.RemoveAt(0);
    }

    /// <summary>
    /// Runs for each dequeued unread post. CreateWaitingPost stays set throughout, which blocks the
    /// next dequeue.
    /// </summary>
    private IEnumerator CreateUnreadPost()
    {
        if (CreateWaitingPost.WaitTime > 0)
        {
            yield return new WaitForSeconds(CreateWaitingPost.WaitTime);
        }

        // 空白セリフを表示した場合
        if (CreateWaitingPost.Friend == null && CreateWaitingPost.Text != null)
        {
            // The line is typed into the footer and is not posted yet. The Submit button's OnClick
            // calls CreatePost once typing has finished.
            CreateTextPanelBuilder(CreateWaitingPost.Text).Create();
            yield break;
        }
        CreatePost();
    }

    /// <summary>
    /// Waits the post's ReadTime, flushes deferred marks so they appear first, then shows this
    /// post's mark. With ReadTime 0 there is no yield, so everything happens inside StartCoroutine.
    /// </summary>
    private IEnumerator CreateReadMark(StoryChatReadMarkDto readMark)
    {
        if (readMark.ReadingPost.ReadTime > 0)
        {
            yield return new WaitForSeconds(readMark.ReadingPost.ReadTime);
        }
        CreateReadMarks();
        StoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
    }

    /// <summary>
    /// Shows every deferred read mark on its own post and empties the list, so each mark is created
    /// once.
    /// </summary>
    private void CreateReadMarks()
    {
        foreach (var readMark in ReadMarkList)
        {
            StoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent);
        }
        ReadMarkList.Clear();        
    }

    /// <summary>
    /// Places CreateWaitingPost at the bottom. Clearing CreateWaitingPost lets the queue advance,
    /// so each branch decides when that happens.
    /// </summary>
    private void CreatePost()
    {
        CreatePostBuilder(CreateWaitingPost);

        // 演出終了発言は、次回のトークリスト要素に使われることがないため更新しない
        if (IsEffectPost(CreateWaitingPost))
            return;

        // 演出付きの場合は、演出後にCreateWaitingをクリアする
        if (CreateWaitingPost.EffectSetId != 0 && CreateWaitingPost.Image != null)
        {
            // A post with both an effect and an image becomes the bottom but stays waiting. The
            // zoom callback in CreatePostBuilder clears it after the photo is viewed.
            BottomPost = CreateWaitingPost;
            return;
        }

        BottomPost = CreateWaitingPost;
        CreateWaitingPost = null;
    }

    /// <summary>
    /// Both sentinels start with zero height. With no read posts they sit at +height/2, so unread
    /// posts start from the top of the view. Otherwise they sit at -height/2 and read posts stack
    /// upward from the bottom.
    /// </summary>
    private StoryChatPostDto InitPost(float height)
    {
        var initPost = new StoryChatPostDto();
        initPost.Height = 0;
        if (ReadPostList.Count == 0)
        {
            // 最初は画面の中央で表示
            initPost.LocalPos = new VFPosition(0, height / 2, 0);
        }
        else
        {
            // スクロールをシーン開始直後の状態に変更
            initPost.LocalPos = new VFPosition(0, -height / 2, 0);
        }
        initPost.StartPositionY = initPost.LocalPos.Y;
        return initPost;
    }

    #endregion

    #region フッター
    private IList<IVFGameObjectBuilder> CreateFooterBuilderList()
    {
        return new List<IVFGameObjectBuilder>
        {
            CreateFooterBarBuilder()
        };
    }

    /// <summary>
    /// Positions the typed-line panel 65 units above the screen bottom, over the footer text area.
    /// </summary>
    private IVFPanelBuilder CreateTextPanelBuilder(IVFMessage text)
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryChatText,
            LocalPosition = new VFPosition(-30, VFSettingManager.Config.Scale.Bottom + 65, 0),
            Children = { CreateTextBuilder(text) }
        };
    }

    /// <summary>
    /// Types the line at 50 characters per second, capped at three lines.
    /// </summary>
    private IVFGameObjectBuilder CreateTextBuilder(IVFMessage text)
    {
        var isTyping = false;
        UILabel uiLabel = null;

        var builder = new VFLabelBuilder(gameObject => { uiLabel = gameObject.GetComponent<UILabel>(); })
        {
            Message = text,
            NameAndDepth = StoryChatDepth.InputText,
            Width = 240,
            FontColor = Color.black,
            Font = ResourceFont.MainFont,
            FontSize = 19,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            LocalPosition = new VFPosition(34, -21, 0),
            MaxLine = 3,
            CharactersPerSecond = 50,
            OnFinished = () =>
            {
                // Typing has finished, so Submit becomes available. isTyping records that the line
                // reached its end.
                IsSubmittable = true;
                isTyping = true;
            }
        };

        // The label is removed once Submit has been pressed after typing ended, and its parent
        // panel is destroyed with it.
        builder.IsDestroy += () => !IsSubmittable && isTyping;
        builder.AfterDestroy += () => UnityEngine.Object.Destroy(builder.Parent);
        builder.Update += () =>
        {
            // The label hides together with the rest of the input form while a zoomed photo is
            // shown.
            uiLabel.alpha = IsHideInputForm ? 0f : 1f;
        };

        return builder;
    }

    /// <summary>
    /// The search-mode footer bar, spanning the full display width and FooterHeight (90) tall.
    /// </summary>
    private IVFGameObjectBuilder CreateFooterBarBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = StoryChatDepth.FooterBar,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(VFPositionType.Bottom, null, 0),
            Height = FooterHeight,
            Width = (int) ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Tiled,
            Children = 
            {
                CreateTextAreaBuilder(),
                CreateSubmitButtonBuilder(), 
                CreateCloseButtonBuilder()
            }
        };
    }

    private IVFGameObjectBuilder CreateTextAreaBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = StoryChatDepth.TextArea,
            Sprite = StoryChatAtlas.TextArea,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 70,
            Width = 270,
            LocalPosition = new VFPosition(-1, 0, 0),
            IsVisible = () => !IsHideInputForm
        };
    }

    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var isEnabled = false;
        // The close button works only once registration has reached TUTORIAL_TD16, and it is
        // disabled while the input form is hidden.
        if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16)
        {
            isEnabled = true;
        }
        else
        {
            isEnabled = false;
        }
        return new VFButtonBuilder
        {
            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190, 0, 0),
            OnClick = () => PopupBuildHelper.CreateCommonYesNoPopup(
               Message.StoryChatCloseLabel,
               PopUpAtlas.ButtonPopupMypage,
               PopUpAtlas.ButtonPopupContinue,
               SceneMoveUtil.MyPageSceneMove,
               null,
               PopUpAtlas.CommonMaskBackground),
            IsEnabled = () => isEnabled && !IsHideInputForm
        };
    }

    private IVFGameObjectBuilder CreateSubmitButtonBuilder()
    {
        // The phase in degrees for the pulse. Each frame adds 3, so alpha = sin(angle) runs from
        // about 0.26 at 15° up to 1 at 90° and back, then wraps at 165°.
        var angle = 15f;
        UISprite uiSprite = null;
        return new VFButtonBuilder
        {
            NameAndDepth = StoryChatDepth.SubmitButton,
            Sprite = StoryChatAtlas.SubmitButton,
            LocalPosition = new VFPosition(190, 0, 0),
            AddSetting = gameObject =>
            {
                var button = gameObject.GetComponent<UIButton>();
                button.hover = Color.white;
                button.pressed = Color.gray;
                uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.alpha = 1;
            },
            OnClick = () =>
            {
                // Posts the typed line through the same path as other unread posts, then locks the
                // button until the next line finishes typing.
                CreatePost();
                IsSubmittable = false;
            },
            IsEnabled = () => IsSubmittable,
            UpdateScale = () => IsHideInputForm ? Vector3.zero : Vector3.one,
            Update = () =>
            {
                if(IsSubmittable)
                {
                    angle += 3.0f;
                    uiSprite.alpha = Mathf.Sin(angle/180*Mathf.PI);
                    if (angle > 165)
                    {
                        angle = 15;
                    }
                }
                else
                {
                    uiSprite.alpha = 1;
                    // The alpha is fully opaque while idle. The next pulse starts at 45°, about
                    // 0.71.
                    angle = 45;
                }
            }
        };
    }

    #endregion

    #region 複雑な生成処理

    #region シーン遷移演出

    /// <summary>
    /// A foreground panel that waits 1.5 seconds after the last post before spawning the completion
    /// animation once.
    /// </summary>
    private IVFPanelBuilder CreateSceneMovePanel()
    {
        GameObject gameObject = null;
        var timer = 0f;
        var isFinished = false;

        var builder = new VFPanelBuilder(obj=>
        {
            gameObject = obj;
        })
        {
            NameAndDepth = PanelDepth.Foreground,
        };

        builder.Update += () =>
        {
            if(isFinished)return;
            timer +=  Time.deltaTime;
            if(timer < 1.5f)
                return;

            CreatePrefabBuilder().Create(gameObject);
            isFinished = true;
        };
        return builder;
    }

    /// <summary>
    /// Plays the completion prefab, then leaves the scene. The animation starts 0.5 seconds after
    /// creation, and leaving waits 1 second after its end event.
    /// </summary>
    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var timer = 0f;
        var isAnimationEnd = false;

        var prefab = new CompleteEffectPrefab();
        var builder = new VFPrefabBuilder(gameObject =>
            {
                var animation = gameObject.GetComponent<Animation>();
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            })
        {
            Prefab = prefab,
            NameAndDepth = StoryChatDepth.Complete,
            AddSetting = gameObject =>
            {
                var controller = gameObject.GetComponent<VFAnimationController>();
                controller.OnAnimationEnd += () =>
                {
                    isAnimationEnd = true;
                };
            },
            Update = () =>
            {
                if(!isAnimationEnd)
                    return;

                if(timer < 1)
                {
                    timer += Time.deltaTime;
                    return;
                }

                // Skips leaving if the talk or the talk list has already been cleared.
                if(SessionManager.StoryChatPost.Talk == null || SessionManager.StoryChatTalk.TalkList == null)
                    return;

                if (!SessionManager.StoryChatTalk.IsAllComplete)
                {
                    // Saves the finish flag so the talk replays fully read next time. The talk
                    // list is kept for the chat list scene.
                    StoryChatPrefs.Save(SessionManager.StoryChatPost.Talk.TalkId);
                    IsKeepTalkList = true;
                    Scene.StoryChat.Move();
                }
                else
                {
                    StoryManager.ContinueStory();
                }
                // Resetting the flag keeps the scene move from firing again on later frames.
                isAnimationEnd = false;
            }
        };
        return builder;

    }

    #endregion
    #region 投稿生成ヘルパー

    /// <summary>
    /// A pure effect post: it has an effect ID but no text, thumbnail or stamp, so it shows no
    /// bubble.
    /// </summary>
    private bool IsEffectPost(StoryChatPostDto currentPost)
    {
        return currentPost != null
               && currentPost.EffectSetId != 0
               && currentPost.Text == null
               && currentPost.Thumbnail == null
               && currentPost.Stamp == null;
    }

    private void CreatePostBuilder(StoryChatPostDto currentPost)
    {
        if (IsEffectPost(currentPost))
        {
            // 検索結果演出の場合
            currentPost.LocalPos = BottomPost.LocalPos;
            // Copies the bottom post's position and height, so the effect takes no new space and
            // the next post starts from the same edge.
            currentPost.Height = BottomPost.Height;
            new SearchEffectBuilder
            {
                EffectSetId = currentPost.EffectSetId,
                Sqlite = ResourceSqlite.StoryChat,
                Callback = () =>
                {
                    // The queue advances only when the search effect reports completion.
                    CreateWaitingPost = null;
                }
            }.Create();
            return;
        }

        // A null Friend marks the player's own post. These get read marks; friend posts do not.
        if (currentPost.Friend == null)
        {
            IVFGameObjectBuilder panelBuilder;
            if (currentPost.Thumbnail != null)
            {
                var zoom = new ZoomImageDto();
                zoom.Image = currentPost.Image;
                zoom.Title = SessionManager.StoryChatPost.Talk.FriendName;
                // Viewing the photo hides the input form after 0.2 seconds, and closing the zoom
                // shows it again.
                zoom.Callback = () => { IsHideInputForm = false;  };

                Action photoAction = () =>
                {
                    VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                };

                panelBuilder =
                    StoryChatPostBuildHelper.CreateMyPhotoPanelBuilder(
                        currentPost, zoom, photoAction);
            }
            else if (currentPost.Stamp != null)
            {
                panelBuilder = StoryChatPostBuildHelper.CreateMyStampPanelBuilder(currentPost);
            }
            else
            {
                panelBuilder = StoryChatPostBuildHelper.CreateMyMessagePanelBuilder(currentPost);
            }

            // A ReadTime of 0 or more shows the mark after that many seconds, and read posts use
            // 0. A value of -1 defers the mark until the next friend post or timed mark. Other
            // negative values show no mark.
            if (currentPost.ReadTime >= 0)
            {
                // 自分の発言の後にしばらくしてから既読マークを表示する場合
                panelBuilder.Create(ScrollView,
                    gameObject =>
                    {
                        var readMark = new StoryChatReadMarkDto();
                        readMark.ReadingPost = currentPost;
                        readMark.Parent = gameObject;
                        VFSceneManager.SceneController.StartCoroutine(CreateReadMark(readMark));
                    }
                );
            }
            else if (currentPost.ReadTime == -1)
            {
                panelBuilder.Create(ScrollView,
                    gameObject =>
                    {
                        var readMark = new StoryChatReadMarkDto();
                        readMark.ReadingPost = currentPost;
                        readMark.Parent = gameObject;
                        // 次の並列投稿と同時に既読マークを表示する場合
                        ReadMarkList.Add(readMark);
                    });
            }
            else
            {
                // 既読マーク無し or すぐに表示する場合
                panelBuilder.Create(ScrollView);
            }
        }
        else
        {
            IVFGameObjectBuilder panelBuilder;
            if (currentPost.Thumbnail != null)
            {
                var zoom = new ZoomImageDto();

                // 画像と演出がともに設定されている場合のみ、演出を行う
                var effect = new SearchEffectBuilder();
                // The search effect is configured only when both an image and an effect ID are
                // present. Otherwise an unconfigured builder is passed.
                if (currentPost.Image != null && currentPost.EffectSetId != 0)
                {
                    effect.CallerScene = Scene.Name.StoryChat;
                    effect.EffectSetId = currentPost.EffectSetId;
                    effect.Sqlite = ResourceSqlite.StoryChat;
                    effect.Callback = () =>
                    {
                        // Clearing the effect ID after it has played keeps the post from being
                        // treated as effect-bearing later.
                        currentPost.EffectSetId = 0;
                    };
                    // This post stays in CreateWaitingPost because of CreatePost. Closing the zoom
                    // releases it, but only if it is still the waiting post.
                    zoom.Callback += () =>
                    {
                       if (CreateWaitingPost == currentPost)
                       {
                            CreateWaitingPost = null;
                       }
                    };
                }

                zoom.Image = currentPost.Image;
                zoom.Title = SessionManager.StoryChatPost.Talk.FriendName;
                zoom.Callback += () => { IsHideInputForm = false; };
                Action photoAction = () =>
                {
                    VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                };

                panelBuilder =
                    StoryChatPostBuildHelper.CreateOtherPhotoPanelBuilder(
                        currentPost, zoom, effect, photoAction);
            }
            else if (currentPost.Stamp != null)
            {
                panelBuilder = StoryChatPostBuildHelper.CreateOtherStampPanelBuilder(currentPost);
            }
            else
            {
                panelBuilder = StoryChatPostBuildHelper.CreateOtherMessagePanelBuilder(currentPost);
            }

            // Any deferred read marks appear just before the friend's reply.
            CreateReadMarks();
            panelBuilder.Create(ScrollView);
        }
    }

    /// <summary>
    /// Delays the clip by 0.5 seconds, then plays it by name.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// The 0.2-second delay lets the zoom open before the input form disappears.
    /// </summary>
    private IEnumerator HideInputForm()
    {
        yield return new WaitForSeconds(0.2f);
        IsHideInputForm = true;
    }

    private VFFieldBuildHelper CreateFieldBuildHelper()
    {
        IDictionary<string, Func<object>> fieldBuilder = new Dictionary<string, Func<object>>();
        fieldBuilder["未読件数"] = () => SessionManager.StoryChatTalk.UnreadNumber;
        fieldBuilder["調査パートフラグ"] = () => SessionManager.StoryChatTalk.IsSearch;
        fieldBuilder["トーク相手の名前"] = () => SessionManager.StoryChatPost.Talk == null ? null : SessionManager.StoryChatPost.Talk.FriendName;
        fieldBuilder["トークID"] = () => SessionManager.StoryChatPost.Talk == null ? null : (object)SessionManager.StoryChatPost.Talk.TalkId;
        fieldBuilder["未読があるフラグ"] = () => SessionManager.StoryChatPost.Talk == null ? null : (object)SessionManager.StoryChatPost.Talk.HasUnreadPost;
        fieldBuilder["表示しようとしている発言の発言者"] = () => CreateWaitingPost == null ? null : (object)(CreateWaitingPost.Friend ?? "ヒロイン");
        return new VFFieldBuildHelper(fieldBuilder);
    }

    #endregion

    #endregion
}

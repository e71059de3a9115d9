using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using DoubtThreeStoryChatPostBuildHelper = DoubtTwoStoryChatPostBuildHelper;

/// <summary>
/// 「謎解きストーリー」トーク内容画面クラス
/// </summary>
public class DoubtThreeStoryChatTalkDetailScene : AbstractVFScene
{
    /// <summary>
    /// 表示待ち状態の会話
    /// </summary>
    private DoubtThreeStoryChatPostDto CreateWaitingPost = null;

    /// <summary>
    /// 表示済みの既読の会話データ一覧
    /// </summary>
    private List<DoubtThreeStoryChatPostDto> ReadPostList = new List<DoubtThreeStoryChatPostDto>();

    /// <summary>
    /// 表示されていない未読の会話データ一覧
    /// </summary>
    private List<DoubtThreeStoryChatPostDto> UnreadPostList = new List<DoubtThreeStoryChatPostDto>();

    /// <summary>
    /// 一番下に表示されている会話のデータ
    /// </summary>
    private DoubtThreeStoryChatPostDto BottomPost = null;

    /// <summary>
    /// 一番上に表示されている会話のデータ
    /// </summary>
    private DoubtThreeStoryChatPostDto TopPost = null;

    /// <summary>
    /// 送信ボタンが有効かどうか
    /// </summary>
    private bool IsSubmittable = false;

    /// <summary>
    /// スクロールビュー
    /// </summary>
    private GameObject ScrollView = null;

    /// <summary>
    /// 会話履歴リストを残すかどうか
    /// </summary>
    private bool IsKeepTalkList = false;

    /// <summary>
    /// 既読マークの表示待ちリスト
    /// </summary>
    private List<DoubtThreeStoryChatReadMarkDto> ReadMarkList = new List<DoubtThreeStoryChatReadMarkDto>();

    /// <summary>
    /// 入力フォームが非表示かどうか
    /// </summary>
    private bool IsHideInputForm = false;

    /// <summary>
    /// BGM
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM02;
        }
    }

    /// <summary>
    /// このシーンに表示されるスクロールビューの高さ
    /// </summary>
    private int ScrollViewHeight
    {
        get
        {
            // Height left between the header and the footer. Example: DisplayHeight 1136,
            // ScreenUtil.HeaderHeight 100 and the search footer of 90 give 1136 - (90 + 153) =
            // 893.
            return (int)(ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight));
        }
    }

    /// <summary>
    /// 調査パートにいるかどうか
    /// </summary>
    private bool IsSearch
    {
        get
        {
            return SessionManager.DoubtThreeStoryChatTalk.IsSearch;
        }
    }

    /// <summary>
    /// このシーンに表示されるフッターの高さ
    /// </summary>
    private int FooterHeight
    {
        get
        {
            if (IsSearch)
            {
                // The search part uses its own fixed-height footer bar. Elsewhere the story footer
                // and the close bar are stacked.
                return 90;
            }
            else
            {
                return (int)(ScreenUtil.FooterHeight + DoubtThreeStoryChatCloseBuildHelper.Height);
            }
        }
    }

    /// <summary>
    /// トーク内容またはヘッダーの高さ
    /// </summary>
    private int HeaderHeight
    {
        get
        {
            return (int)(ScreenUtil.HeaderHeight + 53);
        }
    }

    /// <summary>
    /// DAO
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            return new DoubtThreeStoryChatTalkDetailDao(ResourceSqlite.CommonGroupStoryChat,
              DaoCallback, SessionManager.DoubtThreeStoryChatPost.Talk.TalkId);
        }
    }

    /// <summary>
    /// DAO実行後コールバック
    /// </summary>
    /// <param name="postList">実行結果</param>
    private void DaoCallback(IList<DoubtThreeStoryChatPostDto> postList)
    {
        string previousDate = null;
        // 日付が変わる会話の後ろに日付を表示するようにする
        foreach (DoubtThreeStoryChatPostDto post in postList)
        {
            // Marks the first post of each run of equal PostDate. The first post is marked
            // whenever its PostDate is not null.
            if (post.PostDate != previousDate)
            {
                post.IsDateDisplay = true;
            }
            previousDate = post.PostDate;
        }
        // Posts are split into read and unread only in the search part, when the talk has unread
        // posts and has not been saved as finished. Otherwise the whole talk is replayed as
        // history.
        if (SessionManager.DoubtThreeStoryChatTalk.IsSearch &&
          SessionManager.DoubtThreeStoryChatPost.Talk.HasUnreadPost &&
          !DoubtThreeStoryChatPrefs.IsFinish(SessionManager.DoubtThreeStoryChatPost.Talk.TalkId))
        {
            foreach (DoubtThreeStoryChatPostDto post in postList)
            {
                if (post.IsRead)
                {
                    ReadPostList.Add(post);
                }
                else
                {
                    UnreadPostList.Add(post);
                }
            }
        }
        else
        {
            ReadPostList.AddRange(postList);
        }
        // 既読の会話は表示待ち時間とタップ待ち時間なし、既読状態であるとする
        foreach (DoubtThreeStoryChatPostDto post in ReadPostList)
        {
            // History is shown instantly, with no display delay and no wait before the read mark.
            post.WaitTime = 0;
            post.ReadTime = 0;
            post.IsRead = true;
        }
    }

    /// <summary>
    /// 各パネルを作るために必要な情報
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelBuilderList = new List<IVFPanelBuilder>();
            // ヘッダーのパネルを作る
            panelBuilderList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            // フッターのパネルを作る
            if (!IsSearch)
            {
                panelBuilderList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story,
                  FooterBuildHelper.AllButtonsDisableState));
            }
            // 背景のパネルを作る
            panelBuilderList.Add(CreateBgPanelBuilder());
            // キャラや会話用のフッターのパネルを作る
            if (IsSearch)
            {
                panelBuilderList.Add(CreateFooterPanelBuilder());
            }
            else
            {
                panelBuilderList.Add(DoubtThreeStoryChatCloseBuildHelper.CreatePanelBuilder());
            }
            // スクロールビューのパネルを作る
            panelBuilderList.Add(CreateScrollViewBuilder());
            // 会話用のヘッダーのパネルを作る
            int unreadNumber = SessionManager.DoubtThreeStoryChatTalk.UnreadNumber;
            IList<IVFGameObjectBuilder> childrenBuilderList = new List<IVFGameObjectBuilder>();
            // Back button and unread count appear only when nothing is left to play. While unread
            // posts remain, the header gives no way back.
            if (UnreadPostList.Count <= 0)
            {
                childrenBuilderList.Add(CreateBackButtonBuilder());
                if (unreadNumber > 0)
                {
                    childrenBuilderList.Add(CreateUnreadNumberBuilder(unreadNumber));
                }
            }
            panelBuilderList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(
              new VFMessage(SessionManager.DoubtThreeStoryChatPost.Talk.FriendName), childrenBuilderList));
            return panelBuilderList;
        }
    }

    /// <summary>
    /// 破棄時の情報
    /// </summary>
    public override void Destroy()
    {
        SessionManager.DoubtThreeStoryChatPost.Talk = null;
        // TalkList is kept only when the completion flow goes back to the talk list.
        if (!IsKeepTalkList)
        {
            SessionManager.DoubtThreeStoryChatTalk.TalkList = null;
        }
    }

    private IVFPanelBuilder CreateCommonHeaderPanelBuilder()
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Header,
        };
    }

    /// <summary>
    /// 背景のパネルを作る
    /// </summary>
    /// <returns>背景のパネルを作る情報</returns>
    private IVFPanelBuilder CreateBgPanelBuilder()
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackGroundBuilder() },
        };
    }

    /// <summary>
    /// 会話用のフッターのパネルを作る
    /// </summary>
    /// <returns>会話用のフッターのパネルを作る情報</returns>
    private IVFPanelBuilder CreateFooterPanelBuilder()
    {
        VFPanelBuilder panel = new VFPanelBuilder(null);
        panel.NameAndDepth = PanelDepth.StoryChatFooter;
        panel.Children.AddRange(CreateFooterBuilderList());
        return panel;
    }

    /// <summary>
    /// 背景を作る
    /// </summary>
    /// <returns>背景を作る情報</returns>
    private IVFGameObjectBuilder CreateBackGroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = StoryChatDepth.Background;
        if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            builder.Texture = StoryChatTexture.DoubtThreeBackground;
        }
        else
        {
            builder.Texture = StoryChatTexture.Background;
        }
        return builder;
    }

    /// <summary>
    /// 前の画面に戻るボタンを作る
    /// </summary>
    /// <returns>前の画面に戻るボタンを作る情報</returns>
    private static IVFGameObjectBuilder CreateBackButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.BackButton;
        builder.Sprite = StoryChatAtlas.BackButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 70;
        builder.LocalPosition = new VFPosition(-205, 0, 0);
        builder.AddSetting += (GameObject gameObject) =>
        {
            UIButton uiButton = gameObject.GetComponent<UIButton>();
            uiButton.hover = Color.white;
            uiButton.pressed = Color.white;
        };
        builder.OnClick = () =>
        {
            Scene.DoubtThreeStoryChat.Move();
        };
        return builder;
    }

    /// <summary>
    /// 未読件数を作る
    /// </summary>
    /// <returns>未読件数を作る情報</returns>
    private IVFGameObjectBuilder CreateUnreadNumberBuilder(int unreadNumber)
    {
        return new VFLabelBuilder(null)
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
            LocalPosition = new VFPosition(-VFSettingManager.Config.BaseWidth / 2 + 70, 0, 0),
        };
    }

    /// <summary>
    /// Builds the chat scroll view and drives it each frame. Read posts are stacked upward from the
    /// bottom, each new one placed above TopPost. Reversing ReadPostList just before this line puts
    /// the newest read post first, so it is drawn at the bottom. Unread posts are then appended
    /// downward below BottomPost.
    /// </summary>
    private VFScrollViewBuilder CreateScrollViewBuilder()
    {
        // オフセットが変更中かどうか
        bool isOffsetChanging = false;
        // パネル
        UIPanel uiPanel = null;
        // スクロールビュー
        UIScrollView uiScrollView = null;
        // offset差分
        float diff = 0.0f;
        // 現在のoffset
        float currentOffset = 0.0f;
        // 空PostがリストのはじめにくるようにReverseする
        ReadPostList.Reverse();
        VFScrollViewBuilder builder = new VFScrollViewBuilder((GameObject gameObject) =>
        {
            ScrollView = gameObject;
            uiPanel = ScrollView.GetComponent<UIPanel>();
            uiScrollView = ScrollView.GetComponent<UIScrollView>();
            CreateInitReadPost();
        });
        builder.DisableDragIfFits = false;
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = ScrollViewHeight;
        // TopPost and BottomPost start as zero-height placeholders at the same spot, so the first
        // real post on either side has an edge to attach to.
        TopPost = InitPost(builder.Height);
        BottomPost = InitPost(builder.Height);

        DoubtThreeStoryChatPostDto previousBottomPost = BottomPost;
        // Centres the view between a footer and a header of different heights. Footer 90 and
        // header 153 give (90 - 153) / 2 = -31 with integer division.
        builder.LocalPosition = new VFPosition(0, (FooterHeight - HeaderHeight) / 2, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        // 下部の会話が追加されたときのoffset調整
        builder.UpdateOffset += () =>
        {
            if (BottomPost == null)
            {
                return null;
            }
            if (isOffsetChanging)
            {
                // 目的のoffsetの値
                float nextOffsetY = (BottomPost.StartPositionY + (builder.Height / 2)) + BottomPost.Height;
                // Moves the offset by diff / 0.5 per second, so the scroll to the new bottom post
                // takes about half a second.
                currentOffset -= Time.deltaTime * diff / 0.5f;
                // Clamps to the target so the last frame does not overshoot, then ends the
                // animation.
                if (currentOffset <= nextOffsetY)
                {
                    isOffsetChanging = false;
                    return new Vector2(0, nextOffsetY);
                }
                return new Vector2(0, currentOffset);
            }
            return null;
        };
        // 下部の会話が変わったときに、ポジションをもとにoffsetの差分を取る
        builder.Update += () =>
        {
            if (BottomPost == null || BottomPost.LocalPos == null)
            {
                return;
            }
            // No scrolling is started while all created posts still fit inside the view.
            if (IsInScrollView())
            {
                return;
            }
            // 下部の会話が変わった
            if (previousBottomPost != BottomPost)
            {
                // 差分を先に取る
                currentOffset = uiPanel.clipOffset.y;
                // The scroll distance is captured once per new bottom post. UpdateOffset then
                // animates from the current clip offset toward that post.
                diff = currentOffset - BottomPost.LocalPos.Y;
                isOffsetChanging = true;
                previousBottomPost = BottomPost;
            }
        };

        //表示待ち状態の会話中はスクロールビューの無効化
        builder.Update += () =>
        {
            // Dragging is off while the content fits and while an end-of-part effect post is
            // waiting.
            uiScrollView.enabled = (!IsInScrollView() && !IsEffectPost(CreateWaitingPost));
        };

        // 表示済みの会話を全部作る
        builder.Update += () =>
        {
            // Talk is cleared in Destroy. This keeps the per-frame history build from running
            // after that.
            if (SessionManager.DoubtThreeStoryChatPost.Talk == null)
            {
                return;
            }
            if (ReadPostList.Count > 0)
            {
                CreateReadPost();
            }
        };
        // スクロールビュー内に、表示待ち状態の会話がなく、未読会話がある場合に一つ作る
        bool isCompleteDisplaying = false;

        builder.Update += () =>
        {
            // Only one unread post is handled at a time. CreateWaitingPost stays set until the
            // post is posted, its effect callback runs or its zoomed image is closed.
            if (CreateWaitingPost != null)
            {
                // 今はまだ会話表示中のため何もしない
                return;
            }
            // When unread posts run out, the completion panel waits until the scroll animation has
            // finished. isCompleteDisplaying keeps it from being created twice. It only appears
            // when the talk was opened with unread posts.
            if (UnreadPostList.Count == 0)
            {
                // 全て表示し終わり
                if (isOffsetChanging || isCompleteDisplaying)
                {
                    return;
                }
                if (SessionManager.DoubtThreeStoryChatPost.Talk != null && SessionManager.DoubtThreeStoryChatPost.Talk.HasUnreadPost)
                {
                    CreateSceneMovePanel().Create(null);
                    isCompleteDisplaying = true;
                }
                return;
            }
            CreateWaitingPost = UnreadPostList[0];
            // The new post starts at the lower edge of the current bottom post.
            CreateWaitingPost.StartPositionY = BottomPost.LocalPos.Y + (BottomPost.Height / 2.0f);
            UnreadPostList.RemoveAt(0);

            VFSceneManager.SceneController.StartCoroutine(CreateUnreadPost());
        };
        return builder;
    }

    /// <summary>
    /// 初期の既読発言を生成する
    /// スクロールビュー内をすべてうめつくすまで生成する
    /// </summary>
    private void CreateInitReadPost()
    {
        // Creates read posts synchronously until the stack no longer fits the view height. Posts
        // still left over are created one per frame by the Update handler.
        while (IsInScrollView())
        {
            if (ReadPostList.Count == 0)
            {
                // すべて表示し終わったので終了
                // 画面高さに収まりの良くなるようにスクロールビューの位置やクリップ範囲を動かす
                float idle = ScrollViewHeight / 2f;
                // When history runs out before the view is full, the content is shifted so the top
                // post's upper edge meets the top of the view. Example: view height 800 and a top
                // post centred at 200 with height 100 give diff = 400 - 250 = 150. With no history
                // both placeholders sit at +height/2, so diff is 0.
                float diff = idle - (TopPost.LocalPos.Y + (Math.Abs(TopPost.Height) / 2f));
                UIPanel uiPanel = ScrollView.GetComponent<UIPanel>();
                // Clip offset and transform move by the same amount in opposite directions. The
                // visible window stays in place and only the content moves by diff.
                uiPanel.clipOffset -= new Vector2(0.0f, diff);
                ScrollView.transform.localPosition += new Vector3(0, diff);
                return;
            }
            CreateReadPost();
        }
    }

    /// <summary>
    /// スクロールビュー内のものがすべて見えているかどうか
    /// </summary>
    /// <returns>スクロールビュー内が生成済みの会話がすべて見えているかどうか</returns>
    private bool IsInScrollView()
    {
        // 下部会話の下端のy座標
        int bottomPositionY = (int)BottomPost.LocalPos.Y - (Math.Abs(BottomPost.Height / 2));
        // 上部会話の上端のy座標
        int topPositionY = (int)TopPost.LocalPos.Y + (Math.Abs(TopPost.Height / 2));
        // 上端から下端までの高さがスクロールビューの高さに収まっている=見切れていない
        return (topPositionY - bottomPositionY) < ScrollViewHeight;
    }

    /// <summary>
    /// 既読の発言を生成する
    /// </summary>
    private void CreateReadPost()
    {
        // Effect posts in history are dropped without being drawn. Their effect is not replayed.
        if (IsEffectPost(ReadPostList[0]))
        {
            // 表示済み会話から消す
            ReadPostList.RemoveAt(0);
        }
        else
        {
            // Placed on the upper edge of the current top post, so history stacks upward.
            ReadPostList[0].StartPositionY = TopPost.LocalPos.Y + (TopPost.Height / 2f);
            CreatePostBuilder(ReadPostList[0]);
            TopPost = ReadPostList[0];
            //表示済み会話から消す
            ReadPostList.RemoveAt(0);
        }
    }

    /// <summary>
    /// 未読の発言を生成する
    /// </summary>
    private IEnumerator CreateUnreadPost()
    {
        if (CreateWaitingPost.WaitTime > 0)
        {
            yield return new WaitForSeconds(CreateWaitingPost.WaitTime);
        }
        // A player text post (Friend null) is first typed into the input area. It is posted only
        // when the send button is tapped, which calls CreatePost with the same waiting post.
        // Friend posts, stamps and photos are posted directly.
        if (CreateWaitingPost.Friend == null && CreateWaitingPost.Text != null)
        {
            // 地の文の表示
            CreateTextPanelBuilder(CreateWaitingPost.Text).Create(null);
        }
        else
        {
            CreatePost();
        }
    }

    /// <summary>
    /// 既読マークのビルダーを登録する
    /// </summary>
    private IEnumerator CreateReadMark(DoubtThreeStoryChatReadMarkDto readMark)
    {
        // Group marks (count above 1) appear at once. A single mark appears only after ReadTime.
        // Both paths first flush the marks queued with ReadTime -1.
        if (readMark.ReadingPost.MaxReadMarkCount > 1)
        {
            CreateReadMarks();
            DoubtThreeStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent, null);
        }
        if (readMark.ReadingPost.ReadTime > 0)
        {
            yield return new WaitForSeconds(readMark.ReadingPost.ReadTime);
        }
        if (readMark.ReadingPost.MaxReadMarkCount == 1)
        {
            CreateReadMarks();
            DoubtThreeStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent, null);
        }
    }

    /// <summary>
    /// 既読マークを作る
    /// </summary>
    private void CreateReadMarks()
    {
        foreach (DoubtThreeStoryChatReadMarkDto readMark in ReadMarkList)
        {
            // Posts whose MaxReadMarkCount is 0 or less get no mark, but they are still cleared
            // from the queue below.
            if (readMark.ReadingPost.MaxReadMarkCount <= 0)
            {
                continue;
            }
            if (readMark.ReadingPost.MaxReadMarkCount == 1)
            {
                DoubtThreeStoryChatPostBuildHelper.CreateReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent, null);
            }
            else
            {
                DoubtThreeStoryChatPostBuildHelper.CreateGroupReadMarkBuilder(readMark.ReadingPost).Create(readMark.Parent, null);
            }
        }
        ReadMarkList.Clear();
    }

    /// <summary>
    /// 発言を作る
    /// </summary>
    private void CreatePost()
    {
        CreatePostBuilder(CreateWaitingPost);
        // An effect post keeps CreateWaitingPost set. The SearchEffectBuilder callback releases
        // it.
        if (IsEffectPost(CreateWaitingPost))
        {
            return;
        }
        // A post with both an effect and an image becomes the bottom post but stays waiting. For a
        // friend's photo it is released by the zoom-image callback.
        if (CreateWaitingPost.EffectSetId != 0 && CreateWaitingPost.Image != null)
        {
            BottomPost = CreateWaitingPost;
        }
        else
        {
            BottomPost = CreateWaitingPost;
            CreateWaitingPost = null;
        }
    }

    /// <summary>
    /// Placeholder post with Height 0. With no history it sits at the top edge (+height/2), so
    /// unread posts fill downward from the top. With history it sits at the bottom edge
    /// (-height/2), so read posts grow upward. For a height of 800 that is y = 400 or y = -400.
    /// </summary>
    private DoubtThreeStoryChatPostDto InitPost(float height)
    {
        DoubtThreeStoryChatPostDto dto = new DoubtThreeStoryChatPostDto();
        dto.Height = 0;
        if (ReadPostList.Count == 0)
        {
            dto.LocalPos = new VFPosition(0, height / 2, 0);
        }
        else
        {
            dto.LocalPos = new VFPosition(0, -(height / 2), 0);
        }
        dto.StartPositionY = dto.LocalPos.Y;

        return dto;
    }

    /// <summary>
    /// 会話用のフッターを作る
    /// </summary>
    /// <returns>会話用のフッターを作る情報</returns>
    private IList<IVFGameObjectBuilder> CreateFooterBuilderList()
    {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateFooterBarBuilder());
        return builderList;
    }

    /// <summary>
    /// 地の文のパネルを作る
    /// </summary>
    /// <returns>地の文を作る情報</returns>
    private IVFPanelBuilder CreateTextPanelBuilder(IVFMessage text)
    {
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.StoryChatText,
            LocalPosition = new VFPosition(-30, VFSettingManager.Config.Scale.Bottom + 65, 0),
            Children = { CreateTextBuilder(text) },
        };
    }

    /// <summary>
    /// 地の文を作る
    /// </summary>
    /// <returns>地の文を作る情報</returns>
    private IVFGameObjectBuilder CreateTextBuilder(IVFMessage text)
    {
        // 文字が打ち込まれているかどうか
        bool isTyping = false;
        UILabel uiLabel = null;
        VFLabelBuilder builder = new VFLabelBuilder((GameObject gameObject) =>
        {
            uiLabel = gameObject.GetComponent<UILabel>();
        });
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
        builder.OnFinished = () =>
        {
            // 地の文表示完了後に送信ボタンを押せるようにしたい
            IsSubmittable = true;
            isTyping = true;
        };
        builder.IsDestroy += () =>
        {
            // The typed label is removed only after typing has finished (isTyping is set in
            // OnFinished) and send has been tapped (IsSubmittable reset). AfterDestroy then
            // removes its panel as well.
            return !IsSubmittable && isTyping;
        };
        builder.AfterDestroy += () =>
        {
            UnityEngine.Object.Destroy(builder.Parent);
        };
        builder.Update += () =>
        {
            if (IsHideInputForm)
            {
                uiLabel.alpha = 0;
            }
            else
            {
                uiLabel.alpha = 1;
            }
        };
        return builder;
    }

    /// <summary>
    /// フッターのバーを作る
    /// </summary>
    /// <returns>フッターのバーを作る情報</returns>
    private IVFGameObjectBuilder CreateFooterBarBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.FooterBar,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(VFPositionType.Bottom),
            Height = FooterHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Tiled,
            Children = { CreateTextAreaBuilder(), CreateSubmitButtonBuilder(), CreateCloseButtonBuilder() },
        };
    }

    /// <summary>
    /// テキストエリアを作る
    /// </summary>
    /// <returns>テキストエリアを作る情報</returns>
    private IVFGameObjectBuilder CreateTextAreaBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.TextArea,
            Sprite = StoryChatAtlas.TextArea,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = 70,
            Width = 270,
            LocalPosition = new VFPosition(-1, 0, 0),
            IsVisible = () => !IsHideInputForm,
        };
    }

    /// <summary>
    /// 閉じるボタンを作る
    /// </summary>
    /// <returns>閉じるボタンを作る情報</returns>
    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        bool isEnabled = false;
        // Closing to My Page is allowed only from registration step 160 on. While the input form
        // is hidden it is also allowed only if the talk has no unread posts.
        if ((int)SessionManager.UserStatus.RegStep >= 160)
        {
            isEnabled = true;
        }
        else
        {
            isEnabled = false;
        }
        return new VFButtonBuilder()
        {
            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190, 0, 0),
            OnClick = () =>
            {
                PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel,
                  PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue,
                    delegate { SceneMoveUtil.MyPageSceneMove(); }, null, PopUpAtlas.CommonMaskBackground);
            },
            IsEnabled = () => isEnabled && (!IsHideInputForm || !SessionManager.DoubtThreeStoryChatPost.Talk.HasUnreadPost),
        };
    }

    /// <summary>
    /// 送信ボタンを作る。
    /// </summary>
    /// <returns>送信ボタンを作る情報</returns>
    private IVFGameObjectBuilder CreateSubmitButtonBuilder()
    {
        //ボタン点滅用
        float angle = 15;
        UISprite uiSprite = null;
        return new VFButtonBuilder()
        {
            NameAndDepth = StoryChatDepth.SubmitButton,
            Sprite = StoryChatAtlas.SubmitButton,
            LocalPosition = new VFPosition(190, 0, 0),
            AddSetting = delegate (GameObject gameObject)
            {
                UIButton uiButton = gameObject.GetComponent<UIButton>();
                uiButton.hover = Color.white;
                uiButton.pressed = Color.gray;
                uiSprite = gameObject.GetComponent<UISprite>();
                uiSprite.alpha = 1;
            }, // 送信ボタンが暗転できるようにする
            OnClick = () =>
            {
                // Posts the waiting post and disables the button until the next typed text
                // finishes.
                CreatePost();
                IsSubmittable = false;
            },
            IsEnabled = () => IsSubmittable,
            UpdateScale = () => IsHideInputForm ? Vector3.zero : Vector3.one,
            Update = () =>
            {
                if (IsSubmittable)
                {
                    // Alpha follows sin(angle) from 15° to 165° in steps of 3° per frame. That
                    // runs from about 0.26 up to 1 at 90° and back, about 50 frames per blink.
                    angle += 3;
                    // サインカーブのボタン透明化
                    uiSprite.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);
                    if (angle > 165)
                    {
                        angle = 15;
                    }
                }
                else
                {
                    uiSprite.alpha = 1;
                    // Starts again from 45° the next time sending becomes possible.
                    angle = 45;
                }
            },
        };
    }

    /// <summary>
    /// 会話一覧画面へ遷移する
    /// </summary>
    private IVFPanelBuilder CreateSceneMovePanel()
    {
        GameObject gameObject = null;
        float timer = 0;
        bool isFinished = false;
        return new VFPanelBuilder((GameObject obj) => gameObject = obj)
        {
            NameAndDepth = PanelDepth.Foreground,
            Update = () =>
            {
                if (isFinished)
                {
                    return;
                }
                timer += Time.deltaTime;
                // The completion effect starts 1.5 s after the last post. The prefab is created
                // only once.
                if (timer < 1.5f)
                {
                    return;
                }
                CreatePrefabBuilder().Create(gameObject, null);
                isFinished = true;
            },
        };
    }

    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        float timer = 0;
        bool isAnimationEnd = false;
        return new VFPrefabBuilder((GameObject gameObject) =>
        {
            Animation animation = gameObject.GetComponent<Animation>();
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        })
        {
            Prefab = new CompleteEffectPrefab(),
            NameAndDepth = StoryChatDepth.Complete,
            AddSetting = (GameObject gameObject) =>
            {
                VFAnimationController controller = gameObject.GetComponent<VFAnimationController>();
                controller.OnAnimationEnd += () =>
                {
                    isAnimationEnd = true;
                };
            },
            Update = () =>
            {
                if (!isAnimationEnd)
                {
                    return;
                }
                // The move happens about 1 s after the completion animation ends. The animation
                // itself starts 0.5 s after the prefab is created.
                if (timer < 1f)
                {
                    timer += Time.deltaTime;
                    return;
                }
                // Waits while Talk or TalkList is null instead of moving on without them.
                if (SessionManager.DoubtThreeStoryChatPost.Talk == null ||
                  SessionManager.DoubtThreeStoryChatTalk.TalkList == null)
                {
                    return;
                }
                // IsKeepTalkList stops Destroy from clearing TalkList, so the talk list screen can
                // reuse it. Saving the talk id makes a later visit replay it as history.
                if (!SessionManager.DoubtThreeStoryChatTalk.IsAllComplete)
                {
                    // まだ読んでいない会話がある
                    DoubtThreeStoryChatPrefs.Save(SessionManager.DoubtThreeStoryChatPost.Talk.TalkId);
                    IsKeepTalkList = true;
                    Scene.DoubtThreeStoryChat.Move();
                }
                else
                {
                    // 全ての会話を読み終えたのでストーリーを進める
                    StoryManager.ContinueStory(null);
                }
                // Reset so the move runs only once.
                isAnimationEnd = false;
            },
        };
    }

    /// <summary>
    /// 調査パートの会話終わりのエフェクトポストかどうか
    /// </summary>
    /// <param name="currentPost">現在読み込んでいるPost</param>
    private bool IsEffectPost(DoubtThreeStoryChatPostDto currentPost)
    {
        return currentPost != null &&
          currentPost.EffectSetId != 0 &&
          currentPost.Text == null &&
          currentPost.Thumbnail == null &&
          currentPost.Stamp == null;
    }

    /// <summary>
    /// 会話のパネルを作る
    /// </summary>
    /// <param name="currentPost">現在読み込んでいるPost</param>
    private void CreatePostBuilder(DoubtThreeStoryChatPostDto currentPost)
    {
        if (IsEffectPost(currentPost))
        {
            // The effect post borrows the bottom post's position and height, so it takes no space
            // in the list.
            currentPost.LocalPos = BottomPost.LocalPos;
            currentPost.Height = BottomPost.Height;

            new SearchEffectBuilder()
            {
                EffectSetId = currentPost.EffectSetId,
                Sqlite = ResourceSqlite.CommonGroupStoryChat,
                Callback = () => CreateWaitingPost = null,
            }.Create();
            return;
        }

        IVFGameObjectBuilder parentBuilder;
        if (currentPost.Friend == null) // 自分の会話
        {
            if (currentPost.Thumbnail != null) // 写真が添えられているとき
            {
                ZoomImageDto dto = new ZoomImageDto();
                dto.Image = currentPost.Image;
                dto.Title = SessionManager.DoubtThreeStoryChatPost.Talk.FriendName;
                // Closing the zoomed image shows the input form again. The hide is delayed 0.2 s
                // by HideInputForm.
                dto.Callback += () => IsHideInputForm = false;
                Action hideInputCallback = () => VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateMyPhotoPanelBuilder
                  (currentPost, dto, hideInputCallback);
            }
            else if (currentPost.Stamp != null) // スタンプが送られているとき
            {
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateMyStampPanelBuilder(currentPost);
            }
            else // 会話が送られているとき
            {
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateMyMessagePanelBuilder(currentPost);
            }

            // ReadTime >= 0 shows the read mark through CreateReadMark, and only if
            // MaxReadMarkCount is above 0. -1 queues the mark in ReadMarkList until the next
            // flush. Any other negative value shows no mark. Read history has ReadTime 0, so its
            // marks appear without a wait.
            if (currentPost.ReadTime >= 0) // 既読時間を待つべきのとき
            {
                parentBuilder.Create(ScrollView, (gameObject) => // 既読時間ありの処理
                {
                    DoubtThreeStoryChatReadMarkDto readMark = new DoubtThreeStoryChatReadMarkDto();
                    readMark.ReadingPost = currentPost;
                    readMark.Parent = gameObject;
                    if (readMark.ReadingPost.MaxReadMarkCount > 0)
                    {
                        VFSceneManager.SceneController.StartCoroutine(CreateReadMark(readMark));
                    }
                });
            }
            else if (currentPost.ReadTime == -1) // 既読時間を待たず表示するとき
            {
                parentBuilder.Create(ScrollView, (gameObject) => // 既読時間なしの処理
                {
                    DoubtThreeStoryChatReadMarkDto readMark = new DoubtThreeStoryChatReadMarkDto();
                    readMark.ReadingPost = currentPost;
                    readMark.Parent = gameObject;

                    ReadMarkList.Add(readMark);
                });
            }
            else // 既読が存在しないとき
            {
                parentBuilder.Create(ScrollView, null);
            }
        }
        else // 相手の会話
        {
            if (currentPost.Thumbnail != null) // 写真が添えられているとき
            {
                ZoomImageDto dto = new ZoomImageDto();
                SearchEffectBuilder effectBuilder = new SearchEffectBuilder();
                if (currentPost.Image != null && currentPost.EffectSetId != 0)
                {
                    effectBuilder.CallerScene = Scene.Name.StoryChat;
                    effectBuilder.EffectSetId = currentPost.EffectSetId;
                    effectBuilder.Sqlite = ResourceSqlite.CommonGroupStoryChat;
                    // Zeroing EffectSetId after the effect runs means a later look at this photo
                    // does not play it again.
                    effectBuilder.Callback += () => currentPost.EffectSetId = 0;
                    dto.Callback += delegate ()
                    {
                        // Releases the waiting post only if this photo is still the one being
                        // waited on.
                        if (CreateWaitingPost == currentPost)
                        {
                            CreateWaitingPost = null;
                        }
                    };
                }
                dto.Image = currentPost.Image;
                dto.Title = SessionManager.DoubtThreeStoryChatPost.Talk.FriendName;
                dto.Callback += () => IsHideInputForm = false;
                Action hideInputCallback = () => VFSceneManager.SceneController.StartCoroutine(HideInputForm());
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateOtherPhotoPanelBuilder
                  (currentPost, dto, effectBuilder, hideInputCallback);
            }
            else if (currentPost.Stamp != null) // スタンプが送られているとき
            {
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateOtherStampPanelBuilder(currentPost);
            }
            else // 会話が送られているとき
            {
                parentBuilder = DoubtThreeStoryChatPostBuildHelper.CreateOtherMessagePanelBuilder(currentPost);
            }
            // Pending read marks are flushed before the friend's reply, so the player's earlier
            // messages show as read when the answer arrives.
            CreateReadMarks();
            parentBuilder.Create(ScrollView, null);
        }
    }

    /// <summary>
    /// 0.5秒待ってから完了エフェクトのアニメーションを再生する
    /// </summary>
    /// <param name="animation">Animation</param>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        // Plays the prefab's default clip by name.
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// 入力フォームを非表示
    /// </summary>
    private IEnumerator HideInputForm()
    {
        // Hiding waits 0.2 s after the photo is tapped.
        yield return new WaitForSeconds(0.2f);
        IsHideInputForm = true;
    }

    /// <summary>
    /// デバッグウィンドウの項目取得のためのビルドヘルパー
    /// </summary>
    private VFFieldBuildHelper CreateFieldBuildHelper()
    {
        IDictionary<string, Func<object>> dictionary = new Dictionary<string, Func<object>>();
        dictionary["未読件数"] = () => SessionManager.DoubtThreeStoryChatTalk.UnreadNumber;
        dictionary["調査パートフラグ"] = () => SessionManager.DoubtThreeStoryChatTalk.IsSearch;
        dictionary["トーク相手の名前"] = delegate ()
        {
            if (SessionManager.DoubtThreeStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtThreeStoryChatPost.Talk.FriendName;
            }
            return null;
        };
        dictionary["トークID"] = delegate ()
        {
            if (SessionManager.DoubtThreeStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtThreeStoryChatPost.Talk.TalkId;
            }
            return null;
        };
        dictionary["未読があるフラグ"] = delegate ()
        {
            if (SessionManager.DoubtThreeStoryChatPost.Talk != null)
            {
                return SessionManager.DoubtThreeStoryChatPost.Talk.HasUnreadPost;
            }
            return null;
        };
        dictionary["表示しようとしている発言の発言者"] = delegate ()
        {
            if (CreateWaitingPost != null)
            {
                return CreateWaitingPost.Friend ?? "ヒロイン";
            }
            return null;
        };
        return new VFFieldBuildHelper(dictionary);
    }
}

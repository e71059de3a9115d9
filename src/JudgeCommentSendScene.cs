/*
 * Builds a two-tab screen for sending a comment and for viewing a list of comments, using builder
 * objects that create the UI. Two DAOs in DaoList store a story open date and a comment list in
 * fields, and the panel builders read those fields when they build. PanelList returns a header, a
 * footer and a base panel; the base panel's body is chosen by
 * SessionManager.Judge.IsCommentSendingDisplay. Clicking the unselected tab sets
 * IsSceneBasePanelDestroy, and the base panel's AfterDestroy handler clears the flag, flips the
 * display flag and builds a new base panel. In the list view, comments go into a scroll view, and
 * a scrollbar prefab is linked to it through two static GameObject fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// The base panel is rebuilt rather than updated when the tab changes, so each builder reads
/// session and field state only at the moment it is built.
/// </summary>
public class JudgeCommentSendScene : AbstractVFScene
{
    /// <summary>
    /// 評論リスト
    /// </summary>
    private IList<CommentInfoDto> CommentList;

    /// <summary>
    /// 評論ストーリ公開日
    /// </summary>
    /// <remarks>DateTime型を直接持つとTabを切り替える際に前のDateTime型を表示してしまうのでstring型からparseする</remarks>
    private DateTime CommentStoryOpenDate;

    /// <summary>
    /// シーン土台パネルを破棄して作り直すためのフラグ
    /// </summary>
    private bool IsSceneBasePanelDestroy;

    /// <summary>
    /// スクロールバー
    /// </summary>
    private static GameObject ScrollbarPrefabObject;

    /// <summary>
    /// Members are passed as NameAndDepth to the builders below, and several builders share the
    /// same member (Label, Button, Icon).
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// 背景
        /// </summary>
        Background,

        /// <summary>
        ///　タブ切り替えの土台
        /// </summary>
        TabBackground,

        /// <summary>
        /// プロフィールの土台
        /// </summary>
        ProfileBackground,

        /// <summary>
        /// ロゴ
        /// </summary>
        Logo,

        /// <summary>
        /// タブ選択時以外のテクスチャ
        /// </summary>
        TabOff,

        /// <summary>
        /// タブ選択時のテクスチャ
        /// </summary>
        TabOn,

        /// <summary>
        /// tabとプロフィール以外の土台
        /// </summary>
        Body,

        /// <summary>
        /// GoodBadコメント表示に使うScrollviewの親
        /// </summary>
        ScrollViewParent,

        /// <summary>
        /// まだコメントがない時のGoodBadをあらわすアイコン
        /// </summary>
        Icon,

        /// <summary>
        /// GoodBadのコメントの親
        /// </summary>
        CommentParent,

        /// <summary>
        /// コメント用の土台
        /// </summary>
        CommentBar,

        /// <summary>
        /// コメント部分背景用テクスチャ
        /// </summary>
        CommentBg,

        /// <summary>
        /// ラベルを使用する部分
        /// </summary>
        Label,

        /// <summary>
        /// ボタンを使用する部分
        /// </summary>
        Button,
        /// <summary>
        /// scrollBarPrefabオブジェクト
        /// </summary>
        ScrollbarPrefab
    }

    private enum Scroll
    {
        Line,
        selectLabel,
        Comment,
    }

    /// <summary>
    /// Static, so every instance of the scene shares it. It is set by the scroll view's creation
    /// callback and read by the scrollbar prefab's AddSetting, and each rebuild of the list view
    /// overwrites it.
    /// </summary>
    private static GameObject ScrollObject = null;

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    /// <summary>
    /// Chooses the tab shown first: the send tab when IsCommentTermEnd is true, the comment list
    /// tab otherwise. The base panel's AfterDestroy handler later flips this flag.
    /// </summary>
    public override void Init()
    {
        SessionManager.Judge.IsCommentSendingDisplay = SessionManager.Judge.IsCommentTermEnd;
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Order is header, footer, then the scene's own base panel.
            IList<IVFPanelBuilder> ret = new List<IVFPanelBuilder>();

            ret.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            ret.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            ret.Add(this.CreateSceneBasePanelBuilder());

            return ret;
        }
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> ret = new List<IVFDao>();

            // The callback runs only when the DAO delivers a result. DateTime.Parse throws on a
            // string it cannot read, so the result must be a parseable date.
            ret.Add(new JudgeCommentSendTabDao(result =>
            {
                this.CommentStoryOpenDate = DateTime.Parse(result);
            }));

            // Stores the list that CreateCommentConfirmBodyBuilder checks. A null or empty list
            // gives the no-comment icon instead of a scroll view.
            ret.Add(new JudgeCommentListTabDao(commentList =>
            {
                this.CommentList = commentList;
            }));

            return ret;
        }
    }

    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        // Background, profile and tab area are always added. Only the body under them depends on
        // which tab is active.
        var builder = new VFPanelBuilder { NameAndDepth = PanelDepth.Background };

        builder.Children.Add(this.CreateBackgroundBuilder());
        builder.Children.Add(this.CreateUserProfileBuilder());
        builder.Children.Add(this.CreateTabAreaBuilder());

        if (SessionManager.Judge.IsCommentSendingDisplay)
        {
            builder.Children.Add(this.CreateCommentSendBodyBuilder());
        }
        else
        {
            builder.Children.Add(this.CreateCommentConfirmBodyBuilder());
        }

        // Reports the flag each time it is asked. The tab buttons' click handlers raise the flag
        // to trigger a rebuild.
        builder.IsDestroy += () => this.IsSceneBasePanelDestroy;
        // Clears the flag first so the new panel is not immediately reported for destruction. It
        // then flips the active tab and builds a replacement panel, which reads the new flag value
        // and so shows the other body and tab textures.
        builder.AfterDestroy += () =>
        {
            this.IsSceneBasePanelDestroy = false;

            SessionManager.Judge.IsCommentSendingDisplay = !SessionManager.Judge.IsCommentSendingDisplay;
            this.CreateSceneBasePanelBuilder().Create();
        };

        return builder;
    }

    /// <summary>
    /// 背景を生成します
    /// </summary>
    /// <returns>背景</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            Texture = JudgeCommentSendTexture.JudgeCommentSendBackground,
            NameAndDepth = Depth.Background
        };
    }

    /// <summary>
    /// ユーザーのプロフィールの土台を生成します
    /// </summary>
    /// <returns>ユーザーのプロフィールの土台</returns>
    private IVFGameObjectBuilder CreateUserProfileBuilder()
    {
        // The profile base gets a texture only when a profile is set. When it is not set, the
        // holder shows only the not-defined label and the button.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProfileBackground,
            Position = new VFPosition(-30, 197, 0),
        };

        // A profile counts as not set when Age is 0 or Job is null or empty. The same test is
        // repeated in the profile button and the send button.
        if (SessionManager.UserStatus.Age == 0 || string.IsNullOrEmpty(SessionManager.UserStatus.Job))
        {
            builder.Children.Add(this.CreateNotDefineProfileLabelBuilder());
        }
        else
        {
            builder.Texture = JudgeCommentSendTexture.BackgroundJudgeDefineProfile;
            builder.Children.Add(this.CreateAgeLabelBuilder());
            builder.Children.Add(this.CreateJobLabelBuilder());
        }

        builder.Children.Add(this.CreateDefineProfileButton());

        return builder;
    }

    /// <summary>
    /// 未定義を生成します
    /// </summary>
    /// <returns>未定義</returns>
    private IVFGameObjectBuilder CreateNotDefineProfileLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(20f, 3f, 0f),
            Message = Message.NotDefineProfile,
            FontColor = SiteSettings.SiteColorMain,
            Width = 300,
            Height = 18,
            FontSize = 18
        };
    }

    /// <summary>
    /// 年齢を生成します
    /// </summary>
    /// <returns>年齢</returns>
    private IVFGameObjectBuilder CreateAgeLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(-134f, -2f, 0f),
            Message = new VFMessage(SessionManager.UserStatus.Age.ToString()),
            FontColor = SiteSettings.SiteColorMain,
            Width = 40,
            Height = 26,
            FontSize = 26,
            Overflow = UILabel.Overflow.ShrinkContent,
            Alignment = NGUIText.Alignment.Right
        };
    }

    /// <summary>
    /// 職業を生成します
    /// </summary>
    /// <returns>職業</returns>
    private IVFGameObjectBuilder CreateJobLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(66f, -2f, 0f),
            Message = new VFMessage(SessionManager.UserStatus.Job.ToString()),
            FontColor = SiteSettings.SiteColorMain,
            Width = 220,
            Height = 22,
            FontSize = 21
        };
    }

    /// <summary>
    /// 設定変更ボタンを生成します
    /// </summary>
    /// <returns>設定変更ボタン</returns>
    private IVFGameObjectBuilder CreateDefineProfileButton()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(217, 9, 0),
        };

        // Picks the initial texture from the same profile test used in CreateUserProfileBuilder.
        if (SessionManager.UserStatus.Age == 0 || string.IsNullOrEmpty(SessionManager.UserStatus.Job))
        {
            builder.Texture = JudgeCommentSendTexture.JudgeDefineProfileButton;
        }
        else
        {
            builder.Texture = JudgeCommentSendTexture.JudgeChangeProfileButton;
        }

        // Runs the test again on every update, so the button texture follows the current session
        // profile rather than the profile at build time.
        builder.Update += () =>
            {
                if (SessionManager.UserStatus.Age == 0 || string.IsNullOrEmpty(SessionManager.UserStatus.Job))
                {
                    builder.Texture = JudgeCommentSendTexture.JudgeDefineProfileButton;
                }
                else
                {
                    builder.Texture = JudgeCommentSendTexture.JudgeChangeProfileButton;
                }
            };

        // Fetches profile data with SettingProfileDao and opens the profile popup only inside the
        // DAO's callback, once a result is available.
        builder.OnClick += () =>
        {
            new SettingProfileDao(result =>
            {
                JudgeSettingProfilePopUpBuildHelper.Create(result);
            }).Execute();
        };

        return builder;
    }

    /// <summary>
    /// CommentSend部分作成
    /// </summary>
    /// <returns>CommentSend部分表示土台</returns>
    private IVFGameObjectBuilder CreateCommentSendBodyBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Body,
            LocalPosition = new VFPosition(-1f, -112f, 0f),
            Texture = JudgeCommentSendTexture.JudgeCommentSendBody
        };

        builder.Children.Add(this.CreateCommentTermLabelBuilder());
        builder.Children.Add(this.CreateCommentStoryOpenDateLabelBuilder());

        // With the flag true, the working send button is added. Otherwise a plain image with the
        // closed texture is added, and it has no click handler.
        if (SessionManager.Judge.IsCommentTermEnd)
        {
            builder.Children.Add(this.CreateCommentSendButtonBuilder());
        }
        else
        {
            builder.Children.Add(this.CreateCommentSendCloseBuilder());
        }

        return builder;
    }

    /// <summary>
    /// コメントの期限を生成します
    /// </summary>
    /// <returns>期限</returns>
    private IVFGameObjectBuilder CreateCommentTermLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(45f, 150f, 0f),
            Message = new VFMessage(SessionManager.Judge.SendCommentEndDate.ToString("M月d日 H:mm")),
            FontColor = SiteSettings.SiteColorMain,
            Width = 120,
            FontSize = 18,
            Height = 18,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// コメントストーリー公開日を生成します
    /// </summary>
    /// <returns>コメント公開日</returns>
    private IVFGameObjectBuilder CreateCommentStoryOpenDateLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(-40, 54, 0),
            Message = new VFMessage(this.CommentStoryOpenDate.ToString("M月d日 H:mm")),
            FontSize = 30,
            Width = 190,
            Height = 30,
            FontColor = Color.yellow,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// コメント投稿ボタンを生成します
    /// </summary>
    /// <returns>コメント投稿ボタン</returns>
    private IVFGameObjectBuilder CreateCommentSendButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(20, -50, 0),
            Texture = JudgeCommentSendTexture.JudgeCommentSendButton,
        };

        // A user whose profile is not set is sent to the profile popup first. Only a user with
        // both age and job set reaches the comment send popup.
        builder.OnClick += () =>
        {
            if (SessionManager.UserStatus.Age == 0 || string.IsNullOrEmpty(SessionManager.UserStatus.Job))
            {
                new SettingProfileDao(result =>
                {
                    JudgeSettingProfilePopUpBuildHelper.Create(result);
                }).Execute();
            }
            else
            {
                JudgeCommentSendPopUpBuildHelper.Create();
            }
        };

        return builder;
    }

    /// <summary>
    /// コメント投稿締切終了後の投稿ボタン
    /// </summary>
    /// <returns>コメント投稿締切終了後の投稿ボタン</returns>
    private IVFGameObjectBuilder CreateCommentSendCloseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(10, -60, 0),
            Texture = JudgeCommentSendTexture.JudgeCommentSendButtonNotUse
        };
    }

    /// <summary>
    /// CommentConfirm部分作成
    /// </summary>
    /// <returns>CommentConfirm部分表示土台</returns>
    private IVFGameObjectBuilder CreateCommentConfirmBodyBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Body,
            LocalPosition = new VFPosition(0f, -112f, 0f)
        };

        builder.Children.Add(this.CreateCommentEndTermLabelBuilder());

        // A null list and an empty list are treated alike. This also keeps
        // CreatePopUpScrollBuilder, which reads CommentList.Count, from running without items.
        if (this.CommentList == null || this.CommentList.Count == 0)
        {
            builder.Children.Add(this.CreateIconBuilder());
        }
        else
        {
            builder.Children.Add(this.CreateScrollViewParentBuilder());
        }

        // The texture is assigned after the children are added. No child depends on it.
        builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmBody;

        return builder;
    }

    /// <summary>
    /// ジャッジ締切日を生成します
    /// </summary>
    /// <returns>ジャッジ締切日</returns>
    private IVFGameObjectBuilder CreateCommentEndTermLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(44f, 150f, 0f),
            Message = new VFMessage(SessionManager.Judge.SendCommentEndDate.ToString("M月d日 H:mm")),
            FontColor = SiteSettings.SiteColorMain,
            Width = 125,
            FontSize = 18,
            Height = 18,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// アイコンを生成します
    /// </summary>
    /// <returns>アイコン</returns>
    private IVFGameObjectBuilder CreateIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(0, -38, 0),
            NameAndDepth = Depth.Icon,
            Texture = JudgeCommentSendTexture.JudgeCommentNotSendIcon,
            Children = {
                CreateNoCommentLabelBuilder(),
            }
        };
    }

    /// <summary>
    /// コメント未投稿時に生成
    /// </summary>
    /// <returns>コメント未投稿時用ラベル</returns>
    private static IVFGameObjectBuilder CreateNoCommentLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(53, 15, 0),
            NameAndDepth = Depth.Label,
            Message = Message.NoComment,
            FontSize = 20,
            Height = 40,
            Width = 200,
            Alignment = NGUIText.Alignment.Center,
            Effect = UILabel.Effect.Shadow,
            EffectColor = new Color(0f, 0f, 0f, 0.2f),
        };

        // The shadow offset is set on the created UILabel component, after the builder has made
        // the GameObject.
        builder.AddSetting += (gameObject) =>
        {
            UILabel noCommentLabel = gameObject.GetComponent<UILabel>();
            noCommentLabel.effectDistance = new Vector2(2.0f, 2.0f);
        };

        return builder;
    }

    /// <summary>
    /// UIScrollViewの親を生成します
    /// </summary>
    /// <returns>UIScrollViewの親</returns>
    private IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        // The scroll view is listed before the scrollbar prefab. The prefab's AddSetting reads
        // ScrollObject, which the scroll view's creation callback stores.
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(0f, -37f, 0f),
            NameAndDepth = Depth.ScrollViewParent,
            Children =
                            {
                                this.CreatePopUpScrollBuilder(),
                                this.CreateScrollBarPrefabBuilder()
                            }
        };
    }

    /// <summary>
    /// scrollView部分作成
    /// </summary>
    /// <returns>ポップアップ表示:スクロールビュー</returns>
    private IVFGameObjectBuilder CreatePopUpScrollBuilder()
    {
        // Stores the created scroll view in the static field for the scrollbar to find.
        // ResetPosition returns the view to its starting scroll offset once its children exist.
        var builder = new VFScrollViewBuilder(gameobject =>
        {
            JudgeCommentSendScene.ScrollObject = gameobject;
            gameobject.GetComponent<UIScrollView>().ResetPosition();
        });

        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 415;
        builder.Height = 327;
        // With DisableDragIfFits, NGUI stops dragging when the content fits in the 415 by 327
        // area, for example with only one or two 160-high comments.
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        // Adds one parent per comment in list order. Each index sets that comment's vertical
        // offset.
        for (int i = 0; i < this.CommentList.Count; i++)
        {
            builder.Children.Add(CreateCommentParentBuilder(i));
        }

        return builder;
    }

    /// <summary>
    /// コメントの親を生成します
    /// </summary>
    /// <param name="commentIndex">コメントリストのインデックス</param>
    /// <returns>アクセスパーツ、背景の親</returns>
    private IVFGameObjectBuilder CreateCommentParentBuilder(int commentIndex)
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(5, -commentIndex * 160, 0f),
            NameAndDepth = Depth.CommentParent,
            Height = 160,
            Width = 400,
            Children =
                {
                    this.CreateApproachBarBuilder(new DlTexture("bar_judge_approach_" + this.CommentList[commentIndex].Plan.ToString().ToLower() + ".png")),
                    this.CreateCommentBgBuilder(this.CommentList[commentIndex])
                }
        };
    }

    /// <summary>
    /// 「aプラン」、などのテクスチャ表示
    /// </summary>
    /// <param name="texture">アクセステクスチャ</param>
    /// <returns>アクセスパーツ表示部分</returns>
    private IVFGameObjectBuilder CreateApproachBarBuilder(IVFTexture texture)
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(-13, 40, 0),
            NameAndDepth = Depth.Icon,
            Texture = texture,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// 吹き出し部分の背景
    /// </summary>
    /// <param name="comment">comment情報</param>
    /// <returns>表示背景</returns>
    private IVFGameObjectBuilder CreateCommentBgBuilder(CommentInfoDto comment)
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(-5, -30, 0),
            NameAndDepth = Depth.Icon
        };

        // Only CommentType.Good gets the good sprite; every other type falls to the bad sprite.
        if (comment.Type == CommentType.Good)
        {
            builder.Sprite = JudgeCommentAtlas.GoodComment;
        }
        else
        {
            builder.Sprite = JudgeCommentAtlas.BadComment;
        }

        // Turning off the box collider keeps the decorative piece from taking touches.
        // CreateApproachBarBuilder does the same.
        builder.HasBoxCollider = false;

        builder.Children.Add(CreateCommentBodyLabelBuilder(comment.Body));
        builder.Children.Add(this.CreateProfileLabelBuilder(comment.Age, comment.Job));

        return builder;
    }

    /// <summary>
    /// コメント本文表示部分
    /// </summary>
    /// <param name="body">本文</param>
    /// <returns>コメント本文表示パーツ</returns>
    private static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(67, 7, 0),
            NameAndDepth = Depth.Label,
            Message = body,
            FontSize = 15,
            Height = 30,
            Width = 180,
            Alignment = NGUIText.Alignment.Left,
            Effect = UILabel.Effect.Shadow,
            EffectColor = StringUtil.HexToColor("#AEAEAE"),
        };

        // As with the no-comment label, the shadow offset is set directly on the created UILabel.
        builder.AddSetting += (gameObject) =>
        {
            UILabel commentLabel = gameObject.GetComponent<UILabel>();
            commentLabel.effectDistance = new Vector2(1.8f, 1.0f);
        };

        return builder;
    }

    /// <summary>
    /// Builds the poster's age and job line. For example, age 25 gives "25歳" followed by a
    /// full-width space and the job text.
    /// </summary>
    private IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
    {
        return new VFLabelBuilder
        {
            LocalPosition = new VFPosition(72, -26, 0),
            NameAndDepth = Depth.Label,
            Message = new VFMessage(age + "歳　" + job),
            FontSize = 12,
            Height = 12,
            Width = 200,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Right
        };
    }

    /// <summary>
    /// タブ部分を生成します
    /// </summary>
    /// <returns>タブ部分表示土台</returns>
    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        // The two tab buttons are placed under one holder, and each button takes its position and
        // texture from the current display flag.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabBackground,
            LocalPosition = new VFPosition(20f, 140f, 0f),
            Children =
                            {
                                CreateCommentSendTabBuilder(),
                                CreateCommentConfirmTabBuilder()
                             }
        };
    }

    /// <summary>
    /// When this tab is selected, it uses the on texture and TabOn and has no click handler. When
    /// it is not selected, it sits further left and lower and requests a rebuild when clicked.
    /// </summary>
    private IVFGameObjectBuilder CreateCommentSendTabBuilder()
    {
        var builder = new VFButtonBuilder { SE = ResourceSE.SE_01 };

        if (SessionManager.Judge.IsCommentSendingDisplay)
        {
            builder.LocalPosition = new VFPosition(-97f, -2f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentSendTabSelected;
            builder.NameAndDepth = Depth.TabOn;
        }
        else
        {
            builder.LocalPosition = new VFPosition(-139f, -9f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentSendTabNotSelect;
            builder.NameAndDepth = Depth.TabOff;
            // Only raises the flag. The rebuild itself happens through the base panel's IsDestroy
            // and AfterDestroy handlers.
            builder.OnClick += () =>
            {
                this.IsSceneBasePanelDestroy = true;
            };
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateCommentConfirmTabBuilder()
    {
        var builder = new VFButtonBuilder { SE = ResourceSE.SE_01 };

        if (!SessionManager.Judge.IsCommentSendingDisplay)
        {
            builder.LocalPosition = new VFPosition(66f, -2f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmTabSelected;
            builder.NameAndDepth = Depth.TabOn;
        }
        else
        {
            builder.LocalPosition = new VFPosition(110f, -9f, 0f);
            builder.Texture = JudgeCommentSendTexture.JudgeCommentConfirmTabNotSelect;
            builder.NameAndDepth = Depth.TabOff;
            // Reloads the comment list before requesting the rebuild. The flag is set inside the
            // DAO callback, so the new list body is built only after fresh data has arrived.
            builder.OnClick += () =>
            {
                new JudgeCommentListTabDao(result =>
                {
                    this.CommentList = result;
                    this.IsSceneBasePanelDestroy = true;
                }).Execute();
            };
        }

        return builder;
    }

    /// <summary>
    /// バーの生成
    /// </summary>
    /// <returns>バービルダー</returns>
    private IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        // Loads the vertical scrollbar prefab and places it 215 units right of the scroll view
        // parent, beside the 415-wide scroll area.
        var builder = new VFPrefabBuilder();

        var prefab = new LoadVerticalScrollbarPrefab();
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(215f, 0f, 0f);
        builder.NameAndDepth = Depth.ScrollbarPrefab;

        builder.AddSetting += (gameObject) =>
        {
            // The static field is overwritten with each newly created scrollbar, just as
            // ScrollObject is with each scroll view.
            JudgeCommentSendScene.ScrollbarPrefabObject = gameObject;

            // Reads ScrollObject, which must already hold the scroll view built in the same
            // parent, or the component lookup has nothing to work on.
            UIScrollView scroll = ScrollObject.GetComponent<UIScrollView>();
            UISprite scrollBarSprite = ScrollbarPrefabObject.GetComponent<UISprite>();
            // Sizes the bar to 329, close to the scroll view's height of 327. A value of 0 places
            // the thumb at the start of its track.
            scrollBarSprite.height = 329;
            UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
            scrollBar.value = 0;

            UIWidget forbackground = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // Sets the bar's own widget depth to 79 and its Foreground child to 80, so the thumb
            // draws above the track.
            forbackground.depth = 79;

            forbackground = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            forbackground.depth = 80;

            // Links the bar to the scroll view, so the scroll view drives the bar's value as it
            // scrolls.
            scroll.verticalScrollBar = scrollBar;
        };

        return builder;
    }
}

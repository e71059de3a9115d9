/*
 * Builds and shows the detail popup for one judge result, filling it with data fetched from the
 * server. Create stores the judge id, runs a DAO, and keeps the returned DTO in the static Dto
 * field before building the panel, so every Create* method that reads Dto depends on that order.
 * The scroll view content is laid out top-down by moving the shared cursor DrawPositionY down
 * through the bonus icon sections and the comment section. The final cursor value becomes
 * TotalScrollHeight. The scroll background's one-time Update then reads TotalScrollHeight,
 * DrawPositionY and TopObjectY to size and centre itself behind the content.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using LANNEZO.Core;

public static class JudgeResultDetailPopupBuildHelper
{
    /// <summary>
    /// Holds the result of the latest fetch and is read by most builder methods below; it is
    /// assigned only inside the Create callback, and a later Create call overwrites it.
    /// </summary>
    private static JudgeResultDetailDto Dto = null;

    /// <summary>
    /// Column and row offsets for the 2x2 vote breakdown labels: A is upper-left, B upper-right, C
    /// lower-left and D lower-right.
    /// </summary>
    const float LeftVoteCountX = -61f;
    const float RightVoteCountX = 130f;
    const float UpperVoteCountY = 2f;
    const float LowerVoteCountY = -50f;

    /// <summary>
    /// Fixed viewport size of the scroll view; content taller than ScrollViewHeight becomes
    /// draggable.
    /// </summary>
    const int ScrollViewHeight = 633;
    const int ScrollViewWidth = 450;
    /// <summary>
    /// Added to the absolute value of the final DrawPositionY to give TotalScrollHeight.
    /// </summary>
    const int ScrollHeaderHeight = 370; // スクロール領域全体からヘッダー要素(アイコン、投票数、予想的中率) の高さを引いた値
    /// <summary>
    /// These statics are written while CreateScrollViewBuilder lays out content and read later by
    /// the scroll background's Update callback, so they carry the layout result from build time to
    /// the first frame.
    /// </summary>
    private static GameObject ScrollBackgroundGameObject;
    private static int TotalScrollHeight;
    private static float TopObjectY;
    private static float DrawPositionY;

    /// <summary>
    /// 大広間詳細ポップアップ表示
    /// </summary>
    /// <param name="judgeId">ジャッジID</param>
    public static void Create(int judgeId)
    {
        // The id is stored in the session before fetching because the logo texture name and the
        // ranking web view URL read it back later.
        SessionManager.Matching.DisplayJudgeId = judgeId;

        // The panel is built only in the DAO callback, so nothing is shown until Execute delivers
        // a DTO, and Dto is set before any builder reads it.
        new JudgeResultMapDetailDao(dto =>
        {
            Dto = dto;
            CreatePanelBuilder().Create();
        }).Execute();
    }

    /// <summary>
    /// ポップアップパネル作成
    /// </summary>
    private static IVFPanelBuilder CreatePanelBuilder()
    {
        // Each popup gets its own flag. The close button's action sets it to true, and the panel
        // builder polls it through IsDestroy to decide when to tear the panel down.
        var isDestroy = false;

        var builder = new VFPanelBuilder();
        builder.IsDestroy += () => isDestroy;
        builder.NameAndDepth = PanelDepth.JudgeResultPopup;
        // The mask is added before the popup background, so it covers the screen behind the popup.
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBackgroundBuilder(() => isDestroy = true));

        return builder;
    }

    /// <summary>
    /// Each element's NameAndDepth comes from one of these members, so their declaration order
    /// fixes the value each element receives. Several elements share one member, for example all
    /// five vote count labels use VoteCountLabel.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        ScrollViewParent,
        TopObject,
        PopupBg,
        Logo,
        ScrollBackground,
        VoteRankingBackground,
        RankDetailButton,
        RankingLabel,
        ForecastResultLabel,
        TapIconCaption,
        RankIcon,
        VoteCountBg,
        VoteCountLabel,
        CloseButton,
        OtokoFileIcon,
        VoiceIcon,
        StoryIcon,
        EarlyClearRewardCaption,
        AllClearRewardCaption,
        RankRewardCaption,
        CommentCaption,
        CommentBg,
        CommentFrame,
        CommentLabel,
        ApproachBar,
        ProfileLabel
    }

    /// <summary>
    /// ポップアップ背景(メイン)作成
    /// </summary>
    /// <returns>The popup background builder.</returns>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close)
    {
        // Holds the logo, close button, inner background and scroll view as children, so moving
        // this node at 37 units up moves the whole popup, and PopupAnimation animates them
        // together.
        var builder = new VFGameObjectBuilder
        {
            Position = new VFPosition(0, 37, 0),
            Texture = JudgeStatusTexture.BgPopup,
            NameAndDepth = Depth.PopupBackground,
            Children = {
                CreateLogoBuilder(),
                CreateCloseButton(close),
                CreatePopupBgBuilder(),
                CreateScrollViewParentBuilder()
            },
            Animation = new PopupAnimation()
        };

        return builder;
    }

    /// <summary>
    /// ロゴ作成
    /// </summary>
    private static IVFGameObjectBuilder CreateLogoBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Logo,
            LocalPosition = new VFPosition(0, 317, 0),
            Texture = new DlTexture("bar_judge_status_result_detail_common_" + SessionManager.Matching.DisplayJudgeId + ".png")
        };

        return builder;
    }

    /// <summary>
    /// ポップアップ背景(内) 作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBgBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBg,
            Texture = MatchingTexture.ResultPopupBg
        };

        return builder;
    }

    /// <summary>
    /// ScrollView背景作成(リアルタイム調整)
    /// </summary>
    /// <returns>ポップアップ背景</returns>
    private static IVFGameObjectBuilder CreateScrollBackgroundBuilder()
    {
        // The collider is captured here and assigned in AddSetting. Update uses it, so it relies
        // on AddSetting having run for the created object first.
        BoxCollider bc = null;
        // Height 100 is only a starting value; the first Update replaces it with
        // TotalScrollHeight.
        var builder = new VFGameObjectBuilder
        {
            Position = new VFPosition(0, 0, 0),
            Width = ScrollViewWidth,
            Height = 100,
            SpriteType = UIBasicSprite.Type.Sliced,
            NameAndDepth = Depth.ScrollBackground
        };
        builder.AddSetting += gameObject =>
        {
            // Stored statically so the Update lambda, which has no parameter, can reach the
            // created object.
            ScrollBackgroundGameObject = gameObject;
            bc = ScrollBackgroundGameObject.GetComponent<BoxCollider>();
        };

        // The resize runs only on the first Update. By then TotalScrollHeight is final, because
        // CreateScrollViewBuilder sets it before returning, which is before anything is drawn.
        var updateFlag = true;
        builder.Update += () =>
        {
            if (updateFlag)
            {
                // The collider and the sprite get the same full content height so the whole
                // content area can be dragged.
                bc.size = new Vector3(ScrollViewWidth, TotalScrollHeight);
                var usp = ScrollBackgroundGameObject.GetComponent<UISprite>();
                usp.height = TotalScrollHeight;
                // Centres the background between the top anchor and the end of the content,
                // shifted down 20 more. With TopObjectY 282 and a final DrawPositionY of -500, y =
                // -((500 - 282) / 2) - 20 = -129.
                ScrollBackgroundGameObject.transform.localPosition = new Vector3(0, -((Mathf.Abs(DrawPositionY) - Mathf.Abs(TopObjectY)) / 2) - 20);
                updateFlag = false;
            }
        };

        return builder; // 必須
    }

    /// <summary>
    /// 共通マスク作成
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        var builder = new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };

        return builder;
    }

    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        // Sits below the popup body. Its click runs the close action passed from
        // CreatePanelBuilder, which marks the panel for destruction.
        builder.Position = new VFPosition(0, -389, 0);
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += close;
        return builder;
    }

    /// <summary>
    /// ScrollView親作成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(0, -3, 0),
            NameAndDepth = Depth.ScrollViewParent,
            Children = {
                CreateScrollViewBuilder()
            }
        };

        return builder;
    }

    /// <summary>
    /// ScrollView作成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        // DisableDragIfFits turns dragging off when the content fits inside the 633-high viewport.
        // Momentum keeps the content moving briefly after release.
        var builder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.JudgeResultPopupScrollView,
            Height = ScrollViewHeight,
            Width = ScrollViewWidth,
            DisableDragIfFits = true,
            DragEffect = UIScrollView.DragEffect.Momentum,
            LocalPosition = new VFPosition(-2, -58, 0),
        };

        // スクロール領域背景
        builder.Children.Add(CreateScrollBackgroundBuilder());

        // 的中しているか
        builder.Children.Add(CreateForecastResultLabelBuilder());

        // 的中ICON作成
        builder.Children.Add(CreateResultIconBuilder());

        // ランキングボタン作成
        builder.Children.Add(CreateRankingResultButtonBuilder());

        // 原点
        builder.Children.Add(CreateTopObject());

        // 投票数ランキング背景作成
        builder.Children.Add(CreateVoteRankingBackground());

        // 投票数内訳背景作成
        builder.Children.Add(CreateVoteCountBgBuilder());

        // Header elements above use fixed positions. The variable sections start at -80 and each
        // one moves this cursor further down.
        DrawPositionY = -80;

        // The "tap to see your forecast" caption is shown whenever the status is anything other
        // than NotForecast.
        if (Dto.ForecastResult != ForecastStatus.NotForecast)
        {
            // あなたの予想はタップで見れる一行テキスト
            builder.Children.Add(CreateTapIconCaption());
        }

        // 一人目ゲットボーナス
        if (Dto.EarlyClearBonusFileList != null && Dto.EarlyClearBonusFileList.Count > 0)
        {
            // Each bonus section puts its caption at the cursor. DrawIconList then moves the
            // cursor down through the icon rows, and the extra 120 leaves room before the next
            // caption.
            builder.Children.Add(CreateEarlyClearBonusFileCaption(new VFPosition(0, DrawPositionY, 0)));
            DrawIconList(builder, Dto.EarlyClearBonusFileList);
            DrawPositionY -= 120;
        }

        // 投票ボーナス
        if (Dto.VoteBonusFileList != null && Dto.VoteBonusFileList.Count > 0)
        {
            builder.Children.Add(CreateVoteBonusFileCaption(new VFPosition(0, DrawPositionY, 0)));
            DrawIconList(builder, Dto.VoteBonusFileList);
            DrawPositionY -= 120;
        }

        // 予想的中ボーナス
        if (Dto.ForecastBonusFileList != null && Dto.ForecastBonusFileList.Count > 0)
        {
            builder.Children.Add(CreateForecastRewardCaption(new VFPosition(0, DrawPositionY, 0)));
            DrawIconList(builder, Dto.ForecastBonusFileList);
            DrawPositionY -= 120;
        }

        // 順位ボーナス
        if (Dto.RankingBonusFileList != null && Dto.RankingBonusFileList.Count > 0)
        {
            builder.Children.Add(CreateRankRewardCaption(new VFPosition(0, DrawPositionY, 0)));
            DrawIconList(builder, Dto.RankingBonusFileList);
            DrawPositionY -= 120;
        }

        // タイピング速度別コメント
        builder.Children.Add(CreateCommentCaption(new VFPosition(0, DrawPositionY, 0)));
        // Each non-null comment A to D adds a bar and a comment box and uses 145 units. Null
        // comments take no space, so later comments move up.
        if (Dto.CommentList != null)
        {
            if (Dto.CommentList.CommentA != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachA, DrawPositionY));
                builder.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentA, DrawPositionY));
                DrawPositionY -= 145;
            }
            if (Dto.CommentList.CommentB != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachB, DrawPositionY));
                builder.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentB, DrawPositionY));
                DrawPositionY -= 145;
            }
            if (Dto.CommentList.CommentC != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachC, DrawPositionY));
                builder.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentC, DrawPositionY));
                DrawPositionY -= 145;
            }
            if (Dto.CommentList.CommentD != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(JudgeStatusTexture.ApproachD, DrawPositionY));
                builder.Children.Add(CreateCommentBgBuilder(Dto.CommentList.CommentD, DrawPositionY));
                DrawPositionY -= 145;
            }
        }else
        {
            // When there is no comment list, a placeholder is placed 130 below the caption and the
            // cursor moves 200.
            builder.Children.Add(CreateNoCommentBuilder(new VFPosition(0, DrawPositionY - 130, 0)));
            DrawPositionY -= 200;
        }

        // The cast truncates toward zero before Abs. For example, a final cursor of -500 gives 500
        // + 370 = 870.
        TotalScrollHeight = Mathf.Abs((int)DrawPositionY) + ScrollHeaderHeight;
        return builder;
    }

    private static VFGameObjectBuilder CreateTopObject()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TopObject;
        builder.LocalPosition = new VFPosition(0, 282, 0);

        // Recorded so the background's Update can measure the content from this fixed top anchor
        // at 282.
        TopObjectY = builder.LocalPosition.Y;
        return builder;
    }

    private static VFGameObjectBuilder CreateTapIconCaption()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TapIconCaption,
            LocalPosition = new VFPosition(-103, 142, 0),
            Texture = MatchingTexture.TapIcon
        };
    }

    private static IVFGameObjectBuilder CreateResultIconBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RankIcon;
        builder.LocalPosition = new VFPosition(-108, 215, 0);
        builder.SE = ResourceSE.SE_01;

        // Only Miss and Perfect make the icon tappable. NotForecast and any other status show the
        // same disabled icon.
        switch (Dto.ForecastResult)
        {
            case ForecastStatus.NotForecast:
                // Sets the disabled colour to white and makes IsEnabled always report false, so
                // the icon shows in plain white but cannot be tapped.
                builder.Disabled = Color.white;
                builder.IsEnabled += () => false;
                builder.Texture = MatchingTexture.NotForecastIcon;
                break;
            case ForecastStatus.Miss:
                builder.Texture = MatchingTexture.ForecastMissIcon;
                // Tapping fetches the forecast result and opens a second popup with the returned
                // DTO.
                builder.OnClick += () => new JudgeForecastResultDao(dto => ForecastResultPopupBuildHelper.Create(dto)).Execute();
                break;
            case ForecastStatus.Perfect:
                builder.Texture = MatchingTexture.ForecastPerfectIcon;
                builder.OnClick += () => new JudgeForecastResultDao(dto => ForecastResultPopupBuildHelper.Create(dto)).Execute();
                break;
            default:
                builder.Disabled = Color.white;
                builder.IsEnabled += () => false;
                builder.Texture = MatchingTexture.NotForecastIcon;
                break;
        }

        return builder;
    }

    /// <summary>
    /// 予想が当たっているかアイコン
    /// </summary>
    private static VFLabelBuilder CreateForecastResultLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ForecastResultLabel;
        builder.Message = Message.ForecastResult;
        builder.FontSize = 16;
        builder.Height = 16;
        builder.Width = 178;
        builder.LocalPosition = new VFPosition(-112f, 288f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = "#FC8E8E".HexToColor();
        builder.AddSetting += gameObject => {
            var ul = gameObject.GetComponent<UILabel>();

            // The shadow offset is set on the UILabel after the object exists, in the AddSetting
            // callback.
            ul.effectDistance = new Vector2(1.5f, 1.5f);

        };

        return builder;
    }

    private static VFButtonBuilder CreateRankingResultButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.RankDetailButton;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        builder.LocalPosition = new VFPosition(88, 186, 0);
        builder.Texture = MatchingTexture.RankingResultButton;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += new Action(() =>
        {
            new WebViewBuilder(1)
            {
                // The encoded value "judge_result_announcement_" plus the judge id is added to the
                // base URL as an extra query parameter. For judge 12 it encodes
                // "judge_result_announcement_12".
                Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode("judge_result_announcement_" + SessionManager.Matching.DisplayJudgeId)
            }.Create();
        });

        return builder;
    }

    /// <summary>
    /// 投票数ランキング背景作成
    /// </summary>
    private static VFGameObjectBuilder CreateVoteRankingBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.VoteRankingBackground,
            LocalPosition = new VFPosition(79, 248, 0),
            Texture = MatchingTexture.RankingFrame,
            Children = {
                CreateRankingLabel()
            }
        };
    }

    /// <summary>
    /// 投票数ランキングラベル作成
    /// </summary>
    private static VFLabelBuilder CreateRankingLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.RankingLabel;
        // A rank of 0 is shown as "--" instead of a number.
        if (Dto.Rank == 0)
        {
            builder.Message = new VFMessage("--");
        }else
        {
            builder.Message = new VFMessage(Dto.Rank.ToString());
        }
        builder.FontSize = 28;
        builder.Height = 36;
        builder.Width = 178;
        builder.FontColor = Color.black;
        builder.LocalPosition = new VFPosition(-16f, -17f, 0f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// 投票数背景作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountBgBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(2, 43, 0),
            NameAndDepth = Depth.VoteCountBg,
            Texture = JudgeStatusTexture.BgVoteCount,
            Children = {
                CreateVoteCountAmountLabelBuilder(),
                CreateVoteCountALabelBuilder(),
                CreateVoteCountBLabelBuilder(),
                CreateVoteCountCLabelBuilder(),
                CreateVoteCountDLabelBuilder()
            }
        };

        return builder;
    }

    /// <summary>
    /// 投票数作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountAmountLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(73, 56, 0),
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage("[b]" + Dto.VoteCount.VoteCountAmount),
            FontSize = 28,
            Height = 28,
            Width = 80,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }

    /// <summary>
    /// 離脱表層投票数(左上)作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountALabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(LeftVoteCountX, UpperVoteCountY, 0),
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCount.VoteCountA.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }

    /// <summary>
    /// 離脱表層投票数(右上)作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountBLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(RightVoteCountX, UpperVoteCountY, 0),
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCount.VoteCountB.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }

    /// <summary>
    /// 離脱表層投票数(左下)作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountCLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(LeftVoteCountX, LowerVoteCountY, 0),
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCount.VoteCountC.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }

    /// <summary>
    /// 離脱表層投票数(右下)作成
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountDLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(RightVoteCountX, LowerVoteCountY, 0),
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCount.VoteCountD.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }

    /// <summary>
    /// 大広間アイコンを描く
    /// </summary>
    private static void DrawIconList(VFScrollViewBuilder builder, IList<OtokoFileDto> otokoFileDtolist)
    {
        // Lays out icons four per row under the current cursor, 140 units per row. It leaves
        // DrawPositionY on the last row it used, not below it.
        var number = 0;
        // The four column centres are 109 units apart.
        var xPos = new[] { -161f, -52f, 57f, 166f };

        const int increment = 140;
        // The first row starts 73 below the caption.
        DrawPositionY -= 73;

        number = 0;
        foreach (var otokoFileDto in otokoFileDtolist)
        {
            builder.Children.Add(CreateOtokoFileIcon(new VFPosition(xPos[number], DrawPositionY, 0), otokoFileDto));
            number++;

            // After each fourth icon the cursor moves down one row, even when no icon follows.
            if (number >= 4)
            {
                number = 0;
                DrawPositionY -= increment;
            }
        }
        // Undoes the extra row step taken after a full final row. With 4 icons the end is start -
        // 73. With 5 icons the fifth wraps to a second row and the end is start - 213. Callers
        // pass only non-empty lists.
        if(otokoFileDtolist.Count % 4 == 0)
        {
            DrawPositionY += increment;
        }
    }

    /// <summary>
    /// 一人目ゲットボーナスキャプション作成
    /// </summary>
    private static VFGameObjectBuilder CreateEarlyClearBonusFileCaption(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.EarlyClearRewardCaption,
            LocalPosition = position,
            Texture = MatchingTexture.EarlyBonusBar,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// 大広間ファイルアイコン作成
    /// </summary>
    private static VFButtonBuilder CreateOtokoFileIcon(VFPosition position, OtokoFileDto dto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OtokoFileIcon;
        builder.LocalPosition = position;
        // Icons are drawn as 106x106 thumbnails inside the 109-unit column spacing.
        builder.Texture = dto.OtokoFileThumbnail;
        builder.Width = 106;
        builder.Height = 106;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // 音声データがあればアイコンを表示
        if (!string.IsNullOrEmpty(dto.VoiceFileName))
        {
            builder.Children.Add(CreateOtokoFileVoiceIcon());
        }

        // ストーリーがあればアイコンを表示
        if (dto.StoryId > 0)
        {
            builder.Children.Add(CreateOtokoFileStoryIcon());
        }

        builder.Children.Add(CreateOtokoFileRarityLabel(dto.Rarity));
        builder.Children.Add(CreateOtokoFileNoLabel(dto.FileNumber));

        // クリックイベント設定
        builder.OnClick += () =>
        {
            // Gained files open the file popup. Files not yet gained open the un-gained file popup
            // with the same DTO.
            if (dto.IsGained)
            {
                OtokoFilePopupBuildHelper.Create(dto);
            }
            else
            {
                EventStorymapUnGainOtokoFilePopup.Create(dto);
            }
        };

        return builder;
    }

    /// <summary>
    /// 音声付きアイコン作成
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.VoiceIcon,
            LocalPosition = new VFPosition(12, -37, 0f),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailIconVoice,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// ストーリー有りアイコン作成
    /// </summary>
    private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.StoryIcon,
            LocalPosition = new VFPosition(37, -37, 0f),
            Sprite = EventStorymapAtlas.ObjectEventStorymapDetailIconStory,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// ファイルレアリティラベル作成
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
    {
        // One star per rarity point, so rarity 3 gives "★★★"; zero or negative gives an empty
        // label.
        var sbStar = new StringBuilder();
        for (var i = 0; i < rarityCount; i++)
        {
            sbStar.Append("★");
        }

        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.StoryIcon,
            Message = new VFMessage(sbStar.ToString()),
            FontSize = 16,
            Height = 20,
            Width = 100,
            FontColor = "#d4870a".HexToColor(),
            LocalPosition = new VFPosition(-1, -71, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent
        };

        return builder;
    }

    /// <summary>
    /// ファイルNo.ラベル作成
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.StoryIcon,
            Message = new VFMessage("No." + fileNo.ToString("000")),
            FontSize = 14,
            Height = 20,
            Width = 100,
            FontColor = Color.black,
            LocalPosition = new VFPosition(-3, -57, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent
        };

        return builder;
    }

    /// <summary>
    /// 投票ボーナスキャプション作成
    /// </summary>
    private static VFGameObjectBuilder CreateVoteBonusFileCaption(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.EarlyClearRewardCaption,
            LocalPosition = position,
            Texture = MatchingTexture.VoteBonusBar
        };
    }

    /// <summary>
    /// 予想的中ボーナスキャプション作成
    /// </summary>
    private static VFGameObjectBuilder CreateForecastRewardCaption(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AllClearRewardCaption,
            LocalPosition = position,
            Texture = MatchingTexture.ForecastBonusBar
        };
    }

    /// <summary>
    /// 順位報酬キャプション作成
    /// </summary>
    private static VFGameObjectBuilder CreateRankRewardCaption(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.RankRewardCaption,
            LocalPosition = position,
            Texture = MatchingTexture.RankingBonusBar
        };
    }

    /// <summary>
    /// コメントキャプション作成
    /// </summary>
    private static VFGameObjectBuilder CreateCommentCaption(VFPosition position)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CommentCaption,
            LocalPosition = position,
            Texture = MatchingTexture.CommentBar
        };
    }

    /// <summary>
    /// No Comment 作成
    /// </summary>
    private static IVFGameObjectBuilder CreateNoCommentBuilder(VFPosition position)
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = position,
            NameAndDepth = Depth.CommentBg,
            Texture = JudgeStatusTexture.NoComment,
            HasBoxCollider = false,
            Children = {
                CreateNoCommentLabelBuilder()
            }
        };

        return builder;
    }

    /// <summary>
    /// No Comment ラベル作成
    /// </summary>
    private static IVFGameObjectBuilder CreateNoCommentLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(53, 15, 0);
        builder.NameAndDepth = Depth.CommentLabel;
        builder.Message = Message.NoComment;
        builder.FontSize = 20;
        builder.Height = 40;
        builder.Width = 200;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = new Color(0, 0, 0, 0.2f);
        builder.AddSetting += gameObject =>
        {
            var ul = gameObject.GetComponent<UILabel>();
            ul.effectDistance = new Vector2(2, 2);
        };

        return builder;
    }

    /// <summary>
    /// 記号作成
    /// </summary>
    private static IVFGameObjectBuilder CreateApproachBarBuilder(IVFTexture texture, float posY)
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(-13, posY - 50, 0),
            NameAndDepth = Depth.ApproachBar,
            Texture = texture,
            Width = 350,
            Height = 28
        };

        return builder;
    }


    /// <summary>
    /// コメント背景作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCommentBgBuilder(JudgeStatusCommentDto comment, float posY)
    {
        // The box's sprite comes from the comment DTO, so each comment can have its own
        // background, with its body text and profile line as children.
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(-5, posY - 110, 0),
            NameAndDepth = Depth.CommentFrame,
            Sprite = comment.Background,
            Width = 340,
            Height = 100,
            Children = {
                CreateCommentBodyLabelBuilder(comment.Body),
                CreateProfileLabelBuilder(comment.Age, comment.Job)
            }
        };

        return builder;
    }

    /// <summary>
    /// コメント作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(67, 7, 0),
            NameAndDepth = Depth.CommentLabel,
            Message = body,
            FontSize = 15,
            Height = 30,
            Width = 180,
            Alignment = NGUIText.Alignment.Left
        };

        return builder;
    }

    /// <summary>
    /// プロフィール作成
    /// </summary>
    private static IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
    {
        var builder = new VFLabelBuilder
        {
            LocalPosition = new VFPosition(62, -25, 0),
            NameAndDepth = Depth.ProfileLabel,
            Message = new VFMessage(age + "歳　" + job),
            FontSize = 12,
            Height = 12,
            Width = 200,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Right
        };

        return builder;
    }
}

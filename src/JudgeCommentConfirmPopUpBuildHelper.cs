/*
 * Builds the comment confirmation popup from a JudgeCommentConfirmDto. Create stores the DTO and
 * clears the close flag in static fields, then assembles a panel. The panel's children read the
 * DTO while they are built, and its IsDestroy lambda polls the flag, which the close, send and
 * rewrite buttons set to true. The body shows the new comment; when the DTO also carries an
 * original comment, that comment and notice text appear beneath it and the two action buttons move
 * down 90 units. Sending goes through CommentSendCompleteDao, and rewriting reopens the send
 * popup.
 */
using UnityEngine;
using LANNEZO.Core;

public static class JudgeCommentConfirmPopUpBuildHelper
{
    /// <summary>
    /// Members are numbered 0 to 6 in declaration order and are passed as NameAndDepth, so
    /// reordering them changes the value each builder receives; bars reuse Label and both action
    /// buttons reuse Button.
    /// </summary>
    private enum Depth
    {
        Mask,               // マスク
        PopupBase,          // ポップアップベース
        Background,         // ポップアップ背景
        Logo,               // コメントヘッダー
        CommentBackground,  // コメント
        Label,              // ラベル
        Button,             // ボタン
    }

    // コメント確認ポップアップを生成するのに必要なデータ
    private static JudgeCommentConfirmDto Dto;


    /// <summary>
    /// Polled by the panel's IsDestroy lambda; Create resets it to false and any of the three
    /// buttons sets it to true. Being static, it is shared by every panel this class builds.
    /// </summary>
    private static bool IsDestroy;

	/// <summary>
	/// ポップアップを生成する
	/// </summary>
	public static void Create(JudgeCommentConfirmDto dto)
    {
        // Dto must be set before the builders run, because the logo, background and button
        // builders read it during construction; the rewrite button reads it again when clicked.
        Dto = dto;
        IsDestroy = false;

        // ポップアップを作成
        CreateCommentPopUpPanel().Create();
    }

    /// <summary>
    /// コメント確認ポップアップパネルビルダーを生成
    /// </summary>
    /// <returns>Panelビルダー</returns>
    private static IVFPanelBuilder CreateCommentPopUpPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
             {
                 CreateMask(),
                 CreatePopupBaseBuilder()
             },
            IsDestroy = () => IsDestroy
        };
        return builder;

    }

    /// <summary>
    /// ポップアップベースオブジェクト生成
    /// </summary>
    /// <returns>子要素を含んだGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.BgPopupLarge,
            NameAndDepth = Depth.PopupBase,
            Animation = new PopupAnimation(),
            LocalPosition = new VFPosition(0, 11),
            Children =
            {
                CreateHeaderLogoBuilder(),
                CreateBackgroundBuilder(),
                CreateCloseButtonBuilder()
            }
        };
    }

    /// <summary>
    /// タイトルロゴ生成
    /// </summary>
    /// <returns>画像を生成するGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateHeaderLogoBuilder()
    {
        // The header texture comes from JudgeVotePlanList at (int)Dto.Plan - 1, so a plan whose
        // value is 1 reads element 0 and one whose value is 3 reads element 2; a value below 1 or
        // past the list's end throws when indexed.
        return new VFGameObjectBuilder
        {
            Texture = SessionManager.Judge.JudgeVotePlanList[(int)Dto.Plan - 1].ApproachHeaderPlate,
            NameAndDepth = Depth.Logo,
            LocalScale = new Vector2(0.84f, 0.84f),
            LocalPosition = new VFPosition(0, 230)
        };
    }

    /// <summary>
    /// 閉じるボタン生成
    /// </summary>
    /// <returns>閉じるボタンGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        return new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            NameAndDepth = Depth.Button,
            Position = new VFPosition(0, -352),
            OnClick = () =>
            {
                IsDestroy = true;
            },
        };
    }

    /// <summary>
    /// マスク生成
    /// </summary>
    /// <returns>画像を生成するGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateMask()
    {
        // The mask is a button sized by ScreenUtil.MaskWidth and MaskHeight with a sliced sprite;
        // it has no OnClick, so tapping it does not set the close flag.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Position = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

	private static IVFGameObjectBuilder CreateCommentSendButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			LocalPosition = Dto.OriginalPlanInfo == null ? new VFPosition(20, -105) : new VFPosition(20, -195),
			LocalScale = new Vector2(0.8f, 0.8f),
			Texture = JudgeCommentSendTexture.JudgeCommentSendButton,
			OnClick = () =>
            {
                // The popup is closed before the request runs; the finish popup opens only when
                // the callback gets true, and a false result shows nothing further.
                IsDestroy = true;
                var sendClient = new CommentSendCompleteDao(result =>
                {
                    if (!result) return;
                    JudgeCommentSendFinishPopUpBuildHelper.Create();
                });
                sendClient.Execute();
			}
		};
	}

	private static IVFGameObjectBuilder CreateCommentRewriteButtonBuilder()
	{
		return new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			LocalPosition = Dto.OriginalPlanInfo == null ? new VFPosition(0, -185) : new VFPosition(0, -275),
			Texture = JudgeCommentSendTexture.JudgeCommentRewriteButton,
			OnClick = () =>
			{
				IsDestroy = true;
				// Reopens the send popup seeded with UpdatePlanInfo, so its plan, type and body
				// choices come back for editing; Dto is read at click time, not when the button
				// was built.
				JudgeCommentSendPopUpBuildHelper.Create(Dto.UpdatePlanInfo);
			}
		};
	}

    /// <summary>
    /// 背景生成
    /// </summary>
    /// <returns>背景GameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = JudgeCommentSendTexture.CommentConfirmBackground
        };
        builder.Children.Add(CreateCommentSendButtonBuilder());
        builder.Children.Add(CreateCommentRewriteButtonBuilder());
        if (Dto.OriginalPlanInfo == null)
        {
            // New comment only: header bar at y 150, comment box at 85, confirmation text at 0.
            builder.Children.Add(CreatBarBuilder(new VFPosition(0, 150), JudgeCommentSendTexture.NewCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.UpdatePlanInfo, 85));
            builder.Children.Add(CreateLabelBuilder(new VFPosition(0,  0), Message.CommentSendConfirm, 16, Color.black));
        }
        else
        {
            builder.Children.Add(CreatBarBuilder(new VFPosition(0, 150), JudgeCommentSendTexture.NewCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.UpdatePlanInfo, 85));
            // Update case: the new comment keeps its rows at y 150 and 85, the original comment
            // gets a second bar at 0 and a box at -50, and two labels follow at -110 (white, size
            // 14) and -130 (black, size 16).
            builder.Children.Add(CreatBarBuilder(new VFPosition(0,  0), JudgeCommentSendTexture.BeforeCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.OriginalPlanInfo, -50));
            builder.Children.Add(CreateLabelBuilder(new VFPosition(0, -110), Message.CommentUpdateNotice, 14, Color.white));
            builder.Children.Add(CreateLabelBuilder(new VFPosition(0, -130), Message.CommentUpdateConfirm, 16, Color.black));
        }
        return builder;
    }

	/// <summary>
	/// Labels wrap within 240 units over at most 2 lines; UpdateText returns the same message
	/// captured here, so any refresh shows unchanged text.
	/// </summary>
	private static IVFGameObjectBuilder CreateLabelBuilder(VFPosition position, IVFMessage message, int fontSize, Color color)
	{
		return new VFLabelBuilder
		{
            NameAndDepth = Depth.Label,
			LocalPosition = position,
			Message = message,
			FontColor = color,
			MaxLine = 2,
			Width = 240,
			FontSize = fontSize,
			UpdateText = () => message
		};
	}

    /// <summary>
    /// Bars are plain textures placed at the given position and take the Label depth.
    /// </summary>
    private static IVFGameObjectBuilder CreatBarBuilder(VFPosition position, IVFTexture texture)
    {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Label,
            LocalPosition = position,
            Texture = texture
        };
    }

    private static IVFGameObjectBuilder CreateCommentBgBuilder(CommentInfoDto comment, float posY)
    {
        var builder = new VFGameObjectBuilder {
			Position = new VFPosition(0, posY),
            NameAndDepth = Depth.CommentBackground
        };

        // Good selects GoodComment; Bad and every other value fall to BadComment.
        switch (comment.Type)
        {
            case CommentType.Good:
                builder.Sprite = JudgeCommentAtlas.GoodComment;
                break;
            case CommentType.Bad:
                builder.Sprite = JudgeCommentAtlas.BadComment;
                break;
            default:
                builder.Sprite = JudgeCommentAtlas.BadComment;
                break;
        }
		builder.Width = 300;
		builder.Height = 88;
        builder.Children.Add(CreateCommentBodyLabelBuilder(comment.Body));
        builder.Children.Add(CreateProfileLabelBuilder(comment.Age, comment.Job));

        return builder;
    }

	private static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
	{
		var builder = new VFLabelBuilder
		{
			LocalPosition = new VFPosition(51,  7),
			NameAndDepth = Depth.Label,
			Message = body,
			FontSize = 15,
			Height = 30,
			Width = 180,
			Alignment = NGUIText.Alignment.Left,
            Effect = UILabel.Effect.Shadow,
            EffectColor = StringUtil.HexToColor("#AEAEAE"),
        };
        // The shadow offset is set on the created GameObject's UILabel through AddSetting, giving
        // 1.8 horizontally and 1 vertically.
        builder.AddSetting += gameObject =>
                         {
                             var label = gameObject.GetComponent<UILabel>();
                             label.effectDistance = new Vector2(1.8f, 1);
                         };
        return builder;
	}

	private static IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
	{
		return new VFLabelBuilder
		{
			LocalPosition = new VFPosition(45,  -22),
			NameAndDepth = Depth.Label,
			Message = new VFMessage(age + "歳　" + job),
			FontSize = 12,
			Height = 12,
			Width = 200,
			FontColor = Color.white,
			Alignment = NGUIText.Alignment.Right,
		};
	}
}

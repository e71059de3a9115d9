/*
 * Builds the comment send popup, where the user picks one of four plans, a good or bad rating and
 * a text body. Create resets the close flag, makes the given comment (or a new empty one) the
 * shared static draft, and starts loading the NG word list when it is not yet loaded. It then
 * builds the panel without waiting for that load. Button clicks and the input's OnChange write
 * into the draft, and the Update lambdas re-read it to swap textures and sprites. Once plan, type
 * and body are set, the confirm button validates the body, stores the draft in the session, closes
 * and runs JudgeCommentConfirmDao, whose result opens the confirm popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeCommentSendPopUpBuildHelper
{
    /// <summary>
    /// Values follow declaration order and are passed as NameAndDepth to the popup's own children;
    /// the confirm button, though inside the scroll view, also uses Depth.Button.
    /// </summary>
    private enum Depth
    {
        Mask,               // マスク
        PopupBase,          // ポップアップベース
        Background,         // ポップアップ背景
        ScrollViewParent,   // スクロールView親
        Logo,               // ロゴ
        Label,              // ラベル
        Button,             // ボタン
    }

    /// <summary>
    /// Depth values for children of the scroll view, from the body background at 0 up to the text
    /// area at 3.
    /// </summary>
    private enum ScrollDepth
    {
        Background, // 背景
        Button,     // ボタン
        Label,      // ラベル
        TextArea,   // テキストエリア
    }

    /// <summary>
    /// Grid for the four plan buttons: A at (-100, 245), B at (100, 245), C at (-100, 118), D at
    /// (100, 118).
    /// </summary>
    const float LeftPosX = -100;
    const float RightPosX = 100;
    const float TopPosY = 245;
    const float BottomPosY = 118;

    /// <summary>
    /// Filled with the lowercased plan name and on or off, so PlanType.A with on becomes
    /// button_judge_comment_send_approach_a_on.png.
    /// </summary>
    private const string ApprovalButtonName = "button_judge_comment_send_approach_{0}_{1}.png";

	/// <summary>
	/// Encoding name handed to the NG word loader.
	/// </summary>
	const string SYS_CHAR_SET = "UTF-8";

	// キャラクターが送信するコメント
	private static CommentInfoDto SendJudgeComment;

	/// <summary>
	/// ポップアップ表示フラグ
	/// </summary>
	private static bool IsDestroy;
	// NGワードCSVロード用宣言
	private static CSVReader CsvReader;
    // NGワードリスト
	private static IList<string> NgWordList;

	/// <summary>
	/// ポップアップを生成する
	/// </summary>
	public static void Create(CommentInfoDto comment = null)
    {
		// Cleared first so the new panel's IsDestroy lambda starts false; every panel built here
		// shares this flag.
		IsDestroy = false;
        // Passing the confirm popup's comment restores its earlier plan, type and body; the
        // default gives an empty draft.
        SendJudgeComment = comment ?? new CommentInfoDto();
        // Loads only when the list is null or empty, so a file yielding no words is loaded again
        // on each Create; the coroutine runs on the scene controller while the popup is built at
        // once.
        if (NgWordList == null || NgWordList.Count == 0)
        {
			// テキストデータ読み込み
			VFSceneManager.SceneController.StartCoroutine(LoadNgWordText());
        }

        // ポップアップを作成
        CreateCommentPopUpPanel().Create();
    }

    /// <summary>
    /// コメント送信ポップアップパネルビルダーを生成
    /// </summary>
    /// <returns>Panelビルダー</returns>
    private static IVFPanelBuilder CreateCommentPopUpPanel()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommentSendPopUp,
            Children =
             {
                 CreatePopUpBaseBuilder(),
                 CreateMask()
             },
            IsDestroy = () => IsDestroy
        };
        return builder;

    }

    /// <summary>
    /// タイトルロゴ生成
    /// </summary>
    /// <returns>画像を生成するGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateHeaderLogoBuilder()
    {
        return new VFGameObjectBuilder
        {
            Texture = JudgeCommentSendTexture.JudgeCommentLogo,
            NameAndDepth = Depth.Logo,
            LocalPosition = new VFPosition (0 , 285)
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
            Position = new VFPosition(0, -389),
            SE = ResourceSE.SE_02,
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




    /// <summary>
    /// ポップアップベース生成
    /// </summary>
    /// <returns>子要素を含んだ親GameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreatePopUpBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
			Position = new VFPosition(0, 37),
            Texture = WebViewTexture.PopupBaseTall,
            NameAndDepth = Depth.PopupBase,
            Animation = new PopupAnimation(),
            Children =
            {
                CreatePopUpBgBuilder(),
                CreateHeaderLogoBuilder(),
                CreateScrollViewParentBuilder(),
                CreateCloseButtonBuilder()
            }
        };
    }

    /// <summary>
    /// ポップアップ背景生成
    /// </summary>
    /// <returns>背景画像を含んだGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreatePopUpBgBuilder()
    {
        return new VFGameObjectBuilder
        {
            Texture = JudgeCommentSendTexture.JudgeCommentSendPopupBackground,
            NameAndDepth = Depth.Background
        };
    }

    /// <summary>
    /// スクロールView親の生成
    /// </summary>
    /// <returns>子要素を含んだ親GameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(0, -93),
            NameAndDepth = Depth.ScrollViewParent,
            Children =
            {
                CreatePopUpScrollBuilder()
            }
        };
    }

    /// <summary>
    /// スクロールView生成
    /// </summary>
    /// <returns>子要素を含んだスクロールViewビルダー</returns>
    private static IVFGameObjectBuilder CreatePopUpScrollBuilder()
    {
        return new VFScrollViewBuilder
        (
            gameobject =>
            {
                // The callback resets the UIScrollView on the object it is given to its start
                // position.
                gameobject.GetComponent<UIScrollView>().ResetPosition();
            }
        )
        {
            // Dragging is disabled while the children fit in the 500 by 570 view, with momentum
            // otherwise.
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Width = 500,
            Height = 570,
            DisableDragIfFits = true,
            DragEffect = UIScrollView.DragEffect.Momentum,
            Children =
            {
                CreateBackGround(),
                CreateApproachButtonBuilder(PlanType.A),
                CreateApproachButtonBuilder(PlanType.B),
                CreateApproachButtonBuilder(PlanType.C),
                CreateApproachButtonBuilder(PlanType.D),
                CreateGoodButtonBuilder(),
                CreateBadButtonBuilder(),
                CreateCommentSendButtonBuilder(),
                CreateCommentInputBuilder(),
            }
		};
    }

	/// <summary>
	/// 背景画像生成
	/// </summary>
	private static IVFGameObjectBuilder CreateBackGround()
	{
		return new VFGameObjectBuilder
		{
            NameAndDepth = ScrollDepth.Background,
            Texture = JudgeCommentSendTexture.JudgeCommentSendPopUpBody,
            LocalPosition = new VFPosition(0, 30)
		};
	}

    /// <summary>
    /// 合格ボタン生成
    /// </summary>
    /// <returns>合格ボタンGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateApproachButtonBuilder(PlanType plan)
    {
        // Both state textures are made once per button, and the lambdas below choose between them.
        IVFTexture onTexture = new DlTexture(string.Format(ApprovalButtonName, plan.ToString().ToLower(), "on"));
        IVFTexture offTexture = new DlTexture(string.Format(ApprovalButtonName, plan.ToString().ToLower(), "off"));

        // Before any plan is chosen every plan button starts on, and UpdateTexture returns null
        // for it; once a plan is set only the matching button is on. Clicking B, for example,
        // turns B on and A, C and D off.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollDepth.Button,
            Texture = SendJudgeComment.Plan == null ? onTexture :
                      (plan == SendJudgeComment.Plan) ? onTexture :
                      offTexture,
            UpdateTexture       = () => SendJudgeComment.Plan == null ? null:
                                (plan == SendJudgeComment.Plan) ? onTexture:
                                offTexture,
            OnClick = () =>
            {
                SendJudgeComment.Plan = plan;
            }
		};

		// A plan outside A to D matches no case and gets no LocalPosition.
		switch (plan)
		{
		case PlanType.A:
			builder.LocalPosition = new VFPosition(LeftPosX, TopPosY);
			break;

		case PlanType.B:
			builder.LocalPosition = new VFPosition(RightPosX, TopPosY);
			break;

		case PlanType.C:
			builder.LocalPosition = new VFPosition(LeftPosX, BottomPosY);
			break;

		case PlanType.D:
			builder.LocalPosition = new VFPosition(RightPosX, BottomPosY);
			break;
		}
        return builder;
    }

    /// <summary>
    /// オススメボタン生成
    /// </summary>
    /// <returns>オススメボタンGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateGoodButtonBuilder()
    {
        // Good and Bad share one Type field: with no type both show their selected icons, and
        // choosing Good keeps SelectGoodIcon while the Bad button turns to NotSelectBadIcon, and
        // the reverse for Bad.
        return new VFButtonBuilder
        {
            NameAndDepth = ScrollDepth.Button,
            Sprite = JudgeCommentAtlas.SelectGoodIcon,
            LocalPosition = new VFPosition(-80, -50),
            OnClick = () =>
            {
                SendJudgeComment.Type = CommentType.Good;
            },
            UpdateSprite = () =>
                 SendJudgeComment.Type == null ? JudgeCommentAtlas.SelectGoodIcon:
                 SendJudgeComment.Type == CommentType.Good ? JudgeCommentAtlas.SelectGoodIcon:
                 JudgeCommentAtlas.NotSelectGoodIcon
        };
    }

    /// <summary>
    /// オススメしないボタン生成
    /// </summary>
    /// <returns>オススメしないボタンGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateBadButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = ScrollDepth.Button,
            Sprite = JudgeCommentAtlas.SelectBadIcon,
            LocalPosition = new VFPosition(80, -50),
            OnClick = () =>
            {
                SendJudgeComment.Type = CommentType.Bad;
            },
            UpdateSprite = () =>
                SendJudgeComment.Type == null ? JudgeCommentAtlas.SelectBadIcon:
                SendJudgeComment.Type == CommentType.Bad ? JudgeCommentAtlas.SelectBadIcon:
                JudgeCommentAtlas.NotSelectBadIcon
        };
    }

    /// <summary>
    /// テキストエリアを生成
    /// </summary>
    /// <returns>テキストエリアを生成するGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateCommentInputBuilder()
    {
        // CharacterLimit 24 matches the length limit ValidateJobInfo enforces.
        var builder = new VFInputBuilder
        {
            LocalPosition = new VFPosition(0, -180),
			NameAndDepth = ScrollDepth.TextArea,
            Height = 36,
            Width = 216,
            CharacterLimit = 24,
            FontColor = Color.black,
            FontSize = 18
        };
        // A body carried over from a reopened draft is shown as the starting text.
        if (SendJudgeComment.Body != null)
        {
            builder.Message = SendJudgeComment.Body;
        }
        // Each edit replaces the draft's Body, which the confirm button's IsEnabled and
        // UpdateTexture read; for a fresh draft Body stays null until the first change.
        builder.OnChange += (message) =>
        {
            SendJudgeComment.Body = message;
        };
        return builder;
    }

    /// <summary>
    /// 確認ボタン生成
    /// </summary>
    /// <returns>確認ボタンGameObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateCommentSendButtonBuilder()
    {
        // Stays off and disabled until Plan, Type and Body are all non-null; UpdateTexture checks
        // the same three fields as IsEnabled, so texture and state change together.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(0, -270),
            Texture = JudgeCommentSendTexture.JudgeCommentConfirmButtonOff,
            Disabled = Color.white,
            UpdateTexture = () =>
                SendJudgeComment.Plan == null ? JudgeCommentSendTexture.JudgeCommentConfirmButtonOff:
                SendJudgeComment.Type == null ? JudgeCommentSendTexture.JudgeCommentConfirmButtonOff:
                SendJudgeComment.Body == null ? JudgeCommentSendTexture.JudgeCommentConfirmButtonOff:
                JudgeCommentSendTexture.JudgeCommentConfirmButtonOn,

            IsEnabled = () => SendJudgeComment.Plan != null && SendJudgeComment.Type != null && SendJudgeComment.Body != null,
            OnClick = () =>
			{
                // A comment the validation refuses shows its first error and stays in the popup.
                List<string> errorList = ValidateJobInfo(SendJudgeComment.Body.Message);
                if (errorList.Count > 0)
                {
                    PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorList[0]));
                    return;
                }
                // The draft goes into SessionManager.CommentSend.Comment before the popup closes
                // and JudgeCommentConfirmDao runs; the DTO its callback receives becomes the
                // confirm popup's data.
                SessionManager.CommentSend.Comment = SendJudgeComment;
				IsDestroy = true;

				var client = new JudgeCommentConfirmDao(result =>
				{
					JudgeCommentConfirmPopUpBuildHelper.Create(result);
				});

				client.Execute();
			}
        };
    }

	/// <summary>
	/// テキストファイル読み込み
	/// </summary>
	/// <returns>NGワード読み込みのコルーチン</returns>
	private static IEnumerator LoadNgWordText()
	{
		// The word file is read from ng_word.txt under Application.streamingAssetsPath.
		string ng_word_filepath = System.IO.Path.Combine(Application.streamingAssetsPath, "ng_word.txt");
		CsvReader = new CSVReader();
		// Yielding on the nested coroutine waits for NGWordLoad to end, so GetCSVData reads the
		// loaded words; until then NgWordList keeps its earlier value.
		yield return VFSceneManager.SceneController.StartCoroutine(CsvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));
		// 読みを取得
		NgWordList = CsvReader.GetCSVData();
	}

	/// <summary>
	/// コメント文言のバリデーション
	/// </summary>
	/// <param name="comment">送信文言</param>
    /// <returns>バリデーションエラー文言</returns>
    private static List<string> ValidateJobInfo(string comment)
	{
        // Checks run in priority order and stop at the first failing stage. Over 24 characters
        // gives only the length error, so a 30-character comment is never checked for symbols.
        // Otherwise any character in cDanger gives the symbol error, and only a comment passing
        // both is scanned for NG words. Exactly 24 characters passes.
        var errorList = new List<string>();
        // 正規表現で特定文字チェック
		var cDanger = @"[\\ \　\^\.\$\*\?\|\(\)\[\]\{\}\+\-,:;_\&\#\'\""]";
		if (comment.Length > 24)
		{
			// 文字数が上限以上の場合
            errorList.Add("コメントは24文字以内で\n入力してください");
		}
        else if (Regex.IsMatch(comment, cDanger))
		{
			// 特殊文字が含まれている場合
            errorList.Add("コメントに特殊な文字が\n含まれています");
		}
		else
		{
			// Each NG word found as a substring adds its own identical entry, so two matching
			// words give two entries, while the caller shows only the first.
			AotSafe.ForEach(NgWordList, ng_word =>
			{
				if (comment.IndexOf(ng_word) > -1)
				{
					// NGワードが含まれている場合
                    errorList.Add("commentにNGワードが\n含まれています");
				}
			});
		}
        return errorList; 
	}
}

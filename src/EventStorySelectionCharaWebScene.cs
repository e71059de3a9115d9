/*
 * Builds the event-story character selection screen from the story session's selection and
 * character-info lists, and opens the chosen route. Create() builds every child widget. Each
 * builder callback stores its created GameObject or component in a static field. The click
 * handlers and the animation coroutine later read those fields. Clicking a character icon fills
 * the stand image, info images and name belt, shows the enter and detail buttons, moves the
 * highlight frame and records the choice in the session. The enter button then branches on
 * coming-soon, cleared or not-yet-cleared status before continuing the story.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LANNEZO.Core;

public class EventStorySelectionCharaWebScene : AbstractVFScene
{
    /// <summary>
    /// Each builder passes one of these values as NameAndDepth, following the numbered layering in
    /// the comments.
    /// </summary>
    private enum Depth
    {
        Base,                   // 0 背景画像
        StoryAndRewardBase,     // 1 ストーリーと報酬ベース画像
        StoryAndRewardBtn,      // 2 ストーリーと報酬の確認ボタン

        CharaIconCaptionBase,   // 3 キャラアイコンの下の文章
        CharaIconBase,          // 4     〃               のベース

        CharaIcon,              // 5 キャラアイコン
        ClearedIcon,            // 6 クリア済みアイコン
        ComingSoonIcon,         // 7 Coming soonプレートアイコン
        HiliteIcon,             // 8 クリックされた時に点灯するアイコン
        CharaDoubtTextBelt,     // 9 キャラ情報文章(帯部)
        CharaDoubtText,         // 10   〃         (左部)
        CharaDoubtText2,        // 11   〃         (右部)

        HeroineImage,           // 12 ヒロイン画像
        CharaImage,             // 13 メインのキャラ立ち絵画像

        EnterBtn,               // 14 決定ボタン
        BackToPrologueButton,   // 15 プロローグに戻る(ヒント)ボタン
    }
    
    private enum Status
    {
        Idle,                   // 待機
        BaseOnly,               // 「疑惑」表示
        HeroineAnimeStart,      // ヒロイン再生用再生開始
        HeroineAnime,           // ヒロイン再生
        CharBranchAnimeStart,   // キャラ分岐演出用再生開始
        CharAnimeStart,         // キャラ個別演出
        CharAnime               // キャラ演出再生
    }

    /// <summary>
    /// Outer index is (number of character icons - 2), so it covers 2 to 5 icons; inner index is
    /// the icon's position in the DTO list.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;
    private static EventCharaSelectAnimationController Controller;
    private static List<GameObject> CharaIconList;
    private static GameObject Target;
    private static GameObject Text;
    private static GameObject Button;
    private static GameObject Text2;
    private static GameObject CharaNameBelt;
    private static GameObject StoryAndRewardButton;
    private static DoubtStartAnimationController DoubtStartController;
    private static UITexture HiliteIconTexture;
    /// <summary>
    /// Holds the screen-wide textures (background, buttons, frames, plates), read by the builders
    /// while Create() runs.
    /// </summary>
    private static EventStorySelectionCharaDto CharaDto;
    /// <summary>
    /// Holds one entry per choice; Create() treats the last entry as the prologue choice, not a
    /// character.
    /// </summary>
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;
    /// <summary>
    /// Index into CharaInfoDtoList of the icon clicked last, read by the enter button handler.
    /// </summary>
    private static int CharaIndex = 0;
    /// <summary>
    /// EventCharaInfoId values of cleared choices. Icon builders read them for cleared marks and
    /// the enter button reads them to pick its branch.
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>();

    protected override IVFDao Dao
    {
        // Each access creates a new DAO whose result goes to DaoCallback.
        get { return new EventStorySelectionCharaClearInfoDao(DaoCallback); }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Panels are the shared header, the story footer in the doubt-selection state, and
            // this scene's own panel from Create().
            return new List<IVFPanelBuilder>() { HeaderBuildHelper.CreateCommonHeaderPanel(), FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EventDoubtCharaSelectionState), Create() };
        }
    }

    /// <summary>
    /// Reads both DTOs from the story session, fills the static references and returns the root
    /// panel. When the info list is null it returns null before building anything.
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        CharaDto = SessionManager.Story.EventCharaSelectDto;
        CharaInfoDtoList = SessionManager.Story.EventCharaInfoList;

        // Dtoがnullだった場合は終了
        if (CharaInfoDtoList == null)
        {
            // Nothing below runs in this case, so the static widget references stay as they were.
            return null;
        }

        // Recreated here because each icon builder's callback appends its GameObject, and the
        // coroutine plays all of them.
        CharaIconList = new List<GameObject>();

        // キャラアイコンの配置位置リストを用意
        CharaPositionList = new List<List<VFPosition>>()
        {
            // 選択肢の数
            new List<VFPosition>()  // 2のとき
            {
                new VFPosition(-102.5f, 150f, 0f),   // 1番目のキャラアイコン位置
                new VFPosition(102.5f, 150f, 0f),    // 2番目のキャラアイコン位置
            },
            new List<VFPosition>()  // 3のとき
            {
                new VFPosition(0f, 150f, 0f),        // 1番目のキャラアイコン位置
                new VFPosition(149.5f, 150f, 0f),    // 2番目のキャラアイコン位置
                new VFPosition(-149.5f, 150f, 0f),   // 3番目のキャラアイコン位置
            },
            new List<VFPosition>()  // 4のとき
            {
                new VFPosition(-172.5f, 150f, 0f),   // 1番目のキャラアイコン位置
                new VFPosition(171f, 150f, 0f),      // 2番目のキャラアイコン位置
                new VFPosition(-57f, 150f, 0f),      // 3番目のキャラアイコン位置
                new VFPosition(57f, 150f, 0f),       // 4番目のキャラアイコン位置

            },
            new List<VFPosition>()  // 5のとき
            {
                new VFPosition(0f, 150f, 0f),        // 1番目のキャラアイコン位置
                new VFPosition(184f, 150f, 0f),      // 2番目のキャラアイコン位置
                new VFPosition(-184f, 150f, 0f),     // 3番目のキャラアイコン位置
                new VFPosition(92.5f, 150f, 0f),     // 4番目のキャラアイコン位置
                new VFPosition(-92.5f, 150f, 0f),    // 5番目のキャラアイコン位置
            },
        };

        // Children are added in the order below; the highlight frame, info images and prefab must
        // exist before any icon click handler runs, since those handlers read their static fields.
        var parentBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background
        };

        // 背景
        parentBuilder.Children.Add(CreateBackgroundBuilder());

        // 決定ボタン
        parentBuilder.Children.Add(CreateEnterButtonBuilder());

        // ストーリーと報酬ボタンベース
        parentBuilder.Children.Add(CreateStoryAndRewardBaseBuilder());

        // メインのキャラ立ち絵
        parentBuilder.Children.Add(CreateCharaImageBuilder());

        // クリックされた時に光るアイコン
        parentBuilder.Children.Add(CreateCharaHiliteIconBuilder());

        // メインのキャラの説明
        parentBuilder.Children.Add(CreateCharaInfoImage1Builder());
        parentBuilder.Children.Add(CreateCharaInfoImage2Builder());
        parentBuilder.Children.Add(CreateCharaNameBeltBuilder());

        // Unityのアニメーション
        parentBuilder.Children.Add(CreatePrefabBuilder());

        // 選択肢のキャラアイコン
        var charaIconBuilderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        // Only icons for entries before the last are added. The last entry becomes the
        // back-to-prologue button added after this loop.
        foreach (var builder in charaIconBuilderList)
        {
            parentBuilder.Children.Add(builder);
        }

        // プロローグに戻るボタン
        parentBuilder.Children.Add(CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));

        // 随時再生するアニメーションをコールチン開始
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

        // The coroutine started just above waits before touching Controller and CharaIconList,
        // which are set once the builders create their objects.
        return parentBuilder;
    }

    /// <summary>
    /// Replaces the whole list instead of merging, so the latest DAO result decides cleared marks
    /// and the enter button branch.
    /// </summary>
    private void DaoCallback(List<int> dtoList)
    {
        ClearedChoiceNumberList = dtoList;
    }


//-------------
// コルーチン
//-------------

    // 随時再生するアニメーションのコールチン
    private static IEnumerator AnimationCoroutine()
    {
        // キャラアイコン等の表示
        yield return new WaitForSeconds(0.5f);
        // Plays the icon animation half a second after the coroutine starts, then waits another
        // half second before playing the stand image and left info image.
        Controller.PlayIcon(CharaIconList);

        // キャラ立ち絵等の表示
        yield return new WaitForSeconds(0.5f);
        Controller.PlayTarget(Target, Text);

        yield break;
    }


//---------------------
// prefabビルダー
//---------------------

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // Stores the prefab's animation controller; icon clicks and the coroutine call it through
        // Controller.
        var builder = new VFPrefabBuilder((gameObject) =>
        {
            Controller = gameObject.GetComponent<EventCharaSelectAnimationController>();
        });

        var prefab = new EventCharaSelectPrefab();

        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;
        return builder;
    }


//---------------------
// 各VFビルダー
//---------------------

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Full-screen background at the origin using the selection DTO's background texture.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Base,
            Texture = CharaDto.BackgroundFile,
            LocalPosition = new VFPosition(0f, 0f, 0f)
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // Keeps the created button in Button; its texture alpha doubles as the enabled flag
        // checked in OnClick.
        var builder = new VFButtonBuilder((gameObject) =>
        {
            Button = gameObject;
        })
        {
            NameAndDepth = Depth.EnterBtn,
            LocalPosition = new VFPosition(-89f, -296f, 0f),
            Texture = CharaDto.OkButtonFile,
            SE = ResourceSE.SE_03
        };

        // Starts invisible; an icon click sets alpha to 1.
        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        builder.OnClick += () =>
        {
            // Ignores clicks until a character has been chosen, since only the icon click handler
            // makes the button visible.
            if (Button.GetComponent<UITexture>().alpha == 0f)
            {
                return;
            }
            // Coming-soon characters only open a close-only popup with their title and body; the
            // story does not continue.
            if (CharaInfoDtoList[CharaIndex].ComingSoonFlag)
            {
                PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(
                    CharaInfoDtoList[CharaIndex].ComingSoonTitle, CharaInfoDtoList[CharaIndex].ComingSoonBody), null, PopUpAtlas.CommonMaskBackground);
            }
            else if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
            {
                // Replay branch: the choice was already cleared, so a replay notice is shown and
                // the choice number is written again before continuing.
                EventStorySelectionReplayAttentionBuildHelper.Create(() =>
                {
                    // 選択肢の値をセッションにセットする
                    SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                    // The indicator is turned off only around ContinueStory and turned back on
                    // right after it returns.
                    SessionManager.Story.IsShowIndicator = false;
                    StoryManager.ContinueStory();
                    SessionManager.Story.IsShowIndicator = true;
                });
            }
            else
            {
                // Fills the not-cleared message with this character's ComingSoonTitle. The choice
                // number was already set by the icon click, so this branch only continues the
                // story.
                var message = new VFMessage(string.Format(Message.NotClearCharaSelectedBody.Message, CharaInfoDtoList[CharaIndex].ComingSoonTitle));

                // クリア未のヒロイン注意喚起文(注意喚起画面はここで呼び出すから注意。他は直接呼び出さないように。)
                EventStorySelectionCharaAttentionBuildHelper.Create(message, () =>
                {
                    // ストーリースタート
                    StoryManager.ContinueStory();
                });
            }
        };

        return builder;
    }

    /// <summary>
    /// Returns exactly two label builders, title then body, for the coming-soon popup.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string title, string body)
    {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreatePopupTitleLabel(title));
        builderList.Add(CreatePopupBodyLabel(body));

        return builderList;
    }

    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        // Title is prefixed with the NGUI [b] markup tag so it renders bold, at size 22 above the
        // body.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 44f, 0f),
            Message = new VFMessage("[b]" + title),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColorMain,
        };

        return builder;
    }

    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        // Body sits just under the title at size 16 in black, wrapping within 296 by 172 and at
        // most 8 lines.
        var builder = new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(-2f, -15f, 0f),
            Message = new VFMessage(body),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            MaxLine = 8,
            SpacingY = 3,
            FontColor = Color.black,
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        // Detail button, created as a child of the story-and-reward base so it moves and fades
        // with it.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.StoryAndRewardBtn,
            LocalPosition = new VFPosition(52f, 19f, 0f),
            Texture = CharaDto.DetailButtonFile,
            SE = ResourceSE.SE_01
        };

        builder.OnClick += () =>
        {
            // Looks up the DTO whose EventCharaInfoId matches the session's ChoiceNumber and opens
            // its story-and-reward image. If no entry matches, nothing opens.
            for (int i = 0; i < CharaInfoDtoList.Count; i++)
            {
                if (SessionManager.Story.ChoiceNumber == CharaInfoDtoList[i].EventCharaInfoId)
                {
                    EventRouteDetailPopupBuildHelper.Create(new DlTexture(CharaInfoDtoList[i].StoryAndRewardFile.FileName));
                    break;
                }
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateStoryAndRewardBaseBuilder()
    {
        // Keeps the base in StoryAndRewardButton; icon clicks set its alpha to 1, which reveals
        // the detail area.
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            StoryAndRewardButton = gameObject;
        })
        {
            NameAndDepth = Depth.StoryAndRewardBase,
            LocalPosition = new VFPosition(133f, -235f, 0f),
            Texture = CharaDto.DetailButtonBackgroundFile
        };

        // Hidden until a character is chosen.
        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        builder.Children.Add(CreateStoryAndRewardButtonBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Target = gameObject;
        })
        {
            // Starts offscreen and transparent with a placeholder texture; an icon click swaps in
            // the character's stand image.
            NameAndDepth = Depth.CharaImage,
            Texture = new VFTexture("whiteBG.png"),
            LocalPosition = ScreenUtil.OffscreenPosition,
            Width = 326,
            Height = 380
        };

        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        // Left-hand info image; its placeholder texture and alpha are replaced on each icon click.
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Text = gameObject;
        })
        {
            NameAndDepth = Depth.CharaDoubtText,
            Texture = new VFTexture("whiteBG.png"),
            LocalPosition = new VFPosition(-90f, -166f, 0f),
            Width = 308,
            Height = 126
        };

        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        // Name belt behind the info texts, with no box collider.
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            CharaNameBelt = gameObject;
        })
        {
            NameAndDepth = Depth.CharaDoubtTextBelt,
            Texture = new VFTexture("whiteBG.png"),
            LocalPosition = new VFPosition(0f, -125f, 0f),
            Width = 480,
            Height = 170,
            HasBoxCollider = false
        };

        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        // Right-hand info image, filled by the icon click handler like the left one.
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            Text2 = gameObject;
        })
        {
            NameAndDepth = Depth.CharaDoubtText2,
            Texture = new VFTexture("whiteBG.png"),
            LocalPosition = new VFPosition(70f, -16f, 0f),
            Width = 313,
            Height = 70
        };

        builder.AddSetting += (go) =>
        {
            var texture = go.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        // Selection frame starts offscreen; visibility comes from moving it, not from alpha, which
        // is set to 1 at creation.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.HiliteIcon,
            Texture = CharaDto.SelectedFrameFile,
            LocalPosition = ScreenUtil.OffscreenPosition
        };

        builder.AddSetting += (go) =>
        {
            HiliteIconTexture = go.GetComponent<UITexture>();
            HiliteIconTexture.alpha = 1f;
        };

        return builder;
    }

    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        // For example, five DTO entries give charaNum 4, so icons are built for indexes 0 to 3 and
        // entry 4 is left for the prologue button.
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // (キャラ数-1)を取得する理由はプロローグ選択肢をキャラ数に含んでいるから
        var charaNum = dtoList.Count - 1;

        for (int i = 0; i < charaNum; i++)
        {
            builderList.Add(CreateCharaIconBuilder(dtoList[i], charaNum, i));
        }

        return builderList;
    }

    private static IVFGameObjectBuilder CreateCharaIconBuilder(EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        // Every icon starts at (-370, 0, 0) and is appended to CharaIconList for the animation
        // controller.
        var builder = new VFButtonBuilder((gameObject) =>
        {
            CharaIconList.Add(gameObject);
        })
        {
            NameAndDepth = Depth.CharaIcon,
            Texture = dto.CharaIconFile,
            Position = new VFPosition(-370f, 0f, 0f),
            SE = ResourceSE.SE_01
        };

        // Coming-soon and cleared plates are children of the icon, so they follow it.
        if (dto.ComingSoonFlag)
        {
            builder.Children.Add(CreateComingSoonPlateBuilder());
        }

        // Checked once at build time, so only ClearedChoiceNumberList contents present when
        // Create() runs affect the mark.
        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            builder.Children.Add(CreateClearedIconBuilder());
        }

        // On click, the handler loads this character's four textures and makes them visible, then
        // plays the stand image animation. It shows and animates the enter button and reveals the
        // detail base. The highlight frame moves to CharaPositionList[charaNum - 2][charaIndex];
        // for example, with 3 icons the second icon uses list 1, entry 1, giving (149.5, 150).
        // Finally it stores the index and choice id.
        builder.OnClick += () =>
        {
            // メインのキャラ立ち絵
            var ImageTexture = Target.GetComponent<UITexture>();
            ImageTexture.mainTexture = dto.CharaStandingPoseFile.GetTexture();
            ImageTexture.alpha = 1f;

            // どちらか悩んでいるキャラクター情報(左側)
            var infoTexture1 = Text.GetComponent<UITexture>();
            infoTexture1.mainTexture = dto.CharaInfoFile1.GetTexture();
            infoTexture1.alpha = 1f;

            // どちらか悩んでいるキャラクター情報(右側)
            var infoTexture2 = Text2.GetComponent<UITexture>();
            infoTexture2.mainTexture = dto.CharaInfoFile2.GetTexture();
            infoTexture2.alpha = 1f;

            // どちらか悩んでいるキャラクター情報(帯)
            var beltTextuer = CharaNameBelt.GetComponent<UITexture>();
            beltTextuer.mainTexture = dto.CharaInfoFile3.GetTexture();
            beltTextuer.alpha = 1f;

            // アニメーション再生
            Controller.PlayTarget(Target, Text);

            // ボタンの表示
            var texture2 = Button.GetComponent<UITexture>();
            // Making the enter button opaque is what enables its OnClick, which returns early
            // while alpha is 0.
            texture2.alpha = 1f;
            Controller.Play(Button);

            // 詳細ボタン
            var buttonTexture = StoryAndRewardButton.GetComponent<UITexture>();
            buttonTexture.alpha = 1f;

            // クリック時に光るアイコンを表示
            HiliteIconTexture.transform.localPosition = new Vector3(
                CharaPositionList[charaNum - 2][charaIndex].X,
                CharaPositionList[charaNum - 2][charaIndex].Y,
                0);

            // 選択肢を決めるので、現在選んでいるキャラアイコンのインデックスと選択肢ナンバーを渡す
            CharaIndex = charaIndex;
            // The detail button and the enter button's cleared/not-cleared branches read this
            // choice value.
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        // Cleared mark centred on its parent icon with no collider, so clicks still reach the
        // icon.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ClearedIcon,
            Texture = CharaDto.ClearedIconFile,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            HasBoxCollider = false
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(EventStorySelectionCharaInfoDto dto)
    {
        // Uses the last DTO entry's icon texture and fixed position; clicking shows an attention
        // dialog with an empty message.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.BackToPrologueButton,
            Texture = dto.CharaIconFile,
            Position = new VFPosition(194f, 324f, 0f),
            SE = ResourceSE.SE_01
        };

        builder.OnClick += () =>
        {
            // Only after the dialog's confirm callback runs is the prologue choice written to the
            // session and the story continued.
            EventStorySelectionAttentionBuildHelper.Create(new VFMessage(string.Empty), () =>
            {
                // 選択肢の値をセッションにセットする
                SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
                StoryManager.ContinueStory();
            });
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        // Coming-soon plate centred on its icon, without a collider so the icon stays clickable.
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ComingSoonIcon,
            Texture = CharaDto.ComingSoonIconFile,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            HasBoxCollider = false
        };

        return builder;
    }
}

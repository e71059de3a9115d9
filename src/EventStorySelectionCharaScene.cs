/*
 * Builds the event story character selection screen. Three DAOs load the screen data, the
 * per-character info list and the cleared choice IDs, and Create then puts image and button
 * builders under one background panel. Tapping a character icon fills the hidden placeholder
 * images with that character's textures, moves the highlight frame onto the icon, shows the enter
 * and detail buttons and stores the choice in the session. The enter button then branches on
 * coming soon, already cleared or not cleared before the story continues. All state sits in static
 * fields shared by the static builders, their click handlers and the intro coroutine, and builder
 * callbacks store each GameObject reference as its object is created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;
public class EventStorySelectionCharaScene : AbstractVFScene
{
    /// <summary>
    /// Each builder below passes one of these members as its NameAndDepth, so each visual element
    /// has its own named slot.
    /// </summary>
    private enum Depth
    {
        Base,
        StoryAndRewardBase,
        StoryAndRewardBtn,
        CharaIconCaptionBase,
        CharaIconBase,
        CharaIcon,
        ClearedIcon,
        ComingSoonIcon,
        HiliteIcon,
        CharaDoubtTextBelt,
        CharaDoubtText,
        CharaDoubtText2,
        HeroineImage,
        CharaImage,
        EnterBtn,
        BackToPrologueButton
    }
    private enum Status
    {
        Idle,
        BaseOnly,
        HeroineAnimeStart,
        HeroineAnime,
        CharBranchAnimeStart,
        CharAnimeStart,
        CharAnime
    }

    /// <summary>
    /// Stays false until an icon has been tapped, so the enter button ignores clicks before a
    /// character is chosen; Create resets it for each new build.
    /// </summary>
    private static bool IsOKButtonActive;
    /// <summary>
    /// Set only when the player confirms replaying an already cleared choice; Create resets it to
    /// false.
    /// </summary>
    private static bool IsOKButtonDecided;
    /// <summary>
    /// Icon layouts indexed by icon count minus two, so the four lists cover two to five icons;
    /// each inner list gives the highlight position for each icon index.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;
    /// <summary>
    /// Filled by DaoCallback3 with the EventCharaInfoId values already cleared; starts empty so
    /// Contains checks work before that callback runs.
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>();
    /// <summary>
    /// Taken from the prefab built by CreatePrefabBuilder and used to play the intro and selection
    /// animations.
    /// </summary>
    private static EventCharaSelectAnimationController Controller;
    private static List<GameObject> CharaIconList;
    /// <summary>
    /// Target, Text, Text2, Button, CharaNameBelt and StoryAndRewardButton are assigned by their
    /// builders' creation callbacks, and the icon click handler reads them to swap textures and
    /// alpha.
    /// </summary>
    private static GameObject Target;
    private static GameObject Text;
    private static GameObject Button;
    private static GameObject Text2;
    private static GameObject CharaNameBelt;
    private static GameObject StoryAndRewardButton;
    private static DoubtStartAnimationController DoubtStartController;
    private static UITexture HiliteIconTexture;
    private static EventStorySelectionCharaDto CharaDto;          // 物語選択キャラ画面Dao
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;  // 物語選択キャラ画面情報Dao
    /// <summary>
    /// Index of the last tapped icon within CharaInfoDtoList; the enter button reads it to find the
    /// chosen entry.
    /// </summary>
    private static int CharaIndex;

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // The three DAOs feed the static fields through their callbacks: the screen DTO, the
            // character info list and the cleared choice list.
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new EventStorySelectionCharaDao(ResourceSqlite.EventStorySelectionChara, DaoCallback));
            daoList.Add(new EventStorySelectionCharaInfoDao(ResourceSqlite.EventStorySelectionChara, DaoCallback2));
            daoList.Add(new EventStorySelectionCharaClearInfoDao(DaoCallback3));            
            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get 
        {
            return new List<IVFPanelBuilder>()
                    {
                        HeaderBuildHelper.CreateCommonHeaderPanel(),
                        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EventDoubtCharaSelectionState),
                        Create()                                                
                    };
        }
    }

    /// <summary>
    /// Reads the DTOs set by the DAO callbacks, resets the selection flags and icon list, builds
    /// the layout tables and the child builders, and starts the intro animation coroutine.
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        // Without the character info list no panel can be built, so null is returned instead.
        if (CharaInfoDtoList == null)
        {
            return null;
        }

        // Static state persists across visits to the screen, so the flags and icon list must be
        // reset before the new builders add to them.
        IsOKButtonActive = false;
        IsOKButtonDecided = false;
        CharaIconList = new List<GameObject>();

        // Example: with three icons, CharaPositionList[1] puts icon 0 at x 0, icon 1 at x 149.5
        // and icon 2 at x -149.5, all at y 150.
        CharaPositionList = new List<List<VFPosition>>();
        CharaPositionList.Add(new List<VFPosition>()
                              {
                                  new VFPosition(-102.5f, 150f, 0f),
                                  new VFPosition(102.5f, 150f, 0f)
                              });
        CharaPositionList.Add(new List<VFPosition>()
                              {
                                  new VFPosition(0f, 150f, 0f),
                                  new VFPosition(149.5f, 150f, 0f),
                                  new VFPosition(-149.5f, 150f, 0f)
                              });
        CharaPositionList.Add(new List<VFPosition>()
                              {
                                  new VFPosition(-172.5f, 150f, 0f),
                                  new VFPosition(171f, 150f, 0f),
                                  new VFPosition(-57f, 150f, 0f),
                                  new VFPosition(57f, 150f, 0f)
                              });
        CharaPositionList.Add(new List<VFPosition>()
                              {
                                  new VFPosition(0f, 150f, 0f),
                                  new VFPosition(184f, 150f, 0f),
                                  new VFPosition(-184f, 150f, 0f),
                                  new VFPosition(92.5f, 150f, 0f),
                                  new VFPosition(-92.5f, 150f, 0f)
                              });

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateEnterButtonBuilder());
        panelBuilder.Children.Add(CreateStoryAndRewardBaseBuilder());
        panelBuilder.Children.Add(CreateCharaImageBuilder());
        panelBuilder.Children.Add(CreateCharaHiliteIconBuilder());
        panelBuilder.Children.Add(CreateCharaInfoImage1Builder());
        panelBuilder.Children.Add(CreateCharaInfoImage2Builder());
        panelBuilder.Children.Add(CreateCharaNameBeltBuilder());
        panelBuilder.Children.Add(CreatePrefabBuilder());

        // Every entry except the last becomes a selectable icon.
        var charaIconBuilderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        foreach (var builder in charaIconBuilderList)
        {
            panelBuilder.Children.Add(builder);
        }

        // The last info entry is kept apart and drives the return-to-prologue button instead of a
        // character icon.
        panelBuilder.Children.Add(CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));

        // VFSceneManagerはMonobehaviourの処理をVFSceneBehaviourを経由して取得する。
        // なのでCoroutineを呼ぶ際にはVFSceneManagerで登録されているSceneController経由でなければ処理が呼ばれない。
        // panelBuilderの生成処理はVFSceneBehaviourのStart関数処理のため、Signletonを直接参照すると
        // 未だVFSceneManager.SceneControllerにVFSceneBehaviourが設定されていないものまで参照し、
        // NullReferenceExceptionになってしまう。
        LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
        return panelBuilder;
    }

    ////////////////
    // DaoCallback
    //////////////////
    private void DaoCallback(EventStorySelectionCharaDto dto)
    {
        // Keeps the screen DTO both locally and in the story session, so other code can read it
        // from the session.
        CharaDto = SessionManager.Story.EventCharaSelectDto = dto;
    }

    private void DaoCallback2(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        // The info list is also kept in the session, alongside the local copy the builders use.
        CharaInfoDtoList = SessionManager.Story.EventCharaInfoList = dtoList;
    }

    private void DaoCallback3(List<int> dtoList)
    {
        // Replaces the default empty list with the cleared choice IDs from the DAO.
        ClearedChoiceNumberList = dtoList;
    }


    ////////////////
    // Private method
    //////////////////
    private static IEnumerator AnimationCoroutine()
    {
        // Waits before each step so the created objects and Controller are in place, then plays
        // the icon animation on all icons and, half a second later, the target animation on the
        // character image and text.
        yield return new WaitForSeconds(0.5f);

        Controller.PlayIcon(CharaIconList);
        yield return new WaitForSeconds(0.5f);
        Controller.PlayTarget(Target, Text);
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // Controller is read from the prefab's component once the prefab object exists; the
        // coroutine and icon clicks rely on it.
        return new VFPrefabBuilder(gameObject => Controller = gameObject.GetComponent<EventCharaSelectAnimationController>())
                {
                    Name = "CharaSelectAnimRoot",
                    Prefab = new EventCharaSelectPrefab()
                };
    }

    /// <summary>
    /// Builderクラスの生成 (背景画像)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Full-screen background from the screen DTO, centered at the origin.
        return new VFGameObjectBuilder()
               {
                   NameAndDepth = Depth.Base,
                   Texture = CharaDto.BackgroundFile,
                   LocalPosition = new VFPosition(0f, 0f, 0f)
               };
    }

    /// <summary>
    /// Builderクラスの生成 (攻略ボタン)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // The creation callback keeps the object in Button so a later icon click can fade it in
        // and animate it.
        var button = new VFButtonBuilder(gameObject => Button = gameObject);
        button.NameAndDepth = Depth.EnterBtn;
        button.LocalPosition = new VFPosition(-89f, -296, 0f);
        button.Texture = CharaDto.OkButtonFile;
        button.SE = ResourceSE.SE_03;
        // The button starts invisible and is shown only after an icon is tapped.
        button.AddSetting += gameObject =>
                            {
                                var uiTexture = gameObject.GetComponent<UITexture>();
                                uiTexture.alpha = 0f;
                            };
        button.OnClick += () =>
                          {
                              // Clicks before any icon is chosen do nothing, since CharaIndex
                              // would not yet point at a chosen entry.
                              if (!IsOKButtonActive)
                              {
                                  return;
                              }

                              // イベントストーリーの詳細がコミングスーンなら何もしない
                              if (CharaInfoDtoList[CharaIndex].ComingSoonFlag)
                              {
                                  // A coming soon entry only opens a close-only popup with its
                                  // title and body, and the story does not continue.
                                  PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(CharaInfoDtoList[CharaIndex].ComingSoonTitle, CharaInfoDtoList[CharaIndex].ComingSoonBody),
                                                                          null,
                                                                          PopUpAtlas.CommonMaskBackground);
                                  return;
                              }

                              // 既にクリアしている場合には選択肢を選び直すか問うポップアップ表示
                              if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
                              {
                                  EventStorySelectionReplayAttentionBuildHelper.Create(() =>
                                  {
                                      IsOKButtonDecided = true;
                                      SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                                      
                                      // SPECのため「はい」押下時にはIndicator非表示。物語進行後にはは表示へ。
                                      SessionManager.Story.IsShowIndicator = false;
                                      StoryManager.ContinueStory();
                                      SessionManager.Story.IsShowIndicator = true;
                                  });
                                  return;
                              }

                              // 未クリアなら確認ポップアップを表示して物語を進める
                              IVFMessage message = new VFMessage(String.Format(Message.NotClearCharaSelectedBody.Message, CharaInfoDtoList[CharaIndex].ComingSoonTitle));
                              EventStorySelectionCharaAttentionBuildHelper.Create(message, () =>
                              {
                                  StoryManager.ContinueStory();
                              });
                          };
        return button;
    }

    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string title, string body)
    {
        // Title first, body second, as passed to the common close popup.
        IList<IVFGameObjectBuilder> labelList = new List<IVFGameObjectBuilder>();
        labelList.Add(CreatePopupTitleLabel(title));
        labelList.Add(CreatePopupBodyLabel(body));

        return labelList;
    }

    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        // The title is prefixed with a bold markup tag and drawn larger than the body in the main
        // site color.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0f, 44f, 0f),
            Message = new VFMessage("[b]" + title),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    /// <summary>
    /// ポップアップの文言ラベルを生成
    /// </summary>
    /// <returns>ポップアップの文言ラベル</returns>
    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        // The body sits slightly below and left of the title, in smaller black text with extra
        // line spacing.
        return new VFLabelBuilder()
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
            FontColor = Color.black
        };
    }

    /// <summary>
    /// Builderクラスの生成 (「詳細・報酬へ」ボタン)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        // This button is a child of the detail base, so it is shown or hidden with that base.
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.StoryAndRewardBtn;
        button.LocalPosition = new VFPosition(52, 19, 0f);
        button.Texture = CharaDto.DetailButtonFile;
        button.SE = ResourceSE.SE_01;
        button.OnClick += () =>
                          {
                              // Finds the info entry matching the choice stored in the session and
                              // opens its story and reward image in a popup; if none matches,
                              // nothing opens.
                              for (int i = 0; i < CharaInfoDtoList.Count; i++)
                              {
                                  if (SessionManager.Story.ChoiceNumber == CharaInfoDtoList[i].EventCharaInfoId)
                                  {
                                      EventRouteDetailPopupBuildHelper.Create(new DlTexture(CharaInfoDtoList[i].StoryAndRewardFile.FileName));
                                      break;
                                  }
                              }
                          };
        return button;
    }

    /// <summary>
    /// Builderクラスの生成 (「詳細・報酬へ」ボタンの土台)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardBaseBuilder()
    {
        // The base object is kept so an icon click can make it visible; it starts transparent
        // through the setting below.
        var button = new VFGameObjectBuilder(gameObject => StoryAndRewardButton = gameObject);
        button.NameAndDepth = Depth.StoryAndRewardBase;
        button.LocalPosition = new VFPosition(133, -235, 0f);
        button.Texture = CharaDto.DetailButtonBackgroundFile;
        button.AddSetting += gameObject =>
                            {
                                var uiTexture = gameObject.GetComponent<UITexture>();
                                uiTexture.alpha = 0f;
                            };
        button.Children.Add(CreateStoryAndRewardButtonBuilder());
        return button;
    }

    /// <summary>
    /// Builderクラスの生成 (キャラクタ画像(アニメーション用))
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        // Placeholder for the standing pose, created off screen and transparent; an icon click
        // swaps in the character's texture.
        var gameObjectBuilder = new VFGameObjectBuilder(gameObject => Target = gameObject);
        gameObjectBuilder.NameAndDepth = Depth.CharaImage;
        gameObjectBuilder.Texture = new VFTexture("whiteBG.png", null, null);
        gameObjectBuilder.LocalPosition = ScreenUtil.OffscreenPosition;
        gameObjectBuilder.Width = 326;
        gameObjectBuilder.Height = 380;
        gameObjectBuilder.AddSetting += gameObject =>
                                       {
                                           var texture = gameObject.GetComponent<UITexture>();
                                           texture.alpha = 0f;
                                       };
        return gameObjectBuilder;
    }

    /// <summary>
    /// Builderクラスの生成 (キャラクタの選択肢文章画像(アニメーション用))
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        // Placeholder for the first choice text image, transparent until an icon click assigns
        // CharaInfoFile1.
        var builder = new VFGameObjectBuilder(gameObject => Text = gameObject);
        builder.NameAndDepth = Depth.CharaDoubtText;
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(-90, -166, 0f);
        builder.Width = 308;
        builder.Height = 126;
        builder.AddSetting += gameObject =>
                             {
                                 var texture = gameObject.GetComponent<UITexture>();
                                 texture.alpha = 0f;
                             };
        return builder;
    }

    /// <summary>
    /// Builderクラスの生成 (キャラクタの選択肢テキストベルト(アニメーション用))
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        // Placeholder belt behind the choice text; it has no box collider so it does not take
        // touches, and an icon click fills it with CharaInfoFile3.
        var builder = new VFGameObjectBuilder(gameObject => CharaNameBelt = gameObject);
        builder.NameAndDepth = Depth.CharaDoubtTextBelt;
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(0f, -125, 0f);
        builder.Width = 480;
        builder.Height = 170;
        builder.HasBoxCollider = false;
        builder.AddSetting += gameObject =>
                             {
                                 var texture = gameObject.GetComponent<UITexture>();
                                 texture.alpha = 0f;
                             };
        return builder;
    }

    /// <summary>
    /// Builderクラスの生成 (キャラクタの選択肢文章画像-1(アニメーション用))
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        // Placeholder for the second choice text image, filled with CharaInfoFile2 on icon click.
        var builder = new VFGameObjectBuilder(gameObject => Text2 = gameObject);
        builder.NameAndDepth = Depth.CharaDoubtText2;
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(70, -16, 0f);
        builder.Width = 313;
        builder.Height = 70;
        builder.AddSetting += gameObject =>
                             {
                                 var texture = gameObject.GetComponent<UITexture>();
                                 texture.alpha = 0f;
                             };
        return builder;
    }

    /// <summary>
    /// Builderクラスの生成 (選択キャラクタライトアイコンUV)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        // The highlight frame starts off screen with full alpha; an icon click moves it to that
        // icon's layout position, which makes it visible.
        var gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.HiliteIcon;
        gameObjectBuilder.Texture = CharaDto.SelectedFrameFile;
        gameObjectBuilder.LocalPosition = ScreenUtil.OffscreenPosition;
        gameObjectBuilder.AddSetting += gameObject =>
                                       {
                                           // The UITexture is kept so click handlers can move the
                                           // frame without looking it up again.
                                           HiliteIconTexture = gameObject.GetComponent<UITexture>();
                                           HiliteIconTexture.alpha = 1f;
                                       };
        return gameObjectBuilder;
    }

    // ボタン表示処理
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // The count leaves out the last entry, which belongs to the return-to-prologue button.
        // Example: five entries give four icons, numbered 0 to 3.
        var count = dtoList.Count - 1;
        for (int i = 0; i < count; i++)
        {
            builderList.Add(CreateCharaIconBuilder(dtoList[i], count, i));
        }

        return builderList;
    }

    private static IVFGameObjectBuilder CreateCharaIconBuilder(EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        // Each created icon is appended to CharaIconList, which the coroutine hands to the icon
        // animation.
        var builder = new VFButtonBuilder(gameObject => CharaIconList.Add(gameObject));
        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = dto.CharaIconFile;
        // Icons start at x -370; the intro animation plays on them from there.
        builder.Position = new VFPosition(-370f, 0f, 0f);
        builder.SE = ResourceSE.SE_01;

        // イベントストーリーの詳細がコミングスーンならアイコン追加
        if (dto.ComingSoonFlag)
        {
            builder.Children.Add(CreateComingSoonPlateBuilder());
        }

        // クリアしているものの場合はクリアアイコン追加
        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            builder.Children.Add(CreateClearedIconBuilder());
        }

        // Swaps all placeholder textures to this character, makes them opaque, replays the target
        // animation, reveals and animates the enter button, shows the detail base, moves the
        // highlight, and records the selection.
        builder.OnClick += () =>
        {
            var target = Target.GetComponent<UITexture>();
            target.mainTexture = dto.CharaStandingPoseFile.GetTexture();
            target.alpha = 1f;

            var infoTexture1 = Text.GetComponent<UITexture>();
            infoTexture1.mainTexture = dto.CharaInfoFile1.GetTexture();
            infoTexture1.alpha = 1f;

            var infoTexture2 = Text2.GetComponent<UITexture>();
            infoTexture2.mainTexture = dto.CharaInfoFile2.GetTexture();
            infoTexture2.alpha = 1f;

            var charaNameBelt = CharaNameBelt.GetComponent<UITexture>();
            charaNameBelt.mainTexture = dto.CharaInfoFile3.GetTexture();
            charaNameBelt.alpha = 1f;

            Controller.PlayTarget(Target, Text);

            var button = Button.GetComponent<UITexture>();
            button.alpha = 1f;
            Controller.Play(Button);

            var storyAndRewardButton = StoryAndRewardButton.GetComponent<UITexture>();
            storyAndRewardButton.alpha = 1f;

            // Example: with charaNum 4, CharaPositionList[2][1] moves the highlight to (171, 150).
            HiliteIconTexture.transform.localPosition = new Vector3(CharaPositionList[charaNum - 2][charaIndex].X, CharaPositionList[charaNum - 2][charaIndex].Y, 0f);

            // The enter button becomes usable only from here, and CharaIndex tells it which entry
            // was chosen.
            IsOKButtonActive = true;
            CharaIndex = charaIndex;

            // 選択肢登録
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
        };
        return builder;
    }

    /// <summary>
    /// Builderクラスの生成 (クリアイコンUV)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        // Cleared mark centered on its parent icon; no collider, so taps still reach the icon.
        var gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.ClearedIcon;
        gameObjectBuilder.Texture = CharaDto.ClearedIconFile;
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        gameObjectBuilder.HasBoxCollider = false;
        return gameObjectBuilder;
    }

    /// <summary>
    /// Uses the last info entry's icon texture; confirming the popup stores that entry's ID as the
    /// choice and continues the story.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(EventStorySelectionCharaInfoDto dto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.BackToPrologueButton;
        builder.Texture = dto.CharaIconFile;
        builder.Position = new VFPosition(194f, 324f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
                           {
                               // The attention popup gets an empty message; the story continues
                               // only when its confirm callback runs.
                               EventStorySelectionAttentionBuildHelper.Create(new VFMessage(string.Empty), () =>
                                                                                                           {
                                                                                                               SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
                                                                                                               StoryManager.ContinueStory();
                                                                                                           });
                           };
        return builder;
    }

    /// <summary>
    /// Builderクラスの生成 (コミングスーンアイコンUV)
    /// </summary>
    /// <returns>Builderクラス</returns>
    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        // Coming soon mark centered on its parent icon, without a collider so the icon stays
        // tappable.
        var gameObjectBuilder = new VFGameObjectBuilder();
        gameObjectBuilder.NameAndDepth = Depth.ComingSoonIcon;
        gameObjectBuilder.Texture = CharaDto.ComingSoonIconFile;
        gameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        gameObjectBuilder.HasBoxCollider = false;
        return gameObjectBuilder;
    }
}

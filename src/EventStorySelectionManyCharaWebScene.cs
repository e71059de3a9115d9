/*
 * Builds the event story character-selection screen and runs its selection flow. Create reads the
 * selection and character lists from SessionManager.Story and puts together one background panel.
 * When their game objects are made, its child builders store those objects in static fields. Every
 * entry but the last becomes a character icon, and the last becomes the back-to-prologue button.
 * Clicking an icon fills the shared character image, description and name-belt textures from that
 * entry, shows the enter and story-and-reward buttons, moves the highlight frame and records the
 * choice in CharaIndex and SessionManager.Story.ChoiceNumber. The enter button then opens a
 * coming-soon, replay or first-play popup, chosen by the selected entry and the cleared IDs passed
 * to DaoCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventStorySelectionManyCharaWebScene : AbstractVFScene
{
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
        BackToPrologueButton,
    }

    private enum Status
    {
        Idle,         // 待機
        BaseOnly,     // 背景と解説のみ
        HeroineAnimeStart,     // 背景＆立ち絵アニメーション（開始）
        HeroineAnime, // 背景＆立ち絵アニメーション
        CharBranchAnimeStart, // キャラアニメ
        CharAnimeStart, // キャラアニメ
        CharAnime, // キャラアニメ
    }

    /// <summary>
    /// Cleared character IDs, shared by every instance because it is static. It starts empty and
    /// DaoCallback replaces it as a whole. Icon builders read it once at build time to add the
    /// cleared badge, and the enter button reads it again on each click to pick the replay popup.
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>();

    protected override IVFDao Dao
    {
        // Each read makes a new DAO wired to DaoCallback, so the cleared list is only updated when
        // that DAO delivers its result.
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
            // The list is rebuilt on every read, and the Create call in it rebuilds the whole
            // selection panel and starts another AnimationCoroutine each time.
            return new List<IVFPanelBuilder>
                {
                    HeaderBuildHelper.CreateCommonHeaderPanel(),
                    FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.EventDoubtCharaSelectionState), Create()
                };
        }
    }

    /// <summary>
    /// These static fields are the only link between the builders, the click handlers and the
    /// coroutine. Each is assigned inside a builder callback when its game object is made, not when
    /// the builder is created, so they stay null until the panel is built.
    /// </summary>
    private static EventCharaSelectScrollAnimationController Controller;

    //キャラアイコン
    private static List<GameObject> CharaIconList;

    //実際の立ち絵
    private static GameObject Target;
    private static GameObject Text;
    private static GameObject Button;
    private static GameObject Text2;
    private static GameObject CharaNameBelt;
    private static GameObject StoryAndRewardButton;
    private static DoubtStartAnimationController DoubtStartController;
    private static UITexture HiliteIconTexture;
    private static EventStorySelectionCharaDto CharaDto;
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;
    private static int CharaIndex;
    private static UIScrollView scrollView;

    /// <summary>
    /// Assembles the selection panel. The list needs at least one entry, because the last entry is
    /// always taken for the back-to-prologue button.
    /// </summary>
    public static IVFPanelBuilder Create()
    {

        CharaDto = SessionManager.Story.EventCharaSelectDto;

        CharaInfoDtoList = SessionManager.Story.EventCharaInfoList;

        if (CharaInfoDtoList == null)
        {
            // With no character list no panel is built, and PanelList then holds null in its third
            // slot.
            return null;
        }

        // A fresh list is needed because icon build callbacks append to it, and AnimationCoroutine
        // hands it to the controller.
        CharaIconList = new List<GameObject>();

        VFPanelBuilder builtGameObjectList = new VFPanelBuilder();
        builtGameObjectList.NameAndDepth = PanelDepth.Background;
        builtGameObjectList.Children.Add(CreateBackgroundBuilder());
        builtGameObjectList.Children.Add(CreateEnterButtonBuilder());
        builtGameObjectList.Children.Add(CreateStoryAndRewardBaseBuilder());
        builtGameObjectList.Children.Add(CreateCharaImageBuilder());

        builtGameObjectList.Children.Add(CreateCharaHiliteIconBuilder());
        builtGameObjectList.Children.Add(CreateCharaInfoImage1Builder());
        builtGameObjectList.Children.Add(CreateCharaInfoImage2Builder());
        builtGameObjectList.Children.Add(CreateCharaNameBeltBuilder());

        // Creating this prefab is what assigns Controller and scrollView, which AnimationCoroutine
        // needs.
        builtGameObjectList.Children.Add(CreatePrefabBuilder());
        // Icons come from every entry except the last, and they are added after the prefab.
        List<IVFGameObjectBuilder> charaIconBuilderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        foreach (IVFGameObjectBuilder charaIconBuilder in charaIconBuilderList)
        {
            builtGameObjectList.Children.Add(charaIconBuilder);
        }

        // The final entry is reserved for the back-to-prologue button, so with four entries,
        // indices 0 to 2 become icons and index 3 becomes this button.
        builtGameObjectList.Children.Add(
            CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));
        // The coroutine runs on the scene controller, so it keeps going after Create returns and
        // the panel is handed back.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

        return builtGameObjectList;
    }

    /// <summary>
    /// Overwrites the static list rather than merging, so only the latest DAO result counts.
    /// </summary>
    private void DaoCallback(List<int> dtoList)
    {
        ClearedChoiceNumberList = dtoList;
    }
    
    /// <summary>
    /// Waits half a second, plays the icon animation, moves the highlight frame under the scroll
    /// view, waits another half second and animates the empty character image and text. It assumes
    /// Controller, CharaIconList, HiliteIconTexture, scrollView, Target and Text were all set by
    /// builder callbacks before each wait ends.
    /// </summary>
    private static IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        Controller.PlayIcon(CharaIconList);

        // 選択中アイコンキャプションは、固定していると画面スクロールで下に潜るので、一時リパチさせる
        HiliteIconTexture.gameObject.transform.parent = scrollView.gameObject.transform;


        yield return new WaitForSeconds(0.5f);
        Controller.PlayTarget(Target, Text);
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {

        // Runs when the scroll prefab is instantiated, and takes the animation controller from the
        // root and the first UIScrollView found in its children.
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) =>
                                                          {
                                                              Controller =
                                                                  gameObject.
                                                                      GetComponent
                                                                      <
                                                                  EventCharaSelectScrollAnimationController
                                                                  >();
                                                              scrollView = gameObject.GetComponentInChildren<UIScrollView>();
                                                              return;
                                                          });

        EventCharaSelectScrollPrefab prefab = new EventCharaSelectScrollPrefab();
        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;
        return builder;
    }


    //背景
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Base,
            Texture = (CharaDto.BackgroundFile),
            LocalPosition = new VFPosition(0f, 0f),


        };
    }

    //enterボタン（立ち絵と同じ位置不定の為、ここに来た）
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // Keeps the created button in Button so the click handler can check its alpha.
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
                                                          {
                                                              Button = gameObject.gameObject;
                                                              return;
                                                          });
        builder.NameAndDepth = Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89, -296);
        builder.Texture = CharaDto.OkButtonFile;
        builder.SE = ResourceSE.SE_03;

        // Starts invisible; an icon click later sets alpha to 1.
        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });

        builder.OnClick += () =>
        {
            // A zero alpha means no character has been picked yet, so clicks are ignored until an
            // icon click has set CharaIndex and revealed the button.
            if (Button.GetComponent<UITexture>().alpha == 0f)
            {
                return;
            }
            // Coming-soon entries only show a close popup with that entry's title and body, and
            // the story does not continue.
            if (CharaInfoDtoList[CharaIndex].ComingSoonFlag)
            {
                PopupBuildHelper.CreateCommonClosePopup(
                    CreatePopupLabelBuilderList(
                        CharaInfoDtoList[CharaIndex].ComingSoonTitle,
                        CharaInfoDtoList[CharaIndex].ComingSoonBody),
                    null, PopUpAtlas.CommonMaskBackground);
            }
            else if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
            {
                // A cleared entry asks for replay confirmation, and the choice and story
                // continuation happen only in the confirm callback.
                EventStorySelectionReplayAttentionBuildHelper.Create(
                    () =>
                        {
                            SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                            // Hides the indicator only while ContinueStory is called, then turns
                            // it back on.
                            SessionManager.Story.IsShowIndicator = false;
                            StoryManager.ContinueStory(null);
                            SessionManager.Story.IsShowIndicator = true;
                        });
            }
            else
            {
                // For an entry that is neither coming soon nor cleared, the entry's
                // ComingSoonTitle fills the message format. ChoiceNumber was already set by the
                // icon click, so confirming only continues the story.
                IVFMessage message = new VFMessage(string.Format(Message.NotClearCharaSelectedBody.Message, CharaInfoDtoList[CharaIndex].ComingSoonTitle));
                EventStorySelectionCharaAttentionBuildHelper.Create(message, () =>
                    {
                        StoryManager.ContinueStory(null);
                    });
            }
        };

        return builder;
    }

    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string title, string body)
    {
        IList<IVFGameObjectBuilder> labelList = new List<IVFGameObjectBuilder>();
        labelList.Add(CreatePopupTitleLabel(title));
        labelList.Add(CreatePopupBodyLabel(body));
        return labelList;
    }

    // 確認ポップアップのタイトル（月/日 場所 ルビなしパターン）
    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        // NGUI markup that turns the title bold.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 68),
            Message = new VFMessage("[b]" + title),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColorMain,
        };
    }

    // 確認ポップアップのメッセージ！
    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(-2, -15),
            Message = new VFMessage(body),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 8,
            SpacingY = 3,
            FontColor = Color.black
        };
    }
    //stor&rewardボタン（立ち絵と同じ位置不定の為、ここに来た）
    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        // Has no build callback; it is shown or hidden through its parent, StoryAndRewardBase.
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.StoryAndRewardBtn;
        builder.LocalPosition = new VFPosition(52, 19);
        builder.Texture = CharaDto.DetailButtonFile;
        builder.SE = ResourceSE.SE_01;

        builder.OnClick += () =>
        {
            // Opens the detail popup for the first entry whose ID equals the current ChoiceNumber.
            // If none matches, the click does nothing. The last entry is searched too.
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
        
        // Stored so an icon click can make the base, and with it the child button, visible.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
                                                                  {
                                                                      StoryAndRewardButton = gameObject;
                                                                      return;
                                                                      });
        builder.NameAndDepth = Depth.StoryAndRewardBase;
        builder.LocalPosition = new VFPosition(133, -235);
        builder.Texture = CharaDto.DetailButtonBackgroundFile;

        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });

        // Nesting the button under the base means the base's position and alpha carry the button.
        builder.Children.Add(CreateStoryAndRewardButtonBuilder());

        return builder;
    }

    


    // キャラ画像
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        // Placeholder texture and offscreen position until an icon click replaces mainTexture with
        // that character's standing image.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
                                                           {
                                                               Target = gameObject;
                                                               return;
                                                           })
        {
            NameAndDepth = Depth.CharaImage,
            Texture = new VFTexture("whiteBG.png", null, null),
            LocalPosition = ScreenUtil.OffscreenPosition,
            Width = 326,
            Height = 380,
        };
        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });
        return builder;
    }
    // キャラ説明文（１）
    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        // Kept in Text so icon clicks can swap in the first description texture and the coroutine
        // can animate it with Target.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
                                                           {
                                                               Text = gameObject;
                                                               return;
                                                           })
        {
            NameAndDepth = Depth.CharaDoubtText,
            Texture = new VFTexture("whiteBG.png", null, null),
            LocalPosition = new VFPosition(-90, -166),
            Width = 308,
            Height = 126,
        };
        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });
        return builder;
    }

    // キャラ名帯
    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        // Has no box collider, so the belt does not take clicks.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
        {
            CharaNameBelt = gameObject;
            return;
        })
        {
            NameAndDepth = Depth.CharaDoubtTextBelt,
            Texture = new VFTexture("whiteBG.png", null, null),
            LocalPosition = new VFPosition(0, -125),
            Width = 480,
            Height = 170,
            HasBoxCollider = false
        };
        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });
        return builder;
    }

    // キャラ説明文全体画像
    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        // Kept in Text2 for the second description texture set on each icon click.
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) =>
                                                           {
                                                               Text2 = gameObject;
                                                               return;
                                                           })
        {
            NameAndDepth = Depth.CharaDoubtText2,
            Texture = new VFTexture("whiteBG.png", null, null),
            LocalPosition = new VFPosition(70, -16),
            Width = 313,
            Height = 70
        };
        builder.AddSetting += new Action<GameObject>(el => {
            UITexture texture = el.GetComponent<UITexture>();
            texture.alpha = 0f;
        });
        return builder;
    }

    // 選択中キャラアイコン
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {

        // The frame is built far above the view at y 1000 and fully opaque, so it stays out of
        // sight until an icon click moves it onto the chosen icon.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.HiliteIcon;
        builder.Texture = (CharaDto.SelectedFrameFile);
        builder.LocalPosition = new VFPosition(0, 1000);
        builder.HasBoxCollider = false;
        builder.AddSetting += new Action<GameObject>((gameObject) =>
                                                                  {
                                                                      // Saved when built so that AnimationCoroutine can
                                                                      // reparent it and icon clicks can move it.
                                                                      HiliteIconTexture = gameObject.GetComponent<UITexture>();
                                                                      HiliteIconTexture.alpha = 1.0f;
                                                                  });
        return builder;
    }


    // キャラアイコン一覧
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        var charaIconBuilderList = new List<IVFGameObjectBuilder>();

        // Count minus one leaves out the last entry, which is kept for the back-to-prologue
        // button. A single-entry list gives no icons.
        int charaNum = dtoList.Count - 1;
        for (int i = 0; i < charaNum; i++)
        {
            // The loop index becomes the icon's CharaIndex, so it matches the position in
            // CharaInfoDtoList that the enter button reads.
            charaIconBuilderList.Add(CreateCharaIconBuilder(dtoList[i], charaNum, i));
        }
        return charaIconBuilderList;
    }

    // キャラアイコン
    private static IVFGameObjectBuilder CreateCharaIconBuilder(EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        // Each icon captures its own variable, filled when that icon is built, so its click
        // handler can find its parent's position.
        GameObject iconGameObject = null;
        
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
                                                          {
                                                              iconGameObject = gameObject;
                                                              // Icons are appended in build order, which is the
                                                              // order passed to Controller.PlayIcon.
                                                              CharaIconList.Add(gameObject);

                                                              return;
                                                          });

        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = (dto.CharaIconFile);
        builder.Position = new VFPosition(-370, 0);

        builder.SE = ResourceSE.SE_01;

        // 近日公開
        if (dto.ComingSoonFlag)
        {
            // The coming-soon plate and cleared badge are independent, so one icon can carry both.
            builder.Children.Add(CreateComingSoonPlateBuilder());
        }
        // クリア済み
        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            // Checked at build time, so IDs that reach DaoCallback later do not add a badge until
            // the panel is rebuilt.
            builder.Children.Add(CreateClearedIconBuilder());
        }

        // Shows the chosen entry. It sets all four shared textures to full alpha, animates the
        // image and the enter button, and reveals the story-and-reward base. It then moves the
        // highlight frame and records both the list index and the session choice.
        builder.OnClick += () =>
        {
            UITexture target = Target.GetComponent<UITexture>();
            target.mainTexture = dto.CharaStandingPoseFile.GetTexture();
            target.alpha = 1.0f;

            UITexture infoTexture1 = Text.GetComponent<UITexture>();
            infoTexture1.mainTexture = dto.CharaInfoFile1.GetTexture();
            infoTexture1.alpha = 1.0f;

            UITexture infoTexture2 = Text2.GetComponent<UITexture>();
            infoTexture2.mainTexture = dto.CharaInfoFile2.GetTexture();
            infoTexture2.alpha = 1.0f;

            UITexture charaNameBeltTexture = CharaNameBelt.GetComponent<UITexture>();
            charaNameBeltTexture.mainTexture = dto.CharaInfoFile3.GetTexture();
            charaNameBeltTexture.alpha = 1.0f;
            
            Controller.PlayTarget(Target, Text);

            UITexture button = Button.GetComponent<UITexture>();
            button.alpha = 1.0f;
            Controller.Play(Button);

            UITexture storyAndRewardButton = StoryAndRewardButton.GetComponent<UITexture>();
            storyAndRewardButton.alpha = 1.0f;

            // Copies the local position of the icon's parent, not the icon itself, into the
            // reparented highlight frame.
            HiliteIconTexture.transform.localPosition = iconGameObject.transform.parent.localPosition;
            CharaIndex = charaIndex;

            // Setting ChoiceNumber here is what lets the story-and-reward button find this entry.
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
        };

        return builder;
    }

    // クリア済みアイコン
    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        // A non-clickable overlay at the icon's centre.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ClearedIcon;
        builder.Texture = CharaDto.ClearedIconFile;
        builder.LocalPosition = new VFPosition(0, 0);
        builder.HasBoxCollider = false;
        return builder;
    }

    //キャラソロルートで選択中キャラアイコンに重ねるアイコン（プロローグに戻るボタン）
    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(EventStorySelectionCharaInfoDto dto)
    {
        // Built from the last list entry. Confirming its attention popup sets that entry's ID as
        // the choice and continues the story without going through the enter button.
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.BackToPrologueButton;
        builder.Texture = dto.CharaIconFile;
        builder.Position = new VFPosition(171 + 23, 324);

        builder.SE = ResourceSE.SE_01;

        builder.OnClick += () =>
        {
            // Passes an empty message, and the choice is set only when the popup's confirm
            // callback runs.
            EventStorySelectionAttentionBuildHelper.Create(new VFMessage(string.Empty), ()=>{
                SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
                StoryManager.ContinueStory(null);
            });
        };

        return builder;
    }

    // Comin Soonプレート
    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        // A non-clickable plate at the icon's centre that marks entries whose enter click shows
        // only a notice.
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ComingSoonIcon;
        builder.Texture = CharaDto.ComingSoonIconFile;
        builder.LocalPosition = new VFPosition(0, 0);
        builder.HasBoxCollider = false;
        return builder;
    }
}

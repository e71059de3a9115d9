/*
 * Builds a character-selection panel from three DAO results, which their callbacks store in static
 * fields and in SessionManager.Story. Create turns that data into builders for a background,
 * hidden detail images, an initially hidden enter button, one icon per character and a final
 * back-to-prologue button, then starts a two-step intro animation. Build callbacks capture the
 * created GameObjects into the static fields. Each icon click fills and reveals the detail images,
 * moves the highlight frame and records the choice. The enter button then branches on that
 * recorded CharaIndex into a coming-soon popup, a replay prompt or a confirmation that continues
 * the story.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 複数キャラ選択Scene
/// </summary>
public class EventStorySelectionManyCharaScene : AbstractVFScene
{
    //-------------------------------------------------------------------

    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        /// <summary>背景</summary>
        Base = 0,
        /// <summary>ストーリーと報酬の枠</summary>
        StoryAndRewardBase,
        /// <summary>ストーリーと報酬のボタン</summary>
        StoryAndRewardBtn,
        /// <summary>キャラアイコンキャプション</summary>
        CharaIconCaptionBase,
        /// <summary>キャラアイコン</summary>
        CharaIconBase,
        /// <summary>キャラアイコン</summary>
        CharaIcon,
        /// <summary>クリア中アイコン</summary>
        ClearedIcon,
        /// <summary>Coming Soonアイコン</summary>
        ComingSoonIcon,
        /// <summary>ハイライトアイコン</summary>
        HiliteIcon,
        /// <summary>キャラ疑念文の後ろ</summary>
        CharaDoubtTextBelt,
        /// <summary>キャラ疑念文1</summary>
        CharaDoubtText,
        /// <summary>キャラ疑念文2</summary>
        CharaDoubtText2,
        /// <summary>ヒロインの画像</summary>
        HeroineImage,
        /// <summary>キャラの画像</summary>
        CharaImage,
        /// <summary>開始ボタン</summary>
        EnterBtn,
        /// <summary>プロローグに戻るボタン</summary>
        BackToPrologueButton,
    }

    /// <summary>
    /// 状態
    /// </summary>
    private enum Status
    {
        Idle = 0,
        BaseOnly,
        HeroineAnimeStart,
        HeroineAnime,
        CharBranchAnimeStart,
        CharAnimeStart,
        CharAnime,
    }

    /// <summary>
    /// キャラアイコンアニメーションコントローラ
    /// </summary>
    private static EventCharaSelectScrollAnimationController Controller;

    /// <summary>
    /// Reset to an empty list on each Create call and filled by each icon's build callback in
    /// creation order; AnimationCoroutine passes it to the controller's PlayIcon.
    /// </summary>
    private static List<GameObject> CharaIconList;

    /// <summary>
    /// 対象オブジェクト
    /// </summary>
    private static GameObject Target;

    /// <summary>
    /// テキスト
    /// </summary>
    private static GameObject Text;

    /// <summary>
    /// ボタン
    /// </summary>
    private static GameObject Button;

    /// <summary>
    /// Second description image. It starts as a white placeholder at alpha 0, and an icon click
    /// swaps in CharaInfoFile2 and shows it.
    /// </summary>
    private static GameObject Text2;

    /// <summary>
    /// Belt behind the description text. It receives CharaInfoFile3 and is shown when an icon is
    /// clicked.
    /// </summary>
    private static GameObject CharaNameBelt;

    /// <summary>
    /// Holds the frame behind the story-and-reward button, not the button itself. Because the
    /// button is its child, setting this frame's alpha from 0 to 1 on an icon click is what reveals
    /// the button.
    /// </summary>
    private static GameObject StoryAndRewardButton;

    /// <summary>
    /// 初期演出用のコントローラー
    /// </summary>
    private static DoubtStartAnimationController DoubtStartController;

    /// <summary>
    /// Captured in the highlight's AddSetting. AnimationCoroutine reparents it under the scroll
    /// view, and each icon click moves it onto the clicked slot.
    /// </summary>
    private static UITexture HiliteIconTexture;

    /// <summary>
    /// クリアしたChoiceNumberの情報
    /// </summary>
    private static List<int> ClearedChoiceNumberList = new List<int>();

    //-------------------------------------------------------------------

    /// <summary>
    /// キャラ情報Dto
    /// </summary>
    private static EventStorySelectionCharaDto CharaDto;

    /// <summary>
    /// キャラ情報lDto
    /// </summary>
    private static IList<EventStorySelectionCharaInfoDto> CharaInfoDtoList;

    /// <summary>
    /// 決定を押したキャラ
    /// </summary>
    private static int CharaIndex;

    /// <summary>
    /// スクロールビュー
    /// </summary>
    private static UIScrollView scrollView;

    //-------------------------------------------------------------------

    /// <summary>
    ///  LifeCycle:使用しているDao
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // The three DAOs report through DaoCallback, DaoCallback2 and DaoCallback3, which fill
            // CharaDto, CharaInfoDtoList and ClearedChoiceNumberList. Create reads all three, so
            // those callbacks must have run before PanelList is read.
            IList<IVFDao> list = new List<IVFDao>();
            list.Add(new EventStorySelectionCharaDao(ResourceSqlite.EventStorySelectionChara, this.DaoCallback));
            list.Add(new EventStorySelectionCharaInfoDao(ResourceSqlite.EventStorySelectionChara, this.DaoCallback2));
            list.Add(new EventStorySelectionCharaClearInfoDao(this.DaoCallback3));
            return list;
        }
    }

    /// <summary>
    /// LifeCycle: 使用しているBGM
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    /// <summary>
    /// LifeCycle: PanelList
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Create runs while this list is being built, so the panel's builders, and the
            // coroutine it starts, are created here. Create can return null, in which case the
            // list holds a null entry for the panel.
            return new List<IVFPanelBuilder>() {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.Story,
                    FooterBuildHelper.EventDoubtCharaSelectionState
                ),
                EventStorySelectionManyCharaScene.Create()
            };
        }
    }

    //-------------------------------------------------------------------
    public static IVFPanelBuilder Create()
    {
        // Create is static and works only from the static fields. Until DaoCallback2 has supplied
        // the character info list, there is nothing to build.
        if (null == CharaInfoDtoList)
        {
            return null;
        }

        // A fresh list keeps icons from an earlier build from being animated again by PlayIcon.
        CharaIconList = new List<GameObject>();

        VFPanelBuilder builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.Background;

        // 背景の疑問符背景
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateBackgroundBuilder());

        // キャラ進行ボタン
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateEnterButtonBuilder());
              
        // ストーリーと報酬の枠
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateStoryAndRewardBaseBuilder());

        // キャラ画像
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateCharaImageBuilder());

        // ハイライトアイコン
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateCharaHiliteIconBuilder());

        // キャラの説明文1
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateCharaInfoImage1Builder());

        // キャラの説明文2
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateCharaInfoImage2Builder());

        // キャラ名前の帯
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateCharaNameBeltBuilder());

        // 初期演出Prefab
        builder.Children.Add(EventStorySelectionManyCharaScene.CreatePrefabBuilder());

        // キャラアイコンボタン
        List<IVFGameObjectBuilder> charaIconBuilderList = CreateCharaIconBuilderList(CharaInfoDtoList);
        foreach (IVFGameObjectBuilder builderChild in charaIconBuilderList)
        {
            builder.Children.Add(builderChild);
        }

        // The last DTO is not given a character icon (see CreateCharaIconBuilderList). It becomes
        // the back-to-prologue button instead, so the list must hold at least one entry. Example:
        // with 5 entries, indexes 0–3 become icons and index 4 becomes this button.
        builder.Children.Add(EventStorySelectionManyCharaScene.CreateBackToPrologueButtonBuilder(CharaInfoDtoList[CharaInfoDtoList.Count - 1]));

        // Started before the builders have created any objects. The coroutine's first 0.5 s wait
        // gives the prefab and highlight callbacks time to assign Controller, scrollView and
        // HiliteIconTexture before they are used.
        VFSceneManager.SceneController.StartCoroutine(EventStorySelectionManyCharaScene.AnimationCoroutine());

        return builder;
    }

    /// <summary>
    /// Daoのコールバック
    /// </summary>
    /// <param name="dto">Dto</param>
    private void DaoCallback(EventStorySelectionCharaDto dto)
    {
        // Stored both in the static field used by the builders here and in the session, where code
        // outside this class can read it.
        CharaDto = SessionManager.Story.EventCharaSelectDto = dto;
    }

    /// <summary>
    /// Daoのコールバック
    /// </summary>
    /// <param name="dto">Dto</param>
    private void DaoCallback2(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        // Create depends on this assignment: while it is null, Create returns null.
        CharaInfoDtoList = SessionManager.Story.EventCharaInfoList = dtoList;
    }

    /// <summary>
    /// Daoのコールバック
    /// </summary>
    /// <param name="dto">Dto</param>
    private void DaoCallback3(List<int> dtoList)
    {
        // Replaces the empty list the field starts with. Icon builders and the enter button check
        // it with Contains against EventCharaInfoId to tell whether a character's route has been
        // cleared.
        ClearedChoiceNumberList = dtoList;
    }

    /// <summary>
    /// ウィンドウが開いた時のアニメーション
    /// </summary>
    /// <returns>0</returns>
    private static IEnumerator AnimationCoroutine()
    {
        // First step: after 0.5 s, play the icon animation over every captured icon. Second step:
        // after a further 0.5 s, play the target animation on the character image and first
        // description.
        WaitForSeconds seconds = new WaitForSeconds(0.5f);
        yield return seconds;
        // Controller comes from the prefab builder callback in CreatePrefabBuilder, and
        // CharaIconList from each icon's build callback.
        EventStorySelectionManyCharaScene.Controller.PlayIcon(CharaIconList);
        // ハイライトのよりしろは最後に認識させる
        HiliteIconTexture.gameObject.transform.parent = scrollView.gameObject.transform;

        seconds = new WaitForSeconds(0.5f);
        yield return seconds;
        EventStorySelectionManyCharaScene.Controller.PlayTarget(EventStorySelectionManyCharaScene.Target, EventStorySelectionManyCharaScene.Text);
    }

    /// <summary>
    /// プレハブ作成クラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback pulls the animation controller from the prefab root and the first
        // UIScrollView found among its children. AnimationCoroutine and the icon click handlers
        // both depend on these two statics.
        VFPrefabBuilder builder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            Controller = gameObject.GetComponent<EventCharaSelectScrollAnimationController>();
            scrollView = gameObject.GetComponentInChildren<UIScrollView>();
        });

        EventCharaSelectScrollPrefab prefab = new EventCharaSelectScrollPrefab();

        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;

        return builder;
    }

    /// <summary>
    /// 背景のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        // Depth values are numbered from 0 in declaration order. Every builder here takes one of
        // them as NameAndDepth, so reordering the enum changes the value each element receives.
        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.Base;
        builder.Texture = EventStorySelectionManyCharaScene.CharaDto.BackgroundFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        return builder;
    }

    /// <summary>
    /// キャラ進行ボタンのビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        // Captures the enter button so its click handler and the icon click handlers can read and
        // change its alpha.
        VFButtonBuilder builder = new VFButtonBuilder(delegate(GameObject gameObject)
        {
            Button = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89f, -296f, 0);
        builder.Texture = EventStorySelectionManyCharaScene.CharaDto.OkButtonFile;
        builder.SE = ResourceSE.SE_03;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            // Starts invisible. An icon click sets alpha to 1, and the click handler below uses
            // this alpha as its "a character is selected" check.
            texture.alpha = 0f;
        };

        builder.OnClick += delegate()
        {
            // Every branch reads CharaIndex, which is set only when an icon is clicked. The button
            // stays at alpha 0 until a click, and clicks are ignored while it is not shown.
            if (Button.GetComponent<UITexture>().alpha == 0f)
            {
                return;
            }
            // The first matching case wins: a coming-soon entry always shows the popup, even if
            // its id is also in the cleared list.
            if (EventStorySelectionManyCharaScene.CharaInfoDtoList[EventStorySelectionManyCharaScene.CharaIndex].ComingSoonFlag)
            {
                PopupBuildHelper.CreateCommonClosePopup(EventStorySelectionManyCharaScene.CreatePopupLabelBuilderList(EventStorySelectionManyCharaScene.CharaInfoDtoList[EventStorySelectionManyCharaScene.CharaIndex].ComingSoonTitle, EventStorySelectionManyCharaScene.CharaInfoDtoList[EventStorySelectionManyCharaScene.CharaIndex].ComingSoonBody), null, PopUpAtlas.CommonMaskBackground);
            }
            else if (ClearedChoiceNumberList.Contains(CharaInfoDtoList[CharaIndex].EventCharaInfoId))
            {
                //クリア済みなら再読書き二度読みﾖｼｸﾅｲ
                EventStorySelectionReplayAttentionBuildHelper.Create(
                    delegate
                    {
                        // Set again here even though the icon click already stored the same id.
                        // The indicator is turned off for the ContinueStory call and restored to
                        // true afterwards.
                        SessionManager.Story.ChoiceNumber = CharaInfoDtoList[CharaIndex].EventCharaInfoId;
                        SessionManager.Story.IsShowIndicator = false;

                        StoryManager.ContinueStory(null);

                        SessionManager.Story.IsShowIndicator = true;
                    }
                );
            }
            else
            {
                // The message template is filled with the selected entry's ComingSoonTitle.
                // Confirming continues the story with the ChoiceNumber the icon click already
                // recorded.
                IVFMessage message = new VFMessage(string.Format(Message.NotClearCharaSelectedBody.Message, CharaInfoDtoList[CharaIndex].ComingSoonTitle));
                EventStorySelectionCharaAttentionBuildHelper.Create(
                    message,
                    delegate
                    {
                        StoryManager.ContinueStory(null);
                    }
                );
            }
        };

        return builder;
    }

    /// <summary>
    /// ポップアップにのせるコンテンツを作ります。
    /// </summary>
    /// <param name="title">タイトルテキスト</param>
    /// <param name="body">ボディーテキスト</param>
    /// <returns>ビルディングリスト</returns>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string title, string body) 
    {
        // Returns two labels, title then body, for the common close popup. Both use the same
        // 296×172 area at different offsets.
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreatePopupTitleLabel(title));
        list.Add(CreatePopupBodyLabel(body));
        return list;
    }

    /// <summary>
    /// ポップアップのタイトル文字を作ります
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <returns>ビルド担当</returns>
    private static VFLabelBuilder CreatePopupTitleLabel(string title)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0, 68, 0);
        // "[b]" is NGUI markup that renders the title in bold.
        builder.Message = new VFMessage("[b]" + title);
        builder.Height = 172;      
        builder.Width = 296;    
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.MaxLine = 8;
        builder.FontColor = SiteSettings.SiteColorMain;
        return builder;
    }

    /// <summary>
    /// ポップアップのボディ文字を作ります
    /// </summary>
    /// <param name="body">ボディ</param>
    /// <returns>ビルド担当</returns>
    private static VFLabelBuilder CreatePopupBodyLabel(string body)
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(-2, -15, 0);
        builder.Message = new VFMessage(body);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.MaxLine = 8;
        builder.SpacingY = 3;
        builder.FontColor = Color.black;
        return builder;
    }

    /// <summary>
    /// ストーリーと報酬確認のボタンのビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.StoryAndRewardBtn;
        builder.LocalPosition = new VFPosition(52f, 19f, 0);
        builder.Texture = EventStorySelectionManyCharaScene.CharaDto.DetailButtonFile;
        builder.SE = ResourceSE.SE_01;

        builder.OnClick += delegate()
        {
            // Linear search for the entry whose EventCharaInfoId equals the session's
            // ChoiceNumber; the first match opens the detail popup with that entry's
            // StoryAndRewardFile. If no entry matches, the click does nothing.
            for (int i = 0; i < EventStorySelectionManyCharaScene.CharaInfoDtoList.Count; i++)
            {
                if (SessionManager.Story.ChoiceNumber == EventStorySelectionManyCharaScene.CharaInfoDtoList[i].EventCharaInfoId)
                {
                    EventRouteDetailPopupBuildHelper.Create(
                        new DlTexture(EventStorySelectionManyCharaScene.CharaInfoDtoList[i].StoryAndRewardFile.FileName)
                        );
                    break;
                }
            }
        };

        return builder;
    }

    /// <summary>
    /// ストーリーと報酬確認のボタンの背景のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateStoryAndRewardBaseBuilder()
    {
        // The captured frame is what icon clicks make visible. The story-and-reward button is
        // added as its child so it shows and hides with the frame.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StoryAndRewardButton = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.StoryAndRewardBase;
        builder.LocalPosition = new VFPosition(133f, -235f, 0);
        builder.Texture = EventStorySelectionManyCharaScene.CharaDto.DetailButtonBackgroundFile;

        // 見えなくしてから表示
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        builder.Children.Add(CreateStoryAndRewardButtonBuilder());

        return builder;
    }

    /// <summary>
    /// キャラ画像のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Target = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.CharaImage;
        // The white texture is only a placeholder. Each icon click replaces mainTexture with the
        // character's standing pose and sets alpha to 1.
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        // Placed offscreen and at alpha 0. Its visible position comes from the controller's
        // PlayTarget, which AnimationCoroutine and every icon click call with this object.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 326;
        builder.Height = 380;

        // 見えなくしてから表示
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    /// <summary>
    /// キャラの説明文1のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage1Builder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Text = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.CharaDoubtText;
        // Same placeholder pattern as the character image: replaced by CharaInfoFile1 on an icon
        // click and passed to PlayTarget together with Target.
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(-90f, -166f, 0);
        builder.Width = 308;
        builder.Height = 126;

        // 見えなくしてから表示
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    /// <summary>
    /// キャラの説明文の帯のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCharaNameBeltBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            CharaNameBelt = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.CharaDoubtTextBelt;
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(0f, -125f, 0);
        builder.Width = 480;
        builder.Height = 170;
        // Like the other overlays built without a box collider, the belt is purely visual.
        builder.HasBoxCollider = false;

        // 見えなくしてから表示
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    /// <summary>
    /// キャラの説明文2のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCharaInfoImage2Builder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            Text2 = gameObject;
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.CharaDoubtText2;
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.LocalPosition = new VFPosition(70f, -16f, 0);
        builder.Width = 313;
        builder.Height = 70;
        // 見えなくしてから表示
        builder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    /// <summary>
    /// ハイライトアイコンのビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.HiliteIcon;
        // Parked at y = 1000 with full alpha. It only lands over an icon once a click copies that
        // icon slot's position into it.
        builder.Texture = CharaDto.SelectedFrameFile;
        builder.LocalPosition = new VFPosition(0, 1000, 0);
        builder.HasBoxCollider = false;

        builder.AddSetting += delegate(GameObject gameObject)
        {
            HiliteIconTexture = gameObject.GetComponent<UITexture>();
            HiliteIconTexture.alpha = 1f;
        };

        return builder;
    }

    /// <summary>
    /// キャラアイコンのビルダークラスリストを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilderのリスト</returns>
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<EventStorySelectionCharaInfoDto> dtoList)
    {
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // Builds icons only for indexes 0 to Count−2, keeping the last entry for the prologue
        // button. Example: Count 3 gives count 2 and icons for 0 and 1. With a single entry, count
        // is 0 and no icons are built.
        int count = dtoList.Count - 1;
        for (int i = 0; i < count; i++)
        {
            builderList.Add(CreateCharaIconBuilder(dtoList[i], count, i));
        }

        return builderList;
    }

    /// <summary>
    /// Each icon's click handler closes over its own dto and charaIndex. The build callback fills
    /// in iconGameObject, which the handler later uses to place the highlight frame.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaIconBuilder(EventStorySelectionCharaInfoDto dto, int charaNum, int charaIndex)
    {
        GameObject iconGameObject = null;
        VFButtonBuilder builder = new VFButtonBuilder(delegate(GameObject gameObject)
        {
            iconGameObject = gameObject;
            CharaIconList.Add(gameObject);
        });

        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.CharaIcon;
        builder.Texture = dto.CharaIconFile;
        // Every icon gets the same starting position; the icon animation started by
        // AnimationCoroutine moves them from there.
        builder.Position = new VFPosition(-370f, 0f, 0);
        builder.SE = ResourceSE.SE_01;

        // Both overlays can be added to one icon if an entry is flagged coming soon and also
        // cleared.
        if (dto.ComingSoonFlag)
        {
            builder.Children.Add(CreateComingSoonPlateBuilder());
        }

        if (ClearedChoiceNumberList.Contains(dto.EventCharaInfoId))
        {
            builder.Children.Add(CreateClearedIconBuilder());
        }

        builder.OnClick += delegate()
        {
            // Fills and reveals the character image, both description images and the name belt
            // from this dto, then plays the target animation on the image and first description.
            UITexture texture = Target.GetComponent<UITexture>();
            texture.mainTexture = dto.CharaStandingPoseFile.GetTexture();
            texture.alpha = 1f;

            UITexture text1Texture = Text.GetComponent<UITexture>();
            text1Texture.mainTexture = dto.CharaInfoFile1.GetTexture();
            text1Texture.alpha = 1f;

            UITexture text2Texture = Text2.GetComponent<UITexture>();
            text2Texture.mainTexture = dto.CharaInfoFile2.GetTexture();
            text2Texture.alpha = 1f;

            UITexture charaNameTexture = CharaNameBelt.GetComponent<UITexture>();
            charaNameTexture.mainTexture = dto.CharaInfoFile3.GetTexture();
            charaNameTexture.alpha = 1f;

            Controller.PlayTarget(Target, Text);

            // Making the enter button visible here is what lets its click handler pass its alpha
            // check.
            UITexture buttonTexture = Button.GetComponent<UITexture>();
            buttonTexture.alpha = 1f;
            Controller.Play(Button);

            UITexture storyAndRewardBaseTexture = StoryAndRewardButton.GetComponent<UITexture>();
            storyAndRewardBaseTexture.alpha = 1f;

            // Copies the local position of the icon's parent, not the icon itself, so the frame
            // follows the slot holding the icon. AnimationCoroutine has already reparented the
            // highlight under the scroll view.
            HiliteIconTexture.transform.localPosition = iconGameObject.transform.parent.localPosition;

            // CharaIndex is the icon's position in CharaInfoDtoList, which the enter button uses
            // to index the list. ChoiceNumber is the entry's id, which the story-and-reward button
            // searches for.
            CharaIndex = charaIndex;
            SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
        };

        return builder;
    }

    /// <summary>
    /// クリア中のビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateClearedIconBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.ClearedIcon;
        // Placed at the icon's origin as a child overlay marking a cleared route.
        builder.Texture = CharaDto.ClearedIconFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;

        return builder;
    }

    /// <summary>
    /// プロローグに戻るボタンのビルダークラスを送ります
    /// </summary>
    /// <returns>IVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(EventStorySelectionCharaInfoDto dto)
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = EventStorySelectionManyCharaScene.Depth.BackToPrologueButton;
        // Uses the last DTO's icon file as its texture. That DTO's id also becomes the
        // ChoiceNumber when the player confirms.
        builder.Texture = dto.CharaIconFile;
        builder.Position = new VFPosition(194f, 324f, 0);
        builder.SE = ResourceSE.SE_01;

        builder.OnClick += delegate()
        {
            // Shows an attention dialog with an empty message. ChoiceNumber is changed and the
            // story continues only if the confirm callback runs, so dismissing the dialog leaves
            // the current selection as it was.
            EventStorySelectionAttentionBuildHelper.Create(
                new VFMessage(string.Empty),
                delegate()
                {
                    SessionManager.Story.ChoiceNumber = dto.EventCharaInfoId;
                    StoryManager.ContinueStory(null);
                }
            );
        };

        return builder;
    }

    /// <summary>
    /// ComingSoonプレートを作ります
    /// </summary>
    /// <returns>プレート作成クラス</returns>
    private static IVFGameObjectBuilder CreateComingSoonPlateBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.ComingSoonIcon;
        // Drawn over the icon for entries flagged ComingSoonFlag. Clicking such an icon still
        // selects it, and the enter button then shows the coming-soon popup.
        builder.Texture = CharaDto.ComingSoonIconFile;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;

        return builder;
    }
}

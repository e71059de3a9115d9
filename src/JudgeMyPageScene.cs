/*
 * Builds the judge my page screen and runs its entry sequence. DaoList registers a JudgeMyPageDao
 * whose callback stores the fetched JudgeMypageDto in Dto, and Init and the panel builders then
 * read that Dto, so the callback has to run before them. Init either plays an opening animation,
 * whose end triggers DisplayEntryLp, or calls DisplayEntryLp at once. DisplayEntryLp may open a
 * web page first and then hands off to ShowPopupInOrder, which shows the queued popups one at a
 * time through their close callbacks. The background panel holds the buttons that go to the normal
 * my page, start the story, or open the vote, forecast and menu screens.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeMyPageScene : AbstractVFScene
{
    /// <summary>
    /// Layer names for this scene's objects. The members take the implicit values 0 to 11 in
    /// declaration order and are passed as NameAndDepth, so reordering them changes those values.
    /// </summary>
    public  enum Depth
    {
        Background,
        NormalMypageButton,
          StartButton,
          VoteButton,
          ForecastButton,
          Badge,
          FeverOff,
          FeverOn,
          MenuButton,
          VoteLimitLabel,
          ForecastLimitLabel,
          Effect
    }


    /// <summary>
    /// Only the JudgeMyPageDao callback in DaoList assigns this field. Init, DisplayEntryLp,
    /// ShowPopupInOrder and several builders dereference it without a null check.
    /// </summary>
    private JudgeMypageDto Dto;
    /// <summary>
    /// Position of the next entry in Dto.MyPagePopupList to show. It starts at 0 and only ever
    /// increases, which is how progress carries across the chained ShowPopupInOrder calls.
    /// </summary>
    private int PopupIndex;

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // The banner DAOs for the Android my page banner come first, and the judge DAO is
            // appended to the same list.
            IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(AddDaoList, new []{BannerType.MypageAndroid});
            // This callback is the only place that fills Dto.
            daoList.Add(new JudgeMyPageDao(myPageDto =>
            {
                this.Dto = myPageDto;
            }));
            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                    BannerBuildHelper.CreateBannerPanel(new []{BannerType.MypageAndroid}),
                    CreateBackgroundPanel(),
            };
        }
    }

    public override void Init()
    {
        //ストーリー解放通知用
        SessionManager.Story.LoveMeterStartAngle = 0;
        SessionManager.Story.IsFromBetweenStory = false;
        SessionManager.Shop.IsEventMotedoTabSelect = false;
        // Marks the judge scene as displayed; the normal my page button clears this flag again
        // before leaving.
        SessionManager.Judge.IsJudgeSceneDisplay = true;

        // On the effect path DisplayEntryLp is not called here but from the animation-end handler
        // in CreateEffectPrefab, so the entry page and popups wait until the effect finishes.
        if (Dto.IsEffectDisplay)
        {
            //被害者の会開幕のエフェクト表示
            CreateAnimationPanel().Create();
            // Stores the current Unix time, as a string, at the moment the effect is created.
            JudgeMypagePrefs.LogoEffectDisplayDate = TimeUtil.GetUnixTime().ToString();
        }
        else
        {
            //２回目以降は即LPの判定へ
            DisplayEntryLp();
        }
    }

    /// <summary>
    /// Decides whether to show the post-entry web page before the popup queue. If EntryExecuteFlag
    /// is set and the current JudgeId is not the one saved in JudgeMypagePrefs, the page opens
    /// first. Its close callback saves the id and then starts the queue, so the page appears once
    /// per judge id. If the flag is set and the id is already saved, the queue starts at once. If
    /// the flag is clear, the id is saved without showing the page and the queue starts. A null or
    /// empty popup list shows nothing.
    /// </summary>
    private void DisplayEntryLp()
    {
        if (SessionManager.Judge.EntryExecuteFlag)
        {
            //まだ審査中LPを表示していない場合
            if (SessionManager.Judge.JudgeId != JudgeMypagePrefs.ShowedInitialPopupJudgeId)
            {
                // The URL is the banner-to-web CGI URL with a tf parameter appended that carries
                // the encrypted key string.
                WebViewPopupBuildHelper.Create(WebCgi.FlickBannerToWeb.Url + "&tf=" +
                                               VFEncryptType.Cryption.Encrypt("judge_mypage_after_entry_lp"), () =>
                                               {
                                                   //審査中のポップアップを表示した審査IDを保存
                                                   JudgeMypagePrefs.ShowedInitialPopupJudgeId = SessionManager.Judge.JudgeId;
                                                   
                                                   //順番にポップアップを表示する（審査中LPのクローズ通知）
                                                   if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
                                                   {
                                                       ShowPopupInOrder();
                                                   }
                                               });
            }
            else
            {
                //順番にポップアップを表示する
                if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
                {
                    ShowPopupInOrder();
                }
            }
        }
        else
        {
            //まだ新しい審査判定中中の場合は審査中LPを表示していない場合
            if (SessionManager.Judge.JudgeId != JudgeMypagePrefs.ShowedInitialPopupJudgeId)
            {
                //審査中のポップアップを表示した審査IDを保存
                JudgeMypagePrefs.ShowedInitialPopupJudgeId = SessionManager.Judge.JudgeId;

            }

            //順番にポップアップを表示する
            if (Dto.MyPagePopupList != null && Dto.MyPagePopupList.Count != 0)
            {
                ShowPopupInOrder();
            }
        }
    }

    /// <summary>
    /// Shows one popup per call and passes itself as that popup's close action, so the next entry
    /// appears only when the current one closes. Null entries are skipped by recursing, and the
    /// chain stops once PopupIndex reaches the list's count. Example with [A, null, B]: the first
    /// call shows A and sets the index to 1. Closing A reaches the null, moves to 2, recurses and
    /// shows B, leaving the index at 3. Closing B finds 3 + 1 &gt; 3 and returns.
    /// </summary>
    private void ShowPopupInOrder()
    {
        //リストの要素数を奥アクセスエラー
        if (Dto.MyPagePopupList.Count < PopupIndex + 1)
        {
            return;
        }

        if (Dto.MyPagePopupList[PopupIndex] == null)
        {
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }
        
        Dto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
        PopupIndex++;
    }

    /// <summary>
    /// Puts the opening effect on the animation panel layer. Only Init builds this, and only when
    /// Dto.IsEffectDisplay is true.
    /// </summary>
    private IVFPanelBuilder CreateAnimationPanel()
    {
        return new VFPanelBuilder
               {
                   NameAndDepth = PanelDepth.AnimationPanel,
                   Children =
                   {
                       CreateEffectPrefab(),
                   },
               };
    }

    private IVFGameObjectBuilder CreateEffectPrefab()
    {
        // Captured by both the animation-end handler and IsDestroy, so IsDestroy returns true only
        // after the animation has ended.
        bool isDestroy = false;

        return new VFPrefabBuilder
               {
                   NameAndDepth = Depth.Effect,
                   Prefab = new JudgeMypageOpneningEffectPrefab(),
                   AddSetting = delegate(UnityEngine.GameObject gameObject)
                   {
                       var controller = gameObject.GetComponentInChildren<VFAnimationController>();
                       // DisplayEntryLp runs before the flag is set, so the entry page and popup
                       // queue start as soon as the effect finishes.
                       controller.OnAnimationEnd += delegate
                       {
                           DisplayEntryLp();
                           isDestroy = true;
                       };
                   },
                   IsDestroy = () => isDestroy,
               };
    }

    /// <summary>
    /// Every button builder is called while PanelList is being built, so Dto must already be set
    /// for the menu, vote and forecast builders.
    /// </summary>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
               {
                   NameAndDepth = PanelDepth.Background,
                   Children =
                   {
                       CreateBackgroundBuilder(),
                           CreateStartButtonBuilder(),
                           CreateNormalMypageButtonBuilder(),
                           CreateMenuButtonBuilder(),
                           CreateVoteButtonBuilder(),
                           CreateForecastButtonBuilder(),
                   },
               };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Background,
                   Texture = JudgeMypageTexture.Background,
                   LocalPosition = new VFPosition(VFPositionType.Center),
               };
    }

    private IVFGameObjectBuilder CreateNormalMypageButtonBuilder()
    {
        return new VFButtonBuilder
               {
                   NameAndDepth = Depth.NormalMypageButton,
                   Sprite = EventMypageAtlas.NormalMypage,
                   LocalPosition = new VFPosition(-242f, -354f),
                   SE = ResourceSE.SE_01,
                   AddSetting = delegate(UnityEngine.GameObject gameObject)
                   {
                       UISpriteAnimationEx animation = gameObject.AddComponent<UISpriteAnimationEx>();
                       UIWidget            widget    = gameObject.GetComponent<UIWidget>();
                       // The pivot moves to the bottom left corner, so the local position (-242,
                       // -354) places that corner of the sprite.
                       widget.pivot = UIWidget.Pivot.BottomLeft;
                       // The animation finds its frames by this name prefix and plays them once,
                       // because loop is off.
                       animation.namePrefix = "button_event_mypage_link_normal_";
                       animation.loop = false;
                       animation._frames = new[]
                                           {
                                               18,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2
                                           };
                   },
                   OnClick = delegate
                   {
                       // Clears the flag that Init set, then resets the story SNS and evidence bar
                       // prefs before moving to the normal my page.
                       SessionManager.Judge.IsJudgeSceneDisplay = false;
                
                       StorySnsPrefs.ResetPrefs();
                       EvidenceBarPrefs.ResetPrefs();
                       SceneMoveUtil.MyPageSceneMoveFromJudge();
                   }
               };
    }
    private IVFGameObjectBuilder CreateMenuButtonBuilder()
    {
        return new VFButtonBuilder
               {
                   NameAndDepth = Depth.MenuButton,
                   Texture = JudgeMypageTexture.MenuButton,
                   Position = new VFPosition(-197f, -151f),
                   SE = ResourceSE.SE_01,
                   OnClick = () => JudgeMypageMenuPopupBuildHelper.Create(this.Dto.IsMatchingOpen)
               };
    }

    private IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        return new VFButtonBuilder
               {
                   NameAndDepth = Depth.StartButton,
                   Texture = JudgeMypageTexture.ApproachStoryStart,
                   Position = new VFPosition(62f, -278f),
                   SE = ResourceSE.SE_01,
                   AddSetting = ButtonUtility.PressedScaleUpEffect,
                   OnClick = delegate
                   {
                       // SeasonId is assigned before StartStory is called, so it already holds the
                       // judge season when the story starts.
                       SessionManager.Story.SeasonId = SeasonId.Judge;
                       
                       StoryManager.StartStory();
                   }
               };
    }

    /// <summary>
    /// The badge texture and the deadline badge are used only when both VoteLimitDate and
    /// VoteLimitTime are non-null. If either one is null, the button gets the plain texture and no
    /// badge.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.VoteButton;
        if (Dto.VoteLimitDate != null && Dto.VoteLimitTime != null)
        {
            builder.Texture = JudgeMypageTexture.VoteButtonBadge;
            builder.Children.Add(CreateVoteLimitBadgeBuilder());
        }
        else
        {
            builder.Texture = JudgeMypageTexture.VoteButton;
        }
        builder.Position = new VFPosition(-51f, -154f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting = ButtonUtility.PressedScaleUpEffect;
        // The happy hour icon follows SessionManager.Judge.IsHappyHour, read once when the button
        // is built.
        if (SessionManager.Judge.IsHappyHour)
        {
            builder.Children.Add(CreateFeverIconBadgeOffBuilder());
        }
        builder.OnClick = delegate { Scene.JudgeVote.Move(); };
        return builder;
    }

    /// <summary>
    /// The deadline badge has no box collider of its own and holds the date label above the time
    /// label.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteLimitBadgeBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Badge,
                   Position = new VFPosition(-120f, -150f),
                   Texture = JudgeMypageTexture.LimitDateBadge,
                   HasBoxCollider = false,
                   Children =
                   {
                       CreateVoteLimitDateLabelBuilder(),
                           CreateVoteLimitTimeLabelBuilder()
                   },
               };
    }

    /// <summary>
    /// Both vote deadline labels use Depth.VoteLimitLabel, one line, a 70 by 20 box and a 10 degree
    /// tilt about z. The date sits at (-4, 9) in size 20, and the time at (0, -12) in size 12.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteLimitDateLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.VoteLimitLabel,
                   LocalPosition = new VFPosition(-4f, 9f),
                   MaxLine = 1,
                   FontSize = 20,
                   LocalEulerAngles = new UnityEngine.Vector3(0f, 0f, 10f),
                   Height = 20,
                   Width = 70,
                   Message = this.Dto.VoteLimitDate,
               };
    }
    private IVFGameObjectBuilder CreateVoteLimitTimeLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.VoteLimitLabel,
                   LocalPosition = new VFPosition(0f, -12f),
                   MaxLine = 1,
                   FontSize = 12,
                   LocalEulerAngles = new UnityEngine.Vector3(0f, 0f, 10f),
                   Height = 20,
                   Width = 70,
                   Message = this.Dto.VoteLimitTime,
               };
    }

    /// <summary>
    /// Static because it uses no scene state. The off image is the base, and the on image is added
    /// as its child.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.FeverOff,
                   LocalPosition = new VFPosition(20f, 44f),
                   Texture = JudgeMypageTexture.HappyHour1,
                   HasBoxCollider = false,
                   Children =
                   {
                       CreateFeverIconBadgeOnBuilder(),
                   },
               };
    }

    private static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.FeverOn,
                   Texture = JudgeMypageTexture.HappyHour2,
                   HasBoxCollider = false,
                   AddSetting = delegate(UnityEngine.GameObject gameObject)
                   {
                       // Alpha ping-pongs between 1 and 0 over 0.8 seconds per leg, so the on
                       // image fades in and out over the off image below it and the icon appears
                       // to flash.
                       TweenAlpha alpha = gameObject.AddComponent<TweenAlpha>();
                       alpha.duration = 0.8f;
                       alpha.from = 1;
                       alpha.to = 0;
                       alpha.style = UITweener.Style.PingPong;
                   }
               };
    }

    /// <summary>
    /// Follows the same texture and badge rule as the vote button, keyed on ForecastLimitDate and
    /// ForecastLimitTime. Unlike the vote button, it never gets a happy hour icon.
    /// </summary>
    private IVFGameObjectBuilder CreateForecastButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ForecastButton;
        if (Dto.ForecastLimitDate != null && Dto.ForecastLimitTime != null)
        {
            builder.Texture = JudgeMypageTexture.ForecastButtonBadge;
            builder.Children.Add(CreateForecastLimitBadgeBuilder());
        }
        else
        {
            builder.Texture = JudgeMypageTexture.ForecastButton;
        }
        builder.LocalPosition = new VFPosition(143f, -154f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting = ButtonUtility.PressedScaleUpEffect;
        builder.OnClick = delegate { Scene.JudgeForecast.Move(); };
        return builder;
    }

    /// <summary>
    /// Same layout as the vote badge but at x 74, under the forecast button; its labels use
    /// Depth.ForecastLimitLabel.
    /// </summary>
    private IVFGameObjectBuilder CreateForecastLimitBadgeBuilder()
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.Badge,
                   Position = new VFPosition(74f, -150f),
                   Texture = JudgeMypageTexture.LimitDateBadge,
                   HasBoxCollider = false,
                   Children =
                   {
                       CreateForecastLimitDateLabelBuilder(),
                           CreateForecastLimitTimeLabelBuilder()
                   },
               };
    }

    private IVFGameObjectBuilder CreateForecastLimitDateLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.ForecastLimitLabel,
                   LocalPosition = new VFPosition(-4f, 9f),
                   MaxLine = 1,
                   FontSize = 20,
                   LocalEulerAngles = new UnityEngine.Vector3(0f, 0f, 10f),
                   Height = 20,
                   Width = 70,
                   Message = this.Dto.ForecastLimitDate,
               };
    }
    private IVFGameObjectBuilder CreateForecastLimitTimeLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.ForecastLimitLabel,
                   LocalPosition = new VFPosition(0f, -12f),
                   MaxLine = 1,
                   FontSize = 12,
                   LocalEulerAngles = new UnityEngine.Vector3(0f, 0f, 10f),
                   Height = 20,
                   Width = 70,
                   Message = this.Dto.ForecastLimitTime,
               };
    }
}

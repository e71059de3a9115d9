using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.DebugWindow;
using UnityEngine;
using System.Linq;

/// <summary>
/// Friend chat list. Rows are laid out from the top of the scroll view downward, one TalkHeight
/// apart. Scrolling is switched on only when the rows overflow the view.
/// </summary>
public class DoubtTwoStoryChatTalkListScene : AbstractVFScene
{
    /// <summary>
    /// Row height in pixels, which is also the step between rows. For 10 talks the list is 76 * 10
    /// = 760 high.
    /// </summary>
    private const int TalkHeight = 76;

    /// <summary>
    /// Set by DestorySplash after 1.5 seconds. The splash panel's IsDestroy reads it.
    /// </summary>
    private bool IsSplashDestroy;

    /// <summary>
    /// Set when a row is tapped, so that Destroy keeps TalkList.
    /// </summary>
    private bool IsKeepTalkList;

    /// <summary>
    /// These layout properties read TalkList without a null check, so the Dao callback must have
    /// stored the list before they are used.
    /// </summary>
    private int TalkListHeight
    {
        get { return TalkHeight * SessionManager.DoubtTwoStoryChatTalk.TalkList.Count; }
    }

    /// <summary>
    /// Top edge of the scroll view in its own coordinates, where the first row starts. A 700-high
    /// view gives 350.
    /// </summary>
    private float PositionY
    {
        get { return ScrollViewHeight / 2f; }
    }

    private int ScrollViewHeight
    {
        // Space left between header and footer. For example, a display of 1136 with a header of
        // 153 and a footer of 190 leaves 793.
        get { return (int)(ScreenUtil.DisplayHeight - (FooterHeight + HeaderHeight)); }
    }

    private bool IsSearch
    {
        get { return SessionManager.DoubtTwoStoryChatTalk.IsSearch; }
    }

    private int FooterHeight
    {
        get
        {
            // The footer panel is not added in search mode, so only the fixed 90 is reserved.
            if(IsSearch) { return 90; }
            return (int)(ScreenUtil.FooterHeight + 90);
        }
    }

    private int HeaderHeight
    {
        get { return (int)(ScreenUtil.HeaderHeight + 53); }
    }

    private bool IsScrollViewEnable
    {
        // True only when the rows are taller than the view. 9 rows (684) in a 700-high view do not
        // scroll.
        get { return TalkListHeight > ScrollViewHeight; }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM02;
        }
    }

    protected override IVFDao Dao
    {
        get
        {
            // The callback stores the loaded list in the session, and every later read of TalkList
            // depends on it.
            return new DoubtTwoStoryChatTalkListDao(ResourceSqlite.GroupStoryChat, delegate(IList<DoubtTwoStoryChatTalkDto> talkList)
            {
                SessionManager.DoubtTwoStoryChatTalk.TalkList = talkList;
            });
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelBuilderList = new List<IVFPanelBuilder>();

            panelBuilderList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());

            // Splashの追加
            if (!SessionManager.DoubtTwoStoryChatTalk.IsInit)
            {
                // The splash appears only while IsInit is false. This class never sets IsInit.
                panelBuilderList.Add(CreateSplashPanelBuilder());
            }

            // The header shows the number of talks, inserted into the message format.
            IVFMessage storyChatMessage = new VFMessage(string.Format(Message.StoryChatTalkCount.Message, SessionManager.DoubtTwoStoryChatTalk.TalkList.Count));
            
            panelBuilderList.Add(StoryChatHeaderBuildHelper.CreateHeaderPanel(storyChatMessage));
            
            panelBuilderList.Add(CreatePanelBuilder());

            panelBuilderList.Add(CreateScrollViewBuilder());
            
            panelBuilderList.Add(DoubtTwoStoryChatCloseBuildHelper.CreatePanelBuilder());
            
            // 推理パートの時は消す
            if (!SessionManager.DoubtTwoStoryChatTalk.IsSearch)
            {
                panelBuilderList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
            }

            return panelBuilderList;
        }
    }
    
    public override void Init()
    {
        // シーンに戻ったらバッジの表示を消す
        foreach(var talk in SessionManager.DoubtTwoStoryChatTalk.TalkList)
        {
            // 推理パートかつ、チャットが終わっていなければバッジ表示を消さない
            if(SessionManager.DoubtTwoStoryChatTalk.IsSearch && !DoubtTwoStoryChatPrefs.IsFinish(talk.TalkId)) { continue; }

            talk.UnReadNumber = 0;
            talk.HasUnreadPost = false;
        }
        
        //　ラブメーター用の座標初期化
        SessionManager.Story.LoveMeterStartAngle = 0;
        
        // 編集長チュートリアルTD00再プレイ時に編集者チュートリアルに突入しないように証拠バーと、チャットの既読情報をクリア
        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
        {
            EvidenceBarPrefs.ResetPrefs();
            DoubtTwoStoryChatPrefs.ResetPrefs();
        }
    }
    
    public override void Destroy()
    {
        if(!IsKeepTalkList)
        {
            // Cleared on leaving unless a row was tapped, so the Dao has to store a list again
            // before the next use.
            SessionManager.DoubtTwoStoryChatTalk.TalkList = null;
        }
    }

    private IVFPanelBuilder CreatePanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackgroundBuilder(), },
        };
    }

    private IVFPanelBuilder CreateScrollViewBuilder()
    {
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Height = ScrollViewHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        // Shifts the view's centre by half the footer minus half the header, so it sits between
        // them. A header of 153 and a footer of 190 move it up by 18.5.
        builder.Position = new VFPosition(0, -HeaderHeight / 2f + FooterHeight / 2f, 0);

        builder.Children.AddRange(CreateTalkBuilderList());

        builder.AddSetting += delegate(GameObject gameObject)
        {
            UIScrollView scrollView = gameObject.GetComponent<UIScrollView>();
            // Dragging is turned off when all rows fit, so a short list stays in place.
            scrollView.enabled = IsScrollViewEnable;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.Background,
            Sprite = StoryChatAtlas.BackgroundTalkList,
            Width = VFSettingManager.Config.BaseWidth,
            Height = VFSettingManager.Config.BaseHeight,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private IList<IVFGameObjectBuilder> CreateTalkBuilderList()
    {
        var talkBuilderList = new List<IVFGameObjectBuilder>();
        // The order of TalkList decides the row order: the first talk is the top row.
        var talkList = SessionManager.DoubtTwoStoryChatTalk.TalkList;

        int index = 0;
        foreach(var talk in talkList)
        {
            talkBuilderList.Add(CreateFriendBackBuilder(talk, index));
            index++;
        }

        return talkBuilderList;
    }

    private IVFGameObjectBuilder CreateFriendBackBuilder(DoubtTwoStoryChatTalkDto talk, int indexNum)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = StoryChatDepth.FriendBack;
        builder.Sprite = StoryChatAtlas.List;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = TalkHeight;
        builder.Children.Add(CreateFriendNameBuilder(talk.FriendName, indexNum));
        builder.Children.Add(CreateFriendIconBuilder(talk.FriendIcon, indexNum));

        // 注：ポジションは上から自然数で降っていく
        builder.LocalPosition = new VFPosition(0, PositionY - 38 - indexNum * TalkHeight, 0);

        // 未読通知
        if(talk.UnReadNumber > 0 && !DoubtTwoStoryChatPrefs.IsFinish(talk.TalkId))
        {
            builder.Children.Add(CreateUnreadBadgeBuilder(talk.UnReadNumber));
        }

        builder.OnClick = delegate()
        {
            SessionManager.DoubtTwoStoryChatPost.Talk = talk;
            // Set before moving so that this scene's Destroy leaves TalkList in place.
            IsKeepTalkList = true;
            Scene.DoubtTwoStoryChatDetail.Move();
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateFriendNameBuilder(string friendName, int indexNum)
    {
        IVFMessage message = new VFMessage(friendName);

        return new VFLabelBuilder()
        {
            NameAndDepth = StoryChatDepth.FriendNameLabel,
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Height = TalkHeight,
            Width = 280,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Left,
            LocalPosition = new VFPosition(-10f , 0, 0),
        };
    }

    private IVFGameObjectBuilder CreateFriendIconBuilder(IVFTexture friendIcon, int indexNum)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.FriendIcon,
            Texture = friendIcon,
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-199f, 0, 0),
        };
    }

    private IVFGameObjectBuilder CreateUnreadBadgeBuilder(int unreadNum)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.UnreadMark,
            LocalPosition = new VFPosition(194.5f, 0, 0),
            Sprite = StoryChatAtlas.UnreadBadge,
            Children = { CreateUnreadLabelBuilder(unreadNum) },
        };
    }

    /// <summary>
    /// ShrinkContent scales multi-digit counts down to fit the 20 by 20 badge.
    /// </summary>
    private IVFGameObjectBuilder CreateUnreadLabelBuilder(int unreadNum)
    {
        IVFMessage message = new VFMessage(unreadNum.ToString());

        return new VFLabelBuilder()
        {
            NameAndDepth = StoryChatDepth.UnreadLabel,
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = Color.white,
            Overflow = UILabel.Overflow.ShrinkContent,
            Width = 20,
            Height = 20,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    private IVFPanelBuilder CreateSplashPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Splash;
        builder.Children.Add(CreateSplashBuilder());

        // Polled as the destroy condition. The splash stays until the coroutine sets the flag.
        builder.IsDestroy += () => IsSplashDestroy;

        // The timer starts when this builder is made, that is, whenever PanelList is read while
        // IsInit is false.
        VFSceneManager.SceneController.StartCoroutine(DestorySplash());

        return builder;
    }

    private IVFGameObjectBuilder CreateSplashBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = StoryChatDepth.Splash,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Texture = StoryChatTexture.Splash,
        };
    }

    private IEnumerator DestorySplash()
    {
        yield return new WaitForSeconds(1.5f);
        // The close control is flagged for display only after the splash time has passed.
        DoubtTwoStoryChatCloseBuildHelper.DisplayFlag = true;
        IsSplashDestroy = true;
    }

    private VFFieldBuildHelper CreateFieldBuildHelper()
    {
        //　キー: 項目名、値: フィールドの値を返す関数のディクショナリ
        IDictionary<string, Func<object>> ValueDic = new Dictionary<string, Func<object>>();
        ValueDic["未読件数"] = (() => SessionManager.DoubtTwoStoryChatTalk.UnreadNumber);
        ValueDic["調査パートフラグ"] = (() => SessionManager.DoubtTwoStoryChatTalk.IsSearch);
        ValueDic["オブジェクトの初期座標"] = (() => PositionY);
        return new VFFieldBuildHelper(ValueDic);
    }
}


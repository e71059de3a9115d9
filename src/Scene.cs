/*
 * Routes screen transitions by string name. Move first handles a few names specially, then looks
 * the name up in a table built once on first use. The table maps each registered Scene.Name string
 * to a lambda that reads one of the static scene properties, and Move calls Move on the scene that
 * lambda returns. Every property getter builds a new scene object on each read, so no scene
 * instance is cached or shared between transitions. A few getters also reset paging values in
 * SessionManager before returning, and several names resolve to a scene whose property has a
 * different name.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// シーン遷移使用できるクラスです
/// </summary>
public static class Scene
{
    // 新しいシーンを作った場合は遷移定義とシーンと紐付け
    private static IDictionary<string, Func<IVFScene>> _SceneDic = null; 

    /// <summary>
    /// シーン遷移
    /// </summary>
    /// <param name="sceneName">Sceneの名前</param>
    public static void Move(string sceneName)
    {
        // Name checks use string equality, which is ordinal and case-sensitive, so a caller must
        // pass the exact enum member name, such as Name.MyPage.ToString(). This first check does
        // not return: it sets a session flag and falls through to the table. There
        // EventStorySelectionChoice builds the same StorySelectionChoice scene as the non-event
        // name, so the flag is the only thing that tells the two apart.
        if(sceneName == Name.EventStorySelectionChoice.ToString())
        {
            // The flag is set before the scene is built, so the scene's constructor and Move
            // already see it as true; nothing in this class sets it back to false.
            SessionManager.Story.IsDisplayEventSelectionChoice = true;
        }

        // StartStory and SelectStory have no table entry. They hand control to StoryManager and
        // return at once, so no IVFScene is created here and the unknown-name log below is never
        // reached for them.
        if (sceneName == Name.StartStory.ToString())
        {
            StoryManager.StartStory();
            return;
        }

        if(sceneName == Name.SelectStory.ToString())
        {
            // The story to open is read from the session, so SessionManager.Story.StoryId must
            // already hold the wanted id when Move is called with SelectStory.
            StoryManager.SelectStoryStart(SessionManager.Story.StoryId);
            return;
        }

        // Reading SceneDic here builds the table on the first call that gets this far. A null
        // sceneName passes the three string checks above but makes ContainsKey throw
        // ArgumentNullException.
        if (!SceneDic.ContainsKey(sceneName))
        {
            // An unknown name is only logged: Move returns without changing scene and without
            // throwing, so a misspelled name shows up only as this log line.
            Debug.Log("シーン定義がありません : " + sceneName);
            return;
        }

        // 定義されているシーンに遷移
        SceneDic[sceneName]().Move();
    }

    /// <summary>
    /// ロゴ
    /// </summary>
    public static IVFScene Logo
    {
        // Like every scene property in this class, the getter constructs a new scene on each read,
        // so two reads give two separate objects.
        get
        {
            return new LogoScene();
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public static IVFScene Init
    {
        get
        {
            return new InitScene();
        }
    }

    public static IVFScene Start
    {
        get
        {
            return new StartScene();
        }
    }

    public static IVFScene InitDownload
    {
        get
        {
            return new InitDownloadScene();
        }
    }

    public static IVFScene EpisodeDownload
    {
        get
        {
            return new EpisodeDownloadScene();
        }
    }

    public static IVFScene EventMotedoMission
    {
        get
        {
            return new EventMotedoMissionScene();
        }
    }

    public static IVFScene SelectDoubt
    {
        get
        {
            return new SelectDoubtScene();
        }
    }
    public static IVFScene MyPage
    {
        get
        {
            return new MyPageScene();
        }
    }


    /// <summary>
    /// DoubtTwoMyPage and DoubtTwoMypage further down both build a DoubtTwoMyPageScene; the name
    /// table refers only to DoubtTwoMypage, so Move reaches this spelling's scene through that
    /// property.
    /// </summary>
    public static IVFScene DoubtTwoMyPage
    {
        get
        {
            return new DoubtTwoMyPageScene();
        }
    }

    public static IVFScene DoubtThreeMyPage
    {
        get
        {
            return new DoubtThreeMyPageScene();
        }
    }



    public static IVFScene StoryMap
    {
        get
        {
            return new StoryMapScene();
        }
    }

    public static IVFScene DoubtTwoStoryMap
    {
        get
        {
            return new DoubtTwoStoryMapScene();
        }
    }

    public static IVFScene DoubtThreeStoryMap
    {
        get
        {
            return new DoubtThreeStoryMapScene();
        }
    }

    public static IVFScene Story
    {
        get
        {
            return new StoryScene();
        }
    }
    public static IVFScene AskUsingTicket
    {
        get
        {
            return new AskUsingTicketScene();
        }
    }
    public static IVFScene CampaignBenefitGet
    {
        get
        {
            return new CampaignBenefitGetScene();
        }
    }
    public static IVFScene StorySeek
    {
        get
        {
            return new StorySeekScene();
        }
    }
    public static IVFScene StorySns
    {
        get
        {
            return new StorySnsScene();
        }
    }
    public static IVFScene StoryChat
    {
        get
        {
            return new StoryChatTalkListScene();
        }
    }
    public static IVFScene StoryChatDetail
    {
        get
        {
            return new StoryChatTalkDetailScene();
        }
    }
    
    public static IVFScene StorySelectionChoice
    {
        get
        {
            return new StorySelectionChoiceScene();
        }
    }

    public static IVFScene StorySelectionChara
    {
        get
        {
            return new StorySelectionCharaScene();
        }
    }

    public static IVFScene EventStorySelectionChara
    {
        get
        {
            return new EventStorySelectionCharaScene();
        }
    }

    public static IVFScene EventStorySelectionCharaWeb
    {
        get
        {
            return new EventStorySelectionCharaWebScene();
        }
    }

    public static IVFScene Shop
    {
        get
        {
            return new ShopScene();
        }
    }
    public static IVFScene EvidenceSelect
    {
        get
        {
            return new EvidenceSelectScene();
        }
    }
    public static IVFScene NameSetting
    {
        get
        {
            return new NameSettingScene();
        }
    }
    public static IVFScene MotedoMission
    {
        get
        {
            return new MotedoMissionScene();
        }
    }
    public static IVFScene AppealTime
    {
        get
        {
            return new AppealTimeBaseScene();
        }
    }
    public static IVFScene EventAppealTime
    {
        get
        {
            return new EventAppealTimeBaseScene();
        }
    }
    public static IVFScene Achievement
    {
        get
        {
            return new AchievementScene();
        }
    }
    public static IVFScene HelpAndSetting
    {
        get
        {
            return new HelpAndSettingScene();
        }
    }
    public static IVFScene TransferInfoRegEnd
    {
        get
        {
            return new TransferInfoRegEndScene();
        }
    }
    /// <summary>
    /// Movie, EndSelect, DoubtTwoEndSelect, NoPlay, EventFinish, DoubtTwoStart, DoubtTwoMovie and
    /// CommonMovie have no entry in the name table. Move cannot reach them by name; they are
    /// reached only by reading the property.
    /// </summary>
    public static IVFScene Movie
    {
        get
        {
            return new MovieScene();
        }
    }
    public static IVFScene Maintenance
    {
        get
        {
            return new MaintenanceScene();
        }
    }

    public static IVFScene ForceUpdate
    {
        get
        {
            return new ForceUpdateScene();
        }
    }
    public static IVFScene EndSelect
    {
        get
        {
            return new EndSelectScene();
        }
    }
    public static IVFScene DoubtTwoEndSelect
    {
        get
        {
            return new DoubtTwoEndSelectScene();
        }
    }
    public static IVFScene EndInfoMotedo
    {
        get
        {
            return new EndInfoMotedoScene();
        }
    }
    public static IVFScene DoubtPartMilumeInfo
    {
        get
        {
            return new DoubtPartMilumeInfoScene();
        }
    }
    public static IVFScene NoPlay
    {
        get
        {
            return new NoPlayScene();
        }
    }

    public static IVFScene EventAchievement
	{
		get
		{
			return new EventAchievementScene();
		}
	}

    public static IVFScene OtokoFileGain
	{
		get
		{
			return new OtokoFileGainScene();
		}
	}

    public static IVFScene OtokoZukan
	{
		get
		{
			return new OtokoZukanScene();
		}
	}

    public static IVFScene EventEndSelect
    {
        get
        {
            return new EventEndSelectScene();
        }
    }

    public static IVFScene EventMypage
    {
        get
        {
            return new EventMyPageScene();
        }
    }

    public static IVFScene EventFinish
    {
        get
        {
            return new EventFinishScene();
        }
    }

    public static IVFScene EventRoundRequest
    {
        get
        {
            return new EventRoundRequestScene();
        }
    }

    /// <summary>
    /// Each read resets the ranking border to 0 and the tab to 1 in the session before the scene is
    /// constructed, so every move to EventRanking opens on that default view. Merely reading the
    /// property, without moving, also overwrites whatever border and tab were stored.
    /// </summary>
    public static IVFScene EventRanking
    {
        get
        {
            SessionManager.EventRanking.BorderId = 0;
            SessionManager.EventRanking.TabType = 1;
            return new EventRankingScene();
        }
    }

    public static IVFScene EventResultJudge
    {
        get
        {
            return new EventResultJudgeScene();
        }
    }

    public static IVFScene EventDoubtPartInfo
    {
        get
        {
            return new EventDoubtPartInfoScene();
        }
    }

    public static IVFScene DoubtTwoStart
	{
		get
		{
			return new DoubtTwoStartScene();
		}
	}

	public static IVFScene DoubtTwoInitDownload
	{
		get
		{
			return new DoubtTwoInitDownloadScene();
		}
	}

	public static IVFScene DoubtTwoMovie
	{
		get
		{
			return new DoubtTwoMovieScene();
		}
	}

    public static IVFScene DoubtTwoMypage
    {
        get
        {
            return new DoubtTwoMyPageScene();
        }
    }

    public static IVFScene DoubtTwoAppealTime
    {
        get
        {
            return new DoubtTwoAppealTimeBaseScene();
        }
    }

    public static IVFScene DoubtTwoMotedoMission
    {
        get
        {
            return new DoubtTwoMotedoMissionScene();
        }
    }
    public static IVFScene DoubtTwoAchievement
    {
	    get
	    {
		    return new DoubtTwoAchievementScene();
	    }
    }

    public static IVFScene DoubtThreeInitDownload
	{
		get
		{
			return new DoubtThreeInitDownloadScene();
		}
	}

	public static IVFScene CommonMovie
	{
		get
		{
			return new CommonMovieScene();
		}
	}

    public static IVFScene DoubtTwoStoryChat
    {
	    get
	    {
		    return new DoubtTwoStoryChatTalkListScene();
	    }
    }

    public static IVFScene DoubtTwoStoryChatDetail
    {
	    get
	    {
		    return new DoubtTwoStoryChatTalkDetailScene();
	    }
    }

    /// <summary>
    /// Builds the same StorySeekScene as StorySeek. The table's DoubtTwoStorySeek entry calls
    /// StorySeek directly rather than this property, so this property is reached only by reading
    /// it.
    /// </summary>
    public static IVFScene DoubtTwoStorySeek
    {
	    get
	    {
		    return new StorySeekScene();
	    }
    }
	

    public static IVFScene CharaFileGain
	{
		get
		{
			return new CharaFileGainScene();
		}
	}

    public static IVFScene StorySelectionMember
    {
        get
        {
            return new StorySelectionMemberScene();
        }
    }
    
    public static IVFScene EventStorySelectionManyChara
    {
        get
        {
            return new EventStorySelectionManyCharaScene();
        }
    }

    public static IVFScene EventStorySelectionManyCharaWeb
    {
        get
        {
            return new EventStorySelectionManyCharaWebScene();
        }
    }

    public static IVFScene StorySelectionManyChara
    {
        get
        {
            return new StorySelectionManyCharaScene();
        }
    }

    public static IVFScene JudgeMypage
    {
        get
        {
            return new JudgeMyPageScene();
        }
    }
    
    public static IVFScene JudgeApproachSelection
    {
        get
        {
            return new JudgeApproachSelectionScene();
        }
    }

    public static IVFScene JudgeApproachSelectionNoEffect
    {
        get
        {
            return new JudgeApproachSelectionNoEffectScene();
        }
    }

    /// <summary>
    /// Same pattern as EventRanking but on the vote ranking session: border 0 and tab 1 are written
    /// on every read, before VoteRankingScene is built.
    /// </summary>
    public static IVFScene VoteRanking
    {
        get
        {
            SessionManager.VoteRanking.BorderId = 0;
            SessionManager.VoteRanking.TabType = 1;
            return new VoteRankingScene();
        }
    }

    public static IVFScene JudgeVote
    {
        get
        {
            return new JudgeVoteScene();
        }
    }

    public static IVFScene JudgeForecast
    {
        get
        {
            return new JudgeForecastScene();
        }
    }

    public static IVFScene JudgeResultMypage
    {
        get
        {
            return new JudgeResultMypageScene();
        }
    }


    public static IVFScene JudgeResultEffect
    {
        get
        {
            return new JudgeResultEffectScene();
        }
    }

    public static IVFScene JudgeCommentSend
    {
        get
        {
            return new JudgeCommentSendScene();
        }
    }

    /// <summary>
    /// Same reset pattern, except the border field here is DisplayBorderId. Both values are written
    /// before MatchingScene is constructed, so its constructor already sees the defaults.
    /// </summary>
    public static IVFScene Matching
    {
        get
        {
            SessionManager.Matching.DisplayBorderId = 0;
            SessionManager.Matching.TabType = 1;
            return new MatchingScene();
        }
    }

    public static IVFScene JudgeFinish
    {
        get
        {
            return new JudgeFinishScene();
        }
    }

    public static IVFScene DoubtThreeAppealTime
    {
        get
        {
            return new DoubtThreeAppealTimeBaseScene();
        }
    }

    public static IVFScene DoubtThreeStoryChat
    {
	    get
	    {
		    return new DoubtThreeStoryChatTalkListScene();
	    }
    }

    /// <summary>
    /// Has no table entry, unlike DoubtThreeStoryChat, which the table registers under the
    /// DIGStoryGroupChat key.
    /// </summary>
    public static IVFScene DoubtThreeStoryChatDetail
    {
	    get
	    {
		    return new DoubtThreeStoryChatTalkDetailScene();
	    }
    }

	/// <summary>
	/// Unlike its neighbours, this property name keeps the Scene suffix. The table reaches it
	/// through the ADTMotedoMission key.
	/// </summary>
	public static IVFScene DoubtThreeMotedoMissionScene
	{
		get
		{
			return new DoubtThreeMotedoMissionScene();
		}
	}

	/// <summary>
	/// Maps each name string to a lambda rather than to a scene object. Because of that, a fresh
	/// scene is built on every lookup, and getter side effects such as the ranking resets run at
	/// move time rather than when the table is built. The backing field starts null, is filled on
	/// the first read and is then reused for the rest of the process.
	/// </summary>
	private static IDictionary<string, Func<IVFScene>> SceneDic
    {
        get
        {
            // The collection initializer calls Add for each pair, so a key listed twice throws
            // ArgumentException on the first read. Since the field is assigned only after the
            // initializer completes, it then stays null and every later read throws again. Each
            // enum name may therefore appear at most once below.
            if (_SceneDic == null)
            {
                // 遷移定義格納用Dictionaryを作成
                _SceneDic = new Dictionary<string, Func<IVFScene>>()
                {
                    {Scene.Name.Achievement.ToString(),() => Scene.Achievement},
					{Scene.Name.AppealTime.ToString(),() => Scene.AppealTime},
					{Scene.Name.AskUsingTicket.ToString(),() => Scene.AskUsingTicket},
					{Scene.Name.CampaignBenefitGet.ToString(),() => Scene.CampaignBenefitGet},
					{Scene.Name.DoubtPartMilumeInfo.ToString(),() => Scene.DoubtPartMilumeInfo},
					{Scene.Name.EndInfoMotedo.ToString(),() => Scene.EndInfoMotedo},
					{Scene.Name.EventAppealTime.ToString(),() => Scene.EventAppealTime},
					{Scene.Name.EventMotedoMission.ToString(),() => Scene.EventMotedoMission},
					{Scene.Name.EpisodeDownload.ToString(),() => Scene.EpisodeDownload},
					{Scene.Name.EvidenceSelect.ToString(),() => Scene.EvidenceSelect},
					{Scene.Name.ForceUpdate.ToString(),() => Scene.ForceUpdate},
					{Scene.Name.HelpAndSetting.ToString(),() => Scene.HelpAndSetting},
					{Scene.Name.TransferInfoRegEnd.ToString(),() => Scene.TransferInfoRegEnd},
					{Scene.Name.InitDownload.ToString(),() => Scene.InitDownload},
					{Scene.Name.Init.ToString(),() => Scene.Init},
					{Scene.Name.Logo.ToString(),() => Scene.Logo},
					{Scene.Name.Maintenance.ToString(),() => Scene.Maintenance},
					{Scene.Name.MotedoMission.ToString(),() => Scene.MotedoMission},
					{Scene.Name.MyPage.ToString(),() => Scene.MyPage},
					{Scene.Name.NameSetting.ToString(),() => Scene.NameSetting},
					{Scene.Name.Shop.ToString(),() => Scene.Shop},
					{Scene.Name.Start.ToString(),() => Scene.Start},
					{Scene.Name.Story.ToString(),() => Scene.Story},
					{Scene.Name.StoryChat.ToString(),() => Scene.StoryChat},
					{Scene.Name.StoryChatDetail.ToString(),() => Scene.StoryChatDetail},
					{Scene.Name.StoryMap.ToString(),() => Scene.StoryMap},
					{Scene.Name.StorySeek.ToString(),() => Scene.StorySeek},
					{Scene.Name.StorySelectionChara.ToString(),() => Scene.StorySelectionChara},
					{Scene.Name.StorySelectionChoice.ToString(),() => Scene.StorySelectionChoice},
					{Scene.Name.StorySelectionMember.ToString(),() => Scene.StorySelectionMember},
					{Scene.Name.StorySns.ToString(),() => Scene.StorySns},
                    {Scene.Name.EventAchievement.ToString(),() => Scene.EventAchievement},
                    {Scene.Name.EventStorySelectionChara.ToString(),() => Scene.EventStorySelectionChara},
                    {Scene.Name.EventStorySelectionCharaWeb.ToString(),() => Scene.EventStorySelectionCharaWeb},
					{Scene.Name.OtokoFileGain.ToString(),() => Scene.OtokoFileGain},
					{Scene.Name.CharaFileGain.ToString(),() => Scene.CharaFileGain},
					{Scene.Name.OtokoZukan.ToString(),() => Scene.OtokoZukan},
					{Scene.Name.EventEndSelect.ToString(),() => Scene.EventEndSelect},
                    {Scene.Name.EventMypage.ToString(),() => Scene.EventMypage},
                    {Scene.Name.EventRoundRequest.ToString(),() => Scene.EventRoundRequest},
                    {Scene.Name.EventStorySelectionChoice.ToString(),() => Scene.StorySelectionChoice},
                    {Scene.Name.EventRanking.ToString(),() => Scene.EventRanking},
                    {Scene.Name.EventResultJudge.ToString(),() => Scene.EventResultJudge},
                    {Scene.Name.EventDoubtPartInfo.ToString(),() => Scene.EventDoubtPartInfo},
                    {Scene.Name.DoubtTwoAppealTime.ToString(),() => Scene.DoubtTwoAppealTime},
                    {Scene.Name.DoubtTwoMotedoMission.ToString(),() => Scene.DoubtTwoMotedoMission},
                    {Scene.Name.StoryGroupChat.ToString(),() => Scene.DoubtTwoStoryChat},
					{Scene.Name.DoubtTwoStoryChatDetail.ToString(),() => Scene.DoubtTwoStoryChatDetail},
                    {Scene.Name.DoubtTwoMypage.ToString(),() => Scene.DoubtTwoMypage},
                    {Scene.Name.DoubtTwoStoryMap.ToString(),() => Scene.DoubtTwoStoryMap},
                    {Scene.Name.DoubtTwoAchievement.ToString(),() => Scene.DoubtTwoAchievement},
                    {Scene.Name.DoubtTwoStorySeek.ToString(),() => Scene.StorySeek},
					{Scene.Name.DoubtTwoInitDownloadScene.ToString(),() => Scene.DoubtTwoInitDownload},
					{Scene.Name.DoubtThreeMypage.ToString(),() => Scene.DoubtThreeMyPage},
					{Scene.Name.DoubtThreeInitDownloadScene.ToString(),() => Scene.DoubtThreeInitDownload},
                    {Scene.Name.DoubtThreeStoryMap.ToString(),() => Scene.DoubtThreeStoryMap},
                    {Scene.Name.SelectDoubt.ToString(),() => Scene.SelectDoubt},
                    {Scene.Name.EventStorySelectionManyChara.ToString(), () => Scene.EventStorySelectionManyChara},
                    {Scene.Name.StorySelectionManyChara.ToString(), () => Scene.StorySelectionManyChara},
                    {Scene.Name.EventStorySelectionManyCharaWeb.ToString(),() => Scene.EventStorySelectionManyCharaWeb},
                    {Scene.Name.JudgeMypage.ToString(), () => Scene.JudgeMypage},
                    {Scene.Name.JudgeApproachSelection.ToString(), () => Scene.JudgeApproachSelection},
                    {Scene.Name.JudgeApproachSelectionNoEffect.ToString(), () => Scene.JudgeApproachSelectionNoEffect},
                    {Scene.Name.VoteRanking.ToString(), () => Scene.VoteRanking},
                    {Scene.Name.JudgeVote.ToString(), () => Scene.JudgeVote},
                    {Scene.Name.JudgeForecast.ToString(), () => Scene.JudgeForecast},
                    {Scene.Name.JudgeResultMypage.ToString(), () => Scene.JudgeResultMypage},
                    {Scene.Name.JudgeResultEffect.ToString(), () => Scene.JudgeResultEffect},
                    {Scene.Name.Matching.ToString(), () => Scene.Matching},
                    {Scene.Name.JudgeCommentSend.ToString(), () => Scene.JudgeCommentSend},
                    {Scene.Name.JudgeFinish.ToString(), () => Scene.JudgeFinish},
                    {Scene.Name.DoubtThreeAppealTime.ToString(), () => Scene.DoubtThreeAppealTime},
                    {Scene.Name.DIGStoryGroupChat.ToString(), () => Scene.DoubtThreeStoryChat},
                    {Scene.Name.ADTMotedoMission.ToString(), () => Scene.DoubtThreeMotedoMissionScene},
                };
            }
            // Several keys resolve to a property with a different name: EventStorySelectionChoice
            // to StorySelectionChoice, StoryGroupChat to DoubtTwoStoryChat, DoubtTwoStorySeek to
            // StorySeek, DoubtTwoInitDownloadScene to DoubtTwoInitDownload, DIGStoryGroupChat to
            // DoubtThreeStoryChat and ADTMotedoMission to DoubtThreeMotedoMissionScene. The key a
            // caller passes need not match the property it ends up reading.
            return _SceneDic;
        }
    }

    /// <summary>
    /// シーンの名前
    /// </summary>
    public enum Name
    {
        /// <summary>
        /// In this class members are used only by name through ToString, both for the checks in
        /// Move and as table keys. Renaming a member changes the string callers must pass, while
        /// member order and numeric values play no part in the lookup.
        /// </summary>
        Achievement,
        AppealTime,
        AskUsingTicket,
        CampaignBenefitGet,
        DoubtPartMilumeInfo,
        EndInfoMotedo,
        EpisodeDownload,
        EventAppealTime,
        EventMotedoMission,
        EventStorySelectionManyChara,
        EventStorySelectionManyCharaWeb,
        EvidenceSelect,
        ForceUpdate,
        HelpAndSetting,
        TransferInfoRegEnd,
        InitDownload,
        Init,
        Logo,
        LoginBonusTest,
        Maintenance,
        MotedoMission,
        MyPage,
        NameSetting,
        Shop,
        Start,
        Story,
        StoryChat,
        StoryChatDetail,
        StoryMap,
        StorySeek,
        StorySelectionChara,
        StorySelectionChoice,
        StorySelectionManyChara,
        StorySelectionMember,
        StorySns,
        EventAchievement,
        EventStorySelectionChara,
        EventStorySelectionCharaWeb,
        OtokoFileGain,
        CharaFileGain,
        OtokoZukan,
        EventEndSelect,
        EventMypage,
        EventRoundRequest,
        EventRanking,
        EventResultJudge,
        /// <summary>
        /// Has a table entry that builds the StorySelectionChoice scene; Move also sets the event
        /// selection flag for this name before the lookup.
        /// </summary>
        EventStorySelectionChoice,
        EventDoubtPartInfo,
        DoubtTwoAppealTime,
        DoubtTwoMotedoMission,
        /// <summary>
        /// Key for the DoubtTwo group chat list. Its table entry reads the DoubtTwoStoryChat
        /// property, which builds DoubtTwoStoryChatTalkListScene.
        /// </summary>
        StoryGroupChat,
        DoubtTwoStoryChatDetail,
        DoubtTwoMypage,
        DoubtTwoStoryMap,
        DoubtTwoAchievement,
        DoubtTwoInitDownloadScene,
        DoubtThreeInitDownloadScene,
        SelectDoubt,
        JudgeMypage,
        JudgeApproachSelection,
        JudgeApproachSelectionNoEffect,
        VoteRanking,
        JudgeVote,
        JudgeForecast,
        JudgeResultMypage,
        JudgeResultEffect,
        Matching,
        JudgeCommentSend,
        JudgeFinish,
        /// <summary>
        /// StartStory and SelectStory are handled in Move before the table lookup and have no table
        /// entry, so they never produce an IVFScene here.
        /// </summary>
        StartStory,
        SelectStory,
        DoubtTwoStorySeek,
        DoubtThreeMypage,
        DoubtThreeAppealTime,
        DoubtThreeStoryMap,
        /// <summary>
        /// Like ADTMotedoMission after it, this key is registered in the table under a name that
        /// differs from the property it reads.
        /// </summary>
        DIGStoryGroupChat,
        ADTMotedoMission,
    }
}

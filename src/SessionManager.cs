/*
 * Holds one instance of each per-session state object the game uses and exposes each through a
 * static property, so callers write SessionManager.Story or SessionManager.UserStatus without
 * touching the instance. The private constructor keeps other code from making its own copy, and
 * the single instance is obtained through the base class's GetInstance. Every static getter
 * repeats that lookup on each call. ResetSession recreates the permanent object through
 * ReCreatePermanent and then sets Story.PlayableFlag to true on whatever Story now returns. The
 * sessions are grouped into shared game state, voting and challenges.
 */
using LANNEZO.Core;
using VF.Session.Download;

/// <summary>
/// セッション内に保持する情報を管理する
/// </summary>
public class SessionManager : AbstractVFPermanent
{
    /// <summary>
    /// シナリオを進めるのに必要な最低限のセッションのみ到達可能とする。
    /// </summary>
    private SessionManager()
    {
    }

    #region ゲーム内にて共通して使用するもの

    /// <summary>
    /// Each session object is created by its field initializer, so a newly constructed
    /// SessionManager starts with fresh default instances of all of them. The matching static
    /// property reaches the field through Instance.
    /// </summary>
    private UserStatusSession _UserStatus = new UserStatusSession();
    public static UserStatusSession UserStatus
    {
        // There is no null check here, so the getter relies on Instance returning a live
        // SessionManager.
        get { return Instance._UserStatus; }
    }

    private LogoSession _Logo = new LogoSession();
    public static LogoSession Logo
    {
        get { return Instance._Logo; }
    }

    /// <summary>
    /// Download holds LastUpdate, NextSceneName and IsBytesDownload, which StoryManager reads and
    /// writes around scenario downloads.
    /// </summary>
    private DownloadSession _Download = new DownloadSession();
    public static DownloadSession Download
    {
        get { return Instance._Download; }
    }

    private MyPageSession _MyPage = new MyPageSession();
    public static MyPageSession MyPage
    {
        get { return Instance._MyPage; }
    }

    private EvidenceBarSession _EvidenceBar = new EvidenceBarSession();
    public static EvidenceBarSession EvidenceBar
    {
        get { return Instance._EvidenceBar; }
    }

    private EvidenceBoxSession _EvidenceBox = new EvidenceBoxSession();
    public static EvidenceBoxSession EvidenceBox
    {
        get { return Instance._EvidenceBox; }
    }

    /// <summary>
    /// StoryManager sets SeasonId, EpisodeTypeId and EpisodeId here, and sometimes NowPlace and
    /// FreePlayEnd, before moving to the story map scene.
    /// </summary>
    private StoryMapSession _StoryMap = new StoryMapSession();
    public static StoryMapSession StoryMap
    {
        get { return Instance._StoryMap; }
    }

    private StorySnsSession _StorySns = new StorySnsSession();
    public static StorySnsSession StorySns
    {
        get { return Instance._StorySns; }
    }

    private StoryChatTalkListSession _StoryChatTalk = new StoryChatTalkListSession();
    public static StoryChatTalkListSession StoryChatTalk
    {
        get { return Instance._StoryChatTalk; }
    }

    private StoryChatTalkDetailSession _StoryChatPost = new StoryChatTalkDetailSession();
    public static StoryChatTalkDetailSession StoryChatPost
    {
        get { return Instance._StoryChatPost; }
    }

    private StorySeekSession _StorySeekSession = new StorySeekSession();
    public static StorySeekSession StorySeek
    {
        get { return Instance._StorySeekSession; }
    }

    /// <summary>
    /// Story carries the current season, episode and story IDs and the playback flags that
    /// StoryManager branches on. ResetSession sets its PlayableFlag back to true after recreating
    /// the manager.
    /// </summary>
    private StorySession _Story = new StorySession();
    public static StorySession Story
    {
        get { return Instance._Story; }
    }

    /// <summary>
    /// AppealTime, EventAppealTime and DoubtTwoAppealTime are read by ErrorSendHelper, which adds
    /// their question and choice IDs to error reports whenever their ChoiceAInfo is set.
    /// </summary>
    private AppealTimeSession _AppealTime = new AppealTimeSession();
    public static AppealTimeSession AppealTime
    {
        get { return Instance._AppealTime; }
    }

    private ShopSession _Shop = new ShopSession();
    public static ShopSession Shop
    {
        get { return Instance._Shop; }
    }

    private OfferSession _Offer = new OfferSession();
    public static OfferSession Offer
    {
        get { return Instance._Offer; }
    }

    private StockSession _Stock = new StockSession();
    public static StockSession Stock
    {
        get { return Instance._Stock; }
    }

    private BannerSession _Banner = new BannerSession();
    public static BannerSession Banner
    {
        get { return Instance._Banner; }
    }

    private OtokoFileSession _OtokoFile = new OtokoFileSession();
    public static OtokoFileSession OtokoFile
    {
        get { return Instance._OtokoFile; }
    }

    /// <summary>
    /// StoryManager uses Event's IsEventOpen and IsEventSceneDisplay to decide whether the end of a
    /// story leads to the event finish scene, and Event's EventId to pick the event script
    /// directory.
    /// </summary>
    private EventSession _Event = new EventSession();
    public static EventSession Event
    {
        get { return Instance._Event; }
    }

    private EventAppealTimeSession _EventAppealTime = new EventAppealTimeSession();
    public static EventAppealTimeSession EventAppealTime
    {
        get { return Instance._EventAppealTime; }
    }

    /// <summary>
    /// OtokoZukan supplies the OtokoFileId that StoryManager uses for the script directory of the
    /// all-routes clear story.
    /// </summary>
    private OtokoZukanSession _OtokoZukan = new OtokoZukanSession();
    public static OtokoZukanSession OtokoZukan
    {
        get { return Instance._OtokoZukan; }
    }

    private EventRankingSession _EventRanking = new EventRankingSession();
    public static EventRankingSession EventRanking
    {
        get { return Instance._EventRanking; }
    }

    private MyFileSession _MyFile = new MyFileSession();
    public static MyFileSession MyFile
    {
        get { return Instance._MyFile; }
    }

    private DoubtTwoAppealTimeSession _DoubtTwoAppealTime = new DoubtTwoAppealTimeSession();
    public static DoubtTwoAppealTimeSession DoubtTwoAppealTime
    {
        get { return Instance._DoubtTwoAppealTime; }
    }

    private DoubtThreeAppealTimeSession _DoubtThreeAppealTime = new DoubtThreeAppealTimeSession();
    public static DoubtThreeAppealTimeSession DoubtThreeAppealTime
    {
        get { return Instance._DoubtThreeAppealTime; }
    }

    private DoubtTwoStoryMapSession _DoubtTwoStoryMap = new DoubtTwoStoryMapSession();
    public static DoubtTwoStoryMapSession DoubtTwoStoryMap
    {
        get { return Instance._DoubtTwoStoryMap; }
    }

    private DoubtThreeStoryMapSession _DoubtThreeStoryMap = new DoubtThreeStoryMapSession();
    public static DoubtThreeStoryMapSession DoubtThreeStoryMap
    {
        get { return Instance._DoubtThreeStoryMap; }
    }

    private FacebookSession _Facebook = new FacebookSession();
    public static FacebookSession Facebook
    {
        get { return Instance._Facebook; }
    }

    /// <summary>
    /// 全削除
    /// このメソッドはゲーム起動時やエピソード毎の終了時に呼ばれている
    /// ここで何かを処理する場合は、呼び出し元も確認して実施をすること
    /// </summary>
    public static void ResetSession()
    {
        // 強制的にGameObjectを作り直している
        SessionManager.ReCreatePermanent<SessionManager>();

        // 再生可能情報に関しては削除されないようにしておく
        Story.PlayableFlag = true;
    }

    /// <summary>
    /// These fields are declared after ResetSession, but they are instance fields like the rest, so
    /// they are created with every new SessionManager in the same way. Declaration order has no
    /// effect on this.
    /// </summary>
    private DoubtTwoStoryChatTalkDetailSession _DoubtTwoStoryChatPost = new DoubtTwoStoryChatTalkDetailSession();
    public static DoubtTwoStoryChatTalkDetailSession DoubtTwoStoryChatPost
    {
        get { return Instance._DoubtTwoStoryChatPost; }
    }

    private DoubtTwoStoryChatTalkListSession _DoubtTwoStoryChatTalk = new DoubtTwoStoryChatTalkListSession();
    public static DoubtTwoStoryChatTalkListSession DoubtTwoStoryChatTalk
    {
        get { return Instance._DoubtTwoStoryChatTalk; }
    }

    private DoubtThreeStoryChatTalkDetailSession _DoubtThreeStoryChatPost = new DoubtThreeStoryChatTalkDetailSession();
    public static DoubtThreeStoryChatTalkDetailSession DoubtThreeStoryChatPost
    {
        get { return Instance._DoubtThreeStoryChatPost; }
    }

    private DoubtThreeStoryChatTalkListSession _DoubtThreeStoryChatTalk = new DoubtThreeStoryChatTalkListSession();
    public static DoubtThreeStoryChatTalkListSession DoubtThreeStoryChatTalk
    {
        get { return Instance._DoubtThreeStoryChatTalk; }
    }

    private MovieSession _Movie = new MovieSession();
    public static MovieSession Movie
    {
        get { return Instance._Movie; }
    }

    #endregion

    #region 投票

    /// <summary>
    /// The voting sessions follow the same pattern of a field with a static getter as the common
    /// group.
    /// </summary>
    private SwitchSeasonSession _SwitchSeason = new SwitchSeasonSession();
    public static SwitchSeasonSession SwitchSeason
    {
        get { return Instance._SwitchSeason; }
    }

    private JudgeSession _Judge = new JudgeSession();
    public static JudgeSession Judge
    {
        get { return Instance._Judge; }
    }

    private JudgeStorySession _JudgeStory = new JudgeStorySession();
    public static JudgeStorySession JudgeStory
    {
        get { return Instance._JudgeStory; }
    }

    private VoteRankingSession _VoteRanking = new VoteRankingSession();
    public static VoteRankingSession VoteRanking
    {
        get { return Instance._VoteRanking; }
    }

    private MatchingSession _Matching = new MatchingSession();
    public static MatchingSession Matching
    {
        get { return Instance._Matching; }
    }

    private JudgeCommentSendSession _CommentSend = new JudgeCommentSendSession();
    public static JudgeCommentSendSession CommentSend
    {
        get { return Instance._CommentSend; }
    }
    #endregion

    #region チャレンジ
    /// <summary>
    /// Challenge state uses the same pattern as the other groups.
    /// </summary>
    private ChallengeSession _Challenge = new ChallengeSession();
    public static ChallengeSession Challenge
    {
        get { return Instance._Challenge; }
    }
    #endregion

    /// <summary>
    /// 自分自身のインスタンスを取得
    /// </summary>
    private static SessionManager Instance
    {
        // Every static getter above calls this on each access. A session object kept in a variable
        // therefore stays the same object even if the manager is recreated later.
        get { return GetInstance<SessionManager>(); }
    }
}

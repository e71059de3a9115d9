/*
 * Names the resource folders used across the app as static VFResourceDirectory values, each built
 * from a parent directory and a subfolder name. Most hang directly off the Atlas, Images or SE
 * roots of VFResourceDirectory, while others nest under a directory declared earlier in this
 * class, forming paths several levels deep. Static field initializers run in textual order, so a
 * parent must be declared above every field that uses it. A parent declared below would still be
 * null when the child is built. Other classes read these fields; for example, CommentTexture loads
 * its two textures from the CommentTexture folder declared here.
 */
using LANNEZO.Core;

public static class ResourceDirectory
{
    /// <summary>
    /// Atlasフォルダ
    /// </summary>
    public static readonly VFResourceDirectory AppealTimeAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "AppealTime");
    public static readonly VFResourceDirectory FooterAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Footer");
    public static readonly VFResourceDirectory EvidenceBarAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "EvidenceBar");
    public static readonly VFResourceDirectory EvidenceBoxAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "EvidenceBox");
    public static readonly VFResourceDirectory GetEvidenceAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "GetEvidence");
    public static readonly VFResourceDirectory HeaderAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Header");
    public static readonly VFResourceDirectory HelpAndSettingAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "HelpAndSetting");
    public static readonly VFResourceDirectory InitDownloadAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "InitDownload");
    public static readonly VFResourceDirectory LoadingAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Loading");
    public static readonly VFResourceDirectory MemoAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Memo");
    /// <summary>
    /// Has no Atlas suffix in its name, but still sits directly under the Atlas root.
    /// </summary>
    public static readonly VFResourceDirectory MotedoMission = new VFResourceDirectory(VFResourceDirectory.Atlas, "MotedoMission");
    public static readonly VFResourceDirectory MyPageAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "MyPage");
    public static readonly VFResourceDirectory ComebackAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Comeback");
    public static readonly VFResourceDirectory NoticeAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Notice");
    public static readonly VFResourceDirectory PopUpAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "PopUp");
    public static readonly VFResourceDirectory ReceiveBoxAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "ReceiveBox");
    public static readonly VFResourceDirectory SaveSlotAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "SaveSlot");
    /// <summary>
    /// Listed among the atlases but built on the Images root.
    /// </summary>
    public static readonly VFResourceDirectory News = new VFResourceDirectory(VFResourceDirectory.Images, "News");
    public static readonly VFResourceDirectory ShopAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Shop");
    public static readonly VFResourceDirectory ShortLoadingAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "ShortLoading");
    public static readonly VFResourceDirectory StatusPopUp = new VFResourceDirectory(VFResourceDirectory.Atlas, "StatusPopUp");
    /// <summary>
    /// Serves both as an atlas folder and as the parent of the four directories that follow, so it
    /// has to stay above them.
    /// </summary>
    public static readonly VFResourceDirectory Story = new VFResourceDirectory(VFResourceDirectory.Atlas, "Story");
    /// <summary>
    /// Nested one level below Story, and so two levels below the Atlas root.
    /// </summary>
    public static readonly VFResourceDirectory MobileMenuAtlas = new VFResourceDirectory(Story, "MobileMenu");
    public static readonly VFResourceDirectory LoveMeterAtlas = new VFResourceDirectory(Story, "LoveMeter");
    public static readonly VFResourceDirectory StoryPopupAtlas = new VFResourceDirectory(Story, "StoryPopup");
    public static readonly VFResourceDirectory ChapterStartPopupAtlas = new VFResourceDirectory(Story, "ChapterStartPopup");
    /// <summary>
    /// StoryChat and the other Story-prefixed folders after it are siblings of Story under Atlas,
    /// not children of it.
    /// </summary>
    public static readonly VFResourceDirectory StoryChatAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryChat");
    public static readonly VFResourceDirectory StorySeekAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySeek");
    public static readonly VFResourceDirectory StorySelectionAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySelection");
    public static readonly VFResourceDirectory StorySettingsAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySettings");
    public static readonly VFResourceDirectory StorySnsAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySns");
    /// <summary>
    /// Starts a chain: DoubtPartAtlas nests under it, and Attention, EndExplain, EndPurchase and
    /// AchievementDetail nest under DoubtPartAtlas, three levels below Atlas.
    /// </summary>
    public static readonly VFResourceDirectory StoryMapAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryMap");
    public static readonly VFResourceDirectory DoubtPartAtlas = new VFResourceDirectory(StoryMapAtlas, "DoubtPart");
    /// <summary>
    /// Its parent is DoubtPartAtlas, and its own folder name is only Attention.
    /// </summary>
    public static readonly VFResourceDirectory StoryMapDoubtAttentionAtlas = new VFResourceDirectory(DoubtPartAtlas, "Attention");
    public static readonly VFResourceDirectory EndExplainAtlas = new VFResourceDirectory(DoubtPartAtlas, "EndExplain");
    public static readonly VFResourceDirectory EndPurchaseAtlas = new VFResourceDirectory(DoubtPartAtlas, "EndPurchase");
    /// <summary>
    /// Shares its folder name with AchievementDetailTexture, which sits under StoryMapTexture in
    /// the Images tree instead.
    /// </summary>
    public static readonly VFResourceDirectory AchievementDetailAtlas = new VFResourceDirectory(DoubtPartAtlas, "AchievementDetail");
    public static readonly VFResourceDirectory ZoomImageAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "ZoomImage");
    public static readonly VFResourceDirectory AchievementAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Achievement");
    /// <summary>
    /// Parent of every Event-prefixed atlas below, including the four declared near the end of the
    /// class.
    /// </summary>
    public static readonly VFResourceDirectory EventAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Event");
    public static readonly VFResourceDirectory EventAppealTimeAtlas = new VFResourceDirectory(EventAtlas, "EventAppealTime");
    public static readonly VFResourceDirectory EventMotedoMissionAtlas = new VFResourceDirectory(EventAtlas, "EventMotedoMission");
    public static readonly VFResourceDirectory EventFooterAtlas = new VFResourceDirectory(EventAtlas, "EventFooter");
    public static readonly VFResourceDirectory OtokoFileAtlas = new VFResourceDirectory(EventAtlas, "OtokoFile");
    public static readonly VFResourceDirectory OtokoZukanAtlas = new VFResourceDirectory(EventAtlas, "OtokoZukan");
    public static readonly VFResourceDirectory EventEndSelectAtlas = new VFResourceDirectory(EventAtlas, "EventEndSelect");
    public static readonly VFResourceDirectory EventMypageAtlas = new VFResourceDirectory(EventAtlas, "EventMypage");
    /// <summary>
    /// Uses the same folder name as StorySeekAtlas, but its EventAtlas parent makes it a separate
    /// folder.
    /// </summary>
    public static readonly VFResourceDirectory EventStorySeekAtlas = new VFResourceDirectory(EventAtlas, "StorySeek");
    public static readonly VFResourceDirectory SideMaskAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "SideMask");
    public static readonly VFResourceDirectory DoubtTwoAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "DoubtTwo");
    /// <summary>
    /// The folder name MotedoMission appears again, here under DoubtTwoAtlas rather than the Atlas
    /// root.
    /// </summary>
    public static readonly VFResourceDirectory DoubtTwoMotedoMissionAtlas = new VFResourceDirectory(DoubtTwoAtlas, "MotedoMission");
    public static readonly VFResourceDirectory OfferAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Offer");
    public static readonly VFResourceDirectory ChallengeAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "Challenge");
    public static readonly VFResourceDirectory DoubtThreeAtlas = new VFResourceDirectory(VFResourceDirectory.Atlas, "DoubtThree");
    /// <summary>
    /// AppealTime appears under the Atlas root, under EventAtlas, under DoubtThreeAtlas and under
    /// Images, and each field resolves to a different folder.
    /// </summary>
    public static readonly VFResourceDirectory DoubtThreeAppealTimeAtlas = new VFResourceDirectory(DoubtThreeAtlas, "AppealTime");

    /// <summary>
    /// Imagesフォルダ
    /// </summary>
    public static readonly VFResourceDirectory StartTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Start");
    /// <summary>
    /// Folder that CommentTexture loads the text box base and name line images from.
    /// </summary>
    public static readonly VFResourceDirectory CommentTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Comment");
    public static readonly VFResourceDirectory DownloadTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Download");
    public static readonly VFResourceDirectory ReceiveBoxTexture = new VFResourceDirectory(VFResourceDirectory.Images, "ReceiveBox");
    public static readonly VFResourceDirectory TutorialTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Tutorial");

    /// <summary>
    /// Parent of AchievementDetailTexture, the Images counterpart of AchievementDetailAtlas.
    /// </summary>
    public static readonly VFResourceDirectory StoryMapTexture = new VFResourceDirectory(VFResourceDirectory.Images, "StoryMap");
    public static readonly VFResourceDirectory AchievementDetailTexture = new VFResourceDirectory(StoryMapTexture, "AchievementDetail");
    public static readonly VFResourceDirectory StatusPopupTexture = new VFResourceDirectory(VFResourceDirectory.Images, "StatusPopup");
    public static readonly VFResourceDirectory AchievementTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Achievement");
    /// <summary>
    /// The subfolder is given as one name containing a slash rather than by nesting under
    /// DoubtTwoTexture. That field is declared further down, so it would still be null at this
    /// point.
    /// </summary>
    public static readonly VFResourceDirectory DoubtTwoAchievementTexture = new VFResourceDirectory(VFResourceDirectory.Images, "DoubtTwo/Achievement");


    public static readonly VFResourceDirectory NoticeTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Notice");

    /// <summary>
    /// DoubtStart and the EndInfo folders are plain Images subfolders, unlike the DoubtPart atlases
    /// nested under StoryMapAtlas.
    /// </summary>
    public static readonly VFResourceDirectory DoubtStartTexture = new VFResourceDirectory(VFResourceDirectory.Images, "DoubtStart");
    public static readonly VFResourceDirectory EndInfoTexture = new VFResourceDirectory(VFResourceDirectory.Images, "EndInfo");
    public static readonly VFResourceDirectory EndInfoMotedoTexture = new VFResourceDirectory(VFResourceDirectory.Images, "EndInfoMotedo");
    public static readonly VFResourceDirectory DoubtPartMilumeInfoTexture = new VFResourceDirectory(VFResourceDirectory.Images, "DoubtPartMilumeInfo");

    public static readonly VFResourceDirectory MyPageTexture = new VFResourceDirectory(VFResourceDirectory.Images, "MyPage");
    public static readonly VFResourceDirectory ComebackTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Comeback");
    public static readonly VFResourceDirectory MotedoMissionTexture = new VFResourceDirectory(VFResourceDirectory.Images, "MotedoMission");
    public static readonly VFResourceDirectory AppealTimeTexture = new VFResourceDirectory(VFResourceDirectory.Images, "AppealTime");

    public static readonly VFResourceDirectory ShopTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Shop");

    public static readonly VFResourceDirectory StoryChatTexture = new VFResourceDirectory(VFResourceDirectory.Images, "StoryChat");
    public static readonly VFResourceDirectory StorySnsTexture = new VFResourceDirectory(VFResourceDirectory.Images, "StorySns");

    public static readonly VFResourceDirectory HelpAndSettingTexture = new VFResourceDirectory(VFResourceDirectory.Images, "HelpAndSetting");
    public static readonly VFResourceDirectory SaveSlotTexture = new VFResourceDirectory(VFResourceDirectory.Images, "SaveSlot");
    public static readonly VFResourceDirectory StorySelectionTexture = new VFResourceDirectory(VFResourceDirectory.Images, "StorySelection");

    public static readonly VFResourceDirectory TicketUsePopUpTexture = new VFResourceDirectory(VFResourceDirectory.Images, "TicketUsePopUp");

    /// <summary>
    /// Parent of the four directories that follow, so it must stay above them.
    /// </summary>
    public static readonly VFResourceDirectory EventTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Event");
    public static readonly VFResourceDirectory EventAppealTimeTexture = new VFResourceDirectory(EventTexture, "EventAppealTime");
    public static readonly VFResourceDirectory OtokoFileTexture = new VFResourceDirectory(EventTexture, "OtokoFile");
    public static readonly VFResourceDirectory EventMypageTexture = new VFResourceDirectory(EventTexture, "EventMypage");
    /// <summary>
    /// Has no Texture suffix in its name, but sits in the Images tree under EventTexture.
    /// </summary>
    public static readonly VFResourceDirectory EventRanking = new VFResourceDirectory(EventTexture, "EventRanking");

    /// <summary>
    /// Uses the same slash form as DoubtTwoAchievementTexture and is likewise relative to the
    /// Images root.
    /// </summary>
    public static readonly VFResourceDirectory DoubtTwoMypageTexture = new VFResourceDirectory(VFResourceDirectory.Images, "DoubtTwo/MyPage");

    public static readonly VFResourceDirectory LogoTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Logo");

    /// <summary>
    /// Declared after both DoubtTwo/ entries above, and neither uses it as a parent.
    /// </summary>
    public static readonly VFResourceDirectory DoubtTwoTexture = new VFResourceDirectory(VFResourceDirectory.Images, "DoubtTwo");

    public static readonly VFResourceDirectory ChallengeTexture = new VFResourceDirectory(VFResourceDirectory.Images, "Challenge");

    /// <summary>
    /// SEフォルダ
    /// </summary>
    public static readonly VFResourceDirectory AchievementSE = new VFResourceDirectory(VFResourceDirectory.SE, "Achievement");

    /// <summary>
    /// More Event atlases, declared after the SE group; EventAtlas is defined well above, so it is
    /// already set when these initializers run.
    /// </summary>
    public static readonly VFResourceDirectory EventRankingAtlas = new VFResourceDirectory(EventAtlas, "EventRanking");
    public static readonly VFResourceDirectory EventStorymapAtlas = new VFResourceDirectory(EventAtlas, "EventStorymap");
    public static readonly VFResourceDirectory OtokoZukanSceneAtlas = new VFResourceDirectory(EventAtlas, "OtokoZukanScene");
    public static readonly VFResourceDirectory StoryMapEventPartAtlas = new VFResourceDirectory(EventAtlas, "StoryMapEventPart");
    /// <summary>
    /// Parent of JudgeComment, so it has to stay above it.
    /// </summary>
    public static readonly VFResourceDirectory Judge = new VFResourceDirectory(VFResourceDirectory.Atlas, "Judge");
    /// <summary>
    /// Two levels below the Atlas root, nested under Judge.
    /// </summary>
    public static readonly VFResourceDirectory JudgeComment = new VFResourceDirectory(Judge, "JudgeComment");
}

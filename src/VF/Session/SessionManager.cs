/*
 * Gives the whole program one static access point to its session objects: download, login, event,
 * story, user, reward, purchase and other per-area state. The static constructor creates each of
 * them once, so every property is non-null from the first access to the class. The private setters
 * keep the references fixed for the process lifetime, and only their contents change. Callers such
 * as the download scene and helper read and write these objects directly, so state left in them
 * carries over between scenes until some code resets it.
 */
using VF.Session.Request.Dto;
using VF.Session.Response.Dto;
using LANNEZO.Core;
using System.Collections.Generic;
using VF.Session.Player;
using UVF.Util;
using VF.Session.MasterData;
using VF.Session.Download;
using VF.Session.Login;
using VF.Session.Event;
using VF.Session.Story;
using VF.Session.Mypage;
using VF.Session.Reward;
using VF.Session.Release;
using VF.Session.Purchase;
using VF.Session.Gacha;
using VF.Session.GoldMoveCustom;
using VF.Session.PublicGif;
using VF.Session.Achievement;
using VF.Session.Notify;
using VF.Session.Config;
using VF.Session.Friend;
using VF.Session.Other;
using VF.Session.ExpiredRef;
using VF.Session.AutoSave;

namespace VF.Session
{
    /// <summary>
    /// All declared members are static, and the class is used through its type name, as in
    /// SessionManager.Download.DownloadType. The four survivor and reward lists are exposed as List
    /// instances, so callers may add or clear entries but cannot replace a list itself.
    /// </summary>
    public class SessionManager
    {
        //ゴールドムーブ周りのカスタムデータが入ってるよ！
        public static GoldMoveCustomSession GoldMoveCustom { get; private set; }

        // ダウンロード時のセッションの参照
        public static DownloadSession Download { get; private set; }

        // ログイン時のセッションの参照
        public static LoginSession Login { get; private set; }

        // イベント時のセッションの参照
        public static EventSession Event { get; private set; }

        // ゲーム進行中のセッションの参照
        public static StorySession Story { get; private set; }

        // マイページ時のセッションの参照
        public static MypageSession Mypage { get; private set; }

        // マスターデータのセッションへの参照
        public static MasterDataSession MasterData { get; private set; }

        // ユーザーステータスのセッションへの参照
        public static UserStatusSession UserStatus { get; private set; }

        // ユーザーアイテムのセッションへの参照
        public static UserItemSession UserItem { get; private set; }

        // ユーザーアイテム付与のセッションへの参照
        public static UserItemAssignSession UserItemAssign { get; private set; }

        // ユーザーボイスのセッションへの参照
        public static UserVoiceSession UserVoice { get; private set; }

        // ユーザーBGMのセッションへの参照
        public static UserBgmSession UserBgm { get; private set; }

        // ユーザー称号のセッションへの参照
        public static UserTitleSession UserTitle { get; private set; }

        // チュートリアルのセッションへの参照
        public static UserTutorialSession UserTutorial { get; private set; }

        // ユーザーイベントリザルトのセッションへの参照
        public static UserEventResultSession UserEventResult { get; private set; }

        // 生存者情報
        public static List<UserStatusDto> SurvivorList { get; private set; }

        // 豪華プレゼントの報酬情報
        public static List<RewardGpDto> DeluxeRewardList { get; private set; }

        // リリースプレゼントの報酬情報
        public static List<RewardRpDto> ReleaseRewardList { get; private set; }

        // 直前に持っていたアイテム個数の報酬情報
        public static List<RewardEpDto> EpisodeRewardList { get; private set; }

        // 課金情報
        public static PurchaseSession Purchase { get; private set; }

        // ガチャ情報
        public static GacheSession Gacha { get; private set; }

        // ストーリー、セレクトに公開しているGIFファイル情報
        public static PublicGifSession PublicGif { get; private set; }

        // 実績情報
        public static AchievementSession Achievement { get; private set; }

        // お知らせセッション情報
        public static NotifySession Notify { get; private set; }

        // プレイヤー設定情報
        public static ConfigSession Config { get; private set; }

        // フレンド情報
        public static FriendSession Friend { get; private set; }

        // その他各画面の情報
        public static OtherSession Other { get; private set; }

		// 最終アクセス履歴参照情報
		public static ExpiredRefSession ExpiredRef { get; private set; }

		// 自動セーブ情報
		public static AutoSaveSession AutoSave { get; private set; }


		/// <summary>
		/// Because an explicit static constructor is declared, the runtime runs it exactly once, on
		/// first access to a static member or first instance creation, and other threads block
		/// until it finishes. It assigns all 29 properties, matching the declared list, so no
		/// getter returns null unless a constructor called here throws. In that case the type stays
		/// unusable and later accesses raise TypeInitializationException.
		/// </summary>
		static SessionManager()
        {
            //GoldMoveCustom
            GoldMoveCustom = new GoldMoveCustomSession();

            // ダウンロード
            Download = new DownloadSession();

            // ログイン
            Login = new LoginSession();

            // イベント
            Event = new EventSession();

            // ゲーム進行
            Story = new StorySession();

            // マイページ
            Mypage = new MypageSession();

            // マスターデータ
            MasterData = new MasterDataSession();

            // ユーザーステータス
            UserStatus = new UserStatusSession();

            // ユーザーアイテム
            UserItem = new UserItemSession();

            // ユーザーアイテム付与
            UserItemAssign = new UserItemAssignSession();

            // ユーザーボイス
            UserVoice = new UserVoiceSession();

            // ユーザーBGM
            UserBgm = new UserBgmSession();

            // ユーザー称号
            UserTitle = new UserTitleSession();

            // チュートリアル
            UserTutorial = new UserTutorialSession();

            // ユーザーイベントリザルト
            UserEventResult = new UserEventResultSession();

            // 生存者情報
            SurvivorList = new List<UserStatusDto>();

            // 豪華プレゼント
            DeluxeRewardList = new List<RewardGpDto>();

            // リリースプレゼント
            ReleaseRewardList = new List<RewardRpDto>();

            // 直前に持っていたアイテム個数の報酬情報
            EpisodeRewardList = new List<RewardEpDto>();

            // 課金情報
            Purchase = new PurchaseSession();

            // ガチャ情報
            Gacha = new GacheSession();

            // GIFファイル情報
            PublicGif = new PublicGifSession();

            // 実績情報
            Achievement = new AchievementSession();

            // お知らせ情報
            Notify = new NotifySession();

            // プレイヤー設定情報
            Config = new ConfigSession();

            // フレンド情報
            Friend = new FriendSession();

            // その他各画面の情報
            Other = new OtherSession();

			// 最終アクセス履歴参照情報
			ExpiredRef = new ExpiredRefSession();

			// 自動セーブ情報
			AutoSave = new AutoSaveSession();
		}
    }
}

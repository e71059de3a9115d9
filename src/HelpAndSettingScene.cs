/*
 * Builds the help and settings screen as a tree of panel and game object builders: a shared
 * header, footer and banner, plus a background panel holding a vertical scroll view of buttons.
 * Reading PanelList first queries the application settings state and stores it in
 * showPushSettingButton, and only then builds the tree, so the builder methods that read that flag
 * see the fresh value. When the flag is true, an extra push setting button takes the top slot and
 * every other button moves one slot down. Each button opens a popup, a web page or the app's
 * settings screen when clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Help And Settingシーン
/// </summary>
public class HelpAndSettingScene : AbstractVFScene {

    /// <summary>
    /// Facebookバンドルネーム(Facebookアプリチェック用)
    /// </summary>
    const string FACEBOOK_SCHEME = "com.facebook.katana";

    /// <summary>
    /// 開くFacebookページのURL
    /// </summary>
    const string FACEBOOK_URL = "https://www.facebook.com/ExampleGamePage/?fref=ts";

    /// <summary>
    /// Facebookのページに飛ぶやつ（Android用）
    /// </summary>
    const string FACEBOOK_URL_SCHEME_ANDROID = "fb://page/FACEBOOK_PAGE_ID";

    /// <summary>
    /// Facebookのページに飛ぶやつ（iOS用）
    /// </summary>
    const string FACEBOOK_URL_SCHEME_IOS = "fb://profile/FACEBOOK_PAGE_ID";

    //レイヤー定義
    enum Depth {
        /// <summary>
        /// Declaration order gives these the values 0, 1 and 2, from background through scroll body
        /// to buttons.
        /// </summary>
        Background,
        ScrollBody,
        Button,
    }


    //『Nifcloudのプッシュ」を受け取るための設定です。アプリの設定からプッシュ通知を受信するを切らなければこの設定は表示されません。
    private bool showPushSettingButton = false;

    /// <summary>
    /// Extends AddDaoList with the data sources for the Android footer banner through
    /// BannerBuildHelper.
    /// </summary>
    protected override IList<IVFDao> DaoList {
        get {
            return BannerBuildHelper.GetDaoList (AddDaoList, BannerType.FooterAndroid);
        }
    }

    /// <summary>
    /// The flag must be set before the list is built, because CreateBackgroundPanel reaches the
    /// button builders whose inclusion and positions depend on it. The flag is refreshed on every
    /// read of this property.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList {
        get{
            // アプリ設定の状態を確認して、フラグをセット
            showPushSettingButton = VFStringUtil.ToBool(ApplicationSettinsPlugin.CheckApplicationSettingOpen ());

            return new List<IVFPanelBuilder> {
                //共通ヘッダー
                HeaderBuildHelper.CreateCommonHeaderPanel (),
                //フッター
                FooterBuildHelper.CreateFooterPanel (FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                //背景、スクロールビュー
                CreateBackgroundPanel (),
                //バナー周り
                BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid)
            };
        }
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    public override void Init () {

        // Clears the between-story flag on entering this scene, so the session no longer reports
        // arrival from between stories.
        if (SessionManager.Story.IsFromBetweenStory) {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }

    /// <summary>
    /// Groups the static background texture and the scroll view under one panel at background
    /// depth.
    /// </summary>
    IVFPanelBuilder CreateBackgroundPanel() {
        
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.Background,
            Children = {
                //背景
                CreateBackgroundBuilder(),
                //スクロールビュー
                CreateScrollViewPanel (),
            }
        };
    }

    IVFGameObjectBuilder CreateBackgroundBuilder () {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition (0, 9, 0),
            Texture = HelpAndSettingTexture.BgHelp,
        };
    }

    IVFPanelBuilder CreateScrollViewPanel() {
        // The callback receives the built scroll view object and calls ResetPosition on its
        // UIScrollView, so the content starts from its initial scroll position.
        return new VFScrollViewBuilder (gameobject => {
            gameobject.GetComponent<UIScrollView>().ResetPosition();
        }) {
            NameAndDepth = PanelDepth.ScrollView,
            Height = 528,
            Width = 380,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
            Position = new VFPosition(1.5f, 5f, 0),
            Children = {
                CreateScrollBodyBuilder (),
            }
        };
    }

    /// <summary>
    /// The body is taller than the 528-unit scroll view it sits in, so it can move vertically
    /// within it. Buttons are added in a fixed order, but each button's Position decides where it
    /// appears, not this order. For example, the Facebook button is added before Inquiry yet sits
    /// below it.
    /// </summary>
    IVFGameObjectBuilder CreateScrollBodyBuilder () {
        var builder = new VFGameObjectBuilder ();
        builder.Height = 560;
        builder.Width = 430;
        builder.NameAndDepth = Depth.ScrollBody;
        // The push setting button is included only when the application settings check returned
        // true.
        if(showPushSettingButton){
            builder.Children.Add(CreatePushSettingButtonBuilder ());	
        }
        builder.Children.Add (CreateTransferButtonBuilder());
        builder.Children.Add (CreateNameEditButtonBuilder());
        builder.Children.Add (CreateBgmSeButtonBuilder());
        builder.Children.Add (CreateFaqButtonBuilder());
        builder.Children.Add (CreateHowToPlayButtonBuilder());
        builder.Children.Add (CreateFacebookButtonBuilder());
        builder.Children.Add (CreateInquiryButtonBuilder());
        // UIDragScrollView makes drags that start on the body move the enclosing scroll view. Each
        // button adds one for the same reason, so dragging over a button still scrolls.
        builder.AddSetting += (gameObject) => {
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.UpdatePosition += () => new VFPosition (1.5f, 5f, 0);
        return builder;
    }

    /// <summary>
    /// Occupies the top slot at y 248. It exists only when showPushSettingButton is true.
    /// </summary>
    IVFGameObjectBuilder CreatePushSettingButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.PushSettingButton;
        builder.HasBoxCollider = true;
        builder.Position = new VFPosition (1.5f, 248f, 0);
        // Logs a custom analytics event that records whether a device token is stored: "1" when it
        // is non-empty, "0" when it is null or empty. Then it opens the application settings
        // screen.
        builder.OnClick += () => {
            string eventName = "SettingMove";
            var parameters = new Dictionary<string, object>();
            parameters.Add("HasDeviceToken", string.IsNullOrEmpty(SessionManager.UserStatus.DeviceToken) ? "0" : "1");
            Fabric.Answers.Answers.LogCustom(eventName,parameters);
            ApplicationSettinsPlugin.OpenApplicationSetting ();
        };
        builder.AddSetting += (GameObject gameObject) => {
            // Applies the shared pressed scale-up effect to the created button object.
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateTransferButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.TransferButton;
        builder.HasBoxCollider = true;
        // Slots are 83 units apart, from 248 down to -333. If the push button holds 248, this
        // button drops one slot to 165; otherwise it takes the top slot at 248. Every button below
        // shifts by the same 83 units.
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, 165f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, 248f, 0);
        }
        builder.OnClick = () => {
            // Opens the confirmation popup for transferring the ID.
            HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateNameEditButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.NameEditButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, 82f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, 165f, 0);
        }
        builder.OnClick = () => {
            HelpAndSettingBuildHelper.CreateNameEditPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateBgmSeButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.BgmSeButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, -1f, 0);
        }else{
            // Without the push button this is the third slot: 248 - 2 × 83 = 82.
            builder.Position = new VFPosition (1.5f, 82f, 0);
        }
        builder.OnClick = () => {
            HelpAndSettingBuildHelper.CreateBgmSeSettingPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateFaqButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.FaqButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, -84f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, -1f, 0);
        }
        builder.OnClick = () => {
            // Opens the FAQ in a web view popup.
            HelpAndSettingBuildHelper.CreateFaqWebViewPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateHowToPlayButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.HowToPlayButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, -167f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, -84f, 0);
        }
        builder.OnClick = () => {
            // Opens the how-to-play pages in a web view popup.
            HelpAndSettingBuildHelper.CreateHowToPlayWebViewPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateInquiryButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.InquiryButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            builder.Position = new VFPosition (1.5f, -250f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, -167f, 0);
        }
        builder.OnClick = () => {
            // Opens the inquiry page in a web view popup.
            HelpAndSettingBuildHelper.CreateInquiryWebViewPopup();
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke (gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateFacebookButtonBuilder () {
        var builder = new VFButtonBuilder ();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.FacebookButton;
        builder.HasBoxCollider = true;
        if(showPushSettingButton){
            // The lowest slot is -333 with the push button shown and -250 without it.
            builder.Position = new VFPosition (1.5f, -333f, 0);
        }else{
            builder.Position = new VFPosition (1.5f, -250f, 0);
        }
        builder.OnClick = () => {
            // If the app identified by FACEBOOK_SCHEME is installed, the page opens through its
            // URL scheme. Otherwise it opens in the browser through FACEBOOK_URL.
            if (InstallAppInfoUtil.CheckOwn (FACEBOOK_SCHEME)) {
                Application.OpenURL (FACEBOOK_URL_SCHEME_ANDROID);
             } else {
                Application.OpenURL (FACEBOOK_URL);
             }
        };
        builder.AddSetting += (GameObject gameObject) => {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
            var dragTarget = gameObject.AddComponent<UIDragScrollView> ();
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

}

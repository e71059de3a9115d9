/*
 * Shows a web page inside a common popup. The constructor adds a background mask and a popup base,
 * and the web view itself is created inside the base only after the base's open animation ends;
 * its size and offsets come from the WebViewSize passed in. Messages from the page drive what
 * happens next: a nested popup that returns to this one on close, story-map or story session
 * values and a scene change, a challenge popup, or an external link. The private _IsDestroy flag,
 * reported through the IsDestroy hook, is how each closing path removes the panel. CloseAction
 * recreates ReturnWebView and then runs ClosePopupAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;


/// <summary>
/// ウェブビュービルダー
/// </summary>
public class WebViewBuilder : VFPanelBuilder
{
    enum WidgetDepth
    {
        Mask,
        PopupBase,
        CloseButton,
        WebView,
    }

    /// <summary>
    /// Member names are turned into strings with ToString and used as keys into the message
    /// dictionary, so each name must match the key spelling the page sends; renaming a member
    /// changes the key that is looked up.
    /// </summary>
    enum JsonKey
    {
        popup_link_url,
        status_update_flag,
        scene_name,
        story_id,
        character_profile_link_url,
        popup_size,

        //! ストーリーマップ開始パラメータ
        storymap_season_id,
        storymap_episode_id,

        //! use for buying episode animation post deal
        storymap_animation_played,
        // 疑惑とパート紹介ポップアップを起因にした店舗ページ購入後かのフラッグ
        storymap_from_doubttwo_entry,
        
        challenge_type,
    }

    /// <summary>
    /// 親のウェブビューを取得及び設定します。
    /// </summary>
    public WebViewBuilder ReturnWebView { get; set; }
    bool _IsDestroy;
    WebViewSize Size;

    /// <summary>
    /// ステータス更新を行うかを取得及び設定します。
    /// </summary>
    public bool IsStatusUpdate { get; set; }

    /// <summary>
    /// 表示するURLを取得及び設定します。
    /// </summary>
    /// <value>
    /// URL。
    /// </value>
    public string Url { get; set; }

    /// <summary>
    /// ポップアップを閉じるときの挙動を取得及び設定します。
    /// </summary>
	public Action ClosePopupAction { get; set; }


	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="webViewSize">表示するポップアップのサイズ</param>
	public WebViewBuilder(int webViewSize = 0) : base(null)
	{
		// The int is cast unchecked; every switch on Size sends any value other than News or Tall
		// to the Large layout, so an unrecognised popup_size from a page still gets a layout.
		Size = (WebViewSize)webViewSize;
		IsDestroy += () => { return _IsDestroy; };
		// Resetting the flag after destruction lets the same builder be created again later, which
		// CloseAction relies on when it calls ReturnWebView.Create() on a parent that had closed
		// itself.
		AfterDestroy += () => { _IsDestroy = false; };
		NameAndDepth = PanelDepth.CommonPopup;
		Children.Add(CreateMaskBuilder());
		// The mask is added before the popup base; the web view is not added here but under the
		// base once its animation ends.
		Children.Add(CreatePopupBaseBuilder());
	}
		
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = WidgetDepth.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        GameObject webViewObject = null;

        // OnAnimationEnd below uses the GameObject stored by this callback as the parent of the
        // web view.
        VFGameObjectBuilder webViewBuilder = new VFGameObjectBuilder((gameObject) => { webViewObject = gameObject; });
        webViewBuilder.NameAndDepth = WidgetDepth.PopupBase;
        switch(Size)
        {
            case WebViewSize.News:
                webViewBuilder.Texture = NewsTexture.NewsBackground;
                webViewBuilder.LocalPosition = new VFPosition(0, 28, 0);
                break;

            case WebViewSize.Tall:
                webViewBuilder.Texture = WebViewTexture.PopupBaseTall;
                webViewBuilder.LocalPosition = new VFPosition(0, 37, 0);
                break;

            case WebViewSize.Large:
            default:
                webViewBuilder.Sprite = PopUpAtlas.BgPopupLarge;
                webViewBuilder.LocalPosition = new VFPosition(0, 11, 0);
                break;
        }
        webViewBuilder.Animation = new PopupAnimation();
        // A fresh web-view builder is made on each call, so when this panel is recreated through
        // ReturnWebView.Create() a new web view is built and given Url again.
        webViewBuilder.OnAnimationEnd = () => { CreateWebViewBuilder().Create(webViewObject); };
        webViewBuilder.Children.Add(CreateCloseButtonBuilder());
        return webViewBuilder;
    }


	private IVFGameObjectBuilder CreateWebViewBuilder()
    {
        VFWebViewBuilder webViewBuilder = new VFWebViewBuilder();
        webViewBuilder.NameAndDepth = WidgetDepth.WebView;
        // The same scheme is stripped from the raw message in the external-link branch below,
        // together with its external_link_url query prefix.
        webViewBuilder.UrlScheme = SiteSettings.UrlScheme;
        webViewBuilder.Url = Url;
        switch(Size)
        {
            // News sets no LocalPosition, so it keeps the builder's default position, while Tall
            // and Large are shifted up by 38 and 10.
            case WebViewSize.News:
                webViewBuilder.WebViewHeight = 689;
                webViewBuilder.WebViewWidth = 400;
                break;

            case WebViewSize.Tall:
                webViewBuilder.WebViewHeight = 753;
                webViewBuilder.WebViewWidth = 450;
                webViewBuilder.LocalPosition = new VFPosition(0, 38, 0);
                break;

            case WebViewSize.Large:
            default:
                webViewBuilder.WebViewHeight = 615;
                webViewBuilder.WebViewWidth = 400;
                webViewBuilder.LocalPosition = new VFPosition(0, 10, 0);
                break;
        }
        webViewBuilder.OnRetry += WebViewUtility.Retry;
		webViewBuilder.OnReceivedMessage += (VFWebViewOperation webViewOperation, IDictionary<string, string> dic, string message) =>
		{
			// A page asks for a nested popup by sending either link key; if both are present,
			// popup_link_url wins, because TryGetValue reads it first and the profile key is read
			// only when it is absent.
			if (dic.ContainsKey(JsonKey.popup_link_url.ToString()) ||
                    dic.ContainsKey(JsonKey.character_profile_link_url.ToString()))
			{
                string url = null;
                if(dic.TryGetValue(JsonKey.popup_link_url.ToString(), out url) == false)
                {
                    url = dic[JsonKey.character_profile_link_url.ToString()];
                }
                int webViewSize = 0;
                if(dic.ContainsKey(JsonKey.popup_size.ToString()))
                {
                    // popup_size is parsed with Int32.Parse, so it must be an integer string; when
                    // the key is missing, the child uses size 0.
                    webViewSize = Int32.Parse(dic[JsonKey.popup_size.ToString()]);
                }
                var webView = new WebViewBuilder(webViewSize);
                // The child gets the link with WebCgi.AccessCodeCommonEncrypt appended, and it
                // points back to this builder so that closing it recreates this popup through
                // CloseAction.
                webView.Url = url + WebCgi.AccessCodeCommonEncrypt;
                webView.ReturnWebView = this;
                if (dic.ContainsKey(JsonKey.status_update_flag.ToString()))
                {
					webView.IsStatusUpdate = VFStringUtil.ToBool(dic[JsonKey.status_update_flag.ToString()]);
                }
                webView.Create();
                // Marking this panel for destruction after the child is created leaves only the
                // child on screen.
                _IsDestroy = true;
            }
            else
            {
                // When storymap_episode_id is present, the indexer also requires
                // storymap_season_id, storymap_animation_played and storymap_from_doubttwo_entry,
                // since a missing key makes it throw; these values reach the session before any
                // scene change below.
                if(dic.ContainsKey(JsonKey.storymap_episode_id.ToString()))
                {
                    SessionManager.StoryMap.EpisodeId = Int32.Parse(dic[JsonKey.storymap_episode_id.ToString()]);
                    SessionManager.StoryMap.SeasonId = (SeasonId)Int32.Parse(dic[JsonKey.storymap_season_id.ToString()]);
					
					// ストーリーマップ用のクリアアニメーション再生済フラグの設定
					SessionManager.StoryMap.IsClearAnimationPlayed = VFStringUtil.ToBool(dic[JsonKey.storymap_animation_played.ToString()]);
                    // 疑惑とパート紹介ポップアップを起因にした店舗ページ購入後かのフラッグ
                    SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = VFStringUtil.ToBool(dic[JsonKey.storymap_from_doubttwo_entry.ToString()]);
                }
                if(dic.ContainsKey(JsonKey.scene_name.ToString()))
                {
                    var sceneName = dic[JsonKey.scene_name.ToString()];
                    // Moving to story selection also needs story_id. The id is stored both as the
                    // current story and as the promotion story, and the current Size is saved in
                    // BackWebViewSize before the download helper runs.
                    if(sceneName == Scene.Name.SelectStory.ToString())
                    {
                        SessionManager.Story.StoryId         = int.Parse(dic[JsonKey.story_id.ToString()]);
                        SessionManager.MyPage.PromotionStoryId = SessionManager.Story.StoryId;
						SessionManager.Story.IsPromotionStoryRead = true;
                        SessionManager.MyPage.BackWebViewSize    = Size;
                        SecondDownloadBuildHelper.DownloadPromotionSelectStory();
						
						_IsDestroy = true;
                    }
                    else if(string.IsNullOrEmpty(sceneName))
                    {
						// An empty scene_name starts the current story instead of moving to a
						// named scene.
						_IsDestroy = true;
                        StoryManager.StartStory();
                    }
                    else
                    {
						Scene.Move(sceneName);
						_IsDestroy = true;
                    }
                    // Any message with scene_name ends here, so the challenge and external-link
                    // handling never run for it.
                    return;
                }
                if(dic.ContainsKey(JsonKey.challenge_type.ToString())){
                    var tabName = dic[JsonKey.challenge_type.ToString()];
                    // ReturnWebView is cleared before CloseAction so that opening a challenge tab
                    // closes this popup without recreating a parent web view; ClosePopupAction
                    // still runs. A challenge_type that matches neither tab falls through to the
                    // external-link handling.
                    ReturnWebView=null;
                    if(tabName == ChallengeTabType.Normal.ToString()){
                        ChallengePopupBuildHelper._ChallengeType=ChallengePopupBuildHelper.ChallengeType.NORMAL;
                        ChallengePopupBuildHelper.CreatePopup();
                        CloseAction();
                        return;
                    }
                    else if(tabName == ChallengeTabType.Limited.ToString()){
                        ChallengePopupBuildHelper._ChallengeType=ChallengePopupBuildHelper.ChallengeType.LIMITED;
                        ChallengePopupBuildHelper.CreatePopup();
                        CloseAction();
                        return;
                    }
                }
                // External links are attempted only while the device reports a reachable network;
                // otherwise the message has no effect. Past this check an external_link_url key is
                // required, because the indexer below throws when it is missing.
                if (ConnectionUtil.GetConnectionType() != NetworkReachability.NotReachable)
                {
                    // Two candidates: the escaped key value and the raw remainder of the message
                    // after the scheme prefix. Only the first that passes the check is opened.
                    string url1 = Uri.EscapeUriString(dic["external_link_url"]);
                    string url2 = message.Replace(SiteSettings.UrlScheme + "://?external_link_url=", string.Empty);

                    // Example: a value with a space, such as a/b c, escapes to a/b%20c and is
                    // rejected, so the raw remainder url2 is tried next; if url2 also contains a
                    // percent sign, nothing is opened.
                    if(!url1.Contains("%"))
                    {
                        VLinkPlugin.OpenStoreLink(url1, "25", SiteSettings.ContentsId, UserPrefs.DlapUid);
                    }
                    else if(!url2.Contains("%"))
                    {
                        VLinkPlugin.OpenStoreLink(url2, "25", SiteSettings.ContentsId, UserPrefs.DlapUid);
                    }
                }
            }
        };

        return webViewBuilder;
	}

    IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = WidgetDepth.CloseButton;
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        // News and Tall share the same close-button position; Large and any other size place it 5
        // units to the right and higher, at y -352.
        switch(Size)
        {
            case WebViewSize.News:
                buttonBuilder.Position = new VFPosition(0, -389, 0);
                break;

            case WebViewSize.Tall:
                buttonBuilder.Position = new VFPosition(0, -389, 0);
                break;

            case WebViewSize.Large:
            default:
                buttonBuilder.Position = new VFPosition(5, -352, 0);
                break;
        }
        buttonBuilder.SE = ResourceSE.SE_02;
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		buttonBuilder.OnClick += () => 
		{
			CloseAction();
		};
        return buttonBuilder;
    }

    /// <summary>
    /// The steps run in order: the panel is flagged first, then a parent web view, if there is one,
    /// is rebuilt, and then ClosePopupAction runs after the parent's Create call.
    /// </summary>
    void CloseAction()
    {
        _IsDestroy = true;
        if(ReturnWebView != null)
        {
            ReturnWebView.Create();
        }
        if(ClosePopupAction != null)
        {
            ClosePopupAction();
        }
    }
}

/*
 * Builds two modal popups from builder trees: a list-display caution popup and an inquiry popup
 * that hosts a web view. Both panels read the shared static IsDestroy flag through their IsDestroy
 * delegate, and buttons close a panel by setting it. CloseButtonFlag records whether the close
 * button, rather than the contact button, ended the caution popup. When the caution panel is
 * destroyed without the close button, its AfterDestroy handler opens the inquiry popup, whose
 * background creates the web view only after its opening animation ends. The flags are static, so
 * each panel builder resets them and only one of these popups is tracked at a time.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

/// <summary>
/// お問い合わせとリスト表示注意の表示関連メソッドクラス
/// </summary>
public static class AttentionPopupBuildHelper
{
  //ポップアップ用の階層
  private enum Depth
  {
    Mask, PopupBackground, ContactUs, CloseButton, Title, PopupBackgroundWebview, LabelAttentionPlist, AttentionPopup, AttentionInquirePopup, Charm
  };

  // リスト表示注意オブジェクトの終了判定フラグ
  private static bool IsDestroy;
  // 閉じるボタンの処理が実行されたかを表す判定フラグ
  private static bool CloseButtonFlag;

  // ポップアップの初期位置
  private static VFPosition PopupPosition = new VFPosition(0, 13, 0);

  // 閉じるボタンの初期位置
  private static VFPosition CloseButtonPosition = new VFPosition(5, -352, 0);

  // ポップアップの横サイズ
  private static float PopupWidth = 400;

  // ポップアップの縦サイズ
  private static float PopupHeight = 615;

  //リスト表示注意のポップアップを表示
  public static void CreateAttentionPlistPopup()
  {
    // Disables the back key while the popup is shown; passing (0, -340, 0) overrides the default
    // CloseButtonPosition of (5, -352, 0).
    VFSceneManager.IsBackKeyEnabled = false;
    CreateAttentionPanel(CreateCloseButton(new VFPosition(0, -340, 0)))
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
      .Create();
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
  }

  /// <summary>
  /// リスト表示注意のパネルを作る
  /// </summary>
  private static IVFGameObjectBuilder CreateAttentionPanel(VFButtonBuilder closeButton = null)
  {
    // Both flags are reset because they are static and may still be true from an earlier popup;
    // otherwise the new panel's IsDestroy delegate would return true from the start.
    IsDestroy = false;
    CloseButtonFlag = false;
    VFPanelBuilder builder = new VFPanelBuilder(null);
    builder.NameAndDepth = Depth.AttentionPopup;
    builder.Children.Add(CreateCommonMask());
    builder.Children.Add(CreateAttentionBackgroundBuilder(closeButton));

    // The lambda reads the field on every call, so a later click that sets IsDestroy is seen by
    // this panel.
    builder.IsDestroy += () => IsDestroy;
    // Example: tapping the contact button sets only IsDestroy, so CloseButtonFlag stays false and
    // the inquiry popup opens; tapping the close button sets both, so nothing further opens.
    builder.AfterDestroy += () =>
    {
      if (!CloseButtonFlag)
      {
        CreateInquiryWebViewPopup();
      }
    };
    return builder;
  }

  //お問い合わせポップアップのパネル表示
  public static void CreateInquiryWebViewPopup()
  {
    VFSceneManager.IsBackKeyEnabled = false;
    CreateAttentionInquirePanel(CreateCloseButton(new VFPosition(0, -340, 0))).
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
      Create();
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
  }

  /// <summary>
  /// お問い合わせのポップアップを作る
  /// </summary>
  private static IVFGameObjectBuilder CreateAttentionInquirePanel(VFButtonBuilder closeButton = null)
  {
    // Resets the same shared flags the caution panel used, so the contact button's IsDestroy =
    // true does not carry over into this new panel.
    IsDestroy = false;
    CloseButtonFlag = false;
    VFPanelBuilder builder = new VFPanelBuilder(null);
    builder.NameAndDepth = Depth.AttentionInquirePopup;
    builder.Children.Add(CreateCommonMask());
    builder.Children.Add(CreateInquiryWebViewBackgroundBuilder(closeButton));
    // No AfterDestroy handler is attached, so closing the inquiry popup opens nothing else.
    builder.IsDestroy += () => IsDestroy;
    return builder;
  }

  /// <summary>
  /// 全ポップアップ表示の共通マスク
  /// </summary>
  private static VFGameObjectBuilder CreateCommonMask()
  {
    // Full-screen sliced mask sized by ScreenUtil, added before the popup background in both
    // panels.
    return new VFGameObjectBuilder(null)
    {
      NameAndDepth = Depth.Mask,
      Sprite = StorySeekGuideAtlas.Mask,
      LocalPosition = new VFPosition(0, 0, 0),
      Height = ScreenUtil.MaskHeight,
      Width = ScreenUtil.MaskWidth,
      SpriteType = UIBasicSprite.Type.Sliced
    };
  }

  /// <summary>
  /// ポップアップ閉じる共通ボタン
  /// </summary>
  private static VFButtonBuilder CreateCloseButton(VFPosition position = null, Action action = null)
  {
    VFButtonBuilder builder = new VFButtonBuilder(null);
    builder.NameAndDepth = Depth.CloseButton;
    builder.Sprite = PopUpAtlas.ButtonPopupClose;
    // A null position falls back to CloseButtonPosition (5, -352, 0).
    if (position == null)
    {
      builder.Position = CloseButtonPosition;
    }
    else
    {
      builder.Position = position;
    }
    builder.SE = ResourceSE.SE_02;
    builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
    // The caller's action is subscribed before the flag-setting handler below.
    if (action != null)
    {
      builder.OnClick += action;
    }
    // Sets both flags so the caution panel's AfterDestroy sees a close-button exit and skips the
    // inquiry popup.
    builder.OnClick += () =>
    {
      IsDestroy = true;
      CloseButtonFlag = true;
    };
    return builder;
  }

  /// <summary>
  /// webView共通設定
  /// </summary>
  private static VFGameObjectBuilder CommonWebViewPopupSetting(Action<GameObject> callback)
  {
    // Uses the same PopupPosition as the caution background; the callback receives the created
    // GameObject.
    return new VFGameObjectBuilder(callback)
    {
      NameAndDepth = Depth.PopupBackgroundWebview,
      Sprite = PopUpAtlas.BgPopupLarge,
      Position = PopupPosition
    };
  }

  /// <summary>
  /// リスト表示注意ポップアップの背景
  /// </summary>
  private static VFGameObjectBuilder CreateAttentionBackgroundBuilder(
    VFButtonBuilder closeButton)
  {
    // Children are ordered title, message, caution icon, contact button, close button; this
    // background is 442 by 645, while the inquiry web view uses 400 by 615.
    return new VFGameObjectBuilder(null)
    {
      NameAndDepth = Depth.PopupBackground,
      Sprite = PopUpAtlas.BgPopupLarge,
      Position = PopupPosition,
      Height = 645,
      Width = 442,
      Animation = new PopupAnimation(),
      Children = {
        CreateAttentionTitleLabel(),
        CreateLabelAttention(),
        CreateCautionIcon(),
        CreateContactButton(),
        closeButton
      }
    };
  }

  /// <summary>
  /// 注意ポップアップのタイトルラベル表示
  /// </summary>
  private static VFLabelBuilder CreateAttentionTitleLabel()
  {
    return new VFLabelBuilder(null)
    {
      NameAndDepth = Depth.Title,
      Message = Message.AttentionTitle,
      FontColor = SiteSettings.SiteColor.HexToColor(),
      Font = ResourceFont.MainFont,
      FontSize = 45,
      Width = 300,
      LocalPosition = new VFPosition(0, 140, 0)
    };
  }

  /// <summary>
  /// リスト表示注意メッセージ表示
  /// </summary>
  private static VFLabelBuilder CreateLabelAttention()
  {
    return new VFLabelBuilder(null)
    {
      NameAndDepth = Depth.LabelAttentionPlist,
      Message = Message.AttentionPlistMessage,
      Font = ResourceFont.MainFont,
      FontSize = 27,
      LocalPosition = new VFPosition(0, -10, 0),
      Width = 350,
      Height = 300
    };
  }

  /// <summary>
  /// リスト表示注意！アイコン表示
  /// </summary>
  private static VFGameObjectBuilder CreateCautionIcon()
  {
    // Takes its depth from PopupDepth.CautionIcon rather than this class's Depth enum.
    return new VFGameObjectBuilder(null)
    {
      NameAndDepth = PopupDepth.CautionIcon,
      Sprite = PopUpAtlas.IconCaution,
      LocalPosition = new VFPosition(0, 230, 0)
    };
  }

  /// <summary>
  /// お問い合わせボタン
  /// </summary>
  private static VFButtonBuilder CreateContactButton()
  {
    VFButtonBuilder builder = new VFButtonBuilder(null);
    builder.NameAndDepth = Depth.ContactUs;
    builder.Sprite = HelpAndSettingAtlas.InquiryButton;
    builder.Position = new VFPosition(0, -172, 0);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
    // Only IsDestroy is set, leaving CloseButtonFlag false so AfterDestroy opens the inquiry
    // popup.
    builder.OnClick += () =>
    {
      IsDestroy = true;
    };
    return builder;
  }

  /// <summary>
  /// お問い合わせウェブビューの背景
  /// </summary>
  private static VFGameObjectBuilder CreateInquiryWebViewBackgroundBuilder(
    VFButtonBuilder closeButton)
  {
    // Assigned by the callback when the background GameObject is created, then used as the parent
    // of the web view.
    GameObject background = null;
    VFGameObjectBuilder builder = CommonWebViewPopupSetting((gameObject) => background = gameObject);
    builder.Animation = new PopupAnimation();
    builder.Children.Add(closeButton);
    // The web view is created only after the popup animation finishes and is attached to the
    // captured background object.
    builder.OnAnimationEnd = () => 
    {
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
      CreateInquiryWebViewBuilder().Create(background);
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
    };
    return builder;
  }

  /// <summary>
  /// お問い合わせボタンを押下した際に表示されるポップアップの作成
  /// </summary>
  private static IVFGameObjectBuilder CreateInquiryWebViewBuilder()
  {
    // Sized by PopupWidth and PopupHeight (400 by 615) and placed 10 units up inside the
    // background; messages from the page reach an empty handler and are ignored.
    VFWebViewBuilder builder = new VFWebViewBuilder();
    builder.Name = "WebView";
    builder.Url = WebCgi.Inquire.UrlWithParams;
    builder.LocalPosition = new VFPosition(0, 10, 0);
    builder.IsTransparent = true;
    builder.UrlScheme = SiteSettings.UrlScheme;
    builder.WebViewHeight = PopupHeight;
    builder.WebViewWidth = PopupWidth;
    builder.OnRetry += WebViewUtility.Retry;
    builder.OnReceivedMessage += (webViewOperation, dic, message) => { };

    return builder;
  }
}

/*
 * Builds a modal consent popup: a full-screen mask, then a large background holding a title, a
 * divider, two scrolling text areas (policy and privacy policy) each with an agree checkbox, and
 * agree and disagree buttons. CreatePanel resets the static state and stores the DTO and callback,
 * which the scroll views' setup lambdas read later to lay out one label per text entry. The
 * checkboxes flip two static flags, and the check marks' visibility and the agree button's enabled
 * state are read back from those flags. Pressing agree runs the callback and raises
 * IsPopupPanelDestroy, which the panel's IsDestroy delegate reports. All state is static, so a new
 * CreatePanel call overwrites whatever an earlier popup left behind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class PolicyPopupBuildHeler {
  /// <summary>
  /// Shared by both scroll-area backgrounds and both scroll views, so the text areas and their
  /// frames stay the same width.
  /// </summary>
  private const int ScrollViewWidth = 380;
  /// <summary>
  /// Each scroll view is one unit shorter than its background sprite, which is 231 here and 161 for
  /// the privacy area.
  /// </summary>
  private const int PolicyScrollViewHeight = 230;
  private const int PrivacyPolicyScrollViewHeight = 160;

  /// <summary>
  /// These four are filled in by AddSetting lambdas as the objects are created. The scrollbar
  /// setups and ShowScrollBar read the scroll objects, so they throw if they run before the
  /// matching scroll view's setting.
  /// </summary>
  private static GameObject PolicyScrollObject;
  private static GameObject PolicyScrollbarPrefabObject;
  private static GameObject PrivacyPolicyScrollObject;
  private static GameObject PrivacyPolicyScrollbarPrefabObject;

  /// <summary>
  /// The text lists are not read when the builders are made. They are read only when the scroll
  /// views' AddSetting runs, so this must hold the current DTO at that time.
  /// </summary>
  private static PolicyDto PolicyDto;
  public static GameObject PopupBackgroundPanelGameObject = null;

  private static bool IsDetail;
  /// <summary>
  /// Only the agree button sets this to true. CreatePanel resets it, so a fresh panel is not
  /// destroyed at once by a stale flag.
  /// </summary>
  public static bool IsPopupPanelDestroy = false;
  private static Action Callback;

  /// <summary>
  /// Toggled by the policy checkbox. The policy check mark's visibility and the agree button's
  /// enabled state both read it.
  /// </summary>
  private static bool IsAgreePolicy = false;

  /// <summary>
  /// Same role for the privacy checkbox. Agree is enabled only when both flags are true.
  /// </summary>
  private static bool IsAgreePrivacyPolicy = false;

  /// <summary>
  /// Resets both agreement flags and the destroy flag so every new popup starts unchecked and open.
  /// The panel's children are the mask, then the popup body.
  /// </summary>
  public static IVFPanelBuilder CreatePanel(PolicyDto policy, Action callback) {
    Callback = callback;
    IsPopupPanelDestroy = false;
    IsAgreePolicy = false;
    IsAgreePrivacyPolicy = false;
    PolicyDto = policy;

    var builder = new VFPanelBuilder();
      var buildgroup = builder;

      buildgroup.NameAndDepth    = PanelDepth.PolicyPopup;
      buildgroup.Children.Add(CreateCommonMask());
      buildgroup.Children.Add(CreatePolicyDetailPopupBuilder());
      // Checked by the panel framework each time it asks whether to close. It returns the flag's
      // current value, not the value at build time.
      buildgroup.IsDestroy += () => IsPopupPanelDestroy;
    return builder;
  }

  /// <summary>
  /// ScrollArea, PolicyDetailLabel, CheckBox and Check are each shared by the matching elements of
  /// the policy and privacy areas.
  /// </summary>
  enum Depth {
    Mask = 0,
    PolicyDetailBackground = 1,
    ScrollArea = 2,
    Line = 3,
    DetailCharm = 4,
    PolicyDetailButton = 5,
    PolicyDetailTitleLabel = 6,
    PolicyDetailLabel = 7,
    ScrollbarPrefab = 8,
    PolicyAgreeLabel = 9,
    PrivacyPolicyAgreeLabel = 10,
    CheckBox = 11,
    Check = 12,
    DisagreeLabel = 13
  }

  /// <summary>
  /// Sliced so one small sprite can stretch to the full mask size given by ScreenUtil.
  /// </summary>
  private static VFGameObjectBuilder CreateCommonMask() {
    return new VFGameObjectBuilder {
      NameAndDepth = Depth.Mask,
        Sprite = PopUpAtlas.CommonMaskBackground,
        LocalPosition = new VFPosition(0, 0, 0),
        Height = ScreenUtil.MaskHeight,
        Width = ScreenUtil.MaskWidth,
        SpriteType = UIBasicSprite.Type.Sliced
    };
  }

  /// <summary>
  /// With the pivot set to Top, the y of 288 places the charm's top edge rather than its center.
  /// </summary>
  private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder() {
    return new VFGameObjectBuilder {
      NameAndDepth = Depth.DetailCharm,
        Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
        Position = new VFPosition(-196.5f, 288, 0),
        AddSetting = (GameObject gameObject) => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
          },
        Animation = new CharmLeftAnimation(),
    };
  }

  /// <summary>
  /// ResizeFreely with one line lets the title widen past 90 to fit its text.
  /// </summary>
  private static VFLabelBuilder CreateTitleLabel() {
    return new VFLabelBuilder {
      NameAndDepth = Depth.PolicyDetailTitleLabel,
        Message = Message.PolicyTitle,
        Font = ResourceFont.MainFont,
        Overflow = UILabel.Overflow.ResizeFreely,
        FontSize = 25,
        MaxLine = 1,
        LocalPosition = new VFPosition (0, 286, 0),
        Height = 25,
        Width = 90
    };
  }

  /// <summary>
  /// The body's children are the title, both buttons, the line, the two scroll areas and the charm.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyDetailPopupBuilder() {
    var builder = new VFGameObjectBuilder();

      var buildgroup = builder;

      buildgroup.Sprite         = PopUpAtlas.BgPopupLarge;
      buildgroup.NameAndDepth   = Depth.PolicyDetailBackground;
      buildgroup.Animation      = new PopupAnimation();
      buildgroup.Children.Add(CreateTitleLabel());
      buildgroup.Children.Add(CreatePolicyAgreeButtonBuilder());
      buildgroup.Children.Add(CreatePolicyDisagreeButtonBuilder());
      buildgroup.Children.Add(CreateLineBuilder());
      buildgroup.Children.Add(CreatePolicyScrollAreaImageBuilder());
      buildgroup.Children.Add(CreatePrivacyPolicyScrollAreaImageBuilder());
      buildgroup.Children.Add(CreateCharmKnigtLeftBuilder());
      buildgroup.Animation      = new PopupAnimation();
    return builder;
  }

  private static IVFGameObjectBuilder CreateLineBuilder() {
    return new VFGameObjectBuilder {
      NameAndDepth = Depth.Line,
        Sprite = PopUpAtlas.PolicyLine,
        SpriteType = UIBasicSprite.Type.Sliced,
        ChangeColor = SiteSettings.SiteColorMain,
        LocalPosition = new VFPosition(0, 268, 0),
        Width = 400
    };
  }

  /// <summary>
  /// The children list puts the scroll view ahead of the scrollbar prefab, whose setup reads the
  /// scroll object that the view's setting stores.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyScrollAreaImageBuilder() {
    return new VFGameObjectBuilder {
      NameAndDepth = Depth.ScrollArea,
        Sprite = PopUpAtlas.PolicyScrollAreaBackGround,
        LocalPosition = new VFPosition(0, 135, 0),
        Width = ScrollViewWidth,
        Height = 231,
        SpriteType = UIBasicSprite.Type.Sliced,
        Children = {
          CreatePolicyScrollViewBuilder(),
          CreatePolicyScrollBarPrefabBuilder(),
          CreatePolicyAgreeLabel(),
          CreatePolicyCheckBoxBuilder()
    }
    };
  }

  /// <summary>
  /// DisableDragIfFits stops dragging when the stacked labels fit inside the 230-high view.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyScrollViewBuilder() {
    var builder = new VFScrollViewBuilder();
      var buildgroup = builder;
      buildgroup.NameAndDepth = PanelDepth.PolicyPopupScrollView;
      buildgroup.Height = PolicyScrollViewHeight;
      buildgroup.Width = ScrollViewWidth;
      buildgroup.MarginTop = 10000;
      buildgroup.MarginBottom = 10000;
      buildgroup.DisableDragIfFits = true;
      buildgroup.AddSetting += (GameObject gameObject) => {
          PolicyScrollObject = gameObject;
          var history = 0;
          var position = Vector3.zero;
          var count = 0;
          // The first label keeps the position its builder gave it. Each later label is set below
          // the one before, at half the previous height plus half its own. An empty list creates
          // no labels.
          foreach (var policyText in PolicyDto.PolicyTextList)
          {
            var policyDetailLabelBuilder = CreatePolicyDetailLabel(policyText);

            GameObject currentLabelObj = null;
            // currentLabelObj is used right after Create returns, so the callback must already
            // have run by then.
            policyDetailLabelBuilder.Create(
                      PolicyScrollObject,
                      (gameobject) => currentLabelObj = gameobject
            );

            if (count > 0) {
              // All values are ints, so each halving truncates. For example, with a previous
              // height of 100 and a current height of 60, the offset is 50 + 30 = 80,
              // so the label sits 80 below the previous one.
              var result = history / 2 + policyDetailLabelBuilder.Height / 2;
              // The two-argument Vector3 sets x and z to 0, so each later label is centered
              // horizontally.
              currentLabelObj.transform.localPosition = new Vector3(0, position.y - result);
            }
            // The previous height and position are kept for the next label's offset.
            history = policyDetailLabelBuilder.Height;
            position = currentLabelObj.transform.localPosition;
            count ++;
          }
        };
    return builder;
  }

  /// <summary>
  /// A fixed 350 width inside the 380 view with ResizeHeight overflow wraps the text, and the
  /// label's height grows with its line count.
  /// </summary>
  private static VFLabelBuilder CreatePolicyDetailLabel(string policyText) {
    var builder = new VFLabelBuilder();

      var buildgroup = builder;
      buildgroup.NameAndDepth   = Depth.PolicyDetailLabel;
      buildgroup.Message        = new VFMessage(policyText);
      buildgroup.Font           = ResourceFont.MainFont;
      buildgroup.FontSize       = 14;
      buildgroup.Width          = 350;
      buildgroup.FontColor      = Color.black;
      buildgroup.Overflow       = UILabel.Overflow.ResizeHeight;
      buildgroup.Alignment      = NGUIText.Alignment.Left;
      // NGUI needs a collider for the label to receive drags, and UIDragScrollView passes those
      // drags on so dragging the text scrolls the view. The collider takes the builder's Width and
      // Height at setting time.
      buildgroup.AddSetting += (GameObject gameObject) => {
          var collider = gameObject.AddComponent<BoxCollider>();
          collider.size = new Vector3 (builder.Width, builder.Height, 1);
          gameObject.AddComponent<UIDragScrollView>();
        };
    return builder;
  }

  /// <summary>
  /// The x of 182 puts the bar near the right edge of the 380-wide area, whose half-width is 190.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyScrollBarPrefabBuilder () {
    var builder = new VFPrefabBuilder();
      var buildgroup = builder;
      buildgroup.Prefab = new LoadVerticalScrollbarPrefab();
      buildgroup.LocalPosition = new VFPosition(182f, 1f, 0f);
      buildgroup.NameAndDepth = Depth.ScrollbarPrefab;
      // The scrollbar is given depths 79 and 80 so its foreground draws above its background. It
      // is then bound to the view, and ResetPosition sets the view and bar to their starting
      // position.
      buildgroup.AddSetting += (GameObject gameObject) => {
          PolicyScrollbarPrefabObject = gameObject;
          var view = PolicyScrollObject.GetComponent<UIScrollView>();
          var sprite = PolicyScrollbarPrefabObject.GetComponent<UISprite>();
          sprite.height = 205;
          var bar = PolicyScrollbarPrefabObject.GetComponent<UIScrollBar>();
          var widget = PolicyScrollbarPrefabObject.GetComponent<UIWidget>();
          widget.depth = 79;
          widget = PolicyScrollbarPrefabObject.transform.FindChild ("Foreground").gameObject.GetComponent<UIWidget>();
          widget.depth = 80;
          view.verticalScrollBar = bar;
          view.ResetPosition();
        };
    return builder;
  }

  /// <summary>
  /// The label sits at the same y of -132 as the checkbox, to its right.
  /// </summary>
  private static VFLabelBuilder CreatePolicyAgreeLabel() {
    return new VFLabelBuilder {
      NameAndDepth = Depth.PolicyAgreeLabel,
        Message = Message.PolicyAgree,
        FontSize = 16,
        MaxLine = 1,
        Height = 25,
        Width = 320,
        Alignment = NGUIText.Alignment.Left,
        LocalPosition = new VFPosition (0, -132, 0)
    };
  }

  /// <summary>
  /// The box sprite is only 18 by 18. Turning off autoResizeBoxCollider keeps NGUI from shrinking
  /// the collider back to the sprite's size, so the 300 by 50 collider also takes taps on the agree
  /// text beside it.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyCheckBoxBuilder () {
    var builder = new VFButtonBuilder();
    var buildGroup = builder;
    buildGroup.NameAndDepth = Depth.CheckBox;
    buildGroup.Sprite = PopUpAtlas.CheckBoxBackground;
    buildGroup.LocalPosition = new VFPosition(-174, -132, 0f);
    buildGroup.SpriteType = UIBasicSprite.Type.Sliced; 
    buildGroup.Width = 18;
    buildGroup.Height = 18;
    buildGroup.SE            = ResourceSE.SE_01;

    buildGroup.AddSetting += (gameobject) => {
      var sprite = gameobject.GetComponent<UISprite>();
      sprite.autoResizeBoxCollider = false;
      var bc     = gameobject.GetComponent<BoxCollider>();
      bc.size    = new Vector3(300f, 50f, 1f);
    };
    // Each click flips the flag, so two clicks leave it unchanged.
    buildGroup.OnClick += () => {
      IsAgreePolicy = !IsAgreePolicy;
    };
    buildGroup.Children.Add(CreatePolicyCheckBuilder());
    return builder;
  }

  /// <summary>
  /// The check has no collider, so taps reach the checkbox under it. Its visibility follows
  /// IsAgreePolicy.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyCheckBuilder() {
    var builder = new VFGameObjectBuilder();

    var buildGroup = builder;
    buildGroup.NameAndDepth   = Depth.Check;
    buildGroup.Sprite         = PopUpAtlas.CheckBoxCheck;
    buildGroup.LocalPosition  = new VFPosition(0f, 2f, 0f);
    buildGroup.HasBoxCollider = false;
    buildGroup.IsVisible += () => IsAgreePolicy;

    return builder;
  }

  /// <summary>
  /// Mirrors the policy area below it at y -108, with a shorter height and its own scroll view,
  /// scrollbar, label and checkbox.
  /// </summary>
  private static IVFGameObjectBuilder CreatePrivacyPolicyScrollAreaImageBuilder() {
    return new VFGameObjectBuilder {
      NameAndDepth = Depth.ScrollArea,
        Sprite = PopUpAtlas.PolicyScrollAreaBackGround,
        LocalPosition = new VFPosition(0, -108, 0),
        Width = ScrollViewWidth,
        Height = 161,
        SpriteType = UIBasicSprite.Type.Sliced,
        Children = {
          CreatePrivacyPolicyScrollViewBuilder(),
          CreatePrivacyPolicyScrollBarPrefabBuilder(),
          CreatePrivacyPolicyAgreeLabel(),
          CreatePrivacyPolicyCheckBoxBuilder()
    }
    };
  }

  /// <summary>
  /// Same layout loop as the policy view, but it reads PrivacyPolicyTextList and stores
  /// PrivacyPolicyScrollObject.
  /// </summary>
  private static IVFGameObjectBuilder CreatePrivacyPolicyScrollViewBuilder() {
    var builder = new VFScrollViewBuilder();
      var buildgroup = builder;
      buildgroup.NameAndDepth = PanelDepth.PolicyPopupScrollView;
      buildgroup.Height = PrivacyPolicyScrollViewHeight;
      buildgroup.Width = ScrollViewWidth;
      buildgroup.MarginTop = 10000;
      buildgroup.MarginBottom = 10000;
      buildgroup.DisableDragIfFits = true;
      buildgroup.AddSetting += (GameObject gameObject) => {
          PrivacyPolicyScrollObject = gameObject;
          var history = 0;
          var position = Vector3.zero;
          var count = 0;
          foreach (var policyText in PolicyDto.PrivacyPolicyTextList)
          {
            var policyDetailLabelBuilder = CreatePrivacyPolicyDetailLabel(policyText);

            GameObject currentLabelObj = null;
            policyDetailLabelBuilder.Create(
                      PrivacyPolicyScrollObject,
                      (gameobject) => currentLabelObj = gameobject
            );

            if (count > 0) {
              // Same truncating integer offset as the policy list. For example, previous 40 and
              // current 80 give 20 + 40 = 60.
              var result = history / 2 + policyDetailLabelBuilder.Height / 2;
              currentLabelObj.transform.localPosition = new Vector3(0, position.y - result);
            }
            history = policyDetailLabelBuilder.Height;
            position = currentLabelObj.transform.localPosition;
            count ++;
          }
        };
    return builder;
  }

  private static VFLabelBuilder CreatePrivacyPolicyDetailLabel(string privacyPolicyText) {
    var builder = new VFLabelBuilder();

      var buildgroup = builder;
      buildgroup.NameAndDepth 	= Depth.PolicyDetailLabel;
      buildgroup.Message 		  = new VFMessage(privacyPolicyText);
      buildgroup.Font 			  = ResourceFont.MainFont;
      buildgroup.FontSize 		= 14;
      buildgroup.Width 			  = 350;
      buildgroup.FontColor 		= Color.black;
      buildgroup.Overflow 		= UILabel.Overflow.ResizeHeight;
      buildgroup.Alignment 		= NGUIText.Alignment.Left;
      buildgroup.AddSetting += (GameObject gameObject) => {
          var collider = gameObject.AddComponent<BoxCollider>();
          collider.size = new Vector3 (builder.Width, builder.Height, 1);
          gameObject.AddComponent<UIDragScrollView>();
        };

    return builder;
  }

  /// <summary>
  /// Bound to the privacy scroll view; the bar is 135 high to fit the 160-high view.
  /// </summary>
  private static IVFGameObjectBuilder CreatePrivacyPolicyScrollBarPrefabBuilder () {
    var builder = new VFPrefabBuilder();
      var buildgroup = builder;
      buildgroup.Prefab 				= new LoadVerticalScrollbarPrefab();
      buildgroup.LocalPosition 	= new VFPosition (182f, 1f, 0f);
      buildgroup.NameAndDepth 	= Depth.ScrollbarPrefab;
      buildgroup.AddSetting += (GameObject gameObject) => {
          PrivacyPolicyScrollbarPrefabObject 	= gameObject;
          var view 						= PrivacyPolicyScrollObject.GetComponent<UIScrollView>();
          var sprite 						= PrivacyPolicyScrollbarPrefabObject.GetComponent<UISprite>();
          sprite.height 						= 135;
          var bar 							= PrivacyPolicyScrollbarPrefabObject.GetComponent<UIScrollBar>();
          var widget 							= PrivacyPolicyScrollbarPrefabObject.GetComponent<UIWidget>();
          widget.depth 					   = 79;
          widget 							       = PrivacyPolicyScrollbarPrefabObject.transform.FindChild ("Foreground").gameObject.GetComponent<UIWidget>();
          widget.depth 					   = 80;
          view.verticalScrollBar 		= bar;
          view.ResetPosition();
        };
    return builder;
  }

  /// <summary>
  /// Placed at y -97, level with the privacy checkbox.
  /// </summary>
  private static VFLabelBuilder CreatePrivacyPolicyAgreeLabel() {
    return new VFLabelBuilder {
      NameAndDepth = Depth.PrivacyPolicyAgreeLabel,
        Message = Message.PrivacyPolicyAgree,
        FontSize = 16,
        MaxLine = 1,
        Height = 25,
        Width = 320,
        Alignment = NGUIText.Alignment.Left,
        LocalPosition = new VFPosition (0, -97, 0)
    };
  }

  /// <summary>
  /// Same enlarged-collider checkbox as the policy one, toggling IsAgreePrivacyPolicy instead.
  /// </summary>
  private static IVFGameObjectBuilder CreatePrivacyPolicyCheckBoxBuilder () {
    var builder = new VFButtonBuilder();
    var buildGroup = builder;
    buildGroup.NameAndDepth 	 = Depth.CheckBox;
    buildGroup.Sprite 			   = PopUpAtlas.CheckBoxBackground;
    buildGroup.LocalPosition 	 = new VFPosition(-174, -97, 0f);
    buildGroup.SpriteType 		 = UIBasicSprite.Type.Sliced; 
    buildGroup.Width 			     = 18;
    buildGroup.Height 			   = 18;
    buildGroup.SE                = ResourceSE.SE_01;

    buildGroup.AddSetting += (gameobject) => {
      var sprite = gameobject.GetComponent<UISprite>();
      sprite.autoResizeBoxCollider = false;
      var bc     = gameobject.GetComponent<BoxCollider>();
      bc.size    = new Vector3(300f, 50f, 1f);
    };
    buildGroup.OnClick += () => {
      IsAgreePrivacyPolicy = !IsAgreePrivacyPolicy;
    };
    buildGroup.Children.Add(CreatePrivacyPolicyCheckBuilder());
    return builder;
  }

  private static IVFGameObjectBuilder CreatePrivacyPolicyCheckBuilder() {
    var builder = new VFGameObjectBuilder();

    var buildGroup = builder;
    buildGroup.NameAndDepth 	= Depth.Check;
    buildGroup.Sprite 			  = PopUpAtlas.CheckBoxCheck;
    buildGroup.LocalPosition 	= new VFPosition(0f, 2f, 0f);
    buildGroup.HasBoxCollider 	= false;
    buildGroup.IsVisible += () => IsAgreePrivacyPolicy;

    return builder;
  }

  /// <summary>
  /// The callback runs before the destroy flag is set, and a null callback is skipped, so the panel
  /// closes either way.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyAgreeButtonBuilder() {
    var builder = new VFButtonBuilder();

    var buildGroup                = builder;
    buildGroup.Sprite             = PopUpAtlas.PolicyAgreeButton;
    buildGroup.SE                 = ResourceSE.SE_01;
    buildGroup.NameAndDepth       = Depth.PolicyDetailButton;
    buildGroup.LocalPosition      = new VFPosition(-88, -265, 0f);
    buildGroup.OnClick            = () => {
      if (Callback != null) {
        Callback();
      }
      IsPopupPanelDestroy = true;
    };
    buildGroup.AddSetting         += ButtonUtility.PressedScaleUpEffect;
    // The button stays disabled until both checkboxes are ticked.
    buildGroup.IsEnabled += () => {
      return IsAgreePolicy && IsAgreePrivacyPolicy;
    };
    return builder;
  }

  /// <summary>
  /// Disagree only opens a common OK popup with the disagree message. It does not set
  /// IsPopupPanelDestroy, so the policy popup stays open beneath it.
  /// </summary>
  private static IVFGameObjectBuilder CreatePolicyDisagreeButtonBuilder() {
    var builder = new VFButtonBuilder();

    var buildGroup                = builder;
    buildGroup.Sprite             = PopUpAtlas.PolicyDisagreeButton;
    buildGroup.SE                 = ResourceSE.SE_01;
    buildGroup.NameAndDepth       = Depth.PolicyDetailButton;
    buildGroup.LocalPosition      = new VFPosition(88, -265, 0f);
    buildGroup.OnClick            = () => {
      PopupBuildHelper.CreateCommonOKPopup (CreatePopupLabelBuilderList (), null, null, PopUpAtlas.CommonMaskBackground);
    };
    buildGroup.AddSetting         += (GameObject gameObject) => {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    return builder;
  }

  /// <summary>
  /// Up to 8 lines in a 300 by 55 box, used as the body of the disagree popup.
  /// </summary>
  private static VFLabelBuilder CreateDisagreeLabel() {
    return new VFLabelBuilder {
      NameAndDepth = Depth.DisagreeLabel,
        Message = Message.PolicyDisagree,
        Font = ResourceFont.MainFont,
        FontSize = 18,
        MaxLine = 8,
        LocalPosition = new VFPosition(-1.5f, 18, 0),
        Height = 55,
        Width = 300
    };

  }

  private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList() {
    IList<IVFGameObjectBuilder> labelBuilders = new List<IVFGameObjectBuilder>();
    labelBuilders.Add(CreateDisagreeLabel());
    return labelBuilders;
  }

  /// <summary>
  /// In a Unity coroutine each yield of 0 waits one frame, so this waits 10 frames and then
  /// refreshes both scrollbars. Both scroll objects must already be set.
  /// </summary>
  private static IEnumerator ShowScrollBar() {
    for (var i = 0; i < 10; i++) {
      yield return 0;
    }
    PolicyScrollObject.GetComponent<UIScrollView>().UpdateScrollbars();
    PrivacyPolicyScrollObject.GetComponent<UIScrollView>().UpdateScrollbars();
  }
}

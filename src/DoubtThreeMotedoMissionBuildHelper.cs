/*
 * Builds the mission-clear popup and the clear animation that follows it, using builder objects.
 * CreateMotedoMissionClearPopup uses CreatePanel to put together a mask, a framed background
 * carrying a charm, a title and an OK button. Pressing OK closes that popup and calls
 * ClearAnimation. ClearAnimation builds a panel holding the clear prefab and a full-screen mask,
 * and sets the scene's SceneDestroyFlag. Each panel is removed through a polled IsDestroy
 * delegate: the popup's reads a captured local, and the animation panel's reads the static
 * AnimationDestroyFlag, which the prefab sets when its animation ends, just before the story
 * continues.
 */
using System.Collections;
using LANNEZO.Core;
using UnityEngine;
public static class DoubtThreeMotedoMissionBuildHelper {
    /// <summary>
    /// Values passed as NameAndDepth to the child builders of the popup and the clear animation.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        Charm,
        Title,
        OKButton,
        AnimationPrefab,
        AnimationMask
    }
    /// <summary>
    /// Polled by the clear animation panel's IsDestroy. It is reset to false each time that panel
    /// is built and set true when the clear prefab's animation ends. It is separate from the scene
    /// class's field of the same name.
    /// </summary>
    public static bool AnimationDestroyFlag;
    /// <summary>
    /// When isFromAppealTime is true, pressing OK also marks the appeal-time result screen for
    /// removal. The background call passes height 272 and width 400, in that parameter order.
    /// </summary>
    public static void CreateMotedoMissionClearPopup(bool isFromAppealTime = false) {
        CreatePanel(
            CreateCommonMask(),
            CreateCommonBackground(272, 400),
            CreateTitleLabel(new VFPosition(0, 90), Message.MotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
            CreateCommonOKButton(new VFPosition(6, 7),
            delegate {
                if (isFromAppealTime) {
                    AppealTimeResultBuildHelper.IsDestroy = true;
                }
                ClearAnimation();
            },
            MotedoMissionAtlas.PopupButton, 240, 58)).Create();
    }
    /// <summary>
    /// Public so the scene's challenge button can start the same animation without the popup.
    /// Setting SceneDestroyFlag makes the scene's background panel report itself as destroyable.
    /// </summary>
    public static void ClearAnimation() {
        CreateClearAnimationMaskPanelBuilder().Create();
        DoubtThreeMotedoMissionScene.SceneDestroyFlag = true;
    }
    /// <summary>
    /// Title, button and callback are attached to the background rather than to the panel, so they
    /// need a non-null background.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background,
    VFLabelBuilder title = null, VFButtonBuilder okButton = null, System.Action callback = null) {
        // Captured by both delegates below: the OK click clears it, and the panel's IsDestroy then
        // returns true, so each popup closes itself without a shared flag.
        bool isExist = true;
        System.Action poolAction = delegate {
            isExist = false;
        };
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.CommonPopup;

        if (mask != null) {
            panel.Children.Add(mask);
        }

        if (background != null) {
            panel.Children.Add(background);
        }

        if (title != null) {
            background.Children.Add(title);
        }

        if (okButton != null) {
            // Runs on the same click as the action given to CreateCommonOKButton.
            okButton.OnClick += poolAction;
            background.Children.Add(okButton);
        }

        if (callback != null) {
            // The callback, when given, runs after the background is destroyed, not on click.
            background.AfterDestroy += callback;
        }

        panel.IsDestroy += delegate { return !isExist; };
        return panel;
    }
    /// <summary>
    /// A sliced sprite lets the mask stretch to ScreenUtil's mask size.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null) {
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.Mask,
            Sprite = StorySeekGuideAtlas.Mask,
            LocalPosition = new VFPosition(0f, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width) {
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0f, 50f),
            Height = height,
            Width = width,
            Animation = new PopupAnimation(),
            Children = {
                CreateCharmBuilder()
            }
        };
    }
    /// <summary>
    /// The message is wrapped in bold tags inside a fixed 400 by 200 box of up to three lines. If
    /// cl is omitted, the default Color struct, with all channels zero, is used.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = new Color(), int fontSize = 28) {
        return new VFLabelBuilder() {
            NameAndDepth = Depth.Title,
            Position = position,
            Message = StringUtil.AddBoldTags(message),
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            Style = FontStyle.Normal,
            MaxLine = 3,
            FontColor = cl
        };
    }
    /// <summary>
    /// The sprite falls back to PopUpAtlas.Back. A width or height of zero or less leaves the
    /// builder's own size unchanged. The clear popup passes 240 by 58.
    /// </summary>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, System.Action action = null, IVFSprite sprite = null,
                                                 int width = 150, int height = 50) {
        var okButton = new VFButtonBuilder();
        okButton.NameAndDepth = Depth.OKButton;
        okButton.Sprite = sprite ?? PopUpAtlas.Back;
        okButton.Position = position;
        if (width > 0) {
            okButton.Width = width;
        }

        if (height > 0) {
            okButton.Height = height;
        }

        okButton.SE = ResourceSE.SE_01;

        if (action != null) {
            okButton.OnClick += action;
        }

        return okButton;
    }
    private static IVFGameObjectBuilder CreateCharmBuilder() {
        // The top pivot makes Position place the charm's top centre, so the sprite hangs down from
        // (-146.5, 140) on the background.
        return new VFGameObjectBuilder(gameObject => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        }) {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140f),
            Animation = new CharmLeftAnimation()
        };
    }
    private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder() {
        // Reset before the panel is built so that a true left over from an earlier clear animation
        // does not remove this one at once.
        AnimationDestroyFlag = false;

        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter;
        panel.Position = new VFPosition(0, 0);

        panel.Children.Add(CreateClearPrefabBuilder());
        panel.Children.Add(CreateAnimationMaskPanel());

        panel.IsDestroy += delegate { return AnimationDestroyFlag; };

        return panel;
    }
    private static IVFGameObjectBuilder CreateClearPrefabBuilder() {
        var prefab = new VFPrefabBuilder(gameObject => {

            var controller = gameObject.GetComponentInChildren<VFAnimationController>();
            // When the animation ends, the indicator is switched off then on, the scene is told to
            // show its start animation again on its next build, this panel becomes destroyable,
            // and the story continues.
            controller.OnAnimationEnd += delegate {
                //Begin→クリア
                SessionManager.Story.IsShowIndicator = false;
                SessionManager.Story.IsShowIndicator = true;
                DoubtThreeMotedoMissionScene.IsStartAnimationEnd = false;
                AnimationDestroyFlag = true;
                StoryManager.ContinueStory();

            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // Started on the scene controller, because a static class has no MonoBehaviour to run
            // a coroutine on.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        }) {
            Prefab = new MotedoMissionClearPrefab(),
            NameAndDepth = Depth.AnimationPrefab,
            UpdateScale = () => Vector3.one
        };
        return prefab;
    }
    /// <summary>
    /// A separate EffectMask panel holding a display-sized object with no sprite, placed beside the
    /// clear prefab.
    /// </summary>
    private static IVFPanelBuilder CreateAnimationMaskPanel() {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.EffectMask;
        panel.Position = new VFPosition(0, 0);
        panel.Children.Add(CreateAnimationMaskBuilder());
        return panel;
    }
    private static IVFGameObjectBuilder CreateAnimationMaskBuilder() {
        return new VFGameObjectBuilder() {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
    }
    /// <summary>
    /// Waits 0.1 seconds after the prefab is built, then plays the Animation's assigned clip by its
    /// name.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation) {
        yield return new WaitForSeconds(0.1f);
        animation.Play(animation.clip.name);
    }

}

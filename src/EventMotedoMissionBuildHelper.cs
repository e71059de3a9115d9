/*
 * Builds the motedo-mission clear popup and the clear effect that follows it.
 * CreateEventMotedoMissionClearPopup uses CreatePanel to assemble a CommonPopup panel from a mask,
 * a background with a decorative charm, a site-colored title and an OK button. Pressing OK makes
 * that panel report itself destroyable and calls ClearAnimation. ClearAnimation builds a second
 * panel that holds a confetti prefab and a full-screen mask, and it sets
 * EventMotedoMissionScene.SceneDestroyFlag. The second panel stays until the prefab's
 * animation-end handler sets the shared AnimationDestroyFlag. That handler also clears
 * EventMotedoMissionScene.IsStartAnimationEnd and continues the story.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// モテ度ミッションのビルダー.
/// </summary>
public static class EventMotedoMissionBuildHelper
{
    /// <summary>
    /// False from the moment the effect panel is built until its confetti animation ends; the
    /// effect panel's IsDestroy check reads it.
    /// </summary>
    public static bool AnimationDestroyFlag;

    /// <summary>
    /// モテ度ミッションクリアポップアップ用ビルダー.
    /// </summary>
    public static void CreateEventMotedoMissionClearPopup(bool isFromAppealTime = false)
    {
        // The background is 272 high and 400 wide (the height is passed first). The title sits at
        // y 90 in size 22, and the OK button uses the mission sprite at 240 by 58.
        CreatePanel(
            CreateCommonMask(),
            CreateCommonBackground(272, 400),
            CreateTitleLabel(new VFPosition(0, 90, 0), Message.EventMotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
            CreateCommonOKButton(new VFPosition(6, 7, 0), () =>
                {
                    // When the popup was opened from appeal time, the appeal-time result popup is
                    // also marked for destruction before the effect starts.
                    if (isFromAppealTime)
                    {
                        AppealTimeResultBuildHelper.IsDestroy = true;
                    }

                    // This action was attached to OnClick before CreatePanel adds its own handler,
                    // so ClearAnimation runs first and the popup is marked closed afterwards.
                    ClearAnimation();
                }, EventMotedoMissionAtlas.PopupButton, 240, 58)
        ).Create();
    }

    /// <summary>
    /// モテ度ミッションクリアアニメーション実行.
    /// </summary>
    public static void ClearAnimation()
    {
        // クリアアニメーション演出開始
        CreateClearAnimationMaskPanelBuilder().Create();

        // シーンBuilder待機フラグ
        EventMotedoMissionScene.SceneDestroyFlag = true;
    }

    /// <summary>
    /// パネルを生成.
    /// </summary>
    /// <returns>The panel.</returns>
    /// <param name="mask">マスク.</param>
    /// <param name="background">背景.</param>
    /// <param name="title">タイトル.</param>
    /// <param name="okButton">OKボタン.</param>
    /// <param name="callback">閉じた時のコールバック.</param>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask,
        VFGameObjectBuilder background,
        VFLabelBuilder title = null,
        VFButtonBuilder okButton = null,
        Action callback = null)
    {
        // isExist is captured by both lambdas: pressing the button sets it to false, and IsDestroy
        // then returns true. Without a button, the panel never reports itself destroyable.
        var isExist = true;
        Action action = () => { isExist = false; };

        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup
        };

        if (mask != null)
        {
            panelBuilder.Children.Add(mask);
        }

        if (background != null)
        {
            panelBuilder.Children.Add(background);
        }

        // The title, button and callback are all added to the background, so the background must
        // be non-null whenever any of them is given.
        if (title != null)
        {
            background.Children.Add(title);
        }

        if (okButton != null)
        {
            // Appended after any action set in CreateCommonOKButton, so the caller's action runs
            // before the panel is flagged for destruction.
            okButton.OnClick += action;
            background.Children.Add(okButton);
        }

        if (callback != null)
        {
            // The callback runs after the background is destroyed; the clear popup passes none.
            background.AfterDestroy += callback;
        }

        panelBuilder.IsDestroy += () => !isExist;

        return panelBuilder;
    }

    /// <summary>
    /// マスクを生成.
    /// </summary>
    /// <returns>The common mask.</returns>
    /// <param name="sprite">スプライト.</param>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        return new VFGameObjectBuilder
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
    /// 背景を生成.
    /// </summary>
    /// <returns>The common background.</returns>
    /// <param name="height">高さ.</param>
    /// <param name="width">横幅.</param>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        // Every background gets the charm as a child, and the popup animation applies to all of
        // its children.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Height = height,
            Width = width,
            Animation = new PopupAnimation(),
            Children = { CreateCharmBuilder() }
        };
    }

    /// <summary>
    /// タイトルラベルを生成.
    /// </summary>
    /// <returns>The title label.</returns>
    /// <param name="position">ポジション.</param>
    /// <param name="message">メッセージ.</param>
    /// <param name="cl">色.</param>
    /// <param name="fontSize">フォントサイズ.</param>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28)
    {
        // The message is wrapped in bold tags. If cl is omitted, default(Color) is transparent
        // black, which is why callers pass a color.
        return new VFLabelBuilder
        {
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
    /// OKボタンの生成.
    /// </summary>
    /// <returns>The common O k button.</returns>
    /// <param name="position">ポジション.</param>
    /// <param name="action">追加処理.</param>
    /// <param name="sprite">スプライト.</param>
    /// <param name="width">横幅.</param>
    /// <param name="height">高さ.</param>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        // A null sprite falls back to PopUpAtlas.Back.
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01
        };

        // A width or height of zero or less leaves that size unset on the builder; otherwise it is
        // applied, with 150 by 50 as the defaults.
        if (width > 0)
        {
            button.Width = width;
        }

        if (height > 0)
        {
            button.Height = height;
        }

        if (action != null)
        {
            button.OnClick += action;
        }

        return button;
    }

    /// <summary>
    /// 装飾用のキャラを生成.
    /// </summary>
    /// <returns>The charm builder.</returns>
    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            // The pivot is set to Top, so the position (-146.5, 140) places the charm's top edge
            // rather than its center.
            widget.pivot = UIWidget.Pivot.Top;
        }) {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140, 0),
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// クリアの演出画面を表示してる間のマスクを生成.
    /// </summary>
    /// <returns>The clear animation mask panel builder.</returns>
    private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder()
    {
        // Reset before the panel is built, so a true value left from the previous run cannot make
        // the new effect panel destroy itself immediately.
        AnimationDestroyFlag = false;

        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
            Position = new VFPosition(),
            Children =
            {
                CreateClearPrefabBuilder(),
                CreateAnimationMaskPanel()
            }
        };

        // The effect panel reports itself destroyable only after the animation-end handler sets
        // the flag.
        panelBuilder.IsDestroy += () => AnimationDestroyFlag;
        return panelBuilder;
    }

    /// <summary>
    /// 紙吹雪のプレハブを生成.
    /// </summary>
    /// <returns>The clear prefab builder.</returns>
    private static IVFGameObjectBuilder CreateClearPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(gameObject =>
        {
            var vfAnimationController = gameObject.GetComponentInChildren<VFAnimationController>();
            vfAnimationController.OnAnimationEnd += () =>
            {
                SessionManager.Story.IsShowIndicator = false;
                SessionManager.Story.IsShowIndicator = true;

                // Order on animation end: the scene's start-animation flag is cleared, the effect
                // panel is marked for removal, and then the story is continued with a null
                // argument.
                EventMotedoMissionScene.IsStartAnimationEnd = false;
                AnimationDestroyFlag = true;
                //ストーリーの進行
                StoryManager.ContinueStory(null);
            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // The animation is played through a coroutine on the scene controller rather than
            // started here directly.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });

        builder.Prefab = new EventMotedoMissionClearPrefab();
        builder.NameAndDepth = Depth.AnimationPrefab;
        // The scale is always reported as Vector3.one, so the prefab stays at unit scale.
        builder.UpdateScale += () => Vector3.one;
        return builder;
    }

    /// <summary>
    /// 画面全体のマスク.
    /// </summary>
    /// <returns>The animation mask panel.</returns>
    private static IVFPanelBuilder CreateAnimationMaskPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.EffectMask,
            Position = new VFPosition(),
            Children = { CreateAnimationMaskBuilder() }
        };
    }

    /// <summary>
    /// 演出時に使うマスクを生成.
    /// </summary>
    /// <returns>The animation mask builder.</returns>
    private static IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        // The mask is sized to the display with the fractional part truncated, so 1334.6 becomes
        // 1334. It sets no sprite or texture.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };
    }

    /// <summary>
    /// アニメーションが途中から再生されるバグを修正するための微調整.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="animation">演出.</param>
    private static System.Collections.IEnumerator AnimationCoroutine(Animation animation)
    {
        // WaitForSeconds uses scaled time, so a zero timeScale would hold the animation back.
        yield return new WaitForSeconds(0.1f);
        // Plays the component's default clip by name.
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// ビルダー作成で利用するレイヤー名.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each member is passed as NameAndDepth to one of the builders above, giving both its name
        /// and its layer.
        /// </summary>
        Mask,
        Background,
        Charm,
        Title,
        OKButton,
        AnimationPrefab,
        AnimationMask
    }
}

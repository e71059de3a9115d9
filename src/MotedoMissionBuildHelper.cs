/*
 * Builds the popup that announces a cleared mission and the clear animation that follows it.
 * CreateMotedoMissionClearPopup assembles a mask, a small background with a charm, a title and an
 * OK button through CreatePanel. Pressing OK runs ClearAnimation and then closes the popup.
 * ClearAnimation builds a panel holding the animation prefab and a display-sized mask, then sets
 * MotedoMissionScene.SceneDestroyFlag. The static AnimationDestroyFlag is the shared state: it is
 * reset when the animation panel is built, set by the prefab's animation-end handler, and polled
 * by that panel's IsDestroy.
 */
using System.Collections;

using System;
using System.Collections.Generic;
using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// モテ筋アイテムミッションビルドヘルパ
/// シーン制御から落とし込んだクラス。
/// </summary>
public static class MotedoMissionBuildHelper
{
    /// <summary>
    /// モテ筋ミッションクリア演出を削除するためのフラグ
    /// </summary>
    public static bool AnimationDestroyFlag = false;

    private enum Depth
    {
		Mask,
		Background,
		Charm,
		Title,
		OKButton,
		AnimationPrefab,
		AnimationMask,
    }

    /// <summary>
    /// モテ筋ミッションクリアポップアップを表示するメソッド
    /// </summary>
    /// <param name="isFromAppealTime">アピールタイム結果から呼ばれたか</param>
    public static void CreateMotedoMissionClearPopup(bool isFromAppealTime = false)
    {
        // The background is 272 high and 400 wide, because CreateCommonBackground takes height
        // first. The OK button is 240 by 58 and uses the mission popup sprite.
        CreatePanel(CreateCommonMask(), CreateCommonBackground(272, 400),
            CreateTitleLabel(new VFPosition(0, 90, 0), Message.MotedoMissionClear, StringUtil.HexToColor(SiteSettings.SiteColor), 22),
            CreateCommonOKButton(new VFPosition(6.0f, 7.0f, 0), () =>
            {
                // When opened from the appeal time result, that screen's IsDestroy flag is raised
                // so it is removed along with this popup.
                if (isFromAppealTime)
                {
                    AppealTimeResultBuildHelper.IsDestroy = true;
                }
                ClearAnimation();
            }, MotedoMissionAtlas.PopupButton, 240, 58)).Create();
    }

    /// <summary>
    /// モテ筋ミッションのclear演出を行うメソッド
    /// </summary>
    public static void ClearAnimation()
    {
        CreateClearAnimationMaskPanelBuilder().Create();
        MotedoMissionScene.SceneDestroyFlag = true;
    }

    /// <summary>
    /// パネルを生成する
    /// </summary>
    /// <param name="mask">マスク</param>
    /// <param name="background">背景の画像</param>
    /// <param name="title">タイトルやメッセージのタクスト</param>
    /// <param name="okButton">OKボタン</param>
    /// <param name="callback">どうするかを記述するメソッド</param>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background,
                                               VFLabelBuilder title = null, VFButtonBuilder okButton = null, Action callback = null)
    {
        // isExist is captured by both close and IsDestroy. Once close runs, IsDestroy reports
        // true. Only the OK button is wired to close, so a panel built without okButton is never
        // closed by this method.
        var isExist = true;
        Action close = () => { isExist = false; };

        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
            IsDestroy = () => { return !isExist; },
        };

        if (mask != null)
        {
            panel.Children.Add(mask);
        }

        if (background != null)
        {
            panel.Children.Add(background);
        }

        // The title, the OK button and the callback are all attached to background. A non-null
        // background is therefore required whenever any of them is passed.
        if (title != null)
        {
            background.Children.Add(title);
        }

        if (okButton != null)
        {
            // close is added after the action that CreateCommonOKButton already attached.
            // Multicast delegates run in the order added, so the button's own action runs before
            // close.
            okButton.OnClick += close;
            background.Children.Add(okButton);
        }

        if (callback != null)
        {
            background.AfterDestroy += callback;
        }

        return panel;
    }

    /// <summary>
    /// C26_DL_ポップアップマスクを作る
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        var mask = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StorySeekGuideAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
        return mask;
    }

    /// <summary>
    /// miniポップアップ
    /// </summary>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        // Every background built here carries the charm as a child.
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Height = height,
            Width = width,
            Animation = new PopupAnimation(),
            Children = { CreateCharmBuilder() }
        };
        return background;
    }

    /// <summary>
    /// タイトルやメッセージに使うと良い
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28)
    {
        var label = new VFLabelBuilder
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
        return label;
    }

    /// <summary>
    /// 子には置かずにparentに置こう
    /// </summary>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var okButton = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01,
        };

        // A width or height of zero or below leaves the builder's default size in place.
        if (width > 0)
        {
            okButton.Width = width;
        }

        if (height > 0)
        {
            okButton.Height = height;
        }

        if (action != null)
        {
            okButton.OnClick += action;
        }

        return okButton;
    }

    /// <summary>
    /// charm画像のビルダを返す。
    /// popup画像の左隣においてアニメーションはLeftを再利用
    /// </summary>
    /// <returns>charm</returns>
    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        // The constructor callback sets the widget pivot to Top after creation, so the position is
        // measured from its top-center point.
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140, 0), // SMALL
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// モテ筋ミッション演出のビルダを返す
    /// </summary>
    private static IVFPanelBuilder CreateClearAnimationMaskPanelBuilder()
    {
        // Resetting here stops a true value left over from an earlier run from destroying the new
        // panel at once.
        AnimationDestroyFlag = false;
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
            Position = new VFPosition(0, 0),
            Children =
            {
                CreateClearPrefabBuilder(),
                CreateAnimationMaskPanel()
            },
            IsDestroy = () =>
            {
                return AnimationDestroyFlag;
            }
        };
        return panel;
    }

    /// <summary>
    /// 演出使うPrefabビルダを返す
    /// </summary>
    /// <returns>演出ビルダー</returns>
    private static IVFGameObjectBuilder CreateClearPrefabBuilder()
    {
        var builder = new VFPrefabBuilder((GameObject gameObject) =>
        {
            var animationController = gameObject.GetComponentInChildren<VFAnimationController>();

            // When the animation ends, this sets IsShowIndicator false and then true. It then
            // clears IsStartAnimationEnd, raises AnimationDestroyFlag so the panel's IsDestroy
            // removes it, and resumes the story.
            animationController.OnAnimationEnd += () =>
            {
                SessionManager.Story.IsShowIndicator = false;
                SessionManager.Story.IsShowIndicator = true;
                MotedoMissionScene.IsStartAnimationEnd = false;
                AnimationDestroyFlag = true;
                StoryManager.ContinueStory();
            };

            var animation = gameObject.GetComponentInChildren<Animation>();
            // A static class cannot start coroutines itself, so the scene controller's
            // StartCoroutine runs the delayed play.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        })
        {
            NameAndDepth = Depth.AnimationPrefab,
            Prefab = new MotedoMissionClearPrefab(),
            UpdateScale = () => { return Vector3.one; }
        };
        return builder;
    }

    /// <summary>
    /// 演出中に他の機能が動作しないようにするmaskパネルのビルダを返す
    /// </summary>
    private static IVFPanelBuilder CreateAnimationMaskPanel()
    {
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.EffectMask,
            Position = new VFPosition(0, 0),
            Children =
            {
                CreateAnimationMaskBuilder()
            }
        };

        return panel;
    }

    /// <summary>
    /// 演出動作中のインタラクションを受け付けないビルダを返す
    /// </summary>
    private static IVFGameObjectBuilder CreateAnimationMaskBuilder()
    {
        // This object has no sprite. It is sized to the display's height and width, truncated to
        // int.
        var mask = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.AnimationMask,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
        return mask;
    }

    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // Waits 0.1 s after setup, then plays the Animation component's default clip by its name.
        yield return new WaitForSeconds(0.1f);
		animation.Play(animation.clip.name);
    }
}

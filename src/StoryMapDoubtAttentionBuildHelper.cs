/*
 * Shows a two-step confirmation before a doubt starts. Create builds an initialization panel
 * first, and its OK button builds the start panel, which shows the episode name. The start panel's
 * OK button runs the caller's callback. Each panel keeps its own local isExist flag, which a close
 * action clears. OK and NO both invoke that action, and the panel's IsDestroy delegate reports the
 * flag as cleared. The initialization background is chosen from the session's season and its
 * sequel entry state.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


//#####################################################################################
// なぞ解き選択時の確認画面
//#####################################################################################
public static class StoryMapDoubtAttentionBuildHelper
{
    enum Depth
    {
        Mask,
        Background,
        Charm,
        EpisodeName,
        Label,
        NGButton,
        OKButton,
    }

    public static void Create(IVFMessage episodeName, Action callback)
    {
        // The start panel is built only inside the callback, so it appears only after OK on the
        // first panel. NO closes the first panel, and the callback never runs.
        CreateInitPanel(() => { CreateStartPanel(episodeName, callback).Create(); }).Create();
    }

    private static IVFGameObjectBuilder CreateInitPanel(Action callback)
    {
        //閉じるフラグ
        var isExist = true;
        // This flag is a local captured by the lambdas, so each panel call gets its own flag
        // instead of sharing one static field.
        Action close = () => isExist = false;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());

        // There are three cases: a sequel with an entry uses BgInitSequel, a sequel without an
        // entry uses BgInitSequelNotEntry, and any other season uses BgInit.
        if (SessionManager.Story.SeasonId == SeasonId.Sequel)
        {
            // 続編の場合
            if (SessionManager.Story.SequelEventEntryFlag)
            {
                // エントリー済みの場合
                builder.Children.Add(CreateInitBackground(StoryMapDoubtAttentionAtlas.BgInitSequel, callback, close));
            }
            else
            {
                // 未エントリーの場合
                builder.Children.Add(CreateInitBackground(StoryMapDoubtAttentionAtlas.BgInitSequelNotEntry, callback, close));
            }
        }
        else
        {
            // 続編以外の場合
            builder.Children.Add(CreateInitBackground(StoryMapDoubtAttentionAtlas.BgInit, callback, close));
        }


        // The delegate returns true once close has run, because isExist is then false.
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    /// <summary>
    /// スタート画面表示
    /// </summary>
    /// <param name="episodeName">件名</param>
    /// <param name="callback">OKボタン処理</param>
    private static IVFGameObjectBuilder CreateStartPanel(IVFMessage episodeName, Action callback)
    {
        //閉じるフラグ
        var isExist = true;
        Action close = () => isExist = false;

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateStartBackground(StoryMapDoubtAttentionAtlas.BgStart, callback, close, episodeName));

        builder.IsDestroy += () => !isExist;
        return builder;
    }

    /// <summary>
    ///   件名
    /// </summary>
    private static VFLabelBuilder CreateEpisodeName(IVFMessage episodeName)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.EpisodeName,
            Height = 44,
            Width = 300,
            FontSize = 22,
            FontColor = SiteSettings.SiteColorMain,
            Message = episodeName,
            LocalPosition = new VFPosition(0, 88, 0)
        };
    }

    /// <summary>
    ///   マスクを作成
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        // The mask is 100 units larger than the configured base size in each dimension, so it
        // still covers the screen edges around the popup.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// 　初期化確認画面の背景を作成
    /// </summary>
    private static VFGameObjectBuilder CreateInitBackground(IVFSprite sprite, Action callback, Action close)
    {
        // Here callback + close forms a combined delegate that invokes callback first and close
        // second. On this panel, that means the start panel is built before this panel is marked
        // for destruction.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            LocalPosition = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateRoundPlayWarningMessage(),
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
            }
        };
    }

    /// <summary>
    /// 　スタート確認画面の背景を作成
    /// </summary>
    private static VFGameObjectBuilder CreateStartBackground(IVFSprite sprite, Action callback, Action close, IVFMessage episodeName)
    {
        // The children are the same as in the initialization background, plus the episode name.
        // Here callback is the caller's action.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            LocalPosition = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateRoundPlayWarningMessage(),
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
                CreateEpisodeName(episodeName),
            }
        };
    }

    /// <summary>
    /// 　二周目警告文言
    /// </summary>
    private static VFLabelBuilder CreateRoundPlayWarningMessage()
    {
        // The warning text comes from the session when this builder is created, not when it is
        // shown.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, -85, 0),
            Message = new VFMessage(SessionManager.StoryMap.RoundPlayWarningMessage),
            Height = 200,
            Width = 306,
            Font = ResourceFont.MainFont,
            FontSize = 15,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// 　ミルメのキャラクター
    /// </summary>
    private static VFGameObjectBuilder CreateCharm()
    {
        // The constructor action sets the widget pivot to Top, so the Position below places the
        // character's top edge rather than its centre.
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = StoryMapDoubtAttentionAtlas.Charm,
            Position = new VFPosition(146.5f, 238, 0),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// 　OKボタン
    /// </summary>
    private static VFButtonBuilder CreateOKButton(Action action)
    {
        // OK sits at x -69 and NO at x 74, both at y -151, which places them side by side under
        // the message.
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.OKButton,
            Sprite = StoryMapDoubtAttentionAtlas.ButtonOK,
            Position = new VFPosition(-69, -151, 0),
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_01;
        // The action added here may be a combined delegate, in which case one click runs both of
        // its parts in order.
        builder.OnClick += action;
        return builder;
    }

    /// <summary>
    /// 　NOボタン
    /// </summary>
    private static VFButtonBuilder CreateNGButton(Action action)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.NGButton,
            Sprite = StoryMapDoubtAttentionAtlas.ButtonNG,
            Position = new VFPosition(74, -151, 0),
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_01;
        // The close action passed in only clears the panel's flag; it runs no callback.
        builder.OnClick += action;
        return builder;
    }
}

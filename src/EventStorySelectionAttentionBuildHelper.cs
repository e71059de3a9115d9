/*
 * Shows a two-step confirmation: a replay-confirmation panel appears first, and only when its OK
 * button is pressed is a second panel built and shown with the episode name, whose OK button runs
 * the caller's callback. Each panel builder gets its own local flag and a close action that clears
 * it. Both buttons of a panel invoke close, and the panel's IsDestroy predicate returns true from
 * then on. Children are assembled from small factory methods, and each child is tagged with a
 * Depth member through NameAndDepth.
 */
using System;
using UnityEngine;

///<summary>
///イベントストーリー選択時の確認ポップアップ作成.
///</summary>
public static class EventStorySelectionAttentionBuildHelper
{
    ///<summary>
    ///深さ.
    ///</summary>
    private enum Depth
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order (Mask 0 … Label 6), so inserting or
        /// reordering members changes the NameAndDepth value every child receives.
        /// </summary>
        Mask,
        Background,
        Charm,
        EpisodeName,
        NGButton,
        OKButton,
        Label,
    }

    /// <summary>
    /// 再生確認ポップアップを作成し、OK後にプロローグ開始ポップアップを表示します.
    /// </summary>
    /// <param name="episodeName">エピソード名.</param>
    /// <param name="callback">コールバック.</param>
    public static void Create(LANNEZO.Core.IVFMessage episodeName, Action callback)
    {
        // The lambda defers building the second panel until the first panel's OK fires. Pressing
        // NG on the first panel only closes it, so neither the second panel nor the caller's
        // callback ever runs.
        CreateReplayConfirmPanel(
        () =>CreatePrologueStartPanel(episodeName,callback).Create())
        .Create();

    }

    /// <summary>
    /// 再生確認パネルを作成します.
    /// </summary>
    /// <param name="callback">OK押下時のコールバック.</param>
    /// <returns>パネルのビルダー.</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreateReplayConfirmPanel(Action callback)
    {
        // The flag is a local captured by both the close lambda and the IsDestroy lambda, so every
        // call gets an independent flag and closing one panel never affects another.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        // Chooses the first panel's texture from the current story season: SeasonId.Event selects
        // ReplayConfirm, and any other season selects SequelReplayConfirm.
        var texture = SessionManager.Story.SeasonId == SeasonId.Event ?
            EventStorySelectionAttentionAtlas.ReplayConfirm :
            EventStorySelectionAttentionAtlas.SequelReplayConfirm;
        builder.Children.Add(CreateReplayConfirmBackground(texture, callback, close));
        // Once OK or NG has run close, this predicate flips from false to true.
        builder.IsDestroy += () => { return !isExist; };

        return builder;
    }

    /// <summary>
    /// プロローグ開始パネルを作成します.
    /// </summary>
    /// <param name="episodeName">エピソード名.</param>
    /// <param name="callback">OK押下時のコールバック.</param>
    /// <returns>パネルのビルダー.</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreatePrologueStartPanel(LANNEZO.Core.IVFMessage episodeName, Action callback)
    {
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        // The episode name is passed through to the background, which places it as a label among
        // its children.
        builder.Children.Add(CreatePrologueStartBackground(
            EventStorySelectionAttentionAtlas.PrologueStart,
            callback,
            close,
            episodeName));
        builder.IsDestroy += () => { return !isExist; };
        return builder;
    }

    /// <summary>
    /// エピソード名ラベルを作成します.
    /// </summary>
    /// <param name="episodeName">エピソード名.</param>
    /// <returns>ラベルのビルダー.</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateEpisodeName(LANNEZO.Core.IVFMessage episodeName)
    {
        // The label is 400 wide and 22 high with a 22-point font, at y 88 relative to the
        // background that contains it.
        return new LANNEZO.Core.VFLabelBuilder
        {
            NameAndDepth = Depth.EpisodeName,
            Height = 22,
            Width = 400,
            FontSize = 22,
            FontColor = SiteSettings.SiteColorMain,
            Message = episodeName,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 88, 0),
        };
    }

    /// <summary>
    /// マスクを作成します.
    /// </summary>
    /// <returns>マスクのビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        // The mask is 100 units larger than the configured base size in each dimension; for
        // example, a base width of W gives a mask width of W + 100.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight + 100,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth + 100,
        };
    }


    /// <summary>
    /// 再生確認の背景を作成します.
    /// </summary>
    /// <param name="texture">テクスチャ.</param>
    /// <param name="callback">コールバック.</param>
    /// <param name="close">クロージャ</param>
    /// <returns>背景のビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateReplayConfirmBackground(LANNEZO.Core.IVFTexture texture, Action callback, Action close)
    {
        // callback + close builds a multicast delegate that runs callback first and then close. If
        // callback is null, the sum is just close, so OK still closes the panel.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.Background,
            Texture = texture,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children = 
            {
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
            }
        };
    }

    /// <summary>
    /// プロローグ開始の背景を作成します.
    /// </summary>
    /// <param name="texture">テクスチャ.</param>
    /// <param name="callback">コールバック.</param>
    /// <param name="close">クロージャ</param>
    /// <param name="episodeName">エピソード名.</param>
    /// <returns>背景のビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreatePrologueStartBackground(LANNEZO.Core.IVFTexture texture, Action callback, Action close, LANNEZO.Core.IVFMessage episodeName)
    {
        // Uses the same layout, offset, animation and buttons as the replay background, plus the
        // episode-name label as a fourth child.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.Background,
            Texture = texture,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCharm(),
                CreateOKButton(callback + close),
                CreateNGButton(close),
                CreateEpisodeName(episodeName),
            }
        };
    }

    /// <summary>
    /// メッセージラベルを作成します.
    /// </summary>
    /// <param name="message">メッセージ.</param>
    /// <param name="position">位置.</param>
    /// <param name="fontSize">フォントサイズ.</param>
    /// <param name="height">高さ.</param>
    /// <returns>ラベルのビルダー.</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateMessage(
        LANNEZO.Core.IVFMessage message,
        LANNEZO.Core.VFPosition position, int fontSize, int height = 100)
    {
        // SpacingY comes from integer division, so a fontSize of 22 gives 4 and a fontSize below 5
        // gives 0.
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.Label,
            LocalPosition = position,
            Message = message,
            Width = 400,
            Height = height,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            Alignment = NGUIText.Alignment.Center,
            SpacingY = fontSize / 5
        };
    }

    /// <summary>
    /// チャームを作成します.
    /// </summary>
    /// <returns>チャームのビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateCharm()
    {
        // The constructor delegate receives the GameObject and sets its UIWidget pivot to Top, so
        // the Position below is measured from the charm's top edge.
        return new LANNEZO.Core.VFGameObjectBuilder(
            gameObject =>
                {
                    UIWidget widget = gameObject.GetComponent<UIWidget>();
                    widget.pivot = UIWidget.Pivot.Top;
                })
        {
            NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.Charm,
            Sprite = EventStorySelectionAttentionAtlas.Charm,
            Position =  new LANNEZO.Core.VFPosition(146.5f, 238, 0),
            Animation = new CharmRightAnimation()
        };
    }

    /// <summary>
    /// OKボタンを作成します.
    /// </summary>
    /// <param name="action">押下時の処理.</param>
    /// <returns>ボタンのビルダー.</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateOKButton(Action action)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.OKButton;
        builder.Sprite = EventStorySelectionAttentionAtlas.ButtonOK;
        // The OK button sits at x -69 and the NG button at x 74, both at y -151, placing them side
        // by side below the background's centre.
        builder.Position = new LANNEZO.Core.VFPosition(-69, -151, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_01;
        // Handlers are added with +=, so a combined delegate passed in here runs in its combined
        // order when the button is clicked.
        builder.OnClick += action;
        return builder;
    }

    /// <summary>
    /// NGボタンを作成します.
    /// </summary>
    /// <param name="action">押下時の処理.</param>
    /// <returns>ボタンのビルダー.</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateNGButton(Action action)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = EventStorySelectionAttentionBuildHelper.Depth.NGButton;
        builder.Sprite = EventStorySelectionAttentionAtlas.ButtonNG;
        builder.Position = new LANNEZO.Core.VFPosition(74, -151, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_01;
        // The NG button receives only close, so pressing it hides the panel without running any
        // caller callback.
        builder.OnClick += action;
        return builder;
    }
}

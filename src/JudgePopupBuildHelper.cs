/*
 * Builds the confirmation popups for spending coins on vote and forecast cards, and the notice
 * shown after a forecast card is handed out, all from builder objects. Each public method makes
 * its parts through the private factory methods and passes them to CreatePanel, which nests them
 * under one panel builder and returns it; the caller then calls Create on that result. Closing
 * works through a flag that CreatePanel captures in a closure: every button it receives sets the
 * flag, and the panel's IsDestroy check reads it. No builder is shared between popups, because
 * each factory call returns a new object.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// ライブグランプリのポップアップ生成処理クラス
/// </summary>
public static class JudgePopupBuildHelper
{
    /// <summary>
    /// 深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each value is assigned to NameAndDepth on one kind of builder. The values are distinct,
        /// but CreateCommonLabel and CreateCommonLabel2 both use Label.
        /// </summary>
        Mask = 0,
        Background = 1,
        Charm = 2,
        Title = 3,
        Label = 4,
        OKButton = 5,
        NGButton = 6,
        OtherButton = 7,
        ButtonLabel = 8,
        IconCaution = 9,
        CloseButton = 10,
    }



    #region 投票カードコイン使用確認



    /// <summary>
    /// Builds a two-button confirmation: the title sits at y=32 and the body at y=-4 in black. OK
    /// at (-69,-66) runs callback and then closes the popup, while NG at (74,-66) only closes it.
    /// </summary>
    public static void CreateVoteCardCoinUseConfirmPopup(
        string title,
        string body,
        Action callback)
    {
        // No action is given to ngButton, so clicking NG only sets the close flag that CreatePanel
        // wires up and calls nothing in the caller.
        CreatePanel(
            mask: CreateCommonMask(sprite: PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                        new VFPosition(0, 32, 0),
                        new VFMessage(title),
                         cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                        fontSize: 20),
                        label: CreateCommonLabel(new VFPosition(0,-4,0), new VFMessage(body),cl: StringUtil.HexToColor("#000000"), fontSize: 14),
                        okButton: CreateCommonOKButton(
                            position: new VFPosition(-69, -66, 0),
                            message: null,
                            action: callback,
                            height: 52,
                            width: 130),
                        ngButton: CreateCommonNGButton(
                            position: new VFPosition(74, -66, 0),
                            message: null,
                            height: 52,
                            width: 130))
            .Create();
    }

    #endregion

    #region 予告カードコイン使用確認

    /// <summary>
    /// 予告カードコイン使用確認
    /// </summary>
    public static void CreateForecastcardCoinUseConfirmPopup(
        string title,
        string body,
        Action callback)
    {
        // Same layout as the vote card popup except that the title is at y=51 instead of y=32.
        CreatePanel(
            mask: CreateCommonMask(sprite: PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                        new VFPosition(0, 51, 0),
                        new VFMessage(title),
                         cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                        fontSize: 20),
                        label: CreateCommonLabel(new VFPosition(0,-4,0), new VFMessage(body),cl: StringUtil.HexToColor("#000000"), fontSize: 14),
                        okButton: CreateCommonOKButton(
                            position: new VFPosition(-69, -66, 0),
                            message: null,
                             action: callback,
                            height: 52,
                            width: 130),
                        ngButton: CreateCommonNGButton(
                            position: new VFPosition(74, -66, 0),
                            message: null,
                            height: 52,
                            width: 130))
            .Create();
    }
    #endregion



    #region ポップアップ

    /// <summary>
    /// 予告カード配布時ポップアップ
    /// </summary>
    public static void CreateForecastDonePopup(
        string title,
        Action callback)
    {
        // Passes ButtonPopupOK explicitly, so this single centred button does not use the
        // ButtonPopupYes default from CreateCommonOKButton.
        var okButtonBuilder = CreateCommonOKButton(
                            position: new VFPosition(0, -62, 0),
                            message: null,
                            action: callback,
                            sprite: PopUpAtlas.ButtonPopupOK,
                            height: 52,
                            width: 130);

        // There is no body label and no NG button, so the popup shows only the charm, the title
        // and one OK button. Passing null for every optional slot means CreatePanel skips each of
        // them.
        CreatePanel(
                mask: CreateCommonMask(sprite: PopUpAtlas.CommonMaskBackground),
                background: CreateCommonBackground(height: 272, width: 400),
                charm: CreateCharmSmallObjectBuilder(),
                title: CreateTitleLabel(
                            new VFPosition(0, 37, 0),
                            new VFMessage(title),
                             cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                            fontSize: 20),
                label: null,
                okButton: okButtonBuilder,
                ngButton: null,
                otherButton: null,
                callback: null,
                closeButton: null,

                iconCaution: null,
                label2: null)
            .Create();
    }

    #endregion

    #region Panel

    /// <summary>
    /// 共通ポップアップ生成
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder mask,                 // マスク
        VFGameObjectBuilder background,           // 背景
        VFGameObjectBuilder charm = null,         // チャーム
        VFLabelBuilder title = null,              // タイトル
        VFLabelBuilder label = null,              // メッセージ
        VFButtonBuilder okButton = null,          // 確定ボタン
        VFButtonBuilder ngButton = null,          // キャンセルボタン
        VFButtonBuilder otherButton = null,       // その他ボタン
        Action callback = null,                   // このポップアップを閉じたときにコールされるコールバッグ
        VFButtonBuilder closeButton = null,       // 閉じるボタン
        VFGameObjectBuilder iconCaution = null,   // 注意マーク
        VFLabelBuilder label2 = null)             // オプションメッセージ
    {
        // One flag per CreatePanel call. It is captured both by destroy, which every wired button
        // adds to its OnClick, and by the IsDestroy predicate below, so each popup tracks its own
        // closed state.
        var isExist = true;
        Action destroy = () => isExist = false;

        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup,
        };

        // Only the mask and the background become direct children of the panel; every other part
        // is nested under background.
        if (mask != null)
        {
            builder.Children.Add(mask);
        }

        if (background != null)
        {
            builder.Children.Add(background);
        }

        // This and every later optional part is added to background.Children, so a non-null
        // background is a precondition whenever any of them is passed. A null background with a
        // charm would throw here.
        if (charm != null)
        {
            background.Children.Add(charm);
        }

        if (title != null)
        {
            background.Children.Add(title);
        }

        if (label != null)
        {
            background.Children.Add(label);
        }

        if (okButton != null)
        {
            // destroy is combined after any action already added in CreateCommonOKButton, so the
            // caller's callback is registered before the close flag is set.
            okButton.OnClick += destroy;
            background.Children.Add(okButton);
        }

        if (ngButton != null)
        {
            ngButton.OnClick += destroy;
            background.Children.Add(ngButton);
        }

        if (otherButton != null)
        {
            otherButton.OnClick += destroy;
            background.Children.Add(otherButton);
        }

        if (callback != null)
        {
            // The close callback hangs on the background's AfterDestroy rather than on a button,
            // so it fires when the background is destroyed, whichever button caused it.
            background.AfterDestroy += callback;
        }

        if (closeButton != null)
        {
            closeButton.OnClick += destroy;
            background.Children.Add(closeButton);
        }

        if (iconCaution != null)
        {
            background.Children.Add(iconCaution);
        }

        if (label2 != null)
        {
            background.Children.Add(label2);
        }

        // Reports true once any button wired above has been clicked, because destroy has then set
        // isExist to false.
        builder.IsDestroy += () => !isExist;

        return builder;
    }

    /// <summary>
    /// 背景のマスク
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
        };

        if (sprite != null)
        {
            builder.Sprite = sprite;
        }

        builder.LocalPosition = new VFPosition(0, 0, 0);
        // The mask is 100 larger than the configured base size in each dimension. For example, a
        // base width of 640 gives a mask 740 wide, so it covers the full base area.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;

        return builder;
    }

    /// <summary>
    /// 背景
    /// </summary>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {

        // Uses LocalPosition at the origin and attaches PopupAnimation. The charm, labels and
        // buttons are then set through Position relative to this parent.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = height,
            Width = width,
            Animation = new PopupAnimation(),
        };
    }

    /// <summary>
    /// チャーム
    /// </summary>
    private static VFGameObjectBuilder CreateCharmSmallObjectBuilder()
    {
        // Runs on the created GameObject and sets the UIWidget pivot to Top, so the charm's
        // position at y=95 is measured from its top edge. It needs a UIWidget component on that
        // object, or GetComponent returns null and the assignment throws.
        var action = new Action<GameObject>(gameObject => {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;

        });

        return new VFGameObjectBuilder(action)
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f,95,0),
            Animation = new CharmLeftAnimation(),
        };
    }


    /// <summary>
    /// タイトル
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(
        VFPosition position,
        IVFMessage message,
        Color cl = default(Color),
        int fontSize = 28)
    {
        // cl defaults to default(Color), which in Unity is fully transparent black. Every caller
        // in this class passes the site colour explicitly.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 5,
            SpacingY = 3,
            FontColor = cl
        };
    }

    /// <summary>
    /// メッセージ
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message,Color? cl = null, int fontSize = 20)
    {
        var result = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 4
        };
        // A null colour falls back to the site colour parsed from hex. The callers here pass
        // "#000000", so body text is black.
        if (cl == null)
        {
            result.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            result.FontColor = cl.Value;
        }
        
        return result;
    }

    /// <summary>
    /// 共通のOKボタン
    /// </summary>
    /// <param name="width">指定したい場合は0以上</param>
    /// <param name="height">指定したい場合は0以上</param>
    private static VFButtonBuilder CreateCommonOKButton(
        VFPosition position, IVFMessage message,
        Action action = null, IVFSprite sprite = null,
        int width = 130, int height = 52)
    {
        // A null sprite falls back to ButtonPopupYes. The sound effect is always SE_01.
        var result = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = sprite ?? PopUpAtlas.ButtonPopupYes,
            Position = position,
            SE = ResourceSE.SE_01,
        };

        // AddSetting applies the pressed scale-up effect to the button's GameObject after it is
        // built.
        result.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        // Width and height are applied only when they are greater than 0. Passing 0 or a negative
        // value leaves the builder's own size untouched.
        if (width > 0)
        {
            result.Width = width;
        }

        if (height > 0)
        {
            result.Height = height;
        }

        // With a null message no label child is added. Every caller in this class passes null, so
        // these buttons show only their sprite.
        if (message != null)
        {
            result.Children.Add(CreateButtonLabel(message));
        }

        if(action != null)
        {
            result.OnClick += action;
        }

        return result;
    }

    /// <summary>
    /// 共通のNGボタン
    /// </summary>
    /// <param name="width">指定したい場合は0以上</param>
    /// <param name="height">指定したい場合は0以上</param>
    private static VFButtonBuilder CreateCommonNGButton(
        VFPosition position, IVFMessage message,
        Action action = null, IVFSprite sprite = null,
        int width = 130, int height = 52)
    {
        // Mirrors CreateCommonOKButton except that the depth is NGButton and the default sprite is
        // ButtonPopupNO.
        var result = new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = sprite ?? PopUpAtlas.ButtonPopupNO,
            Position = position,
            SE = ResourceSE.SE_01,
        };

        result.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        if (width > 0)
        {
            result.Width = width;
        }

        if (height > 0)
        {
            result.Height = height;
        }

        if (message != null)
        {
            result.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            result.OnClick += action;
        }

        return result;
    }

    /// <summary>
    /// 共通のその他ボタン
    /// </summary>
    private static VFButtonBuilder CreateCommonOtherButton(
        VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null,
        int width = 150, int height = 50)
    {
        // Same pattern as the OK and NG buttons, but it defaults to 150x50 and the Back sprite.
        var result = new VFButtonBuilder
        {
            NameAndDepth = Depth.OtherButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01,
        };

        result.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        if (width > 0)
        {
            result.Width = width;
        }

        if (height > 0)
        {
            result.Height = height;
        }

        if (message != null)
        {
            result.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            result.OnClick += action;
        }

        return result;
    }


    /// <summary>
    /// ボタンのメッセージ
    /// </summary>
    private static VFLabelBuilder CreateButtonLabel(IVFMessage message)
    {
        // The label is 300 wide and centred on its parent, allows up to 2 lines at font size 20,
        // and takes no colour.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ButtonLabel,
            Height = 50,
            Width = 300,
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 2,
            Position = new VFPosition(0,0,0)
        };
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position, IVFSprite sprite = null, Action action = null)
    {
        // Unlike the other buttons it uses SE_02 and never sets a width or height.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_02,
        };

        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        if (action != null)
        {
            builder.OnClick += action;
        }

        return builder;
    }

    /// <summary>
    /// 注意マークアイコン
    /// </summary>
    private static VFGameObjectBuilder CreateCautionIcon()
    {
        // Placed at a fixed y=82 relative to its parent, with no size set.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.IconCaution,
            Sprite = PopUpAtlas.IconCaution,
            Position = new VFPosition(0, 82, 0),
        };
    }

    /// <summary>
    /// メッセージ
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel2(VFPosition position, IVFMessage message,
        Color? cl = null, int fontSize = 18)
    {
        // Same as CreateCommonLabel apart from the smaller default font size of 18. It shares the
        // Label depth, so the two labels differ only by their position.
        var result = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 4
        };
        if (cl == null)
        {
            result.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            result.FontColor = cl.Value;
        }

        return result;
    }

    #endregion

}

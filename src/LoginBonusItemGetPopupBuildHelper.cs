/*
 * Builds and shows a popup panel: a full-screen mask, then a rotating background texture that
 * carries a coin icon, a one-line bold comment label and an OK button. Create copies its three
 * strings into fields before CreatePanel runs, because the child builders read those fields while
 * the tree is assembled. Closing takes several steps: the OK button only sets AnimeStatus to
 * CloseAnime, the panel's Update callback turns that into IsPanelDestroy, the panel's IsDestroy
 * delegate reports the flag, and AfterDestroy then calls the caller's close action.
 */
using System;
using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// ログインボーナスアイテムゲットポップアップ
/// お知らせ欄にコインを表示するので、LoginBonusとは別途こちらを表示
/// </summary>
public class LoginBonusItemGetPopupBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        Label,
        OKButton,
    }

    /// <summary>
    /// Only CloseAnime is acted on, in the panel's Update; OpenAnime is just the initial value that
    /// CreatePanel sets.
    /// </summary>
    private enum Status
    {
        Idle,
        OpenAnime,
        CloseAnime
    }

    private string GotBonusBackgroundFileName;  // 獲得したボーナスの背景
    private string GotCoinIconFileName;
    private Status AnimeStatus;
    /// <summary>
    /// Read through the panel's IsDestroy delegate; it is set once and never cleared, so one helper
    /// instance closes its panel only once.
    /// </summary>
    private bool IsPanelDestroy;
    private string CommentBody;

    /// <summary>
    /// The callback passed here is invoked from the panel's AfterDestroy, so it runs after the
    /// popup is gone, not when OK is clicked.
    /// </summary>
    public void Create(string popupFileName, string iconFileName, string commentBody, Action itemGetPopupCloseAction)
    {
        this.GotBonusBackgroundFileName = popupFileName;
        this.GotCoinIconFileName = iconFileName;
        this.CommentBody = commentBody;

        IVFPanelBuilder itemGetPopupPanelBuilder = this.CreatePanel(itemGetPopupCloseAction);
        itemGetPopupPanelBuilder.Create();
    }

    private IVFPanelBuilder CreatePanel(Action itemGetPopupCloseAction)
    {
        var panelBuilder = new VFPanelBuilder(null);
        panelBuilder.NameAndDepth = PanelDepth.LoginBonusPopup;

        // A lambda rather than a value, so the flag is read whenever the panel checks it, not once
        // at build time.
        panelBuilder.IsDestroy = () => this.IsPanelDestroy;
        panelBuilder.AfterDestroy = () => itemGetPopupCloseAction();

        panelBuilder.Children.Add(this.CreateMaskBuilder());
        panelBuilder.Children.Add(this.CreateItemGetPopupBuilder());

        // alpha stays 1 in this method, so AddSetting leaves the panel fully opaque once its
        // GameObject exists.
        float alpha = 1;
        UIPanel uiPanel = null;

        panelBuilder.AddSetting += (gameObject) =>
            {
                uiPanel = gameObject.GetComponent<UIPanel>();
                uiPanel.alpha = alpha;
            };

        // Set before the panel is returned, so the first Update already sees OpenAnime rather than
        // the default Idle.
        this.AnimeStatus = Status.OpenAnime;
        panelBuilder.Update += () =>
            {
                if (this.AnimeStatus == Status.CloseAnime)
                {
                    this.IsPanelDestroy = true;
                }
            };
        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateItemGetPopupBuilder()
    {
        var gameObjectBuilder = new VFGameObjectBuilder(null);

        gameObjectBuilder.Texture = new DlTexture(this.GotBonusBackgroundFileName);
        gameObjectBuilder.LocalPosition = new VFPosition(0, 0, 0);
        gameObjectBuilder.NameAndDepth = Depth.Background;
        gameObjectBuilder.Animation = new PopupRotateAnimation();

        gameObjectBuilder.Children.Add(this.CreateGetCoinNumberBuilder());
        gameObjectBuilder.Children.Add(this.CreateGetItemNameLabel());
        gameObjectBuilder.Children.Add(this.CreateOKButtonBuilder());

        return gameObjectBuilder;
    }

    private IVFGameObjectBuilder CreateGetCoinNumberBuilder()
    {
        var gameObjectBuilder = new VFGameObjectBuilder(null);

        gameObjectBuilder.Texture = new DlTexture(this.GotCoinIconFileName);
        gameObjectBuilder.LocalPosition = new VFPosition(0, 0, 0);
        gameObjectBuilder.NameAndDepth = Depth.Background;

        return gameObjectBuilder;
    }

    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        var buttonBuilder = new VFButtonBuilder(null);
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupOK;
        buttonBuilder.LocalPosition = new VFPosition(0, -115, 0);
        buttonBuilder.NameAndDepth = Depth.OKButton;
        buttonBuilder.AddSetting += (obj) => ButtonUtility.PressedScaleUpEffect(obj);
        // The click destroys nothing by itself; the panel's next Update sees CloseAnime and raises
        // IsPanelDestroy.
        buttonBuilder.OnClick += () => this.AnimeStatus = Status.CloseAnime;

        return buttonBuilder;
    }

    private VFLabelBuilder CreateGetItemNameLabel()
    {
        var labelBuilder = new VFLabelBuilder(null);
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.LocalPosition = new VFPosition(0, 76, 0);
        // The "[b]" prefix is NGUI markup that renders the comment in bold; with MaxLine 1 and
        // Width 400, the text has to fit on a single line.
        labelBuilder.Message = new VFMessage("[b]" + this.CommentBody);
        labelBuilder.Height = 60;
        labelBuilder.Width = 400;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 26;
        labelBuilder.MaxLine = 1;
        labelBuilder.Effect = UILabel.Effect.Shadow;
        labelBuilder.EffectColor = StringUtil.HexToColor("#B3B3B3");
        labelBuilder.FontColor = Color.white;

        // Runs once the label's GameObject exists, because the gradient and the shadow offset are
        // set directly on the UILabel component rather than through the builder.
        labelBuilder.AddSetting += (gameObject) =>
            {
                UILabel label =  gameObject.GetComponent<UILabel>();
                label.applyGradient = true;
                label.gradientTop = StringUtil.HexToColor("#FF54B3");
                label.gradientBottom = StringUtil.HexToColor("#E3007E");

                label.effectDistance = new Vector2(2f, 3.2f);
            };

        return labelBuilder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        var maskBuilder = new VFGameObjectBuilder(null);
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.LocalPosition = new VFPosition(0, 0, 0);
        // Sized to the configured base screen size, so the mask spans the whole layout behind the
        // popup.
        maskBuilder.Height = VFSettingManager.Config.BaseHeight;
        maskBuilder.Width = VFSettingManager.Config.BaseWidth;

        return maskBuilder;
    }
}

/*
 * Shows a popup asking the user to confirm carrying the account over with Facebook. It has a mask
 * and an animated background holding the profile picture, three labels, a caution icon, a charm
 * and an OK button. Create stores the user name and callback in static fields before building,
 * because CreateLabel2 copies UserName while the builders are constructed. OK runs the stored
 * callback and then sets IsDestroy, which the panel's IsDestroy hook returns. The picture is
 * fetched by a coroutine after the texture object is set up.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Facebookアカウントとの引継ぎを行うか確認させるポップアップ
/// </summary>
public static class TransferFbConfirmPopUpBuildHelper
{
    /// <summary>
    /// Reset to false by CreatePanel and set to true by the OK button; the panel's IsDestroy hook
    /// returns it.
    /// </summary>
    private static bool IsDestroy = false;
    public static Action NextProcess = null;
    public static string UserName = null;

    /// <summary>
    /// ポップアップを作成します
    /// </summary>
    public static void Create(string userName, Action callback = null)
    {
        // UserName must be set before CreatePopupBackground runs, since CreateLabel2 reads it
        // during that call.
        NextProcess = callback;
        UserName = userName;
        CreatePanel(CreatePopupBackground(), null).Create(null);
    }

    /// <summary>
    /// ポップアップのパネルを作成するVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>PanelのVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder background, VFLabelBuilder title = null)
    {
        // Without this reset, a flag left true by an earlier OK press would be returned at once by
        // the new panel's hook.
        IsDestroy = false;
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.TrasferFbConfirm,
            Children =
            {
                CreateCommonMask(),
                background
            },
        };
        if (title != null)
        {
            builder.Children.Add(title);
        }
        // The lambda reads the static field on each call, so the OK button's later change is what
        // the panel sees.
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }

    /// <summary>
    /// ポップアップ表示中に表示される黒い背景を作成するVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>黒い背景のVFGameObjectBuilder</returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// ポップアップの背景を作成するVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>ポップアップの背景のVFGameObjectBuilder</returns>
    private static VFGameObjectBuilder CreatePopupBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            Position = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateTransferFbIconBuilder(),
                CreateLabel1(),
                CreateLabel2(),
                CreateLabel3(),
                CreateCautionIcon(),
                CreateCharmKnigtLeftBuilder(),
                CreateOkButtonBuilder()
            }
        };
    }

    /// <summary>
    /// チャームの左側を作るVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>チャームの左側のVFGameObjectBuilder</returns>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            // With a Top pivot, Position (-146.5, 238) sets where the charm's top edge sits, so it
            // hangs down from that point.
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 238, 0),
            Animation = new CharmLeftAnimation(),
        };
    }

    /// <summary>
    /// 警告アイコンを作成するVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>警告アイコンのVFGameObjectBuilder</returns>
    private static VFGameObjectBuilder CreateCautionIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.CautionIcon,
            Sprite = PopUpAtlas.IconCaution,
            LocalPosition = new VFPosition(0, 183, 0),
        };
    }

    /// <summary>
    /// Facebookのアイコン画像のVFGameObjectBuilderを返却します
    /// </summary>
    /// <returns>Facebookのアイコン画像のVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateTransferFbIconBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FbTexture,
            LocalPosition = new VFPosition(-125, 110, 0f),
            Width = 45,
            Height = 45,
            Texture = new VFTexture("whiteBG.png", null, null)
        };
        // AddSetting receives the created object, so the UITexture exists when the download
        // starts. The picture URL is read from SessionManager at that moment, not when the builder
        // is made.
        builder.AddSetting += (gameObject) =>
        {
            string imageUrl = SessionManager.Facebook.Picture;
            var texture = gameObject.GetComponent<UITexture>();
            // The coroutine runs on the scene controller because this static class has no
            // MonoBehaviour to start one.
            VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(imageUrl, texture));
        };

        return builder;
    }

    /// <summary>
    /// ポップアップに表示する依頼文を表示するラベルのVFGameObjectBuilderを返却します
    /// </summary>
    private static VFLabelBuilder CreateLabel1()
    {
        // This label formats the Facebook account name from SessionManager into its message, while
        // CreateLabel2 shows the UserName passed to Create.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(string.Format(Message.TransferFbConfirmLabel1.Message, SessionManager.Facebook.Name)),
            Font = ResourceFont.MainFont,
            FontSize = 14,
            MaxLine = 8,
            LocalPosition = new VFPosition(68, 110, 0),
            Height = 75,
            Width = 325,
            Alignment = NGUIText.Alignment.Left,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// ユーザー名を表示するラベルのVFGameObjectBuilderを返却します
    /// </summary>
    private static VFLabelBuilder CreateLabel2()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(UserName),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 8,
            LocalPosition = new VFPosition(0, 51, 0),
            Height = 75,
            Width = 325, 
            FontColor = Color.red
        };
    }

    /// <summary>
    /// ポップアップに表示する依頼文を表示するラベルのVFGameObjectBuilderを返却します
    /// </summary>
    private static VFLabelBuilder CreateLabel3()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = Message.TransferFbConfirmLabel2,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            MaxLine = 8,
            LocalPosition = new VFPosition(0, -32, 0),
            Height = 125,
            Width = 325,
        };
    }

    /// <summary>
    /// アイコン表示に使うWWW画像を読み込みます
    /// </summary>
    /// <param name="imageUrl">画像のURL</param>
    /// <param name="texture">アイコンを表示するUITexture</param>
    private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
    {
        using (WWW www = new WWW(imageUrl))
        {
            // Yielding the request suspends until it finishes; the loop then re-checks isDone
            // before the texture is copied to the UITexture.
            while (!www.isDone)
            {
                yield return www;
            }
            // The using block disposes the request only after its texture has been assigned.
            texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// ポップアップのOKボタンを作るVFGameObjectBuilderを返却します
    /// 接続を開始するボタンです
    /// </summary>
    /// <returns>OKボタンのVFGameObjectBuilder</returns>
    private static IVFGameObjectBuilder CreateOkButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.Button,
            Sprite = PopUpAtlas.ButtonPopupOK,
            SE = ResourceSE.SE_01,
            LocalPosition = new VFPosition(1.5f, -136, 0),
            OnClick = () =>
            {
                // The callback runs before IsDestroy is set, and is skipped when Create was called
                // without one.
                if (NextProcess != null)
                {
                    NextProcess();
                }
                IsDestroy = true;
            }
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }
    
    /// <summary>
    /// ポップアップを描画するためのDepth
    /// </summary>
    private enum Depth
    {
        // マスク
        Mask,
        // ポップアップの背景
        Background,
        // Facebookのアイコン画像
        FbTexture,
        // タイトル
        Title,
        // ベースラベル
        LabelBase,
        // ラベル
        Label,
        // ボタン
        Button,
        // チャーム
        Charm,
        // OKボタン
        OKButton,
    }
}

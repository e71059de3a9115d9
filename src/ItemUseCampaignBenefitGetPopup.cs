/*
 * Shows one item-use campaign benefit popup and reports back when it closes. Create first makes
 * every texture in TextureList available, downloading any not yet present, and builds the panel
 * only after every texture has reported. The panel holds a mask, a background image carrying the
 * close button, benefit icon and caption, and an effect prefab; it fades in and uses
 * PopupRotateAnimation. Pressing close clears a flag that IsDestroy reads, and the afterClosePopup
 * passed to Create runs after the panel is destroyed, which lets a caller chain popups.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// 「アイテム利用キャンペーンポップアップ」 
/// </summary>
public class ItemUseCampaignBenefitGetPopup : IBenefitGetPopup
{
    /// <summary>
    /// 深さ階層が一番遠いオブジェクトは0である、高いなオブジェクトがいつも遠いオブジェクト
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values run from the mask at 0 up to the close button at 4.
        /// </summary>
        Mask = 0,
        Background = 1,
        Icon = 2,
        Label = 3,
        CloseButton = 4,
    }

    /// <summary>
    /// アイテム利用キャンペーンID
    /// </summary>
    public int ItemUseCampaignId { get; set; }

    /// <summary>
    /// ポップアップ画像
    /// </summary>
    public string GetPopupFileName { get; set; }

    /// <summary>
    /// アイコン画像
    /// </summary>
    public string GetPopupIconFileName { get; set; }

    /// <summary>
    /// どんなアイテムを使ったら、もらえるキャプッション
    /// </summary>
    public string GetPopupCaption { get; set; }

    /// <summary>
    /// メモリーに登録した画像ファイルのアドレスリスト
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }

    /// <summary>
    /// ポップアップ画像の作成と表示出力
    /// </summary>
    /// <param name="afterClosePopup">ポップアップが消えとあと実行する</param>
    public void Create(Action afterClosePopup)
    {
        // ポップアップ画像のメモリー登録結果を依存しない遷移を準備して
        int count = 0;
        // Counts the textures that have reported so far; the panel is built once, when the count
        // equals TextureList.Count. For three textures with two already present, the count reaches
        // 2 during the loop and 3 when the download finishes. With an empty TextureList the
        // callback never runs, so no panel is built and afterClosePopup is not called.
        Action callback = delegate
        {
            count++;
            if (count == TextureList.Count)
            {
                // バックアップ防止する
                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                CreatePanelBuilder(afterClosePopup).Create();
            }
        };

        // ポップアップ画像のメモリー登録
        foreach (IVFTexture tex in TextureList)
        {
            if (tex.IsExist == false)
            {
                // The download result is ignored, so a failed download still counts toward the
                // total.
                new VFDownloadDao(tex, delegate(IVFResource resorce, bool result) { callback(); }).Execute();
            }
            else
            {
                callback();
            }
        }
    }

    /// <summary>
    /// ポップアップの出力構成
    /// </summary>
    /// <param name="afterClosePopup">ポップアップが消えとあと実行する</param>
    /// <returns>ポップアップパネルビルダー</returns>
    private VFPanelBuilder CreatePanelBuilder(Action afterClosePopup)
    {
        // The close button clears isExist. IsDestroy then returns true, and AfterDestroy calls
        // afterClosePopup.
        bool isExist = true;
        Action close = delegate { isExist = false; };
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateCampaignBackground(close));
        builder.Children.Add(CreatePrefabBuilder());
        builder.IsDestroy += delegate { return !isExist; };
        builder.AfterDestroy += delegate { afterClosePopup(); };
        builder.Animation = new PopupRotateAnimation();

        // For the fade-in, AddSetting applies alpha 0 when the panel object is created. Each
        // Update then adds 0.02 until alpha reaches 1, which takes about 50 updates.
        float alpha = 0;
        UIPanel panel = null;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            panel = gameObject.GetComponent<UIPanel>();
            panel.alpha = alpha;
        };
        // Update uses the UIPanel captured in AddSetting, so it relies on AddSetting having run
        // first.
        builder.Update += delegate
        {
            if (alpha < 1f)
            {
                alpha += 0.02f;
                panel.alpha = alpha;
            }
        };
        return builder;
    }

    /// <summary>
    /// マスク画像
    /// </summary>
    /// <returns>画像作成のビルダー</returns>
    private VFGameObjectBuilder CreateMask()
    {
        // A sliced mask sprite, centred, stretched to the full display size.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
    }

    /// <summary>
    /// ポップアップの画像
    /// </summary>
    /// <param name="close">キャンペーンポップアップを消える</param>
    /// <returns>ポップアップ画像作成のビルダー</returns>
    private VFGameObjectBuilder CreateCampaignBackground(Action close)
    {
        // The popup image is loaded from GetPopupFileName through DlTexture. The close button,
        // icon and caption are its children, and it has no box collider.
        VFGameObjectBuilder parentObjectBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Position = new VFPosition(0, 36, 0),
            Children =
            {
                CreateCloseButton(close),
                CreateBenefitIcon(),
                CreateDeadlineLabelBuilder(),
            },
            Texture = new DlTexture(GetPopupFileName),
            HasBoxCollider = false
        };

        return parentObjectBuilder;
    }

    /// <summary>
    /// ポップアップのメインコンテントアイコン
    /// </summary>
    /// <returns>アイコン画像</returns>
    private VFGameObjectBuilder CreateBenefitIcon()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Icon;
        builder.Position = new VFPosition(-96, 24, 0);

        // もう アイコンの画像があるなら
        DlTexture tex = new DlTexture(GetPopupIconFileName);
        // The icon file is checked for once, when the builder is made. If it is found, the local
        // file is used and nothing is downloaded.
        if (tex.IsExist)
        {
            builder.Texture = tex;
        }
        else
        {
            // まだない場合は透過画像を表示して
            // アイコン画像をネットからダウンロードして表示する
            builder.Texture = new VFTexture("TransparencyBG.png", null);
            builder.AddSetting += delegate(GameObject gameObject)
            {
                // The URL is SrcServer.OtokoFile, a slash and the icon file name. A coroutine on
                // the scene controller draws the image into this object's UITexture.
                var url = SrcServer.OtokoFile + "/" + GetPopupIconFileName;
                var texture = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
            };
        }

        builder.Width = 110;
        builder.Height = 110;
        builder.HasBoxCollider = false;

        return builder;
    }

    /// <summary>
    /// ポップアップのメインコンテントキャプッション
    /// </summary>
    /// <returns>キャプッションビルダー</returns>
    private VFLabelBuilder CreateDeadlineLabelBuilder()
    {
        // The caption is left-aligned in a 200-wide label at x 81, to the right of the icon at x
        // -96.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(GetPopupCaption),
            Width = 200,
            FontSize = 24,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Left,
            LocalPosition = new VFPosition(81, -9, 0),
        };
    }

    /// <summary>
    /// ポップアップを消えボタン
    /// </summary>
    /// <param name="close">キャンペーンポップアップを消える</param>
    /// <returns>ボタンビルダー</returns>
    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.Position = new VFPosition(5, -134, 0);
        button.SE = ResourceSE.SE_02;
        // A click only clears the flag through close; the panel is removed when IsDestroy next
        // reports true.
        button.AddSetting += delegate(GameObject gameObject) { ButtonUtility.PressedScaleUpEffect(gameObject); };
        button.OnClick += delegate { close(); };
        return button;
    }

    /// <summary>
    /// エフェクトのプレハブを最前面の階層に表示します
    /// </summary>
    /// <returns>画像表示のビルダー</returns>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The prefab's UIPanel gets depth 101 when its object is created, giving the effect its
        // own panel depth separate from the popup panel.
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            UIPanel p = gameObject.GetComponent<UIPanel>();
            p.depth = 101;
        });

        // 全国アイテム利用キャンペーン獲得ポップアップ
        LoginBonusEffectPrefab prefab = new LoginBonusEffectPrefab();
        prefabBuilder.Name = "LoginBonusEffect";
        prefabBuilder.Prefab = prefab;
        // The y offset is 24 + 24 + 14 = 62.
        prefabBuilder.LocalPosition = new VFPosition(0, 24 + 24 + 14, 0);

        return prefabBuilder;
    }
}

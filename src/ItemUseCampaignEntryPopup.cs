/*
 * Shows the entry popup of an item use campaign: a mask, then a background holding a deadline
 * label, a campaign image, a details button and a close button. Both images are fetched from the
 * campaign's server directory. The caller sets ItemUseCampaignId, EntryBackgroundFileName,
 * EntryButtonFileName and AnnounceDeadline before calling Create, since the builders read them.
 * Create records the show time, calls the backup helper on the persistent download directory and
 * builds the panel. Both buttons end by running the shared close lambda. The details button hands
 * the caller's callback to ItemUseCampaignPopup instead of running it, so the callback fires only
 * when that web view closes.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// アイテム消費キャンペーン参加ポップアップ
/// </summary>
public class ItemUseCampaignEntryPopup : IMyPagePopup
{
    /// <summary>
    /// 画像
    /// </summary>
    private enum Depth
    {
        /// <summary>
        ///     マスク背景
        /// </summary>
        Mask = 0,
        /// <summary>
        ///     背景
        /// </summary>
        Background = 1,
        /// <summary>
        ///     キャンペーン背景
        /// </summary>
        CampaignBackground = 2,
        /// <summary>
        ///     ラベル
        /// </summary>
        Label = 3,
        /// <summary>
        ///     チェックボタン
        /// </summary>
        CheckButton = 4,
        /// <summary>
        ///     ×ボタン
        /// </summary>
        CloseButton = 5,
    }

    /// <summary>
    /// アイテム消費キャンペーンID
    /// </summary>
    public int ItemUseCampaignId { get; set; }

    /// <summary>
    /// 参加ポップアップ背景画像ファイル名
    /// </summary>
    public string EntryBackgroundFileName { get; set; }

    /// <summary>
    /// 参加ポップアップ詳細ボタン画像ファイル名
    /// </summary>
    public string EntryButtonFileName { get; set; }

    /// <summary>
    /// 終了までのあと○日の日付
    /// </summary>
    public string AnnounceDeadline { get; set; }

    /// <summary>
    /// 使用しているアイコンリスト
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    public void Create(System.Action afterClosePopup = null)
    {
        // The steps are gathered in a lambda that is run straight away, so they happen in this
        // order within the same call.
        System.Action v_method = () =>
        {
            MyPagePrefs.ShowedEntryPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
            // The persistent download directory is passed to NoBackUpHelper.SetBackupAttribute
            // before the popup is built.
            NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);

            // ポップアップ表示
            CreatePanelBuilder(afterClosePopup).Create();
        };

        v_method();
    }

    /// <summary>
    /// パネルビルダーを生成
    /// </summary>
    private IVFGameObjectBuilder CreatePanelBuilder(System.Action afterClosePopup)
    {
        bool isExist = true;

        // close only clears isExist. The panel's IsDestroy condition below reads that flag.
        System.Action close = () => { isExist = false; };

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
        vfPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;

        vfPanelBuilder.Children.Add(this.CreateMask());
        vfPanelBuilder.Children.Add(this.CreateBackground(close, afterClosePopup));
        // No AfterDestroy is set, so each button decides for itself whether and when
        // afterClosePopup runs.
        vfPanelBuilder.IsDestroy += () => !isExist;

        return vfPanelBuilder;
    }

    /// <summary>
    /// マスク生成
    /// </summary>
    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// 背景レイアウトを生成
    /// </summary>
    private VFGameObjectBuilder CreateBackground(System.Action close, System.Action afterClosePopup)
    {
        // This builder has no sprite or texture of its own. It only carries the popup animation
        // and the child elements.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0f, 16f, 0f),
            Animation = new PopupAnimation(),
            Children =
            {
                // 告知終了期限
                this.CreateDeadlineLabelBuilder(),

                // キャンペーン背景を生成
                this.CreateCampaignBackground(),

                // 詳しく見る（チェックボタン）を生成
                this.CreateCheckButton(close, afterClosePopup),

                // ×閉じるボタンを作成
                this.CreateCloseButton(close, afterClosePopup),
            }
        };
    }

    /// <summary>
    /// キャンペーンの背景画像を生成
    /// </summary>
    private VFGameObjectBuilder CreateCampaignBackground()
    {
        // The image size is fixed here at 440 wide and 675 high, and HasBoxCollider is turned off
        // for this element.
        VFGameObjectBuilder vfGameObjectBuilder = new VFGameObjectBuilder()
                                                  {
                                                      NameAndDepth = Depth.CampaignBackground,
                                                      LocalPosition = new VFPosition(-6f, 12f, 0f),
                                                      Animation = new PopupAnimation(),
                                                      HasBoxCollider = false,
                                                      Height = 675,
                                                      Width = 440,
                                                      Texture = new VFTexture("TransparencyBG.png")
                                                  };

        vfGameObjectBuilder.AddSetting += (gameObject) =>
            {
                // With ItemUseCampaignId 5 and the file name "bg.png", for example, the path is
                // SrcServer's campaign directory for 5 followed by "/bg.png".
                string filePath = SrcServer.GetCampaignDirectory(ItemUseCampaignId) + "/" + EntryBackgroundFileName;
                UITexture texture = gameObject.GetComponent<UITexture>();
                // The download coroutine runs on the scene controller and draws into the UITexture
                // of the object just created.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(filePath, texture));
            };

        return vfGameObjectBuilder;
    }

    /// <summary>
    /// 告知終了期限ラベルビルダーを生成
    /// </summary>
    private VFLabelBuilder CreateDeadlineLabelBuilder()
    {
        // This label gets the Label depth value (3), which is higher than the campaign image's
        // (2), whatever its place in the children list.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.AddBoldTags(Message.TermToTitle.Message + "  " + AnnounceDeadline)),
            Width = 300,
            FontSize = 24,
            FontColor = UnityEngine.Color.black,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = new VFPosition(64f, 268f, 0f)
        };
    }

    /// <summary>
    /// 詳しく見る（チェックボタン）を生成
    /// </summary>
    private VFButtonBuilder CreateCheckButton(System.Action close, System.Action afterClosePopup)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder()
                                          {
                                              NameAndDepth = Depth.CheckButton,
                                              LocalPosition = new VFPosition(-1f, -272f, 0f),
                                              SE = ResourceSE.SE_01,
                                              Height = 63,
                                              Width = 373,
                                              Texture = new VFTexture("whiteBG.png")
                                          };

        // Two steps run when the button object is set up: first the press scale effect, then
        // loading the button image from the campaign directory using EntryButtonFileName.
        vfButtonBuilder.AddSetting += (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);

                string filePath = SrcServer.GetCampaignDirectory(ItemUseCampaignId) + "/" + EntryButtonFileName;
                UITexture texture = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(filePath, texture));
            };

        // Opens the campaign web view first, passing afterClosePopup as its close action, and then
        // closes this popup. The callback therefore does not run here.
        vfButtonBuilder.OnClick += () =>
            {
                // 確認ポップアップ表示
                ItemUseCampaignPopup.Create(afterClosePopup, ItemUseCampaignId);
                // ポップアップを閉じる
                close();
            };

        return vfButtonBuilder;
    }

    /// <summary>
    /// ×（閉じる）ボタンを生成
    /// </summary>
    private VFButtonBuilder CreateCloseButton(System.Action close, System.Action afterClosePopup)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5f, -367f, 0f),
            SE = ResourceSE.SE_02
        };

        vfButtonBuilder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);

        vfButtonBuilder.OnClick += () =>
        {
            // afterClosePopup may be null, in which case only close runs. Otherwise it runs before
            // the popup is flagged for removal.
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }
            //  ポップアップを閉じる
            close();
        };

        return vfButtonBuilder;
    }

}

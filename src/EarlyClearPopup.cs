/*
 * Shows a popup announcing an early clear, with a deadline text, a required count, a doubt icon
 * and a close button over a full-screen mask. The caller fills EarlyClearDeadline,
 * EarlyClearHurdleMilume and EarlyClearDoubtIcon before calling Create, because the label and icon
 * builders read them while the tree is built. Create stores the current Unix time in MyPagePrefs
 * and then builds the panel. Closing goes through a captured flag that the panel's IsDestroy
 * condition reads. The caller's callback is hooked to AfterDestroy, not to the button.
 */
using LANNEZO.Core;

/// <summary>
/// プロット抜き見え(早期クリア)のポップアップ表示
/// </summary>
public class EarlyClearPopup : IMyPagePopup
{
    /// <summary>
    /// パネルの深度
    /// </summary>
    enum Depth
    {
        /// <summary>
        /// Each value is passed as the NameAndDepth of one element. Both labels use Label and are
        /// kept apart only by their positions.
        /// </summary>
        Mask = 0,
        Background = 1,
        Icon = 2,
        Label = 3,
        CloseButton = 4,
    }

    /// <summary>
    /// 締め切り日時
    /// </summary>
    public string EarlyClearDeadline
    {
        // Shown as it is, right after the color and bold tags in the deadline label, so the caller
        // must do any date formatting.
        get ;set;
    }

    /// <summary>
    /// 早期クリアに必要な初期開示数
    /// </summary>
    public int EarlyClearHurdleMilume
    {
        // Rendered as plain decimal text in its own label.
        get;set;
    }

    /// <summary>
    /// 疑惑アイコン
    /// </summary>
    public IVFTexture EarlyClearDoubtIcon
    {
        get;set;
    }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    public void Create(System.Action afterClosePopup)
    {

        // The timestamp is written before the panel is built, as the string form of the Unix time
        // from TimeUtil.
        MyPagePrefs.ShowedEarlyClearPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
        CreatePanel(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルを生成
    /// </summary>
    private IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup)
    {
        bool isExist = true;

        System.Action close = () =>
            {
                isExist = false;
            };

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
        vfPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;

        vfPanelBuilder.Children.Add(this.CreateMask());
        vfPanelBuilder.Children.Add(this.CreateBackground(close));

        // isExist turns false only when the close button runs close. From then on this condition
        // reports true.
        vfPanelBuilder.IsDestroy += () => !isExist;
        // afterClosePopup is called here, once the panel has been destroyed, and not from the
        // button handler.
        vfPanelBuilder.AfterDestroy += () => afterClosePopup();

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

    private VFGameObjectBuilder CreateBackground(System.Action close)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = MyPageTexture.EarlyClearPopup,
            Position = new VFPosition(0f, 11f, 0f),
            Animation = new PopupAnimation(),
            Children =
            {
                // プロット抜き見え(早期クリア)ポップアップテキスト
                this.CreateDeadlineLabel(),

                // ×閉じるボタンを作成
                this.CreateCloseButton(close),

                //Icon
                CreateDoubtIconBuilder(),

                // 早期クリアに必要な初期開示数
                this.CreateHurdleMilumeLabel(),
            }
        };
    }

    /// <summary>
    /// プロット抜き見え(早期クリア)ポップアップテキスト
    /// </summary>
    private VFLabelBuilder CreateDeadlineLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(75f, 134f, 0f),
            Message = new VFMessage("[e3007e][b]" + EarlyClearDeadline),
            Height = 100,
            Width = 210,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    private IVFGameObjectBuilder CreateDoubtIconBuilder()
    {
        return new VFGameObjectBuilder()
               {
                    NameAndDepth = Depth.Icon,
                    Texture = EarlyClearDoubtIcon,
                    Position = new VFPosition(-151f, 271f, 0f),
               };
    }

    /// <summary>
    /// 早期クリアに必要な初期開示数
    /// </summary>
    private VFLabelBuilder CreateHurdleMilumeLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(5f, -5f, 0f),
            Message = new VFMessage("[e3007e][b]" + EarlyClearHurdleMilume.ToString()),
            Height = 100,
            Width = 150,
            Font = ResourceFont.MainFont,
            FontSize = 30,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// ×（閉じる）ボタンを生成
    /// </summary>
    private VFButtonBuilder CreateCloseButton(System.Action closeEvent)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder();

        vfButtonBuilder.NameAndDepth = Depth.CloseButton;
        vfButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        vfButtonBuilder.Position = new VFPosition(5f, -352f, 0f);
        vfButtonBuilder.SE = ResourceSE.SE_02;
        vfButtonBuilder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // The handler is the close lambda itself, so a tap only clears the flag. The caller's
        // callback waits for AfterDestroy.
        vfButtonBuilder.OnClick += closeEvent;

        return vfButtonBuilder;
    }
}

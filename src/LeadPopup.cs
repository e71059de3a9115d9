/*
 * Shows a popup with a banner image and a close button over a full-screen mask. Create first
 * stores the current Unix time in MyPagePrefs, then builds the panel. The close button only clears
 * a captured flag that the panel's IsDestroy condition reads. The caller's callback runs from
 * AfterDestroy once the panel is gone.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 主人公消費のポップアップ表示
/// </summary>
public class LeadPopup : IMyPagePopup 
{
    /// <summary>
    /// パネルの深度
    /// </summary>
    enum Depth
    {
        Mask = 0,
        Background = 1,
        Banner = 2,
        CloseButton = 3,
    }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    public void Create(System.Action afterClosePopup)
    {

        // Written before the popup is built, as the string form of the Unix time.
        MyPagePrefs.ShowedLeadPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
        // ポップアップ表示
        CreatePanel(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルを生成
    /// </summary>
    private IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup)
    {
        // The close lambda and the IsDestroy lambda below both capture this variable and share it.
        bool isExist = true;

        System.Action close = () =>
            {
                isExist = false;
            };

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
        vfPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;

        vfPanelBuilder.Children.Add(this.CreateMask());
        vfPanelBuilder.Children.Add(this.CreateBackground(close));

        vfPanelBuilder.IsDestroy += () => !isExist;
        // afterClosePopup is called after destruction, not on the button press.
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

    /// <summary>
    /// 背景のパネルを生成
    /// </summary>
    private VFGameObjectBuilder CreateBackground(System.Action close)
    {
        // The banner child comes from BannerBuildHelper for BannerType.PopupAndroid and is given
        // this class's Banner depth.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            Position = new VFPosition(0f, 11f, 0f),
            Animation = new PopupAnimation(),
            Children =
            {
                //Bannner画像を生成
                BannerBuildHelper.CreateBannerBuilder(BannerType.PopupAndroid, Depth.Banner),

                // ×閉じるボタンを作成
                this.CreateCloseButton(close),
            }
        };
    }
    private VFButtonBuilder CreateCloseButton(System.Action closeEvent)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5f, -352f, 0f),
            SE = ResourceSE.SE_02
        };

        vfButtonBuilder.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // The press handler is the close lambda itself. Nothing else runs on the tap, and the
        // callback waits for AfterDestroy.
        vfButtonBuilder.OnClick += closeEvent;
        return vfButtonBuilder;
    }
    
}

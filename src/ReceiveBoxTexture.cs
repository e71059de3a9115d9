/*
 * Holds static texture handles for the receive box screen. The background is a DlTexture loaded by
 * file name alone, while the buttons and scrollbar parts are VFTextures in
 * ResourceDirectory.ReceiveBoxTexture.
 */
using LANNEZO.Core;
public static class ReceiveBoxTexture
{

    /// <summary>受け取りボックスの土台の背景</summary>
    public static readonly IVFTexture Background = new DlTexture("bg_receivebox.png");

    /// <summary>受けってボックスを閉じるボタン</summary>
    public static readonly IVFTexture BackgroundCloseButton = new VFTexture("close_btn.png", ResourceDirectory.ReceiveBoxTexture);

    /// <summary>全受取ボタン</summary>
    public static readonly IVFTexture WholeReceiveButton = new VFTexture("button_receivebox_all.png", ResourceDirectory.ReceiveBoxTexture);
    
    /// <summary>スクロールバー前景</summary>
    public static readonly IVFTexture ScrollBarForeground = new VFTexture("scrollbar_base.png", ResourceDirectory.ReceiveBoxTexture);

    /// <summary>スクロールバー背景</summary>
    public static readonly IVFTexture ScrollBarBackground = new VFTexture("scrollbar_box.png", ResourceDirectory.ReceiveBoxTexture);
}

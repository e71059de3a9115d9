/*
 * Builds a tutorial guide panel for the my page screen. CreatePanelBuilder returns a panel whose
 * only child is a mask-sized object with no texture. When the panel is created, a coroutine on the
 * scene controller waits 1.5 seconds. It then builds the textured mask, with its message box, OK
 * button and label, under the panel's GameObject. A local flag shared by two lambdas links the OK
 * button to the panel's IsDestroy check, so pressing OK marks the panel for removal.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ビルダクラス
/// </summary>
public static class DoubtThreeMypageTutorial
{
    /// <summary>
    /// 階層定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values 0 to 4, in declared order, feed NameAndDepth for each part, so reordering members
        /// changes those values.
        /// </summary>
        Mask,
        Frame,
        MessageBox,
        Label,
        Button
    }
   
    /// <summary>
    /// ガイドパネルビルダー生成
    /// </summary>
    /// <returns>ビルダー</returns>
    public static IVFPanelBuilder CreatePanelBuilder()
    {
        bool isDestroy = false;
        // The creation callback receives the panel's GameObject, which becomes the parent of the
        // delayed mask. The close action sets the isDestroy local that the IsDestroy check below
        // reads, so each call of this method has its own flag.
        VFPanelBuilder panel = new VFPanelBuilder(gameObject => VFSceneManager.SceneController.StartCoroutine(StartTutorial(gameObject, () => isDestroy = true)));
        panel.NameAndDepth = PanelDepth.TutorialMask;
        panel.Children.Add(CreateTransparentMaskBuilder());
        panel.IsDestroy += () => isDestroy;
        return panel;
    }

    /// <summary>
    /// 表示開始
    /// </summary>
    /// <returns>コルーチン</returns>
    private static IEnumerator StartTutorial(GameObject parent, Action close)
    {
        //1.5秒後にマスク出す
        yield return new WaitForSeconds(1.5f);
        // The close action reaches only the OK button built here, so this path cannot close the
        // panel before the 1.5 second wait ends.
        CreateMaskBuilder(close).Create(parent, null);
    }

    /// <summary>
    /// マスクビルダー生成
    /// </summary>
    /// <returns>マスクビルダー</returns>
    private static IVFGameObjectBuilder CreateTransparentMaskBuilder()
    {
        // Sized like the mask but with no texture or sprite set, this is the panel's only child
        // until the delayed mask is built.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }
    
    /// <summary>
    /// マスクビルダー生成
    /// </summary>
    /// <returns>マスクビルダー</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder(Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Texture = DoubtThreeMyPageTexture.DoubtThreeTutorialMask,
            Children ={ CreateMessageBoxBuilder(close) }
        };
    }

    /// <summary>
    /// フレームビルダー生成
    /// </summary>
    /// <returns>フレームビルダー</returns>
    private static IVFGameObjectBuilder CreateFrameBuilder()
    {
        float timer = 0.0f;
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Frame,
            Texture = DoubtThreeMyPageTexture.DoubtThreeTutorialFrame,
            UpdateAlpha = () =>
            {
                // timer lives in the closure, so each builder keeps its own running time. Alpha =
                // 0.5·sin(5·timer)+0.5 stays within 0 to 1 and repeats about every 1.26 seconds
                // (2π/5). At timer 0 it is 0.5, and near 0.31 s it peaks at 1.
                timer += Time.deltaTime;
                return (float)(0.5 * Math.Sin(timer * 5) + 0.5);
            }
        };
    }

    /// <summary>
    /// メッセージボックスビルダー生成
    /// </summary>
    /// <returns>メッセージボックスビルダー</returns>
    private static IVFGameObjectBuilder CreateMessageBoxBuilder(Action close)
    {
        // The box sits 200 below the parent's centre. The OK button (y -70) and the label (y 25)
        // are placed relative to it as its children.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MessageBox,
            Sprite = PopUpAtlas.BgTutorial,
            Height = 215,
            Width = 315,
            Position = new VFPosition(0.0f, -200.0f, 0.0f),
            SpriteType = UIBasicSprite.Type.Sliced,
            Children =
            {
                CreateOkButtonBuilder(close),
                CreateLabelBuilder()
            }
        };
    }

    /// <summary>
    /// OKボタンビルダー生成
    /// </summary>
    /// <returns>OKボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateOkButtonBuilder(Action close)
    {
        VFButtonBuilder okButton = new VFButtonBuilder();
        okButton.NameAndDepth = Depth.Button;
        okButton.Sprite = PopUpAtlas.ButtonPopupOK;
        okButton.OnClick += close;
        okButton.LocalPosition = new VFPosition(0.0f, -70.0f, 0.0f);
        return okButton;
    }

    /// <summary>
    /// ラベルビルダー生成
    /// </summary>
    /// <returns>ラベルビルダー</returns>
    private static IVFGameObjectBuilder CreateLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = Message.DoubtThreeMypageTutorial,
            LocalPosition = new VFPosition(0.0f, 25.0f, 0.0f),
            FontColor = Color.white,
            Width = 300,
            Height = 150,
            SpacingY = 2,
            FontSize = 17
        };
    }
}

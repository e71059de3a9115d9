/*
 * Shows a fixed popup explaining endings: a mask larger than the screen plus a rotated background
 * image that carries a close button. Closing clears a captured flag that the panel's IsDestroy
 * check reads, so the panel is removed. There is no rebuild path.
 */
using System;
using LANNEZO.Core;

public static class StoryMapDoubtEndExplainBuildHelper
{
    /// <summary>
    /// 心当たりの結末説明を生成します
    /// </summary>
    public static void Create()
    {
        CreatePanel().Create();
    }

    /// <summary>
    /// パネルを生成します。
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel()
    {
        // close is handed down to the close button; once it runs, IsDestroy returns true and the
        // panel is destroyed.
        bool isExist = true;
        Action close = () => isExist = false;

        var panel = new VFPanelBuilder();

        panel.NameAndDepth = PanelDepth.CommonPopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(close));
        panel.IsDestroy += () => !isExist;

        return panel;
    }

    /// <summary>
    /// マスクを生成します。
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// 背景を生成します。
    /// </summary>
    private static VFGameObjectBuilder CreateBackground(Action close)
    {
        // The background is rotated 90 degrees about z and carries the popup animation itself. The
        // -90 rotation on its child close button cancels that turn for the button.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = StoryMapDoubtEndExplainAtlas.Background,
            LocalPosition = new VFPosition(0, 11, 0),
            LocalEulerAngles = new UnityEngine.Vector3(0, 0, 90),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateCloseButton(close),
            },
        };
    }

    /// <summary>
    /// ×ボタンを生成します。
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(Action action)
    {
        // The position (-352, 5) is measured in the background's rotated frame, because the button
        // is a child of the background.
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(-352, 5, 0),
            LocalEulerAngles = new UnityEngine.Vector3(0, 0, -90),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action,
        };
    }

    /// <summary>
    /// 表示順を表すEnum
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        CloseButton
    }
}

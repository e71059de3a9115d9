/*
 * Builds the answer-result panel: an optional character image, a letter texture, a tap indicator
 * and a full-screen button. The builders' callbacks save the created character and letter objects
 * in static fields. A tap flags both this panel and the result animation for destruction and opens
 * the result panel. When the panel is destroyed, the flag and both references are reset for the
 * next round.
 */
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeImageBuildHelper
{
    /// <summary>
    /// ゲームオブジェクトを破棄するかどうかの判定値
    /// </summary>
    private static bool IsDestroy { get; set; }

    /// <summary>
    /// キャラクター画像のゲームオブジェクト
    /// </summary>
    public static GameObject Character;

    /// <summary>
    /// 手紙のゲームオブジェクト
    /// </summary>
    public static GameObject Letter;

    /// <summary>
    /// 成否の時間の結果画像の生成
    /// </summary>
    public static void Create()
    {
        // Reset first so a flag left over from a previous round cannot tear the new panel down at
        // once.
        IsDestroy = false;
        Character = null;
        Letter = null;

        CreateAppealTimeImagePanel().Create();
    }

    private static IVFPanelBuilder CreateAppealTimeImagePanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder(null);
        panelBuilder.NameAndDepth = PanelDepth.AppealTimeImage;

        // The character appears for Special questions, or for normal ones when IsNormalExcellent
        // holds; otherwise Character stays null.
        if (SessionManager.AppealTime.QuestionType == (int)AppealTimeHelper.QuestionType.Special ||
            SessionManager.AppealTime.IsNormalExcellent) {
            panelBuilder.Children.Add(CreateCharaImageBuilder());
        }

        panelBuilder.Children.Add(CreateLetterBuilder());
        panelBuilder.Children.Add(CreateTapButtonObjectBuilder());
        panelBuilder.Children.Add(CreateTapToNextAreaBuilder());

        // The panel reads the flag through this delegate, so setting IsDestroy is enough to remove
        // it.
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () => {
            IsDestroy = false;
            Character = null;
            Letter = null;
        };

        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        return new VFGameObjectBuilder((gameObject) =>
        {
            // Keeps the created object so other code can reach the character image.
            Character = gameObject;
        })
        {
            NameAndDepth = Depth.Character,
            Texture = new DlTexture(SessionManager.AppealTime.CharaImageFileName),
            LocalPosition = new VFPosition(0, 0, 0),
        };
    }

    private static IVFGameObjectBuilder CreateLetterBuilder()
    {
        return new VFGameObjectBuilder((gameObject) =>
        {
            Letter = gameObject;
        })
        {
            NameAndDepth = Depth.Letter,
            Texture = new DlTexture(SessionManager.AppealTime.CommentFileName), 
            LocalPosition = ScreenUtil.OffscreenPosition,
        };
    }

    private static IVFGameObjectBuilder CreateTapButtonObjectBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.TapObject,
            Sprite = AppealTimeAtlas.TapButton,
            Animation = new ButtonEffectAnimation(),
            LocalPosition = new VFPosition(189, -390, 0),
        };
    }

    /// <summary>
    /// A button as large as the display, centred, so a tap anywhere advances.
    /// </summary>
    private static IVFGameObjectBuilder CreateTapToNextAreaBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.Button;
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.OnClick += () => {
            // Both panels are flagged before the result panel is built.
            AppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
            IsDestroy = true;
            AppealTimeResultBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// Passed as NameAndDepth; declaration order gives Character 0 through Button 3.
    /// </summary>
    private enum Depth
    {
        Character,
        Letter,
        TapObject,
        Button,
    }
}
